/*
 * Connects the active four-bar linkage model to a WinForms panel of length fields, a rotation
 * count, an inversion list and two toggle checkboxes. Every field edit raises ValueChanged, and
 * each handler funnels into UpdateValues. UpdateValues writes all values to the model, calls
 * UpdateMechanism, checks whether the four sides can close, and posts a message to the main form
 * once Load has set loaded. The inversion list and the toggles write to the model directly,
 * recompute it, and then call PopulateControls to read the model back. The MechAnalyzer
 * constructor must run before any handler, since it assigns mechanism and binds the inversion
 * list.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using MAModel;
using MAUserInterface.Mechanisms;
using MAUserInterface.Properties;
using System.Drawing;
using MAUserInterface.MADisplay;

namespace MAUserInterface
{
    /// <summary>
    /// Panel that edits a FourBarMechanism. The num1–num6 fields always hold lengths in
    /// Inversion.First order, and the model receives them rotated according to the selected
    /// inversion.
    /// </summary>
    public class FourBarMechanismControl : MAUserControl
    {
        private FourBarMechanism mechanism;
        private bool loaded = false;
        private Panel panel5;
        private NumericUpDown numL1;
        private GroupBox groupBox1;
        private Button cmdUpdateInputParams;
        private Label label14;
        private Label label13;
        private Label label12;
        private Label label16;
        private Label label15;
        private Label label11;
        private NumericUpDown numL4;
        private NumericUpDown numL3;
        private NumericUpDown numL2;
        private NumericUpDown numL6;
        private NumericUpDown numL5;
        private GroupBox groupBox2;
        private CheckBox chkOtherBranch;
        private ComboBox cmbInversion;
        private Label label17;
        private GroupBox groupBox3;
        private TextBox txtInputJointMax;
        private TextBox txtInputJointMin;
        private Label label20;
        private Label label19;
        private GroupBox groupBox4;
        private Label label30;
        private Label label31;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private NumericUpDown num4;
        private NumericUpDown num3;
        private NumericUpDown num2;
        private NumericUpDown num6;
        private NumericUpDown num5;
        private NumericUpDown num1;
        private GroupBox groupBox5;
        private CheckBox checkBox1;
        /// <summary>
        /// This is the only combo box given the Inversion list, and the DropDownClosed handler of
        /// both combo boxes reads this one.
        /// </summary>
        private ComboBox comboBox1;
        private Label label36;
        private GroupBox groupBox6;
        private TextBox textBox1;
        private TextBox textBox2;
        private Label label37;
        private Label label38;
        private Button EnlargeImage;
        private Label label18;
        /// <summary>
        /// Feeds mechanism.Rotations through an int cast; with the default NumericUpDown range and
        /// no decimal places, it holds whole numbers from 0 to 100.
        /// </summary>
        private NumericUpDown rotationNumber;
        private CheckBox chkRevCouplerDir;
        private IContainer components = null;

        /// <summary>
        /// mechanism stays null here, and every handler below reads it, so only the MechAnalyzer
        /// overload leaves the control ready for events.
        /// </summary>
        public FourBarMechanismControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws InvalidCastException if the active mechanism is not a FourBarMechanism.
        /// </summary>
        public FourBarMechanismControl(MechAnalyzer _mainForm)
        {
            InitializeComponent();
            // EnlargeImage_Click shows this window.
            popup = new ImageWindow("Fourbar");
            // Load and UpdateValues post their messages through mainForm.MechanismForm.
            mainForm = _mainForm;
            parentAssembly = MAGlobalClass.ActiveMechanism;
            mechanism = (FourBarMechanism) parentAssembly;
            // The data source must be bound before PopulateControls, because that method sets
            // SelectedIndex from the enum value. This works only while Inversion values run 0, 1,
            // 2… in declaration order.
            comboBox1.DataSource = Enum.GetValues(typeof (Inversion));
            // If the model's inversion is not First, the fields keep their designer defaults here
            // and raise no ValueChanged, so the model keeps its own lengths until a field or the
            // inversion changes.
            PopulateControls();
        }

        /// <summary>
        /// Setting num*.Value here raises ValueChanged, which runs UpdateValues and writes the
        /// values back into the model. Fields are refreshed only for Inversion.First, so under other
        /// inversions they keep the unrotated lengths the user entered.
        /// </summary>
        private void PopulateControls()
        {
            if (mechanism.Inversion == Inversion.First)
            {
                // Each assignment writes all the fields back, so the model's values are read
                // before the first one is set.
                decimal[] lengths = { (decimal) mechanism.Length1, (decimal) mechanism.Length2, (decimal) mechanism.Length3,
                                      (decimal) mechanism.Length4, (decimal) mechanism.Length5, (decimal) mechanism.Length6 };
                decimal rotations = mechanism.Rotations;
                num1.Value = lengths[0];
                num2.Value = lengths[1];
                num3.Value = lengths[2];
                num4.Value = lengths[3];
                num5.Value = lengths[4];
                num6.Value = lengths[5];
                rotationNumber.Value = rotations;
            }
            //Populate Controls

            textBox2.Text = mechanism.InputJoint.JointValueMin.ToString();
            textBox1.Text = mechanism.InputJoint.JointValueMax.ToString();
            // Setting SelectedIndex does not raise DropDownClosed, so this does not re-enter
            // cmbInversion_DropDownClosed.
            comboBox1.SelectedIndex = (int) mechanism.Inversion;
        }

        private void cmbInversion_DropDownClosed(object sender, EventArgs e)
        {
            // Inversion is set before the lengths so that UpdateMechanism sees both together.
            var i = (Inversion) comboBox1.SelectedItem;

            mechanism.Inversion = i;
            switch (i)
            {
                case Inversion.First:
                    mechanism.Length1 = (double)num1.Value;
                    mechanism.Length2 = (double)num2.Value;
                    mechanism.Length3 = (double)num3.Value;
                    mechanism.Length4 = (double)num4.Value;
                    mechanism.Length5 = (double)num5.Value;
                    mechanism.Length6 = (double)num6.Value;
                    mechanism.Rotations = (int)rotationNumber.Value;
                    break;
                // Each inversion rotates which field becomes ground. For example, with Second,
                // Length1 = num2 and Length4 = num1. L5, L6 and Rotations are never rotated.
                case Inversion.Second:
                    mechanism.Length1 = (double)num2.Value;
                    mechanism.Length2 = (double)num3.Value;
                    mechanism.Length3 = (double)num4.Value;
                    mechanism.Length4 = (double)num1.Value;
                    mechanism.Length5 = (double)num5.Value;
                    mechanism.Length6 = (double)num6.Value;
                    mechanism.Rotations = (int)rotationNumber.Value;
                    break;
                case Inversion.Third:
                    mechanism.Length1 = (double)num3.Value;
                    mechanism.Length2 = (double)num4.Value;
                    mechanism.Length3 = (double)num1.Value;
                    mechanism.Length4 = (double)num2.Value;
                    mechanism.Length5 = (double)num5.Value;
                    mechanism.Length6 = (double)num6.Value;
                    mechanism.Rotations = (int)rotationNumber.Value;
                    break;
                case Inversion.Fourth:
                    mechanism.Length1 = (double)num4.Value;
                    mechanism.Length2 = (double)num1.Value;
                    mechanism.Length3 = (double)num2.Value;
                    mechanism.Length4 = (double)num3.Value;
                    mechanism.Length5 = (double)num5.Value;
                    mechanism.Length6 = (double)num6.Value;
                    mechanism.Rotations = (int)rotationNumber.Value;
                    break;
            }

            // The lengths go straight into the model, so no ValueChanged fires and UpdateValues
            // does not run. The Grashof or warning message is therefore not refreshed by an
            // inversion change.
            mechanism.UpdateMechanism();
            PopulateControls();
            base.UpdateValues();
        }

        /// <summary>
        /// Both option checkboxes share this handler. It flips Config on every change instead of
        /// reading Checked, and any value other than 1 becomes 1.
        /// </summary>
        private void chkOtherBranch_CheckedChanged(object sender, EventArgs e)
        {
            if (mechanism.Config == 1)
                mechanism.Config = -1;
            else
                mechanism.Config = 1;

            // Under Inversion.First, PopulateControls writes back values the fields may already
            // hold. NumericUpDown raises ValueChanged only when a value actually changes, so
            // matching lengths trigger no further UpdateValues.
            mechanism.UpdateMechanism();
            PopulateControls();
            base.UpdateValues();
        }

        private void FourBarMechanismControl_Load(object sender, EventArgs e)
        {
            panel5.BackgroundImage = Resources.FourbarInfo;
            // The Grashof heading is posted without checking the lengths. The first check runs on
            // the next field change after loaded is true.
            mainForm.MechanismForm.UpdateOutputMessage("FOURBAR MECHANISM\nGRASHOF",Color.Black);
            // Set only after Load, so the ValueChanged events raised while the constructor
            // populates the fields do not post output messages.
            loaded = true;
        }

        private void EnlargeImage_Click(object sender, EventArgs e)
        {
            popup.ShowWindow("Fourbar Mechanism");
        }

        /// <summary>
        /// Writes the fields to Length1–6, L1–L4 rotated as the selected inversion rotates them,
        /// then checks whether the four-bar loop can close.
        /// </summary>
        private void UpdateValues()
        {
            // Cleared first so that only a value set during this update counts as Grashof (1).
            // Anything else is reported as non-Grashof.
            mechanism.inputUnbounded = 0;
            // Each inversion moves the fields round by its number of places, as
            // cmbInversion_DropDownClosed does: with Second, Length1 = num2 and Length4 = num1.
            NumericUpDown[] fields = { num1, num2, num3, num4 };
            // Worked example: Third is 2, so Length1 through Length4 come from fields[2],
            // fields[3], fields[0] and fields[1], which are num3, num4, num1 and num2.
            int shift = (int) mechanism.Inversion;
            // A sorted copy is used, so the model lengths keep their order.
            double[] thesides = new double[4];
            // Each chained assignment stores the same value in the model and in thesides.
            thesides[0] = mechanism.Length1 = (double) fields[shift].Value;
            thesides[1] = mechanism.Length2 = (double) fields[(shift + 1) % 4].Value;
            thesides[2] = mechanism.Length3 = (double) fields[(shift + 2) % 4].Value;
            thesides[3] = mechanism.Length4 = (double) fields[(shift + 3) % 4].Value;
            mechanism.Length5 = (double)num5.Value;
            mechanism.Length6 = (double)num6.Value;
            // The int cast drops any fraction, though rotationNumber has no decimal places.
            mechanism.Rotations = (int)rotationNumber.Value;
            Array.Sort(thesides);
            // Runs after all seven values are written, so the model never sees a mix of old and
            // new inputs. It also runs while loaded is still false.
            mechanism.UpdateMechanism();
            if (loaded)
            {
                // The loop cannot close if the longest side exceeds the sum of the other three.
                // With the defaults 0.2, 0.06, 0.14 and 0.16 sorted to 0.06, 0.14, 0.16, 0.2, the
                // sum 0.36 is at least 0.2, so no warning is shown. Equality is not warned.
                if (thesides[0] + thesides[1] + thesides[2] < thesides[3])
                {
                    mainForm.MechanismForm.UpdateOutputMessage("FOURBAR MECHANISM" + "\n" + "\n" + "\n" + "\n" + "\n" + "\n" +
                                                               "Warning :" + "\n" + "One of the lengths" + "\n" +"is too long",
                                                               Color.Red);
                }
                // Otherwise the loop closes, and the message says whether it is Grashof.
                else if (mechanism.inputUnbounded == 1)
                    mainForm.MechanismForm.UpdateOutputMessage("FOURBAR\nGRASHOF",
                                                               Color.Black);
                else
                    mainForm.MechanismForm.UpdateOutputMessage("FOURBAR\nNON GRASHOF",
                                                               Color.Black);
            }
            // Runs on every call, including the ones made while the constructor populates the
            // fields.
            base.UpdateValues();
        }

        /// <summary>
        /// Any single field change rewrites all seven model values and recomputes the mechanism, so
        /// the seven ValueChanged handlers behave the same.
        /// </summary>
        private void num1_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void num2_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void num3_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void num4_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void num5_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void num6_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void rotationNumber_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void panel5_Paint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Toggles between 1 and -1 on every change. Any value other than 1 becomes 1.
        /// </summary>
        private void chkRevCouplerDir_CheckedChanged(object sender, EventArgs e)
        {
            // Like chkOtherBranch_CheckedChanged, this ignores Checked, so the model and the
            // checkbox stay in step only if both start in agreement.
            if (mechanism.CouplerDirection == 1)
                mechanism.CouplerDirection = -1;
            else
                mechanism.CouplerDirection = 1;

            mechanism.UpdateMechanism();
            PopulateControls();
            base.UpdateValues();
        }

        /// <summary>
        /// components is disposed only on an explicit Dispose, not during finalization. The base
        /// class then releases the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each NumericUpDown gets its Value before its ValueChanged handler is attached, so no
        /// UpdateValues call runs while mechanism is still unset. The decimal arrays give an
        /// increment of 0.001, a maximum of 1000, defaults of 0.2, 0.06, 0.14 and 0.16 for
        /// num1–num4, and 0.1 for num5 and num6. Three pairs of group boxes share a location, and
        /// controls added to Controls first are drawn in front. So groupBox6, groupBox5 and
        /// groupBox4 cover groupBox3, groupBox2 and groupBox1.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FourBarMechanismControl));
            this.groupBox6 = new GroupBox();
            this.rotationNumber = new NumericUpDown();
            this.label18 = new Label();
            this.textBox1 = new TextBox();
            this.textBox2 = new TextBox();
            this.label37 = new Label();
            this.label38 = new Label();
            this.groupBox3 = new GroupBox();
            this.txtInputJointMax = new TextBox();
            this.txtInputJointMin = new TextBox();
            this.label20 = new Label();
            this.label19 = new Label();
            this.groupBox5 = new GroupBox();
            this.chkRevCouplerDir = new CheckBox();
            this.checkBox1 = new CheckBox();
            this.comboBox1 = new ComboBox();
            this.label36 = new Label();
            this.groupBox2 = new GroupBox();
            this.chkOtherBranch = new CheckBox();
            this.cmbInversion = new ComboBox();
            this.label17 = new Label();
            this.groupBox4 = new GroupBox();
            this.label30 = new Label();
            this.label31 = new Label();
            this.label32 = new Label();
            this.label33 = new Label();
            this.label34 = new Label();
            this.label35 = new Label();
            this.num4 = new NumericUpDown();
            this.num3 = new NumericUpDown();
            this.num2 = new NumericUpDown();
            this.num6 = new NumericUpDown();
            this.num5 = new NumericUpDown();
            this.num1 = new NumericUpDown();
            this.groupBox1 = new GroupBox();
            this.cmdUpdateInputParams = new Button();
            this.label14 = new Label();
            this.label13 = new Label();
            this.label12 = new Label();
            this.label16 = new Label();
            this.label15 = new Label();
            this.label11 = new Label();
            this.numL4 = new NumericUpDown();
            this.numL3 = new NumericUpDown();
            this.numL2 = new NumericUpDown();
            this.numL6 = new NumericUpDown();
            this.numL5 = new NumericUpDown();
            this.numL1 = new NumericUpDown();
            this.panel5 = new Panel();
            this.EnlargeImage = new Button();
            this.groupBox6.SuspendLayout();
            ((ISupportInitialize)(this.rotationNumber)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((ISupportInitialize)(this.num4)).BeginInit();
            ((ISupportInitialize)(this.num3)).BeginInit();
            ((ISupportInitialize)(this.num2)).BeginInit();
            ((ISupportInitialize)(this.num6)).BeginInit();
            ((ISupportInitialize)(this.num5)).BeginInit();
            ((ISupportInitialize)(this.num1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.numL4)).BeginInit();
            ((ISupportInitialize)(this.numL3)).BeginInit();
            ((ISupportInitialize)(this.numL2)).BeginInit();
            ((ISupportInitialize)(this.numL6)).BeginInit();
            ((ISupportInitialize)(this.numL5)).BeginInit();
            ((ISupportInitialize)(this.numL1)).BeginInit();
            this.panel5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rotationNumber);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.textBox1);
            this.groupBox6.Controls.Add(this.textBox2);
            this.groupBox6.Controls.Add(this.label37);
            this.groupBox6.Controls.Add(this.label38);
            this.groupBox6.Location = new Point(378, 0);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new Size(125, 125);
            this.groupBox6.TabIndex = 45;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Input Joint";
            // 
            // rotationNumber
            // 
            this.rotationNumber.Location = new Point(74, 97);
            this.rotationNumber.Name = "rotationNumber";
            this.rotationNumber.Size = new Size(41, 20);
            this.rotationNumber.TabIndex = 4;
            this.rotationNumber.ValueChanged += new EventHandler(this.rotationNumber_ValueChanged);
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new Point(12, 93);
            this.label18.Name = "label18";
            this.label18.Size = new Size(56, 26);
            this.label18.TabIndex = 3;
            this.label18.Text = "Number of\r\nRotations";
            // 
            // textBox1
            // 
            this.textBox1.Location = new Point(15, 71);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new Size(100, 20);
            this.textBox1.TabIndex = 1;
            // 
            // textBox2
            // 
            this.textBox2.Location = new Point(15, 30);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new Size(100, 20);
            this.textBox2.TabIndex = 1;
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new Point(12, 56);
            this.label37.Name = "label37";
            this.label37.Size = new Size(81, 13);
            this.label37.TabIndex = 0;
            this.label37.Text = "Maximum Value";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new Point(12, 13);
            this.label38.Name = "label38";
            this.label38.Size = new Size(78, 13);
            this.label38.TabIndex = 0;
            this.label38.Text = "Minimum Value";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtInputJointMax);
            this.groupBox3.Controls.Add(this.txtInputJointMin);
            this.groupBox3.Controls.Add(this.label20);
            this.groupBox3.Controls.Add(this.label19);
            this.groupBox3.Location = new Point(378, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new Size(125, 125);
            this.groupBox3.TabIndex = 45;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Input Joint";
            // 
            // txtInputJointMax
            // 
            this.txtInputJointMax.Location = new Point(15, 81);
            this.txtInputJointMax.Name = "txtInputJointMax";
            this.txtInputJointMax.ReadOnly = true;
            this.txtInputJointMax.Size = new Size(100, 20);
            this.txtInputJointMax.TabIndex = 1;
            // 
            // txtInputJointMin
            // 
            this.txtInputJointMin.Location = new Point(15, 40);
            this.txtInputJointMin.Name = "txtInputJointMin";
            this.txtInputJointMin.ReadOnly = true;
            this.txtInputJointMin.Size = new Size(100, 20);
            this.txtInputJointMin.TabIndex = 1;
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.Location = new Point(12, 66);
            this.label20.Name = "label20";
            this.label20.Size = new Size(81, 13);
            this.label20.TabIndex = 0;
            this.label20.Text = "Maximum Value";
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new Point(12, 23);
            this.label19.Name = "label19";
            this.label19.Size = new Size(78, 13);
            this.label19.TabIndex = 0;
            this.label19.Text = "Minimum Value";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.chkRevCouplerDir);
            this.groupBox5.Controls.Add(this.checkBox1);
            this.groupBox5.Controls.Add(this.comboBox1);
            this.groupBox5.Controls.Add(this.label36);
            this.groupBox5.Location = new Point(511, -2);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new Size(131, 126);
            this.groupBox5.TabIndex = 44;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Options";
            // 
            // chkRevCouplerDir
            // 
            this.chkRevCouplerDir.AutoSize = true;
            this.chkRevCouplerDir.BackColor = Color.Transparent;
            this.chkRevCouplerDir.Location = new Point(7, 89);
            this.chkRevCouplerDir.Name = "chkRevCouplerDir";
            this.chkRevCouplerDir.Size = new Size(107, 30);
            this.chkRevCouplerDir.TabIndex = 3;
            this.chkRevCouplerDir.Text = "Reverse coupler \r\ndirection";
            this.chkRevCouplerDir.UseVisualStyleBackColor = false;
            this.chkRevCouplerDir.CheckedChanged += new EventHandler(this.chkRevCouplerDir_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = Color.Transparent;
            this.checkBox1.Location = new Point(7, 68);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new Size(124, 17);
            this.checkBox1.TabIndex = 2;
            this.checkBox1.Text = "Other Branch (Mirror)";
            this.checkBox1.UseVisualStyleBackColor = false;
            this.checkBox1.CheckedChanged += new EventHandler(this.chkOtherBranch_CheckedChanged);
            // 
            // comboBox1
            // 
            this.comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(9, 37);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(116, 21);
            this.comboBox1.TabIndex = 1;
            this.comboBox1.DropDownClosed += new EventHandler(this.cmbInversion_DropDownClosed);
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new Point(6, 20);
            this.label36.Name = "label36";
            this.label36.Size = new Size(50, 13);
            this.label36.TabIndex = 0;
            this.label36.Text = "Inversion";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chkOtherBranch);
            this.groupBox2.Controls.Add(this.cmbInversion);
            this.groupBox2.Controls.Add(this.label17);
            this.groupBox2.Location = new Point(511, -2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(131, 126);
            this.groupBox2.TabIndex = 44;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Options";
            // 
            // chkOtherBranch
            // 
            this.chkOtherBranch.AutoSize = true;
            this.chkOtherBranch.BackColor = Color.Transparent;
            this.chkOtherBranch.Location = new Point(7, 68);
            this.chkOtherBranch.Name = "chkOtherBranch";
            this.chkOtherBranch.Size = new Size(124, 17);
            this.chkOtherBranch.TabIndex = 2;
            this.chkOtherBranch.Text = "Other Branch (Mirror)";
            this.chkOtherBranch.UseVisualStyleBackColor = false;
            this.chkOtherBranch.CheckedChanged += new EventHandler(this.chkOtherBranch_CheckedChanged);
            // 
            // cmbInversion
            // 
            this.cmbInversion.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbInversion.FormattingEnabled = true;
            this.cmbInversion.Location = new Point(9, 37);
            this.cmbInversion.Name = "cmbInversion";
            this.cmbInversion.Size = new Size(116, 21);
            this.cmbInversion.TabIndex = 1;
            this.cmbInversion.DropDownClosed += new EventHandler(this.cmbInversion_DropDownClosed);
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.Location = new Point(6, 20);
            this.label17.Name = "label17";
            this.label17.Size = new Size(50, 13);
            this.label17.TabIndex = 0;
            this.label17.Text = "Inversion";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.label30);
            this.groupBox4.Controls.Add(this.label31);
            this.groupBox4.Controls.Add(this.label32);
            this.groupBox4.Controls.Add(this.label33);
            this.groupBox4.Controls.Add(this.label34);
            this.groupBox4.Controls.Add(this.label35);
            this.groupBox4.Controls.Add(this.num4);
            this.groupBox4.Controls.Add(this.num3);
            this.groupBox4.Controls.Add(this.num2);
            this.groupBox4.Controls.Add(this.num6);
            this.groupBox4.Controls.Add(this.num5);
            this.groupBox4.Controls.Add(this.num1);
            this.groupBox4.Location = new Point(192, -1);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new Size(180, 126);
            this.groupBox4.TabIndex = 43;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Parameters";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new Point(6, 92);
            this.label30.Name = "label30";
            this.label30.Size = new Size(19, 13);
            this.label30.TabIndex = 0;
            this.label30.Text = "L4";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.Location = new Point(6, 68);
            this.label31.Name = "label31";
            this.label31.Size = new Size(19, 13);
            this.label31.TabIndex = 0;
            this.label31.Text = "L3";
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.Location = new Point(6, 44);
            this.label32.Name = "label32";
            this.label32.Size = new Size(19, 13);
            this.label32.TabIndex = 0;
            this.label32.Text = "L2";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new Point(90, 44);
            this.label33.Name = "label33";
            this.label33.Size = new Size(19, 13);
            this.label33.TabIndex = 0;
            this.label33.Text = "L6";
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.Location = new Point(90, 20);
            this.label34.Name = "label34";
            this.label34.Size = new Size(19, 13);
            this.label34.TabIndex = 0;
            this.label34.Text = "L5";
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.Location = new Point(6, 20);
            this.label35.Name = "label35";
            this.label35.Size = new Size(19, 13);
            this.label35.TabIndex = 0;
            this.label35.Text = "L1";
            // 
            // num4
            // 
            this.num4.DecimalPlaces = 4;
            this.num4.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.num4.Increment = new decimal(new int[] {1, 0, 0, 196608});
            this.num4.Location = new Point(28, 91);
            this.num4.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.num4.Name = "num4";
            this.num4.Size = new Size(56, 18);
            this.num4.TabIndex = 42;
            this.num4.Value = new decimal(new int[] {16, 0, 0, 131072});
            this.num4.ValueChanged += new EventHandler(this.num4_ValueChanged);
            // 
            // num3
            // 
            this.num3.DecimalPlaces = 4;
            this.num3.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.num3.Increment = new decimal(new int[] {1, 0, 0, 196608});
            this.num3.Location = new Point(28, 67);
            this.num3.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.num3.Name = "num3";
            this.num3.Size = new Size(56, 18);
            this.num3.TabIndex = 42;
            this.num3.Value = new decimal(new int[] {14, 0, 0, 131072});
            this.num3.ValueChanged += new EventHandler(this.num3_ValueChanged);
            // 
            // num2
            // 
            this.num2.DecimalPlaces = 4;
            this.num2.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.num2.Increment = new decimal(new int[] {1, 0, 0, 196608});
            this.num2.Location = new Point(28, 43);
            this.num2.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.num2.Name = "num2";
            this.num2.Size = new Size(56, 18);
            this.num2.TabIndex = 42;
            this.num2.Value = new decimal(new int[] {6, 0, 0, 131072});
            this.num2.ValueChanged += new EventHandler(this.num2_ValueChanged);
            // 
            // num6
            // 
            this.num6.DecimalPlaces = 4;
            this.num6.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.num6.Increment = new decimal(new int[] {1, 0, 0, 196608});
            this.num6.Location = new Point(112, 43);
            this.num6.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.num6.Name = "num6";
            this.num6.Size = new Size(56, 18);
            this.num6.TabIndex = 42;
            this.num6.Value = new decimal(new int[] {1, 0, 0, 65536});
            this.num6.ValueChanged += new EventHandler(this.num6_ValueChanged);
            // 
            // num5
            // 
            this.num5.DecimalPlaces = 4;
            this.num5.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.num5.Increment = new decimal(new int[] {1, 0, 0, 196608});
            this.num5.Location = new Point(112, 19);
            this.num5.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.num5.Name = "num5";
            this.num5.Size = new Size(56, 18);
            this.num5.TabIndex = 42;
            this.num5.Value = new decimal(new int[] {1, 0, 0, 65536});
            this.num5.ValueChanged += new EventHandler(this.num5_ValueChanged);
            // 
            // num1
            // 
            this.num1.DecimalPlaces = 4;
            this.num1.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.num1.Increment = new decimal(new int[] {1, 0, 0, 196608});
            this.num1.Location = new Point(28, 19);
            this.num1.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.num1.Name = "num1";
            this.num1.Size = new Size(56, 18);
            this.num1.TabIndex = 42;
            this.num1.Value = new decimal(new int[] {2, 0, 0, 65536});
            this.num1.ValueChanged += new EventHandler(this.num1_ValueChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cmdUpdateInputParams);
            this.groupBox1.Controls.Add(this.label14);
            this.groupBox1.Controls.Add(this.label13);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.numL4);
            this.groupBox1.Controls.Add(this.numL3);
            this.groupBox1.Controls.Add(this.numL2);
            this.groupBox1.Controls.Add(this.numL6);
            this.groupBox1.Controls.Add(this.numL5);
            this.groupBox1.Controls.Add(this.numL1);
            this.groupBox1.Location = new Point(192, -1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(180, 126);
            this.groupBox1.TabIndex = 43;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parameters";
            // 
            // cmdUpdateInputParams
            // 
            this.cmdUpdateInputParams.Location = new Point(112, 87);
            this.cmdUpdateInputParams.Name = "cmdUpdateInputParams";
            this.cmdUpdateInputParams.Size = new Size(56, 23);
            this.cmdUpdateInputParams.TabIndex = 43;
            this.cmdUpdateInputParams.Text = "Update";
            this.cmdUpdateInputParams.UseVisualStyleBackColor = true;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new Point(6, 92);
            this.label14.Name = "label14";
            this.label14.Size = new Size(19, 13);
            this.label14.TabIndex = 0;
            this.label14.Text = "L4";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new Point(6, 68);
            this.label13.Name = "label13";
            this.label13.Size = new Size(19, 13);
            this.label13.TabIndex = 0;
            this.label13.Text = "L3";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new Point(6, 44);
            this.label12.Name = "label12";
            this.label12.Size = new Size(19, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "L2";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(90, 44);
            this.label16.Name = "label16";
            this.label16.Size = new Size(19, 13);
            this.label16.TabIndex = 0;
            this.label16.Text = "L6";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new Point(90, 20);
            this.label15.Name = "label15";
            this.label15.Size = new Size(19, 13);
            this.label15.TabIndex = 0;
            this.label15.Text = "L5";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new Point(6, 20);
            this.label11.Name = "label11";
            this.label11.Size = new Size(19, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "L1";
            // 
            // numL4
            // 
            this.numL4.DecimalPlaces = 4;
            this.numL4.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.numL4.Location = new Point(28, 91);
            this.numL4.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numL4.Name = "numL4";
            this.numL4.Size = new Size(56, 18);
            this.numL4.TabIndex = 42;
            this.numL4.Value = new decimal(new int[] {15, 0, 0, 131072});
            // 
            // numL3
            // 
            this.numL3.DecimalPlaces = 4;
            this.numL3.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.numL3.Location = new Point(28, 67);
            this.numL3.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numL3.Name = "numL3";
            this.numL3.Size = new Size(56, 18);
            this.numL3.TabIndex = 42;
            this.numL3.Value = new decimal(new int[] {1, 0, 0, 65536});
            // 
            // numL2
            // 
            this.numL2.DecimalPlaces = 4;
            this.numL2.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.numL2.Location = new Point(28, 43);
            this.numL2.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numL2.Name = "numL2";
            this.numL2.Size = new Size(56, 18);
            this.numL2.TabIndex = 42;
            this.numL2.Value = new decimal(new int[] {6, 0, 0, 65536});
            // 
            // numL6
            // 
            this.numL6.DecimalPlaces = 4;
            this.numL6.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.numL6.Location = new Point(112, 43);
            this.numL6.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numL6.Name = "numL6";
            this.numL6.Size = new Size(56, 18);
            this.numL6.TabIndex = 42;
            this.numL6.Value = new decimal(new int[] {1, 0, 0, 65536});
            // 
            // numL5
            // 
            this.numL5.DecimalPlaces = 4;
            this.numL5.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.numL5.Location = new Point(112, 19);
            this.numL5.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numL5.Name = "numL5";
            this.numL5.Size = new Size(56, 18);
            this.numL5.TabIndex = 42;
            this.numL5.Value = new decimal(new int[] {1, 0, 0, 65536});
            // 
            // numL1
            // 
            this.numL1.DecimalPlaces = 4;
            this.numL1.Font = new Font("Microsoft Sans Serif", 7F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.numL1.Location = new Point(28, 19);
            this.numL1.Maximum = new decimal(new int[] {1000, 0, 0, 0});
            this.numL1.Name = "numL1";
            this.numL1.Size = new Size(56, 18);
            this.numL1.TabIndex = 42;
            this.numL1.Value = new decimal(new int[] {2, 0, 0, 65536});
            // 
            // panel5
            // 
            this.panel5.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel5.BorderStyle = BorderStyle.Fixed3D;
            this.panel5.Controls.Add(this.EnlargeImage);
            this.panel5.Location = new Point(3, 3);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(182, 122);
            this.panel5.TabIndex = 41;
            this.panel5.Paint += new PaintEventHandler(this.panel5_Paint);
            // 
            // EnlargeImage
            // 
            this.EnlargeImage.BackgroundImage = ((Image)(resources.GetObject("EnlargeImage.BackgroundImage")));
            this.EnlargeImage.BackgroundImageLayout = ImageLayout.Stretch;
            this.EnlargeImage.Location = new Point(148, 2);
            this.EnlargeImage.Name = "EnlargeImage";
            this.EnlargeImage.Size = new Size(30, 30);
            this.EnlargeImage.TabIndex = 46;
            this.EnlargeImage.UseVisualStyleBackColor = true;
            this.EnlargeImage.Click += new EventHandler(this.EnlargeImage_Click);
            // 
            // FourBarMechanismControl
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel5);
            this.Name = "FourBarMechanismControl";
            this.Size = new Size(649, 130);
            this.Load += new EventHandler(this.FourBarMechanismControl_Load);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((ISupportInitialize)(this.rotationNumber)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((ISupportInitialize)(this.num4)).EndInit();
            ((ISupportInitialize)(this.num3)).EndInit();
            ((ISupportInitialize)(this.num2)).EndInit();
            ((ISupportInitialize)(this.num6)).EndInit();
            ((ISupportInitialize)(this.num5)).EndInit();
            ((ISupportInitialize)(this.num1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((ISupportInitialize)(this.numL4)).EndInit();
            ((ISupportInitialize)(this.numL3)).EndInit();
            ((ISupportInitialize)(this.numL2)).EndInit();
            ((ISupportInitialize)(this.numL6)).EndInit();
            ((ISupportInitialize)(this.numL5)).EndInit();
            ((ISupportInitialize)(this.numL1)).EndInit();
            this.panel5.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
