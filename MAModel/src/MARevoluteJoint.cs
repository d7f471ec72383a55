/*
 * Revolute joint type that adds no members beyond its base joint.
 */
using MAGeometry;

namespace MAModel
{
    public class MARevoluteJoint:MAJoint
    {
        public MARevoluteJoint() {}
    } //class MARevoluteJoint

}
