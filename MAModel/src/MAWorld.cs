/*
 * Owns the OpenGL view of the active mechanism: projection, lighting, camera pan, rotation and
 * zoom, and the per-frame drawing. SetView or OnResize fix a pixel-sized orthographic projection.
 * RenderScene then draws, in order, the axis marker, every part at the assembly's current frame,
 * their coordinate-system markers and the coupler trace. Camera pan, rotation and zoom are public
 * fields that RenderScene, UserControl and DrawMarker read on each draw.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Xml.Serialization;
using OpenTK; 
using OpenTK.Graphics; 
using OpenTK.Graphics.OpenGL;

using MAGeometry;

namespace MAModel
{
    public class MAWorld
    {
        #region VARIABLES
        private const float zFar = 2000.0f;
        private readonly float[] LightAmbient = new float[] { 0.5f, 0.5f, 0.5f, 1.0f };
        private readonly float[] LightDiffuse = new float[] { 1.0f, 1.0f, 1.0f, 1.0f };
        /// <summary>
        /// A w of 0 makes Light1 a directional light shining from the direction (600, 300, 400).
        /// </summary>
        private readonly float[] LightPosition = new float[] { 600.0f, 300.0f, 400.0f, 0.0f };

        public ShadeModel ShadeModel { get; set; }
        public LookAtView LookAtView { get; set; }

        /// <summary>
        /// Viewport size in pixels; it sizes the projection and places the axis marker.
        /// </summary>
        public int Width; public int Height;
        /// <summary>
        /// zoomlevel uniformly scales the scene in UserControl.
        /// </summary>
        public double Zoom = 1.0, zoomlevel = 1.0;

        public OpenTK.Vector3 Camera;
        /// <summary>
        /// Rotations are in degrees, as GL.Rotate expects.
        /// </summary>
        public int rotationx = 0; public int Rotationx { get { return rotationx; } set { rotationx = value; } }
        public int rotationy = 0; public int Rotationy { get { return rotationy; } set { rotationy = value; } }
        /// <summary>
        /// World x and y that the camera centres on.
        /// </summary>
        public int panX = 100; public int Panx { get { return panX; } set { panX = value; } }
        public int panY = 0; public int Pany { get { return panY; } set { panY = value; } }

        /// <summary>
        /// Arrowhead drawn at the end of each marker axis.
        /// </summary>
        MACone cone = new MACone(5.0f, 10.0f);
        #endregion

        #region INITIALIZE & RESIZE OPENGLWINDOW
        /// <summary>
        /// A ShadeModel value other than Flat or Smooth leaves GL's shading model unchanged.
        /// </summary>
        public void InitGL()
        {
            GL.ClearColor(MAGlobalClass.BackgroundColor);
            GL.Enable(EnableCap.DepthTest);
            switch (ShadeModel)
            {
                case ShadeModel.Flat:
                    GL.ShadeModel(ShadingModel.Flat);
                    break;
                case ShadeModel.Smooth:
                    GL.ShadeModel(ShadingModel.Smooth);
                    break;
            }
        }
        /// <summary>
        /// Re-reads the background colour, resets the projection and re-applies lighting.
        /// </summary>
        public void SetView(int _width, int _height, bool _updateCamera = true)
        {
            GL.ClearColor(MAGlobalClass.BackgroundColor);
            Height = _height; Width = _width;
            UpdateProjection(Height, Width);
            EnableLighting();
        }
        public void UpdateProjection(Int32 _h, Int32 _w)
        {
            GL.Viewport(0, 0, _w, _h);
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            // One unit per pixel at zoom 1, centred on the camera, with ±5000 of depth.
            GL.Ortho(-_w * 0.5, _w * 0.5, -_h * 0.5, _h * 0.5, -5000, 5000);
            // Back to the modelview, so a part's display list compiled later (MAPart resets the
            // current matrix first) leaves this projection as it is.
            GL.MatrixMode(MatrixMode.Modelview);
        }
        /// <summary>
        /// Unlike SetView, it leaves the clear colour and lighting as they are.
        /// </summary>
        public void OnResize(int width, int height)
        {
            Width = width; Height = height;
            UpdateProjection(Height, Width);
        }
        public void EnableLighting()
        {
            GL.Light(LightName.Light1, LightParameter.Ambient, LightAmbient);
            GL.Light(LightName.Light1, LightParameter.Diffuse, LightDiffuse);
            GL.Light(LightName.Light1, LightParameter.Position, LightPosition);

            // ColorMaterial lets each GL.Color3 set ambient and diffuse, so part colours still
            // show under lighting. Normalize re-unitises normals after the GL.Scale in
            // UserControl.
            GL.Enable(EnableCap.ColorMaterial);
            GL.ColorMaterial(MaterialFace.Front, ColorMaterialParameter.AmbientAndDiffuse);
            GL.Enable(EnableCap.Lighting);
            GL.Enable(EnableCap.Light1);
            GL.Enable(EnableCap.Normalize);
        }
        #endregion

        #region DRAWING FUNCTION
        public void RenderScene()
        {
            try
            {
                // The camera sits 150 units above its target and looks down -z; with an
                // orthographic projection only x and y pan matter.
                OpenTK.Vector3 camera = new OpenTK.Vector3(panX, panY, 150.0f);
                OpenTK.Vector3 target = new OpenTK.Vector3(panX, panY, 0.0f);
                OpenTK.Vector3 up = new OpenTK.Vector3(0, 1.0f, 0);
                GL.Clear(ClearBufferMask.ColorBufferBit | ClearBufferMask.DepthBufferBit);
                GL.MatrixMode(MatrixMode.Modelview);
                // Matched by the PopMatrix at the end of the scene.
                GL.PushMatrix();

                Matrix4d lookAtMatrix = Matrix4d.LookAt(camera.X, camera.Y, camera.Z, target.X, target.Y, target.Z, up.X, up.Y, up.Z);
                GL.LoadMatrix(ref lookAtMatrix);

                // Maps layout +y onto screen +x, so the ground link, laid along +y, appears
                // horizontal.
                GL.Rotate(-90, Vector3d.UnitZ);

                // Drawn before UserControl, so the marker follows the user's rotation (applied
                // inside DrawMarker) but not the zoom.
                DrawMarker(Height, Width);

                UserControl();

                MAAssembly asm = MAGlobalClass.ActiveMechanism;
                // One frame index is shared by parts, markers and trace.
                int _frame = asm.CurrentFrame;
                foreach (MAPart part in asm.PartsList)
                {
                    part.Draw(_frame);
                }
                DrawMarkers(_frame);
                DrawTrace(_frame);

                GL.PopMatrix();
            }
            catch (Exception ex)
            {
                // Errors go to a message box instead of leaving the render call.
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Draws line segments between consecutive trace points from TraceStartFrame to the current
        /// frame. For example, start 0 and frame 3 draw 0–1, 1–2 and 2–3.
        /// </summary>
        private void DrawTrace(int _frame)
        {
            if (MAGlobalClass.ShowTrace && MAGlobalClass.IsTracing)
            {
                if (MAGlobalClass.TracePointList.Count > 1 || MAGlobalClass.TracePointList1.Count > 1)
                {
                    // With the depth test off the trace stays visible over the parts.
                    GL.Disable(EnableCap.DepthTest);
                    if (MAGlobalClass.PlayForward)
                    {
                        // The first list may be empty or shorter while the second has points.
                        for (int i = MAGlobalClass.TraceStartFrame + 1; i <= _frame && i < MAGlobalClass.TracePointList.Count; i++)
                        {
                            MAPoints p1 = MAGlobalClass.TracePointList[i - 1];
                            MAPoints p2 = MAGlobalClass.TracePointList[i];
                            GL.Color3(System.Drawing.Color.Brown);
                            GL.LineWidth(2.5f);
                            GL.Begin(PrimitiveType.Lines);
                            GL.Vertex3(p1.X, p1.Y, p1.Z);
                            GL.Vertex3(p2.X, p2.Y, p2.Z);
                            GL.End();
                        }

                        if (MAGlobalClass.TracePointList1.Count > 1)
                        {
                            for (int i = MAGlobalClass.TraceStartFrame + 1; i <= _frame; i++)
                            {
                                MAPoints p1 = MAGlobalClass.TracePointList1[i - 1];
                                MAPoints p2 = MAGlobalClass.TracePointList1[i];
                                GL.Color3(System.Drawing.Color.DarkSlateBlue);
                                GL.LineWidth(2.5f);
                                GL.Begin(PrimitiveType.Lines);
                                GL.Vertex3(p1.X, p1.Y, p1.Z);
                                GL.Vertex3(p2.X, p2.Y, p2.Z);
                                GL.End();
                            }
                        }
                    }
                    else
                    {
                        // Going backward, start 10 and frame 7 draw 10–9, 9–8 and 8–7.
                        for (int i = MAGlobalClass.TraceStartFrame; i > _frame && i < MAGlobalClass.TracePointList.Count; i--)
                        {
                            MAPoints p1 = MAGlobalClass.TracePointList[i];
                            MAPoints p2 = MAGlobalClass.TracePointList[i - 1];
                            GL.Color3(System.Drawing.Color.Brown);
                            GL.LineWidth(2.5f);
                            GL.Begin(PrimitiveType.Lines);
                            GL.Vertex3(p1.X, p1.Y, p1.Z);
                            GL.Vertex3(p2.X, p2.Y, p2.Z);
                            GL.End();
                        }

                        if (MAGlobalClass.TracePointList1.Count > 1)
                        {
                            for (int i = MAGlobalClass.TraceStartFrame; i > _frame; i--)
                            {
                                MAPoints p1 = MAGlobalClass.TracePointList1[i];
                                MAPoints p2 = MAGlobalClass.TracePointList1[i - 1];
                                GL.Color3(System.Drawing.Color.DarkSlateBlue);
                                GL.LineWidth(2.5f);
                                GL.Begin(PrimitiveType.Lines);
                                GL.Vertex3(p1.X, p1.Y, p1.Z);
                                GL.Vertex3(p2.X, p2.Y, p2.Z);
                                GL.End();
                            }
                        }
                    }
                    GL.Enable(EnableCap.DepthTest);
                }
            }
        }
        /// <summary>
        /// Draws each part's coordinate systems at this frame with the depth test off, so they show
        /// through the shapes.
        /// </summary>
        private void DrawMarkers(int _frame)
        {
            MAAssembly asm = MAGlobalClass.ActiveMechanism;
            GL.Disable(EnableCap.DepthTest);
            foreach (MAPart part in asm.PartsList)
            {
                part.DrawCoordSys(_frame);
            }
            GL.Enable(EnableCap.DepthTest);
        }
        /// <summary>
        /// Scale first, then the two rotations; GL composes these onto the matrix set in
        /// RenderScene.
        /// </summary>
        internal void UserControl()
        {
            GL.Scale(zoomlevel, zoomlevel, zoomlevel);
            GL.Rotate(-rotationy, Vector3d.UnitX);
            GL.Rotate(rotationx, Vector3d.UnitY);
        }
        /// <summary>
        /// Under the -90° turn about Z, the local offset works out to world (panX - w/2 + 30, panY
        /// - h/2 + 30), placing the marker 30 pixels in from the viewport's lower-left corner.
        /// </summary>
        internal void DrawMarker(Int32 _h, Int32 _w)
        {
            GL.PushMatrix();

            GL.Translate(-panY + _h / 2 - 30, panX - _w / 2 + 30, 0);

            GL.PushMatrix();
            GL.Rotate(rotationx, Vector3d.UnitY);
            GL.Rotate(-rotationy, Vector3d.UnitX);

            GL.Color3(System.Drawing.Color.Blue);
            GL.LineWidth(5);
            GL.Begin(PrimitiveType.Lines);
            // With no user rotation, this -x line shows as screen +y and the red +y line as screen
            // +x.
            GL.Vertex3(0, 0, 0); GL.Vertex3(-20, 0, 0);
            GL.End();
            // Turns the cone's local +z onto this line and moves it 20 units out to the line's
            // end. The red and green axes do the same.
            GL.Rotate(-90, Vector3d.UnitY);
            GL.Translate(0, 0, 20);
            cone.Draw();
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Rotate(rotationx, Vector3d.UnitY);
            GL.Rotate(-rotationy, Vector3d.UnitX);
            GL.Color3(System.Drawing.Color.Red);
            GL.LineWidth(5);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(0, 0, 0); GL.Vertex3(0, 20, 0);
            GL.End();
            GL.Rotate(-90, Vector3d.UnitX);
            GL.Translate(0, 0, 20);
            cone.Draw();
            GL.PopMatrix();

            GL.PushMatrix();
            GL.Rotate(rotationx, Vector3d.UnitY);
            GL.Rotate(-rotationy, Vector3d.UnitX);
            GL.Color3(System.Drawing.Color.Green);
            GL.LineWidth(5);
            GL.Begin(PrimitiveType.Lines);
            GL.Vertex3(0, 0, 0); GL.Vertex3(0, 0, 20);
            GL.End();
            GL.Rotate(90, Vector3d.UnitZ);
            GL.Translate(0, 0, 20);
            cone.Draw();
            GL.PopMatrix();

            GL.Translate(420 - panX, 190 - panY, 0);
            GL.PopMatrix();
        }
        #endregion
    }
}
