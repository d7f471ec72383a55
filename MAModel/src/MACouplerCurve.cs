/*
 * Holds a coupler curve as a list of 3D points; the CouplerCord setter stores the caller's list
 * itself, not a copy.
 */
using System.Collections.Generic;
using OpenTK;
using MAGeometry;


namespace MAModel
{
    public class MACouplerCurve: MAObject
    {
        protected List<Vector3> couplerCoord;
        public List <Vector3> CouplerCord {
            get { return couplerCoord; }
            set
            {
                couplerCoord = value;
            }
        }
    }
}
