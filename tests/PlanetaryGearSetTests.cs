/*
 * Checks PlanetaryGearSet's kinematics for each drive type listed, building the set directly with
 * no window. Each case sets drive_type and optionally Rotations, calls UpdateMechanism, then reads
 * result and the joint value lists by index, frame by frame. The default 30 sun, 15 planet and 60
 * ring teeth fix every expected ratio.
 */
using MAModel;
using Xunit;

namespace MATests
{
    [Collection("GL")]
    public class PlanetaryGearSetTests
    {
        // Indices into JointsList.
        private const int Sun = 0, Carrier = 1, Planet = 2, Ring = 3, None = -1;

        private readonly GLFixture gl;

        public PlanetaryGearSetTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void GearReductionOneTurnsTheCarrierAtAThirdOfTheSunWithTheRingHeld()
        {
            gl.Run(() =>
            {
                PlanetaryGearSet set = new PlanetaryGearSet();
                set.drive_type = DriveType.GEAR_REDUCTION_1;
                // result and the joint lists are read only after UpdateMechanism has recomputed
                // them for the new drive.
                set.UpdateMechanism();

                // Worked: ring held, sun driving the carrier gives 30 / (30 + 60) = 1/3.
                Assert.Equal(1.0 / 3.0, set.result, 9);
                Assert.Same(set.JointsList[Sun], set.InputJoint);
                // The bound is inclusive because each list holds NoOfSteps + 1 frames.
                for (int i = 0; i <= set.NoOfSteps; i++)
                {
                    Assert.Equal(set.JointsList[Sun].JointValueList[i] / 3, set.JointsList[Carrier].JointValueList[i], 9);
                    Assert.Equal(0, set.JointsList[Ring].JointValueList[i], 9);
                }
            });
        }

        /// <summary>
        /// With 30/15/60 teeth and two rotations: the input sweeps 0 to 720 degrees, the output
        /// follows at the ratio, the held member stays at rest, all members keep the planetary
        /// relation, the planets keep their mesh with the sun, and every part has one transform
        /// per frame.
        /// </summary>
        [Theory]
        [InlineData(DriveType.NEUTRAL, 0.0, Sun, Carrier, None)]
        [InlineData(DriveType.GEAR_REDUCTION_2, 2.0 / 3.0, Ring, Carrier, Sun)]
        [InlineData(DriveType.OVERDRIVE_1, 3.0, Carrier, Sun, Ring)]
        [InlineData(DriveType.OVERDRIVE_2, 1.5, Carrier, Ring, Sun)]
        [InlineData(DriveType.REVERSE, -0.5, Sun, Ring, Carrier)]
        [InlineData(DriveType.DIRECT_DRIVE, 1.0, Sun, Carrier, None)]
        public void EachDriveGivesItsRatioAndKeepsTheGearsInMesh(DriveType _drive, double _ratio, int _input, int _output, int _held)
        {
            gl.Run(() =>
            {
                PlanetaryGearSet set = new PlanetaryGearSet();
                set.drive_type = _drive;
                set.Rotations = 2;
                set.UpdateMechanism();

                Assert.Equal(_ratio, set.result, 9);
                Assert.Same(set.JointsList[_input], set.InputJoint);
                // Worked: 2 rotations × 360 = 720 degrees at the last frame.
                Assert.Equal(720, set.InputJoint.JointValueList[set.NoOfSteps], 9);
                foreach (MAPart part in set.PartsList)
                {
                    Assert.Equal(set.NoOfSteps + 1, part.SimDataTransF.Count);
                }

                for (int i = 0; i <= set.NoOfSteps; i++)
                {
                    double sun = set.JointsList[Sun].JointValueList[i];
                    double carrier = set.JointsList[Carrier].JointValueList[i];
                    double planet = set.JointsList[Planet].JointValueList[i];
                    double ring = set.JointsList[Ring].JointValueList[i];

                    // Worked for OVERDRIVE_1: carrier at 120 degrees with the ring held puts the
                    // sun at 360, ratio 3.
                    Assert.Equal(_ratio * set.JointsList[_input].JointValueList[i], set.JointsList[_output].JointValueList[i], 9);
                    // NEUTRAL and DIRECT_DRIVE pass None, so no member is required to stay at
                    // rest.
                    if (_held != None)
                    {
                        Assert.Equal(0, set.JointsList[_held].JointValueList[i], 9);
                    }
                    // Relative to the carrier, sun and ring turn in opposite senses in inverse
                    // tooth ratio; for REVERSE, sun 720 with carrier 0 puts the ring at -720 × 30
                    // / 60 = -360.
                    Assert.Equal(-(ring - carrier) * set.teeth_ring, (sun - carrier) * set.teeth_sun, 6);
                    // The planet joint is its spin relative to the carrier: the sun 15 degrees
                    // past the carrier gives the planet -15 × 30 / 15 = -30.
                    Assert.Equal(-(sun - carrier) * set.teeth_sun, planet * set.teeth_planet, 6);
                }
            });
        }
    }
}
