/*
 * Sets the tooth counts and layout type from a chosen preset, then builds the gear train with
 * those values.
 */
using OpenTK;
using MAGeometry;

namespace MAModel
{
	public class GearMechanismVariants : GearMechanism
	{
		private GearMechanismVariant variant;
		
		public GearMechanismVariants()
		{
		}
		
		/// <summary>
		/// The base parameterless constructor runs first with the counts still at 0; this
		/// constructor then sets the preset values and rebuilds the parts, joints, shapes and
		/// simulation.
		/// </summary>
		public GearMechanismVariants(GearMechanismVariant _variant)
		{
			variant = _variant;
			
			name = _variant.ToString();
			dof = 1;
			
			SetDefaultValues();
			PopulateLinksAndJoints();

            inputJoint = joint1;

            UpdateMechanism();
		}

        public void SetDefaultValues()
		{
			SetValues(); 
		}

        private void SetValues()
        {
            // A preset not listed here leaves the tooth counts and variantType unchanged.
            switch (variant)
            {
                case GearMechanismVariant.SimpleGearTrain:
                    teeth1 = 10;
                    teeth2 = 20;
                    teeth3 = 15;
                    teeth4 = 8;
                    variantType = 1;
                    break;

                case GearMechanismVariant.CompoundGearTrain:
                    teeth1 = 10;
                    teeth2 = 20;
                    teeth3 = 20;
                    teeth4 = 8;
                    variantType = 2;
                    break;
            }
        }
	}
}
