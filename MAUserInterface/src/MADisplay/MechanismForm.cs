using System.Drawing;
using System.Windows.Forms;
using MAUserInterface.Mechanisms;

namespace MAUserInterface.MADisplay
{
    /// <summary>
    /// Holds the active mechanism's panel, if it has one, and the output message box beside it.
    /// </summary>
    public class MechanismForm : Form
    {
        private Panel panelHost;
        private Label outputMessage;

        public MechanismForm()
        {
            panelHost = new Panel();
            panelHost.Dock = DockStyle.Fill;
            panelHost.AutoScroll = true;

            outputMessage = new Label();
            outputMessage.Dock = DockStyle.Right;
            outputMessage.Width = 300;
            outputMessage.BorderStyle = BorderStyle.Fixed3D;
            outputMessage.Font = new Font(FontFamily.GenericSansSerif, 8.25F, FontStyle.Bold);

            Controls.Add(panelHost);
            Controls.Add(outputMessage);
            Text = "Mechanism";
        }

        /// <summary>
        /// Replaces the shown panel; null leaves the place empty.
        /// </summary>
        public void ShowPanel(MAUserControl _panel)
        {
            // Disposing a control takes it out of the collection.
            while (panelHost.Controls.Count > 0)
            {
                panelHost.Controls[0].Dispose();
            }
            if (_panel != null)
            {
                panelHost.Controls.Add(_panel);
            }
        }

        public void UpdateOutputMessage(string _message, Color _color)
        {
            outputMessage.ForeColor = _color;
            outputMessage.Text = _message;
        }
    }
}
