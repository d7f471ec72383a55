using System;
using System.Collections.Generic;
using System.Linq;

using OpenTK;

using MAGeometry;
using MAModel;
using System.Drawing;

namespace MAModel
{
    /// <summary>
    /// SliderMechanism class models geometry, motion and other information about a four bar slider crank mechanism
    /// </summary>
    public class SliderMechanism : MAAssembly
    {// derived from MAAssembly

        
        
        /// <summary>
        /// Local pi, used in every degree-to-radian conversion below (value * pi / 180).
        /// </summary>
        private const double pi = Math.PI;

        #region Parameters of the Mechanism  
        protected double length1;  // length of the main crank
        protected double length2; // lenght of the crank or input link 
        protected double length3;  // length of the coupler or link 3
        protected double length4;  // length of the follower arm (link 4)
        /// <summary>
        /// Not read anywhere in this class; the trajectory and transform code uses offset instead.
        /// </summary>
        protected double e;   // offset of the slider joint 4 from the main crank (section which is fixed)

        protected double length5; // length of the tension strap connecting link3 to link4
        protected double length6; // length of the link 3 connected to tension strap

        /// <summary>
        /// Stored and exposed only; nothing in this class reads it.
        /// </summary>
        protected bool isOtherBranch;  // represents the alternative configuration

        protected Inversion inversion;    // inversion of the mechanism

        protected double offset;
               
        protected MAPart link1;   // main crank
        protected MAPart link2;   // crank
        protected MAPart link3;   // coupler
        protected MAPart link4;   // follower slider

        protected MAPart couplerlink;  // virtual arm to hold the cup/toilet/sample

        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        protected MAJoint joint4;

        #endregion
              
        #region Getter Settersx

        public double Length1
        {
            get { return length1; }
            set { length1 = value; }
        }
        public double Length2
        {
            get { return length2; }
            set { length2 = value; }
        }

        public double Length3
        {
            get { return length3; }
            set { length3 = value; }
        }

        public double Length4
        {
            get { return length4; }
            set { length4 = value; }
        }

        public double Length5
        {
            get { return length5; }
            set { length5 = value; }
        }

        public double Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        public bool IsOtherBranch
        {
            get { return isOtherBranch; }
            set { isOtherBranch = value; }
        }

        public double Length6
        {
            get { return length6; }
            set { length6 = value; }
        }

        public Inversion Inversion
        {
            get { return inversion; }
            set { inversion = value; }
        }

        public int Rotations
        {
            get { return inputRotations; }
            set { inputRotations = value; }
        }
        #endregion

               
        /// <summary>
        /// Default construcor SliderMechanism class
        /// </summary>
        public SliderMechanism()
        {
            name = "Slider Crank Mechanism";
            dof = 1;

            // By default populate with some values
            length2 = 0.060 ;
            length3 = 0.14;
            // The main crank is as long as crank plus coupler, so with the defaults it is 0.06 +
            // 0.14 = 0.20.
            length1 = length2 + length3;           

            length5 = 0.100 ;
            length6 = 0.100 ;

            e = 0;
            
            // Must run before inputJoint is set, because joint1 is created here.
            PopulateLinksAndJoints();
            
            inversion = Inversion.First;  // default is inverion I with crank as an input


            inputJoint = joint1;   // By default joint1 is the input joint because link1 is fixed
            
            // default flags of the prototypeSC1 mechanism
            isOtherBranch = false;   // valid for future derived classes

            // Needs the lengths, inversion and joints above already set, since it builds shapes
            // and motion from them.
            UpdateMechanism();

        }//default constructor

        /// <summary>
        /// Oter initialization code
        /// </summary>
        protected void PopulateLinksAndJoints()
        {            
            // Fresh lists, so calling this again replaces the old parts and joints instead of
            // appending to them.
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            // Populate the parts
            link1 = new MAPart(); link1.Name = "Link 1";
            link2 = new MAPart(); link2.Name = "Link 2";
            link3 = new MAPart(); link3.Name = "Link 3";
            link4 = new MAPart(); link4.Name = "Link 4";
            couplerlink = new MAPart(); couplerlink.Name = "Coupler";

            partsList.Add(link1); partsList.Add(link2); partsList.Add(link3); partsList.Add(link4); partsList.Add(couplerlink);

            // Populate the joints            
            joint1 = new MARevoluteJoint(); joint1.ComponentA = link1; joint1.ComponentB = link2; joint1.Name = "Joint 1";
            joint2 = new MARevoluteJoint(); joint2.ComponentA = link2; joint2.ComponentB = link3; joint2.Name = "Joint 2";
            joint3 = new MARevoluteJoint(); joint3.ComponentA = link3; joint3.ComponentB = link4; joint3.Name = "Joint 3";
            joint4 = new MAPrismaticJoint(); joint4.ComponentA = link4; joint4.ComponentB = link1; joint4.Name = "Joint 4"; 

            jointsList.Add(joint1); jointsList.Add(joint2); jointsList.Add(joint3); jointsList.Add(joint4); 
        } //PopulateLinksAndJoints



