/*
 * Models a cam and follower with one degree of freedom, built from four parts joined in a closed
 * loop of four revolute joints, with joint 1 as the input. UpdateMechanism first rebuilds every
 * part's shapes and coordinate systems, converting the metre-valued dimensions to millimetres. It
 * then calls ComputeSimData and finally resets the input range to 0–360. The shape pass also
 * stores the cam's flank angle and tangent-point coordinates in shared fields that
 * PopulatePartsSimData reads, so shapes have to be built first. For each input sample the
 * simulation pass appends one transform per part: the cam turns by the input angle, and the
 * follower is placed by piecewise contact formulas chosen by variantType.
 */
using System;
using MAGeometry;
using OpenTK;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;


namespace MAModel
{
    /// <summary>
    /// Dimensions are kept in metres and multiplied by 1000 wherever a shape or transform is built,
    /// so every geometric value below is in millimetres.
    /// </summary>
    public class CamMechanism : MAAssembly
    {
        protected const double pi = Math.PI;
        // dimensions
        protected double length1, length2, length3, length4, angle, offset, height, radius1 = 0.06, radius2 = 0.03, x1, y1, x2, y2;


        /// <summary>
        /// Setting this only stores the value; shapes, coordinate systems and simulation data show
        /// it after UpdateMechanism runs again. It also places link 1's second coordinate system,
        /// 60 mm along X at the default of 0.06.
        /// </summary>
        public double Length1
        {
            get { return length1; }
            set { length1 = value; }
        }

        /// <summary>
        /// Radius1 sizes the large cam circle, a 60 mm cylinder at the default. In variant 2 it
        /// also sets the rest position through sqrt(radius1² − offset²), which is NaN when |offset|
        /// exceeds radius1.
        /// </summary>
        public double Radius1
        {
            get { return radius1; }
            set { radius1 = value; }
        }

        /// <summary>
        /// Radius2 sizes the small cam circle, 30 mm at the default; together with Radius1 and
        /// Length1 it fixes the flank angle.
        /// </summary>
        public double Radius2
        {
            get { return radius2; }
            set { radius2 = value; }
        }
        /// <summary>
        /// A value set here does not last: every shape pass recomputes angle from the two radii and
        /// length1.
        /// </summary>
        public double Angle
        {
            get { return angle; }
            set { angle = value; }
        }

        /// <summary>
        /// Offset moves the follower sideways and lengthens its rod. No member of this class
        /// assigns it, so it is 0 unless set here, which selects the offset == 0 formulas in the
        /// simulation pass.
        /// </summary>
        public double Offset
        {
            get { return offset; }
            set { offset = value; }
        }

        /// <summary>
        /// Height is read only by variant 3, where it places the rocker pivot at (−1000·height,
        /// 1000·offset); it defaults to 0.
        /// </summary>
        public double Height
        {
            get { return height; }
            set { height = value; }
        }


        // composing parts of the assembly
        protected MAPart link1, link2, link3, link4, couplerlink;

        // composing joints of the mechanism
        protected MAJoint joint1, joint2, joint3, joint4;

        // type of variant = 1: normal, = 2: contact between cam and translation link
        protected int variantType = 1;

        // Constructor
        public CamMechanism()
        {
            name = "Cam Mechanism";
            // determine number of dof
            dof = 1;

            // allocateDimensions
            length1 = 0.06;
            // lists of shapes, coordsys, parts, and joints
            PopulateLinksAndJoints();

            // populate shape and coord sys of each link
            inputJoint = joint1;
            // The parts and joints must exist before this call; the other dimensions keep their
            // field defaults (radius1 0.06, radius2 0.03, offset and height 0).
            UpdateMechanism();
        }


        /// <summary>
        /// Each call replaces both lists, so older parts and joints are dropped.
        /// PopulateEachLinkShape chooses shapes by these exact Name strings, so a renamed part ends
        /// up with no shapes.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            link1 = new MAPart(); link1.Name = "Link 1";
            link2 = new MAPart(); link2.Name = "Link 2";
            link3 = new MAPart(); link3.Name = "Link 3";
            link4 = new MAPart(); link4.Name = "Link 4";

