/*
 * Prismatic joint type adding nothing beyond MAJoint.
 */
using System.Windows.Forms;
using OpenTK;

namespace MAModel
{
    public class MAPrismaticJoint : MAJoint
    {
    }
}
