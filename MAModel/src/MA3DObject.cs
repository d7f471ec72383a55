/*
 * Base for drawable objects: it holds two placement matrices, an OpenGL display list ID and a show
 * flag, plus an empty Populate3DModel hook that MAPart and MAAssembly override to build their
 * geometry.
 */
using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;


namespace MAModel
{
    public class MA3DObject : MAObject
    {
        protected Matrix4d transf;
        protected Matrix4d transF;

        protected int callListID;

        protected bool show;

        public Matrix4d Transf
        {
            get { return transf; }
            set { transf = value; }
        }

        public Matrix4d TransF
        {
            get { return transF; }
            set { transF = value; }
        }

        public int CallListID
        {
            get { return callListID; }
            set { callListID = value; }
        }

        public bool Show
        {
            get { return show; }
            set { show = value; }
        }

        public virtual void Populate3DModel() { }
    }
}
