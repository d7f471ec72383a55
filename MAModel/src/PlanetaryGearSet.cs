using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using MAGeometry;

namespace MAModel
{
    /// <summary>
    /// How a planetary gear set is driven. Each value fixes which member is the input, which is
    /// the output and which is held; see PlanetaryGearSet.DetermineInputJointRange.
    /// </summary>
    public enum DriveType
    {
        NEUTRAL,
        GEAR_REDUCTION_1,
        GEAR_REDUCTION_2,
        OVERDRIVE_1,
        OVERDRIVE_2,
        REVERSE,
        DIRECT_DRIVE,
    };

    /// <summary>
    /// A sun gear, three planets on a carrier and an internal ring gear on one axis, as in an
    /// automatic transmission. The drive type picks the input, output and held members. Every
    /// other angle follows the mesh (sun - carrier) * teeth_sun = -(ring - carrier) * teeth_ring.
    /// </summary>
    public class PlanetaryGearSet : MAAssembly
    {
        #region VARIABLES

        protected const double pi = Math.PI;

        /// <summary>
        /// Pitch radius of the ring in mm. The sun and planet pitch radii are this scaled by their
        /// tooth counts over the ring's, so the drawing keeps one size whatever the counts.
        /// </summary>
        protected const double ringRadius = 200.0;

        /// <summary>
        /// Thickness of every gear along Z in mm; the gears lie centred on z = 0.
        /// </summary>
        protected const double thickness = 20.0;

        // The panel edits these fields directly. It keeps ring = sun + 2 * planet, so each planet
        // spans the gap between the sun and the ring.
        public double teeth_sun = 30;
        public double teeth_planet = 15;
        public double teeth_ring = 60;

        public DriveType drive_type = DriveType.NEUTRAL;

        /// <summary>
        /// Velocity ratio, output over input, set by UpdateMechanism.
        /// </summary>
        public double result;

        /// <summary>
        /// Change counters for the panel's sun and planet spinners; the model does not read them.
        /// </summary>
        public int[] update_index = new int[2];

        public int Rotations { get { return inputRotations; } set { inputRotations = value; } }

        protected MAPart frame, sun, carrier, ring;
        protected MAPart[] planets = new MAPart[3];

        /// <summary>
        /// Sun, carrier and ring turn relative to the frame; the planet joint holds the planets'
        /// spin relative to the carrier. All values are in degrees, like the input.
        /// </summary>
        protected MAJoint sunJoint, carrierJoint, planetJoint, ringJoint;
        protected MAJoint outputJoint;

        /// <summary>
        /// Relative turns of the members: the drive type sets the sun's and carrier's, and the
        /// ring's and planets' follow from the mesh. Only their ratios to the input's are used.
        /// </summary>
        protected double ratioSun, ratioCarrier, ratioPlanet, ratioRing;
        #endregion

        #region INITIALIZE MECHANISM
        public PlanetaryGearSet()
        {
            name = "Planetary Gear Set";
            // A free set has two freedoms; the held member, or in neutral the still carrier,
            // takes one, leaving the input.
            dof = 1;
            PopulateLinksAndJoints();
            UpdateMechanism();
        }

        /// <summary>
        /// Parts are drawn in list order: frame, sun, carrier, planets 1 to 3, ring.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            frame = NewPart("Frame", Color.Gray);
            sun = NewPart("Sun Gear", Color.Red);
            carrier = NewPart("Planet Carrier", Color.Blue);
            ring = NewPart("Ring Gear", Color.DarkOrange);

            partsList = new List<MAPart> { frame, sun, carrier };
            for (int k = 0; k < planets.Length; k++)
            {
                planets[k] = NewPart("Planet " + (k + 1), Color.Green);
                partsList.Add(planets[k]);
            }
            partsList.Add(ring);

            sunJoint = NewJoint("Sun Joint", frame, sun);
            carrierJoint = NewJoint("Carrier Joint", frame, carrier);
            planetJoint = NewJoint("Planet Joint", carrier, planets[0]);
            ringJoint = NewJoint("Ring Joint", frame, ring);

            jointsList = new List<MAJoint> { sunJoint, carrierJoint, planetJoint, ringJoint };
        }

        private MAPart NewPart(string _name, Color _color)
        {
            MAPart _part = new MAPart();
            _part.Name = _name;
            _part.Color = _color;
            return _part;
        }

        private MAJoint NewJoint(string _name, MAPart _a, MAPart _b)
        {
            MAJoint _joint = new MARevoluteJoint();
            _joint.Name = _name;
            _joint.ComponentA = _a;
            _joint.ComponentB = _b;
            return _joint;
        }

