/*
 * Models a planar four-bar linkage whose crank (joint1) is the input, and produces everything
 * needed to draw and animate it. The constructor builds the parts and joints, then UpdateMechanism
 * rebuilds the shapes, the per-frame simulation data and the input joint. For each crank angle,
 * PopulateOtherJointsTrajectory solves joint3 as the meeting point of two circles and stores the
 * link3 and link4 angles. It also derives the crank's allowed range from the stretched and folded
 * positions of link3 and link4. PopulatePartsSimData turns those angles into one transform per
 * part per frame and fills the global trace lists that MAWorld draws.
 */
using System;
using System.Collections.Generic;

using OpenTK;
using System.Drawing;

using MAGeometry;
namespace MAModel
{
    public class FourBarMechanism : MAAssembly
    {
        #region VARIABLES

        protected const double pi = Math.PI;

        /// <summary>
        /// Distance between the two fixed pivots. The solver puts the second pivot at (length1, 0),
        /// and the drawing puts it at (0, length1 * 1000).
        /// </summary>
        protected double length1;
        public double Length1 { get { return length1; } set { length1 = value; } }

        /// <summary>
        /// Crank length, from the fixed pivot at the origin to joint2.
        /// </summary>
        protected double length2;
        public double Length2 { get { return length2; } set { length2 = value; } }

        /// <summary>
        /// Link from the crank tip to joint3; it is also the base side of the coupler triangle.
        /// </summary>
        protected double length3;
        public double Length3 { get { return length3; } set { length3 = value; } }

        /// <summary>
        /// Link from joint3 back to the second fixed pivot.
        /// </summary>
        protected double length4;
        public double Length4 { get { return length4; } set { length4 = value; } }

        /// <summary>
        /// Coupler-triangle side from joint2 to the traced coupler point.
        /// </summary>
        protected double length5;
        public double Length5 { get { return length5; } set { length5 = value; } }

        protected bool isGrashoff;
        public bool IsGrashoff { get { return isGrashoff; } set { isGrashoff = value; } }
        /// <summary>
        /// Coupler-triangle side opposite the angle at joint2, closing the triangle between the
        /// traced point and the far end of link 3.
        /// </summary>
        protected double length6;
        public double Length6 { get { return length6; } set { length6 = value; } }

        /// <summary>
        /// Within this class the inversion only selects the colour scheme in PopulateLinksShape.
        /// </summary>
        protected Inversion inversion;
        public Inversion Inversion { get { return inversion; } set { inversion = value; } }

        /// <summary>
        /// Multiplies the square root in fourbarx3/fourbary3, so +1 or -1 picks which of the two
        /// circle intersections becomes joint3.
        /// </summary>
        protected int config = 1;
        public int Config { get { return config; } set { config = value; } }

        /// <summary>
        /// Takes +1 or -1 and picks which side of link 3 the coupler point, its trace and the
        /// coupler plate lie on.
        /// </summary>
        protected int couplerDirection = 1;
        public int CouplerDirection { get { return couplerDirection; } set { couplerDirection = value; } }

        /// <summary>
        /// Exposes the inherited inputRotations field.
        /// </summary>
        public int Rotations { get { return inputRotations; } set { inputRotations = value; } }

        /// <summary>
        /// link1 is the ground and always gets the identity transform; couplerlink is drawn with
        /// link3's transform.
        /// </summary>
        protected MAPart link1;
        protected MAPart link2;
        protected MAPart link3;
        protected MAPart link4;
        protected MAPart couplerlink;

        /// <summary>
        /// Joint n joins link n to link n+1, and joint4 closes the loop back to link1.
        /// </summary>
        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        protected MAJoint joint4;
        #endregion

