/*
 * Checks that the Geneva, planetary and differential panels write their inputs into the active
 * mechanism and that the mechanism recomputes from them. Each test opens the main window, picks a
 * mechanism from the Mechanisms menu, casts MAGlobalClass.ActiveMechanism to that type, sets
 * controls found by name and reads back mechanism fields, joint value lists and shown text. Two
 * tests then show a fresh panel for the same mechanism to prove it reads the existing values
 * instead of resetting them.
 */
using System.Linq;
using System.Windows.Forms;
using MAModel;
using MAUserInterface;
using Xunit;

namespace MATests
{
    /// <summary>
    /// xUnit runs classes in one collection one after another and passes each the same GLFixture
    /// through its constructor.
    /// </summary>
    [Collection("GL")]
    public class PanelTests
    {
        private readonly GLFixture gl;

        public PanelTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void GenevaPanelSetsRadiusSegmentsAndRotations()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    ProgramWindow.ClickMenu(window, "Mechanisms", "Geneva Mechanism");
                    // The cast holds only because the menu click has just made a Geneva mechanism
                    // the active one.
                    GenevaMechanism mech = (GenevaMechanism)MAGlobalClass.ActiveMechanism;
                    // The view is captured before any edit so the final pixel comparison can show
                    // that the edits redrew it.
                    System.Drawing.Bitmap before = ProgramWindow.View(window);

                    ProgramWindow.Find<NumericUpDown>(window, "numL1").Value = 0.08m;
                    ProgramWindow.Find<NumericUpDown>(window, "numL2").Value = 6;
                    ProgramWindow.Find<NumericUpDown>(window, "numberRotations").Value = 2;
                    // Setting a NumericUpDown's Value raises ValueChanged at once, so the
                    // mechanism is updated with no message pumping.
                    Assert.Equal(0.08, mech.Radius);
                    Assert.Equal(6, mech.Segments);
                    // Two driver turns index the six-slot wheel by two slot pitches.
                    Assert.Equal(720.0, mech.InputJoint.JointValueList.Last(), 9);
                    // Worked: one slot pitch is 360 / 6 = 60 degrees, so the wheel joint moves 120
                    // degrees from first to last frame; Abs accepts either turning sense.
                    Assert.Equal(120.0, System.Math.Abs(mech.JointsList[1].JointValueList.Last() - mech.JointsList[1].JointValueList.First()), 6);
                    // The maximum box stays at one turn even though the input runs to 720.
                    Assert.Equal("360", ProgramWindow.Find<TextBox>(window, "txtInputJointMax").Text);
                    // More than 500 changed pixels counts as a visible redraw.
                    Assert.True(ProgramWindow.Difference(before, ProgramWindow.View(window)) > 500);

                    // A new panel for this mechanism shows its values and keeps them.
                    window.MechanismForm.ShowPanel(new GenevaMechanismControl(window));
                    // Segments and Rotations widen to double in this array.
                    Assert.Equal(new[] { 0.08, 6, 2 }, new[] { mech.Radius, mech.Segments, mech.Rotations });
                }
            });
        }

        [Fact]
        public void PlanetaryPanelSetsDriveTeethAndRotationsAndShowsTheRatio()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    ProgramWindow.ClickMenu(window, "Mechanisms", "Planetary Gear Set");
                    PlanetaryGearSet mech = (PlanetaryGearSet)MAGlobalClass.ActiveMechanism;

                    ProgramWindow.Find<RadioButton>(window, "reverseButton").Checked = true;
                    // Worked: with 30 sun and 60 ring teeth, reverse gives -30 / 60 = -0.5.
                    Assert.Equal(DriveType.REVERSE, mech.drive_type);
                    Assert.Equal("-0.5", ProgramWindow.Find<TextBox>(window, "textBox3").Text);
                    // The message label separates its lines with \n.
                    Assert.Contains("DRIVE TYPE: Reverse\nINPUT: Sun gear\nOUTPUT: Ring gear", ProgramWindow.Message(window).Text);

                    // The ring follows as sun + 2 planets.
                    ProgramWindow.Find<NumericUpDown>(window, "numL1").Value = 36;
                    // Worked: 36 + 2 × 15 planet teeth = 66.
                    Assert.Equal(66, mech.teeth_ring);
                    // Worked: -36 / 66 ≈ -0.545, compared to 12 decimal places.
                    Assert.Equal(-36.0 / 66, mech.result, 12);

                    ProgramWindow.Find<NumericUpDown>(window, "rotationNumber").Value = 2;
                    Assert.Equal(720.0, mech.InputJoint.JointValueList.Last(), 9);

                    // A new panel for this mechanism shows its teeth, rotations and drive, and keeps them.
                    window.MechanismForm.ShowPanel(new PlanetaryGearSetControls(window));
                    // Pumps messages so work queued while the new panel loads runs before the
                    // checks.
                    Application.DoEvents();
                    Assert.Equal(new[] { 36.0, 15, 66, 2 }, new[] { mech.teeth_sun, mech.teeth_planet, mech.teeth_ring, mech.Rotations });
                    Assert.Equal(DriveType.REVERSE, mech.drive_type);
                    Assert.True(ProgramWindow.Find<RadioButton>(window, "reverseButton").Checked);
                    Assert.Contains("DRIVE TYPE: Reverse", ProgramWindow.Message(window).Text);
                    // NumericUpDown.Value is decimal, hence 2m.
                    Assert.Equal(2m, ProgramWindow.Find<NumericUpDown>(window, "rotationNumber").Value);
                }
            });
        }

        [Fact]
        public void DifferentialPanelConfirmsTheTurnDirectionAndRotations()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    ProgramWindow.ClickMenu(window, "Mechanisms", "Differential Gear Set");
                    DifferentialGearSet mech = (DifferentialGearSet)MAGlobalClass.ActiveMechanism;

                    ProgramWindow.Find<TrackBar>(window, "directionTrackBar").Value = 125;
                    ProgramWindow.Find<Button>(window, "directionButton").PerformClick();
                    // L is checked only after the button click; the 0.25 comes from track bar
                    // position 125.
                    Assert.Equal(0.25, mech.L);
                    double left = mech.JointsList[2].JointValueList.Last(), right = mech.JointsList[3].JointValueList.Last();
                    // At the last frame the right output joint has turned three times as far as
                    // the left.
                    Assert.Equal(3 * left, right, 9);

                    ProgramWindow.Find<NumericUpDown>(window, "rotationNumber").Value = 2;
                    Assert.Equal(720.0, mech.InputJoint.JointValueList.Last(), 9);
                    // Changing rotations recomputes the motion but must leave L as set.
                    Assert.Equal(0.25, mech.L);
                }
            });
        }
    }
}
