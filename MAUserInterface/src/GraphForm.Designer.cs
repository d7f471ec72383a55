namespace MAUserInterface
{
    partial class GraphForm
    {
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
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.zgControl = new ZedGraph.ZedGraphControl();
            this.SuspendLayout();
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
            // 
            // zgControl
            // 
            this.zgControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.zgControl.AutoValidate = System.Windows.Forms.AutoValidate.EnablePreventFocusChange;
            this.zgControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zgControl.IsAntiAlias = true;
            this.zgControl.Location = new System.Drawing.Point(0, 0);
            this.zgControl.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.zgControl.Name = "zgControl";
            this.zgControl.ScrollGrace = 0D;
            this.zgControl.ScrollMaxX = 0D;
            this.zgControl.ScrollMaxY = 0D;
            this.zgControl.ScrollMaxY2 = 0D;
            this.zgControl.ScrollMinX = 0D;
            this.zgControl.ScrollMinY = 0D;
            this.zgControl.ScrollMinY2 = 0D;
            this.zgControl.Size = new System.Drawing.Size(522, 468);
            this.zgControl.TabIndex = 0;
            // 
            // GraphForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(522, 468);
            this.Controls.Add(this.zgControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Name = "GraphForm";
            this.Text = "Graph";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private ZedGraph.ZedGraphControl zgControl;
    }
}
