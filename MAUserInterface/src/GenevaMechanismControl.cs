/*
 * A Windows Forms panel that edits a Geneva mechanism's radius, segment count and rotation count,
 * and shows its input joint range read-only. The MechAnalyzer constructor binds the panel to the
 * globally active mechanism and fills the inputs from it. A change to any of the three numeric
 * inputs writes all three into the model, rebuilds it, copies the results back into the controls
 * and then runs the base class update. On load, the panel sets its info image and posts a caption
 * to the main form; the enlarge button opens the popup image window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MAModel;
using MAUserInterface.Mechanisms;
using MAUserInterface.Properties;

namespace MAUserInterface
{
	public class GenevaMechanismControl : MAUserControl
	{
		/// <summary>
		/// The same object as parentAssembly, typed as GenevaMechanism so its Geneva properties can
		/// be reached.
		/// </summary>
		private GenevaMechanism mechanism;

		private Panel panel5;

		private Button EnlargeImage;

		private GroupBox groupBox3;

		private TextBox txtInputJointMax;

		private TextBox txtInputJointMin;

		private Label label20;

		private Label label19;

		private GroupBox groupBox2;

		private GroupBox groupBox1;

		private NumericUpDown numberRotations;

		private NumericUpDown numL2;

		private Label label18;

		private Label label12;

		private Label label11;

		private NumericUpDown numL1;

		private IContainer components = null;

		/// <summary>
		/// Leaves mechanism, mainForm and popup unset and never populates the controls.
		/// </summary>
		public GenevaMechanismControl()
		{
			InitializeComponent();
		}

		public GenevaMechanismControl(MechAnalyzer _mainForm)
		{
			InitializeComponent();
			popup = new ImageWindow("Geneva");

			mainForm = _mainForm;
			parentAssembly = MAGlobalClass.ActiveMechanism;
			// Throws InvalidCastException unless the active mechanism is a GenevaMechanism.
			mechanism = (GenevaMechanism)parentAssembly;
			PopulateControls();
		}

		private void PopulateControls()
		{
			// Assigning Value throws ArgumentOutOfRangeException when the model value lies outside
			// the control's Minimum..Maximum (0 to 1000 for the radius). Each assignment writes all
			// three inputs back, so the model's values are read before the first one is set.
			decimal segments = mechanism.Segments, rotations = mechanism.Rotations;
			numL1.Value = (decimal)mechanism.Radius;
			numL2.Value = segments;
			numberRotations.Value = rotations;

			// These read-only boxes are refreshed on every update, so they follow the range of the
			// rebuilt mechanism.
			txtInputJointMin.Text = mechanism.InputJoint.JointValueMin.ToString();
			txtInputJointMax.Text = mechanism.InputJoint.JointValueMax.ToString();
		}

		private void numL1_ValueChanged(object sender, EventArgs e)
		{
			UpdateValues();
		}

		private void numL2_ValueChanged(object sender, EventArgs e)
		{
			UpdateValues();
		}

		private void UpdateValues()
		{

			// Every change pushes all three inputs, not just the one that fired.
			mechanism.Radius = (double)numL1.Value;
			mechanism.Segments = (int)numL2.Value;
			mechanism.Rotations = (int)numberRotations.Value;
			mechanism.UpdateMechanism();
		

			// Writes the rebuilt mechanism's values back and refreshes the input joint range.
			// NumericUpDown raises ValueChanged only when a value actually differs, so this
			// re-enters UpdateValues only if UpdateMechanism altered an input.
			PopulateControls();
			// Runs only after the model has been rebuilt and the controls have been refreshed.
			base.UpdateValues();
		}
		private void numberRotationsChanged(object sender, EventArgs e)
		{
            UpdateValues();
		}

        private void EnlargeImage_Click(object sender, EventArgs e)
        {
            popup.ShowWindow("Geneva Mechanism");
        }

        private void GenevaMechanismControl_Load(object sender, EventArgs e)
        {
            panel5.BackgroundImage = Resources.GenevaInfo;
            mainForm.MechanismForm.UpdateOutputMessage("Geneva\nMECHANISM", Color.Black);
        }
        
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// numL1 starts at 0.1, steps by 0.001 and allows 0 to 1000. Each Value is set before its
		/// ValueChanged handler is attached, so no handler runs while mechanism is still null.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(GenevaMechanismControl));
			groupBox1 = new GroupBox();
			numberRotations = new NumericUpDown();
			numL2 = new NumericUpDown();
			label18 = new Label();
			label12 = new Label();
			label11 = new Label();
			numL1 = new NumericUpDown();
			panel5 = new Panel();
			EnlargeImage = new Button();
			groupBox3 = new GroupBox();
			txtInputJointMax = new TextBox();
			txtInputJointMin = new TextBox();
			label20 = new Label();
			label19 = new Label();
			groupBox2 = new GroupBox();
			groupBox1.SuspendLayout();
			numberRotations.BeginInit();
			numL2.BeginInit();
			numL1.BeginInit();
			panel5.SuspendLayout();
			groupBox3.SuspendLayout();
			SuspendLayout();
			groupBox1.Controls.Add(numberRotations);
			groupBox1.Controls.Add(numL2);
			groupBox1.Controls.Add(label18);
			groupBox1.Controls.Add(label12);
			groupBox1.Controls.Add(label11);
			groupBox1.Controls.Add(numL1);
			groupBox1.Location = new Point(194, 5);
			groupBox1.Name = "groupBox1";
			groupBox1.Size = new Size(180, 126);
			groupBox1.TabIndex = 51;
			groupBox1.TabStop = false;
			groupBox1.Text = "Parameters";
			numberRotations.Location = new Point(68, 88);
			numberRotations.Name = "numberRotations";
			numberRotations.Size = new Size(56, 20);
			numberRotations.TabIndex = 46;
			numberRotations.Value = 1m;
			numberRotations.ValueChanged += new EventHandler(numberRotationsChanged);
			numL2.Location = new Point(68, 44);
			numL2.Name = "numL2";
			numL2.Size = new Size(56, 20);
			numL2.TabIndex = 45;
			numL2.Value = 4m;
			numL2.ValueChanged += new EventHandler(numL2_ValueChanged);
			label18.AutoSize = true;
			label18.Location = new Point(6, 82);
			label18.Name = "label18";
			label18.Size = new Size(56, 26);
			label18.TabIndex = 43;
			label18.Text = "Number of\r\nRotations";
			label12.AutoSize = true;
			label12.Location = new Point(6, 44);
			label12.Name = "label12";
			label12.Size = new Size(54, 13);
			label12.TabIndex = 0;
			label12.Text = "Segments";
			label11.AutoSize = true;
			label11.Location = new Point(6, 20);
			label11.Name = "label11";
			label11.Size = new Size(40, 13);
			label11.TabIndex = 0;
			label11.Text = "Radius";
			numL1.DecimalPlaces = 4;
			numL1.Font = new Font("Microsoft Sans Serif", 7f, FontStyle.Bold, GraphicsUnit.Point, 0);
			numL1.Increment = new decimal(new int[4]{1,0,0,196608});
			numL1.Location = new Point(68, 15);
			numL1.Maximum = new decimal(new int[4]{1000,0,0,0});
			numL1.Name = "numL1";
			numL1.Size = new Size(56, 18);
			numL1.TabIndex = 42;
			numL1.Value = new decimal(new int[4]{1,0,0,65536});
			numL1.ValueChanged += new EventHandler(numL1_ValueChanged);
			panel5.BackgroundImageLayout = ImageLayout.Stretch;
			panel5.BorderStyle = BorderStyle.Fixed3D;
			panel5.Controls.Add(EnlargeImage);
			panel5.Location = new Point(5, 9);
			panel5.Name = "panel5";
			panel5.Size = new Size(182, 122);
			panel5.TabIndex = 50;
			EnlargeImage.BackgroundImage = (Image)resources.GetObject("EnlargeImage.BackgroundImage");
			EnlargeImage.BackgroundImageLayout = ImageLayout.Stretch;
			EnlargeImage.Location = new Point(145, 1);
			EnlargeImage.Name = "EnlargeImage";
			EnlargeImage.Size = new Size(30, 30);
			EnlargeImage.TabIndex = 50;
			EnlargeImage.UseVisualStyleBackColor = true;
			EnlargeImage.Click += new EventHandler(EnlargeImage_Click);
			groupBox3.Controls.Add(txtInputJointMax);
			groupBox3.Controls.Add(txtInputJointMin);
			groupBox3.Controls.Add(label20);
			groupBox3.Controls.Add(label19);
			groupBox3.Location = new Point(380, 6);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new Size(125, 125);
			groupBox3.TabIndex = 53;
			groupBox3.TabStop = false;
			groupBox3.Text = "Input Joint";
			txtInputJointMax.Location = new Point(15, 81);
			txtInputJointMax.Name = "txtInputJointMax";
			txtInputJointMax.ReadOnly = true;
			txtInputJointMax.Size = new Size(100, 20);
			txtInputJointMax.TabIndex = 1;
			txtInputJointMin.Location = new Point(15, 40);
			txtInputJointMin.Name = "txtInputJointMin";
			txtInputJointMin.ReadOnly = true;
			txtInputJointMin.Size = new Size(100, 20);
			txtInputJointMin.TabIndex = 1;
			label20.AutoSize = true;
			label20.Location = new Point(12, 66);
			label20.Name = "label20";
			label20.Size = new Size(81, 13);
			label20.TabIndex = 0;
			label20.Text = "Maximum Value";
			label19.AutoSize = true;
			label19.Location = new Point(12, 23);
			label19.Name = "label19";
			label19.Size = new Size(78, 13);
			label19.TabIndex = 0;
			label19.Text = "Minimum Value";
			groupBox2.Location = new Point(511, 5);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new Size(131, 126);
			groupBox2.TabIndex = 52;
			groupBox2.TabStop = false;
			groupBox2.Text = "Options";
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(groupBox1);
			Controls.Add(panel5);
			Controls.Add(groupBox3);
			Controls.Add(groupBox2);
			Name = "GenevaMechanismControl";
			Size = new Size(649, 134);
			Load += new EventHandler(GenevaMechanismControl_Load);
			groupBox1.ResumeLayout(false);
			groupBox1.PerformLayout();
			numberRotations.EndInit();
			numL2.EndInit();
			numL1.EndInit();
			panel5.ResumeLayout(false);
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			ResumeLayout(false);
		}
	}
}
