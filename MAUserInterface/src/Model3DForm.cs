/*
 * Hosts an OpenTK GLControl in a dockable pane and hands its drawing to an MAWorld. The world is
 * created only in the control's Load handler, which also publishes it as MAGlobalClass.World;
 * resize and paint wait for that through glLoaded, while the mouse handlers and public methods
 * expect Load to have run already. Drags and the wheel change pan, rotation and zoomlevel, then
 * redraw through UpdateWorld, which copies zoomlevel into the world, renders and swaps buffers. A
 * context menu item writes the current view to a PNG file.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;
using MAModel;

namespace MAUserInterface
{
    /// <summary>
    /// Summary description for Model3DForm.
    /// </summary>
    public class Model3DForm : DockContent
    {
        private MechAnalyzer mainForm;

        public MechAnalyzer MainForm
        {
            get { return mainForm; }
        }

        private MAWorld world;
        private bool glLoaded = false;

        /// <summary>
        /// Zoom factor kept on the form and copied into the world before each render, so changes
        /// take effect only at the next redraw.
        /// </summary>
        public double zoomlevel = 1.0;
        /// <summary>
        /// Picks one of the six preset angles in Perspectives; any other value leaves the rotation
        /// as it is.
        /// </summary>
        public int view = 1;
        public bool Pan = true;
        public bool Orbit = false;

        private const float ZoomSenstivity = 0.96f;

        /// <summary>
        /// Last cursor position in screen coordinates, taken from Cursor.Position rather than the
        /// event, so each move applies only the distance since the previous event.
        /// </summary>
        private int mouseX;
        private int mouseY;


        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private GLControl glControl;
        private ContextMenuStrip glControlContextMenu;
        private ToolStripMenuItem saveAsImage;
        public Model3DForm(MechAnalyzer _mainForm)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            mainForm = _mainForm;
            glControl.CreateControl();
        }

        public void UpdateWorld()
        {
            world.zoomlevel = zoomlevel;
            world.RenderScene();
            // RenderScene draws into the back buffer; the swap is what makes it visible.
            glControl.SwapBuffers();
        }

        private void onGLResize(object sender, EventArgs e)
        {
            // Resize can fire before the control's Load, when world is still null.
            if (!glLoaded) return;
            world.OnResize(glControl.Width, glControl.Height);
        }

        public void UpdateView(bool updateCamera = true)
        {
            world.SetView(glControl.Width, glControl.Height, updateCamera);
            UpdateWorld();
        }

        private void onGLLoad(object sender, EventArgs e)
        {
            glLoaded = true;
            world = new MAWorld();
            world.InitGL();
            world.SetView(glControl.Width, glControl.Height, true);
            
            MAGlobalClass.World = world;
        }

        private void onGLPaint(object sender, PaintEventArgs e)
        {
            if (!glLoaded) return;
            UpdateWorld();
        }

        private void Model3DForm_Load(object sender, EventArgs e)
        {
        }

        private void glControl_MouseMove(object sender, MouseEventArgs e)
        { 
            // Dragging right by 10 pixels lowers Panx by 10, and dragging down by 10 raises Pany
            // by 10, since screen Y grows downward.
            if (Pan == true && e.Button == MouseButtons.Left)
            {
                world.Panx = world.Panx - (Cursor.Position.X - mouseX);
                world.Pany = world.Pany + (Cursor.Position.Y - mouseY);
                mouseX = Cursor.Position.X;
                mouseY = Cursor.Position.Y;
            }

            // When Pan is also set, the block above has already moved mouseX and mouseY to the
            // cursor, so this one adds no rotation.
            if (Orbit == true && e.Button == MouseButtons.Left)
            {
                world.Rotationy = world.Rotationy + (Cursor.Position.X - mouseX);
                world.Rotationx = world.Rotationx + (Cursor.Position.Y - mouseY);
                mouseX = Cursor.Position.X;
                mouseY = Cursor.Position.Y;
            }

            // The middle button orbits whatever Pan and Orbit say.
            if (e.Button == MouseButtons.Middle)
            {
                world.Rotationy = world.Rotationy + (Cursor.Position.X - mouseX);
                world.Rotationx = world.Rotationx + (Cursor.Position.Y - mouseY);
                mouseX = Cursor.Position.X;
                mouseY = Cursor.Position.Y;
            }

            // Redraws on every move, even with no button held.
            UpdateWorld();
        }

        private void glControl_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the drag start so the first MouseMove measures from here; a left press with
            // both flags off stores nothing.
            if ((Pan == true || Orbit == true) || e.Button == MouseButtons.Middle)
            {
                mouseX = Cursor.Position.X;
                mouseY = Cursor.Position.Y;
            }
        }

        private void glControl_MouseWheel(object sender, MouseEventArgs e)
        {
            // Both operands are int, so the division truncates: 120 gives 1 and a partial notch of
            // 60 gives 0.
            double lines = e.Delta / SystemInformation.MouseWheelScrollDelta;
            // Each notch scales by 5 percent: one notch up gives zoomlevel × 1.05, two notches
            // down give × 0.95² = 0.9025.
            zoomlevel *= Math.Pow(1 + Math.Sign(lines) * 5.0/ 100.0, Math.Abs(lines));
            UpdateWorld();
        }

        /// <summary>
        /// Sets the lowercase rotation fields directly, unlike the mouse handlers, which go through
        /// the Rotation properties.
        /// </summary>
        public void Perspectives()
        {
            switch (view)
            {
                case 1:
                    world.rotationx = 0;
                    world.rotationy = 0;
                    break;
                case 2:
                    world.rotationx = 90;
                    world.rotationy = 0;
                    break;
                case 3:
                    world.rotationx = 0;
                    world.rotationy = -90;
                    break;
                case 4:
                    world.rotationx = 35;
                    world.rotationy = 45;
                    break;
                case 5:
                    world.rotationx = 0;
                    world.rotationy = 90;
                    break;
                case 6:
                    world.rotationx = -90;
                    world.rotationy = 0;
                    break;
            }
            UpdateWorld();
        }

        public void RefreshWorld(double _panXmech, double _panYmech)
        {
            // Pan values are truncated to int, and X is shifted by 100; rotation goes back to
            // zero, and nothing is redrawn until the next UpdateWorld.
            world.Panx = 100+(int)_panXmech;
            world.Pany = (int)_panYmech;
            world.Rotationx = 0;
            world.Rotationy = 0;
        }

        /// <summary>
        /// Asks for a file name and saves what the view shows there as a PNG image.
        /// </summary>
        public void SaveViewAsImage()
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "PNG image (*.png)|*.png";
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    SaveViewAsImage(dialog.FileName);
                }
            }
        }

        /// <summary>
        /// Renders the scene and reads it back from the back buffer before the swap. OpenGL gives
        /// the rows bottom up, so the bitmap is flipped.
        /// </summary>
        internal void SaveViewAsImage(string _fileName)
        {
            // Renders as UpdateWorld does but reads the pixels back before swapping, while the
            // frame is still in the back buffer.
            world.zoomlevel = zoomlevel;
            world.RenderScene();
            // A 24-bit RGB bitmap stores its bytes as blue, green, red, which matches the Bgr
            // unsigned-byte read below.
            using (Bitmap image = new Bitmap(glControl.Width, glControl.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb))
            {
                System.Drawing.Imaging.BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height),
                    System.Drawing.Imaging.ImageLockMode.WriteOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                // Bitmap rows are padded to four bytes, as OpenGL packs them by default.
                GL.PixelStore(PixelStoreParameter.PackAlignment, 4);
                GL.ReadPixels(0, 0, image.Width, image.Height, OpenTK.Graphics.OpenGL.PixelFormat.Bgr, PixelType.UnsignedByte, data.Scan0);
                image.UnlockBits(data);
                image.RotateFlip(RotateFlipType.RotateNoneFlipY);
                image.Save(_fileName, System.Drawing.Imaging.ImageFormat.Png);
            }
            // Shows the frame just rendered on screen as well.
            glControl.SwapBuffers();
        }

        private void saveAsImage_Click(object sender, EventArgs e)
        {
            SaveViewAsImage();
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only on an explicit Dispose call are the designer components released; the finalizer
            // path skips them.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.glControl = new OpenTK.GLControl(new GraphicsMode(ColorFormat.Empty, 24, 0, 8));
            this.glControlContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.saveAsImage = new System.Windows.Forms.ToolStripMenuItem();
            this.glControlContextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // glControl
            // 
            this.glControl.BackColor = System.Drawing.Color.White;
            this.glControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.glControl.Location = new System.Drawing.Point(0, 0);
            this.glControl.Name = "glControl";
            this.glControl.Size = new System.Drawing.Size(475, 284);
            this.glControl.TabIndex = 0;
            this.glControl.VSync = false;
            this.glControl.ContextMenuStrip = this.glControlContextMenu;
            this.glControl.Load += new System.EventHandler(this.onGLLoad);
            this.glControl.Paint += new System.Windows.Forms.PaintEventHandler(this.onGLPaint);
            this.glControl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseDown);
            this.glControl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseMove);
            this.glControl.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.glControl_MouseWheel);
            this.glControl.Resize += new System.EventHandler(this.onGLResize);
            // 
            // glControlContextMenu
            // 
            this.glControlContextMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.glControlContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveAsImage});
            this.glControlContextMenu.Name = "glControlContextMenu";
            this.glControlContextMenu.Size = new System.Drawing.Size(201, 28);
            // 
            // saveAsImage
            // 
            this.saveAsImage.Name = "saveAsImage";
            this.saveAsImage.Size = new System.Drawing.Size(200, 24);
            this.saveAsImage.Text = "Save View As Image";
            this.saveAsImage.Click += new System.EventHandler(this.saveAsImage_Click);
            // 
            // Model3DForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(475, 284);
            this.Controls.Add(this.glControl);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "Model3DForm";
            this.Text = "3D Model";
            this.Load += new System.EventHandler(this.Model3DForm_Load);
            this.glControlContextMenu.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }


}
