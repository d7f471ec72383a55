/*
 * Marks a coordinate system on a component, holding its parent component and a trace-display flag.
 */
using OpenTK;
namespace MAModel
{
    public class MACoordSys : MA3DObject
    {
        #region VARIABLES
        private MAComponent parentComponent;    // component to which this coordinate system belongs
        public MAComponent ParentComponent { get { return parentComponent; } set { parentComponent = value; } }

        private bool showTrace;
        public bool ShowTrace { get { return showTrace; } set { showTrace = value; } }
        #endregion
    }
}
