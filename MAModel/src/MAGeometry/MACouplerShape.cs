using System;

namespace MAGeometry
{
    /// <summary>
    /// The coupler plate: a triangle with its base from the origin to (0, l3) and its apex l5 from
    /// the origin and l6 from (0, l3), on the -X side where the four-bar's coupler point lies.
    /// </summary>
    public class MACouplerShape : MAShape
    {
        protected double l3, l5, l6, thickness;

        public MACouplerShape(double _l3, double _l5, double _l6, double _thickness)
        {
            l3 = _l3;
            l5 = _l5;
            l6 = _l6;
            thickness = _thickness;
        }

        public override void Draw()
        {
            // Angle at the origin between the base and the l5 side, by the law of cosines.
            double angle = Math.Acos((l3 * l3 + l5 * l5 - l6 * l6) / (2.0 * l3 * l5));
            DrawPrism(new double[] { 0.0, 0.0, -l5 * Math.Sin(angle) },
                      new double[] { 0.0, l3, l5 * Math.Cos(angle) }, thickness);
        }
    }
}
