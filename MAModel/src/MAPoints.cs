/*
 * Holds a point as three doubles, set through the constructor or the X, Y and Z properties; the
 * parameterless constructor leaves all three at zero.
 */
using System.Windows.Forms;
using OpenTK;
using MAGeometry;

namespace MAModel
{
    public class MAPoints : MAObject
    {
        private double x, y, z;

        public double X
        {
            set { x = value; }
            get { return x; }
        }
        public double Y
        {
            set { y = value; }
            get { return y; }
        }
        public double Z
        {
            set { z = value; }
            get { return z; }
        }

        public MAPoints(double _x, double _y, double _z)
        {
            x = _x;
            y = _y;
            z = _z;
        }

        public MAPoints()
        {

        }
    }
}