        #region INITIALIZE MECHANISM
        // DEFAULT mechanism
        public FourBarMechanism()
        {
            name = "Four Bar Mechanism";
            dof = 1;

            // Lengths are scaled by 1000 wherever they are drawn.
            length1 = 0.200;
            length2 = 0.060;
            length3 = 0.140;
            length4 = 0.160;
            length5 = 0.1000;
            length6 = 0.1000;
            // Must run before the next lines, because both inputJoint and UpdateMechanism use the
            // joints and parts it creates.
            PopulateLinksAndJoints();

            inversion = Inversion.First;
            inputJoint = joint1;
            UpdateMechanism();
        }
        /// <summary>
        /// Replaces any earlier parts and joint lists. The names set here are the keys
        /// PopulateEachLinkShape switches on.
        /// </summary>
        protected void PopulateLinksAndJoints()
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
            couplerlink = new MAPart();
            couplerlink.Name = "Coupler";

            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            partsList.Add(couplerlink);

            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1; joint1.ComponentB = link2;
            joint1.Name = "Joint 1";

            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2; joint2.ComponentB = link3;
            joint2.Name = "Joint 2";

            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3; joint3.ComponentB = link4;
            joint3.Name = "Joint 3";

            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4; joint4.ComponentB = link1;
            joint4.Name = "Joint 4";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }
        /// <summary>
        /// Shapes come first, then the inherited ComputeSimData, then the input joint is
        /// reassigned.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();   // created shapes to use for rendering - these shapes are already set to global coords system
            ComputeSimData();   // compute the transformation matrices needed for rendering the shapes in the screen === ANIMATION
            DetermineInputJointRange();
        }
        #endregion

        #region LINKS & SHAPES
        public override void PopulateLinksShape()
        {
            // Each inversion shifts the four colours one link along, and the coupler always takes
            // link3's colour.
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
            }

            // The coupler gets length 0 because its shape is built from length3, length5 and
            // length6; with 0, both of its coordinate systems sit at its origin.
            PopulateEachLinkShape(link1, length1 * 1000);
            PopulateEachLinkShape(link2, length2 * 1000);
            PopulateEachLinkShape(link3, length3 * 1000);
            PopulateEachLinkShape(link4, length4 * 1000);
            PopulateEachLinkShape(couplerlink, 0);

            Populate3DModel();
        }
        /// <summary>
        /// Rebuilds the part's shape and coordinate-system lists from scratch. A name that matches
        /// no case still gets the two coordinate systems but no shapes.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            // populate objects list
            _link.ShapesList = new List<MAShape>();

            // shapes
            switch (_link.Name)
            {
                case "Link 1":
                case "Link 2":
                case "Link 3":
                case "Link 4":

                    // The link's local axis is +y: pin1 sits at the origin the link turns about,
                    // and pin2 sits at its far end.
                    MALinkShape linkN = new MALinkShape(_length);
                    MAPinShape pin1 = new MAPinShape(10, 5);
                    MAPinShape pin2 = new MAPinShape(10, 5);                 

                    linkN.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkN);
                    
                    pin1.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(pin1);

                    pin2.Transf = Matrix4d.CreateTranslation(0.0, _length, 0.0);
                    _link.ShapesList.Add(pin2);

                    break;

                case "Coupler":

                    //create coupler shapes
                    MACouplerShape coupler = new MACouplerShape(length3 * 1000.0, length5 * 1000.0, length6 * 1000.0, 10);
                    // A mirror across link 3 puts the plate on the side CouplerDirection picks.
                    coupler.Transf = Matrix4d.Scale(couplerDirection, 1.0, 1.0);
                    _link.ShapesList.Add(coupler);
                    break;
            }

            // coordinate systems placed at right location - translate the coordinate systems to where they are supposed to be
            _link.CoordSysList = new List<MACoordSys>();

            // The first coordinate system sits at the origin and the second at (_length, 0, 0).
            MACoordSys cs = new MACoordSys();
            cs.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(cs);

            MACoordSys cs2 = new MACoordSys();
            cs2.Transf = Matrix4d.CreateTranslation(_length, 0.0, 0.0);
            _link.CoordSysList.Add(cs2);
        }
        #endregion

        #region INPUT
        /// <summary>
        /// Only picks the input joint; its min and max come from PopulateOtherJointsTrajectory.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
        }
        /// <summary>
        /// Works in a frame with the fixed pivots at (0,0) and (length1,0). For each input angle in
        /// degrees it places the crank tip, solves joint3 and records the link3 and link4
        /// directions.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            double x2 = 0.0; double y2 = 0.0;
            double x3 = 0.0; double y3 = 0.0;
            double L2 = length2;
            double L3 = length3;
            double L4 = length4;
            double x4 = length1;
            double y4 = 0.0;
            
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double ang = inputJoint.JointValueList[i];
                // For example, at 90° with the defaults the crank tip is (0, 0.06).
                x2 = L2 * Math.Cos(ang * pi / 180.0); y2 = L2 * Math.Sin(ang * pi / 180.0);
                // The circles of radius L3 around the crank tip and L4 around (x4, y4) meet at
                // joint3.
                x3 = fourbarx3(x2, y2, x4, y4, L3, L4);
                y3 = fourbary3(x2, y2, x4, y4, L3, L4);

                // These are in radians from Atan2, unlike joint1's degrees. a2 is measured at the
                // second fixed pivot, and y3 is used directly because y4 is 0.
                double a1 = Math.Atan2(y3 - y2, x3 - x2);
                double a2 = Math.Atan2(y3, x3 - x4);
                // PopulatePartsSimData reads these at index i, so the indices line up with
                // joint1's only if these lists start empty.
                joint2.JointValueList.Add(a1);
                joint3.JointValueList.Add(a2);
            }
            
            // Law of cosines gives the crank angle where the tip is L3+L4 from the far pivot
            // (links stretched) and |L4-L3| from it (folded), rounded to whole degrees. Acos gives
            // NaN when that position is never reached.
            double roundup = Math.Round((Math.Acos((x4 * x4 + L2 * L2 - (L4 + L3) * (L4 + L3)) / (2.0 * x4 * L2))) * 180.0 / Math.PI);
            double rounddown = Math.Round((Math.Acos((x4 * x4 + L2 * L2 - (L4 - L3) * (L4 - L3)) / (2.0 * x4 * L2))) * 180.0 / Math.PI);
            // Defaults: (0.04+0.0036-0.09)/0.024 = -1.93 and (0.04+0.0036-0.0004)/0.024 = 1.8,
            // both out of range, so both are NaN and the crank turns fully.
            if (Double.IsNaN(rounddown))
            {
                if (Double.IsNaN(roundup))
                {
                    inputJoint.JointValueMin = 0.0;
                    inputJoint.JointValueMax = 360.0;
                    inputUnbounded = 1;
                }
                else
                {
                    // Only the stretched limit exists, so the crank swings between ±roundup,
                    // pulled in by 1° from the limit.
                    inputJoint.JointValueMin = -roundup + 1;
                    inputJoint.JointValueMax = roundup - 1;
                    inputUnbounded = 1;
                }
            }
            else
            {
                if (Double.IsNaN(roundup))
                {
                    // Only the folded limit exists, so the crank runs from rounddown to 360 -
                    // rounddown, each end kept 1° away.
                    inputJoint.JointValueMin = rounddown + 1;
                    inputJoint.JointValueMax = 360.0 - rounddown - 1;
                    inputUnbounded = 1;
                }
                else
                {
                    // Both limits exist; this is the only case that sets inputUnbounded to 0.
                    inputJoint.JointValueMin = rounddown + 1;
                    inputJoint.JointValueMax = roundup - 1;
                    inputUnbounded = 0;
                }
            }
        }
        /// <summary>
        /// Returns x of a circle intersection: radius L2 around (x2,y2) and L3 around (x4,y4). The
        /// caller passes length3 and length4. Defaults at 90° with Config 1 give joint3 ≈ (0.117,
        /// 0.137), which is 0.14 and 0.16 from the two centres.
        /// </summary>
        private double fourbarx3(double x2, double y2, double x4, double y4, double L2, double L3)
        {
            double L32 = (L3 + L2) * (L3 + L2);
            double L23 = (L3 - L2) * (L3 - L2);
            double r24 = Math.Sqrt((x2 - x4) * (x2 - x4) + (y2 - y4) * (y2 - y4));

            // A is the Heron area of the triangle with sides r24, L2 and L3. It is NaN when the
            // circles do not meet, and r24 = 0 makes the result non-finite.
            double A = Config * Math.Sqrt((L32 - r24 * r24) * (r24 * r24 - L23)) / 4.0;
            double x3 = (x2 + x4) / 2.0 + (x2 - x4) * (L3 * L3 - L2 * L2) / (2.0 * r24 * r24) + 2.0 * (y2 - y4) * A / (r24 * r24);
            return x3;
        }
        private double fourbary3(double x2, double y2, double x4, double y4, double L2, double L3)
        {
            double L32 = (L3 + L2) * (L3 + L2);
            double L23 = (L3 - L2) * (L3 - L2);
            double r24 = Math.Sqrt((x2 - x4) * (x2 - x4) + (y2 - y4) * (y2 - y4));

            double A = Config * Math.Sqrt((L32 - r24 * r24) * (r24 * r24 - L23)) / 4.0;
            // The offset runs along (y2-y4, -(x2-x4)), perpendicular to the centre line, so Config
            // = -1 mirrors joint3 across that line.
            double Y3 = (y2 + y4) / 2.0 + (y2 - y4) * (L3 * L3 - L2 * L2) / (2.0 * r24 * r24) - 2.0 * (x2 - x4) * A / (r24 * r24);
            return Y3;
        }
        #endregion

        #region RENDERING - CALCULATE TRANSFORMATIONS FOR GRAPHICS
        /// <summary>
        /// Builds one transform per part per frame. The layout turns each link's +y axis by its
        /// angle, so zero degrees points along +y.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            // These global lists are replaced on every call and read by MAWorld.DrawTrace.
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();

            Matrix4d ident = Matrix4d.Identity;
            Matrix4d transFI, transFJ, transFK, transFL;

            // This is the fixed angle inside the coupler triangle at joint2, between the Link 3
            // side and the length5 side, from the law of cosines. It is NaN if the three lengths
            // cannot form a triangle. Its sign follows CouplerDirection, the side of link 3 the
            // coupler point lies on.
            double angle = couplerDirection * Math.Acos((-length6 * length6 + length3 * length3 + length5 * length5) / (2.0 * length5 * length3));

            // Defaults: (−0.01+0.0196+0.01)/0.028 = 0.7, so the coupler angle is acos 0.7 ≈ 45.57°
            // (0.7954 rad).
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                // Only joint1 holds degrees; joint2 and joint3 already hold radians.
                double angle1 = joint1.JointValueList[i] * pi / 180.0;
                double angle2 = joint2.JointValueList[i];
                double angle3 = joint3.JointValueList[i];

                // The z offsets stack link2 and link4 at 10, link3 and the coupler at 20, and the
                // trace at 25.
                Vector3d transFI_1 = new Vector3d(0.0, 0.0, 10.0);
                // Rotating (0, L) by angle1 gives (-L sin, L cos). At 90° the default crank tip
                // lands at (-60, 0).
                Vector3d transFJ_1 = new Vector3d(-length2 * 1000 * Math.Sin(angle1), (length2 * 1000) * Math.Cos(angle1), 20.0);
                Vector3d transFK_1 = new Vector3d(0.0, length1 * 1000, 10.0);

                // With OpenTK's row-vector order the rotation applies first, so each link turns
                // about its own first pin and is then moved onto its pivot.
                transFI = Matrix4d.CreateRotationZ(angle1) * Matrix4d.CreateTranslation(transFI_1);
                transFJ = Matrix4d.CreateRotationZ(angle2) * Matrix4d.CreateTranslation(transFJ_1);
                transFK = Matrix4d.CreateRotationZ(angle3) * Matrix4d.CreateTranslation(transFK_1);
                // Same matrix as transFJ, so the coupler plate rides on link3.
                transFL = Matrix4d.CreateRotationZ(angle2) * Matrix4d.CreateTranslation(transFJ_1);
                link1.SimDataTransF.Add(ident);
                link2.SimDataTransF.Add(transFI);
                link3.SimDataTransF.Add(transFJ);
                link4.SimDataTransF.Add(transFK);
                couplerlink.SimDataTransF.Add(transFL);

                // The coupler point is the crank tip plus length5 along direction angle2 + angle,
                // in the same +y-based layout.
                double xt = -Length5 * 1000 * Math.Sin((angle + angle2)) - length2 * 1000 * Math.Sin(angle1);
                double yt = (Length5 * 1000 * Math.Cos(angle + angle2 )+ length2 * 1000  * Math.Cos(angle1));
                double zt = 25.0;
                MAPoints p = new MAPoints(xt, yt, zt);
                MAGlobalClass.TracePointList.Add(p);

                 // A fixed point at (0, 0, 25) is added every frame, so this list is always as
                 // long as TracePointList. DrawTrace's second loops index it without checking its
                 // count.
                 xt = 0.0;
                 yt = 0.0;
                 zt = 25.0;
                 p = new MAPoints(xt, yt, zt);
                MAGlobalClass.TracePointList1.Add(p);
            }            
        }
        #endregion
    }
}
