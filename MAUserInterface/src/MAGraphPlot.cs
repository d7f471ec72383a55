using System.Drawing;
using System.Drawing.Drawing2D;
using ZedGraph;

namespace MAUserInterface
{
    /// <summary>
    /// Kind of plot: a joint graph is a value against time in seconds, as every plot of the
    /// browser is; GraphForm titles a gear graph's axes "XAxis" and "YAxis".
    /// </summary>
    public enum GraphType
    {
        JointGraph,
        GearGraph
    }

    /// <summary>
    /// How one curve is drawn: its name in the legend, colour, point symbol and line style.
    /// </summary>
    public class GraphPlotProperty
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        public SymbolType Symbol { get; set; }
        public DashStyle LineStyle { get; set; }
    }

    /// <summary>
    /// One curve of GraphForm: a value against time, one point per frame. GraphForm keys its
    /// curves by the plot object itself.
    /// </summary>
    public class MAGraphPlot
    {
        public GraphType GraphType { get; set; }
        public GraphPlotProperty GraphPlotProperty { get; set; }
        public PointPairList PointPairList { get; set; }
    }
}
