using System;
using System.Collections.Generic;

using OpenTK;
using System.Drawing;

using MAGeometry;

namespace MAModel
{
    /// <summary>
    /// A differential: the drive pinion turns the ring gear, which carries the spider gears round
    /// the axle axis; the spiders drive the left and right side gears and their axles. L is the
    /// turn direction from Left (0) to Right (1): the left axle turns 2·L and the right axle
    /// 2·(1 − L) times the carrier, so at 0.5 both follow the carrier and the spiders stand still
    /// on their pins.
    /// The axles lie along model Y (left toward −Y), the ring gear and the carrier turn about Y,
    /// the pinion's axis runs along model X and the spiders' pins along the carrier's Z.
    /// Sizes are in mm; every gear's pitch radius is module times its tooth count.
    /// </summary>
    public class DifferentialGearSet : MAAssembly
    {
        #region VARIABLES

        protected const double pi = Math.PI;

        protected const int teethPinion = 10;
        protected const int teethRing = 40;
        protected const int teethSpider = 10;
        protected const int teethSide = 16;
        protected const double module = 2.5;

        protected double l = 0.5;
        /// <summary>
        /// Turn direction, 0 (Left) to 1 (Right); 0.5 drives straight ahead.
        /// </summary>
        public double L { get { return l; } set { l = value; } }

        public int Rotations { get { return inputRotations; } set { inputRotations = value; } }

        protected MAPart housing, pinion, ringGear, spider1, spider2, leftGear, rightGear;
        protected MAJoint pinionJoint, carrierJoint, leftJoint, rightJoint, spiderJoint;
        #endregion

        #region INITIALIZE MECHANISM
        public DifferentialGearSet()
        {
            name = "Differential Gear Set";
            dof = 1;
            PopulateLinksAndJoints();

            inputJoint = pinionJoint;
            UpdateMechanism();
        }

        /// <summary>
        /// Parts: housing, pinion, ring gear with carrier, spider 1 (+Z on the carrier), spider 2
        /// (−Z), left and right side gears with their axles. Joints: pinion (input), carrier, left
        /// axle, right axle (all three against the housing) and spider (against the carrier).
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            housing = new MAPart(); housing.Name = "Housing"; housing.Color = Color.Gray;
            pinion = new MAPart(); pinion.Name = "Pinion"; pinion.Color = Color.Red;
            ringGear = new MAPart(); ringGear.Name = "Ring Gear"; ringGear.Color = Color.Blue;
            spider1 = new MAPart(); spider1.Name = "Spider Gear 1"; spider1.Color = Color.Green;
            spider2 = new MAPart(); spider2.Name = "Spider Gear 2"; spider2.Color = Color.Green;
            leftGear = new MAPart(); leftGear.Name = "Left Side Gear"; leftGear.Color = Color.DarkOrange;
            rightGear = new MAPart(); rightGear.Name = "Right Side Gear"; rightGear.Color = Color.Purple;

            partsList.AddRange(new MAPart[] { housing, pinion, ringGear, spider1, spider2, leftGear, rightGear });

            pinionJoint = NewJoint("Pinion Joint", housing, pinion);
            carrierJoint = NewJoint("Carrier Joint", housing, ringGear);
            leftJoint = NewJoint("Left Axle Joint", housing, leftGear);
            rightJoint = NewJoint("Right Axle Joint", housing, rightGear);
            // Both spiders turn by this angle relative to the carrier, each about its own pin.
            spiderJoint = NewJoint("Spider Joint", ringGear, spider1);
        }

        private MAJoint NewJoint(string _name, MAPart _a, MAPart _b)
        {
            MAJoint _joint = new MARevoluteJoint();
            _joint.Name = _name;
            _joint.ComponentA = _a;
            _joint.ComponentB = _b;
            jointsList.Add(_joint);
            return _joint;
        }

        /// <summary>
        /// The range is set first, so the simulation already sweeps it; L and Rotations must be
        /// set before this call.
        /// </summary>
        public override void UpdateMechanism()
        {
            DetermineInputJointRange();
            PopulateLinksShape();
            ComputeSimData();
        }
        #endregion

        #region LINKS & SHAPES
        public override void PopulateLinksShape()
        {
            foreach (MAPart _part in partsList)
            {
                PopulateEachLinkShape(_part);
            }

            Populate3DModel();
        }

