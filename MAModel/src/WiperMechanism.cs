using System;
using System.Collections.Generic;
using System.Drawing;
using MAGeometry;
using OpenTK;

namespace MAModel
{
    public class WiperMechanism : MAAssembly
    {
        /// <summary>
        /// Contains the definition of the wiper mechanism and the parametric equations for determining the 
        /// motion of the mechanism links. 
        /// Coupler Curve Analysis of the Wiper Mechanism: 
        /// It does not perform position, velocity and acceleration analysis. 
        /// </summary>
        protected const double pi = Math.PI;
        protected Double length1;
        protected Double length2;
        protected Double length3;
        protected Double length4;
        protected Double length5;
        protected Double length6;
        // link and joint definition
        private MAPart link1; // ground link
        private MAPart link2; // crank link
        private MAPart link3; // coupler link
        private MAPart link4; // virtual link 4
        private MAPart link5; // virtual link 5
        private MAPart link6; // virtual link 6
        private MAJoint joint1; // revolute, connects crank to ground
        private MAJoint joint2; // revolute, connects crank to coupler link
        private MAJoint joint3; // revolute, connects coupler link to link 4
        private MAJoint joint4; // revolute, connects link 4 to ground

        public Double Length1     // length of link 1 [m]
        {
            get { return length1; }
            set { length1 = value; }
        }

        public Double Length2    // length of link 2 [m]
        {
            get { return length2; }
            set { length2 = value; }
        }
        public Double Length3    // length of link 3 [m]
        {
            get { return length3; }
            set { length3 = value; }
        }
        public Double Length4    // length of link 4 [m]
        {
            get { return length4; }
            set { length4 = value; }
        }
        public Double Length5    // length of link 5 [m]
        {
            get { return length5; }
            set { length5 = value; }
        }
        public Double Length6    // length of link 6 [m]
        {
            get { return length6; }
            set { length6 = value; }
        }
        public WiperMechanism()
        {
            name = "Wiper MEchanism";
            dof = 1;
            length1 = 0.18;
            length2 = 0.04;
            length3 = 0.165;
            length4 = 0.06;
            length5 = 0.15;
            length6 = 0.2;
            // Links and joints must exist before inputJoint is set and before UpdateMechanism
            // colours and shapes them.
            PopulateLinksAndJoints();
            inputJoint = joint1;
            UpdateMechanism();
        }
        /// <summary>
        /// Create links and define joints between the links
        /// </summary>
        private void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            // link 1, 2, 3, and 4 are required to describe the 
            // fourbar type of motion
            link1 = new MAPart();     // link 1
            link1.Name = "Link 1";
            link2 = new MAPart();     // link 2
            link2.Name = "Link 2";
            link3 = new MAPart();     // link 3
            link3.Name = "Link 3";
            link4 = new MAPart();     // link 4
            link4.Name = "Link 4";
            // link 5 is a dummy link to draw the wiper holder
            link5 = new MAPart();     // link 5
            link5.Name = "Link 5";
            // link 6 is a dummy link to draw the wiper on the wiper holder
            link6 = new MAPart();     // link 6
            link6.Name = "Link 6";
            // add parts to the parts list
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(link5);
            partsList.Add(link6);

            // joint 1 is the input joint connecting link 1 and link 2
            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            // joint 2 
            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";
            // joint 3
            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link4;
            joint3.Name = "Joint 3";
            // joint 4
            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";
            //add joints to the joint list
            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }

        /// <summary>
        /// Shapes, input range and simulation data are rebuilt in this order, so edits to any
        /// length take effect only after this call.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();
        }

        public override void PopulateLinksShape()
        {
            link1.Color = Color.DarkOrange;
            link2.Color = Color.Red;
            link3.Color = Color.Green;
            link4.Color = Color.Blue;
            link5.Color = Color.Green;
            link6.Color = Color.Blue;

            // Link shapes are drawn in millimetres while lengths are held in metres; the ground
            // link spans link 1 plus link 5.
            PopulateEachLinkShape(link1, (length1 + length5) * 1000.0); // link 1 is fixed component 
            PopulateEachLinkShape(link2, length2 * 1000.0);
            PopulateEachLinkShape(link3, length3 * 1000.0);
            PopulateEachLinkShape(link4, length4 * 1000.0);
            PopulateEachLinkShape(link5, length5 * 1000.0);
            PopulateEachLinkShape(link6, length6 * 1000.0);
            Populate3DModel();
        }
        protected void PopulateEachLinkShape(MAPart _link, Double _length)
        {
            _link.ShapesList = new List<MAShape>();

            MALinkShape linkComponent1;    // declaring as the crank/ connecting rod/ rocker.

            // Shapes are chosen by part name, so a renamed link draws no shapes and only receives
            // coordinate systems.
            switch (_link.Name)
            {
                case "Link 1":      //ground
                case "Link 2":      //crank
                case "Link 3":      // coupling link
                case "Link 5": 
                    linkComponent1 = new MALinkShape(_length);
                    MAPinShape pShape1 = new MAPinShape(10.0, 5.0);
                    MAPinShape pShape2 = new MAPinShape(10.0, 5.0);

                    linkComponent1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkComponent1);

                    pShape1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pShape1);
                    pShape2.Transf = Matrix4d.CreateTranslation(0.0, _length, 0.0);
                    _link.ShapesList.Add(pShape2);

                    break;
                case "Link 4": // virtual link 4 joining joint 4 and joint 3
                    // virtual link has two linear shapes
                    linkComponent1 = new MALinkShape(_length);
                    // Second segment runs 140 mm in the negative direction from the same origin,
                    // giving link 4 its bent shape.
                    MALinkShape linkComponent2 = new MALinkShape(-140.0);
                    MAPinShape pShape3 = new MAPinShape(10.0, 5.0);
                    MAPinShape pShape4 = new MAPinShape(10.0, 5.0);


                    linkComponent1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkComponent1);
                    linkComponent2.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkComponent2);

                    pShape3.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pShape3);
                    pShape4.Transf = Matrix4d.CreateTranslation(0.0, _length, 0.0);
                    _link.ShapesList.Add(pShape4);
                    break;
                case "Link 6":
                    linkComponent1 = new MALinkShape(_length);
                    MAPinShape pShape5 = new MAPinShape(10.0, 5.0);
                    MAPinShape pShape6 = new MAPinShape(10.0, 5.0);

                    linkComponent1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkComponent1);

                    pShape5.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pShape5);
                    // The second pin sits at link 4's length, not link 6's, so it is drawn on the
                    // same pin spacing as link 4.
                    pShape6.Transf = Matrix4d.CreateTranslation(0.0, length4 * 1000.0, 0.0);
                    _link.ShapesList.Add(pShape6);
                    break;
            }
            _link.CoordSysList = new List<MACoordSys>();
            // Coordinate System i for link i-1 and coordinate system i+1 for link i form a revolute joint i. 
            // here, i is the link number. 
            MACoordSys CS1 = new MACoordSys(); // for link 'i-1' to hold joint 'i'        
            CS1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(CS1);
            MACoordSys CS2 = new MACoordSys(); // for link 'i' to hold joint 'i+1'
            // The far coordinate system sits along x, while the pin shapes are offset along y.
            CS2.Transf = Matrix4d.CreateTranslation(_length, 0, 0);
            _link.CoordSysList.Add(CS2);
        }
        /// <summary>
        /// Starts with the full turn; PopulateOtherJointsTrajectory later narrows these limits from
        /// the link lengths.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            // 1. Determine min and max value of the input joint
            inputJoint = joint1;
            inputJoint.JointValueMin = 0.0;
            inputJoint.JointValueMax = 360.0;
        }
        protected override void PopulateOtherJointsTrajectory()
        {
            couplercurve = new MACouplerCurve();
            Double x2 = 0.0;
            Double y2 = 0.0;
            Double crankLength = 0.0;
            Double couplerLength = 0.0;
            Double rockerLength = 0.0;
            Double x4 = 0.0;
            Double x3 = 0.0;
            Double y3 = 0.0;
            crankLength = length2;  //1 crank link
            couplerLength = length3;  //2 connecting 
            rockerLength = length4;  // virtual link 4
            x4 = length1; //3 fixed link

            // Adds one coupler and one rocker angle per crank value, so joint2 and joint3 lists
            // line up by index with joint1; PopulatePartsSimData indexes all three with the same
            // counter.
            for (int _idx = 0;_idx < inputJoint.JointValueList.Count;  _idx++)
            {
                Double theta2 = inputJoint.JointValueList[_idx];
                Double theta3;
                Double theta4;
                // Crank pin position with joint 1 at the origin; the ground pivot of link 4 is
                // placed at (x4, 0).
                x2 = crankLength * Math.Cos(theta2 * pi / 180.0);
                y2 = crankLength * Math.Sin(theta2 * pi / 180.0);
                x3 = fourbarx3(x2, y2, x4, 0, couplerLength, rockerLength);
                y3 = fourbary3(x2, y2, x4, 0, couplerLength, rockerLength);
                // Coupler and rocker angles are stored in radians, while joint1 values stay in
                // degrees; PopulatePartsSimData converts only theta2.
                theta3 = Math.Atan2(y3 - y2, x3 - x2);
                theta4 = Math.Atan2(y3, x3 - x4);
                joint2.JointValueList.Add(theta3);
                joint3.JointValueList.Add(theta4);
            }
            // Crank angle (degrees) at which ground, crank and the coupler-plus-rocker sum close
            // into a triangle by the law of cosines; when the argument falls outside [-1, 1] Acos
            // gives NaN and that limit does not exist.
            Double thetaMin = Math.Round(180 / (pi) * (Math.Acos((x4 * x4 + crankLength * crankLength - (rockerLength + couplerLength) * (rockerLength + couplerLength)) / (2 * x4 * crankLength))));
            // Same law-of-cosines limit using the difference of coupler and rocker lengths; with
            // the defaults (0.18, 0.04, 0.165, 0.06) the argument is about 1.07, so this comes out
            // NaN.
            Double thetaMax = Math.Round(180 / (pi) * (Math.Acos((x4 * x4 + crankLength * crankLength - (rockerLength - couplerLength) * (rockerLength - couplerLength)) / (2 * x4 * crankLength))));
            // The NaN pattern of the two limits picks the crank range; each usable limit is pulled
            // in by one degree so the square root in fourbarx3 and fourbary3 does not meet a zero
            // or negative argument at the dead points.
            if (double.IsNaN(thetaMax))
            {
                if (double.IsNaN(thetaMin))
                {
                    inputJoint.JointValueMin = 0.0;
                    inputJoint.JointValueMax = 360.0;
                    inputUnbounded = 1; // overall theta2 is not bounded
                }
                else
                {
                    inputJoint.JointValueMin = -1* thetaMin + 1;
                    inputJoint.JointValueMax = thetaMin - 1;
                    inputUnbounded = 1; // overall theta2 is not bounded
                }
            }
            else
            {
                if (double.IsNaN(thetaMin))
                {
                    inputJoint.JointValueMin = thetaMax + 1;
                    inputJoint.JointValueMax = 360.0 - thetaMax - 1;
                    inputUnbounded = 1; // overall theta2 is not bounded
                }
                else
                {
                    // Both limits exist, so the crank only swings between them and inputUnbounded
                    // is set to 0.
                    inputJoint.JointValueMin = thetaMax + 1;
                    inputJoint.JointValueMax = thetaMin - 1;
                    inputUnbounded = 0; // overall theta2 is bounded
                }
            }
        }

        private Double fourbarx3(Double x2, Double y2, Double x4, Double y4, Double L2, Double L3)
        {
            Double p1 = (L3 + L2)*(L3 + L2);
            Double p2 = (L3 - L2)*(L3 - L2);
            Double p3 = Math.Sqrt((x2-x4) * (x2 - x4) + (y2 - y4) * (y2 - y4));
            // Area-like term from the circle-circle intersection; the argument goes negative,
            // giving NaN, when the distance p3 lies outside [|L3-L2|, L3+L2]. The minus sign fixes
            // which of the two intersection points (assembly branch) is used.
            Double alpfa = (-1) * Math.Sqrt((p1 - p3 * p3) * (p3 * p3 - p2)) / 4;
            // Midpoint of the two centres, plus the shift along the centre line, plus the
            // perpendicular offset set by alpfa; p3 of zero (coincident centres) divides by zero.
            Double x3 = (x2 + x4) / 2 +(x2 - x4) * (L3 * L3 - L2 * L2) / (2 * p3 * p3) + 2 * (y2 - y4) * alpfa / (p3 * p3);
            return x3;
        }
        private Double fourbary3(Double x2, Double y2, Double x4, Double y4, Double L2, Double L3)
        {
            Double p1 = (L3 + L2) * (L3 + L2);
            Double p2 = (L3 - L2) * (L3 - L2);
            Double p3 = Math.Sqrt((x2 - x4) * (x2 - x4) + (y2 - y4) * (y2 - y4));
            Double alpfa = (-1) * Math.Sqrt((p1 - p3 * p3) * (p3 * p3 - p2)) / 4;
            // Perpendicular term has the opposite sign to fourbarx3 so that x3, y3 form the same
            // intersection point; both functions must keep the same alpfa sign or the point mixes
            // branches.
            Double y3 = (y2 + y4) / 2 + (y2 - y4) * (L3 * L3 - L2 * L2) / (2 * p3 * p3) - 2 * (x2 - x4) * alpfa / (p3 * p3);
            return y3;
        }
        // calculates simulation data, for animation
        protected override void PopulatePartsSimData()
        {
            // simulation data
            // part Transform matrix
            Matrix4d linkGndtransM; // transformation matrix for link with ground
            linkGndtransM = Matrix4d.Identity;

            // parts transformation
            //  for each time step update the transformation matrix of part    
            for (int _idx = 0; _idx < inputJoint.JointValueList.Count; _idx++)
            {
                // Crank values are in degrees and are converted here; the coupler and rocker
                // values are already in radians.
                Double theta2 = (joint1.JointValueList[_idx]) * pi / 180.0;  //1 crank link
                Double theta3 = joint2.JointValueList[_idx]; // connecting
                Double theta4 = joint3.JointValueList[_idx]; // virtual link 4 and 5

                Vector3d trans1;
                Vector3d trans2;
                Vector3d trans3;
                Vector3d trans5;
                Vector3d trans4;
                // offset to construct the transformation matrix between two parts in assembled condition

                trans1 = new Vector3d(0, 0, 10); // fixed link
                // Crank tip offset in millimetres; the sine and cosine are placed so the drawing
                // is rotated a quarter turn from the x-axis analysis frame.
                trans2 = new Vector3d(-length2 * 1000 * Math.Sin(theta2), length2 * 1000 * Math.Cos(theta2), 20);
                trans3 = new Vector3d(0, (length1) * 1000, 10);
                // Link 5 origin follows the rocker tip above the ground pivot at link 1's length.
                trans4 = new Vector3d((-length4) * 1000 * Math.Sin(theta4), (length1) * 1000 + length4 * Math.Cos(theta4) * 1000, 0);
                trans5 = new Vector3d((-length4) * 1000 * Math.Sin(theta4), (length1) * 1000 + length4 * Math.Cos(theta4) * 1000 + length5 * 1000, 10);

                Matrix4d linkTrans1 = Matrix4d.CreateRotationZ(theta2) * Matrix4d.CreateTranslation(trans1);
                Matrix4d linkTrans2 = Matrix4d.CreateRotationZ(theta3) * Matrix4d.CreateTranslation(trans2);
                Matrix4d linkTrans3 = Matrix4d.CreateRotationZ(theta4)* Matrix4d.CreateTranslation(trans3);
                Matrix4d linkTrans4 = Matrix4d.CreateTranslation(trans4);
                // Link 6 is turned half a turn from the rocker so it points the opposite way.
                Matrix4d linkTrans5 = Matrix4d.CreateRotationZ(theta4+pi) * Matrix4d.CreateTranslation(trans5);
                // add Transform matrix for each part into the corresponding list for simulation
                link1.SimDataTransF.Add(linkGndtransM);
                link2.SimDataTransF.Add(linkTrans1);
                link3.SimDataTransF.Add(linkTrans2);
                link4.SimDataTransF.Add(linkTrans3);
                link5.SimDataTransF.Add(linkTrans4);
                link6.SimDataTransF.Add(linkTrans5);
             }
        }
    }
}
