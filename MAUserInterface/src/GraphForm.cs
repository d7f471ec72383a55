using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using ZedGraph;
using WeifenLuo.WinFormsUI.Docking;
using MAModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Globalization;

/*This is for the graph form which allows user to create any plot desired*/
namespace MAUserInterface
{
    public partial class GraphForm : DockContent
    {

        #region Declarations

        /// <summary>
        /// Dockable chart with one curve per added plot, plus one black vertical line that marks
        /// the current frame.
        /// </summary>
        List<PointPairList> listOfPointPairList;
        List<CurveItem> plotCurveList;
        /// <summary>
        /// Maps each plot to the curve drawn for it, so removal and redraw can find that curve. A
        /// plot can appear only once, because Add throws on a duplicate key.
        /// </summary>
        Dictionary<MAGraphPlot, CurveItem> plotCurveDictionary;
        GraphPane graphPane;
        
        StreamWriter m_CSVWriter;

        /// <summary>
        /// Pointer to the parent form
        /// </summary>
        private MechAnalyzer mainForm;

        #endregion Declarations

        #region Properties
        public MechAnalyzer MainForm
        {
            get { return mainForm; }
        }

        #endregion Properties

        #region Constructor/Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        public GraphForm(MechAnalyzer _mainForm)
        {
            InitializeComponent();
            mainForm = _mainForm;

            listOfPointPairList = new List<PointPairList>();
            plotCurveList = new List<CurveItem>();
            plotCurveDictionary = new Dictionary<MAGraphPlot, CurveItem>();

            InitializeGraph();
            zgControl.IsShowPointValues = true;
            zgControl.PointValueEvent += zgControl_PointValueEvent;
            zgControl.ContextMenuBuilder += zgControl_ContextMenuBuilder;
            zgControl.GraphPane.Border.IsVisible = false;
        }

        #endregion Constructor/Destructor

        private void zgControl_ContextMenuBuilder(ZedGraphControl sender,
                                        ContextMenuStrip menuStrip, 
                                        Point mousePt, 
                                        ZedGraphControl.ContextMenuObjectState objState )
        {
            ToolStripItem item;

            item = new ToolStripMenuItem();
            item.Name = "Export Data as CSV";
            item.Tag = "export_data_csv";
            item.Text = "Export Data as CSV";
            item.Click += new EventHandler(ShowSaveAsForExportCSV);
            // Index 2 places the export item third in the menu ZedGraph builds. This handler runs
            // each time ZedGraph builds that menu.
            menuStrip.Items.Insert(2, item);
        }

        private void ShowSaveAsForExportCSV(object sender, System.EventArgs e)
        {
            // With no plots on the chart, this menu item does nothing.
            if (plotCurveDictionary.Count > 0)
            {
                // An exception while saving is shown in place of the success message, which
                // appears only if writing finished without one. The file is closed either way.
                try
                {
                    
                    saveFileDialog1.Filter = "CSV files (*.csv)|*.csv";

                    if (saveFileDialog1.ShowDialog() != DialogResult.OK)
                        return;
                    using (m_CSVWriter = new StreamWriter(saveFileDialog1.FileName))
                    {
                        WriteCSVtoStream();
                    }
                    MessageBox.Show("CSV File Saved", " MechAnalyzer FKin ", MessageBoxButtons.OK);

                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, " MechAnalyzer FKin ", MessageBoxButtons.OK);
                }

            }
        }

        /// <summary>
        /// Quotes a field only when it holds a quote, comma, CR or LF, and doubles any inner
        /// quotes: a"b,c becomes "a""b,c". Other text passes through unchanged. A null argument
        /// throws.
        /// </summary>
        private string CheckCSVString(string _string)
        {
            string output = _string;
            if (_string.IndexOfAny("\",\n\r".ToCharArray()) > -1)
            {
                output = '"' + _string.Replace("\"", "\"\"") + '"';
            }
            return output;
        }

