using System;
using OpenTK.Graphics.OpenGL;
using MAModel;

namespace MAGeometry
{
    /// <summary>
    /// Base of every drawable shape. Shapes are in millimetres in the part's local frame, placed by
    /// the inherited Transf, and draw their geometry with normals because lighting is on.
    /// </summary>
    public class MAShape : MA3DObject
    {
        protected const int circleSegments = 24;

        public virtual void Draw() { }

        /// <summary>
        /// Draws a convex polygon in the XY plane extruded from -thickness/2 to +thickness/2 along
        /// Z. The corners may be given in either turning direction.
        /// </summary>
        protected static void DrawPrism(double[] _x, double[] _y, double _thickness)
        {
            int n = _x.Length;
            double z = _thickness / 2.0;
            double area = 0.0;
            for (int i = 0; i < n; i++)
            {
                area += _x[i] * _y[(i + 1) % n] - _x[(i + 1) % n] * _y[i];
            }
            // Side normals point outward only when the corners run counter-clockwise.
            double turn = area < 0 ? -1.0 : 1.0;

            GL.Begin(PrimitiveType.Polygon);
            GL.Normal3(0.0, 0.0, 1.0);
            for (int i = 0; i < n; i++)
            {
                GL.Vertex3(_x[i], _y[i], z);
            }
            GL.End();

            GL.Begin(PrimitiveType.Polygon);
            GL.Normal3(0.0, 0.0, -1.0);
            for (int i = n - 1; i >= 0; i--)
            {
                GL.Vertex3(_x[i], _y[i], -z);
            }
            GL.End();

            GL.Begin(PrimitiveType.Quads);
            for (int i = 0; i < n; i++)
            {
                int j = (i + 1) % n;
                GL.Normal3(turn * (_y[j] - _y[i]), -turn * (_x[j] - _x[i]), 0.0);
                GL.Vertex3(_x[i], _y[i], -z);
                GL.Vertex3(_x[j], _y[j], -z);
                GL.Vertex3(_x[j], _y[j], z);
                GL.Vertex3(_x[i], _y[i], z);
            }
            GL.End();
        }

        /// <summary>
        /// Corners of a circle of the given radius about the origin, counter-clockwise.
        /// </summary>
        protected static void CirclePoints(double _radius, out double[] _x, out double[] _y)
        {
            _x = new double[circleSegments];
            _y = new double[circleSegments];
            for (int i = 0; i < circleSegments; i++)
            {
                double a = 2.0 * Math.PI * i / circleSegments;
                _x[i] = _radius * Math.Cos(a);
                _y[i] = _radius * Math.Sin(a);
            }
        }
    }
}
