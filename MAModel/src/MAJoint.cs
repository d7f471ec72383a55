/*
 * Stores one joint between two components: the pair it links, a coordinate system attached to
 * each, a current value, a minimum and maximum, and the series of values taken through a motion.
 * Every field is read and written through plain properties that do no checking, so keeping the
 * value inside its range and filling the series are left to callers.
 */
using System.Collections.Generic;

namespace MAModel
{
    public class MAJoint:MAObject
    {
        protected MAComponent componentA;
        protected MAComponent componentB;

        protected MACoordSys coordSysA;       // corrdinate system attached to componentA
        protected MACoordSys coordSysB;       // coordinate system attached to componentB

        private double jointValue;  // profile/joint value        

        private double jointValueMin;  // minimum value joint will assume
        private double jointValueMax; // maximum value joint will assume

        private List<double> jointValueList;   // value that the the joint assumes throughout motion
        // default constructor
        public MAJoint()
        {            
            // Created empty here so callers can add values straight away; the setter can later
            // swap in another list.
            jointValueList = new List<double>();

        }

        #region Getter Settersx

        public MAComponent ComponentA
        {
            get { return componentA; }
            set { componentA = value; }

        }

        public MAComponent ComponentB
        {
            get { return componentB; }
            set { componentB = value; }
        }

        public MACoordSys CoordSysA
        {
            get { return coordSysA; }
            set { coordSysA = value; }
        }

        public MACoordSys CoordSysB
        {
            get { return coordSysB; }
            set { coordSysB = value; }
        }

        public double JointValue
        {
            get { return jointValue; }
            set { jointValue = value; }
        }

        public double JointValueMax
        {
            get { return jointValueMax; }
            set { jointValueMax = value; }
        }

        public double JointValueMin
        {
            get { return jointValueMin; }
            set { jointValueMin = value; }
        }

        /// <summary>
        /// The getter hands out the stored list itself, so additions by callers change this joint's
        /// series.
        /// </summary>
        public List<double> JointValueList
        {
            get { return jointValueList; }
            set { jointValueList = value; }
        }
        #endregion

    }// class MAJoint

}