        /// <summary>
        /// Writes the plotted curves to m_CSVWriter: a header line, then one line per frame with
        /// the time and each curve's value there.
        /// </summary>
        private void WriteCSVtoStream()
        {
            List<MAGraphPlot> plots = plotCurveDictionary.Keys.ToList();
            m_CSVWriter.WriteLine("Time," + string.Join(",", plots.Select(p => CheckCSVString(p.GraphPlotProperty.Name))));

            double timeStep = MAGlobalClass.ActiveMechanism.TimeSpan / MAGlobalClass.ActiveMechanism.NoOfSteps;
            int rows = plots.Max(p => p.PointPairList.Count);
            for (int i = 0; i < rows; i++)
            {
                // A curve with fewer points leaves its later fields empty.
                IEnumerable<string> values = plots.Select(p => i < p.PointPairList.Count ? p.PointPairList[i].Y.ToString("R", CultureInfo.InvariantCulture) : "");
                m_CSVWriter.WriteLine((i * timeStep).ToString("R", CultureInfo.InvariantCulture) + "," + string.Join(",", values));
            }
        }

        /// <summary>
        /// Tooltip for the point under the mouse: the curve's name, its time and its value.
        /// </summary>
        private string zgControl_PointValueEvent(ZedGraphControl sender, GraphPane pane, CurveItem curve, int iPt)
        {
            PointPair point = curve[iPt];
            return curve.Label.Text + "\nTime: " + point.X.ToString("0.###") + " s\nValue: " + point.Y.ToString("0.####");
        }

        #region Methods

        /// <summary>
        /// Initializes the zg control
        /// </summary>
        private void InitializeGraph()
        {
            graphPane = zgControl.GraphPane;
            graphPane.CurveList.Clear();

            graphPane.Title.Text = "MechAnalyzer";

            graphPane.XAxis.Title.Text = "Time (s)";
            graphPane.YAxis.Title.Text = "Value";

            graphPane.Fill = new Fill(Color.White, Color.FromArgb(220, 220, 255), 45F);

            graphPane.XAxis.MajorGrid.IsVisible = true;
            graphPane.YAxis.MajorGrid.IsVisible = true;
        }

        /// <summary>
        /// Add the ist data srtucture containing the all data in simulation with the pointPariList graph paramater
        /// </summary>
        /// <param name="_graphPlotClass"></param>
        internal void AddGraph(MAGraphPlot _graphPlotClass)
        {
            // The indicator is removed before AxisChange so its two points take no part in
            // autoscaling. It is redrawn afterwards to span the new Y range.
            RemoveTimeIndicator();

            if(_graphPlotClass.GraphType == GraphType.GearGraph)
            {
                graphPane.XAxis.Title.Text = "XAxis";
                graphPane.YAxis.Title.Text = "YAxis";
            }

            LineItem plotCurve = graphPane.AddCurve(_graphPlotClass.GraphPlotProperty.Name,
                                                    _graphPlotClass.PointPairList,
                                                    _graphPlotClass.GraphPlotProperty.Color,
                                                    _graphPlotClass.GraphPlotProperty.Symbol);


            //Draw a thick line for the plot itemCurve's line.
            plotCurve.Line.Style = _graphPlotClass.GraphPlotProperty.LineStyle;
            plotCurve.Line.Width = 2;

            plotCurveDictionary.Add(_graphPlotClass, plotCurve);

            zgControl.AxisChange();

            // Set after AxisChange so the autoscaled maximum does not replace it, which makes the
            // X axis end at the mechanism's time span.
            graphPane.XAxis.Scale.Max = MAGlobalClass.ActiveMechanism.TimeSpan;

            DrawTimeIndicator();
            Refresh();
        }

