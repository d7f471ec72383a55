/*
 * Edits a differential gear set: the constructor takes the active mechanism from MAGlobalClass,
 * casts it and fills the controls from it. The direction track bar (0–500) and the numeric box
 * (0–1) mirror each other and both stand for L. Confirm, or any change in the rotation count,
 * writes L and Rotations into the mechanism, recomputes it and shows the input joint's new minimum
 * and maximum before handing on to the base class. On load the control shows its picture and a
 * title in the main form, and the button on the picture opens a larger image window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MAModel;

namespace MAUserInterface.Mechanisms
{
	/// <summary>
	/// Summary description for DifferentialGearSetControls.
	/// </summary>
    public class DifferentialGearSetControls : MAUserInterface.Mechanisms.MAUserControl
    {
        /// <summary>
        /// Same object as parentAssembly under its concrete type, so L, Rotations and InputJoint
        /// are reached without casting again.
        /// </summary>
        private MAModel.DifferentialGearSet mechanism;

        private System.Windows.Forms.Button EnlargeImage;
        private System.Windows.Forms.Panel ImagePanel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label labelRight;
        private System.Windows.Forms.Label labelLeft;
        private System.Windows.Forms.TrackBar directionTrackBar;
        private System.Windows.Forms.Button directionButton;
        private System.Windows.Forms.NumericUpDown numL1;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.NumericUpDown rotationNumber;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.TextBox textBox2;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  This constructor is used during editing in the Designer view.
        /// </summary>
        public DifferentialGearSetControls()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        public DifferentialGearSetControls(MechAnalyzer _mainForm)
        {
            InitializeComponent();

            //add the popup image window. The paramter "DifferentialGearSet' is whatever the show string is. It's used to look at the filename.
            popup = new ImageWindow("DifferentialGearSet");

            mainForm = _mainForm;
            parentAssembly = MAGlobalClass.ActiveMechanism;
            // Throws InvalidCastException if the active mechanism is not a DifferentialGearSet.
            mechanism = (DifferentialGearSet)parentAssembly;

            // Must come last: it uses mainForm and mechanism, and writes into controls that
            // InitializeComponent creates.
            PopulateControls();
        }

        void PopulateControls()
        {
            mainForm.BrowserForm.ClearControlsForNewSimulation();
            // Inverse of the mapping in UpdateValues, so L = 0.5 sets 250. L must lie in 0–1,
            // because TrackBar rejects values outside 0–500. Setting Value raises ValueChanged,
            // which also brings numL1 into line.
            directionTrackBar.Value = (int)(mechanism.L * 500);
            
            // textBox2 sits under "Minimum Value" and textBox1 under "Maximum Value".
            textBox2.Text = mechanism.InputJoint.JointValueMin.ToString();
            textBox1.Text = mechanism.InputJoint.JointValueMax.ToString();
        }

        void UpdateValues()
        {
            // Maps the 0–500 track bar onto 0–1 in steps of 0.002, so 250 gives 0.5. The double
            // cast prevents integer division.
            mechanism.L = (double)directionTrackBar.Value / 500;
            // The decimal is cast to int, so only whole rotations reach the mechanism.
            mechanism.Rotations = (int)rotationNumber.Value;

            // L and Rotations must be set before recomputing, and the range is read only
            // afterwards so the boxes show the new limits.
            mechanism.UpdateMechanism();

            textBox2.Text = mechanism.InputJoint.JointValueMin.ToString();
            textBox1.Text = mechanism.InputJoint.JointValueMax.ToString();

            // Runs after the mechanism has been recomputed, so the base class sees the new state.
            base.UpdateValues();
        }


        private void directionTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // These two handlers mirror each other. Assigning an unchanged Value raises no
            // ValueChanged, so the pair stops after one round.
            this.numL1.Value = (decimal)this.directionTrackBar.Value / 500;
        }

        /// <summary>
        /// Applies only when clicked, so dragging the track bar alone changes nothing in the
        /// mechanism.
        /// </summary>
        private void directionButton_Click(object sender, EventArgs e)
        {
            UpdateValues();
        }

        private void numL1_ValueChanged(object sender, EventArgs e)
        {
            // Truncates to the track bar's step: 0.0035 × 500 = 1.75 becomes 1.
            this.directionTrackBar.Value = (int)(this.numL1.Value * 500);
        }



        private void rotationNumber_ValueChanged(object sender, EventArgs e)
        {
            // Applies at once, including whatever direction the track bar currently holds, without
            // waiting for Confirm.
            UpdateValues();
        }

        private void DifferentialGearSetControls_Load(object sender, EventArgs e)
        {
            this.ImagePanel.BackgroundImage = MAUserInterface.Properties.Resources.Differential;

            // Shows the mechanism's title in black in the mechanism form's output message.
            mainForm.MechanismForm.UpdateOutputMessage("DIFFERENTIAL GEAR-SET", Color.Black);

        }

        private void EnlargeImage_Click(object sender, EventArgs e)
        { 
            popup.ShowWindow("Differential Gear Set");
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are released only on an explicit Dispose; the base class is disposed in
            // either case.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DifferentialGearSetControls));
            this.ImagePanel = new System.Windows.Forms.Panel();
            this.EnlargeImage = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.numL1 = new System.Windows.Forms.NumericUpDown();
            this.directionButton = new System.Windows.Forms.Button();
            this.labelRight = new System.Windows.Forms.Label();
            this.labelLeft = new System.Windows.Forms.Label();
            this.directionTrackBar = new System.Windows.Forms.TrackBar();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rotationNumber = new System.Windows.Forms.NumericUpDown();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label18 = new System.Windows.Forms.Label();
            this.label38 = new System.Windows.Forms.Label();
            this.label37 = new System.Windows.Forms.Label();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.ImagePanel.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numL1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.directionTrackBar)).BeginInit();
            this.groupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotationNumber)).BeginInit();
            this.SuspendLayout();
            // 
            // ImagePanel
            // 
            this.ImagePanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ImagePanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.ImagePanel.Controls.Add(this.EnlargeImage);
            this.ImagePanel.Location = new System.Drawing.Point(2, 2);
            this.ImagePanel.Margin = new System.Windows.Forms.Padding(2);
            this.ImagePanel.Name = "ImagePanel";
            this.ImagePanel.Size = new System.Drawing.Size(182, 122);
            this.ImagePanel.TabIndex = 59;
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
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.numL1);
            this.groupBox1.Controls.Add(this.directionButton);
            this.groupBox1.Controls.Add(this.labelRight);
            this.groupBox1.Controls.Add(this.labelLeft);
            this.groupBox1.Controls.Add(this.directionTrackBar);
            this.groupBox1.Location = new System.Drawing.Point(296, 3);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(2);
            this.groupBox1.Size = new System.Drawing.Size(176, 120);
            this.groupBox1.TabIndex = 60;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Turn Direction";
            // 
            // numL1
            // 
            this.numL1.DecimalPlaces = 3;
            this.numL1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numL1.Increment = new decimal(new int[] {
            2,
            0,
            0,
            196608});
            this.numL1.Location = new System.Drawing.Point(62, 64);
            this.numL1.Maximum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numL1.Name = "numL1";
            this.numL1.Size = new System.Drawing.Size(56, 18);
            this.numL1.TabIndex = 43;
            this.numL1.ValueChanged += new System.EventHandler(this.numL1_ValueChanged);
            // 
            // directionButton
            // 
            this.directionButton.Location = new System.Drawing.Point(62, 85);
            this.directionButton.Margin = new System.Windows.Forms.Padding(2);
            this.directionButton.Name = "directionButton";
            this.directionButton.Size = new System.Drawing.Size(56, 23);
            this.directionButton.TabIndex = 3;
            this.directionButton.Text = "Confirm";
            this.directionButton.UseVisualStyleBackColor = true;
            this.directionButton.Click += new System.EventHandler(this.directionButton_Click);
            // 
            // labelRight
            // 
            this.labelRight.AutoSize = true;
            this.labelRight.Location = new System.Drawing.Point(132, 46);
            this.labelRight.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelRight.Name = "labelRight";
            this.labelRight.Size = new System.Drawing.Size(32, 13);
            this.labelRight.TabIndex = 2;
            this.labelRight.Text = "Right";
            this.labelRight.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // labelLeft
            // 
            this.labelLeft.AutoSize = true;
            this.labelLeft.Location = new System.Drawing.Point(14, 46);
            this.labelLeft.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelLeft.Name = "labelLeft";
            this.labelLeft.Size = new System.Drawing.Size(25, 13);
            this.labelLeft.TabIndex = 1;
            this.labelLeft.Text = "Left";
            // 
            // directionTrackBar
            // 
            this.directionTrackBar.LargeChange = 1;
            this.directionTrackBar.Location = new System.Drawing.Point(4, 20);
            this.directionTrackBar.Margin = new System.Windows.Forms.Padding(2);
            this.directionTrackBar.Maximum = 500;
            this.directionTrackBar.Name = "directionTrackBar";
            this.directionTrackBar.Size = new System.Drawing.Size(166, 45);
            this.directionTrackBar.TabIndex = 0;
            this.directionTrackBar.TickFrequency = 10;
            this.directionTrackBar.ValueChanged += new System.EventHandler(this.directionTrackBar_ValueChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.rotationNumber);
            this.groupBox6.Controls.Add(this.textBox1);
            this.groupBox6.Controls.Add(this.label18);
            this.groupBox6.Controls.Add(this.label38);
            this.groupBox6.Controls.Add(this.label37);
            this.groupBox6.Controls.Add(this.textBox2);
            this.groupBox6.Location = new System.Drawing.Point(188, 2);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(103, 121);
            this.groupBox6.TabIndex = 61;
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
            // DifferentialGearSetControls
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.ImagePanel);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DifferentialGearSetControls";
            this.Size = new System.Drawing.Size(477, 128);
            this.Load += new System.EventHandler(this.DifferentialGearSetControls_Load);
            this.ImagePanel.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numL1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.directionTrackBar)).EndInit();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotationNumber)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
	}
}
