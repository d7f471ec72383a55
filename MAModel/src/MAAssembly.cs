/*
 * Base for mechanisms made of parts and joints that are animated from one input joint.
 * ComputeSimData clears old results and samples timeSpan into noOfSteps+1 instants. It turns these
 * into input joint values with the profile named in MAGlobalClass.InputJointTrajectory, then calls
 * the overridable PopulateOtherJointsTrajectory and PopulatePartsSimData, so subclasses fill the
 * other joints and one transform per part per sample. Draw replays one such frame. inputJoint and
 * its JointValueMin and JointValueMax must be set before ComputeSimData runs.
 */
using System;
using System.Collections.Generic;

using OpenTK;
using OpenTK.Graphics;
using OpenTK.Graphics.OpenGL;

using MAGeometry;


namespace MAModel
{
    public class MAAssembly:MAComponent
    {
        protected List<MAPart> partsList;
        protected List<MAJoint> jointsList;

        protected int dof;

        protected int currentFrame;
        protected bool simDataExists;
        protected int noOfSteps;
        protected double timeSpan;
        protected List<double> timeList;

        protected MAJoint inputJoint;

        protected MACouplerCurve couplercurve;
        /// <summary>
        /// 1 when the input's range is not bounded by both dead points, 0 when it is.
        /// </summary>
        public int inputUnbounded;
      

        /// <summary>
        /// Defaults: 100 steps over 20 time units, giving 101 samples 0.2 apart.
        /// </summary>
        public MAAssembly()
        {
            noOfSteps = 100;
            timeSpan = 20;
        }

        public MACouplerCurve Couplercurve
        {
            get { return couplercurve; }
            set { couplercurve = value; }
        }

        public List<MAPart> PartsList
        {
            get { return partsList; }
            set { partsList = value; }
        }

        public List<MAJoint> JointsList
        {
            get { return jointsList; }
            set { jointsList = value; }
        }

        public int DOF
        {
            get { return dof; }
            set { dof = value; }
        }

        public int CurrentFrame
        {
            get { return currentFrame; }
            set { currentFrame = value; }
        }

        public bool SimDataExists
        {
            get { return simDataExists; }
            set { simDataExists = value; }
        }

        public int NoOfSteps
        {
            get { return noOfSteps; }
            set { noOfSteps = value; }
        }

        public double TimeSpan
        {
            get { return timeSpan; }
            set { timeSpan = value; }
        }

        public MAJoint InputJoint
        {
            get { return inputJoint; }
            set { inputJoint = value; }
        }

        public virtual void UpdateMechanism() { }

        public virtual void PopulateLinksShape() { }

        /// <summary>
        /// Used only by the cycloidal and linear profiles, and only when the input maximum is
        /// exactly 360.
        /// </summary>
        protected int inputRotations = 1;

        /// <summary>
        /// Each part compiles its own display list; this needs a current OpenGL context and a
        /// non-null partsList.
        /// </summary>
        public override void Populate3DModel()
        {
            foreach (MAPart _part in partsList)
            {
                _part.Populate3DModel();
            }
        }

        

        public virtual void DetermineInputJointRange() { }
        
        /// <summary>
        /// Each step reads what the step before built: the time list feeds the input profile, and
        /// the input samples set the loop counts in the subclasses. simDataExists is set last, so
        /// the first call skips clearing.
        /// </summary>
        public void ComputeSimData()
        {
            ClearSimData();

            PopulateTimeList();

            PopulateInputJointTrajectory(inputJoint);

            PopulateOtherJointsTrajectory();

            PopulatePartsSimData();

            simDataExists = true;
        }

        /// <summary>
        /// With 100 steps and a span of 20 the step is 0.2, and the loop runs 101 times, from 0 to
        /// 20 inclusive.
        /// </summary>
        private void PopulateTimeList()
        {
            timeList = new List<double>();

            double _timeStep = timeSpan / noOfSteps;

            for (int i = 0; i <= noOfSteps; i++)
            {
                timeList.Add(i * _timeStep);
            }
        }

        private void PopulateInputJointTrajectory(MAJoint inputJoint)
        {
            // A trajectory value with no case leaves the input joint's list as it is.
            switch (MAGlobalClass.InputJointTrajectory)
            {
                default:
                    break;
                case JointTrajectory.Cycloidal:
                    PopulateCycloidal(inputJoint);
                    break;
                case JointTrajectory.Cubic:
                    PopulateCubic();
                    break;
                case JointTrajectory.Cosine:
                    PopulateCosine();
                    break;
                case JointTrajectory.Quintic:
                    PopulateQuintic();
                    break;
                case JointTrajectory.Linear:
                    PopulateLinear();
                    break;
            }
        }

