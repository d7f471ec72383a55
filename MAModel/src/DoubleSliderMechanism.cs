/*
 * Builds a one-input double-slider linkage in three variants, chosen by variantType 1, 2 or 3, and
 * precomputes a placement per frame for each part. The constructor wires five parts and four
 * joints. UpdateMechanism then rebuilds each part's shapes and display list, sets the input joint
 * to 0–360 degrees, and runs the base ComputeSimData, which calls back into
 * PopulateOtherJointsTrajectory and PopulatePartsSimData here. Shapes and motion both switch on
 * variantType, and shapes also switch on each part's Name string, so the names and the length
 * fields must be in place before UpdateMechanism. DoubleSliderMechVariants maps a named preset to
 * lengths and a variantType, then builds itself.
 */
using System;
using System.Collections.Generic;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using System.Drawing;
using MAGeometry;

namespace MAModel
{
    /// <summary>
    /// Lengths are stored unscaled and multiplied by 1000 wherever geometry or motion is built, so
    /// 0.14 becomes 140 drawing units.
    /// </summary>
    public class DoubleSliderMechanism:MAAssembly
    {
        protected const double pi=Math.PI;

        /// <summary>
        /// Crank length; it also sizes Link 4, and in variant 3 it scales every shape and the
        /// circle Link 2 moves on.
        /// </summary>
        protected double length1;
        protected double length2;
        protected double length3;

        protected MAPart link1;
        protected MAPart link2;
        protected MAPart link3;
        protected MAPart link4;
        protected MAPart couplerlink;

        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        protected MAJoint joint4;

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

        /// <summary>
        /// Number of full input turns; the cycloidal and linear input profiles multiply a maximum
        /// of exactly 360 by this, so 2 gives 0 to 720 degrees.
        /// </summary>
        public int Rotations
        {
            get { return inputRotations; }
            set { inputRotations = value; }
        }

        /// <summary>
        /// Selects colors, shapes and motion. Any value other than 1, 2 or 3 leaves colors
        /// unchanged, empties every shape list and adds no simulation transforms.
        /// </summary>
        protected int variantType = 1;

        /// <summary>
        /// Uses variantType 1 with all lengths at 0 and does not call UpdateMechanism, so no shapes
        /// or simulation data exist until the caller sets lengths and calls it.
        /// </summary>
        public DoubleSliderMechanism()
        {
            name = "Double Slider Mechanism";

            dof = 1;

            PopulateLinksAndJoints();

            // Joint 1 drives the mechanism; DetermineInputJointRange assigns it again before its
            // range is set.
            inputJoint = joint1;
        }

        /// <summary>
        /// Creates new part and joint lists, so a second call drops the earlier parts and any data
        /// attached to them. Joints 1 and 2 are revolute and both hinge on Link 1; Joints 3 and 4
        /// are prismatic and close the loop Link 1–Link 3–Link 4–Link 2–Link 1. The Coupler is
        /// listed as a part but no joint connects it.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            link1 = new MAPart();
            // These names are the keys PopulateEachLinkShape switches on; renaming a part without
            // changing those cases leaves it with no shapes.
            link1.Name = "Link 1";
            link2 = new MAPart();
            link2.Name = "Link 2";
            link3 = new MAPart();
            link3.Name = "Link 3";
            link4 = new MAPart();
            link4.Name = "Link 4";
            couplerlink = new MAPart();
            couplerlink.Name = "Coupler";

            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(couplerlink);
            

            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link1;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";
            joint3 = new MAPrismaticJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link4;
            joint3.Name = "Joint 3";
            joint4 = new MAPrismaticJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link2;
            joint4.Name = "Joint 4";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }

        /// <summary>
        /// Order matters: shapes and display lists first, then the input range that the trajectory
        /// builders read, then the simulation frames.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();

            DetermineInputJointRange();

