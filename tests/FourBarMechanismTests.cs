using System;
using MAModel;
using Xunit;

namespace MechAnalyzer.Tests
{
    [Collection("GL")]
    public class FourBarMechanismTests
    {
        private readonly GLFixture gl;

        public FourBarMechanismTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void DefaultFourBarClosesItsLoopAtEveryFrame()
        {
            gl.Run(() =>
            {
                FourBarMechanism mech = new FourBarMechanism();
                MAJoint crank = mech.JointsList[0], follower = mech.JointsList[2];

                Assert.Equal(mech.NoOfSteps + 1, crank.JointValueList.Count);
                for (int i = 0; i < crank.JointValueList.Count; i++)
                {
                    double a2 = crank.JointValueList[i] * Math.PI / 180.0;
                    double a4 = follower.JointValueList[i];
                    double dx = mech.Length1 + mech.Length4 * Math.Cos(a4) - mech.Length2 * Math.Cos(a2);
                    double dy = mech.Length4 * Math.Sin(a4) - mech.Length2 * Math.Sin(a2);
                    Assert.Equal(mech.Length3, Math.Sqrt(dx * dx + dy * dy), 9);
                }
            });
        }
    }
}
