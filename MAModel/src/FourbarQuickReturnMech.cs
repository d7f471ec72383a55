using System;
using System.Collections.Generic;
using OpenTK;
using System.Drawing;
using MAGeometry;

namespace MAModel
{
    /// <summary>
    /// Six-part quick-return model. Lengths are in metres and are scaled by 1000 wherever shapes or
    /// placements are built.
    /// </summary>
    public class FourbarQuickReturnMech : MAAssembly
    {
        //define class variables
        protected const double pi = System.Math.PI;
        /// <summary>
        /// length6 sizes only the slider block's coordinate axes. The cube itself is always 20 x 20
        /// x 40.
        /// </summary>
        protected double length1,length2,length3,length4,length6,length5;

        //length of the frame link
        public double Length1
        {
            get { return length1; }
            set { length1 = value; }
        }
        //length of the link 2
        public double Length2
        {
            get { return length2; }
            set { length2 = value; }
        }
        //length of link 3
        public double Length3
        {
            get { return length3; }
            set { length3 = value; }
        }
        //length of link 4
        public double Length4
        {
            get { return length4; }
            set { length4 = value; }
        }
        //length of link 5
        public double Length5
        {
            get { return length5; }
            set { length5 = value; }
        }
        //length of link 6
        public double Length6
        {
            get { return length6; }
            set { length6 = value; }
        }
        // Define the private members
        private MAPart link1, link2, link3, link4,link5,link6;
        private MAJoint joint1, joint2, joint3, joint4,joint5;
        private MACouplerCurve CouplerCurve = new MACouplerCurve();
        // Define the CouplerCoord List
        public List<Vector3> CouplerCoord = new List<Vector3>();
        public FourbarQuickReturnMech()
        {
            name = "Four Bar Quick Return Mechanism";
            dof = 1;
            //call a method to populate both parts and joints
            //similarly call method to populate simdata of both parts and joints
            //set demo lengths for all links
            length1 = 0.200; length2 = 0.070; length3 = 0.150; length4 = 0.180; length5 = .260; length6 = .100;
            // Parts and joints must exist before UpdateMechanism, because it sets colours, shapes
            // and the input joint on them.
            PopulateLinksAndJoints();
            UpdateMechanism();
        }

        // subroutine to create link and joint objects
        // populates both parts and joints with zeroinitial set
        // does not compute any simulation data yet

        private void PopulateLinksAndJoints()
        {

            //link objects
            // Set the Lists
            partsList = new List<MAPart>();

            jointsList = new List<MAJoint>();
            //populate link1
            link1 = new MAPart();
            link1.Name = "Link 1";
            //populate link2
            link2 = new MAPart();
            link2.Name = "Link 2";
            //populate link 3
            link3 = new MAPart();
            link3.Name = "Link 3";
            //populate link 4
            link4 = new MAPart();
            link4.Name = "Link 4";
            link5 = new MAPart();
            link5.Name = "Link 5";
            link6 = new MAPart();
            link6.Name = "Link 6";

            //populate partsList
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(link5);
            partsList.Add(link6);
            //joint objects
            //joint between link1 and link2
            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            //joint between link2 and link3
            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";
            //joint between link3 and link4
            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link4;
            joint3.Name = "Joint 3";
            //joint between link link1 and link4
            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";
            // joint between link 4 and link 5
            joint5 = new MARevoluteJoint();
            joint5.ComponentA = link4;
            joint5.ComponentB = link5;
            joint5.Name = "Joint 5";
            //populate jointsList
            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
            jointsList.Add(joint5);

        }