        #region Public Methods
        /// <summary>
        /// Updates the mechanism after some parameters got changed
        /// </summary>
        public override void UpdateMechanism()
        {
            // populate the links shape
            PopulateLinksShape();

            // determine the range of motion for the mechanism for this iteration
            DetermineInputJointRange();

            // populate the simulation data
            ComputeSimData();
        }//UpdateMechanism
     

        
        /// <summary>
        /// Following method populates the links shape corresponding to the inversion.
        /// Note that based on the inversion, link mesh will be same, except it will have different name and different color
        /// </summary>
        public override void PopulateLinksShape()
        {
           
            //---------------------------LINK 1 CODE STARTS HERE-----------------------------------            
            this.PopulateEachLinkShape(link1, length1 * 1000);   // length in mm           
            //---------------------------LINK 1 CODE ENDS HERE-------------------------------------            

            //---------------------------LINK 2 CODE STARTS HERE-----------------------------------
            
            this.PopulateEachLinkShape(link2, length2 * 1000);   // length in mm           
            //---------------------------LINK 2 CODE ENDS HERE-------------------------------------
            

            //---------------------------LINK 3 CODE STARTS HERE-----------------------------------           
            
            this.PopulateEachLinkShape(link3, length3* 1000);   // length in mm           
            //---------------------------LINK 3 CODE ENDS HERE-------------------------------------
                        
            //---------------------------LINK 4 CODE STARTS HERE-----------------------------------          
            
            this.PopulateEachLinkShape(link4, length4* 1000);   // length in mm
            //---------------------------LINK 4 CODE ENDS HERE-------------------------------------
            
            //----------------------------------------------CODE FOR VIRTUAL LINK 5 STARTS HERE---------------------------
            // have an unvisible coupler that will hold the cup
            this.PopulateEachLinkShape(couplerlink, 0);
            //----------------------------------------------CODE FOR VIRTUAL LINK 5 ENDS HERE-----------------------------


            // Select color of the link based on the current inversion
            switch (inversion)
            {
                case Inversion.First:
                    link1.Color = Color.DarkOrange;
                    link2.Color = Color.Red;
                    link3.Color = Color.Green;
                    link4.Color = Color.Blue;
                    couplerlink.Color = Color.Green;
                    break;
                case Inversion.Second:
                    link1.Color = Color.Red;
                    link2.Color = Color.Green;
                    link3.Color = Color.Blue;
                    link4.Color = Color.DarkOrange;
                    couplerlink.Color = Color.Blue;
                    break;
                case Inversion.Third:
                    link1.Color = Color.Green;
                    link2.Color = Color.Blue;
                    link3.Color = Color.DarkOrange;
                    link4.Color = Color.Red;
                    couplerlink.Color = Color.DarkOrange;
                    break;
                case Inversion.Fourth:
                    link1.Color = Color.Blue;
                    link2.Color = Color.DarkOrange;
                    link3.Color = Color.Red;
                    link4.Color = Color.Green;
                    couplerlink.Color = Color.Red;
                    break;
                default:
                    break;
            }

           
            // Runs after the colours are set, so the 3D model gets the colours for the current
            // inversion.
            Populate3DModel();
        }//PopulateLinksShape

        /// <summary>
        /// This method populates link's shape and cooridinate system
        /// </summary>
        /// <param name="_link">link to populate the shapes and coordiante systems</param>
        /// <param name="_length">Lenght of the link</param>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            // populate link shape
            _link.ShapesList = new List<MAShape>();

