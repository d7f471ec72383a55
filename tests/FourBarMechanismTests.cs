/*
 * Builds the default FourBarMechanism on the GL thread and checks its geometry from the joint
 * values alone. The first test checks that the loop closes at every frame. The second checks that
 * reversing CouplerDirection puts the coupler point on the other side of link 3.
 */
using System;
using System.Collections.Generic;
using MAModel;
using Xunit;

namespace MATests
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
                // As the program does: the second run moves over the range the first one found.
                mech.UpdateMechanism();
                MAJoint crank = mech.JointsList[0], follower = mech.JointsList[2];

                Assert.Equal(mech.NoOfSteps + 1, crank.JointValueList.Count);
                Assert.Equal(360.0, crank.JointValueList[mech.NoOfSteps], 9);
                for (int i = 0; i < crank.JointValueList.Count; i++)
                {
                    // The crank's values are in degrees, while the follower's are used directly as
                    // radians.
                    double a2 = crank.JointValueList[i] * Math.PI / 180.0;
                    double a4 = follower.JointValueList[i];
                    double dx = mech.Length1 + mech.Length4 * Math.Cos(a4) - mech.Length2 * Math.Cos(a2);
                    double dy = mech.Length4 * Math.Sin(a4) - mech.Length2 * Math.Sin(a2);
                    // The ground pivots sit at the origin and at (Length1, 0), so the crank tip
                    // and the follower tip must stay Length3 apart.
                    Assert.Equal(mech.Length3, Math.Sqrt(dx * dx + dy * dy), 9);
                }
            });
        }

        [Fact]
        public void ReversedCouplerDirectionMirrorsTheCouplerPointAcrossLink3()
        {
            gl.Run(() =>
            {
                FourBarMechanism mech = new FourBarMechanism();
                mech.UpdateMechanism();
                // Each UpdateMechanism leaves its coupler points in MAGlobalClass.TracePointList,
                // so the list is read after each run.
                List<MAPoints> normal = MAGlobalClass.TracePointList;
                mech.CouplerDirection = -1;
                mech.UpdateMechanism();
                List<MAPoints> reversed = MAGlobalClass.TracePointList;

                const int frame = 30;
                // Drawn coordinates: a link at angle a runs along (-sin a, cos a), in millimetres.
                double a1 = mech.JointsList[0].JointValueList[frame] * Math.PI / 180.0;
                double a2 = mech.JointsList[1].JointValueList[frame];
                double tipX = -1000 * mech.Length2 * Math.Sin(a1), tipY = 1000 * mech.Length2 * Math.Cos(a1);
                double side = 0;
                foreach (MAPoints p in new[] { normal[frame], reversed[frame] })
                {
                    double dx = p.X - tipX, dy = p.Y - tipY;
                    // In both runs the coupler point stays Length5 from the crank tip, measured in
                    // millimetres.
                    Assert.Equal(1000 * mech.Length5, Math.Sqrt(dx * dx + dy * dy), 6);
                    // The sign of this cross product tells on which side of link 3's drawn
                    // direction the point lies.
                    double cross = -Math.Sin(a2) * dy - Math.Cos(a2) * dx;
                    // Side starts at 0, so the first point only needs to be off the line. The
                    // second point must then lie on the opposite side.
                    Assert.True(side * cross <= 0 && cross != 0);
                    side = cross;
                }
            });
        }
    }
}
