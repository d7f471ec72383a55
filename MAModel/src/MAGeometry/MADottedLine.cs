using System;
using OpenTK.Graphics.OpenGL;

namespace MAGeometry
{
    /// <summary>
    /// A dotted line from the origin along Y; a negative length runs along -Y.
    /// </summary>
    public class MADottedLine : MAShape
    {
        protected const double dash = 5.0;
        protected double length;

        public MADottedLine(double _length)
        {
            length = _length;
        }

        public override void Draw()
        {
            double sign = Math.Sign(length);
            GL.Begin(PrimitiveType.Lines);
            GL.Normal3(0.0, 0.0, 1.0);
            for (double d = 0.0; d < Math.Abs(length); d += 2 * dash)
            {
                GL.Vertex3(0.0, sign * d, 0.0);
                GL.Vertex3(0.0, sign * Math.Min(d + dash, Math.Abs(length)), 0.0);
            }
            GL.End();
        }
    }
}
