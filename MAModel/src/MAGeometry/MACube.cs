namespace MAGeometry
{
    /// <summary>
    /// A block of the given sizes along X, Y and Z, centred on its origin.
    /// </summary>
    public class MACube : MAShape
    {
        protected double x, y, z;

        public MACube(double _x, double _y, double _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public override void Draw()
        {
            double a = x / 2.0, b = y / 2.0;
            DrawPrism(new double[] { -a, a, a, -a }, new double[] { -b, -b, b, b }, z);
        }
    }
}
