/*
 * A rigid part made of shapes placed in its own frame, with one world transform per simulation
 * frame. Populate3DModel compiles the shapes into an OpenGL display list. Draw then replays that
 * list under the transform for a given frame, so a change to shapes or color only shows after
 * Populate3DModel runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using System.Drawing;

using MAGeometry;

namespace MAModel
{
    public class MAPart : MAComponent
    {
        protected List<MAShape> shapesList;
        protected List<MAPinShape> pinsList;

        protected Vector3d massCenterf;
        protected MAMassProperty massProperty;

        protected List<Matrix4d> simDataTransF;

        protected Color color;

        public List<MAShape> ShapesList
        {
            get { return shapesList; }
            set { shapesList = value; }
        }

        public List<MAPinShape> PinsList
        {
            get { return pinsList; }
            set { pinsList = value; }
        }

        public Vector3d MassCenterf
        {
            get { return massCenterf; }
            set { massCenterf = value; }
        }

        public MAMassProperty MassProperty
        {
            get { return massProperty; }
            set { massProperty = value; }
        }

        public List<Matrix4d> SimDataTransF
        {
            get { return simDataTransF; }
            set { simDataTransF = value; }
        }

        public Color Color
        {
            get { return color; }
            set { color = value; }
        }

        /// <summary>
        /// The lists start empty, so a part with no shapes still compiles and draws an empty list.
        /// </summary>
        public MAPart()
        {
            shapesList = new List<MAShape>();
            pinsList = new List<MAPinShape>();

            simDataTransF = new List<Matrix4d>();
        }

        public override void Populate3DModel()
        {

            // Each call requests a new list ID and stores it; Draw calls whichever ID was stored
            // last.
            callListID = GL.GenLists(1);

            GL.LoadIdentity();

            GL.NewList(callListID, ListMode.Compile);

            // Everything in shapesList is drawn in the part color, pin shapes included; only
            // pinsList uses PinColor.
            GL.Color3(color);

            foreach (MAShape _shape in shapesList)
            {
                // Push and pop keep each shape's Transf from carrying over to the next shape.
                GL.PushMatrix();

                Matrix4d _transf = _shape.Transf;

                GL.MultMatrix(ref _transf);

                _shape.Draw();

                GL.PopMatrix();
            }

            GL.Color3(MAGlobalClass.PinColor);

            foreach (MAPinShape _pin in pinsList)
            {
                GL.PushMatrix();

                Matrix4d _transf = _pin.Transf;

                GL.MultMatrix(ref _transf);

                _pin.Draw();

                GL.PopMatrix();
            }

            GL.EndList();
            
        }

        public void Draw(int _frame)
        {
            // A frame outside the recorded range draws nothing, which also hides parts that got no
            // simulation transforms.
            if (_frame >= 0 && _frame < simDataTransF.Count)
            {
                GL.PushMatrix();

                Matrix4d _transF = simDataTransF[_frame];

                GL.MultMatrix(ref _transF);

                GL.CallList(callListID);

                GL.PopMatrix();
            }

        }

        internal void DrawCoordSys(int _frame)
        {
        }

    }
}