        /// <summary>
        /// Shapes in each part's own frame; the per-frame transforms place and turn them.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link)
        {
            _link.ShapesList = new List<MAShape>();

            // Turn a shape drawn about local Z onto model Y or model X.
            Matrix4d _alongY = Matrix4d.CreateRotationX(-pi / 2);
            Matrix4d _alongX = Matrix4d.CreateRotationY(pi / 2);
            double _side = module * teethSpider;    // side gears sit this far out along Y
            double _spiderOut = module * teethSide; // spiders sit this far out along the pin

            switch (_link.Name)
            {
                case "Housing":
                    // A base plate behind the gears, the two axle bearings and the pinion bearing.
                    AddShape(_link, new MACube(340, 540, 6), Matrix4d.CreateTranslation(60, 0, -133));
                    AddShape(_link, new MACube(40, 20, 150), Matrix4d.CreateTranslation(0, -160, -55));
                    AddShape(_link, new MACube(40, 20, 150), Matrix4d.CreateTranslation(0, 160, -55));
                    AddShape(_link, new MACube(20, 40, 150), Matrix4d.CreateTranslation(200, PinionY(), -55));
                    break;

                case "Pinion":
                    // Gear about X at the part origin, its shaft running out along +X to a flange.
                    AddGearShapes(_link, teethPinion, 10, _alongX);
                    AddShape(_link, new MACylinder(8, 150), _alongX * Matrix4d.CreateTranslation(75, 0, 0));
                    AddShape(_link, new MACube(10, 60, 16), Matrix4d.CreateTranslation(150, 0, 0));
                    break;

                case "Ring Gear":
                    // Ring gear at y = -60, the spiders' cross pin along Z and two straps joining them.
                    AddGearShapes(_link, teethRing, 16, _alongY * Matrix4d.CreateTranslation(0, -60, 0));
                    AddShape(_link, new MACylinder(5, 2 * _spiderOut + 20), Matrix4d.Identity);
                    AddShape(_link, new MACube(16, 60, 10), Matrix4d.CreateTranslation(0, -30, _spiderOut + 12));
                    AddShape(_link, new MACube(16, 60, 10), Matrix4d.CreateTranslation(0, -30, -_spiderOut - 12));
                    break;

                case "Spider Gear 1":
                case "Spider Gear 2":
                    AddGearShapes(_link, teethSpider, 10, Matrix4d.Identity);
                    break;

                case "Left Side Gear":
                case "Right Side Gear":
                    // Gear, axle out to 250 and a flange bar at its end, on the part's side of Y.
                    double _sign = _link.Name == "Left Side Gear" ? -1 : 1;
                    AddGearShapes(_link, teethSide, 10, _alongY * Matrix4d.CreateTranslation(0, _sign * _side, 0));
                    AddShape(_link, new MACylinder(8, 250 - _side), _alongY * Matrix4d.CreateTranslation(0, _sign * (250 + _side) / 2, 0));
                    AddShape(_link, new MACube(80, 10, 16), Matrix4d.CreateTranslation(0, _sign * 245, 0));
                    break;
            }
        }

        private void AddShape(MAPart _link, MAShape _shape, Matrix4d _transf)
        {
            _shape.Transf = _transf;
            _link.ShapesList.Add(_shape);
        }

        /// <summary>
        /// A plain gear about local Z, placed by _place: a disc one module inside the pitch circle
        /// and one block tooth per tooth, half a pitch wide, reaching one module past it.
        /// </summary>
        protected void AddGearShapes(MAPart _link, int _teeth, double _thickness, Matrix4d _place)
        {
            double _radius = module * _teeth;
            AddShape(_link, new MACylinder(_radius - module, _thickness), _place);
            for (int i = 0; i < _teeth; i++)
            {
                double _angle = 2 * pi * i / _teeth;
                Matrix4d _toothPlace = Matrix4d.CreateRotationZ(_angle) * Matrix4d.CreateTranslation(_radius * Math.Cos(_angle), _radius * Math.Sin(_angle), 0);
                AddShape(_link, new MACube(2 * module, pi * module, _thickness), _toothPlace * _place);
            }
        }

        /// <summary>
        /// Y of the pinion's axis, which runs along X over the ring's pitch circle: one pinion
        /// pitch radius in from the ring gear's inner face (y = -60 + 8), so its rim touches it.
        /// </summary>
        private double PinionY()
        {
            return -52 + module * teethPinion;
        }
        #endregion

        #region INPUT
        public override void DetermineInputJointRange()
        {
            inputJoint = pinionJoint;
            // Degrees; MAAssembly multiplies the 360 by Rotations.
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        /// <summary>
        /// All joint values are angles in degrees, like the input. The carrier follows the ring
        /// gear, the axles split the carrier's motion by L, and the spiders turn on their pins by
        /// half the axles' difference times the side-to-spider tooth ratio.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                double _carrier = inputJoint.JointValueList[i] * teethPinion / teethRing;
                double _left = 2 * l * _carrier;
                double _right = 2 * (1 - l) * _carrier;

                carrierJoint.JointValueList.Add(_carrier);
                leftJoint.JointValueList.Add(_left);
                rightJoint.JointValueList.Add(_right);
                spiderJoint.JointValueList.Add((_right - _left) * teethSide / (2.0 * teethSpider));
            }
        }
        #endregion

        #region RENDERING - CALCULATE TRANSFORMATIONS FOR GRAPHICS
        /// <summary>
        /// The pinion turns about +X and the ring gear, carrier and axles about +Y, which makes
        /// the pinion and ring gear mesh at the ring's +X rim. Each spider turns about its pin
        /// axis pointing in to the carrier's centre (−Z for spider 1 at +Z, +Z for spider 2).
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            double _spiderOut = module * teethSide;
            Matrix4d _pinionPlace = Matrix4d.CreateTranslation(module * teethRing, PinionY(), 0);

            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                Matrix4d _carrier = Matrix4d.CreateRotationY(carrierJoint.JointValueList[i] * pi / 180);
                double _spin = spiderJoint.JointValueList[i] * pi / 180;

                housing.SimDataTransF.Add(Matrix4d.Identity);
                pinion.SimDataTransF.Add(Matrix4d.CreateRotationX(pinionJoint.JointValueList[i] * pi / 180) * _pinionPlace);
                ringGear.SimDataTransF.Add(_carrier);
                spider1.SimDataTransF.Add(Matrix4d.CreateRotationZ(-_spin) * Matrix4d.CreateTranslation(0, 0, _spiderOut) * _carrier);
                spider2.SimDataTransF.Add(Matrix4d.CreateRotationZ(_spin) * Matrix4d.CreateTranslation(0, 0, -_spiderOut) * _carrier);
                leftGear.SimDataTransF.Add(Matrix4d.CreateRotationY(leftJoint.JointValueList[i] * pi / 180));
                rightGear.SimDataTransF.Add(Matrix4d.CreateRotationY(rightJoint.JointValueList[i] * pi / 180));
            }
        }
        #endregion
    }
}
