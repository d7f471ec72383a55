using System;
using System.Collections.Generic;

using OpenTK;
using System.Drawing;

using MAGeometry;
namespace MAModel
{
    /// <summary>
    /// An external Geneva drive: the driving wheel's pin enters a radial slot of the driven wheel,
    /// turns it by one slot pitch (360/Segments degrees) and leaves, and the driven wheel dwells
    /// until the next turn. The driving pivot is at the origin and the driven pivot on +Y at the
    /// centre distance Radius / sin(pi/Segments). Lengths are stored in metres and scaled by 1000
    /// for drawing.
    /// </summary>
    public class GenevaMechanism : MAAssembly
    {
        #region VARIABLES

        protected const double pi = Math.PI;

        /// <summary>
        /// Radius of the circle the driving pin moves on.
        /// </summary>
        protected double radius;
        public double Radius { get { return radius; } set { radius = value; } }

        /// <summary>
        /// Number of slots in the driven wheel.
        /// </summary>
        protected int segments;
        public int Segments { get { return segments; } set { segments = value; } }

        public int Rotations { get { return inputRotations; } set { inputRotations = value; } }

        protected MAPart frame;
        protected MAPart driver;
        protected MAPart driven;

        protected MAJoint joint1;
        protected MAJoint joint2;
        protected MAJoint joint3;
        #endregion

        #region INITIALIZE MECHANISM
        // DEFAULT mechanism
        public GenevaMechanism()
        {
            name = "Geneva Mechanism";
            dof = 1;

            radius = 0.1;
            segments = 4;
            PopulateLinksAndJoints();

            inputJoint = joint1;
            UpdateMechanism();
        }

        /// <summary>
        /// Joint 1 (the input) turns the driving wheel on the frame, Joint 2 the driven wheel on the
        /// frame, and Joint 3 is the driving pin sliding in a slot of the driven wheel.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            frame = new MAPart();
            frame.Name = "Frame";
            driver = new MAPart();
            driver.Name = "Driving Wheel";
            driven = new MAPart();
            driven.Name = "Driven Wheel";

            partsList.Add(frame);
            partsList.Add(driver);
            partsList.Add(driven);

            joint1 = new MARevoluteJoint();
            joint1.ComponentA = frame; joint1.ComponentB = driver;
            joint1.Name = "Joint 1";

            joint2 = new MARevoluteJoint();
            joint2.ComponentA = driven; joint2.ComponentB = frame;
            joint2.Name = "Joint 2";

            joint3 = new MAPrismaticJoint();
            joint3.ComponentA = driver; joint3.ComponentB = driven;
            joint3.Name = "Joint 3";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
        }

        /// <summary>
        /// The input range is set before the simulation data, so the first call already sweeps
        /// full turns.
        /// </summary>
        public override void UpdateMechanism()
        {
            PopulateLinksShape();
            DetermineInputJointRange();
            ComputeSimData();
        }
        #endregion

        #region LINKS & SHAPES
        public override void PopulateLinksShape()
        {
            frame.Color = Color.DarkOrange;
            driver.Color = Color.Red;
            driven.Color = Color.Blue;

            PopulateEachLinkShape(frame);
            PopulateEachLinkShape(driver);
            PopulateEachLinkShape(driven);

            Populate3DModel();
        }