            // The shape is chosen by the part's Name, so renaming a link in PopulateLinksAndJoints
            // changes or drops its geometry.
            switch (_link.Name)
            {
                case "Link 1":
                case "Link 2":
                case "Link 3":
                    MALinkShape linkShape = new MALinkShape(_length);
                    MAPinShape pinShape1 = new MAPinShape(10,5);   
                    MAPinShape pinShape2 = new MAPinShape(10,5);

                    linkShape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkShape);

                    pinShape1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pinShape1);

                    // The second pin sits at the far end along +Y, while the second coordinate
                    // system below is offset along +X.
                    pinShape2.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                    _link.ShapesList.Add(pinShape2);

                    break;
                case "Link 4":
                    MACube cube = new MACube(20, 20, 40);
                    MAPinShape pinShape0 = new MAPinShape(10,5);

                    cube.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(cube);

                    pinShape0.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pinShape0);

                    break;
                case "Coupler":
                    // The coupler shape reads length3, length5 and length6 directly and ignores
                    // _length, which is passed as 0.
                    MACouplerShape slotShape = new MACouplerShape(length3*1000, length5*1000, length6*1000, 10); // units are in mm

                    slotShape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(slotShape);

                    break;
                default:
                    break;
             }

            
            _link.CoordSysList = new List<MACoordSys>();

            MACoordSys coordSys1 = new MACoordSys();
            coordSys1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(coordSys1);

            MACoordSys coordSys2 = new MACoordSys();
            coordSys2.Transf = Matrix4d.CreateTranslation(_length, 0, 0);
            _link.CoordSysList.Add(coordSys2);

        }

               

        /// <summary>
        /// This method determines teh range of input joint
        /// </summary>
        public override void DetermineInputJointRange()
        {
            // Always resets to a full 0-360 degree sweep, and Inversion.First narrows it again
            // after the trajectories are computed.
            inputJoint = joint1;

            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
          
        }
             
               
        /// <summary>
        /// Fills joint2's per-frame angle in radians from joint1's angle in degrees. Each case
        /// appends without clearing, so joint2's list must be empty beforehand.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            switch (inversion)
            {
                case Inversion.First:

                    // jonit 2 trajectory
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double jointValue1 = InputJoint.JointValueList[i];

                        // Angle from the relation length3*sin(phi) = length2*sin(theta) - offset.
                        // If the argument goes outside [-1, 1], Asin returns NaN for that frame.
                        double jointValue2 = Math.Asin((length2*Math.Sin(jointValue1*pi/180)- offset )/ length3);   // units is in radians - this will be the value for joint2

                        joint2.JointValueList.Add(jointValue2);                      
                    }


                    // Determine the range of values for crank. It is the value of crank when follower will be stationary
                    double theta1 = Math.Round(57.29577951308232 * Math.Asin((length3 - offset) / (length2))); //  rounds to let us know when to stop supporing to min and max
                    double theta2 = Math.Round(57.29577951308232 * Math.Asin((length3 + offset) / (length2)));

                    System.Console.WriteLine(theta1 + " " + theta2);

                    // A ratio above 1 means the crank never reaches a dead point, so it keeps its
                    // full turn.
                    if (double.IsNaN(theta1))  // i.e offset is more than coupler link so crank is free
                    {
                        InputJoint.JointValueMin = 0;
                        InputJoint.JointValueMax = 360;
                    }
                    else if (length2 < length3 || double.IsNaN(theta2))
                    {
                        // With no upper dead point, the crank swings over the top to the lower
                        // dead point on the other side. A one-degree margin inside each dead point
                        // keeps the Asin argument below 1. These limits are set after the list has
                        // been traversed, so they affect later runs only.
                        InputJoint.JointValueMin = -theta1+1;   // to avoid sing error - it is really a thin region but necessary
                        InputJoint.JointValueMax = 180+theta1-1;
                    }
                    else
                    {
                        InputJoint.JointValueMin = -theta1 + 1;   // to avoid sing error - it is really a thin region but necessary
                        InputJoint.JointValueMax = theta2 - 1;
                    }                   

                    break;
                case Inversion.Second:

                    // jonit 2 trajectory
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double jointValue1 = InputJoint.JointValueList[i];

                        // Atan2 covers all four quadrants, so every crank angle gives a defined
                        // value here.
                        double jointValue2 = Math.Atan2(length2 * Math.Sin(jointValue1*pi/180) , length2 * Math.Cos(jointValue1*pi/180) - length1);   // units is in radians - this will be the value for joint2

                        joint2.JointValueList.Add(jointValue2);
                    }


                    break;
                case Inversion.Third:

                    // jonit 2 trajectory
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double jointValue1 = InputJoint.JointValueList[i];

                        double jointValue2 = Math.Atan2(length2 * Math.Sin(jointValue1*pi/180), - length2 * Math.Cos(jointValue1*pi/180) + length1);   // units is in radians - this will be the value for joint2

                        joint2.JointValueList.Add(jointValue2);
                    }

                    break;
                case Inversion.Fourth:

                    // jonit 2 trajectory
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double jointValue1 = InputJoint.JointValueList[i];

                        // Same relation as the first inversion without offset, so it gives NaN
                        // whenever length2*sin(theta) exceeds length3.
                        double jointValue2 = Math.Asin(length2 * Math.Sin(jointValue1*pi/180) / length3);   // units is in radians - this will be the value for joint2

                        joint2.JointValueList.Add(jointValue2);
                    }

                    break;
                default:
                    break;
            }
            
        }//PopulateOtherJointsTrajectory     
       

                      
        /// <summary>
        /// This method to be called after joints simulation trajectories are popluated.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            MAGlobalClass.TracePointList = new List<MAPoints>();    // trace of fixed point on the link3/4
            MAGlobalClass.TracePointList1 = new List<MAPoints>();    // trace of fixed point on the link3/4

            Matrix4d identity = Matrix4d.Identity;

            #region Populate Simulation Data for the Inversions
            // joint1 and joint2 lists must be the same length, or indexing joint2 throws.
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                // joint1 values are stored in degrees and converted here.
                double jointValue1 = joint1.JointValueList[i] * pi/180;  // Radians
                double jointValue2 = joint2.JointValueList[i]; // already in Radians            

                switch (inversion)
                {
                    case Inversion.First:

                        // Law of cosines for the angle between length3 and length5 in the triangle
                        // with length6. With length3 = 0.14 and length5 = length6 = 0.1, this
                        // gives acos(0.7) ≈ 45.6°.
                        double beta = Math.Acos((-length6*length6 + length3 * length3 + length5 * length5) / (2 * length5 * length3));

                        Vector3d offsetLink1 = new Vector3d(-offset * 1000, 0, 0);

                        Vector3d displacementLink2 = new Vector3d(0, 0, 10);
                        Vector3d displacementLink3 = new Vector3d(-length2 * 1000  * Math.Sin(jointValue1), length2 * 1000 * Math.Cos(jointValue1) , 20);
                        // Slider height is the crank's projection plus the coupler's,
                        // length2*cos(theta) + length3*cos(phi), in mm.
                        Vector3d displacementLink4 = new Vector3d(-offset * 1000, length2 * 1000 * Math.Cos(jointValue1) + length3 * 1000 * Math.Cos(jointValue2), -25);

                        Matrix4d link1Mat = Matrix4d.CreateTranslation(offsetLink1);
                        // Rotate first, then translate (OpenTK row-vector order), so each link
                        // turns about its own origin before being placed.
                        Matrix4d link2Mat = Matrix4d.CreateRotationZ(jointValue1) * Matrix4d.CreateTranslation(displacementLink2);
                        Matrix4d link3Mat = Matrix4d.CreateRotationZ(-jointValue2) * Matrix4d.CreateTranslation(displacementLink3);
                        Matrix4d link4Mat = Matrix4d.CreateTranslation(displacementLink4);
                        
                        Matrix4d couplerMat = Matrix4d.CreateRotationZ(-jointValue2) * Matrix4d.CreateTranslation(displacementLink3);
                        
                        link1.SimDataTransF.Add(link1Mat);
                        link2.SimDataTransF.Add(link2Mat);
                        link3.SimDataTransF.Add(link3Mat);
                        link4.SimDataTransF.Add(link4Mat);

                        couplerlink.SimDataTransF.Add(couplerMat);

                        // Traced coupler point at length5 from joint2, turned by beta relative to
                        // the coupler, in mm at a fixed z of 25.
                        double x1 = -Length5 * 1000 * Math.Sin(beta - jointValue2) - Length2 * 1000* Math.Sin(jointValue1) ;
                        double y1 = Length5* 1000* Math.Cos(beta - jointValue2) + Length2 * 1000*Math.Cos(jointValue1);
                        double z1 = 25;
                        
                        MAPoints tracePoints = new MAPoints(x1,y1,z1);
                        MAGlobalClass.TracePointList.Add(tracePoints);   

                        break;

                    // No coupler transform or trace point is added here, so couplerlink's list and
                    // the trace list differ in length from the other links for this inversion.
                    case Inversion.Second:

                        displacementLink2 = new Vector3d(0, 0, 10);
                        displacementLink3 = new Vector3d(0, length1 * 1000, -10);
                        displacementLink4 = new Vector3d(-(length2) * 1000* Math.Sin(jointValue1), (length2) * 1000* Math.Cos(jointValue1), -35);

                        link2Mat = Matrix4d.CreateRotationZ(jointValue1) * Matrix4d.CreateTranslation(displacementLink2);
                        link3Mat = Matrix4d.CreateRotationZ(jointValue2) * Matrix4d.CreateTranslation(displacementLink3);
                        link4Mat = Matrix4d.CreateRotationZ(jointValue2) * Matrix4d.CreateTranslation(displacementLink4);



                        link1.SimDataTransF.Add(identity);
                        link2.SimDataTransF.Add(link2Mat);
                        link3.SimDataTransF.Add(link3Mat);
                        link4.SimDataTransF.Add(link4Mat);

                        break;

                    case Inversion.Third:
                        
                        beta = Math.Acos((-(length6*length6) + length3 * length3 + length5 * length5) / (2 * length5 * length3));

                        displacementLink2 = new Vector3d(0, 0, -10);
                        displacementLink3 = new Vector3d(-(length2) * 1000* Math.Sin(jointValue1), (length2) * 1000* Math.Cos(jointValue1), -20);
                        displacementLink4 = new Vector3d(0, length1 * 1000, -45);

                        link2Mat = Matrix4d.CreateRotationZ(jointValue1) * Matrix4d.CreateTranslation(displacementLink2);
                        link3Mat = Matrix4d.CreateRotationZ(-jointValue2) * Matrix4d.CreateTranslation(displacementLink3);
                        link4Mat = Matrix4d.CreateRotationZ(-jointValue2) * Matrix4d.CreateTranslation(displacementLink4);

                        Matrix4d couplerMat3 = Matrix4d.CreateRotationZ(-jointValue2) * Matrix4d.CreateTranslation(displacementLink3);

                        link1.SimDataTransF.Add(identity);
                        link2.SimDataTransF.Add(link2Mat);
                        link3.SimDataTransF.Add(link3Mat);
                        link4.SimDataTransF.Add(link4Mat);

                        couplerlink.SimDataTransF.Add(couplerMat3);

                         x1 = -Length5 * 1000 * Math.Sin(beta - jointValue2) - Length2 * 1000 * Math.Sin(jointValue1);
                         y1 = Length5 * 1000 * Math.Cos(beta - jointValue2) + Length2 * 1000 * Math.Cos(jointValue1);
                         z1 = 25;
                        
                         tracePoints = new MAPoints(x1,y1,z1);
                        MAGlobalClass.TracePointList.Add(tracePoints);   

                        break;

                    case Inversion.Fourth:

                        displacementLink2 = new Vector3d(0, -(length2) * 1000 * Math.Cos(jointValue1) -(length3) * 1000 * Math.Cos(jointValue2), 25);
                        displacementLink3 = new Vector3d(0, -(length2) * 1000 * Math.Cos(jointValue1) - (length3) * 1000* Math.Cos(jointValue2), 35);
                        displacementLink4 = new Vector3d(0, 0, 45);

                        link1Mat = Matrix4d.CreateTranslation(displacementLink2);
                        link2Mat = Matrix4d.CreateRotationZ(jointValue1) * Matrix4d.CreateTranslation(displacementLink3);
                        // Adding pi points the coupler back toward the fixed slider origin.
                        link3Mat = Matrix4d.CreateRotationZ(Math.PI - jointValue2) * Matrix4d.CreateTranslation(displacementLink4);
                        link4Mat = identity;

                        link1.SimDataTransF.Add(link1Mat);
                        link2.SimDataTransF.Add(link2Mat);
                        link3.SimDataTransF.Add(link3Mat);
                        link4.SimDataTransF.Add(link4Mat);

                        break;
                    default:
                        break;
                }
            }
            #endregion
           
        }//PopulatePartsSimData       
        #endregion

    }// SliderMechanism
}
