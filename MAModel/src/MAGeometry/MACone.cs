using System;
using OpenTK.Graphics.OpenGL;

namespace MAGeometry
{
    /// <summary>
    /// A cone with its base on the origin and its tip at height along +Z.
    /// </summary>
    public class MACone : MAShape
    {
        protected double radius;
        protected double height;

        public MACone(double _radius, double _height)
        {
            radius = _radius;
            height = _height;
        }

        public override void Draw()
        {
            double[] x, y;
            CirclePoints(radius, out x, out y);

            GL.Begin(PrimitiveType.Triangles);
            for (int i = 0; i < circleSegments; i++)
            {
                int j = (i + 1) % circleSegments;
                // Side normal: outward in XY, tilted up by the slope radius/height.
                double a = 2.0 * Math.PI * (i + 0.5) / circleSegments;
                GL.Normal3(height * Math.Cos(a), height * Math.Sin(a), radius);
                GL.Vertex3(x[i], y[i], 0.0);
                GL.Vertex3(x[j], y[j], 0.0);
                GL.Vertex3(0.0, 0.0, height);

                GL.Normal3(0.0, 0.0, -1.0);
                GL.Vertex3(x[j], y[j], 0.0);
                GL.Vertex3(x[i], y[i], 0.0);
                GL.Vertex3(0.0, 0.0, 0.0);
            }
            GL.End();
        }
    }
}
