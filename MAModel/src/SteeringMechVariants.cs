/*
 * Sets up a steering linkage for one of two preset variants. The constructor picks default
 * dimensions, rebuilds the parts and joints, takes joint 1 as the driven joint, and then
 * recomputes the shapes and simulation data.
 */
using System;
using OpenTK;
using MAGeometry;

namespace MAModel
{
    public class SteeringMechVariants : SteeringMechanism
    {

        SteeringVariants variant;
        
        public SteeringMechVariants() { }
         /// <summary>
         /// The implicit base constructor has already built links, and PopulateLinksAndJoints here
         /// replaces them with fresh ones. Lengths must be set before UpdateMechanism, because the
         /// shape and kinematics code read them.
         /// </summary>
         public SteeringMechVariants( SteeringVariants _variant)
        {
            variant = _variant;
            name =_variant.ToString();
            dof = 1;
            SetDefaultValues();
           
            PopulateLinksAndJoints();

            inputJoint = joint1;

            UpdateMechanism();
        }
        public void SetDefaultValues() {
            SetValues();
        }

        private void SetValues() {
            switch (variant) {
                case SteeringVariants.AckermannSteering:
                    length1 = 0.05;
                    length2 = 0.34;
                    length3 = 0.6;
                    angle = 20;
                    // With the defaults, 2·0.05·sin 20° ≈ 0.0342, so length5 ≈ 0.306·0.19/0.3058 ≈
                    // 0.19 and length4 ≈ (0.34 − 0.19 − 0.0342)/2 ≈ 0.0579.
                    length5 = (length2-2*length1*Math.Sin(angle * pi / 180))*0.19/0.3058;
                    length4 = (length2-length5- 2*length1*Math.Sin(angle * pi / 180))/ 2;
                    length6 = length4;
                variantType = 1;
                break;
                case SteeringVariants.DavisSteering:
                    length1 = 0.05;
                    length2 = 0.34;
                    angle = 20;
                    length3 = length2-2*length1*Math.Sin(angle*pi/180);
                    length4 = length1;
                    length5 = 0.5;
                    length6 = length3;
                variantType = 2;
                break;
            }
        }
    }
}
