using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using MAModel;
using ZedGraph;

namespace MAUserInterface.MADisplay
{
    /// <summary>
    /// A tree of the active mechanism's parts and joints, and a property grid on the selected
    /// item. Checking a joint plots its values against time in GraphForm.
    /// </summary>
    public class BrowserForm : Form
    {
        private static readonly Color[] plotColors = { Color.Red, Color.Blue, Color.Green, Color.DarkOrange, Color.Purple, Color.Brown };
        private static readonly SymbolType[] plotSymbols = { SymbolType.Circle, SymbolType.Square, SymbolType.Triangle, SymbolType.Diamond, SymbolType.XCross, SymbolType.Star };
        private static readonly DashStyle[] plotLineStyles = { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot };

        private MechAnalyzer mainForm;
        private TreeView treeView;
        private PropertyGrid propertyGrid;

        /// <summary>
        /// The plotted joints of the active mechanism, each with the curve drawn for it.
        /// </summary>
        private Dictionary<MAJoint, MAGraphPlot> plots = new Dictionary<MAJoint, MAGraphPlot>();
        private int plotCount;

        public BrowserForm(MechAnalyzer _mainForm)
        {
            mainForm = _mainForm;

            SplitContainer split = new SplitContainer();
            split.Dock = DockStyle.Fill;
            split.Orientation = Orientation.Horizontal;

            treeView = new TreeView();
            treeView.Name = "treeView";
            treeView.Dock = DockStyle.Fill;
            treeView.CheckBoxes = true;
            treeView.AfterSelect += treeView_AfterSelect;
            treeView.AfterCheck += treeView_AfterCheck;

            propertyGrid = new PropertyGrid();
            propertyGrid.Name = "propertyGrid";
            propertyGrid.Dock = DockStyle.Fill;
            propertyGrid.PropertyValueChanged += propertyGrid_PropertyValueChanged;

            split.Panel1.Controls.Add(treeView);
            split.Panel2.Controls.Add(propertyGrid);
            Controls.Add(split);
            Text = "Browser";
        }

        /// <summary>
        /// Drops the plots and the tree of the previous simulation and refills the tree from the
        /// active mechanism.
        /// </summary>
        public void ClearControlsForNewSimulation()
        {
            plots.Clear();
            plotCount = 0;
            mainForm.GraphForm.ClearAllGraphs();

            MAAssembly mechanism = MAGlobalClass.ActiveMechanism;
            TreeNode root = new TreeNode(mechanism.Name);
            root.Tag = mechanism;
            TreeNode parts = root.Nodes.Add("Parts");
            foreach (MAPart part in mechanism.PartsList)
            {
                parts.Nodes.Add(new TreeNode(part.Name) { Tag = part });
            }
            TreeNode joints = root.Nodes.Add("Joints");
            foreach (MAJoint joint in mechanism.JointsList)
            {
                joints.Nodes.Add(new TreeNode(joint.Name) { Tag = joint });
            }

            treeView.Nodes.Clear();
            treeView.Nodes.Add(root);
            root.ExpandAll();
            propertyGrid.SelectedObject = mechanism;
        }

        /// <summary>
        /// After the mechanism changed, the grid and every plotted curve show its new values.
        /// </summary>
        public void UpdatePlots()
        {
            propertyGrid.Refresh();
            foreach (KeyValuePair<MAJoint, MAGraphPlot> plot in plots)
            {
                FillPoints(plot.Value, plot.Key);
                mainForm.GraphForm.UpdateGraph(plot.Value);
            }
        }

        /// <summary>
        /// One point per frame: the frame's time and the joint's value.
        /// </summary>
        private void FillPoints(MAGraphPlot _plot, MAJoint _joint)
        {
            MAAssembly mechanism = MAGlobalClass.ActiveMechanism;
            double timeStep = mechanism.TimeSpan / mechanism.NoOfSteps;
            _plot.PointPairList.Clear();
            for (int i = 0; i < _joint.JointValueList.Count; i++)
            {
                _plot.PointPairList.Add(i * timeStep, _joint.JointValueList[i]);
            }
        }

        private void treeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                propertyGrid.SelectedObject = e.Node.Tag;
            }
        }

        /// <summary>
        /// Only joints can be plotted: a check on any other node is taken back.
        /// </summary>
        private void treeView_AfterCheck(object sender, TreeViewEventArgs e)
        {
            MAJoint joint = e.Node.Tag as MAJoint;
            MAGraphPlot plot;
            if (joint == null)
            {
                if (e.Node.Checked)
                {
                    e.Node.Checked = false;
                }
            }
            else if (e.Node.Checked && !plots.ContainsKey(joint))
            {
                plot = new MAGraphPlot();
                plot.GraphType = GraphType.JointGraph;
                plot.GraphPlotProperty = new GraphPlotProperty();
                plot.GraphPlotProperty.Name = joint.Name;
                plot.GraphPlotProperty.Color = plotColors[plotCount % plotColors.Length];
                plot.GraphPlotProperty.Symbol = plotSymbols[plotCount % plotSymbols.Length];
                plot.GraphPlotProperty.LineStyle = plotLineStyles[plotCount % plotLineStyles.Length];
                plot.PointPairList = new PointPairList();
                plotCount++;
                FillPoints(plot, joint);
                plots.Add(joint, plot);
                mainForm.GraphForm.AddGraph(plot);
            }
            else if (!e.Node.Checked && plots.TryGetValue(joint, out plot))
            {
                plots.Remove(joint);
                mainForm.GraphForm.RemoveGraph(plot);
            }
        }

        /// <summary>
        /// An edit to the mechanism, a part or a joint recomputes the mechanism and redraws.
        /// </summary>
        private void propertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            MAGlobalClass.ActiveMechanism.UpdateMechanism();
            mainForm.MechanismChanged();
        }
    }
}
