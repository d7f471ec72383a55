/*
 * Opens the main window through ProgramWindow on the shared GL thread and checks that menus, panel
 * controls and the property grid reach the active mechanism, the status message and the drawing.
 * Each test reads MAGlobalClass.ActiveMechanism after the window opens or after a menu click.
 * Panel edits are made by setting control values, and protected event handlers are invoked through
 * reflection. Drawings are compared as bitmaps from ProgramWindow.View, with
 * ProgramWindow.Difference measuring how far two views differ.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MAModel;
using MAUserInterface;
using Xunit;

namespace MATests
{
    [Collection("GL")]
    public class MechAnalyzerTests
    {
        private readonly GLFixture gl;

        public MechAnalyzerTests(GLFixture _gl)
        {
            gl = _gl;
        }

        [Fact]
        public void ProgramOpensOnTheFourBarWithItsPanelAndDrawsIt()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    Assert.IsType<FourBarMechanism>(MAGlobalClass.ActiveMechanism);
                    Assert.IsType<FourBarMechanismControl>(ProgramWindow.Find<FourBarMechanismControl>(window.MechanismForm, "FourBarMechanismControl"));
                    // The start-up four-bar is reported as Grashof, on two lines.
                    Assert.Equal("FOURBAR MECHANISM\nGRASHOF", ProgramWindow.Message(window).Text);
                    Rectangle drawn = ProgramWindow.Drawn(ProgramWindow.View(window));
                    // Bounding the drawn width between 150 and 300 checks the scale of the
                    // linkage, not just that something was drawn.
                    Assert.InRange(drawn.Width, 150, 300);
                }
            });
        }

        [Fact]
        public void EveryMechanismsMenuEntryMakesItsMechanismAndMovesIt()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    // The first menu is taken to be Mechanisms, and Leaves flattens it to the
                    // entries that make a mechanism.
                    ToolStripMenuItem[] entries = Leaves((ToolStripMenuItem)window.MainMenuStrip.Items[0]).ToArray();
                    Assert.Equal(24, entries.Length);
                    foreach (ToolStripMenuItem entry in entries)
                    {
                        MAAssembly before = MAGlobalClass.ActiveMechanism;
                        entry.PerformClick();
                        MAAssembly mech = MAGlobalClass.ActiveMechanism;
                        // Each click must make a new object, even when an entry names the kind
                        // already shown.
                        Assert.NotSame(before, mech);
                        Assert.Equal(0, mech.CurrentFrame);
                        // Made after the GL context, so its parts have display lists, and run over
                        // the input range its first run found.
                        Assert.All(mech.PartsList, p => Assert.NotEqual(0, p.CallListID));
                        // Equal first and last input values would mean the run covered no range.
                        Assert.NotEqual(mech.InputJoint.JointValueList.First(), mech.InputJoint.JointValueList.Last());
                    }
                }
            });
        }

        /// <summary>
        /// Walks the menu depth first and yields every item that has no drop-down items. OfType
        /// skips separators and other non-menu items, and the recursion into a leaf yields nothing.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<ToolStripMenuItem> Leaves(ToolStripMenuItem _menu)
        {
            foreach (ToolStripMenuItem item in _menu.DropDownItems.OfType<ToolStripMenuItem>())
            {
                if (item.DropDownItems.Count == 0)
                {
                    yield return item;
                }
                foreach (ToolStripMenuItem leaf in Leaves(item))
                {
                    yield return leaf;
                }
            }
        }

        [Fact]
        public void FourBarPanelLengthsReachTheModelAndTheMessage()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    FourBarMechanism mech = (FourBarMechanism)MAGlobalClass.ActiveMechanism;
                    Label message = ProgramWindow.Message(window);

                    // A ground link of 0.9 is too long for the other links. The model still takes
                    // the value, and the message turns red.
                    ProgramWindow.Find<NumericUpDown>(window, "num1").Value = 0.9m;
                    Assert.Equal(0.9, mech.Length1);
                    Assert.Contains("is too long", message.Text);
                    Assert.Equal(Color.Red, message.ForeColor);

                    // Crank tip to ground pivot reaches both L3 + L4 and L3 - L4: a limited rocker.
                    ProgramWindow.Find<NumericUpDown>(window, "num1").Value = 0.2m;
                    ProgramWindow.Find<NumericUpDown>(window, "num2").Value = 0.15m;
                    ProgramWindow.Find<NumericUpDown>(window, "num3").Value = 0.2m;
                    ProgramWindow.Find<NumericUpDown>(window, "num4").Value = 0.05m;
                    Assert.Equal("FOURBAR\nNON GRASHOF", message.Text);
                    // Take θ as the crank angle from the ground link. Then d² = 0.04 + 0.0225 −
                    // 0.06·cos θ reaches 0.25² = (L3 + L4)² at θ = 90°, and the stored maximum is
                    // one degree inside that limit.
                    Assert.Equal(90.0 - 1, mech.InputJoint.JointValueMax);
                }
            });
        }

        [Fact]
        public void AnEditIsRunOverTheInputRangeOfItsOwnValues()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    MAAssembly mech = MAGlobalClass.ActiveMechanism;
                    ProgramWindow.Find<NumericUpDown>(window, "num4").Value = 0.3m;
                    // With L4 = 0.3 the input cannot start at 0, so a new range is found before
                    // the run. The list must begin at that minimum, and the second joint must hold
                    // no NaN.
                    Assert.NotEqual(0.0, mech.InputJoint.JointValueMin);
                    Assert.Equal(mech.InputJoint.JointValueMin, mech.InputJoint.JointValueList.First(), 9);
                    Assert.DoesNotContain(mech.JointsList[1].JointValueList, double.IsNaN);
                }
            });
        }

        [Fact]
        public void SpecialLinkageKeepsItsOwnLengthsAndRotationsWhenThePanelShowsThem()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    ProgramWindow.ClickMenu(window, "Mechanisms", "Four-Bar", "Watt's Linkage");
                    FourBarMechanism mech = (FourBarMechanism)MAGlobalClass.ActiveMechanism;
                    // The Watt's Linkage lengths reach the model, not the values the panel held
                    // before.
                    Assert.Equal(new[] { 0.4, 0.2, 0.1, 0.2, 0.05, 0.05 }, new[] { mech.Length1, mech.Length2, mech.Length3, mech.Length4, mech.Length5, mech.Length6 });
                    Assert.Equal(1, mech.Rotations);
                    // The panel shows the linkage's own length rather than writing its old field
                    // values back.
                    Assert.Equal(0.2m, ProgramWindow.Find<NumericUpDown>(window, "num2").Value);
                }
            });
        }

        [Fact]
        public void FourBarPanelOptionsChangeTheDrawing()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    FourBarMechanism mech = (FourBarMechanism)MAGlobalClass.ActiveMechanism;
                    Bitmap before = ProgramWindow.View(window);

                    ProgramWindow.Find<CheckBox>(window, "chkRevCouplerDir").Checked = true;
                    Assert.Equal(-1, mech.CouplerDirection);
                    // Reversing the coupler side moves the drawn coupler, so the view must change
                    // noticeably.
                    Assert.True(ProgramWindow.Difference(before, ProgramWindow.View(window)) > 500);

                    // The second check box flips the configuration to −1.
                    ProgramWindow.Find<CheckBox>(window, "checkBox1").Checked = true;
                    Assert.Equal(-1, mech.Config);

                    ProgramWindow.Find<NumericUpDown>(window, "rotationNumber").Value = 2;
                    // Two rotations end the input at 720 degrees.
                    Assert.Equal(720.0, mech.InputJoint.JointValueList.Last(), 9);

                    // Second inversion: the field L2 becomes the ground link.
                    ComboBox inversion = ProgramWindow.Find<ComboBox>(window, "comboBox1");
                    inversion.SelectedItem = Inversion.Second;
                    // Setting the selection alone is not enough here; the inversion is checked
                    // after the protected OnDropDownClosed handler is invoked, as when a user
                    // closes the list.
                    typeof(ComboBox).GetMethod("OnDropDownClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(inversion, new object[] { EventArgs.Empty });
                    Assert.Equal(Inversion.Second, mech.Inversion);
                    Assert.Equal(0.06, mech.Length1);
                    Assert.Equal(0.2, mech.Length4);

                    // Fourth: the fields move round three places, and an edit keeps them so.
                    inversion.SelectedItem = Inversion.Fourth;
                    typeof(ComboBox).GetMethod("OnDropDownClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(inversion, new object[] { EventArgs.Empty });
                    Assert.Equal(new[] { 0.16, 0.2, 0.06, 0.14 }, new[] { mech.Length1, mech.Length2, mech.Length3, mech.Length4 });
                    ProgramWindow.Find<NumericUpDown>(window, "num3").Value = 0.15m;
                    // Under the fourth inversion the field num3 feeds Length4. So 0.15 changes
                    // only Length4, and the lengths stay shifted.
                    Assert.Equal(new[] { 0.16, 0.2, 0.06, 0.15 }, new[] { mech.Length1, mech.Length2, mech.Length3, mech.Length4 });
                }
            });
        }

        [Fact]
        public void PropertyGridEditRecomputesAMechanismWithoutAPanel()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    ProgramWindow.ClickMenu(window, "Mechanisms", "Slider-Crank", "Slider-Crank Mechanism");
                    SliderMechanism mech = (SliderMechanism)MAGlobalClass.ActiveMechanism;
                    Assert.Equal(mech.Name, ProgramWindow.Message(window).Text);
                    Bitmap before = ProgramWindow.View(window);

                    PropertyGrid grid = ProgramWindow.Find<PropertyGrid>(window, "propertyGrid");
                    // The slider-crank is edited through the grid, which holds the mechanism
                    // object itself.
                    Assert.Same(mech, grid.SelectedObject);
                    mech.Length3 = 0.3;
                    // The property is set directly, then the grid's change event is raised as a
                    // user edit would raise it. The window must then recompute and redraw.
                    typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", BindingFlags.NonPublic | BindingFlags.Instance)
                                        .Invoke(grid, new object[] { new PropertyValueChangedEventArgs(grid.SelectedGridItem, 0.14) });

                    Assert.True(ProgramWindow.Difference(before, ProgramWindow.View(window)) > 500);
                }
            });
        }

        [Fact]
        public void EnlargeButtonOpensTheMechanismsPicture()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    string shown = null;
                    // A Windows Forms timer ticks on this thread's message loop while the click is
                    // still running. That lets it read the picture window's title and close the
                    // window before PerformClick returns.
                    Timer closer = new Timer { Interval = 50 };
                    closer.Tick += (s, e) =>
                    {
                        ImageWindow popup = Application.OpenForms.OfType<ImageWindow>().FirstOrDefault();
                        if (popup != null)
                        {
                            shown = popup.Text;
                            popup.Close();
                        }
                    };
                    closer.Start();
                    ProgramWindow.Find<Button>(window, "EnlargeImage").PerformClick();
                    closer.Stop();
                    // The picture window's title names the mechanism shown.
                    Assert.Equal("Fourbar Mechanism", shown);
                }
            });
        }
    }
}
