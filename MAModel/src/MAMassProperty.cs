/*
 * Holds a mass and six inertia components as plain get/set properties with no checks on the
 * values. A new instance starts with mass 1, Iyy and Izz of 0.08333, and the other three
 * components at zero.
 */
namespace MAModel
{
    public class MAMassProperty
    {   double mass = 1;
        double ixx;
        double iyy = 0.08333;
        double izz = 0.08333;
        double ixy;
        double iyz;
        double izx;

        public double Mass
        {
            get { return mass; }
            set { mass = value; }
        }
        public double Ixx
        {
            get { return ixx; }
            set { ixx = value; }
        }
        public double Iyy
        {
            get { return iyy; }
            set { iyy = value; }
        }
        public double Izz
        {
            get { return izz; }
            set { izz = value; }
        }
        public double Ixy
        {
            get { return ixy; }
            set { ixy = value; }
        }
        public double Iyz
        {
            get { return iyz; }
            set { iyz = value; }
        }
        public double Izx
        {
            get { return izx; }
            set { izx = value; }
        }
    }
}
