namespace MAGeometry
{
    /// <summary>
    /// A plate with the four given corners in the XY plane, extruded along Z by the thickness.
    /// </summary>
    public class MAParallelopipe : MAShape
    {
        protected double[] x, y;
        protected double thickness;

        public MAParallelopipe(double _x1, double _y1, double _x2, double _y2,
                               double _x3, double _y3, double _x4, double _y4, double _thickness)
        {
            x = new double[] { _x1, _x2, _x3, _x4 };
            y = new double[] { _y1, _y2, _y3, _y4 };
            thickness = _thickness;
        }

        public override void Draw()
        {
            DrawPrism(x, y, thickness);
        }
    }
}
