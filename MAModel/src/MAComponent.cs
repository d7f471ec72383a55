/*
 * Adds a list of coordinate frames to a 3D object, hidden from property-grid browsing.
 */
using System.Collections.Generic;

using OpenTK;
using System.ComponentModel;

namespace MAModel
{
    public class MAComponent :MA3DObject
    {
        protected List<MACoordSys> coordSysList;

        [Browsable(false)]
        public List<MACoordSys> CoordSysList
        {
            get { return coordSysList; }
            set { coordSysList = value; }
        }
    }
}
