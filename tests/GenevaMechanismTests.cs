using System;
using MAModel;
using OpenTK;
using Xunit;

namespace MATests
{
    [Collection("GL")]
    public class GenevaMechanismTests
    {
        private readonly GLFixture gl;

        public GenevaMechanismTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void FourSlotsIndexNinetyDegreesPerTurnAndDwellOutsideTheSlots()
        {
            gl.Run(() =>
            {
                GenevaMechanism mech = new GenevaMechanism();
                mech.Segments = 4;
                mech.UpdateMechanism();
                MAJoint input = mech.JointsList[0], wheel = mech.JointsList[1];
                int last = wheel.JointValueList.Count - 1;

                // The driven wheel turns against the driver, so its angle falls.
                Assert.Equal(-90.0, wheel.JointValueList[last] - wheel.JointValueList[0], 9);

                // The pin is in a slot for input angles 180 +- 45 degrees; before that the wheel
                // holds its start angle and after it its end angle.
                for (int i = 0; i <= last; i++)
                {
                    double ang = input.JointValueList[i];
                    if (ang < 135.0)
                        Assert.Equal(wheel.JointValueList[0], wheel.JointValueList[i], 9);
                    else if (ang > 225.0)
                        Assert.Equal(wheel.JointValueList[last], wheel.JointValueList[i], 9);
                }
            });
        }

        [Fact]
        public void SixSlotsTwoTurnsKeepThePinOnASlotAndIndexOneHundredTwentyDegrees()
        {
            gl.Run(() =>
            {
                GenevaMechanism mech = new GenevaMechanism();
                mech.Segments = 6;
                mech.Rotations = 2;
                mech.UpdateMechanism();
                MAJoint wheel = mech.JointsList[1], slot = mech.JointsList[2];
                MAPart driver = mech.PartsList[1], driven = mech.PartsList[2];
                int last = wheel.JointValueList.Count - 1;

                Assert.Equal(-120.0, wheel.JointValueList[last] - wheel.JointValueList[0], 9);

                // Wherever the pin is inside the driven wheel's outer circle, seen from the driven
                // wheel it must lie on a slot: on a line from its centre, a whole number of slot
                // pitches from where the first slot was met, at the distance Joint 3 gives.
                double r = mech.Radius * 1000;
                double mouth = r / Math.Tan(Math.PI / 6);
                double pitch = 60.0, first = double.NaN;
                int engaged = 0;
                for (int i = 0; i <= last; i++)
                {
                    Vector3d pin = Vector3d.Transform(new Vector3d(0, -r, 0), driver.SimDataTransF[i]);
                    Vector3d local = Vector3d.Transform(pin, Matrix4d.Invert(driven.SimDataTransF[i]));
                    double dist = Math.Sqrt(local.X * local.X + local.Y * local.Y);
                    if (dist >= mouth - 1e-6)
                        continue;
                    engaged++;
                    Assert.Equal(dist / 1000, slot.JointValueList[i], 9);
                    double ang = Math.Atan2(local.Y, local.X) * 180 / Math.PI;
                    if (double.IsNaN(first))
                        first = ang;
                    double slots = (ang - first) / pitch;
                    Assert.Equal(Math.Round(slots), slots, 6);
                }
                Assert.True(engaged > 10);
            });
        }
    }
}
