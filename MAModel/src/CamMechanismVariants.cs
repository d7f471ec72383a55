using OpenTK;
using MAGeometry;

namespace MAModel
{
    /// <summary>
    /// Cam model whose follower shape is selected by a variant.
    /// </summary>
    public class CamMechanismVariants : CamMechanism
    {
        //define class variables
        private CamMechanismVariant variant;


        /// <summary>
        /// This constructor leaves variant, name and dof unset and builds no parts.
        /// </summary>
        public CamMechanismVariants()
        {
        }

        public CamMechanismVariants(CamMechanismVariant _variant)
        {
            variant = _variant;
            name = _variant.ToString();
            dof = 1;
            SetDefaultValues();
            PopulateLinksAndJoints();
            //populates both parts and joints
            //similarly call method to populate simdata of both parts and joints
            //set demo lengths for all links

            //need to set all joints first. Therefore inputJoint is being set after PopulateLinksAndJoints();
            inputJoint = joint1;
            UpdateMechanism();
        }


        public void SetDefaultValues()
        {
            SetValues();
        }

        // Set the variant type in this method
        private void SetValues()
        {
            // Flat-face maps to 1 and knife-edge to 2. Any other variant leaves variantType
            // unchanged.
            switch (variant)
            {
                case CamMechanismVariant.FlatFaceFollower: variantType = 1; break;
                case CamMechanismVariant.KnifeEdgeFollower: variantType = 2; break;

                default: break;
            }

        }
    }
}