        /// <summary>
        /// theta = start + phi/T*(t - sin(wt)/w) with w = 2pi/T. Speed is zero at both ends, and at
        /// t = T/2 the sine term is 0, so theta is start + phi/2.
        /// </summary>
        private void PopulateCycloidal(MAJoint inputJoint)
        {
            inputJoint.JointValueList = new List<double>();

            double _startRotation = inputJoint.JointValueMin;
            double _endRotation;
            if (inputJoint.JointValueMax == 360)
            {
                _endRotation = inputRotations * inputJoint.JointValueMax;
            }
            else
            {
                _endRotation = inputJoint.JointValueMax;
            }

            double _phi = _endRotation - _startRotation;
            double _omega = 2 * Math.PI / timeSpan;
            double _rotation;

            foreach (double _time in timeList)
            {
                _rotation = _startRotation + _phi / timeSpan * (_time - (Math.Sin(_omega * _time) / _omega));
                inputJoint.JointValueList.Add(_rotation);
            }
        }

        /// <summary>
        /// Equal angle steps of phi/noOfSteps, without reading timeList: 0 to 360 in 100 steps
        /// moves 3.6 degrees per sample.
        /// </summary>
        private void PopulateLinear()
        {
            inputJoint.JointValueList = new List<double>();

            double _startRotation = inputJoint.JointValueMin;
            double _endRotation;
            if (inputJoint.JointValueMax == 360)
            {
                _endRotation = inputRotations * inputJoint.JointValueMax;
            }
            else
            {
                _endRotation = inputJoint.JointValueMax;
            }

            double _phi = _endRotation - _startRotation;
            double _rotationStep = _phi / noOfSteps;
            double _rotation;

            for (int i = 0; i <= noOfSteps; i++)
            {
                _rotation = _startRotation + i * _rotationStep;
                inputJoint.JointValueList.Add(_rotation);
            }
        }

        /// <summary>
        /// Cubic 3r^2 - 2r^3 with r = t/T, so r = 0.5 gives the midpoint. It uses JointValueMax as
        /// is, without inputRotations.
        /// </summary>
        private void PopulateCubic()
        {
            inputJoint.JointValueList = new List<double>();

            double _startLocation = inputJoint.JointValueMin;
            double _endLocation = inputJoint.JointValueMax;
            double diffLocation = _endLocation - _startLocation;
            double _location, _ratio;
            
            foreach (double _time in timeList)
            {
                _ratio = _time / timeSpan;
                _location = _startLocation + diffLocation * (-2 * Math.Pow(_ratio, 3) + 3 * Math.Pow(_ratio, 2));
                inputJoint.JointValueList.Add(_location);
            }
        }

        /// <summary>
        /// Half-cosine from start to end: at t = T the cosine is -1, so the factor is 1.
        /// </summary>
        private void PopulateCosine()
        {
            inputJoint.JointValueList = new List<double>();

            double _startLocation = inputJoint.JointValueMin;
            double _endLocation = inputJoint.JointValueMax;
            double diffLocation = _endLocation - _startLocation;
            double _omega = Math.PI / timeSpan;
            double _location;

            foreach (double _time in timeList)
            {
                _location = _startLocation + diffLocation * 0.5 * (1 - Math.Cos(_omega * _time));
                inputJoint.JointValueList.Add(_location);
            }
        }

        /// <summary>
        /// Quintic 10r^3 - 15r^4 + 6r^5: r = 0.5 gives 1.25 - 0.9375 + 0.1875 = 0.5, with zero
        /// speed and acceleration at both ends.
        /// </summary>
        private void PopulateQuintic()
        {
            inputJoint.JointValueList = new List<double>();

            double _startLocation = inputJoint.JointValueMin;
            double _endLocation = inputJoint.JointValueMax;
            double diffLocation = _endLocation - _startLocation;
            double _location, _ratio;

            foreach (double _time in timeList)
            {
                _ratio = _time / timeSpan;
                _location = _startLocation + diffLocation * (6 * Math.Pow(_ratio, 5) - 15 * Math.Pow(_ratio, 4) + 10 * Math.Pow(_ratio, 3));
                inputJoint.JointValueList.Add(_location);
            }
        }

        protected virtual void PopulateOtherJointsTrajectory() { }

        protected virtual void PopulatePartsSimData() { }

        /// <summary>
        /// LoadIdentity resets the current matrix, then each part applies its own frame transform
        /// inside a push/pop pair.
        /// </summary>
        public void Draw(int _frame)
        {
            GL.LoadIdentity();            

            foreach (MAPart _part in partsList)
            {
                _part.Draw(_frame);
            }
        }

        /// <summary>
        /// Clears the lists in place, and only after data has been computed; afterwards every
        /// part's Draw draws nothing until new transforms are added.
        /// </summary>
        public void ClearSimData()
        {
            if (simDataExists)
            {
                if (partsList != null)
                {
                    foreach (MAPart _part in partsList)
                    {
                        if (_part.SimDataTransF != null)
                        {
                            _part.SimDataTransF.Clear();
                        }
                    }
                }

                if(jointsList != null)
                {
                    foreach (MAJoint _joint in jointsList)
                    {
                        if (_joint.JointValueList != null)
                        {
                            _joint.JointValueList.Clear();
                        }
                    }
                }
            }
        }
    }
}
