/*
 * Binds a planetary gear set model to a WinForms panel with spinners for sun teeth, planet teeth
 * and rotations, and seven radio buttons for the drive mode. The constructor takes the globally
 * active mechanism, and PopulateControls copies its values into the controls, while counters on
 * the model absorb the first change event of each tooth spinner. Every later edit goes through
 * UpdateValues, which writes the controls back, derives the ring teeth, recalculates the model,
 * refreshes the read-only boxes and posts a text summary of the drive. Load then sets the image,
 * posts the neutral summary and checks the button of the model's drive type.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MAModel;
using MAUserInterface.Mechanisms;

namespace MAUserInterface
{
    /// <summary>
    /// This panel for a PlanetaryGearSet edits sun and planet teeth, rotations and drive mode. It
    /// shows the input joint range, the velocity ratio, and which members are input, output and
    /// stationary.
    /// </summary>
    public class PlanetaryGearSetControls : MAUserControl
    {
        /// <summary>
        /// The same object as parentAssembly, cast once in the constructor; every handler reads and
        /// writes the model through it.
        /// </summary>
        private PlanetaryGearSet mechanism;

        /// <summary>
        /// This constructor is for the designer: mechanism, mainForm and popup stay null.
        /// </summary>
        public PlanetaryGearSetControls()
        {
            InitializeComponent();
        }
        /// <summary>
        /// mainForm must be assigned before PopulateControls, which reaches through it. The cast
        /// throws InvalidCastException if the active mechanism is not a PlanetaryGearSet.
        /// </summary>
        public PlanetaryGearSetControls(MechAnalyzer _mainForm)
        {
            // InitializeComponent sets the default spinner values and the checked neutral button
            // before attaching their handlers, so none of this file's handlers run during
            // construction.
            InitializeComponent();
            popup = new ImageWindow("PlanetaryGearSet");
            this.mainForm = _mainForm;
            this.parentAssembly = MAGlobalClass.ActiveMechanism;
            this.mechanism = (PlanetaryGearSet)parentAssembly;
            // This runs in the constructor, before Load, so the counters and spinner values are in
            // place before the drive button is checked.
            PopulateControls();
        }

        /// <summary>
        /// Copies the model into the controls. Only the tooth spinners are guarded against
        /// recalculating, so the rotations assignment can still trigger UpdateValues.
        /// </summary>
        private void PopulateControls()
        {
            // The counters guard this panel's first changes, so a new panel starts them again.
            mechanism.update_index = new int[2];
            // NumericUpDown throws ArgumentOutOfRangeException for values outside its range, so
            // tooth counts must lie between 0 and 1000 here. A change fires numL1_ValueChanged,
            // which finds counter 0 and only increments it.
            this.numL1.Value = (decimal)mechanism.teeth_sun;
            this.numL2.Value = (decimal)mechanism.teeth_planet;
            // Set after the tooth counts, since its change writes all the spinners back.
            this.rotationNumber.Value = mechanism.Rotations;

            this.mainForm.BrowserForm.ClearControlsForNewSimulation();

            // textBox2 sits under "Minimum Value" and textBox1 under "Maximum Value".
            this.textBox2.Text = mechanism.InputJoint.JointValueMin.ToString();
            this.textBox1.Text = mechanism.InputJoint.JointValueMax.ToString();

            // textBox3 is the Velocity Ratio (Output/Input) box.
            this.textBox3.Text = mechanism.result.ToString();
        }

        /// <summary>
        /// The one recalculation path shared by the spinners and radio buttons: controls to model,
        /// model update, model to boxes, then the summary message.
        /// </summary>
        private void UpdateValues()
        {
            // The spinners have no decimal places, so whole tooth counts pass to double unchanged.
            mechanism.teeth_sun = (double)this.numL1.Value;
            mechanism.teeth_planet = (double)this.numL2.Value;

            // The ring tooth count is derived, not entered. At a common module the ring's pitch
            // diameter spans the sun plus two planets, so 30 sun teeth and 15 planet teeth give
            // 60. With both spinners between 0 and 1000, the ring ranges from 0 to 3000.
            mechanism.teeth_ring = mechanism.teeth_sun + 2 * mechanism.teeth_planet;

            // The spinner has no decimal places, so the cast to int drops nothing.
            mechanism.Rotations = (int)this.rotationNumber.Value;

            // This must run after the tooth counts and rotations are written and before the joint
            // range and result are read back. Otherwise the boxes show the previous state.
            mechanism.UpdateMechanism();

            this.textBox2.Text = mechanism.InputJoint.JointValueMin.ToString();
            this.textBox1.Text = mechanism.InputJoint.JointValueMax.ToString();
            
            textBox3.Text = mechanism.result.ToString();

            string message;
            string drive_type = "";
            string input = "";
            string output = "";
            string stationary = "";

            message = "PLANETARY GEAR-SET (AUTOMATIC TRANSMISSION)\n\n";

            // Each case sets all four strings. A drive type with no case leaves them empty in the
            // message.
            switch (mechanism.drive_type)
            {
                case DriveType.NEUTRAL:
                    drive_type = "Neutral\n"; input = "Sun gear\n";
                    output = "Planet carrier\n"; stationary = "None\n"; 
                    break;
                case DriveType.GEAR_REDUCTION_1:
                    drive_type = "Gear Reduction\n"; input = "Sun gear\n";
                    output = "Planet carrier\n"; stationary = "Ring gear\n";  
                    break;
                case DriveType.GEAR_REDUCTION_2:
                    drive_type = "Gear reduction\n"; input = "Ring gear\n";
                    output = "Planet carrier\n"; stationary = "Sun gear\n";
                    break;
                case DriveType.OVERDRIVE_1:
                    drive_type = "Overdrive\n"; input = "Planet carrier\n";
                    output = "Sun gear\n"; stationary = "Ring gear\n";
                    break;
                case DriveType.OVERDRIVE_2:
                    drive_type = "Overdrive\n"; input = "Planet carrier\n";
                    output = "Ring gear\n"; stationary = "Sun gear\n";                 
                    break;
                case DriveType.REVERSE:
                    drive_type = "Reverse\n"; input = "Sun gear\n";
                    output = "Ring gear\n";   stationary = "Planet carrier\n";
                    break;
                case DriveType.DIRECT_DRIVE:
                    drive_type = "Direct drive\n"; input = "Sun gear\n";
                    output = "Planet carrier\n";  stationary = "None; ring and sun gears locked together\n";  
                    break;
            }


            // Every piece ends in a newline, so each label starts its own line. For REVERSE the
            // text after the header is "DRIVE TYPE: Reverse", "INPUT: Sun gear", "OUTPUT: Ring
            // gear", "STATIONARY: Planet carrier", one per line.
            mainForm.MechanismForm.UpdateOutputMessage(message +
                "DRIVE TYPE: " + drive_type + 
                "INPUT: " + input + "OUTPUT: " + output + "STATIONARY: " + stationary, Color.Black);


            // Runs last, after the model, the boxes and the message are all current.
            base.UpdateValues();
        }

        private void numL1_ValueChanged(object sender, EventArgs e)
        {
            // The first change seen for each spinner only bumps its counter, so the value written
            // by PopulateControls does not trigger a recalculation. Every later change does. The
            // counters live on the mechanism, and PopulateControls clears them for each new panel.
            if (mechanism.update_index[0] != 0) { UpdateValues(); }
            else { mechanism.update_index[0]++; }
        }

        private void numL2_ValueChanged(object sender, EventArgs e)
        {
            // This is the same guard as the sun spinner, using index 1.
            if (mechanism.update_index[1] != 0) { UpdateValues(); }
            else { mechanism.update_index[1]++; }
        }

        /// <summary>
        /// popup is only created by the constructor that takes the main form.
        /// </summary>
        private void EnlargeImage_Click(object sender, EventArgs e)
        {
            popup.ShowWindow("Planetary Gear Set");
        }

        /// <summary>
        /// Unlike the tooth spinners this has no first-change guard, so the assignment in
        /// PopulateControls recalculates whenever Rotations differs from the spinner's starting
        /// value of 1.
        /// </summary>
        private void rotationNumber_ValueChanged(object sender, EventArgs e)
        {
            UpdateValues();
        }

        /// <summary>
        /// CheckedChanged fires on unchecking as well as checking, and Checked is not tested here,
        /// so switching buttons runs two of these seven handlers, each setting its drive type and
        /// recalculating.
        /// </summary>
        private void neutralButton_CheckedChanged(object sender, EventArgs e)
        {
            mechanism.drive_type = DriveType.NEUTRAL;
            UpdateValues();
        }

        private void gearReductionButton1_CheckedChanged(object sender, EventArgs e)
        {
            mechanism.drive_type = DriveType.GEAR_REDUCTION_1;
            UpdateValues();
        }

        private void gearReductionButton2_CheckedChanged(object sender, EventArgs e)
        {
            mechanism.drive_type = DriveType.GEAR_REDUCTION_2;
            UpdateValues();
        }

        private void overdriveButton1_CheckedChanged(object sender, EventArgs e)
        {
            mechanism.drive_type = DriveType.OVERDRIVE_1;
            UpdateValues();
        }

        private void overdriveButton2_CheckedChanged(object sender, EventArgs e)
        {
            mechanism.drive_type = DriveType.OVERDRIVE_2;
            UpdateValues();
        }

        private void reverseButton_CheckedChanged(object sender, EventArgs e)
        {
            mechanism.drive_type = DriveType.REVERSE;
            UpdateValues();
        }

        private void directDriveButton_CheckedChanged(object sender, EventArgs e)
        {
            mechanism.drive_type = DriveType.DIRECT_DRIVE;
            UpdateValues();
        }

        /// <summary>
        /// This shows the Neutral description because neutralButton starts checked. These strings
        /// repeat the NEUTRAL case in UpdateValues and must change with it. The button of the
        /// mechanism's drive type is checked last, so any other drive replaces this description.
        /// </summary>
        private void PlanetaryGearSetControls_Load(object sender, EventArgs e)
        {
            string message;
            string drive_type = "";
            string input = "";
            string output = "";
            string stationary = "";
            message = "PLANETARY GEAR-SET (AUTOMATIC TRANSMISSION)\n\n";
            drive_type = "Neutral\n";
             input = "Sun gear\n";
            output = "Planet carrier\n";
             stationary = "None\n";

             // The designer gives the panel a stretched layout, so the resource image fills its
             // 182 by 122 size.
             ImagePanel.BackgroundImage = Properties.Resources.PlanetaryGearSetInfo;

            // mainForm must already be set, so this needs the constructor that takes the main
            // form.
            mainForm.MechanismForm.UpdateOutputMessage(message +
                "DRIVE TYPE: " + drive_type +
                "INPUT: " + input + "OUTPUT: " + output + "STATIONARY: " + stationary, Color.Black);            

            // In DriveType order.
            RadioButton[] driveButtons = { neutralButton, gearReductionButton1, gearReductionButton2, overdriveButton1,
                                           overdriveButton2, reverseButton, directDriveButton };
            // Checking a different button fires its CheckedChanged handler, which recalculates and
            // replaces the neutral message. When the drive type is NEUTRAL the button is already
            // checked and nothing fires. A drive type value outside 0 to 6 throws
            // IndexOutOfRangeException.
            driveButtons[(int)mechanism.drive_type].Checked = true;
        }

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, as on the finalizer path, managed components are left alone
            // and only the base class runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanetaryGearSetControls));
            this.ImagePanel = new System.Windows.Forms.Panel();
            this.EnlargeImage = new System.Windows.Forms.Button();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rotationNumber = new System.Windows.Forms.NumericUpDown();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.numL2 = new System.Windows.Forms.NumericUpDown();
            this.numL1 = new System.Windows.Forms.NumericUpDown();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBox3 = new System.Windows.Forms.TextBox();
            this.directDriveButton = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.reverseButton = new System.Windows.Forms.RadioButton();
            this.overdriveButton2 = new System.Windows.Forms.RadioButton();
            this.overdriveButton1 = new System.Windows.Forms.RadioButton();
            this.gearReductionButton2 = new System.Windows.Forms.RadioButton();
            this.gearReductionButton1 = new System.Windows.Forms.RadioButton();
            this.neutralButton = new System.Windows.Forms.RadioButton();
            this.ImagePanel.SuspendLayout();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotationNumber)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numL2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numL1)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ImagePanel
            // 
            this.ImagePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ImagePanel.Controls.Add(this.EnlargeImage);
            this.ImagePanel.Location = new System.Drawing.Point(2, 2);
            this.ImagePanel.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.ImagePanel.Name = "ImagePanel";
            this.ImagePanel.Size = new System.Drawing.Size(182, 122);
            this.ImagePanel.TabIndex = 58;
            // 
            // EnlargeImage
            // 
            this.EnlargeImage.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("EnlargeImage.BackgroundImage")));
            this.EnlargeImage.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.EnlargeImage.Location = new System.Drawing.Point(145, 3);
            this.EnlargeImage.Name = "EnlargeImage";
            this.EnlargeImage.Size = new System.Drawing.Size(30, 30);
            this.EnlargeImage.TabIndex = 47;
            this.EnlargeImage.UseVisualStyleBackColor = true;
            this.EnlargeImage.Click += new System.EventHandler(this.EnlargeImage_Click);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rotationNumber);
            this.groupBox6.Controls.Add(this.textBox1);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.label38);
            this.groupBox6.Controls.Add(this.label37);
            this.groupBox6.Controls.Add(this.textBox2);
            this.groupBox6.Location = new System.Drawing.Point(292, 2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(103, 121);
            this.groupBox6.TabIndex = 57;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Input Joint";
            // 
            // rotationNumber
            // 
            this.rotationNumber.Location = new System.Drawing.Point(56, 94);
            this.rotationNumber.Name = "rotationNumber";
            this.rotationNumber.Size = new System.Drawing.Size(41, 20);
            this.rotationNumber.TabIndex = 64;
            this.rotationNumber.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.rotationNumber.ValueChanged += new System.EventHandler(this.rotationNumber_ValueChanged);
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(7, 71);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(91, 20);
            this.textBox1.TabIndex = 61;
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.Location = new System.Drawing.Point(4, 96);
            this.label18.Name = "label18";
            this.label18.Size = new System.Drawing.Size(52, 13);
            this.label18.TabIndex = 63;
            this.label18.Text = "Rotations";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.Location = new System.Drawing.Point(4, 18);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(78, 13);
            this.label38.TabIndex = 60;
            this.label38.Text = "Minimum Value";
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.Location = new System.Drawing.Point(4, 56);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(81, 13);
            this.label37.TabIndex = 59;
            this.label37.Text = "Maximum Value";
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point(7, 35);
            this.textBox2.Name = "textBox2";
            this.textBox2.ReadOnly = true;
            this.textBox2.Size = new System.Drawing.Size(91, 20);
            this.textBox2.TabIndex = 62;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label11);
            this.groupBox1.Controls.Add(this.numL2);
            this.groupBox1.Controls.Add(this.numL1);
            this.groupBox1.Location = new System.Drawing.Point(187, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(98, 121);
            this.groupBox1.TabIndex = 56;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Parameters";
            // 
            // label12
            // 
            this.label12.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(1, 69);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(97, 13);
            this.label12.TabIndex = 0;
            this.label12.Text = "Planet Gear Teeth:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(6, 25);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(86, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Sun Gear Teeth:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // numL2
            // 
            this.numL2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numL2.Increment = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numL2.Location = new System.Drawing.Point(21, 86);
            this.numL2.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numL2.Name = "numL2";
            this.numL2.Size = new System.Drawing.Size(56, 18);
            this.numL2.TabIndex = 42;
            this.numL2.ValueChanged += new System.EventHandler(this.numL2_ValueChanged);
            // 
            // numL1
            // 
            this.numL1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numL1.Increment = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numL1.Location = new System.Drawing.Point(21, 42);
            this.numL1.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.numL1.Name = "numL1";
            this.numL1.Size = new System.Drawing.Size(56, 18);
            this.numL1.TabIndex = 42;
            this.numL1.ValueChanged += new System.EventHandler(this.numL1_ValueChanged);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.reverseButton);
            this.groupBox2.Controls.Add(this.textBox3);
            this.groupBox2.Controls.Add(this.directDriveButton);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.overdriveButton2);
            this.groupBox2.Controls.Add(this.overdriveButton1);
            this.groupBox2.Controls.Add(this.gearReductionButton2);
            this.groupBox2.Controls.Add(this.gearReductionButton1);
            this.groupBox2.Controls.Add(this.neutralButton);
            this.groupBox2.Location = new System.Drawing.Point(400, 2);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(206, 121);
            this.groupBox2.TabIndex = 65;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Drive Selection and Result";
            // 
            // textBox3
            // 
            this.textBox3.Location = new System.Drawing.Point(118, 75);
            this.textBox3.MaxLength = 4;
            this.textBox3.Name = "textBox3";
            this.textBox3.ReadOnly = true;
            this.textBox3.Size = new System.Drawing.Size(84, 20);
            this.textBox3.TabIndex = 67;
            // 
            // directDriveButton
            // 
            this.directDriveButton.AutoSize = true;
            this.directDriveButton.Location = new System.Drawing.Point(6, 102);
            this.directDriveButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.directDriveButton.Name = "directDriveButton";
            this.directDriveButton.Size = new System.Drawing.Size(81, 17);
            this.directDriveButton.TabIndex = 6;
            this.directDriveButton.Text = "Direct Drive";
            this.directDriveButton.UseVisualStyleBackColor = true;
            this.directDriveButton.CheckedChanged += new System.EventHandler(this.directDriveButton_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(122, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 26);
            this.label1.TabIndex = 66;
            this.label1.Text = "Velocity Ratio \r\n(Output/Input):\r\n";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // reverseButton
            // 
            this.reverseButton.AutoSize = true;
            this.reverseButton.Location = new System.Drawing.Point(6, 88);
            this.reverseButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.reverseButton.Name = "reverseButton";
            this.reverseButton.Size = new System.Drawing.Size(65, 17);
            this.reverseButton.TabIndex = 5;
            this.reverseButton.Text = "Reverse";
            this.reverseButton.UseVisualStyleBackColor = true;
            this.reverseButton.CheckedChanged += new System.EventHandler(this.reverseButton_CheckedChanged);
            // 
            // overdriveButton2
            // 
            this.overdriveButton2.AutoSize = true;
            this.overdriveButton2.Location = new System.Drawing.Point(6, 73);
            this.overdriveButton2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.overdriveButton2.Name = "overdriveButton2";
            this.overdriveButton2.Size = new System.Drawing.Size(80, 17);
            this.overdriveButton2.TabIndex = 4;
            this.overdriveButton2.Text = "Overdrive 2";
            this.overdriveButton2.UseVisualStyleBackColor = true;
            this.overdriveButton2.CheckedChanged += new System.EventHandler(this.overdriveButton2_CheckedChanged);
            // 
            // overdriveButton1
            // 
            this.overdriveButton1.AutoSize = true;
            this.overdriveButton1.Location = new System.Drawing.Point(6, 58);
            this.overdriveButton1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.overdriveButton1.Name = "overdriveButton1";
            this.overdriveButton1.Size = new System.Drawing.Size(80, 17);
            this.overdriveButton1.TabIndex = 3;
            this.overdriveButton1.Text = "Overdrive 1";
            this.overdriveButton1.UseVisualStyleBackColor = true;
            this.overdriveButton1.CheckedChanged += new System.EventHandler(this.overdriveButton1_CheckedChanged);
            // 
            // gearReductionButton2
            // 
            this.gearReductionButton2.AutoSize = true;
            this.gearReductionButton2.Location = new System.Drawing.Point(6, 44);
            this.gearReductionButton2.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gearReductionButton2.Name = "gearReductionButton2";
            this.gearReductionButton2.Size = new System.Drawing.Size(109, 17);
            this.gearReductionButton2.TabIndex = 2;
            this.gearReductionButton2.Text = "Gear Reduction 2";
            this.gearReductionButton2.UseVisualStyleBackColor = true;
            this.gearReductionButton2.CheckedChanged += new System.EventHandler(this.gearReductionButton2_CheckedChanged);
            // 
            // gearReductionButton1
            // 
            this.gearReductionButton1.AutoSize = true;
            this.gearReductionButton1.Location = new System.Drawing.Point(6, 29);
            this.gearReductionButton1.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.gearReductionButton1.Name = "gearReductionButton1";
            this.gearReductionButton1.Size = new System.Drawing.Size(109, 17);
            this.gearReductionButton1.TabIndex = 1;
            this.gearReductionButton1.Text = "Gear Reduction 1";
            this.gearReductionButton1.UseVisualStyleBackColor = true;
            this.gearReductionButton1.CheckedChanged += new System.EventHandler(this.gearReductionButton1_CheckedChanged);
            // 
            // neutralButton
            // 
            this.neutralButton.AutoSize = true;
            this.neutralButton.Checked = true;
            this.neutralButton.Location = new System.Drawing.Point(6, 15);
            this.neutralButton.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.neutralButton.Name = "neutralButton";
            this.neutralButton.Size = new System.Drawing.Size(59, 17);
            this.neutralButton.TabIndex = 0;
            this.neutralButton.TabStop = true;
            this.neutralButton.Text = "Neutral";
            this.neutralButton.UseVisualStyleBackColor = true;
            this.neutralButton.CheckedChanged += new System.EventHandler(this.neutralButton_CheckedChanged);
            // 
            // PlanetaryGearSetControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.ImagePanel);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox1);
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "PlanetaryGearSetControls";
            this.Size = new System.Drawing.Size(616, 128);
            this.Load += new System.EventHandler(this.PlanetaryGearSetControls_Load);
            this.ImagePanel.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotationNumber)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numL2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numL1)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel ImagePanel;
        private System.Windows.Forms.Button EnlargeImage;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        /// <summary>
        /// Planet tooth count, 0 to 1000 in steps of 3, guarded by update_index[1].
        /// </summary>
        private System.Windows.Forms.NumericUpDown numL2;
        /// <summary>
        /// Sun tooth count, 0 to 1000 in steps of 3, guarded by update_index[0].
        /// </summary>
        private System.Windows.Forms.NumericUpDown numL1;
        /// <summary>
        /// Uses the NumericUpDown default range of 0 to 100 and starts at 1, so a stored Rotations
        /// above 100 throws when PopulateControls assigns it.
        /// </summary>
        private System.Windows.Forms.NumericUpDown rotationNumber;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton directDriveButton;
        private System.Windows.Forms.RadioButton reverseButton;
        private System.Windows.Forms.RadioButton overdriveButton2;
        private System.Windows.Forms.RadioButton overdriveButton1;
        private System.Windows.Forms.RadioButton gearReductionButton2;
        private System.Windows.Forms.RadioButton gearReductionButton1;
        private System.Windows.Forms.RadioButton neutralButton;
        /// <summary>
        /// Read-only velocity ratio box. MaxLength limits only typing, so a longer ratio string set
        /// from code still shows in full.
        /// </summary>
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label1;
    }
}