            partsList.Add(link1); partsList.Add(link2); partsList.Add(link3); partsList.Add(link4);

            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1; joint1.ComponentB = link2; joint1.Name = "Joint 1";

            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2; joint2.ComponentB = link3; joint2.Name = "Joint 2";

            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3; joint3.ComponentB = link4; joint3.Name = "Joint 3";

            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4; joint4.ComponentB = link1; joint4.Name = "Joint 4";

            jointsList.Add(joint1); jointsList.Add(joint2);
            jointsList.Add(joint3); jointsList.Add(joint4);
        }

        /// <summary>
        /// PopulateLinksShape recomputes angle, x1, y1, x2 and y2, which PopulatePartsSimData
        /// reads, so it runs before ComputeSimData.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();

            ComputeSimData();

            DetermineInputJointRange();
        }

        // compute dimensions of the links and populate links with shapes and coordinate system
        public override void PopulateLinksShape()
        {
            // Colours and shapes are reassigned on every update. Only link 1 gets a non-zero
            // length, so only its second coordinate system is moved off the origin.
            link1.Color = Color.Blue;
            link2.Color = Color.Red;
            link3.Color = Color.Green;
            link4.Color = Color.DarkOrange;

            PopulateEachLinkShape(link1, length1 * 1000);
            PopulateEachLinkShape(link2, 0);
            PopulateEachLinkShape(link3, 0);
            PopulateEachLinkShape(link4, 0);

            // Populate3DModel runs once all four parts have fresh shape lists.
            Populate3DModel();

        }

        // dimensions of the links
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            // A new list replaces earlier shapes, so repeated updates do not pile them up. Link 3
            // matches no case label in any variant, so it gets an empty shape list and only the
            // coordinate systems.
            _link.ShapesList = new List<MAShape>();
            // variantType starts at 1, and no member of this class assigns it after its
            // initializer.
            switch (variantType)
            {
                case 1:
                    {
                        // angle tilts the straight flanks joining the two circles. At the defaults
                        // atan2(0.03, 0.06) ≈ 0.4636 rad (26.57°), which gives x1 ≈ 26.83, y1 ≈
                        // 53.67, x2 ≈ 73.42 and y2 ≈ 26.83 mm.
                        angle = Math.Atan2(radius1 - radius2, length1);
                        x1 = 1000 * radius1 * Math.Sin(angle);
                        y1 = 1000 * radius1 * Math.Cos(angle);
                        x2 = 1000 * (length1 + radius2 * Math.Sin(angle));
                        y2 = 1000 * radius2 * Math.Cos(angle);
                        switch (_link.Name)
                        {
                            case "Link 1":
                                MACylinder cyl1 = new MACylinder(1000 * radius1, 20);
                                MACylinder cyl2 = new MACylinder(1000 * radius2, 20);
                                // The corners (x1, y1), (x2, y2), (x2, −y2) and (x1, −y1) form a
                                // quadrilateral, symmetric about X, that bridges the large
                                // cylinder at the origin and the small one 1000·length1 along X.
                                MAParallelopipe par1 = new MAParallelopipe(x1, y1, x2, y2, x2, -y2, x1, -y1, 20);
                                MAPinShape pin1 = new MAPinShape(65, 1000 * radius1 / 9);
                                cyl1.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(cyl1);
                                cyl2.Transf = Matrix4d.CreateTranslation(1000 * length1, 0, 0);
                                _link.ShapesList.Add(cyl2);
                                par1.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(par1);
                                pin1.Transf = Matrix4d.CreateTranslation(0, 0, 30);
                                _link.ShapesList.Add(pin1);
                                break;
                            case "Link 2":
                                // The follower rod is 1000·(2·length1 + offset) long, 120 mm at
                                // the defaults, and its perpendicular arm is 1000·(length1 +
                                // radius2) long, 90 mm.
                                MALinkShape cylLink = new MALinkShape(2 * 1000 * length1 + 1000 * offset);
                                MALinkShape cylLinkRotate = new MALinkShape(1000 * (length1 + radius2));
                                cylLink.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(cylLink);
                                // OpenTK's Matrix4d works on row vectors, so the left factor
                                // applies first: the arm is turned 90° about Z and then moved to y
                                // = 1000·(length1 + offset).
                                cylLinkRotate.Transf = Matrix4d.CreateRotationZ(pi / 2) * Matrix4d.CreateTranslation(0, 1000 * length1 + 1000 * offset, 0);
                                _link.ShapesList.Add(cylLinkRotate);
                                break;
                            case "Link 4":
                                MACube cube1 = new MACube(20, 20, 40);
                                MACube cube2 = new MACube(20, 20, 40);
                                cube1.Transf = Matrix4d.CreateTranslation(0, 0, 25);
                                _link.ShapesList.Add(cube1);
                                // The second cube sits at x = −1000·(length1 + radius2) − 40,
                                // which is −130 mm at the defaults, and at y = 1000·offset.
                                cube2.Transf = Matrix4d.CreateTranslation(-1000 * (length1 + radius2) - 40, 1000 * offset, -10);
                                _link.ShapesList.Add(cube2);
                                break;
                        }
                        break;
                    }
                case 2:
                    {
                        angle = Math.Atan2(radius1 - radius2, length1);
                        x1 = 1000 * radius1 * Math.Sin(angle);
                        y1 = 1000 * radius1 * Math.Cos(angle);
                        x2 = 1000 * (length1 + radius2 * Math.Sin(angle));
                        y2 = 1000 * radius2 * Math.Cos(angle);
                        switch (_link.Name)
                        {
                            case "Link 1":
                                MACylinder cyl1 = new MACylinder(1000 * radius1, 20);
                                MACylinder cyl2 = new MACylinder(1000 * radius2, 20);
                                MAParallelopipe par1 = new MAParallelopipe(x1, y1, x2, y2, x2, -y2, x1, -y1, 20);
                                MAPinShape pin1 = new MAPinShape(65, 1000 * radius1 / 9);
                                cyl1.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(cyl1);
                                cyl2.Transf = Matrix4d.CreateTranslation(1000 * length1, 0, 0);
                                _link.ShapesList.Add(cyl2);
                                par1.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(par1);
                                pin1.Transf = Matrix4d.CreateTranslation(0, 0, 30);
                                _link.ShapesList.Add(pin1);
                                break;
                            case "Link 2":
                                // Variant 2 differs from variant 1 only in link 2. Here a small
                                // parallelepiped at the arm's end, lowered 5 mm, replaces the long
                                // rod; its two middle corners coincide at (18, 0), so it outlines
                                // a triangle.
                                MAParallelopipe parLink = new MAParallelopipe(0, 9, 18, 0, 18, 0, 0, -9, 10);
                                MALinkShape cylLink = new MALinkShape(1000 * (length1 + radius2));
                                parLink.Transf = Matrix4d.CreateTranslation(0, 1000 * length1 + 1000 * offset, -5);
                                _link.ShapesList.Add(parLink);
                                cylLink.Transf = Matrix4d.CreateRotationZ(pi / 2) * Matrix4d.CreateTranslation(0, 1000 * length1 + 1000 * offset, 0);
                                _link.ShapesList.Add(cylLink);
                                break;
                            case "Link 4":
                                MACube cube1 = new MACube(20, 20, 40);
                                MACube cube2 = new MACube(20, 20, 40);
                                cube1.Transf = Matrix4d.CreateTranslation(0, 0, 25);
                                _link.ShapesList.Add(cube1);
                                cube2.Transf = Matrix4d.CreateTranslation(-1000 * (length1 + radius2) - 40, 1000 * offset, -10);
                                _link.ShapesList.Add(cube2);
                                break;
                        }
                        break;
                    }
                case 3:
                    {
                        angle = Math.Atan2(radius1 - radius2, length1);
                        x1 = 1000 * radius1 * Math.Sin(angle);
                        y1 = 1000 * radius1 * Math.Cos(angle);
                        x2 = 1000 * (length1 + radius2 * Math.Sin(angle));
                        y2 = 1000 * radius2 * Math.Cos(angle);
                        // This local length3 hides the field of the same name and is recomputed
                        // the same way in PopulatePartsSimData. With height 0.2 and offset 0 it is
                        // 0.2 − 0.06 − 0.02 = 0.12 m.
                        double length3 = Math.Sqrt((height - radius1 - 0.02) * (height - radius1 - 0.02) + offset * offset);
                        switch (_link.Name)
                        {
                            case "Link 1":
                                MACylinder cyl1 = new MACylinder(1000 * radius1, 20);
                                MACylinder cyl2 = new MACylinder(1000 * radius2, 20);
                                MAParallelopipe par1 = new MAParallelopipe(x1, y1, x2, y2, x2, -y2, x1, -y1, 20);
                                MAPinShape pin1 = new MAPinShape(65, 1000 * radius1 / 9);
                                cyl1.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(cyl1);
                                cyl2.Transf = Matrix4d.CreateTranslation(1000 * length1, 0, 0);
                                _link.ShapesList.Add(cyl2);
                                par1.Transf = Matrix4d.Identity;
                                _link.ShapesList.Add(par1);
                                pin1.Transf = Matrix4d.CreateTranslation(0, 0, 30);
                                _link.ShapesList.Add(pin1);
                                break;
                            case "Link 2":
                                // The lever is 1000·length3 long and turned onto Y. pinConnect and
                                // pin1Link sit 1000·length3 along −X, and pin2Link sits at the
                                // origin, lowered by 20.
                                MALinkShape cylLink = new MALinkShape(length3 * 1000);
                                MAPinShape pinConnect = new MAPinShape(10, 20);
                                MAPinShape pin1Link = new MAPinShape(12, 5);
                                MAPinShape pin2Link = new MAPinShape(52, 5);
                                cylLink.Transf = Matrix4d.CreateRotationZ(pi / 2);
                                _link.ShapesList.Add(cylLink);
                                pinConnect.Transf = Matrix4d.CreateTranslation(-length3 * 1000, 0, 10);
                                _link.ShapesList.Add(pinConnect);
                                pin1Link.Transf = Matrix4d.CreateTranslation(-length3 * 1000, 0, 0);
                                _link.ShapesList.Add(pin1Link);
                                pin2Link.Transf = Matrix4d.CreateTranslation(0, 0, -20);
                                _link.ShapesList.Add(pin2Link);
                                break;
                            case "Link 4":
                                MACube cube1 = new MACube(20, 20, 40);
                                MACube cube2 = new MACube(20, 20, 40);
                                cube1.Transf = Matrix4d.CreateTranslation(0, 0, 25);
                                _link.ShapesList.Add(cube1);
                                // In this variant the second cube follows height instead of
                                // length1 + radius2. It sits at the same (−1000·height,
                                // 1000·offset) point that the simulation uses as the rocker pivot.
                                cube2.Transf = Matrix4d.CreateTranslation(-1000 * height, 1000 * offset, -47);
                                _link.ShapesList.Add(cube2);
                                break;
                        }
                        break;
                    }
                // For any other variantType the shape list stays empty, but the two coordinate
                // systems below are still built.
                default:
                    break;
            }

            // assemble coordinate systems
            _link.CoordSysList = new List<MACoordSys>();

            MACoordSys coord1 = new MACoordSys();
            coord1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(coord1);

            MACoordSys coord2 = new MACoordSys();
            // For link 1 this frame is the small circle's centre; for the other parts _length is
            // 0, so it coincides with coord1.
            coord2.Transf = Matrix4d.CreateTranslation(_length, 0, 0);
            _link.CoordSysList.Add(coord2);
        }

        /// <summary>
        /// The 0–360 range is read as degrees, because PopulatePartsSimData multiplies each joint
        /// value by pi/180.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            // case for standard four-bar mechanism: input is always link 2 (joint 1)
            inputJoint = joint1;
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        protected override void PopulateOtherJointsTrajectory()
        {
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double q1 = inputJoint.JointValueList[i];
            }
        }

        /// <summary>
        /// For each sample i of the input joint, this builds four transforms and appends one to
        /// each part's SimDataTransF, so entry i of every list belongs to sample i. Link 1 gets a Z
        /// rotation by the input angle, link 3 the identity and link 4 a zero translation. Only
        /// link 2's transform depends on the variant and the contact region. The lists are appended
        /// to, not replaced.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            Matrix4d z1, r1, r1Transf, s1;
            switch (variantType)
            {
                case 1:
                    {
                        for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                        {
                            double q1 = (joint1.JointValueList[i]) * pi / 180;
                            // The rest region is q1 in [0, 90° + angle) or q1 ≥ 270° − angle,
                            // which is 0–116.57° and from 243.43° at the defaults. A negative q1
                            // fails both tests and goes to the else branch.
                            if ((q1 >= 0 && q1 < (pi / 2 + angle)) || q1 >= (3 * pi / 2 - angle))
                            {
                                // In the rest region the follower stays at x = −1000·radius1 − 8,
                                // which is −68 mm at the defaults.
                                Vector3d trans1 = new Vector3d(-radius1 * 1000-8, -length1 * 1000, 10), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            else
                            {
                                // Outside the rest region the follower also moves by
                                // −1000·length1·sin(q1 − 90°). At q1 = 180° the sine is 1, giving
                                // −30 − 8 − 60 = −98 mm at the defaults.
                                Vector3d trans1 = new Vector3d(
                                -radius2 * 1000 - 8 - length1 * 1000 * Math.Sin(q1 - pi / 2),
                                -length1 * 1000, 10), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            link1.SimDataTransF.Add(r1);
                            link2.SimDataTransF.Add(z1);
                            link3.SimDataTransF.Add(s1);
                            link4.SimDataTransF.Add(r1Transf);
                        }
                        break;
                    }
                case 2:
                    {
                        // r21 is the distance from the cam pivot to the flank's tangent point on
                        // the small circle, found by the law of cosines. At the defaults it is
                        // about 0.0782 m, matching √(73.42² + 26.83²) mm.
                        double r21 = Math.Sqrt(length1 * length1 + radius2 * radius2 - 2 * length1 * radius2 * Math.Cos(angle + pi / 2));
                        // alpha is the angle at the pivot between the cam's centre line and that
                        // tangent point: asin(0.8944 · 0.03 / 0.0782) ≈ 20.07° at the defaults.
                        double alpha = Math.Asin(Math.Sin(angle + pi / 2) * radius2 / r21);
                        // theta1 and theta2 bound the span where the follower touches the small
                        // circle, and Math.Acos gives NaN when |offset| > r21. With offset 0 acos
                        // gives 90°, so theta1 ≈ 69.93° and theta2 ≈ 110.07°.
                        double theta1 = Math.Acos(offset / r21) - alpha;
                        double theta2 = Math.Acos(offset / r21) + alpha;
                        for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                        {
                            double q1 = joint1.JointValueList[i] * pi / 180;
                            // Regions at the defaults with offset 0: rest below 116.57° and from
                            // 243.43°; rising flank from 116.57° to 159.93°; small circle from
                            // 159.93° to 200.07° inclusive; falling flank from 200.07° to 243.43°.
                            if ((q1 >= 0 && q1 < (pi / 2 + angle)) || q1 >= (3 * pi / 2 - angle))
                            {
                                // The rest position uses the large circle's half-chord at the
                                // offset line. With offset 0 this is x = −60 − 17 = −77 mm.
                                Vector3d trans1 = new Vector3d(-Math.Sqrt( radius1* radius1 - offset* offset) * 1000 - 17, -length1 * 1000, 10), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            else if(q1 >= (pi / 2 + angle) && q1 < (pi / 2 + theta1))
                            {
                                Vector3d trans1, trans2 = new Vector3d(0, 0, 0);
                                // The general formula multiplies by offset and so gives 0 when
                                // offset is zero, which is why the zero case uses the flank
                                // distance radius1 / cos(q1 − 90° − angle). At q1 = 90° + angle
                                // the cosine is 1 and x = −77 mm, matching the rest branch; at q1
                                // = 150° x is about −88.9 mm.
                                if(offset == 0)
                                {
                                    trans1 = new Vector3d(-radius1 / Math.Cos(q1 - pi / 2 - angle) * 1000 - 17, -length1 * 1000, 10);
                                }
                                else
                                {
                                    trans1 = new Vector3d(-Math.Tan(q1 - pi / 2 + Math.Atan2(radius1 * Math.Cos(q1 - pi/2) - offset * Math.Sin(angle), radius1 * Math.Sin(q1 - pi/2) + offset * Math.Cos(angle))) * offset* 1000 - 17, -length1 * 1000, 10);
                                }
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            else if (q1 >= (pi / 2 + theta1) && q1 <= (pi / 2 + theta2))
                            {
                                // On the small circle the follower position is its half-chord at
                                // the offset line plus the centre's projection 1000·length1·sin(q1
                                // − 90°). At q1 = 180° with offset 0 this is −30 − 60 − 17 = −107
                                // mm, 30 mm past the rest position.
                                Vector3d trans1 = new Vector3d(
                                -Math.Sqrt(radius2 * radius2 - (length1 * Math.Cos(q1 - pi / 2) - offset) * (length1 * Math.Cos(q1 - pi / 2) - offset)) *1000 - length1 * 1000 * Math.Sin(q1 - pi / 2) - 17,
                                -length1 * 1000, 10), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            else
                            {
                                // This mirrors the rising flank. At q1 = 270° − angle the cosine
                                // is 1, and x comes back to −77 mm.
                                Vector3d trans1 = new Vector3d(-radius1 / Math.Cos(-q1 + 3 * pi / 2 - angle) * 1000 - 17, -length1 * 1000, 10), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            link1.SimDataTransF.Add(r1);
                            link2.SimDataTransF.Add(z1);
                            link3.SimDataTransF.Add(s1);
                            link4.SimDataTransF.Add(r1Transf);
                        }
                        break;
                    }
                case 3:
                    {
                        double length3 = Math.Sqrt((height - radius1 - 0.02) * (height - radius1 - 0.02) + offset * offset);
                        // Both values take the law-of-cosines ratio for sides radius1 + 0.02,
                        // √(offset² + height²) and length3, and pass it through Math.Asin. With
                        // height and offset both 0 the ratio is 0/0, so both are NaN.
                        double phi = Math.Asin((offset * offset + height * height + (radius1 + 0.02) * (radius1 + 0.02) - length3 * length3) / (2.0 * (radius1 + 0.02) * Math.Sqrt(offset * offset + height * height))) - Math.Atan2(offset, height) - angle;
                        double theta2 = 2.0 * pi - (Math.Asin((-offset * offset - height * height - (radius1+0.02) * (radius1+0.02) + length3 * length3) / (2.0 * (radius1+0.02) * Math.Sqrt(offset * offset + height * height))) + Math.Atan2(offset, height));
                        // Writes phi and theta2 in degrees, followed by height and offset, to the
                        // console once per call before the loop.
                        Console.WriteLine(phi * 180 / pi + " " + theta2 * 180/pi + " " + height + " " + offset);
                        for (int i = 0; i < inputJoint.JointValueList.Count; i++)
                        {
                            double q1 = (joint1.JointValueList[i]) * pi / 180;
                            // alpha and q2 solve A·sin q2 + B·cos q2 = C for the rocker angle.
                            // Here A and B are the two atan2 arguments (B first) and C is the asin
                            // numerator, giving q2 = asin(C / √(A² + B²)) − atan2(B, A). The
                            // result is NaN when |C| > √(A² + B²).
                            double alpha = Math.Atan2(2 * length3 * length1 * Math.Cos(q1 - pi/2) - 2 * offset * length3, 2 * length3 * length1 * Math.Sin(q1 - pi / 2) - 2 * height * length3);
                            double q2 = Math.Asin(((radius2 + 0.02) * (radius2 + 0.02) - offset * offset - length1 * length1 - length3 * length3) / (Math.Sqrt(Math.Pow(2 * length3 * length1 * Math.Cos(q1 - pi/2) - 2 * offset * length3, 2) + Math.Pow(2 * length3 * length1 * Math.Sin(q1 - pi / 2) - 2 * height * length3,2)))) - alpha;
                            // As in variant 2, the rocker rests outside [90° + angle, 270° − angle).
                            if ((q1 >= 0 && q1 < (pi / 2 + angle)) || q1 >= (3 * pi / 2 - angle))
                            {
                                // The rocker pivot is at (−1000·height, 1000·offset). Because of
                                // row-vector order, link 2 first turns by 90° + asin((height −
                                // radius1 − 0.02) / length3) and is then moved there.
                                Vector3d trans1 = new Vector3d(
                                -height*1000,
                                offset*1000, 0), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateRotationZ(pi/2 + Math.Asin((height - radius1 - 0.02) / length3)) * Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            else if((q1 >= (pi/2 + angle)) && (q1 < (pi / 2 + theta2)))
                            {
                                // Between 90° + angle and 90° + theta2, link 2 is placed by
                                // variant 2's rising-flank translations, not by a rotation about
                                // the pivot.
                                Vector3d trans1, trans2 = new Vector3d(0, 0, 0);
                                if (offset == 0)
                                {
                                    trans1 = new Vector3d(-radius1 / Math.Cos(q1 - pi / 2 - angle) * 1000 - 17, -length1 * 1000, 10);
                                }
                                else
                                {
                                    trans1 = new Vector3d(-Math.Tan(q1 - pi / 2 + Math.Atan2(radius1 * Math.Cos(q1 - pi / 2) - offset * Math.Sin(angle), radius1 * Math.Sin(q1 - pi / 2) + offset * Math.Cos(angle))) * offset * 1000 - 17, -length1 * 1000, 10);
                                }
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }

                            else if (q1 >= (pi / 2 + theta2))
                            {
                                // From 90° + theta2 on, the rocker angle is the per-sample q2
                                // instead of the fixed rest angle. Because the rest test comes
                                // first, for q1 ≥ 0 this branch only sees q1 below 270° − angle.
                                Vector3d trans1 = new Vector3d(
                                -height * 1000,
                                offset * 1000, 0), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateRotationZ(pi / 2 + q2) * Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }

                            else
                            {
                                // Any remaining q1 uses variant 2's falling-flank translation.
                                Vector3d trans1 = new Vector3d(-radius1 / Math.Cos(-q1 + 3 * pi / 2 - angle) * 1000 - 17, -length1 * 1000, 10), trans2 = new Vector3d(0, 0, 0);
                                r1 = Matrix4d.CreateRotationZ(q1);
                                r1Transf = Matrix4d.CreateTranslation(trans2);
                                z1 = Matrix4d.CreateTranslation(trans1);
                                s1 = Matrix4d.Identity;
                            }
                            link1.SimDataTransF.Add(r1);
                            link2.SimDataTransF.Add(z1);
                            link3.SimDataTransF.Add(s1);
                            link4.SimDataTransF.Add(r1Transf);
                        }
                        break;
                    }
                default:
                    // For any other variantType nothing is appended, so every part's simulation
                    // list keeps its earlier length.
                    break;
            }
        }
    }
}