        /// <summary>
        /// The order matters: the drive type picks the input joint and ratios before ComputeSimData
        /// samples them, and the shapes are rebuilt from the current tooth counts.
        /// </summary>
        public override void UpdateMechanism()
        {
            DetermineInputJointRange();
            PopulateLinksShape();
            ComputeSimData();
        }
        #endregion

        #region LINKS & SHAPES
        /// <summary>
        /// All gears share one tooth pitch, with teeth as trapezoids around each pitch circle. The
        /// gears lie on z = 0 so they mesh, the carrier arms above them at z = 15, and the frame's
        /// base plate behind them at z = -14.
        /// </summary>
        public override void PopulateLinksShape()
        {
            double _pitch = 2 * pi * ringRadius / teeth_ring;
            double _sunRadius = ringRadius * teeth_sun / teeth_ring;
            double _planetRadius = ringRadius * teeth_planet / teeth_ring;
            double _ringOuter = ringRadius + _pitch / 4 + 15;

            foreach (MAPart _part in partsList)
            {
                _part.ShapesList = new List<MAShape>();
                _part.PinsList = new List<MAPinShape>();
            }

            AddShape(frame, new MACylinder(_ringOuter, 4), Matrix4d.CreateTranslation(0, 0, -14));
            AddPin(frame, new MAPinShape(50, 6), Matrix4d.Identity);

            // A sun tooth points along +X, at the first planet.
            AddShape(sun, new MACylinder(_sunRadius - _pitch / 4, thickness), Matrix4d.Identity);
            AddTeeth(sun, teeth_sun, _sunRadius, _pitch, 0, false);

            AddShape(carrier, new MACylinder(15, 6), Matrix4d.CreateTranslation(0, 0, 15));
            for (int k = 0; k < planets.Length; k++)
            {
                double _angle = 2 * pi * k / planets.Length;
                Vector3d _centre = PlanetCentre(k);

                AddShape(carrier, new MALinkShape(_sunRadius + _planetRadius), Matrix4d.CreateRotationZ(_angle - pi / 2) * Matrix4d.CreateTranslation(0, 0, 15));
                AddPin(carrier, new MAPinShape(30, 5), Matrix4d.CreateTranslation(_centre.X, _centre.Y, 5));

                // The sun tooth nearest a planet lies _offset behind the planet's direction, so the
                // planet's gap for it lies teeth_sun / teeth_planet times that angle past the
                // direction back to the sun; the first tooth is half a pitch on from the gap.
                double _offset = _angle % (2 * pi / teeth_sun);
                AddShape(planets[k], new MACylinder(_planetRadius - _pitch / 4, thickness), Matrix4d.Identity);
                AddTeeth(planets[k], teeth_planet, _planetRadius, _pitch, _angle + pi + _offset * teeth_sun / teeth_planet + pi / teeth_planet, false);
            }

            // The first planet's far side shows a gap for an even count and a tooth for an odd one,
            // so the ring shows a tooth or a gap there. The other planets fit the ring as well when
            // (teeth_sun + teeth_ring) / 3 is whole, as in a set that can be assembled.
            AddTeeth(ring, teeth_ring, ringRadius, _pitch, teeth_planet % 2 == 0 ? 0 : pi / teeth_ring, true);

            Populate3DModel();
        }

        /// <summary>
        /// Adds _count teeth on the pitch circle of _radius, the first centred at angle _phase in
        /// radians. An internal gear's teeth point inward, each backed by a segment of the rim.
        /// </summary>
        private void AddTeeth(MAPart _part, double _count, double _radius, double _pitch, double _phase, bool _internal)
        {
            double _depth = _internal ? -_pitch / 4 : _pitch / 4;
            double _root = _radius - _depth, _tip = _radius + _depth;
            double _rim = _root + 15, _half = pi / _count;

            for (int i = 0; i < (int)_count; i++)
            {
                Matrix4d _place = Matrix4d.CreateRotationZ(_phase + 2 * pi * i / _count);
                AddShape(_part, new MAParallelopipe(_root, -_pitch / 4, _tip, -_pitch / 8, _tip, _pitch / 8, _root, _pitch / 4, thickness), _place);
                if (_internal)
                {
                    AddShape(_part, new MAParallelopipe(_root * Math.Cos(_half), -_root * Math.Sin(_half), _rim * Math.Cos(_half), -_rim * Math.Sin(_half),
                                                         _rim * Math.Cos(_half), _rim * Math.Sin(_half), _root * Math.Cos(_half), _root * Math.Sin(_half), thickness), _place);
                }
            }
        }

        private void AddShape(MAPart _part, MAShape _shape, Matrix4d _transf)
        {
            _shape.Transf = _transf;
            _part.ShapesList.Add(_shape);
        }

        private void AddPin(MAPart _part, MAPinShape _pin, Matrix4d _transf)
        {
            _pin.Transf = _transf;
            _part.PinsList.Add(_pin);
        }

