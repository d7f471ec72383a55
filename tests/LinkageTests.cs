using System;
using MAModel;
using Xunit;

namespace MATests
{
    /// <summary>
    /// Joint values and ranges stay defined where a linkage's triangle cannot close.
    /// </summary>
    [Collection("GL")]
    public class LinkageTests
    {
        private readonly GLFixture gl;

        public LinkageTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void PantographLinksLieStretchedWhereThePointOutreachesThem()
        {
            gl.Run(() =>
            {
                // At 333 degrees the point lies 0.1618 from the pivot, past 0.06 + 0.1.
                PantographMechanism mech = new PantographMechanism();
                double px = 0.1 + 0.05 * Math.Cos(333 * Math.PI / 180), py = -0.05 + 0.05 * Math.Sin(333 * Math.PI / 180);
                Assert.Equal(Math.Atan2(py, px), mech.JointsList[1].JointValueList[333], 9);
                Assert.Equal(-Math.Atan2(py, px), mech.JointsList[2].JointValueList[333], 9);
            });
        }

        [Fact]
        public void SliderCrankWithoutAnUpperDeadPointSwingsOverTheTop()
        {
            gl.Run(() =>
            {
                // Coupler 0.1 plus offset 0.01 outreaches the 0.1 crank; the lower dead point is
                // at asin(0.09 / 0.1), about 64 degrees below the slide.
                SliderMechanism mech = new SliderCrankSpecialMech(SliderCrankVariants.ScottRussel);
                mech.Offset = 0.01;
                mech.UpdateMechanism();
                Assert.Equal(-63, mech.InputJoint.JointValueMin);
                Assert.Equal(243, mech.InputJoint.JointValueMax);
            });
        }
    }
}
