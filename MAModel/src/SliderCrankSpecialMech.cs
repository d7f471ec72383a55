using MAGeometry;
using OpenTK;

namespace MAModel
{
    public class SliderCrankSpecialMech : SliderMechanism
    {
        
        /// <summary>
        /// Chooses which preset lengths SetValues applies.
        /// </summary>
        private SliderCrankVariants variant;

        /// <summary>
        /// No paramter constructor
        /// </summary>
        public SliderCrankSpecialMech() { }

        /// <summary>
        /// Constructor with parameter to produe nine coupler curve mechanisms as per the need
        /// </summary>
        public SliderCrankSpecialMech(SliderCrankVariants _variant) 
        {
            variant = _variant;
            // Uses the enum member's name as the mechanism name.
            name = _variant.ToString();
            dof = 1;

            // The lengths must be set before UpdateMechanism builds the shapes and motion from
            // them.
            SetDefaultValues();

            PopulateLinksAndJoints();
            
            inversion = Inversion.First;  // default is inverion I with crank as an input

            inputJoint = joint1;   // By default joint1 is the input joint because link1 is fixed

            UpdateMechanism();
        }//constructor

        /// <summary>
        /// Set the default values related to length1 to length6
        /// </summary>
        public void SetDefaultValues()
        {
             // Default crank length; a variant may override it in SetValues.
             length2 = 0.060 ;            
             
             SetValues();
        }//SetDefaultValues

        /// <summary>
        /// Sets different values of the slider crank mechanism
        /// </summary>
        private void SetValues()
        {
            switch (variant)
            {
                #region Normal
                case SliderCrankVariants.Normal:
                    length1 = 0.200;
                    length3 = 0.14;

                    length5 = 0.100;
                    length6 = 0.1;
                    break;
                #endregion

                #region ScottRussel                
                case SliderCrankVariants.ScottRussel:
                    // Scott-Russell proportions: crank, coupler and length5 are equal, and length1
                    // and length6 are double. With 0.1 that gives 0.2, 0.1, 0.1, 0.2.
                    length2 = 0.100;
                    length1 = 2 * length2;
                    length3 = length2;

                    length5 = length2;
                    length6 = 2 * length2; 

                    // This gets overwritten anyway, since the constructor sets Inversion.First
                    // after SetDefaultValues.
                    inversion = Inversion.First;
                    break;
                #endregion

                default:
                    break;
            }
        }//SetValues
    }
}