        //this creates the shape, axes, simdata of links
        public override void UpdateMechanism()
        {
            // Order matters: the shapes come first, then the default 0..360 sweep. ComputeSimData
            // then runs PopulateOtherJointsTrajectory, which may narrow that range afterwards.
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();        //this computes joint values, tracepoint for this assembly and simdata for each part 
        }
        public override void PopulateLinksShape()
        {
            link1.Color = Color.DarkOrange;
            link2.Color = Color.Red;
            link3.Color = Color.Green;
            link4.Color = Color.Blue;
            link5.Color = Color.Red;
            link6.Color = Color.Green;

            // The frame is drawn at twice length1, so its middle pin at _length/2 lands at
            // length1*1000. That is the link 4 pivot used in offsetLink3.
            PopulateEachLinkShape(link1, 2 * length1 * 1000);
            PopulateEachLinkShape(link2, length2 * 1000);
            PopulateEachLinkShape(link3, length3 * 1000);
            PopulateEachLinkShape(link4, length4 * 1000);
            PopulateEachLinkShape(link5, length5 * 1000);
            PopulateEachLinkShape(link6, length6 * 1000);
            Populate3DModel();

        }

        // Link shapes are centered at link origins.
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            _link.ShapesList = new List<MAShape>();

            switch (_link.Name)
            {
                case "Link 1":   //frame link with pins at its origin and at 1/2L
                    MALinkShape linkshape11 = new MALinkShape(_length);
                    linkshape11.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkshape11);
                    MAPinShape jointshape11 = new MAPinShape(10, 5);
                    jointshape11.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(jointshape11);
                    MAPinShape jointshape21 = new MAPinShape(10, 5);
                    // This pin is at half the drawn length, which is the frame pivot for link 4.
                    jointshape21.Transf = Matrix4d.CreateTranslation(0, _length/2.0 , 0);
                    _link.ShapesList.Add(jointshape21);
                    break;
                //Populate Line Shape and circles at the ends for Pin Joints 
                case "Link 2":
                case "Link 3":
                case "Link 4":
                case "Link 5":
                    MALinkShape linkshape1 = new MALinkShape(_length);
                    linkshape1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkshape1);
                    MAPinShape jointshape = new MAPinShape(10, 5);
                    jointshape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(jointshape);
                    MAPinShape jointshape2 = new MAPinShape(10, 5);
                    jointshape2.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                    _link.ShapesList.Add(jointshape2);
                    break;
                // Link 6 is the slider. It has no pins and is placed by translation only.
                case "Link 6": //this is a box
                    MACube cube1 = new MACube(20, 20, 40);
                    cube1.Transf = Matrix4d.Identity;

