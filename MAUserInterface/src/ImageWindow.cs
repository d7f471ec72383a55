/*
 * Shows a fixed-size dialog whose picture box stretches one info image, chosen by a key string.
 * The constructor that takes a key stores it and loads the matching resource at once. ShowWindow
 * then sets the title and shows the dialog modally. The parameterless constructor and any
 * unmatched key both leave the picture box without an image.
 */
using System;
using System.Windows.Forms;
using MAModel;
using MAUserInterface.Properties;

namespace MAUserInterface
{
    public partial class ImageWindow : Form
    {
        /// <summary>
        /// The key given to the constructor. LoadImage reads it, so it must be set before LoadImage
        /// runs.
        /// </summary>
        string picture;

        public ImageWindow()
        {
            InitializeComponent();
        }

        public ImageWindow(string _picture)
        {
            InitializeComponent();
            picture = _picture;
            // LoadImage has to come after InitializeComponent, because pictureBox1 is created
            // there and would still be null before it.
            LoadImage();
        }

        private void LoadImage()
        {
            // Matching is exact and case-sensitive. Because there is no default branch, a null or
            // unknown key changes nothing and the dialog opens blank.
            switch (picture)
            {
                case "Whitworth":
                    pictureBox1.BackgroundImage = Resources.WhitworthInfo;
                    break;

                case "Fourbar":
                    pictureBox1.BackgroundImage = Resources.FourbarInfo;
                    break;

                case "FourbarQuick":
                    pictureBox1.BackgroundImage = Resources.FourbarQuickInfo;
                    break;

                case "Wiper":
                    pictureBox1.BackgroundImage = Resources.WiperInfo;
                    break;

                case "Elliptical":
                    pictureBox1.BackgroundImage = Resources.EllipticalTrammelinfo;
                    break;

                case "Scotch":
                    pictureBox1.BackgroundImage = Resources.ScotchyokeInfo;
                    break;

                case "Ackermann":
                    pictureBox1.BackgroundImage = Resources.AckermannInfo;
                    break;

                case "Davis":
                    pictureBox1.BackgroundImage = Resources.DavisInfo;
                    break;

                case "Slider":
                    pictureBox1.BackgroundImage = Resources.SliderCrankInfo;
                    break;

                case "Pantograph":
                    pictureBox1.BackgroundImage = Resources.PantographInfo;
                    break;

                case "Oldhams":
                    pictureBox1.BackgroundImage = Resources.OldhamsInfo;
                    break;

                case "Cam":
                    pictureBox1.BackgroundImage = Resources.CamInfo;
                    break;

                case "SpurGear":
                    pictureBox1.BackgroundImage = Resources.SpurGearInfo;
                    break;

                case "CompoundGear":
                    pictureBox1.BackgroundImage = Resources.CompoundGearInfo;
                    break;

                case "SixBar":
                    pictureBox1.BackgroundImage = Resources.SixBarInfo;
                    break;

                case "Geneva":
                    pictureBox1.BackgroundImage = Resources.GenevaInfo;
                    break;

                case "JansenLinkage":
                    pictureBox1.BackgroundImage = Resources.JansenInfo;
                    break;
                // The image for this key depends on the variant of the active mechanism.
                // MAGlobalClass.ActiveMechanism must therefore be a SixBar2 instance here, or the
                // cast throws InvalidCastException.
                case "SixBar2":
                    switch (((SixBar2) MAGlobalClass.ActiveMechanism).variant)
                    {
                        case SixBar2Variants.WattI:
                            pictureBox1.BackgroundImage = Resources.WattI_Info; break;
                        case SixBar2Variants.WattII:
                            pictureBox1.BackgroundImage = Resources.WattII_Info; break;
                        case SixBar2Variants.StephensonI:
                            pictureBox1.BackgroundImage = Resources.StephensonI_Info; break;
                        case SixBar2Variants.StephensonIII:
                            pictureBox1.BackgroundImage = Resources.StephensonIII_Info; break;
                    }
                    break;

                case "PeaucellierLipkinLinkage":
                    pictureBox1.BackgroundImage = Resources.Peaucellier;
                    break;

                case "PlanetaryGearSet":
                    pictureBox1.BackgroundImage = Resources.PlanetaryGearSetInfo;
                    break;

                case "DifferentialGearSet":
                    pictureBox1.BackgroundImage = Resources.Differential;
                    break;

                case "HartInversor":
                    pictureBox1.BackgroundImage = Resources.HartInversorLabelled;
                    break;

                case "GhassaeiLinkage":
                    pictureBox1.BackgroundImage = Resources.GhassaeiLinkageLabelled;
                    break;

                case "KlannLinkage":
                    pictureBox1.BackgroundImage = Resources.KlannLinkageLabelled;
                    break;
            }
        }

        /// <summary>
        /// Closing the form also ends the modal ShowDialog call started in ShowWindow.
        /// </summary>
        private void ImageWindowCloseButton_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// This public Dispose hides the inherited one. It runs the designer's Dispose(true), which
        /// frees components and the base form, and then suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// ControlBox is turned on so the dialog can be closed from its title bar. ShowDialog
        /// blocks the caller until the window is closed.
        /// </summary>
        public void ShowWindow(string _windowTitle)
        {
            this.ControlBox = true;
            this.Text = _windowTitle;
            this.ShowDialog();
        }
    }
}
