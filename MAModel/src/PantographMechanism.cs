using System;
using System.Collections.Generic;
using OpenTK;
using System.Drawing;
using MAGeometry;

namespace MAModel
{
    /// <summary>
    /// Pantograph model. The input point runs round a circle, and two trace lists record the drawn
    /// point and the copied point.
    /// </summary>
    public class PantographMechanism:MAAssembly
    {
        //define class variables
        protected const double pi = System.Math.PI;
        /// <summary>
        /// The constructor never sets length5 and length6, so they stay 0 unless assigned.
        /// </summary>
        protected double length1,length2,length3,length4,length5,length6,scaleFactor;

        //length of the link 1
        public double Length1
        {
            get { return length1; }
            set { length1 = value; }
        }
        //length of link 2
        public double Length2
        {
            get { return length2; }
            set { length2 = value; }
        }
        //length of link 3
        public double Length3
        {
            get { return length3; }
            set { length3 = value; }
        }
        //length of link 4
        public double Length4
        {
            get { return length4; }
            set { length4 = value; }
        }
        //length of link 5
        public double Length5
        {
            get { return length5; }
            set { length5 = value; }
        }
        //length of link 6
        public double Length6
        {
            get{ return length6; }
            set { length6 = value; }
        }
        //An arbitrary value for the scale factor
        public double ScaleFactor
        {
            get { return scaleFactor; }
            set { scaleFactor = value; }
        }
        //Defining the private members

        protected MAPart link1,link2,link3,link4,couplerlink;
        protected MAJoint joint1, joint2, joint3, joint4;
        public PantographMechanism()
        {
            //intial lengths of the link lengths
            name = "Pantograph Mechanism";
            dof = 1;
            length1 = 0.060;
            length2 = 0.080;
            length3 = 0.100;

            //maximum theta value between the input link and the frame
            double theta1max = Math.Acos((-length1 * length1 + length3 * length3 + length3 * length3) / (2 * length3 * length3));

            //minimum theta value between the input link and the frame
            double theta1min = Math.Acos((-length3 * length3 + length3 * length3 + length1 * length1) / (2 *length1* length3));

            //length 4 is the frame length
            length4 = (length3 + length2) * Math.Sin(theta1max) / Math.Sin(theta1min);

            //scale factor is the ratio of input link AO2 to the output link O4B 
            scaleFactor = ((length4 * Math.Cos(theta1min)) + ((length3 + length2) * Math.Cos(theta1max))) / length3;

            PopulateLinksAndJoints();
            //call a method to populate both parts and joints
            //similarly call method to populate simdata of both parts and joints

            inputJoint = joint1;
            UpdateMechanism();
        }
        //Helpermethod for constructor
        protected void PopulateLinksAndJoints()
        {
            //link objects
            // Set the Lists
            partsList = new List<MAPart>();

            jointsList = new List<MAJoint>();
            //populate link1
            link1 = new MAPart();
            link1.Name = "Link 1";
            //populate link2
            link2 = new MAPart();
            link2.Name = "Link 2";
            //populate link 3
            link3 = new MAPart();
            link3.Name = "Link 3";
            //populate link 4
            link4 = new MAPart();
            link4.Name = "Link 4";
            //populate partsList
            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);
            //joint objects
            //joint between link1 and link2
            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            //joint between link2 and link3
            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";
            //joint between link3 and link4
            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link4;
            joint3.Name = "Joint 3";
            //joint between link link1 and link4
            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";
            //populate jointsList
            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }
        //this creates the shape, axes, simdata of links
        public override void UpdateMechanism()
        {
            // ComputeSimData runs before DetermineInputJointRange here, so the range is always
            // reset to 0..360 afterwards.
            PopulateLinksShape();
            ComputeSimData();        //this computes joint values, tracepoint for this assembly and simdata for each part 
            DetermineInputJointRange();
        }

        public override void PopulateLinksShape()
        {
            link1.Color = Color.DarkOrange;
            link2.Color = Color.Red;
            link3.Color = Color.Green;
            link4.Color = Color.Blue;

            //Populte link1
            //length has to be multiplied by 1000 so to make the parts readable.The default icon size is set to the 1000, therefore multiplying by 1000
            PopulateEachLinkShape(link1, length1 * 1000);
            //Populate link2
            PopulateEachLinkShape(link2, length2 * 1000);
            //populate link3
            PopulateEachLinkShape(link3, (length3 * 1000) + (length2 * 1000));
            //populate link4
            PopulateEachLinkShape(link4, length4 * 1000);

            Populate3DModel();
        }


        //Helpermethod for PopulateLinksShape
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            _link.ShapesList = new List<MAShape>();

