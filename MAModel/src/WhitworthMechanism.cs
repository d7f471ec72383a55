/*
 * Models a six-link quick-return linkage driven by one input crank. The constructor sets default
 * lengths, builds parts and joints, then calls UpdateMechanism, which rebuilds link shapes, fixes
 * the crank range and computes simulation data. For each crank angle in degrees,
 * PopulateOtherJointsTrajectory solves two dependent angles in radians into joint2 and joint3 at
 * the same index. PopulatePartsSimData reads the three lists index by index to build one transform
 * per link. Shapes are chosen by link name, so the names set in PopulateLinksAndJoints must match
 * the cases in PopulateEachLinkShape.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OpenTK;
using MAGeometry;

namespace MAModel
{
    public class WhitworthMechanism : MAAssembly
    {
        //Member Variables
        const double pi = Math.PI;

        //Input Parameters
        protected double length1;
        protected double length2;
        protected double length3;
        protected double length4;
        protected double length5;
        protected double length6;

        //Links and Joints
        private MAPart link1, link2, link3, link4, link5, link6;
        /// <summary>
        /// Joints 1 to 3 are revolute and joint 4 is prismatic; links 5 and 6 are in no joint and
        /// are placed only by PopulatePartsSimData.
        /// </summary>
        private MAJoint joint1, joint2, joint3, joint4;

        //Properties
        public double Length1
        {
            set { length1 = value; }
            get { return length1; }
        }
        public double Length2
        {
            set { length2 = value; }
            get { return length2; }
        }
        public double Length3
        {
            set { length3 = value; }
            get { return length3; }
        }
        public double Length4
        {
            set { length4 = value; }
            get { return length4; }
        }
        public double Length5
        {
            set { length5 = value; }
            get { return length5; }
        }
        public double Length6
        {
            set { length6 = value; }
            get { return length6; }
        }
        /// <summary>
        /// Reads and writes the inherited inputRotations field.
        /// </summary>
        public int Rotations
        {
            set { inputRotations = value; }
            get {return inputRotations; }
        }

        /// <summary>
        /// The default lengths scale to 100, 40, 60, 260, 100 and 100 drawing units.
        /// UpdateMechanism runs last because it reads every length and link.
        /// </summary>
        public WhitworthMechanism()
        {
            name = "Whitworth Quick Return Mechanism";
            dof = 1;
            length1 = 0.1;
            length2 = 0.04;
            length3 = 0.06;
            length4 = 0.26;
            length5 = 0.1;
            length6 = 0.1;
            PopulateLinksAndJoints();
            inputJoint = joint1;
            UpdateMechanism();
        }

        /// <summary>
        /// Both lists are replaced on each call, in order link1 to link6 and joint1 to joint4.
        /// </summary>
        private void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            link1 = new MAPart();
            link1.Name = "Link 1";
            link2 = new MAPart();
            link2.Name = "Link 2";
            link3 = new MAPart();
            link3.Name = "Link 3";
            link4 = new MAPart();
            link4.Name = "Link 4";
            link5 = new MAPart();
            link5.Name = "Link 5";
            link6 = new MAPart();
            link6.Name = "Link 6";
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(link5);
            partsList.Add(link6);

            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";
            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link4;
            joint3.Name = "Joint 3";
            joint4 = new MAPrismaticJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";
            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }


        /// <summary>
        /// The length setters trigger nothing, so call this after changing a length to keep shapes
        /// and simulation data current.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();
        }

        /// <summary>
        /// Lengths are multiplied by 1000, e.g. length4 0.26 gives a 260-unit link; Populate3DModel
        /// then runs once for all six links.
        /// </summary>
        public override void PopulateLinksShape()
        {
            PopulateEachLinkShape(link1, length1 * 1000);
            PopulateEachLinkShape(link2, length2 * 1000);
            PopulateEachLinkShape(link3, length3 * 1000);
            PopulateEachLinkShape(link4, length4 * 1000);
            PopulateEachLinkShape(link5, length5 * 1000);
            PopulateEachLinkShape(link6, length6 * 1000);

            link1.Color = Color.DarkOrange;
            link2.Color = Color.Red;
            link3.Color = Color.Blue;
            link4.Color = Color.Green;
            link5.Color = Color.Red;
            link6.Color = Color.Blue;

            Populate3DModel();
        }

        /// <summary>
        /// An unmatched name falls to default and leaves an empty shape list, though both
        /// coordinate systems are still added. For links 3 and 6 the length only places the second
        /// frame, since the cube size is fixed.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            _link.ShapesList = new List<MAShape>();
            switch (_link.Name)
            {
                case "Link 1":
                    MALinkShape _shape1Link1 = new MALinkShape(_length);
                    MALinkShape _shape2Link1 = new MALinkShape(_length * 3);
                    MAPinShape _shape3Link1 = new MAPinShape(10, 5);
                    MAPinShape _shape4Link1 = new MAPinShape(10, 5);

                    // With length1 0.1, L is 100, so the triple-length shape is shifted to x =
                    // -200, the line link 6 moves along.
                    _shape1Link1.Transf = Matrix4d.CreateRotationZ(pi / 2);
                    _link.ShapesList.Add(_shape1Link1);
                    _shape2Link1.Transf = Matrix4d.CreateTranslation(-2 * _length, -_length, -40);
                    _link.ShapesList.Add(_shape2Link1);
                    _shape3Link1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape3Link1);
                    _shape4Link1.Transf = Matrix4d.CreateTranslation(-_length, 0.0, 0.0);
                    _link.ShapesList.Add(_shape4Link1);
                    break;
                case "Link 2":
                    MALinkShape _shape1Link2 = new MALinkShape(_length);
                    MAPinShape _shape2Link2 = new MAPinShape(10, 5);
                    MAPinShape _shape3Link2 = new MAPinShape(10, 5);

                    _shape1Link2.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape1Link2);
                    _shape2Link2.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape2Link2);
                    _shape3Link2.Transf = Matrix4d.CreateTranslation(0.0, _length, 0.0);
                    _link.ShapesList.Add(_shape3Link2);
                    break;
                case "Link 3":
                    MACube _shape1Link3 = new MACube(20.0, 20.0, 40.0);

                    _shape1Link3.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape1Link3);
                    break;
                case "Link 4":
                    MALinkShape _shape1Link4 = new MALinkShape(_length);
                    MAPinShape _shape2Link4 = new MAPinShape(10, 5);
                    MAPinShape _shape3Link4 = new MAPinShape(10, 5);

                    _shape1Link4.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape1Link4);
                    _shape2Link4.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape2Link4);
                    _shape3Link4.Transf = Matrix4d.CreateTranslation(0.0, _length, 0.0);
                    _link.ShapesList.Add(_shape3Link4);
                    break;
                case "Link 5":
                    MALinkShape _shape1Link5 = new MALinkShape(_length);
                    MAPinShape _shape2Link5 = new MAPinShape(10, 5);
                    MAPinShape _shape3Link5 = new MAPinShape(10, 5);

                    _shape1Link5.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape1Link5);
                    _shape2Link5.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape2Link5);
                    _shape3Link5.Transf = Matrix4d.CreateTranslation(0.0, _length, 0.0);
                    _link.ShapesList.Add(_shape3Link5);
                    break;
                case "Link 6":
                    MACube _shape1Link6 = new MACube(20.0, 20.0, 40.0);

                    _shape1Link6.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(_shape1Link6);
                    break;
                default:
                    break;
            }

            // Each link gets one frame at its origin and one at (L, 0, 0).
            _link.CoordSysList = new List<MACoordSys>();
            MACoordSys _coordSys1 = new MACoordSys();
            _coordSys1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(_coordSys1);
            MACoordSys _coordSys2 = new MACoordSys();
            _coordSys2.Transf = Matrix4d.CreateTranslation(_length, 0.0, 0.0);
            _link.CoordSysList.Add(_coordSys2);
        }
        /// <summary>
        /// Values are degrees; both later passes convert them with pi / 180.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }
        protected override void PopulateOtherJointsTrajectory()
        {
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double _theta2 = inputJoint.JointValueList[i];
                double _s;
                double _theta3;
                // _s is the angle, in radians, of the crank pin seen from the origin pivot, where
                // the pin sits at (-l1 - l2 sin θ2, l2 cos θ2). With defaults, θ2 = 0 gives
                // atan2(0.04, 0.1) ≈ 0.3805 and θ2 = 90 gives 0.
                _s = Math.Atan2(length2 * Math.Cos(_theta2 * pi / 180), length1 + length2 * Math.Sin(_theta2 * pi / 180));
                // Chosen so that l5 sin θ3 = 2 l1 - l4 cos _s, which keeps link 6 at x = -2 *
                // length1. At θ2 = 0, (0.26 × 0.9285 - 0.2) / 0.1 ≈ 0.414, so θ3 ≈ 0.427 rad; a
                // ratio outside [-1, 1] makes Math.Asin return NaN.
                _theta3 = Math.Asin((length4 * Math.Cos(_s) - 2 * length1) / length5);
                joint2.JointValueList.Add(_s);
                joint3.JointValueList.Add(_theta3);
            }
            
        }

        //Sim Data
        protected override void PopulatePartsSimData()
        {

            // Link 1 is the fixed frame and gets the identity every frame.
            Matrix4d _transf1 = Matrix4d.Identity;
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                // Only the input needs converting; local _theta3 is joint 2's angle and _theta4 is
                // joint 3's, both already in radians.
                double _theta2 = joint1.JointValueList[i] * pi / 180;
                double _theta3 = joint2.JointValueList[i];
                double _theta4 = joint3.JointValueList[i];

                // Translations are scaled by 1000 and the Z values stack the links at separate
                // depths. _transVector5 adds link 5 to the end of link 4, so its X works out to
                // -2000 * length1, e.g. -241.4 + 41.4 = -200 at θ2 = 0.
                Vector3d _transVector1 = new Vector3d(-length1 * 1000, 0.0, 10.0);
                Vector3d _transVector2 = new Vector3d(-length1 * 1000 - length2 * 1000 * Math.Sin(_theta2), length2 * 1000 * Math.Cos(_theta2), -35);
                Vector3d _transVector3 = new Vector3d(0.0, 0.0, -10.0);
                Vector3d _transVector4 = new Vector3d(-length4 * 1000 * Math.Cos(_theta3), length4 * 1000 * Math.Sin(_theta3), -20);
                Vector3d _transVector5 = new Vector3d(-length4 * 1000 * Math.Cos(_theta3) + length5 * 1000 * Math.Sin(_theta4), length4 * 1000 * Math.Sin(_theta3) + length5 * 1000 * Math.Cos(_theta4), -65);

                // With OpenTK's row-vector matrices, each product rotates about Z, then
                // translates. Turning link 4 by pi / 2 - _theta3 points its Y-built length along
                // (-cos _s, sin _s).
                Matrix4d _transf2 = Matrix4d.CreateRotationZ(_theta2) * Matrix4d.CreateTranslation(_transVector1);//rotation in the z-axis relative positive (+)       
                Matrix4d _transf3 = Matrix4d.CreateRotationZ(-_theta3) * Matrix4d.CreateTranslation(_transVector2);//rotation in the z-axis relative negative (-)
                Matrix4d _transf4 = Matrix4d.CreateRotationZ(pi / 2 - _theta3) * Matrix4d.CreateTranslation(_transVector3);
                Matrix4d _transf5 = Matrix4d.CreateRotationZ(-_theta4) * Matrix4d.CreateTranslation(_transVector4);//rotation in the z-axis relative negative (-)
                Matrix4d _transf6 = Matrix4d.CreateTranslation(_transVector5);

                // One transform per link per sample keeps every SimDataTransF aligned with
                // inputJoint.JointValueList.
                link1.SimDataTransF.Add(_transf1);
                link2.SimDataTransF.Add(_transf2);
                link3.SimDataTransF.Add(_transf3);
                link4.SimDataTransF.Add(_transf4);
                link5.SimDataTransF.Add(_transf5);
                link6.SimDataTransF.Add(_transf6);

            }
        }
    }
}
