/*
 * Models a six-link, five-joint steering linkage driven by a single input displacement on joint 1,
 * with two layouts selected by variantType. UpdateMechanism first builds each link's drawable
 * shapes from the length fields, then fixes the input range, then calls ComputeSimData.
 * PopulateOtherJointsTrajectory turns each input value into angles stored on the other joints.
 * PopulatePartsSimData reads those lists at the same index and appends one transform per link. The
 * distance and dist fields are set only while variant 1 shapes are built, so the shapes must exist
 * before the variant 1 kinematics run.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using MAGeometry;

namespace MAModel
{
    public class SteeringMechanism : MAAssembly
    {
        protected const double pi = Math.PI;
        /// <summary>
        /// The setters only store the value; no shapes or sim data are recomputed until
        /// UpdateMechanism runs.
        /// </summary>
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
        public double Length6
        {
            get { return length6; }
            set { length6 = value; }
        }
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }
        /// <summary>
        /// Dimensions read by both the shape code and the kinematics. Shape code multiplies them by
        /// 1000, and each variant gives them different roles: variant 1 draws link 1 with length5,
        /// while variant 2 draws it with length1.
        /// </summary>
        protected double length1;
        protected double length2;
        protected double length3;
        protected double length4;
        protected double length5;
        protected double length6;
        /// <summary>
        /// The angle is in degrees, and every use converts it with angle * pi / 180.
        /// </summary>
        protected double angle;
        /// <summary>
        /// Derived in PopulateEachLinkShape for variant 1 only and reused by the variant 1
        /// kinematics. With the Ackermann defaults, distance ≈ 0.047 and dist ≈ 0.265.
        /// </summary>
        protected double distance;
        protected double dist;
        protected MAPart link1;
        protected MAPart link2;
        protected MAPart link3;
        protected MAPart link4;
        protected MAPart link5;
        protected MAPart link6;
        /// <summary>
        /// joint1 is the input; joints 2 to 5 receive computed angles, but variant 2 fills only
        /// joint2 and joint3.
        /// </summary>
        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        protected MAJoint joint4;
        protected MAJoint joint5;
      
        /// <summary>
        /// Selects the branch in every switch. Values 1 and 2 have a layout and kinematics; any
        /// other value leaves links without shapes and joints without angles.
        /// </summary>
        protected int variantType = 1;
        
        /// <summary>
        /// Builds the topology only. The lengths stay 0, and no shapes or sim data exist until
        /// UpdateMechanism is called.
        /// </summary>
        public SteeringMechanism() 
        {
            name = "Steering Mechanism";
            dof = 1;

            //Populate links and joints
            PopulateLinksAndJoints();

            inputJoint = joint1;
        }
        /// <summary>
        /// Replaces both lists with new links and joints. Joints 1–4 close the loop 1→2→3→4→1, and
        /// joint 5 joins link 4 and link 1 again. Link names double as switch keys in
        /// PopulateEachLinkShape, so renaming a link loses its shapes.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();
             
            //Links
            link1 = new MAPart();link1.Name = "Link 1";
            link2 = new MAPart(); link2.Name = "Link 2";
            link3 = new MAPart();link3.Name = "Link 3";
            link4 = new MAPart();link4.Name = "Link 4";
            link5 = new MAPart();link5.Name = "Link 5";
            link6 = new MAPart();link6.Name = "Link 6";
            
            
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(link5);
            partsList.Add(link6);

            //Joints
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

            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";

            joint5 = new MARevoluteJoint();
            joint5.ComponentA = link4;
            joint5.ComponentB = link1;
            joint5.Name = "Joint 5";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
            jointsList.Add(joint5);
        }
        /// <summary>
        /// The order matters: shapes come first so that distance and dist exist, then the input
        /// range, then ComputeSimData.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();
        }
        /// <summary>
        /// Variant 1 draws link 1 with length5, links 2 and 3 with length4 and length6, links 4 and
        /// 5 with length1, and link 6 with length2. Variant 2 maps lengthN to link N. Every length
        /// is scaled by 1000 before drawing.
        /// </summary>
        public override void PopulateLinksShape()
        {
            switch (variantType)
            {
                case 1:
                    link1.Color = Color.Blue;
                    link2.Color = Color.Green;
                    link3.Color = Color.Green;
                    link4.Color = Color.Red;
                    link5.Color = Color.Red;
                    link6.Color = Color.DarkOrange;
                    PopulateEachLinkShape(link1,length5*1000);
                    PopulateEachLinkShape(link2,length4*1000);
                    PopulateEachLinkShape(link3,length6*1000);
                    PopulateEachLinkShape(link4,length1*1000);
                    PopulateEachLinkShape(link5,length1*1000);
                    PopulateEachLinkShape(link6,length2*1000);
                    break;
                case 2:
                    link1.Color = Color.Blue;
                    link2.Color = Color.DarkOrange;
                    link3.Color = Color.Green;
                    link4.Color = Color.Blue;
                    link5.Color = Color.Red;
                    link6.Color = Color.Red;

                    PopulateEachLinkShape(link1, length1*1000);
                    PopulateEachLinkShape(link2, length2*1000);
                    PopulateEachLinkShape(link3, length3*1000);
                    PopulateEachLinkShape(link4, length4*1000);
                    PopulateEachLinkShape(link5, length5*1000);
                    PopulateEachLinkShape(link6, length6*1000);
                    break;
                default:
                    break;
            }

            // Called only after every link's colour and shape list have been set for the chosen
            // variant.
            Populate3DModel();
        }
        /// <summary>
        /// Discards the link's previous shapes, then chooses geometry by variantType and then by
        /// link name. Whatever the branch, the link ends with exactly two coordinate frames.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            _link.ShapesList = new List<MAShape>();
            switch (variantType)
            {
                case 1:
                    // Recomputed on each call from length1, length2, length4 and angle. With the
                    // defaults: 0.05·cos 20° ≈ 0.047, and 0.34 − 0.0171 − 0.0579 ≈ 0.265.
                    distance = length1 * Math.Cos(angle * pi / 180);
                    dist = length2 - length1 * Math.Sin(angle * pi / 180) - length4;
                    switch (_link.Name)
                    {
                        case "Link 1":
                        case "Link 2":
                        case "Link 3":
                            // A plain bar of _length along y, with a small pin at each end.
                            MALinkShape linkShape = new MALinkShape(_length);
                            MAPinShape pinShape1 = new MAPinShape(10, 5);
                            MAPinShape pinShape2 = new MAPinShape(10, 5);
                            
                            linkShape.Transf= Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape);
                            pinShape1.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape1);
                            pinShape2.Transf = Matrix4d.CreateTranslation(0,_length, 0);
                            _link.ShapesList.Add(pinShape2);
                            break;
                        case "Link 4":
                        case "Link 5":
                            MALinkShape linkShape1 = new MALinkShape(_length);
                            MALinkShape linkshape2= new MALinkShape(_length);
                            MADottedLine linkshape3 = new MADottedLine(-5000);
                            MAPinShape pinShape11 = new MAPinShape(10, 5);
                            MAPinShape pinShape12 = new MAPinShape(10, 5);
                            MAPinShape pinShape13 = new MAPinShape(30, 60);

                            linkShape1.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape1);
                            // OpenTK composes these left to right: the arm is rotated about the
                            // origin first, then moved to the bar's far end. With angle 20, it
                            // turns pi − 110° = 70°.
                            linkshape2.Transf = Matrix4d.CreateRotationZ(pi - (angle + 90) * pi / 180) * Matrix4d.CreateTranslation(0, _length, 0);
                            _link.ShapesList.Add(linkshape2);
                            // Link 4's dotted line follows its arm at 70°, while link 5's is
                            // turned −110°, 180° away from it.
                            if (_link.Name == "Link 4")
                            {
                                linkshape3.Transf = Matrix4d.CreateRotationZ(pi - (angle + 90) * pi / 180) * Matrix4d.CreateTranslation(0, _length, 0);
                                _link.ShapesList.Add(linkshape3);
                            }
                            else
                            {
                                linkshape3.Transf = Matrix4d.CreateRotationZ(-(angle + 90) * pi / 180) * Matrix4d.CreateTranslation(0, _length, 0);
                                _link.ShapesList.Add(linkshape3);
                            }
                            pinShape11.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape11);
                            pinShape12.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                            _link.ShapesList.Add(pinShape12);
                            // A large pin at the arm's tip, tipped 90° about x first. For _length
                            // 50 and angle 20, it sits at about (−47, 67).
                            pinShape13.Transf = Matrix4d.CreateRotationX(pi / 2) * Matrix4d.CreateRotationZ(pi - (angle + 90) * pi / 180) * Matrix4d.CreateTranslation(-_length * Math.Cos(angle * pi / 180), _length + _length * Math.Sin(angle * pi / 180), 0);
                            _link.ShapesList.Add(pinShape13);
                            break;
                        case "Link 6":
                            MALinkShape linkShape10 = new MALinkShape(_length);
                            MALinkShape linkshape20 = new MALinkShape(60);
                            MAPinShape pinShape110 = new MAPinShape(10, 5);
                            MAPinShape pinShape120 = new MAPinShape(10, 5);
                            // This pin spans length2 plus both arms; with the defaults that is 340
                            // + 100 = 440.
                            MAPinShape pinShape130 = new MAPinShape((_length + 2 * length1 * 1000), 3);
                            MAPinShape pinShape14 = new MAPinShape(40, 60);
                            MAPinShape pinShape15 = new MAPinShape(40, 60);

                            MACube cube = new MACube(20, 20, 40);
                            MADottedLine linkshape30 = new MADottedLine(-5000);
                            
                            linkShape10.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape10);
                            // The side bar and the cube use a fixed y of 170. The cube's x comes
                            // from distance, which is set at the top of this same call.
                            linkshape20.Transf = Matrix4d.CreateRotationZ(-pi / 2) * Matrix4d.CreateTranslation(0, 170, 0);
                            _link.ShapesList.Add(linkshape20);

                            cube.Transf=Matrix4d.CreateTranslation(1000*distance,170,-5);
                            _link.ShapesList.Add(cube);
                            
                            pinShape110.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape110);
                            pinShape120.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                            _link.ShapesList.Add(pinShape120);
                            // The three pins sit at x = 1000·length3. With the defaults,
                            // pinShape14 and pinShape15 land at y = −50 and y = 390, the ends of
                            // the 440 span.
                            pinShape130.Transf = Matrix4d.CreateRotationX(-pi / 2) * Matrix4d.CreateTranslation(1000*length3, 170, 10);
                            _link.ShapesList.Add(pinShape130);
                            pinShape14.Transf = Matrix4d.CreateRotationX(-pi / 2) * Matrix4d.CreateTranslation(1000 * length3, -1000 * length1, 10);
                            _link.ShapesList.Add(pinShape14);
                            pinShape15.Transf = Matrix4d.CreateRotationX(-pi / 2) * Matrix4d.CreateTranslation(1000 * length3, 1000 * (length1 + length2), 10);
                            _link.ShapesList.Add(pinShape15);
                            linkshape30.Transf = Matrix4d.CreateTranslation(1000 * length3, 0, 10);
                            _link.ShapesList.Add(linkshape30);
                            break;
                        default:
                            break;
                    }
                    break;
                // Variant 2 keys its shapes on link names differently: links 1 and 4 are the arms,
                // link 2 is the long bar, and links 5 and 6 are cubes.
                case 2:
                    switch (_link.Name)
                    {
                        case "Link 3":
                            MALinkShape linkShape = new MALinkShape(_length);
                            MAPinShape pinShape1 = new MAPinShape(10, 5);
                            MAPinShape pinShape2 = new MAPinShape(10, 5);
                            
                            linkShape.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape);
                            pinShape1.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape1);
                            pinShape2.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                            _link.ShapesList.Add(pinShape2);
                            break;
                        case "Link 4":
                        case "Link 1":
                            // A double-length base bar, rotated by pi so it points down −y, plus
                            // an arm at pi − (angle + 90)°. The big pin at the arm's end goes to
                            // (−L cos angle, L sin angle), about (−47, 17) for L = 50.
                            MALinkShape linkShape1 = new MALinkShape(2 * _length);
                            MALinkShape linkshape2 = new MALinkShape(_length);
                            MADottedLine linkshape3 = new MADottedLine(-5000);
                            MAPinShape pinShape11 = new MAPinShape(10, 5);
                            MAPinShape pinShape12 = new MAPinShape(30, 60);

                            linkShape1.Transf = Matrix4d.CreateRotationZ(pi);
                            _link.ShapesList.Add(linkShape1);
                            linkshape2.Transf = Matrix4d.CreateRotationZ(pi - (angle + 90) * pi / 180);
                            _link.ShapesList.Add(linkshape2);
                            if (_link.Name == "Link 4")
                            {
                                linkshape3.Transf = Matrix4d.CreateRotationZ(pi - (angle + 90) * pi / 180);
                                _link.ShapesList.Add(linkshape3);
                            }
                            else
                            {
                                linkshape3.Transf = Matrix4d.CreateRotationZ(-(angle + 90) * pi / 180);
                                _link.ShapesList.Add(linkshape3);
                            }
                            pinShape11.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape11);
                            pinShape12.Transf = Matrix4d.CreateRotationX(pi / 2) * Matrix4d.CreateRotationZ(pi / 2 - angle * pi / 180) * Matrix4d.CreateTranslation(-_length * Math.Cos(angle * pi / 180), _length * Math.Sin(angle * pi / 180), 0);
                            _link.ShapesList.Add(pinShape12);
                            break;
                        case "Link 5":
                        case "Link 6":
                            MACube cube = new MACube(20, 20, 40);
                            cube.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(cube);
                            break;
                        // Link 2 carries a cube offset by −1000·length1·cos angle (≈ −47) at mid
                        // height, a short bar turned 90° to reach it, and three pins at x =
                        // 1000·length5.
                        case "Link 2":
                            MALinkShape linkShape2 = new MALinkShape(_length);
                            MACube cube1 = new MACube(20, 20, 40);
                            MALinkShape linkshape23 = new MALinkShape(length1 * 1000 * Math.Cos(angle * pi / 180));
                            MAPinShape pinShape21 = new MAPinShape(10, 5);
                            MAPinShape pinShape22 = new MAPinShape(10, 5);
                            MAPinShape pinShape23 = new MAPinShape((_length +2*length1*1000), 3);
                            MAPinShape pinShape24 = new MAPinShape(40, 60);
                            MAPinShape pinShape25 = new MAPinShape(40, 60);
                            MADottedLine linkshape22 = new MADottedLine(-5000);

                            linkShape2.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(linkShape2);
                            cube1.Transf=Matrix4d.CreateTranslation(-length1*1000*Math.Cos(angle * pi / 180),_length/2,10);
                            _link.ShapesList.Add(cube1);
                            linkshape23.Transf = Matrix4d.CreateRotationZ(pi / 2) * Matrix4d.CreateTranslation(0, _length / 2, 10);
                            _link.ShapesList.Add(linkshape23);
                            pinShape21.Transf = Matrix4d.Identity;
                            _link.ShapesList.Add(pinShape21);
                            pinShape22.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                            _link.ShapesList.Add(pinShape22);
                            pinShape23.Transf = Matrix4d.CreateRotationX(-pi / 2) * Matrix4d.CreateTranslation(1000 * length5, length2/2*1000, 10);
                            _link.ShapesList.Add(pinShape23);
                            pinShape24.Transf = Matrix4d.CreateRotationX(-pi / 2) * Matrix4d.CreateTranslation(1000 * length5, -length1 * 1000, 10);
                            _link.ShapesList.Add(pinShape24);
                            pinShape25.Transf = Matrix4d.CreateRotationX(-pi / 2) * Matrix4d.CreateTranslation(1000 * length5, 1000 * (length1 + length2), 10);
                            _link.ShapesList.Add(pinShape25);
                            linkshape22.Transf = Matrix4d.CreateTranslation(1000 * length5, 0, 10);
                            _link.ShapesList.Add(linkshape22);
                            break;
                    }
                    break;
            }
            
            // The first frame is the origin and the second is _length along x, while the shapes
            // above are laid out along y.
            _link.CoordSysList = new List<MACoordSys>();
            MACoordSys coordSys = new MACoordSys();
            coordSys.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(coordSys);
            coordSys = new MACoordSys();
            coordSys.Transf = Matrix4d.CreateTranslation(_length, 0, 0);
            _link.CoordSysList.Add(coordSys);
           
        }
        /// <summary>
        /// Always resets the input to joint1 and fixes its range to 0–15. The kinematics divide by
        /// 1000, so the largest stroke is 0.015 in the length fields' units.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
           
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 15;
        }
        /// <summary>
        /// Expects inputJoint.JointValueList to be filled already, and for variant 1 expects
        /// distance and dist from the shape step. It appends one angle per input sample to each
        /// target joint.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            switch (variantType)
            {
                case 1:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        // Input values are scaled down by 1000 to match the length fields.
                        double d = inputJoint.JointValueList[i] / 1000;
                        
                        // The left side uses a = dist − length5 − d. At d = 0 with the defaults, a
                        // ≈ 0.075 and ctheta1 ≈ 57.9°. The asin term is about the same, so theta2
                        // starts near 0, and theta3 = acos(0.0171/0.05) ≈ 70°.
                        double ctheta1 = Math.Atan2(dist - length5 - d, distance);
                        // Math.Asin and Math.Acos return NaN when their argument leaves [−1, 1],
                        // and such a value is stored as is.
                        double theta2 = Math.Asin((Math.Pow(dist - length5 - d, 2) + Math.Pow(length4, 2) + Math.Pow(distance, 2) - Math.Pow(length1, 2)) / Math.Sqrt(4 * Math.Pow(distance, 2) * Math.Pow(length4, 2) + 4 * Math.Pow(length4, 2) * Math.Pow(dist - length5 - d, 2))) - ctheta1;
                        double theta3 = Math.Acos((dist - length4 * Math.Cos(theta2) - d - length5) / length1);
                        // The right side repeats the same solution with d added instead of
                        // subtracted, so a stroke moves the two sides in opposite senses.
                        double sofctheta1 = Math.Atan2(dist - length5 + d, distance);
                        double theta5 = Math.Asin((Math.Pow(dist - length5 + d, 2) + Math.Pow(length4, 2) + Math.Pow(distance, 2) - Math.Pow(length1, 2)) / Math.Sqrt(4 * Math.Pow(distance, 2) * Math.Pow(length4, 2) + 4 * Math.Pow(length4, 2) * Math.Pow(dist - length5 + d, 2))) - sofctheta1;
                        double theta6 = Math.Acos((dist - length4 * Math.Cos(theta5) + d - length5) / length1);

                        // theta5 and theta6 go to joint4 and joint5, and PopulatePartsSimData
                        // reads them back in that joint order.
                        joint2.JointValueList.Add( theta2); //theta 2
                        joint3.JointValueList.Add( theta3);//theta 3
                        joint4.JointValueList.Add( theta5); //theta 5
                        joint5.JointValueList.Add( theta6);//theta 6
                    }
                    break;
                case 2:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        double d = inputJoint.JointValueList[i] / 1000;
                        // Variant 2 gives each side's angle directly. At d = 0 both equal angle
                        // (20°). At the full stroke d = 0.015, theta1 = atan2(0.0321, 0.047) ≈
                        // 34.3° and theta2 ≈ 2.6°. joint4 and joint5 are left empty.
                        double theta1 = Math.Atan2(length1 * Math.Sin(angle * pi / 180) + d, length1 * Math.Cos(angle * pi / 180));
                        double theta2 = Math.Atan2(length1 * Math.Sin(angle * pi / 180) - d, length1 * Math.Cos(angle * pi / 180));
                      
                        joint2.JointValueList.Add(theta1); //theta 1
                        joint3.JointValueList.Add(theta2);//theta 2
                    }
                    break;
            }
        }
        /// <summary>
        /// Reads the joint lists at the same index as the input list, so each must hold at least as
        /// many entries as the input. Appends one transform per sample to every link's
        /// SimDataTransF.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            Matrix4d T1_link = Matrix4d.Identity, T2_link,T3_link,T4_link,T5_link,T6_link;
            switch (variantType)
            {
                case 1:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        // Unlike in the trajectory step, id stays unscaled because these
                        // transforms work in the ×1000 drawing scale.
                        double id = inputJoint.JointValueList[i];
                      
                        double theta2 = joint2.JointValueList[i];
                        double theta3 = joint3.JointValueList[i];
                        double theta5 = joint4.JointValueList[i];
                        double theta6 = joint5.JointValueList[i];

                        // Link 1 slides along y by id. Link 2 pivots at 1000·length5 + id, and
                        // link 4 at link 2's far end, found by rotating the length4 bar by theta2.
                        Vector3d vector1 = new Vector3d(0, id, 0);
                        Vector3d vector2 = new Vector3d(0, length5 * 1000+id, 10);

                        Vector3d vector3 = new Vector3d(-length4*1000*Math.Sin(theta2),id+1000*length5+length4*1000*Math.Cos(theta2), 0);

                        Vector3d vector4 = new Vector3d(0, id, 10);

                        Vector3d vector5 = new Vector3d(-length4 * 1000 * Math.Sin(theta5), id - length4 * 1000 * Math.Cos(theta5), 0);

                        Vector3d vector6 = new Vector3d(-distance*1000, -76, -10);
                        //2D  translation T1
                        T1_link = Matrix4d.CreateTranslation(vector1);
                        T2_link = Matrix4d.CreateRotationZ(theta2) * Matrix4d.CreateTranslation(vector2);
                        
                        // Link 4 is flipped about y before turning by theta3, so its arm rotates
                        // the mirrored way.
                        T4_link = Matrix4d.CreateRotationY(pi) * Matrix4d.CreateRotationZ(theta3) * Matrix4d.CreateTranslation(vector3);
                        
                        // Link 3 is driven by theta5 from joint4 and link 5 by theta6 from joint5,
                        // each turned by pi minus its angle.
                        T3_link = Matrix4d.CreateRotationZ(pi - theta5) * Matrix4d.CreateTranslation(vector4);
                        
                        T5_link = Matrix4d.CreateRotationZ(pi - theta6) * Matrix4d.CreateTranslation(vector5);

                        // Link 6 does not move with the input; its offset uses −1000·distance and
                        // fixed y and z values.
                        T6_link = Matrix4d.CreateTranslation(vector6);

                        link1.SimDataTransF.Add(T1_link);
                        link2.SimDataTransF.Add(T2_link);
                        link3.SimDataTransF.Add(T3_link);
                        link4.SimDataTransF.Add(T4_link);
                        link5.SimDataTransF.Add(T5_link);
                        link6.SimDataTransF.Add(T6_link);
                    }
                    break;
                case 2:
                    for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                    {
                        // theta2 and theta3 here hold the values the trajectory step called theta1
                        // and theta2.
                        double id = inputJoint.JointValueList[i];
                        double theta2 = joint2.JointValueList[i];
                        double theta3 = joint3.JointValueList[i];
                        
                        // The pivots for links 1, 2 and 4 sit at x = 1000·length1·cos angle (≈ 47)
                        // and y = ∓500·length2 (∓170). They stay fixed, and only the rotations
                        // follow the input.
                        Vector3d vector1 = new Vector3d(length1*1000 * Math.Cos(angle * pi / 180), -length2 / 2 * 1000, 10);
                        Vector3d vector2 = new Vector3d(length1 * 1000 * Math.Cos(angle * pi / 180), -length2 / 2 * 1000, 0);
                        Vector3d vector3 = new Vector3d(length1 * 1000 * Math.Cos(angle * pi / 180), length2 / 2 * 1000, 10);
                        // Link 3 and the cubes on links 5 and 6 slide along −y by id, centred on
                        // −500·length3 or +500·length3 (≈ ±153 by default).
                        Vector3d vector4 = new Vector3d(0, -id-(length3 * 1000)/2, 35);
                        Vector3d vector5 = new Vector3d(0, (-length3/2*1000)-id , -10);
                        Vector3d vector6 = new Vector3d(0, (length3/2*1000) -id, -10);
                        
                        // Link 1 is flipped about y and turned by 3pi/2 − theta3, and link 4 is
                        // turned by theta2 − pi/2. At d = 0 both angles are 20°, giving about 250°
                        // and −70°.
                        T1_link = Matrix4d.CreateRotationY(pi) * Matrix4d.CreateRotationZ((3 * pi / 2) - theta3) * Matrix4d.CreateTranslation(vector1);

                        T2_link = Matrix4d.CreateTranslation(vector2);
                        T4_link = Matrix4d.CreateRotationZ(theta2 - pi / 2) * Matrix4d.CreateTranslation(vector3);
                        T3_link = Matrix4d.CreateTranslation(vector4);
                        T5_link = Matrix4d.CreateRotationZ((3 * pi / 2) - theta3) * Matrix4d.CreateTranslation(vector5);

                        T6_link = Matrix4d.CreateRotationZ(theta2 - pi / 2) * Matrix4d.CreateTranslation(vector6);
                        link1.SimDataTransF.Add(T1_link);
                        link2.SimDataTransF.Add(T2_link);
                        link3.SimDataTransF.Add(T3_link);
                        link4.SimDataTransF.Add(T4_link);
                        link5.SimDataTransF.Add(T5_link);
                        link6.SimDataTransF.Add(T6_link);
                    }
                    break;
            }
        }
    }
}
