/*
 * Checks the graph form: checking joint nodes in the tree view adds labelled curves to the
 * ZedGraph control, their points match the mechanism's frames, the value axis refits, and the
 * point tooltip and CSV export carry the same numbers. Private members of GraphForm are reached
 * through reflection, and each test opens the window with its default mechanism.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MAModel;
using MAUserInterface;
using Xunit;
using ZedGraph;

namespace MATests
{
    [Collection("GL")]
    public class PlotTests
    {
        private readonly GLFixture gl;

        public PlotTests(GLFixture _gl)
        {
            gl = _gl;
        }

        /// <summary>
        /// Labels come back in curve order, so the equality checks also check order.
        /// </summary>
        private static string[] Curves(ZedGraphControl _graph)
        {
            // The black time indicator is the one curve without a label.
            return _graph.GraphPane.CurveList.Select(c => c.Label.Text).Where(t => t != "").ToArray();
        }

        [Fact]
        public void CheckedJointsArePlottedAgainstTimeAndFollowTheMechanism()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    MAAssembly mech = MAGlobalClass.ActiveMechanism;
                    // The second child of the first root holds one node per joint in JointsList
                    // order, so node 1 is "Joint 2".
                    TreeNodeCollection joints = ProgramWindow.Find<TreeView>(window, "treeView").Nodes[0].Nodes[1].Nodes;
                    ZedGraphControl graph = ProgramWindow.Find<ZedGraphControl>(window, "zgControl");

                    // Setting Checked plots the curve at once, with no message pumping.
                    joints[0].Checked = true;
                    joints[1].Checked = true;
                    Assert.Equal(new[] { "Joint 1", "Joint 2" }, Curves(graph));
                    joints[0].Checked = false;
                    Assert.Equal(new[] { "Joint 2" }, Curves(graph));

                    // After a parameter change the curve must be rebuilt from the recomputed joint
                    // values.
                    ProgramWindow.Find<NumericUpDown>(window, "num3").Value = 0.15m;
                    CurveItem curve = graph.GraphPane.CurveList["Joint 2"];
                    Assert.Equal(mech.NoOfSteps + 1, curve.NPts);
                    // Frame i is plotted at i × TimeSpan / NoOfSteps, so frame 50 landing at half
                    // the span means 100 steps.
                    Assert.Equal(mech.TimeSpan / 2, curve[50].X, 9);
                    Assert.Equal(mech.JointsList[1].JointValueList[50], curve[50].Y);

                    // The private tooltip handler is called directly for point 50 of the curve.
                    string tip = (string)typeof(GraphForm).GetMethod("zgControl_PointValueEvent", BindingFlags.NonPublic | BindingFlags.Instance)
                                                          .Invoke(window.GraphForm, new object[] { graph, graph.GraphPane, curve, 50 });
                    // Time 10 s at frame 50 means a 20 s span; the value text after the prefix is
                    // left unchecked.
                    Assert.StartsWith("Joint 2\nTime: 10 s\nValue: ", tip);

                    ProgramWindow.ClickMenu(window, "Mechanisms", "Pantograph");
                    // Switching mechanism must clear the old curves.
                    Assert.Empty(Curves(graph));
                }
            });
        }

        [Fact]
        public void TheValueAxisFitsTheCurvesAgainAfterTheyShrink()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    ZedGraphControl graph = ProgramWindow.Find<ZedGraphControl>(window, "zgControl");
                    ProgramWindow.Find<TreeView>(window, "treeView").Nodes[0].Nodes[1].Nodes[0].Checked = true;
                    double max = graph.GraphPane.YAxis.Scale.Max;

                    NumericUpDown rotations = ProgramWindow.Find<NumericUpDown>(window, "rotationNumber");
                    rotations.Value = 3;
                    // More rotations give larger joint values, so the axis must grow.
                    Assert.True(graph.GraphPane.YAxis.Scale.Max > max);
                    rotations.Value = 1;
                    // Going back down must refit to the exact earlier maximum, not keep the
                    // largest range seen.
                    Assert.Equal(max, graph.GraphPane.YAxis.Scale.Max);
                }
            });
        }

        [Fact]
        public void ExportDataAsCsvWritesEachFramesTimeAndPlottedValues()
        {
            gl.Run(() =>
            {
                using (MechAnalyzer window = ProgramWindow.Open())
                {
                    MAAssembly mech = MAGlobalClass.ActiveMechanism;
                    TreeNodeCollection joints = ProgramWindow.Find<TreeView>(window, "treeView").Nodes[0].Nodes[1].Nodes;
                    joints[0].Checked = true;
                    joints[2].Checked = true;

                    string file = Path.GetTempFileName();
                    using (StreamWriter writer = new StreamWriter(file))
                    {
                        // The private writer field must be set before the write method is called,
                        // since that method writes through it.
                        typeof(GraphForm).GetField("m_CSVWriter", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(window.GraphForm, writer);
                        typeof(GraphForm).GetMethod("WriteCSVtoStream", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window.GraphForm, null);
                    }
                    // The using block has disposed the writer by now, so its buffer is flushed
                    // before the file is read.
                    string[] lines = File.ReadAllLines(file);
                    File.Delete(file);

                    Assert.Equal("Time,Joint 1,Joint 3", lines[0]);
                    // One header line plus NoOfSteps + 1 frame rows.
                    Assert.Equal(mech.NoOfSteps + 2, lines.Length);
                    // Row 71 is frame 70 because row 0 is the header; invariant culture matches
                    // the dot decimal separator.
                    double[] row = lines[71].Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                    // Exact equality means every value must be written in a form that parses back
                    // to the same double.
                    Assert.Equal(new[] { 70 * mech.TimeSpan / mech.NoOfSteps, mech.JointsList[0].JointValueList[70], mech.JointsList[2].JointValueList[70] }, row);
                }
            });
        }
    }
}
