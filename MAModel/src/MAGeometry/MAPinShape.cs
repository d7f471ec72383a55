namespace MAGeometry
{
    /// <summary>
    /// A pin standing along local Z at the origin; drawn in the shared pin colour by MAPart.
    /// </summary>
    public class MAPinShape : MACylinder
    {
        public MAPinShape(double _height, double _radius) : base(_radius, _height)
        {
        }
    }
}
