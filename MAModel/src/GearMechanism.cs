/*
 * Models a train of four gears as four parts linked by revolute joints. It builds each gear's
 * tooth geometry from its tooth count and records one placement matrix per gear for every sampled
 * input angle. The constructor creates the parts and joints, makes joint1 the input, then calls
 * UpdateMechanism, which rebuilds the shapes, calls ComputeSimData and sets the input range. The
 * four tooth counts and variantType are shared state read by both the shape code and
 * PopulatePartsSimData, so they must be set before UpdateMechanism runs. Layout 1 puts all gears
 * in one row along +y, each meshing with the next; layout 2 mounts gears 2 and 3 on one axis as a
 * compound pair.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using OpenTK;
using MAGeometry;

namespace MAModel
{                    
	public class GearMechanism : MAAssembly
	{
        protected const double pi = Math.PI;
        /// <summary>
        /// Tooth counts of the four gears, expected to be positive because every tooth angle
        /// divides by them. Each count sets its gear's pitch radius (55 * teeth / pi), and the
        /// counts also set the speed ratios in PopulatePartsSimData.
        /// </summary>
        protected int teeth1;
        protected int teeth2;
        protected int teeth3;
        protected int teeth4;
        /// <summary>
        /// The setters only store the value; no shapes or simulation data change until
        /// UpdateMechanism is called again.
        /// </summary>
        public int Teeth1
        {
            get { return teeth1; }
            set { teeth1 = value; }
        }
        public int Teeth2
        {
            get { return teeth2; }
            set { teeth2 = value; }
        }
        public int Teeth3
        {
            get { return teeth3; }
            set { teeth3 = value; }
        }
        public int Teeth4
        {
            get { return teeth4; }
            set { teeth4 = value; }
        }
        /// <summary>
        /// link1 to link4 are the four gears; each joint connects consecutive links, and joint4
        /// closes the loop back to link1.
        /// </summary>
        protected MAPart link1, link2, link3, link4;
        protected MAJoint joint1, joint2, joint3, joint4;
        /// <summary>
        /// Selects the layout in PopulatePartsSimData: 1 for a single row of meshing gears, 2 for
        /// the compound layout; any other value adds no matrices for any sample.
        /// </summary>
        protected int variantType=1;

        /// <summary>
        /// The tooth counts are not set here, so they keep their field defaults unless a subclass
        /// assigns them and calls UpdateMechanism again.
        /// </summary>
        public GearMechanism()
		{
            name = "Gear Mechanism";      
			dof = 1;
			PopulateLinksAndJoints();

            // Assigned before UpdateMechanism because PopulatePartsSimData reads inputJoint, and
            // inside UpdateMechanism DetermineInputJointRange only reassigns it after
            // ComputeSimData.
            inputJoint = joint1;

            UpdateMechanism();
		}

        /// <summary>
        /// Replaces partsList and jointsList with fresh lists, so a repeated call discards the
        /// earlier parts and joints. The Name strings set here are what PopulateEachLinkShape
        /// matches to choose each link's geometry, so renaming a link leaves it without gear
        /// shapes.
        /// </summary>
        protected void PopulateLinksAndJoints()
        {
            partsList = new List<MAPart>();
            jointsList = new List<MAJoint>();

            link1 = new MAPart();
            link1.Name = "Link 1";
            link2 = new MAPart();
            link2.Name = "Link 2";
            link3 = new MAPart();
            link3.Name = "Link 3";
            link4 = new MAPart();
            link4.Name = "Link 4";

            partsList.Add(link1);
            partsList.Add(link2);
            partsList.Add(link3);
            partsList.Add(link4);

            // The four revolute joints form a closed chain 1, 2, 3, 4, back to 1; only joint1 is
            // driven.
            joint1 = new MARevoluteJoint();
            joint1.ComponentA = link1;
            joint1.ComponentB = link2;
            joint1.Name = "Joint 1";
            joint2 = new MARevoluteJoint();
            joint2.ComponentA = link2;
            joint2.ComponentB = link3;
            joint2.Name = "Joint 2";
            joint3 = new MARevoluteJoint();
            joint3.ComponentA = link3;
            joint3.ComponentB = link4;
            joint3.Name = "Joint 3";            
            joint4 = new MARevoluteJoint();
            joint4.ComponentA = link4;
            joint4.ComponentB = link1;
            joint4.Name = "Joint 4";

            jointsList.Add(joint1);
            jointsList.Add(joint2);
            jointsList.Add(joint3);
            jointsList.Add(joint4);
        }
        
		/// <summary>
		/// The order matters: shapes are rebuilt from the current tooth counts first, then
		/// ComputeSimData runs, and then the input range is fixed.
		/// </summary>
		public override void UpdateMechanism()
		{
			PopulateLinksShape();
			ComputeSimData();
            DetermineInputJointRange();
        }
		
		public override void PopulateLinksShape()
		{
            link1.Color = Color.Blue;
            link2.Color = Color.Red;
            link3.Color = Color.Green;
            link4.Color = Color.DarkOrange;


            // Each call passes a length of 0, so both coordinate frames of every link sit at its
            // centre; Populate3DModel runs only after all four shape lists are replaced.
            PopulateEachLinkShape(link1, 0);
            PopulateEachLinkShape(link2, 0);
            PopulateEachLinkShape(link3, 0);
            PopulateEachLinkShape(link4, 0);

            Populate3DModel();
		}

        /// <summary>
        /// Clears and rebuilds the link's shape list. For each tooth it places a cylinder and two
        /// prisms on the pitch circle, then adds a hub cylinder and a pin at the centre, and
        /// finally two coordinate frames. Geometry is chosen by the link's Name, so an unmatched
        /// name yields an empty shape list but still gets frames.
        /// </summary>
        protected void PopulateEachLinkShape(MAPart _link, double _length)
        {
            _link.ShapesList = new List<MAShape>();
            
            if (_link.Name == "Link 1")
            {
                // The loop runs teeth1 + 1 times; the last pass (i = teeth1) lands at the same
                // angle as i = 0, so that position gets a second set of pieces.
                for(int i = 0; i<=(teeth1); i++)
                {
                    MACylinder cylinder = new MACylinder(30, 40);
                    MAParallelopipe prism = new MAParallelopipe(11, 28, 44, 15, 44, -15, 11, -28, 40);
                    MAParallelopipe cubeTooth = new MAParallelopipe(0, 30, -36, 32, -36, -32, 0, -30, 40);

                    // Tooth i sits at the angle 2*pi*i/teeth1 + pi/2 + pi/teeth1, so the teeth
                    // start facing +y, toward link2's centre, shifted by half a tooth pitch. The
                    // radius is 55*teeth1/pi, which makes the circumference 110*teeth1, so
                    // neighbouring teeth lie 110 units apart along the circle; for teeth1 = 10 the
                    // radius is about 175.07. With OpenTK's row-vector order the rotation applies
                    // before the translation, so each piece is turned by its position angle and
                    // then moved onto the circle.
                    cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1) * Matrix4d.CreateTranslation(55.0 * teeth1 / pi * Math.Cos((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1), 55.0 * teeth1 / pi * Math.Sin((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1), 0);
                    _link.ShapesList.Add(cylinder);
                    prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1) * Matrix4d.CreateTranslation(55.0 * teeth1 / pi * Math.Cos((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1), 55.0 * teeth1 / pi * Math.Sin((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1), 0));
                    _link.ShapesList.Add(prism);
                    cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1) * Matrix4d.CreateTranslation(55.0 * teeth1 / pi * Math.Cos((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1), 55.0 * teeth1 / pi * Math.Sin((2 * pi * i) / teeth1 + pi / 2 + pi / teeth1), 0));
                    _link.ShapesList.Add(cubeTooth);
                }

                // The hub's first argument is the pitch radius minus 20; 55 * teeth1 is computed
                // as an integer before the division by pi, so teeth1 = 10 gives 550/pi - 20, about
                // 155.07.
                MACylinder cylinder2 = new MACylinder(55 * teeth1 / pi - 20, 40);
                cylinder2.Transf = Matrix4d.Identity;
                _link.ShapesList.Add(cylinder2);
                MAPinShape pin = new MAPinShape(55, teeth1 * 1.5);
                pin.Transf = Matrix4d.CreateTranslation(0, 0, 25);
                _link.ShapesList.Add(pin);
            }

            else if (_link.Name == "Link 2")
            {
                for (int i = 0; i <= (teeth2); i++)
                {
                    MACylinder cylinder = new MACylinder(30, 40);
                    MAParallelopipe prism = new MAParallelopipe(11, 28, 44, 15, 44, -15, 11, -28, 40);
                    MAParallelopipe cubeTooth = new MAParallelopipe(0, 30, -36, 32, -36, -32, 0, -30, 40);

                    // Link2's teeth start at -pi/2, facing -y toward link1, with no half-pitch
                    // shift. Because link1 is shifted by half a pitch, link1 has a gap at +y where
                    // link2 has a tooth: for 10 teeth, link1's nearest teeth sit at 72 and 108
                    // degrees.
                    cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth2 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth2 / pi * Math.Cos((2 * pi * i) / teeth2 - pi / 2), 55.0 * teeth2 / pi * Math.Sin((2 * pi * i) / teeth2 - pi / 2), 0);
                    _link.ShapesList.Add(cylinder);
                    prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth2 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth2 / pi * Math.Cos((2 * pi * i) / teeth2 - pi / 2), 55.0 * teeth2 / pi * Math.Sin((2 * pi * i) / teeth2 - pi / 2), 0));
                    _link.ShapesList.Add(prism);
                    cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth2 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth2 / pi * Math.Cos((2 * pi * i) / teeth2 - pi / 2), 55.0 * teeth2 / pi * Math.Sin((2 * pi * i) / teeth2 - pi / 2), 0));
                    _link.ShapesList.Add(cubeTooth);
                }

                MACylinder cylinder2 = new MACylinder(55 * teeth2 / pi - 20, 40);
                cylinder2.Transf = Matrix4d.Identity;
                _link.ShapesList.Add(cylinder2);
                MAPinShape pin = new MAPinShape(55, teeth2 * 1.5);
                pin.Transf = Matrix4d.CreateTranslation(0, 0, 25);
                _link.ShapesList.Add(pin);
            }

            else if (_link.Name == "Link 3")
            {
                for (int i = 0; i <= (teeth3); i++)
                {
                    MACylinder cylinder = new MACylinder(30, 40);
                    MAParallelopipe prism = new MAParallelopipe(11, 28, 44, 15, 44, -15, 11, -28, 40);
                    MAParallelopipe cubeTooth = new MAParallelopipe(0, 30, -36, 32, -36, -32, 0, -30, 40);

                    // Link3's start angle depends on the parity of teeth2. With odd teeth2 its
                    // teeth start exactly at -pi/2; with even teeth2 they shift by half a pitch,
                    // pi/teeth3. For example, teeth2 = 20 and teeth3 = 15 give a shift of 12
                    // degrees.
                    if (teeth2 % 2 != 0)
                    {
                        cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth3 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth3 / pi * Math.Cos((2 * pi * i) / teeth3 - pi / 2), 55.0 * teeth3 / pi * Math.Sin((2 * pi * i) / teeth3 - pi / 2), 0);
                        _link.ShapesList.Add(cylinder);
                        prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth3 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth3 / pi * Math.Cos((2 * pi * i) / teeth3 - pi / 2), 55.0 * teeth3 / pi * Math.Sin((2 * pi * i) / teeth3 - pi / 2), 0));
                        _link.ShapesList.Add(prism);
                        cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth3 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth3 / pi * Math.Cos((2 * pi * i) / teeth3 - pi / 2), 55.0 * teeth3 / pi * Math.Sin((2 * pi * i) / teeth3 - pi / 2), 0));
                        _link.ShapesList.Add(cubeTooth);
                    }
                    else {
                        cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth3 - pi / 2 + pi / teeth3) * Matrix4d.CreateTranslation(55.0 * teeth3 / pi * Math.Cos((2 * pi * i) / teeth3 - pi / 2 + pi / teeth3), 55.0 * teeth3 / pi * Math.Sin((2 * pi * i) / teeth3 - pi / 2 + pi / teeth3), 0);
                        _link.ShapesList.Add(cylinder);
                        prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth3 - pi / 2 + pi / teeth3) * Matrix4d.CreateTranslation(55.0 * teeth3 / pi * Math.Cos((2 * pi * i) / teeth3 - pi / 2 +pi/teeth3), 55.0 * teeth3 / pi * Math.Sin((2 * pi * i) / teeth3 - pi / 2 + pi / teeth3), 0));
                        _link.ShapesList.Add(prism);
                        cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth3 - pi / 2 + pi / teeth3) * Matrix4d.CreateTranslation(55.0 * teeth3 / pi * Math.Cos((2 * pi * i) / teeth3 - pi / 2+pi/teeth3), 55.0 * teeth3 / pi * Math.Sin((2 * pi * i) / teeth3 - pi / 2 + pi / teeth3), 0));
                        _link.ShapesList.Add(cubeTooth);
                    }
                    
                }

                MACylinder cylinder2 = new MACylinder(55 * teeth3 / pi - 20, 40);
                cylinder2.Transf = Matrix4d.Identity;
                _link.ShapesList.Add(cylinder2);
                MAPinShape pin = new MAPinShape(55, teeth3 * 1.5);
                pin.Transf = Matrix4d.CreateTranslation(0, 0, 25);
                _link.ShapesList.Add(pin);
            }

            else if (_link.Name == "Link 4")
            {
                for (int i = 0; i <= (teeth4); i++)
                {
                    MACylinder cylinder = new MACylinder(30, 40);
                    MAParallelopipe prism = new MAParallelopipe(11, 28, 44, 15, 44, -15, 11, -28, 40);
                    MAParallelopipe cubeTooth = new MAParallelopipe(0, 30, -36, 32, -36, -32, 0, -30, 40);

                    // Link4 gets the half-pitch shift pi/teeth4 exactly when teeth2 and teeth3
                    // differ in parity, and none when both are even or both are odd. For example,
                    // 20 and 15 differ, so with teeth4 = 8 the teeth move by 22.5 degrees.
                    if (teeth2 % 2 == 0)
                    {
                        if (teeth3 % 2 == 0) {
                            cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2), 0);
                            _link.ShapesList.Add(cylinder);
                            prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2), 0));
                            _link.ShapesList.Add(prism);
                            cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2), 0));
                            _link.ShapesList.Add(cubeTooth);
                        }
                        else {
                            cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2 + pi/ teeth4) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 0);
                            _link.ShapesList.Add(cylinder);
                            prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2 + pi/ teeth4) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 0));
                            _link.ShapesList.Add(prism);
                            cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2 + pi/ teeth4) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 0));
                            _link.ShapesList.Add(cubeTooth);
                        }
                    }
                    else { 
                        if(teeth3 % 2 != 0)
                        {
                            cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2), 0);
                            _link.ShapesList.Add(cylinder);
                            prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2), 0));
                            _link.ShapesList.Add(prism);
                            cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2), 0));
                            _link.ShapesList.Add(cubeTooth);
                        }else
                        {
                            cylinder.Transf = Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 0);
                            _link.ShapesList.Add(cylinder);
                            prism.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2 + pi/ teeth4) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 0));
                            _link.ShapesList.Add(prism);
                            cubeTooth.Transf = (Matrix4d.CreateRotationZ((2 * pi * i) / teeth4 - pi / 2 + pi/ teeth4) * Matrix4d.CreateTranslation(55.0 * teeth4 / pi * Math.Cos((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 55.0 * teeth4 / pi * Math.Sin((2 * pi * i) / teeth4 - pi / 2 + pi / teeth4), 0));
                            _link.ShapesList.Add(cubeTooth);
                        }
                    }
                }

                MACylinder cylinder2 = new MACylinder(55 * teeth4 / pi-20, 40);
                cylinder2.Transf = Matrix4d.Identity;
                _link.ShapesList.Add(cylinder2);
                MAPinShape pin = new MAPinShape(55, teeth4 * 1.5);
                pin.Transf = Matrix4d.CreateTranslation(0, 0, 25);
                _link.ShapesList.Add(pin);
            }

            // Each link gets two frames: an identity frame at the centre and one translated
            // _length along x. With the 0 passed by PopulateLinksShape, the two coincide.
            _link.CoordSysList = new List<MACoordSys>();
            MACoordSys coordSys1 = new MACoordSys();
            coordSys1.Transf = Matrix4d.Identity;
            _link.CoordSysList.Add(coordSys1);

            MACoordSys coordSys2 = new MACoordSys();
            coordSys2.Transf = Matrix4d.CreateTranslation(_length, 0, 0);

            _link.CoordSysList.Add(coordSys2);
        }

        /// <summary>
        /// Reassigns joint1 as the input and fixes its range to 0 to 360. The values are degrees,
        /// since PopulatePartsSimData multiplies them by pi/180.
        /// </summary>
        public override void DetermineInputJointRange()
		{
            inputJoint = joint1;
              inputJoint.JointValueMin = 0;
            inputJoint.JointValueMax = 360;
		}
		
		protected override void PopulateOtherJointsTrajectory()
		{
			for (int i = 0; i < inputJoint.JointValueList.Count; i++)
			{
				double angleLink = 0;
                angleLink = inputJoint.JointValueList[i];
            }
		}
	
		/// <summary>
		/// For each input sample, builds one transform per gear and appends it to that link's
		/// SimDataTransF, so the four lists grow in step with one entry per sample. Each transform
		/// rotates the gear about its own centre and then moves it onto its axis.
		/// </summary>
		protected override void PopulatePartsSimData()
		{
			for (int i = 0; i < inputJoint.JointValueList.Count; i++)
			{
                Matrix4d T1, T2, T3, T4;

                // The loop count comes from inputJoint while the angle is read from joint1; both
                // refer to the same joint, so the indices match.
                double angleTheta1 = joint1.JointValueList[i] * pi / 180;

                Vector3d Translation1 = new Vector3d(0, 0, 0);
                // Centre distances along +y add the pitch radii of each meshing pair plus 27 per
                // mesh. Link2 sits at 55(t1+t2)/pi + 27, and each later gear adds the next two
                // radii and another 27. With counts 10, 20, 15 and 8, the centres fall at about
                // 552.21, 1191.96 and 1621.62.
                Vector3d Translation2 = new Vector3d(0, 55 * (teeth1 + teeth2) / pi + 27, 0);
                Vector3d Translation3 = new Vector3d(0, 55 * (teeth1 + 2 * teeth2 + teeth3) / pi + (54), 0);
                Vector3d Translation4 = new Vector3d(0, 55 * (teeth1 + 2 * teeth2 + 2 * teeth3 + teeth4) / pi + (81), 0);

                switch (variantType)
                {
                    case 1:
                       
                        // In layout 1 all gears lie in one plane, and each meshing pair turns in
                        // opposite directions at the inverse ratio of teeth. Link2 turns -t1/t2
                        // times theta, link3 +t1/t3 times theta and link4 -t1/t4 times theta; at
                        // theta = 90 degrees with counts 10, 20, 15 and 8 these are -45, +60 and
                        // -112.5 degrees.
                        T1 = Matrix4d.CreateRotationZ(angleTheta1+0.015)* Matrix4d.CreateTranslation(Translation1);
                        T4 = Matrix4d.CreateRotationZ((-teeth1*angleTheta1/teeth4))*Matrix4d.CreateTranslation(Translation4);
                        T2 = Matrix4d.CreateRotationZ(-teeth1 * angleTheta1 / teeth2) * Matrix4d.CreateTranslation(Translation2);
                        T3 = Matrix4d.CreateRotationZ(teeth1*angleTheta1/teeth3)*Matrix4d.CreateTranslation(Translation3);

                        link1.SimDataTransF.Add(T1);
                        link2.SimDataTransF.Add(T2);
                        link3.SimDataTransF.Add(T3);
                        link4.SimDataTransF.Add(T4);
                        break;

                    case 2:
                      
                        // In layout 2, link3 shares link2's axis, raised 40 along z, and turns at
                        // the same angle, so the two act as one compound gear. Link4 sits in the
                        // raised plane at 55(t1+t2+t3+t4)/pi + 54, which is link3's centre plus
                        // both pitch radii plus 27.
                        Translation2 = new Vector3d(0, 55 * (teeth1 + teeth2) / pi + (27), 0);
                        Translation3 = new Vector3d(0, 55 * (teeth1 + teeth2) / pi + (27), 40);
                        Translation4 = new Vector3d(0, 55 * (teeth1 + teeth2 + teeth3 + teeth4) / pi + (54), 40);

                        T1 = Matrix4d.CreateRotationZ(angleTheta1 + 0.015) * Matrix4d.CreateTranslation(Translation1);
                        // Link4 is driven by link3 at ratio t3/t4 after link2's -t1/t2, and the
                        // two sign flips cancel, giving +t1*t3/(t2*t4) times theta. With counts
                        // 10, 20, 20 and 8 and theta = 90 degrees, that is 112.5 degrees.
                        T4 = Matrix4d.CreateRotationZ((teeth3 * teeth1 * angleTheta1 / teeth2 / teeth4)) * Matrix4d.CreateTranslation(Translation4);
                        T2 = Matrix4d.CreateRotationZ(-teeth1*angleTheta1/teeth2)*Matrix4d.CreateTranslation(Translation2);
                        T3 = Matrix4d.CreateRotationZ(-teeth1 * angleTheta1 / teeth2) * Matrix4d.CreateTranslation(Translation3);

                        link1.SimDataTransF.Add(T1);
                        link2.SimDataTransF.Add(T2);
                        link3.SimDataTransF.Add(T3);
                        link4.SimDataTransF.Add(T4);
                        break;
                }
               
            }
		}
	}
}
