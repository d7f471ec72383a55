/*
 * Builds a four-bar mechanism whose link lengths come from a chosen variant. The constructor
 * stores the variant and names the mechanism after it. It sets length3 to 0.1 and derives every
 * other length and the config sign from it. It then creates the links and joints, picks the first
 * inversion and joint1 as input, and rebuilds the mechanism through the inherited UpdateMechanism.
 */
using OpenTK;

namespace MAModel
{
    public class FourBarSpecialMechnism : FourBarMechanism
    {
        //define class variables
        private FourBarVariants variant;


        /// <summary>
        /// Leaves the variant, lengths and links unset, because neither PopulateLinksAndJoints nor
        /// UpdateMechanism is called here.
        /// </summary>
        public FourBarSpecialMechnism()
        {
        }

        public FourBarSpecialMechnism(FourBarVariants _variant) : base() {
            variant = _variant;
            name = _variant.ToString();
            dof = 1;
            SetDefaultValues();
            PopulateLinksAndJoints();
            //populates both parts and joints
            //similarly call method to populate simdata of both parts and joints
            //set demo lengths for all links
            
            //need to set all joints first. Therefore inputJoint is being set after PopulateLinksAndJoints();
            inversion = Inversion.First;
           
            // inputJoint is taken from joint1 only after PopulateLinksAndJoints has run, so it
            // refers to the joint object just created.
            inputJoint = joint1;
            UpdateMechanism();

            


        }
       

        /// <summary>
        /// All derived lengths scale with length3, so changing the 0.1 here resizes the whole
        /// linkage while keeping its proportions.
        /// </summary>
        public void SetDefaultValues()
        {
            length3 = 0.1;
            SetValues();
            UpdateMechanism();              
        }

 // Set the other lengths in this method
 private void SetValues()
        {
            // Example, WattsLinkage with length3 = 0.1: length2 and length4 become 0.2, length1
            // becomes 0.4, length5 and length6 become 0.05, and config is 1. A variant not listed
            // here reaches default and keeps the previous lengths and config.
            switch(variant)
            {
                case FourBarVariants.WattsLinkage:  length2 = 2 * length3;
                                                    length4 = 2 * length3;
                                                    length1 = 4 * length3;
                                                    length5 = .5 * length3;
                                                    length6 = .5 * length3;
                                                    config = 1;
                                                                break;
                case FourBarVariants.ChebyshevsLinkage: length2 =  2.5 * length3;
                                                        length4 = 2.5 * length3;
                                                        length1 = 2 * length3;
                                                        length5 = .5 * length3;
                                                        length6 = .5 * length3;
                                                        config = -1;
                                                        break;
                case FourBarVariants.RobertsLinkage: length2 =    length3;
                                                     length4 = 1 *length3;
                                                     length1 = 2 * length3;
                                                     length5 = 1 *length3;
                                                     length6 = 1 * length3;
                                                     config = -1;
                                                     break;
                // With length3 = 0.1 this gives length2 of about 0.0333, length1 and length5 of
                // 0.2, and length6 of 0.1.
                case FourBarVariants.HoekensLinkage:    length2 =    length3/3.0;
                                                        length4 = 1 * length3;
                                                        length1 = 2 * length3;
                                                        length5 = 2 * length3;
                                                        length6 =  length3;
                config = -1;
                                                        break;
                case FourBarVariants.EvansLinkage:  length2 =  1 *length3;
                                                    length4 =  1* length3;
                                                    length1 =  1.5 * length3;
                                                    length5 =  2 * length3;
                                                    length6 =  1 * length3;
                                                    config = 1;
                                                    break;
                 
                default: break;
            }

        }
    
    }
}
