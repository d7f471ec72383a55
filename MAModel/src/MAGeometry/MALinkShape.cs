namespace MAGeometry
{
    /// <summary>
    /// A flat bar from the origin to (0, length); a negative length runs along -Y.
    /// </summary>
    public class MALinkShape : MAShape
    {
        protected const double width = 12.0;
        protected const double thickness = 6.0;
        protected double length;

        public MALinkShape(double _length)
        {
            length = _length;
        }

        public override void Draw()
        {
            double w = width / 2.0;
            DrawPrism(new double[] { -w, w, w, -w }, new double[] { 0.0, 0.0, length, length }, thickness);
        }
    }
}