        /// <summary>
        /// Centre of planet k on the carrier at rest; the planets are spaced evenly from +X.
        /// </summary>
        private Vector3d PlanetCentre(int k)
        {
            double _distance = ringRadius * (teeth_sun + teeth_planet) / teeth_ring;
            double _angle = 2 * pi * k / planets.Length;
            return new Vector3d(_distance * Math.Cos(_angle), _distance * Math.Sin(_angle), 0);
        }
        #endregion

        #region INPUT
        /// <summary>
        /// Picks the input and output joints for the drive type, fixes the sun and carrier turns
        /// per input, and derives the ring from the planetary relation and the planets' spin from
        /// their mesh with the sun. The input sweeps 0 to 360 degrees, times Rotations.
        /// </summary>
        public override void DetermineInputJointRange()
        {
            switch (drive_type)
            {
                // Neutral holds nothing: the sun turns, the carrier stays still and the ring idles.
                case DriveType.NEUTRAL:
                default:
                    SetDrive(sunJoint, carrierJoint, 1, 0);
                    break;
                case DriveType.GEAR_REDUCTION_1:    // ring held
                    SetDrive(sunJoint, carrierJoint, 1, teeth_sun / (teeth_sun + teeth_ring));
                    break;
                case DriveType.GEAR_REDUCTION_2:    // sun held
                    SetDrive(ringJoint, carrierJoint, 0, teeth_ring / (teeth_sun + teeth_ring));
                    break;
                case DriveType.OVERDRIVE_1:         // ring held
                    SetDrive(carrierJoint, sunJoint, (teeth_sun + teeth_ring) / teeth_sun, 1);
                    break;
                case DriveType.OVERDRIVE_2:         // sun held
                    SetDrive(carrierJoint, ringJoint, 0, 1);
                    break;
                case DriveType.REVERSE:             // carrier held
                    SetDrive(sunJoint, ringJoint, 1, 0);
                    break;
                case DriveType.DIRECT_DRIVE:        // sun and ring locked, so all turn together
                    SetDrive(sunJoint, carrierJoint, 1, 1);
                    break;
            }

            ratioRing = ratioCarrier - (ratioSun - ratioCarrier) * teeth_sun / teeth_ring;
            ratioPlanet = -(ratioSun - ratioCarrier) * teeth_sun / teeth_planet;
            result = RatioOf(outputJoint) / RatioOf(inputJoint);

            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
        }

        private void SetDrive(MAJoint _input, MAJoint _output, double _ratioSun, double _ratioCarrier)
        {
            inputJoint = _input;
            outputJoint = _output;
            ratioSun = _ratioSun;
            ratioCarrier = _ratioCarrier;
        }

        private double RatioOf(MAJoint _joint)
        {
            if (_joint == sunJoint) { return ratioSun; }
            if (_joint == carrierJoint) { return ratioCarrier; }
            if (_joint == ringJoint) { return ratioRing; }
            return ratioPlanet;
        }

        /// <summary>
        /// Every member turns in proportion to the input, so each joint value, in degrees like the
        /// input's, is its ratio over the input's ratio times the input angle.
        /// </summary>
        protected override void PopulateOtherJointsTrajectory()
        {
            foreach (MAJoint _joint in jointsList)
            {
                if (_joint == inputJoint) { continue; }
                double _ratio = RatioOf(_joint) / RatioOf(inputJoint);
                foreach (double _input in inputJoint.JointValueList)
                {
                    _joint.JointValueList.Add(_ratio * _input);
                }
            }
        }
        #endregion

        #region RENDERING - CALCULATE TRANSFORMATIONS FOR GRAPHICS
        /// <summary>
        /// Sun, carrier and ring turn about the origin. Each planet spins about its own centre, is
        /// moved out to its place on the carrier, and then turns with the carrier.
        /// </summary>
        protected override void PopulatePartsSimData()
        {
            for (int i = 0; i < inputJoint.JointValueList.Count; i++)
            {
                Matrix4d _carrier = Matrix4d.CreateRotationZ(carrierJoint.JointValueList[i] * pi / 180);
                Matrix4d _spin = Matrix4d.CreateRotationZ(planetJoint.JointValueList[i] * pi / 180);

                frame.SimDataTransF.Add(Matrix4d.Identity);
                sun.SimDataTransF.Add(Matrix4d.CreateRotationZ(sunJoint.JointValueList[i] * pi / 180));
                carrier.SimDataTransF.Add(_carrier);
                ring.SimDataTransF.Add(Matrix4d.CreateRotationZ(ringJoint.JointValueList[i] * pi / 180));
                for (int k = 0; k < planets.Length; k++)
                {
                    planets[k].SimDataTransF.Add(_spin * Matrix4d.CreateTranslation(PlanetCentre(k)) * _carrier);
                }
            }
        }
        #endregion
    }
}