                    _link.ShapesList.Add(cube1); break;
                default: break;


            }
            //Populate Attachments and Shapes. Axes get created automatically because of the ComputeSimData() call. 
            _link.CoordSysList = new List<MACoordSys>();
            MACoordSys axes1 = new MACoordSys();
            axes1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(axes1);
            //made _length param instead of length because this method can arbitrarily be called with different params 
            MACoordSys axes2 = new MACoordSys();
            // The second axes are offset along X, while the pins are offset along Y.
            axes2.Transf = Matrix4d.CreateTranslation(_length, 0, 0);
            _link.CoordSysList.Add(axes2);
        }

        //sets range of motion for link1 which is also the input 
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            // The sweep is in degrees. PopulateOtherJointsTrajectory converts each value to
            // radians itself.
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        protected override void PopulateOtherJointsTrajectory()
        {
            //Function to calculate (x3,y3). Coordinates of free end of link2 for a given crank angle
            //x2 & y2: Coordinates of the joint of Crank (Input link) and the Coupler (Link 2)
            //x4 & y4: Coordinates of the joint of Follower (Link 4) and the Coupler (Link 2)
            //L2,L3,L4: Lengths of Links 2,3,4;
            //L1 Size of Frame Link;
            double x2 = 0.0, y2 = 0.0, L2 = 0.0, L3 = 0.0, L4 = 0.0, L1 = 0.0;
            double x3 = 0.0, y3 = 0.0, thetak2 = 0.0, thetak3 = 0.0, thetak5 = 0.0;

            // The fixed pivot of link 4 sits at (L1, 0). That is why fourbarx3 and fourbary3 get
            // L1 and 0 as the second centre.
            L2 = length2; L3 = length3; L4 = length4; L1 = length1;

            // Populate all joint lists related to the position of link 1 in this method.
            // Note - joint values are the values read by the 3D view.

            for (int k = 0; k < inputJoint.JointValueList.Count; k++)
            {
                // Only joint 1 holds degrees. The values stored for joints 2, 3 and 5 below are
                // radians from Atan2 and Asin.
                double thetak = inputJoint.JointValueList[k]; // Position of link 2 in degrees

                x2 = L2 * Math.Cos(thetak * pi / 180);
                y2 = L2 * Math.Sin(thetak * pi / 180);
                // The free end is the intersection of a circle of radius L3 about the crank pin
                // and a circle of radius L4 about (L1, 0). When those circles do not meet, the
                // result is NaN.
                x3 = fourbarx3(x2, y2, L1, 0, L3, L4);
                y3 = fourbary3(x2, y2, L1, 0, L3, L4);
                thetak2 = Math.Atan2(y3 - y2, x3 - x2);
                // The angle of link 4 is measured about its fixed pivot at (L1, 0).
                thetak3 = Math.Atan2(y3, x3 - L1);
                // This stays defined only while |length4 * sin(thetak3)| <= length5. With the
                // defaults, 0.18/0.26 < 1, so it holds for every angle.
                thetak5 = Math.Asin(length4 * Math.Sin(thetak3) / length5);

                joint2.JointValueList.Add(thetak2);
                joint3.JointValueList.Add(thetak3);
                joint5.JointValueList.Add(thetak5);
            }

            // When everything is populated, determine the rnage of motion for link 1

            double maximum = Math.Round(180 / pi * Math.Acos((L1 * L1 + L2 * L2 - (L4 + L3) * (L4 + L3)) / (2 * L1 * L2)));
            // Same check for the folded position, using L4 - L3. With the defaults: (0.04 + 0.0049
            // - 0.0009) / 0.028 = 1.57, which also gives NaN. So the defaults keep the full 0..360
            // sweep.
            double minimum = Math.Round(180 / pi * Math.Acos((L1 * L1 + L2 * L2 - (L4 - L3) * (L4 - L3)) / (2 * L1 * L2)));

            // The four cases below cover which of the two limit positions exist. Each found limit
            // is moved 1 degree inward so the sweep avoids the exact position where the links line
            // up.
            if (Double.IsNaN(minimum))
            {
                if (Double.IsNaN(maximum))
                {
                    inputJoint.JointValueMin = 0;
                    inputJoint.JointValueMax = 360;
                    inputUnbounded = 1;
                }
                else
                {
                    inputJoint.JointValueMin = (-maximum) + 1;
                    inputJoint.JointValueMax = (maximum) - 1;
                    inputUnbounded = 1;
                }
            }
            else
            {
                if (Double.IsNaN(maximum))
                {
                    inputJoint.JointValueMin = (minimum) + 1;
                    inputJoint.JointValueMax = 360 - minimum - 1;
                    inputUnbounded = 1;
                }
                else
                {
                    inputJoint.JointValueMin = (minimum) + 1;
                    inputJoint.JointValueMax = (maximum) - 1;
                    // inputUnbounded is 0 only when both limits exist.
                    inputUnbounded = 0;
                }
            }
        }   // End Method

        // fourbarx3() computes the x coordinate of third link
        // x2, y2 coordinates of joint between link2 and link3.
        // x4, y4 coordinates of joint between link4 and link3.
        private double fourbarx3(double x2, double y2, double x4, double y4, double L2, double L3)
        {
            // a1 and a2 are the squared largest and smallest reachable distances between the two
            // circle centres.
            double a1 = (L3 + L2) * (L3 + L2);
            double a2 = (L3 - L2) * (L3 - L2);
            // Distance bewtween input link (link2) and link3.
            double a3 = Math.Sqrt((x2 - x4) * (x2 - x4) + (y2 - y4) * (y2 - y4));
            // a4 is a quarter of a triangle-area term. It is NaN when a3 lies outside |L3 -
            // L2|..L3 + L2, and the result divides by zero when a3 is 0.
            double a4 = Math.Sqrt((a1 - a3 * a3) * (a3 * a3 - a2)) / 4;
            // returning the x coordinate of the third link
            return (x2 + x4) / 2 + (x2 - x4) * (L3 * L3 - L2 * L2) / (2 * a3 * a3) + 2 * (y2 - y4) * a4 / (a3 * a3);
        }

        // Method fourbary3() computes the y coordinate of third link. 
        private double fourbary3(double x2, double y2, double x4, double y4, double L2, double L3)
        {
            double a1 = (L3 + L2) * (L3 + L2);
            double a2 = (L3 - L2) * (L3 - L2);
            double a3 = Math.Sqrt((x2 - x4) * (x2 - x4) + (y2 - y4) * (y2 - y4));
            double a4 = Math.Sqrt((a1 - a3 * a3) * (a3 * a3 - a2)) / 4;
            // Returning the y coordinate of the third link.
            return (y2 + y4) / 2 + (y2 - y4) * (L3 * L3 - L2 * L2) / (2 * a3 * a3) - 2 * (x2 - x4) * a4 / (a3 * a3);
        }


        protected override void PopulatePartsSimData()
        {
            // The frame never moves, so the identity placement is added at every step.
            Matrix4d transf1 = Matrix4d.Identity;
            // Fill the Simulation Data
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                // Joint 1 holds degrees and is converted here. Joints 2, 3 and 5 are already in
                // radians.
                double angle1 = joint1.JointValueList[i]*pi/180;
                double angle2 = joint2.JointValueList[i];
                double angle3 = joint3.JointValueList[i];
                double angle5 = joint5.JointValueList[i];
                Vector3d offsetLink1 = new Vector3d(0, 0, 10);   // Vector offset to anchor link1 to the ground.
                // The crank tip, rotated 90 degrees into the display frame where links are drawn
                // along +Y: (x, y) maps to (-y, x). The Z offsets only separate the layers.
                Vector3d offsetLink2 = new Vector3d(-(length2 * 1000) * Math.Sin(angle1), (length2 * 1000) * Math.Cos(angle1), 20);
                Vector3d offsetLink3 = new Vector3d(0, (length1 * 1000), 10);
                Vector3d offsetLink4 = new Vector3d(-Length4 * 1000 * Math.Sin(angle3), (length1 * 1000) + Length4 * 1000 * Math.Cos(angle3), 30);
                // The slider moves only along Y. Its height is the link 4 tip plus the vertical
                // projection of link 5.
                Vector3d offsetLink5 = new Vector3d(0, (length1 * 1000) + Length4 * 1000 * Math.Cos(angle3) + length5 * 1000 * Math.Cos(angle5), -15);


                Matrix4d transf2 = Matrix4d.CreateRotationZ(angle1) * Matrix4d.CreateTranslation(offsetLink1);
                Matrix4d transf3 = Matrix4d.CreateRotationZ(angle2) * Matrix4d.CreateTranslation(offsetLink2);
                Matrix4d transf4 = Matrix4d.CreateRotationZ(angle3) * Matrix4d.CreateTranslation(offsetLink3);
                // Link 5 is rotated by the negated angle, so it leans opposite to the sign of
                // thetak5.
                Matrix4d transf5 = Matrix4d.CreateRotationZ(-angle5) * Matrix4d.CreateTranslation(offsetLink4);
                Matrix4d transf6 = Matrix4d.CreateTranslation(offsetLink5);


                // Add the simdata to all parts
                link1.SimDataTransF.Add(transf1);
                link2.SimDataTransF.Add(transf2);
                link3.SimDataTransF.Add(transf3);
                link4.SimDataTransF.Add(transf4);
                link5.SimDataTransF.Add(transf5);
                link6.SimDataTransF.Add(transf6);
            }
        }


    }
}
