/*
 * Drives the main window's animation controls on the shared GL thread and checks what the active
 * mechanism and MAGlobalClass report back. Each test opens its own window with ProgramWindow and
 * disposes it at the end of the using block. The motion profile and tracing outlive the window, so
 * the tests put them back in finally blocks, and later tests in the collection start from the same
 * state.
 */
using System;
using System.Windows.Forms;
using MAModel;
using MAUserInterface;
using Xunit;

namespace MATests
{
    /// <summary>
    /// Joins the "GL" collection, so the constructor receives the one shared GLFixture and every
    /// test body runs through its thread.
    /// </summary>
    [Collection("GL")]
    public class AnimationTests
    {
        private readonly GLFixture gl;

        public AnimationTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void PlayStepsTheFramesReverseRunsBackAcrossTheStartAndTheSliderShowsAFrame()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    MAAssembly mech = MAGlobalClass.ActiveMechanism;
                    TrackBar frameBar = ProgramWindow.FrameBar(window);
                    ToolStripButton play = ProgramWindow.ToolItem<ToolStripButton>(window, b => b.Text == "Play");
                    ToolStripButton reverse = ProgramWindow.ToolItem<ToolStripButton>(window, b => b.Text == "Reverse");

                    play.PerformClick();
                    // Play advances frames from the message loop, so the test waits until the
                    // third frame is reached instead of reading the frame at once.
                    Assert.True(ProgramWindow.Pump(() => mech.CurrentFrame >= 3));
                    reverse.PerformClick();
                    Assert.False(MAGlobalClass.PlayForward);
                    // Backwards past frame 0 it wraps to the last frame.
                    Assert.True(ProgramWindow.Pump(() => mech.CurrentFrame > 50));
                    play.PerformClick();
                    // Reverse toggles PlayForward, and a second click sets forward play back for
                    // whatever runs next.
                    reverse.PerformClick();
                    Assert.True(MAGlobalClass.PlayForward);

                    // Moving the slider sets the mechanism's frame straight away, with no waiting.
                    frameBar.Value = 40;
                    Assert.Equal(40, mech.CurrentFrame);
                }
            });
        }

        [Fact]
        public void InputMotionProfileGivesTheInputValuesOfItsFormula()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    // The predicate accepts any combo box, so the first one on the tool strip is
                    // taken as the profile selector.
                    ToolStripComboBox profile = ProgramWindow.ToolItem<ToolStripComboBox>(window, c => true);
                    MAAssembly mech = MAGlobalClass.ActiveMechanism;
                    // A quarter of the time span into a 0 to 360 degree input.
                    Func<double> quarter = () => mech.InputJoint.JointValueList[mech.NoOfSteps / 4];
                    try
                    {
                        // The cycloidal start is t − sin(2πt)/2π. At t = 0.25 that is 0.25 − 0.159
                        // = 0.0908, about 32.70 degrees. The quintic line below gives 0.1035,
                        // about 37.27 degrees.
                        Assert.Equal(360 * (0.25 - 1 / (2 * Math.PI)), quarter(), 9);
                        profile.SelectedItem = JointTrajectory.Linear;
                        Assert.Equal(90.0, quarter(), 9);
                        profile.SelectedItem = JointTrajectory.Quintic;
                        Assert.Equal(360 * (6 * Math.Pow(0.25, 5) - 15 * Math.Pow(0.25, 4) + 10 * Math.Pow(0.25, 3)), quarter(), 9);
                    }
                    finally
                    {
                        // Cycloidal is the profile the first assertion expects, so it is put back
                        // even when an assertion fails.
                        profile.SelectedItem = JointTrajectory.Cycloidal;
                    }
                }
            });
        }

        [Fact]
        public void TraceDrawsTheHoekensCouplerCurve()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    ProgramWindow.ClickMenu(window, "Mechanisms", "Four-Bar", "Hoekens Linkage");
                    ToolStripButton trace = ProgramWindow.ToolItem<ToolStripButton>(window, b => b.Text == "Trace");
                    TrackBar frameBar = ProgramWindow.FrameBar(window);
                    try
                    {
                        trace.PerformClick();
                        Assert.True(MAGlobalClass.IsTracing);
                        // With tracing on, jumping to frame 100 leaves the drawn coupler path in
                        // the view captured here.
                        frameBar.Value = 100;
                        System.Drawing.Bitmap traced = ProgramWindow.View(window);
                        trace.PerformClick();
                        // Turning Trace off must redraw the view without the curve, so the two
                        // views differ by more than 200 as Difference counts it.
                        Assert.True(ProgramWindow.Difference(traced, ProgramWindow.View(window)) > 200);
                    }
                    finally
                    {
                        // Reset directly in the global, so a failing assertion cannot leave
                        // tracing on.
                        MAGlobalClass.IsTracing = false;
                    }
                }
            });
        }
    }
}