        /// <summary>
        /// Builds one part's shapes in millimetres about its own pivot, chosen by the part's Name.
        /// Z layers keep the parts apart: frame bar at -10, driven wheel at 0, locking disc at 10
        /// and crank arm at 20, with the driving pin reaching down into the driven wheel's layer.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link)
        {
            double r = radius * 1000;                   // crank radius
            double c = r / Math.Sin(pi / segments);     // centre distance
            double s = r / Math.Tan(pi / segments);     // slot mouth: where the pin enters and leaves
            double p = 0.06 * r;                        // pin radius
            double w = 0.08 * r;                        // half the slot width
            double bottom = c - r - w;                  // slot bottom, past the pin's deepest point c - r

            _link.ShapesList = new List<MAShape>();

            switch (_link.Name)
            {
                case "Frame":
                    MALinkShape bar = new MALinkShape(c);
                    bar.Transf = Matrix4d.CreateTranslation(0.0, 0.0, -10.0);
                    _link.ShapesList.Add(bar);

                    MAPinShape pin1 = new MAPinShape(30, p);
                    pin1.Transf = Matrix4d.CreateTranslation(0.0, 0.0, 5.0);
                    _link.ShapesList.Add(pin1);

                    MAPinShape pin2 = new MAPinShape(30, p);
                    pin2.Transf = Matrix4d.CreateTranslation(0.0, c, 5.0);
                    _link.ShapesList.Add(pin2);
                    break;

                case "Driving Wheel":
                    // The crank runs along local -Y, so at zero input it points away from the
                    // driven wheel, in the middle of a dwell.
                    MALinkShape crank = new MALinkShape(-r);
                    crank.Transf = Matrix4d.CreateTranslation(0.0, 0.0, 20.0);
                    _link.ShapesList.Add(crank);

                    // The locking disc reaches the driven wheel's outer circle on the line of centres.
                    MACylinder disc = new MACylinder(c - s, 10);
                    disc.Transf = Matrix4d.CreateTranslation(0.0, 0.0, 10.0);
                    _link.ShapesList.Add(disc);

                    MAPinShape pin = new MAPinShape(25, p);
                    pin.Transf = Matrix4d.CreateTranslation(0.0, -r, 7.5);
                    _link.ShapesList.Add(pin);
                    break;

                case "Driven Wheel":
                    MACylinder hub = new MACylinder(bottom, 10);
                    hub.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(hub);

                    // Slot j runs from the centre along angle a = -pi/2 + pi/n + 2*pi*j/n, so at
                    // zero angle slot 0 meets the pin where it enters. A plate fills the space
                    // between slots j and j+1 from the slot bottom to the mouth, leaving each slot
                    // 2w wide.
                    for (int j = 0; j < segments; j++)
                    {
                        double a = -pi / 2 + pi / segments + 2 * pi * j / segments;
                        double b = a + 2 * pi / segments;
                        MAParallelopipe plate = new MAParallelopipe(
                            bottom * Math.Cos(a) - w * Math.Sin(a), bottom * Math.Sin(a) + w * Math.Cos(a),
                            s * Math.Cos(a) - w * Math.Sin(a), s * Math.Sin(a) + w * Math.Cos(a),
                            s * Math.Cos(b) + w * Math.Sin(b), s * Math.Sin(b) - w * Math.Cos(b),
                            bottom * Math.Cos(b) + w * Math.Sin(b), bottom * Math.Sin(b) - w * Math.Cos(b), 10);
                        plate.Transf = Matrix4d.Identity;
                        _link.ShapesList.Add(plate);
                    }
                    break;
            }

            // One coordinate system, at the part's pivot.
            _link.CoordSysList = new List<MACoordSys>();

            MACoordSys cs = new MACoordSys();
            cs.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(cs);
        }
        #endregion

        #region INPUT
        public override void DetermineInputJointRange()
        {
            inputJoint = joint1;
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        /// <summary>
        /// The crank angle from the line of centres is alpha = input - 180 degrees, so the pin is
        /// in a slot while |alpha| is at most pi/2 - pi/n, in the middle of each turn. There the
        /// slot turns by beta, tan beta = sin alpha / (c/r - cos alpha), from -pi/n to +pi/n,
        /// against the driver. Joint 2 holds the driven wheel's angle in degrees, counter-clockwise
        /// like the input, so it falls by 360/n each turn: completed turns set the index, and the
        /// dwells hold it. Joint 3 holds the pin's distance from the driven centre in metres, along
        /// the slot, and the slot mouth's distance while the pin is out.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            double ratio = 1.0 / Math.Sin(pi / segments);       // c / r
            double window = pi / 2 - pi / segments;
            double pitch = 2 * pi / segments;
            double mouth = radius / Math.Tan(pi / segments);

            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double ang = inputJoint.JointValueList[i];
                double turns = Math.Floor(ang / 360.0);
                double alpha = (ang - 360.0 * turns) * pi / 180.0 - pi;
                double angle2, slot;

                if (alpha < -window)
                {
                    angle2 = -turns * pitch;
                    slot = mouth;
                }
                else if (alpha > window)
                {
                    angle2 = -(turns + 1) * pitch;
                    slot = mouth;
                }
                else
                {
                    double beta = Math.Atan2(Math.Sin(alpha), ratio - Math.Cos(alpha));
                    angle2 = -turns * pitch - (beta + pi / segments);
                    slot = radius * Math.Sqrt(1 + ratio * ratio - 2 * ratio * Math.Cos(alpha));
                }
                joint2.JointValueList.Add(angle2 * 180.0 / pi);
                joint3.JointValueList.Add(slot);
            }
        }
        #endregion

        #region RENDERING - CALCULATE TRANSFORMATIONS FOR GRAPHICS
        protected override void PopulatePartsSimData()
        {
            double c = radius / Math.Sin(pi / segments) * 1000;

            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double angle1 = joint1.JointValueList[i] * pi / 180.0;
                double angle2 = joint2.JointValueList[i] * pi / 180.0;

                // Each wheel turns about its own pivot, then moves to it.
                frame.SimDataTransF.Add(Matrix4d.Identity);
                driver.SimDataTransF.Add(Matrix4d.CreateRotationZ(angle1));
                driven.SimDataTransF.Add(Matrix4d.CreateRotationZ(angle2) * Matrix4d.CreateTranslation(0.0, c, 0.0));
            }
        }
        #endregion
    }
}