            switch (_link.Name)
            {
                //Populate Link Shapes as Lines of given Length
                //Populate Joint shapes as circles at the ends
                case "Link 1":
                case "Link 2":
                case "Link 3":
                    MALinkShape linkshape = new MALinkShape(_length);
                    linkshape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkshape);
                    MAPinShape jointshape = new MAPinShape(10, 5);
                    jointshape.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(jointshape);
                    MAPinShape jointshape2 = new MAPinShape(10, 5);
                    jointshape2.Transf = Matrix4d.CreateTranslation(0, _length, 0);
                    _link.ShapesList.Add(jointshape2);
                    break;
                // Link 4 has a single pin, at its origin.
                case "Link 4": 
                    MALinkShape linkshape2 = new MALinkShape(_length);
                    linkshape2.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(linkshape2);
                    MAPinShape jointshape3 = new MAPinShape(10, 5);
                    jointshape3.Transf = Matrix4d.Identity;
                    _link.ShapesList.Add(jointshape3); break;
                default:
                    break;
            }

            //Populate Attachments and Shapes. Axes get created automatically because of the ComputeSimData() call. 
            _link.CoordSysList = new List<MACoordSys>();
            MACoordSys axes1 = new MACoordSys();
            axes1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(axes1);
            MACoordSys axes2 = new MACoordSys();
            axes2.Transf = Matrix4d.CreateTranslation(_length, 0, 0);
            _link.CoordSysList.Add(axes2);
        }

        public override void DetermineInputJointRange()
        {
            //inputJoint could be any of the joints in the loop. picked arbitarily.
            inputJoint = joint1;
            inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax =360;
        }

        protected override void PopulateOtherJointsTrajectory()
        {
            //point p3
            double px3;
            //point p3
            double py3;

            // Populate trajectories of all joints

            for (int k=0;k<360;k++)
            {
                //The jointlengths to visualise the trajectory
                double theta1 = k*pi/180;
                double r1 = length1;
                double r2 = length3;


                // Calcualte x and y coordinate of the coupler point
                px3 =length3 + (length3/2) * Math.Cos(theta1);
                py3 =- length3 / 2 + (length3 / 2) * Math.Sin(theta1);

                //Calculate theta2 and theta3
                double r3 = Math.Sqrt((px3 * px3) + (py3 * py3));
                double theta3 = Math.Atan2(py3, px3);
                // theta2 and theta4 come from the triangle with sides r1, r2 and r3. Where r3 is
                // longer than r1 + r2 the cosines are held at 1, so the two links lie stretched
                // out towards the point.
                double theta2 = Math.Acos(Math.Min(1, (-r1 * r1 + r3 * r3 + r2 * r2) / (2 * r3 * r2))) + theta3;
                double theta4 = Math.Acos(Math.Min(1, (-r2 * r2 + r3 * r3 + r1 * r1) / (2 * r1 * r3))) - theta3;

                //Populate lists of joint 1,2,3 and 4
                joint1.JointValueList.Add(px3);
                joint4.JointValueList.Add(py3);
                joint2.JointValueList.Add(theta2);
                joint3.JointValueList.Add(theta4);
            }
        }

        protected override void PopulatePartsSimData()
        {
            //Set up a list of trace points of link3 and the coupler link
            // THe tracepoints are defined globally as it initated in the MAGlobalClass of the parent class
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();

            // Fill the Simulation Data
            for (int i = 0; i < 360; i++)
            {
                //link3  and the coupler link are repsonible for the tracepoints
                //Calculate (x,y) and add the tracepoint for link3 and the coupler link

                //link3 (coupler link) is revolving with a distance equal to O2O4
                //the lengths/scale of the pantograph (parallelogram) should resemble/satisfy the condition of AO2/O4B where A is the fixed vertex
                //The relationship betweeen all links when A is fixed:AO2/O4B=O2D/O4C=scale factor
                //ref. page 51,theory of machines, R.S Khurmi and J.K Gupta

                double px3 = (length3 + (length3 / 2) * Math.Cos(i * pi / 180));
                double py3 = (-length3 / 2 + (length3 / 2) * Math.Sin(i * pi / 180));

                double angle2 = joint2.JointValueList[i];
                double angle3 = joint3.JointValueList[i];

                //Link lengths are scaled up by 1000, therefore the offset lengths are multipled by 1000
                Vector3d offsetLink1 = new Vector3d((-length3 * 1000) * Math.Sin(angle2), (length3 * 1000) * Math.Cos(angle2), 20);
                // The point is rotated 90 degrees into the display frame, (x, y) to (-y, x), and
                // scaled from metres by 1000.
                Vector3d offsetLink2 = new Vector3d(-py3 * 1000,px3 * 1000, 10);
                Vector3d offsetLink3=new Vector3d(0,0,10);
                Vector3d offsetLink4 = new Vector3d((-(length3+length2) * 1000) * Math.Sin(angle2), ((length3 + length2) * 1000) * Math.Cos(angle2), 0);

                //Fill up the simdata for every part using joint values of all joints of a crank
                Matrix4d transfLink1 = Matrix4d.CreateRotationZ(-angle3) * Matrix4d.CreateTranslation(offsetLink1);
                Matrix4d transfLink2 = Matrix4d.CreateRotationZ(angle2) * Matrix4d.CreateTranslation(offsetLink2);
                Matrix4d transfLink3 = Matrix4d.CreateRotationZ(angle2) * Matrix4d.CreateTranslation(offsetLink3);
                Matrix4d transfLink4 = Matrix4d.CreateRotationZ(-angle3) * Matrix4d.CreateTranslation(offsetLink4);

                link1.SimDataTransF.Add(transfLink1);
                link2.SimDataTransF.Add(transfLink2);
                link3.SimDataTransF.Add(transfLink3);
                link4.SimDataTransF.Add(transfLink4);

                //Populate the tracelists of both link3 and link4
                {
                    // The first trace is the drawn point, raised to Z 25 so it shows above the
                    // links.
                    double PX3 = -py3 * 1000;
                    double PY3 = px3 * 1000;
                    double PZ3 = 25;

                    MAPoints point3 = new MAPoints(PX3, PY3, PZ3);
                    MAGlobalClass.TracePointList.Add(point3);
                }
                {
                    
                    // The second trace is the link 3 tip plus link 4, using the same 90 degree
                    // display rotation.
                    double PX3 = (-(length3 + length2)*1000 * Math.Sin(angle2)) + (length4*1000*Math.Sin(angle3));
                    double PY3 = ((length3 + length2)*1000 * Math.Cos(angle2)) + (length4*1000* Math.Cos(angle3));
                    double PZ3 = 5;
                    MAPoints point3 = new MAPoints(PX3, PY3, PZ3);
                    MAGlobalClass.TracePointList1.Add(point3);
                }
            }
        }
    }
}
