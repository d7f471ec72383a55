using System.Windows.Forms;
using MAModel;

namespace MAUserInterface.Mechanisms
{
    /// <summary>
    /// Base of the mechanism panels shown in MechanismForm. A panel edits the active mechanism,
    /// recomputes it, then calls UpdateValues so the rest of the program follows.
    /// </summary>
    public class MAUserControl : UserControl
    {
        /// <summary>
        /// Window with the mechanism's labelled picture, opened by the panel's enlarge button.
        /// </summary>
        protected ImageWindow popup;
        protected MechAnalyzer mainForm;
        protected MAAssembly parentAssembly;

        /// <summary>
        /// Redraws the view and refreshes what the browser and the graph show of the mechanism.
        /// </summary>
        protected void UpdateValues()
        {
            mainForm.MechanismChanged();
        }
    }
}