            ComputeSimData();
        }

        /// <summary>
        /// Colors are set before shapes because Populate3DModel, called last, bakes each part's
        /// current color into its display list. Variants 2 and 3 never set the coupler's color.
        /// </summary>
        public override void PopulateLinksShape()
        {
            // Set link colors
            switch (variantType)
            {
                default:
                    break;
                case 1:
                    link1.Color = Color.Green;
                    link2.Color = Color.Blue;
                    link3.Color = Color.Blue;
                    link4.Color = Color.DarkOrange;
                    couplerlink.Color = Color.Green;
                    break;
                case 2:
                    link1.Color = Color.Red;
                    link2.Color = Color.Blue;
                    link3.Color = Color.Green;
                    link4.Color = Color.DarkOrange;
                    break;
                case 3:
                    link1.Color = Color.Red;
                    link2.Color = Color.Blue;
                    link3.Color = Color.Green;
                    link4.Color = Color.DarkOrange;
                    break;

            }
            // Link 4 is sized from length1. The coupler gets 0 because its shape reads the three
            // lengths directly.
            PopulateEachLinkShape(link1, length1*1000);
            PopulateEachLinkShape(link2, length2*1000);
            PopulateEachLinkShape(link3, length3*1000);
            PopulateEachLinkShape(link4, length1*1000);
            PopulateEachLinkShape(couplerlink, 0);

            Populate3DModel();
        }


        /// <summary>
        /// Rebuilds one part's shape list and its two coordinate frames from variantType and the
        /// part's Name; _length arrives already scaled. Variant 3 ignores _length for shapes and
        /// scales from length1 relative to 0.01, so with length1 = 0.01 the size 40*length1/0.01 is
        /// 40. A name with no case, such as the Coupler in variants 2 and 3, ends with an empty
        /// shape list.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            // reset link's shape list
            _link.ShapesList = new List<MAShape>();

            switch(variantType)
            {
                default:
                    break;
                case 1:
                     {
                        switch (_link.Name)
                        {
                            default:
                                break;
                            case "Link 1":
                                {
                                    // A bar of the crank's length with pins at the part origin and
                                    // at (0, _length, 0). The pins go into ShapesList, so they are
                                    // drawn in the part color.
                                    MALinkShape _linkshape1 = new MALinkShape(_length);
                                    MAPinShape _linkpin1 = new MAPinShape(10, 5);
                                    MAPinShape _linkpin2 = new MAPinShape(10, 5);
                                    _linkshape1.Transf = Matrix4d.Identity;
                                    _link.ShapesList.Add(_linkshape1);
                                    _linkpin1.Transf = Matrix4d.Identity;
                                    _link.ShapesList.Add(_linkpin1);
                                    _linkpin2.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                                    _link.ShapesList.Add(_linkpin2);
                                    break;
                                }
                            // Both slider blocks get the same cube and origin pin; their lengths
                            // only affect the coordinate frames below.
                            case "Link 2":
                            case "Link 3":
                                {
                                    MACube _linkshape = new MACube(20, 20, 40);
                                    MAPinShape _linkpin1 = new MAPinShape(10, 5);
                                    _linkshape.Transf = Matrix4d.Identity;
                                    _link.ShapesList.Add(_linkshape);
                                    _linkpin1.Transf = Matrix4d.Identity;
                                    _link.ShapesList.Add(_linkpin1);
                                    break;
                                }
                            case "Link 4":
                                {
                                    // Two bars of twice the length: the first is shifted by
                                    // -_length along Y, and the second is the slideway. With
                                    // _length 140 each bar is 280 long.
                                    MALinkShape _linkshape = new MALinkShape(_length * 2);
                                    MALinkShape _linkslideway = new MALinkShape(_length * 2);
                                    _linkshape.Transf = Matrix4d.CreateTranslation(0, -_length, 0);
                                    _link.ShapesList.Add(_linkshape);
                                    // With OpenTK's row-vector matrices the left factor acts
                                    // first: the bar is turned a quarter turn about its own
                                    // origin, then moved to (_length, 0, 50).
                                    _linkslideway.Transf = Matrix4d.CreateRotationZ(pi / 2) * Matrix4d.CreateTranslation(_length, 0, 50);
                                    _link.ShapesList.Add(_linkslideway);
                                    break;
                                }
                            case "Coupler":
                                {
                                    // The coupler shape takes the three scaled lengths directly,
                                    // plus 10; the _length argument is not used here.
                                    MACouplerShape _linkshape1 = new MACouplerShape(length1*1000, length2*1000, length3*1000, 10);
                                    _linkshape1.Transf = Matrix4d.Identity;
                                    _link.ShapesList.Add(_linkshape1);
                                    break;
                                }

                        }
                     }
                     
                     break;
                case 2:
                     {
                         switch (_link.Name)
                         {
                             default:
                                 break;
                             case "Link 1":
                                 {
                                     MALinkShape _linkshape1 = new MALinkShape(_length);
                                     MAPinShape _linkpin1 = new MAPinShape(10, 5);
                                     MAPinShape _linkpin2 = new MAPinShape(10, 5);
                                     _linkshape1.Transf = Matrix4d.Identity;
                                     _link.ShapesList.Add(_linkshape1);
                                     _linkpin1.Transf = Matrix4d.Identity;
                                     _link.ShapesList.Add(_linkpin1);
                                     _linkpin2.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                                     _link.ShapesList.Add(_linkpin2);
                                     break;
                                 }
                             case "Link 2":
                                 {
                                     MACube _linkshape = new MACube(20, 20, 40);
                                     MAPinShape _linkpin1 = new MAPinShape(10, 5);
                                     _linkshape.Transf = Matrix4d.Identity;
                                     _link.ShapesList.Add(_linkshape);
                                     _linkpin1.Transf = Matrix4d.Identity;
                                     _link.ShapesList.Add(_linkpin1);
                                     break;
                                 }
                             // Yoke for variant 2: with length3 0.16, _length is 160, so the bar
                             // is 240 long, turned a quarter turn about Z and moved to (100, 0,
                             // 0), and the slideway is 1.5*160+40 = 280 long.
                             case "Link 3":
                                 {
                                     MALinkShape _linkshape = new MALinkShape(_length+80);
                                     MALinkShape _linkslideway = new MALinkShape(1.5*_length+40);
                                     _linkshape.Transf = Matrix4d.CreateRotationZ(pi / 2) * Matrix4d.CreateTranslation(_length / 2+20, 0, 0);
                                     _link.ShapesList.Add(_linkshape);
                                     _linkslideway.Transf = Matrix4d.Identity;
                                     _link.ShapesList.Add(_linkslideway);
                                     break;
                                 }
                             case "Link 4":
                                 {
                                     // Link 4's simulation transform is always identity, so this
                                     // is the fixed frame: a bar of 2*_length with a block at (0,
                                     // 2*_length, 5).
                                     MALinkShape _linkshape = new MALinkShape(_length * 2);
                                     MACube _linkslideway = new MACube(20, 20, 40);
                                     _linkshape.Transf = Matrix4d.Identity;
                                     _link.ShapesList.Add(_linkshape);
                                     _linkslideway.Transf = Matrix4d.CreateTranslation(0, 2 * _length, 5);


                                     _link.ShapesList.Add(_linkslideway);
                                     break;
                                 }
                         }
                     }
                   break;
                case 3:
                    {
                        switch(_link.Name)
                        {

                            default:
                                break;
                            // Case sections without braces share the switch's scope, so the Link 2
                            // case below needs its own variable names. Links 1 and 3 get identical
                            // discs: a cylinder, two blocks at ±15*length1/0.01 along X raised 40,
                            // a small cylinder 50 below and a 500-long dotted line turned about X.
                            case "Link 1":
                            case "Link 3":
                                MACylinder _linkshape = new MACylinder(40*length1/0.01, 40);
                                MACube _linkpin1 = new MACube(7 * length1 / 0.01, 30 * length1 / 0.01, 10);
                                MACube _linkpin2 = new MACube(7 * length1 / 0.01, 30 * length1 / 0.01, 10);        
                                MACylinder _linkslideway = new MACylinder(10, 50);
                                MADottedLine _linkline = new MADottedLine(500);
                                _linkshape.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(_linkshape);
                                _linkpin1.Transf = Matrix4d.CreateTranslation(15 * length1 / 0.01, 0, 40);
                                _link.ShapesList.Add(_linkpin1);
                                _linkpin2.Transf = Matrix4d.CreateTranslation(-15 * length1 / 0.01, 0, 40);
                                _link.ShapesList.Add(_linkpin2);
                                _linkslideway.Transf = Matrix4d.CreateTranslation(0, 0, -50);
                                _link.ShapesList.Add(_linkslideway);
                                _linkline.Transf = Matrix4d.CreateRotationX(Math.PI/2) * Matrix4d.CreateTranslation( 0, 0, -250);
                                _link.ShapesList.Add(_linkline);
                                break;
                            // The middle disc carries two blocks, one turned a quarter turn about
                            // Z and raised 40, the other lowered 10, so they lie perpendicular on
                            // opposite faces.
                            case "Link 2":

                                MACylinder _linkshape2 = new MACylinder(40 * length1 / 0.01, 40);
                                MACube _linkpin3 = new MACube(8 * length1 / 0.01, 30 * length1 / 0.01, 10);
                                MACube _linkpin4 = new MACube(8 * length1 / 0.01, 30 * length1 / 0.01, 10);
                                _linkshape2.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(_linkshape2);
                                _linkpin3.Transf = Matrix4d.CreateRotationZ(Math.PI / 2) * Matrix4d.CreateTranslation(0, 0, 40);
                                _link.ShapesList.Add(_linkpin3);
                                _linkpin4.Transf = Matrix4d.CreateTranslation(0, 0, -10);
                                _link.ShapesList.Add(_linkpin4);
                                break;
                            case "Link 4":
                                { 
                                    MACube _linkslideway1 = new MACube(15, 15, 30);
                                    MACube _linkslideway2 = new MACube(15, 15, 30);
                                    _linkslideway1.Transf = Matrix4d.CreateTranslation(0, 0, -40);
                                    _link.ShapesList.Add(_linkslideway1);
                                    // The second block sits length1*1000 up Y and 150 up Z;
                                    // neither block moves, since Link 4's transform is identity.
                                    _linkslideway2.Transf = Matrix4d.CreateTranslation(0, length1*1000, 150);
                                    _link.ShapesList.Add(_linkslideway2);

                                    break;
                                }
                        }

                     }
                    break;
            }

            // Every part gets two frames, shaped or not: one at its origin and one _length along
            // X. For the coupler, given 0, the two coincide.
            _link.CoordSysList = new List<MACoordSys>();

            MACoordSys coord1 = new MACoordSys();
            coord1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(coord1);

            MACoordSys coord2 = new MACoordSys();
            coord2.Transf = Matrix4d.CreateTranslation(_length, 0, 0);
            _link.CoordSysList.Add(coord2);
        }

        /// <summary>
        /// Input angles are in degrees. The cycloidal and linear profiles check for a maximum of
        /// exactly 360 before applying Rotations.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        /// <summary>
        /// Runs after the input trajectory is filled. In variant 1 it appends one constant value
        /// per input sample to Joint 2 (0) and Joint 3 (pi/2, radians), so PopulatePartsSimData can
        /// index them with the same i. Variants 2 and 3 add nothing, because their motion reads
        /// only Joint 1.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                switch(variantType)
                {
                    default:
                        break;
                    case 1:
                        {
                            double _jointvalue2 = 0;
                            double _jointvalue3 = (pi / 2);
                            joint2.JointValueList.Add(_jointvalue2);
                            joint3.JointValueList.Add(_jointvalue3);
                            break;
                        }
                    case 2:
                        {
                            continue;
                        }
                    case 3:
                        {continue;
                        }
                }
            }
        }

        /// <summary>
        /// Turns each input sample into one transform per part, appended to SimDataTransF, so frame
        /// i of every part matches input sample i. Joint 1 values are converted from degrees to
        /// radians here.
        /// </summary>
        protected override void PopulatePartsSimData()
        {

            // Both trace lists are replaced on every run, even for a variantType with no motion,
            // so older trace points are dropped.
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();


            switch (variantType)
            {
                default:
                    return;
                case 1:
                    {
                        for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                        {
                            double _angle32 = (joint1.JointValueList[i]) * pi / 180;
                            double _angle12 = joint2.JointValueList[i];
                            double _angle14 = joint3.JointValueList[i];
                            // Law-of-cosines angle between the length1 and length2 sides of a
                            // triangle whose third side is length3. With all three at 0.14 the
                            // ratio is 0.5 and the angle is pi/3. Lengths that cannot form a
                            // triangle make Acos return NaN.
                            double _angle12s = (Math.Acos(((-length3 * length3) + (length2 * length2) + (length1 * length1)) / (2 * length1 * length2)));
                            

                            // Links 1 and 2 slide along Y by -length1*1000*cos of the input, and
                            // Link 3 slides along X by -length1*1000*sin. At 90 degrees with
                            // length1 0.14 these are about 0 and -140.
                            Vector3d _translateOflink1 = new Vector3d(0, -length1 * 1000 * (Math.Cos(_angle32)), 25);

                            Vector3d _translateOflink2 = new Vector3d(0, -length1 * 1000 * (Math.Cos(_angle32)), 20);

                            Vector3d _translateOflink3 = new Vector3d(-length1 * 1000 * (Math.Sin(_angle32)), 0, 30);

                            Matrix4d _transformlink1 = Matrix4d.CreateRotationZ(_angle32) * Matrix4d.CreateTranslation(_translateOflink1);

                            // Joint 2's value is always 0, so the Z rotation has no effect; Link 2
                            // is then flipped a half turn about Y before being translated.
                            Matrix4d _transformlink2 = Matrix4d.CreateRotationZ(_angle12) * Matrix4d.CreateRotationY(pi) * Matrix4d.CreateTranslation(_translateOflink2);

                            Matrix4d _transformlink3 = Matrix4d.CreateRotationZ(_angle14) * Matrix4d.CreateTranslation(_translateOflink3);

                            Matrix4d _transformlink4 = Matrix4d.Identity;

                            // The coupler gets the same transform as Link 1, so it rides with the
                            // crank.
                            Matrix4d _coupler = Matrix4d.CreateRotationZ(_angle32) * Matrix4d.CreateTranslation(_translateOflink1);

                            link1.SimDataTransF.Add(_transformlink1);
                            link2.SimDataTransF.Add(_transformlink2);
                            link3.SimDataTransF.Add(_transformlink3);
                            link4.SimDataTransF.Add(_transformlink4);
                            couplerlink.SimDataTransF.Add(_coupler);

                            // Coupler trace point: at input 0 with all lengths 0.14, X =
                            // 140*cos60° - 140 = -70 and Y = -140*sin60° ≈ -121.2.
                            double _couplerX = length2 * 1000 * (Math.Cos(_angle12s + _angle32)) - length1 * 1000 * (Math.Cos(_angle32));
                            double _couplerY = -length2 * 1000 * (Math.Sin(_angle12s + _angle32)) ;
                            double _couplerZ = 30;

                            // The coordinates are passed to MAPoints in the order (Y, X, Z).
                            MAPoints point1 = new MAPoints(_couplerY, _couplerX, _couplerZ);
                            MAGlobalClass.TracePointList.Add(point1);
                        }
                       break;
                       
                    }
                case 2:
                    {
                        for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                        {
                            // Link 2 follows the crank tip at (-r sinθ, r cosθ) with r =
                            // length1*1000, and Link 3 keeps only the Y part. With length1 0.08 at
                            // 90 degrees, Link 2 sits near (-80, 0) and Link 3 near Y = 0. No
                            // coupler transform is added, so MAPart.Draw skips the coupler.
                            double _angle13 = (joint1.JointValueList[i]) * pi / 180;


                            Vector3d _translateOflink1 = new Vector3d(0, 0, 10);

                            Vector3d _translateOflink2 = new Vector3d(-length1 * 1000 * (Math.Sin(_angle13)), length1 * 1000 * (Math.Cos(_angle13)), 15);

                            Vector3d _translateOflink3 = new Vector3d(0, length1 * 1000 * (Math.Cos(_angle13)), 30);

                            Matrix4d _transformlink1 = Matrix4d.CreateRotationZ(_angle13) * Matrix4d.CreateTranslation(_translateOflink1);
                            Matrix4d _transformlink2 = Matrix4d.CreateTranslation(_translateOflink2);

                            Matrix4d _transformlink3 = Matrix4d.CreateTranslation(_translateOflink3);

                            Matrix4d _transformlink4 = Matrix4d.Identity;

                            link1.SimDataTransF.Add(_transformlink1);
                            link2.SimDataTransF.Add(_transformlink2);
                            link3.SimDataTransF.Add(_transformlink3);
                            link4.SimDataTransF.Add(_transformlink4);
                        }
                        break;

                    }
                case 3:
                    {
                        for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                        {
                            double _angle1 = (joint1.JointValueList[i] ) * pi / 180;
                            double _angle2 = _angle1;

                            // Link 2 moves on a circle of radius length1*500 centred at (0,
                            // length1*500), at twice the input angle, while turning by the input
                            // angle itself. With length1 0.01, input 0 gives (0, 10) and input 90
                            // degrees gives (0, 0).
                            Vector3d _translateOflink2 = new Vector3d(-length1/2 * 1000 * (Math.Sin(_angle1*2)), length1/2 * 1000 + ( length1/2 * 1000) * (Math.Cos(_angle1*2)),50);

                            Vector3d _translateOflink3 = new Vector3d(0, length1 * 1000, 140);

                            Matrix4d _transformlink1 = Matrix4d.CreateRotationZ(_angle1);

                            Matrix4d _transformlink2 = Matrix4d.CreateRotationZ(_angle2) * Matrix4d.CreateTranslation(_translateOflink2);

                            // Applied left to right: flip about X, a quarter turn plus the input
                            // angle about Z, then hold at (0, length1*1000, 140).
                            Matrix4d _transformlink3 = Matrix4d.CreateRotationX(pi) * Matrix4d.CreateRotationZ(pi/2)* Matrix4d.CreateRotationZ(_angle1) * Matrix4d.CreateTranslation(_translateOflink3);

                            Matrix4d _transformlink4 = Matrix4d.Identity;

                            link1.SimDataTransF.Add(_transformlink1);
                            link2.SimDataTransF.Add(_transformlink2);
                            link3.SimDataTransF.Add(_transformlink3);
                            link4.SimDataTransF.Add(_transformlink4);
                        }
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Builds a preset variant in one step. The base constructor runs first and builds a set of
    /// links. This constructor then sets lengths and variantType, rebuilds links and joints and
    /// calls UpdateMechanism, so the instance is ready to draw.
    /// </summary>
    public class DoubleSliderMechVariants : DoubleSliderMechanism
    {
        private DoubleSliderVariants variant;

        /// <summary>
        /// Runs only the base constructor: variant keeps the enum's default value and nothing is
        /// simulated.
        /// </summary>
        public DoubleSliderMechVariants() { }

        public DoubleSliderMechVariants(DoubleSliderVariants _variant)
        {
            variant = _variant;

            // The enum member's name becomes the display name, replacing the one the base
            // constructor set.
            name = _variant.ToString();

            dof = 1;

            SetDefaultValues();

            // Rebuilding replaces the parts the base constructor made; it must follow
            // SetDefaultValues so the shapes read the new lengths.
            PopulateLinksAndJoints();

            inputJoint = joint1;

            UpdateMechanism();
        }

        public void SetDefaultValues()
        {
            SetValues();
        }

        /// <summary>
        /// An unmatched variant leaves the lengths at 0 and variantType at 1. For the Scotch yoke,
        /// length2 and length3 follow from length1: 0.08 gives 0.16 each. The Oldham's coupling
        /// sets only length1, which is all its variant-3 shapes and motion read.
        /// </summary>
        private void SetValues()
        {
            switch (variant)
            {
                default:
                    break;
                case DoubleSliderVariants.EllipticalTrammel:
                    length1 = 0.14;
                    length2 = 0.14;
                    length3 = 0.14;
                    variantType = 1;
                    break;
                case DoubleSliderVariants.ScotchYoke:
                    length1 = 0.08;
                    length2 = 2 * length1;
                    length3 = 2 * length1;
                    variantType = 2;
                    break;
                case DoubleSliderVariants.OldhamsCoupling:
                    length1 = 0.01;
                    variantType = 3;
                    break;
            }
        }
    }
}
