/*
 * Builds DifferentialGearSet objects on the GL thread and checks each joint's value list against
 * the gear ratios in the class comment. The first test keeps the default split, where both axles
 * follow the carrier and the spider stays still. The second test changes L and Rotations and
 * reruns UpdateMechanism. It then checks how the carrier's motion is shared between the axles and
 * how far the spider rolls.
 */
using System;
using MAModel;
using OpenTK;
using Xunit;

namespace MATests
{
    /// <summary>
    /// Joints in order: pinion (input), carrier, left axle, right axle, spider. The set has a
    /// 10-tooth pinion on a 40-tooth ring, and 16-tooth side gears on 10-tooth spiders.
    /// </summary>
    [Collection("GL")]
    public class DifferentialGearSetTests
    {
        private readonly GLFixture gl;

        public DifferentialGearSetTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void StraightAheadBothAxlesTurnWithTheCarrier()
        {
            gl.Run(() =>
            {
                DifferentialGearSet mech = new DifferentialGearSet();
                MAJoint input = mech.JointsList[0], carrier = mech.JointsList[1];

                // There is one value per frame, from frame 0 through NoOfSteps inclusive.
                Assert.Equal(mech.NoOfSteps + 1, carrier.JointValueList.Count);
                Assert.Equal(360.0, input.JointValueList[mech.NoOfSteps], 9);
                for (int i = 0; i < input.JointValueList.Count; i++)
                {
                    // A 10-tooth pinion on a 40-tooth ring turns the carrier a quarter as far as
                    // the input.
                    Assert.Equal(input.JointValueList[i] / 4, carrier.JointValueList[i], 9);
                    Assert.Equal(carrier.JointValueList[i], mech.JointsList[2].JointValueList[i], 9);
                    Assert.Equal(carrier.JointValueList[i], mech.JointsList[3].JointValueList[i], 9);
                    Assert.Equal(0.0, mech.JointsList[4].JointValueList[i], 9);
                }
            });
        }

        [Fact]
        public void TurningSplitsTheCarrierMotionBetweenTheAxles()
        {
            gl.Run(() =>
            {
                DifferentialGearSet mech = new DifferentialGearSet();
                MAJoint input = mech.JointsList[0], carrier = mech.JointsList[1];
                MAJoint left = mech.JointsList[2], right = mech.JointsList[3], spider = mech.JointsList[4];
                // Read before the edits, so the counts asserted below show that UpdateMechanism
                // keeps the step count.
                int last = mech.NoOfSteps;

                mech.L = 0.25;
                mech.Rotations = 2;
                mech.UpdateMechanism();
                Assert.Equal(last + 1, right.JointValueList.Count);
                Assert.Equal(720.0, input.JointValueList[last], 9);
                for (int i = 0; i <= last; i++)
                {
                    Assert.Equal(2 * carrier.JointValueList[i], left.JointValueList[i] + right.JointValueList[i], 9);
                    // With L = 0.25 the left axle takes a quarter of the axles' summed turn. Left
                    // + right = 2c and right = 3·left together give left = c/2 and right = 3c/2.
                    Assert.Equal(3 * left.JointValueList[i], right.JointValueList[i], 9);
                }
                // Two turns of input give 720 / 4 = 180 degrees of carrier.
                Assert.Equal(180.0, carrier.JointValueList[last], 9);

                // Full Left: the left axle and its gear stand still, the right axle turns twice as
                // fast as the carrier and the spiders roll round the still gear.
                mech.L = 0;
                mech.UpdateMechanism();
                MAPart leftGear = mech.PartsList[5];
                Assert.Equal(last + 1, leftGear.SimDataTransF.Count);
                for (int i = 0; i <= last; i++)
                {
                    Assert.Equal(0.0, left.JointValueList[i], 9);
                    Assert.Equal(Matrix4d.Identity, leftGear.SimDataTransF[i]);
                    Assert.Equal(2 * carrier.JointValueList[i], right.JointValueList[i], 9);
                    // Relative to the carrier the right gear turns right − c = right/2. A 16-tooth
                    // side gear drives a 10-tooth spider 16/10 as far, which gives right·16/20.
                    Assert.Equal(right.JointValueList[i] * 16 / 20, spider.JointValueList[i], 9);
                }
                // At the last frame the carrier is at 180, the right axle at 360 and the spider at
                // 360·16/20 = 288.
                Assert.Equal(288.0, spider.JointValueList[last], 9);
            });
        }
    }
}
