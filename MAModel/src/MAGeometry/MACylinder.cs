namespace MAGeometry
{
    /// <summary>
    /// A cylinder about local Z, centred on the origin.
    /// </summary>
    public class MACylinder : MAShape
    {
        protected double radius;
        protected double height;

        public MACylinder(double _radius, double _height)
        {
            radius = _radius;
            height = _height;
        }

        public override void Draw()
        {
            double[] x, y;
            CirclePoints(radius, out x, out y);
            DrawPrism(x, y, height);
        }
    }
}