        /// <summary>
        /// Removes the specified list from the graph.
        /// </summary>
        /// <param name="_graphPlotClass"></param>
        internal void RemoveGraph(MAGraphPlot _graphPlotClass)
        {
            RemoveTimeIndicator();

            // An unknown plot throws KeyNotFoundException here, before anything is removed.
            CurveItem plot = plotCurveDictionary[_graphPlotClass];

            graphPane.CurveList.Remove(plot);
            plotCurveDictionary.Remove(_graphPlotClass);

            zgControl.AxisChange();
            
            graphPane.XAxis.Scale.Max = MAGlobalClass.ActiveMechanism.TimeSpan;

            DrawTimeIndicator();
            Refresh();
        }
        
        /// <summary>
        /// Clears all graph data.        
        /// </summary>
        public void ClearAllGraphs()
        {
            //Clear up all previously displayed lines.

            graphPane.CurveList.Clear();

            //Empty the dictionaries.
            plotCurveDictionary.Clear();
        }

        public void RemoveTimeIndicator()
        {
            // Finds the indicator by the label DrawTimeIndicator gives it, so any other curve with
            // that label would be taken instead. Only the first match is removed.
            int indexOfTimeIndicator = graphPane.CurveList.IndexOf("");

            if (indexOfTimeIndicator != -1)
            {
                graphPane.CurveList.RemoveAt(indexOfTimeIndicator);
            }
        }

        /// <summary>
        /// Draws the time indicator on the graph
        /// </summary>
        public void DrawTimeIndicator()
        {
            RemoveTimeIndicator();

            int currentFrameValue = MAGlobalClass.ActiveMechanism.CurrentFrame;
            // Converts the frame position to seconds: frame 50 of 200 steps over a 4 s span gives
            // 1 s. The cast keeps integer division from truncating the ratio to 0. If NoOfSteps is
            // 0, the result is infinite or NaN.
            double timeOfFrame = (double)currentFrameValue / MAGlobalClass.ActiveMechanism.NoOfSteps * MAGlobalClass.ActiveMechanism.TimeSpan;

            // The line spans the Y scale as it stands now, so it must be drawn after any
            // AxisChange.
            PointPair startPoint = new PointPair(timeOfFrame, graphPane.YAxis.Scale.Min);
            PointPair endPoint = new PointPair(timeOfFrame, graphPane.YAxis.Scale.Max);
            PointPairList lineListOfPoints = new PointPairList();
            
            lineListOfPoints.Add(startPoint);
            lineListOfPoints.Add(endPoint);

            graphPane.AddCurve("", lineListOfPoints, Color.Black, SymbolType.None);

            zgControl.Refresh();
        }

        /// <summary>
        /// Redraws the graph of specified mechPoint when user changes access to make plot
        /// </summary>
        /// <param name="_graphPlotClass"></param>
        internal void UpdateGraph(MAGraphPlot _graphPlotClass)
        {
            try
            {
                // A plot that was never added throws KeyNotFoundException, and the catch returns
                // with the chart unchanged.
                CurveItem oldPlotCurve = plotCurveDictionary[_graphPlotClass];
                if (oldPlotCurve != null)
                {
                    graphPane.CurveList.Remove(oldPlotCurve);
                    plotCurveDictionary.Remove(_graphPlotClass);

                    LineItem newplotCurve = graphPane.AddCurve(_graphPlotClass.GraphPlotProperty.Name,
                                                               _graphPlotClass.PointPairList,
                                                               _graphPlotClass.GraphPlotProperty.Color,
                                                               _graphPlotClass.GraphPlotProperty.Symbol);


                    //Draw a thick line for the plot itemCurve's line.
                    newplotCurve.Line.Style = _graphPlotClass.GraphPlotProperty.LineStyle;
                    newplotCurve.Line.Width = 2;

                    plotCurveDictionary.Add(_graphPlotClass, newplotCurve);
                }


                zgControl.AxisChange();

                graphPane.XAxis.Scale.Max = MAGlobalClass.ActiveMechanism.TimeSpan;
                zgControl.Refresh();
                Refresh();
            }
            catch
            {
                return;
            }
        }


        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {

        }
        #endregion

    }
}
