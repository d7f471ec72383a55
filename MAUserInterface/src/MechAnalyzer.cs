/*
 * The main window docks four child forms inside itself and drives the active mechanism through the
 * Mechanisms and View menus and the animation strip. A menu entry's factory reaches
 * SelectMechanism, which makes the mechanism the global ActiveMechanism, refills the browser,
 * shows its panel and calls MechanismChanged. MechanismChanged reruns the mechanism and brings the
 * frame slider, curves, time indicator and 3D view up to date. The timer, the slider and the
 * buttons share state through MAGlobalClass: the active mechanism, the play direction, the trace
 * start frame, tracing and the input motion profile. The animation strip, and with it frameBar, is
 * built in the constructor, before Load selects the first mechanism, because MechanismChanged
 * writes to the slider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using OpenTK;
using MAModel;
using MAUserInterface.MADisplay;
using MAUserInterface.Mechanisms;

namespace MAUserInterface
{
    /// <summary>
    /// The main window: the 3D view, the graph, the mechanism's panel with its messages and the
    /// browser, with the Mechanisms and View menus and the animation controls.
    /// </summary>
    public class MechAnalyzer : Form
    {
        /// <summary>
        /// The order sets the preset numbers passed to Model3DForm: index i becomes view i + 1, so
        /// "Top" is preset 2 and "Bottom" is preset 6.
        /// </summary>
        private static readonly string[] viewPresets = { "Front", "Top", "Right", "Isometric", "Left", "Bottom" };

        private Model3DForm model3DForm;
        private GraphForm graphForm;
        private MechanismForm mechanismForm;
        private BrowserForm browserForm;

        private ToolStripButton playButton;
        private ToolStripButton reverseButton;
        private ToolStripButton traceButton;
        private ToolStripComboBox profileBox;
        private TrackBar frameBar;
        private Timer animationTimer;
        private ToolStripMenuItem panItem;
        private ToolStripMenuItem orbitItem;

        /// <summary>
        /// The child forms reach one another through these getters; BrowserForm, for one, adds and
        /// removes its curves through GraphForm.
        /// </summary>
        public Model3DForm Model3DForm { get { return model3DForm; } }
        public GraphForm GraphForm { get { return graphForm; } }
        public MechanismForm MechanismForm { get { return mechanismForm; } }
        public BrowserForm BrowserForm { get { return browserForm; } }

        public MechAnalyzer()
        {
            Text = "MechAnalyzer";
            ClientSize = new Size(1280, 820);
            // Forward play matches the Reverse button, which starts unchecked.
            MAGlobalClass.PlayForward = true;

            model3DForm = new Model3DForm(this);
            graphForm = new GraphForm(this);
            mechanismForm = new MechanismForm();
            browserForm = new BrowserForm(this);

            // The DockContent forms are hosted as child forms, since the docking library offers
            // no usable theme for a DockPanel.
            HostForm(model3DForm, DockStyle.Fill, 0);
            // WinForms lays docked controls out from the last added to the first, so the Fill
            // view, added first, gets whatever space the right, bottom and left forms and the two
            // strips leave.
            HostForm(graphForm, DockStyle.Right, 480);
            HostForm(mechanismForm, DockStyle.Bottom, 175);
            HostForm(browserForm, DockStyle.Left, 260);

            Controls.Add(CreateAnimationStrip());
            MenuStrip menuStrip = new MenuStrip();
            menuStrip.Items.Add(CreateMechanismsMenu());
            menuStrip.Items.Add(CreateViewMenu());
            // Added after the animation strip, the menu strip is laid out first and sits above it
            // at the top edge.
            Controls.Add(menuStrip);
            MainMenuStrip = menuStrip;

            animationTimer = new Timer();
            // A 40 ms tick moves one frame, so playback runs at about 25 frames per second.
            animationTimer.Interval = 40;
            animationTimer.Tick += animationTimer_Tick;

            Load += MechAnalyzer_Load;
        }

        /// <summary>
        /// A Form can be added to another control's Controls only once TopLevel is false. Width and
        /// height both take _size, but only the one across the docked edge counts: width for Left
        /// and Right, height for Bottom. Fill ignores both, so 0 is harmless there.
        /// </summary>
        private void HostForm(Form _form, DockStyle _dock, int _size)
        {
            _form.TopLevel = false;
            _form.FormBorderStyle = FormBorderStyle.None;
            _form.Dock = _dock;
            _form.Width = _size;
            _form.Height = _size;
            Controls.Add(_form);
            // A child form stays hidden until Visible is set.
            _form.Visible = true;
        }

        /// <summary>
        /// The view's GL context exists once the window is created, and every mechanism compiles
        /// display lists when it is made, so the first one is made here.
        /// </summary>
        private void MechAnalyzer_Load(object sender, EventArgs e)
        {
            // Four-Bar Mechanism is the first active mechanism, and Load comes after the
            // constructor has built frameBar, which MechanismChanged sets.
            SelectMechanism(() => new FourBarMechanism());
        }

        #region MECHANISMS
        /// <summary>
        /// Each entry holds a factory rather than an instance. Entries with a null factory are
        /// submenu headers, and the items returned for them take the entries below.
        /// </summary>
        private ToolStripMenuItem CreateMechanismsMenu()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem("Mechanisms");

            ToolStripMenuItem fourBar = AddMechanism(menu, "Four-Bar", null);
            AddMechanism(fourBar, "Four-Bar Mechanism", () => new FourBarMechanism());
            AddMechanism(fourBar, "Watt's Linkage", () => new FourBarSpecialMechnism(FourBarVariants.WattsLinkage));
            AddMechanism(fourBar, "Chebyshev's Linkage", () => new FourBarSpecialMechnism(FourBarVariants.ChebyshevsLinkage));
            AddMechanism(fourBar, "Roberts Linkage", () => new FourBarSpecialMechnism(FourBarVariants.RobertsLinkage));
            AddMechanism(fourBar, "Hoekens Linkage", () => new FourBarSpecialMechnism(FourBarVariants.HoekensLinkage));
            AddMechanism(fourBar, "Evans Linkage", () => new FourBarSpecialMechnism(FourBarVariants.EvansLinkage));

            ToolStripMenuItem sliderCrank = AddMechanism(menu, "Slider-Crank", null);
            AddMechanism(sliderCrank, "Slider-Crank Mechanism", () => new SliderCrankSpecialMech(SliderCrankVariants.Normal));
            AddMechanism(sliderCrank, "Scott-Russell Mechanism", () => new SliderCrankSpecialMech(SliderCrankVariants.ScottRussel));

            ToolStripMenuItem doubleSlider = AddMechanism(menu, "Double Slider", null);
            AddMechanism(doubleSlider, "Elliptical Trammel", () => new DoubleSliderMechVariants(DoubleSliderVariants.EllipticalTrammel));
            AddMechanism(doubleSlider, "Scotch Yoke", () => new DoubleSliderMechVariants(DoubleSliderVariants.ScotchYoke));
            AddMechanism(doubleSlider, "Oldham's Coupling", () => new DoubleSliderMechVariants(DoubleSliderVariants.OldhamsCoupling));

            ToolStripMenuItem steering = AddMechanism(menu, "Steering", null);
            AddMechanism(steering, "Ackermann Steering", () => new SteeringMechVariants(SteeringVariants.AckermannSteering));
            AddMechanism(steering, "Davis Steering", () => new SteeringMechVariants(SteeringVariants.DavisSteering));

            AddMechanism(menu, "Wiper Mechanism", () => new WiperMechanism());
            AddMechanism(menu, "Whitworth Quick Return", () => new WhitworthMechanism());
            AddMechanism(menu, "Four-Bar Quick Return", () => new FourbarQuickReturnMech());
            AddMechanism(menu, "Pantograph", () => new PantographMechanism());

            ToolStripMenuItem cam = AddMechanism(menu, "Cam", null);
            AddMechanism(cam, "Flat-Face Follower", () => new CamMechanismVariants(CamMechanismVariant.FlatFaceFollower));
            AddMechanism(cam, "Knife-Edge Follower", () => new CamMechanismVariants(CamMechanismVariant.KnifeEdgeFollower));

            ToolStripMenuItem gears = AddMechanism(menu, "Gear Train", null);
            AddMechanism(gears, "Simple Gear Train", () => new GearMechanismVariants(GearMechanismVariant.SimpleGearTrain));
            AddMechanism(gears, "Compound Gear Train", () => new GearMechanismVariants(GearMechanismVariant.CompoundGearTrain));

            AddMechanism(menu, "Geneva Mechanism", () => new GenevaMechanism());
            AddMechanism(menu, "Planetary Gear Set", () => new PlanetaryGearSet());
            AddMechanism(menu, "Differential Gear Set", () => new DifferentialGearSet());
            return menu;
        }

        /// <summary>
        /// Adds a menu entry that makes the mechanism; without one it is a submenu.
        /// </summary>
        private ToolStripMenuItem AddMechanism(ToolStripMenuItem _menu, string _text, Func<MAAssembly> _create)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(_text);
            if (_create != null)
            {
                // The factory runs again on every click, so choosing a mechanism again starts from
                // a new object, not from the edited one.
                item.Click += (sender, e) => SelectMechanism(_create);
            }
            _menu.DropDownItems.Add(item);
            return item;
        }

        /// <summary>
        /// Makes the mechanism the active one, with fresh traces, its panel, the browser refilled
        /// and the view centred on it.
        /// </summary>
        public void SelectMechanism(Func<MAAssembly> _create)
        {
            // Mechanisms that trace no point leave these empty.
            MAGlobalClass.TracePointList = new List<MAPoints>();
            MAGlobalClass.TracePointList1 = new List<MAPoints>();
            // A new mechanism starts at frame 0, so its trace starts there too.
            MAGlobalClass.TraceStartFrame = 0;

            MAAssembly mechanism = _create();
            mechanism.CurrentFrame = 0;
            // ActiveMechanism must be set before ClearControlsForNewSimulation, which reads it
            // from MAGlobalClass to build the tree.
            MAGlobalClass.ActiveMechanism = mechanism;
            browserForm.ClearControlsForNewSimulation();

            MAUserControl panel = CreatePanel(mechanism);
            mechanismForm.ShowPanel(panel);
            // With no panel, the message box shows the mechanism's name in black instead.
            if (panel == null)
            {
                mechanismForm.UpdateOutputMessage(mechanism.Name, Color.Black);
            }

            // The run made here fills the parts' SimDataTransF, which CentreView reads next.
            MechanismChanged();
            // Centred on the placements of MechanismChanged's run, over the right input range.
            CentreView(mechanism);
            // The view is drawn again, now with the pan set by CentreView.
            model3DForm.UpdateWorld();
        }

        /// <summary>
        /// Only these four types have a panel; every other mechanism gets null.
        /// </summary>
        private MAUserControl CreatePanel(MAAssembly _mechanism)
        {
            if (_mechanism is FourBarMechanism)
            {
                return new FourBarMechanismControl(this);
            }
            if (_mechanism is GenevaMechanism)
            {
                return new GenevaMechanismControl(this);
            }
            if (_mechanism is PlanetaryGearSet)
            {
                return new PlanetaryGearSetControls(this);
            }
            if (_mechanism is DifferentialGearSet)
            {
                return new DifferentialGearSetControls(this);
            }
            return null;
        }

        /// <summary>
        /// Pans to the middle of the parts' placements at the first frame. The scene is turned -90
        /// degrees about Z, so model Y runs along the pan's X and model X against its Y, and
        /// RefreshWorld adds its own 100 to X.
        /// </summary>
        private void CentreView(MAAssembly _mechanism)
        {
            // The bounds start at 0, so the origin always lies inside the box. Parts at X 50 and
            // 150 give minX 0 and maxX 150, a centre of 75. With no parts, or no frames, the
            // centre is (0, 0) and the pan is (-100, 0).
            double minX = 0, maxX = 0, minY = 0, maxY = 0;
            foreach (MAPart part in _mechanism.PartsList)
            {
                if (part.SimDataTransF.Count > 0)
                {
                    // Row3 of an OpenTK matrix holds its translation, so this is the part's
                    // position at frame 0.
                    Vector3d place = part.SimDataTransF[0].Row3.Xyz;
                    minX = Math.Min(minX, place.X);
                    maxX = Math.Max(maxX, place.X);
                    minY = Math.Min(minY, place.Y);
                    maxY = Math.Max(maxY, place.Y);
                }
            }
            // With Y from -20 to 80 and X from 0 to 150, the pan is 30 - 100 = -70 along its X and
            // -75 along its Y.
            model3DForm.RefreshWorld((minY + maxY) / 2 - 100, -(minX + maxX) / 2);
        }

        /// <summary>
        /// After the active mechanism was recomputed: the frame slider, the browser, the plotted
        /// curves and the view follow it.
        /// </summary>
        public void MechanismChanged()
        {
            MAAssembly mechanism = MAGlobalClass.ActiveMechanism;
            // A mechanism finds its input joint's range only at the end of a run, so it runs once
            // more to move over that range.
            mechanism.UpdateMechanism();
            // Frames run from 0 to NoOfSteps inclusive. A run that is now shorter pulls the frame
            // back: frame 120 of a 100-step run becomes 100.
            mechanism.CurrentFrame = Math.Min(mechanism.CurrentFrame, mechanism.NoOfSteps);
            // Maximum is set before Value, because a TrackBar throws when Value is set above its
            // current Maximum.
            frameBar.Maximum = mechanism.NoOfSteps;
            frameBar.Value = mechanism.CurrentFrame;
            // The old indicator spans the old Y range: it takes no part in the curves' rescaling.
            graphForm.RemoveTimeIndicator();
            // Every curve is refilled from the joints' new value lists.
            browserForm.UpdatePlots();
            graphForm.DrawTimeIndicator();
            model3DForm.UpdateWorld();
        }
        #endregion

        #region ANIMATION
        private ToolStrip CreateAnimationStrip()
        {
            ToolStrip strip = new ToolStrip();

            playButton = new ToolStripButton("Play");
            playButton.Click += playButton_Click;
            reverseButton = new ToolStripButton("Reverse");
            reverseButton.CheckOnClick = true;
            reverseButton.Click += reverseButton_Click;
            traceButton = new ToolStripButton("Trace");
            traceButton.CheckOnClick = true;
            traceButton.Click += traceButton_Click;

            frameBar = new TrackBar();
            frameBar.TickStyle = TickStyle.None;
            frameBar.Width = 300;
            frameBar.ValueChanged += frameBar_ValueChanged;

            profileBox = new ToolStripComboBox();
            profileBox.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (JointTrajectory profile in Enum.GetValues(typeof(JointTrajectory)))
            {
                profileBox.Items.Add(profile);
            }
            profileBox.SelectedItem = MAGlobalClass.InputJointTrajectory;
            profileBox.SelectedIndexChanged += profileBox_SelectedIndexChanged;

            strip.Items.Add(playButton);
            strip.Items.Add(reverseButton);
            strip.Items.Add(new ToolStripLabel("Frame"));
            strip.Items.Add(new ToolStripControlHost(frameBar));
            strip.Items.Add(new ToolStripLabel("Input Motion"));
            strip.Items.Add(profileBox);
            strip.Items.Add(traceButton);
            return strip;
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            // The same button starts and stops the timer, and its text names what the next click
            // does.
            animationTimer.Enabled = !animationTimer.Enabled;
            playButton.Text = animationTimer.Enabled ? "Pause" : "Play";
        }

        /// <summary>
        /// The trace starts again from the current frame in the new direction.
        /// </summary>
        private void reverseButton_Click(object sender, EventArgs e)
        {
            // With CheckOnClick, Checked has already flipped when Click is raised, so this reads
            // the new state.
            MAGlobalClass.PlayForward = !reverseButton.Checked;
            MAGlobalClass.TraceStartFrame = MAGlobalClass.ActiveMechanism.CurrentFrame;
        }

        private void traceButton_Click(object sender, EventArgs e)
        {
            MAGlobalClass.IsTracing = traceButton.Checked;
            // Turning tracing on or off restarts the trace at the current frame.
            MAGlobalClass.TraceStartFrame = MAGlobalClass.ActiveMechanism.CurrentFrame;
            model3DForm.UpdateWorld();
        }

        private void profileBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            MAGlobalClass.InputJointTrajectory = (JointTrajectory)profileBox.SelectedItem;
            // MechanismChanged runs UpdateMechanism once more, so a profile change runs the
            // mechanism twice.
            MAGlobalClass.ActiveMechanism.UpdateMechanism();
            MechanismChanged();
        }

        private void frameBar_ValueChanged(object sender, EventArgs e)
        {
            // Setting Value from code raises this too, so ShowFrame re-enters once with the same
            // frame. Setting the now unchanged Value again raises nothing, which ends the
            // recursion.
            ShowFrame(frameBar.Value);
        }

        /// <summary>
        /// Steps one frame in the play direction; past an end it wraps to the other, where the
        /// trace starts again.
        /// </summary>
        private void animationTimer_Tick(object sender, EventArgs e)
        {
            MAAssembly mechanism = MAGlobalClass.ActiveMechanism;
            int frame = mechanism.CurrentFrame + (MAGlobalClass.PlayForward ? 1 : -1);
            // With NoOfSteps 100, going forward from 100 gives 101, which wraps to 0; going back
            // from 0 gives -1, which wraps to 100.
            if (frame < 0 || frame > mechanism.NoOfSteps)
            {
                frame = MAGlobalClass.PlayForward ? 0 : mechanism.NoOfSteps;
                // The trace starts over at the frame the animation wrapped to.
                MAGlobalClass.TraceStartFrame = frame;
            }
            ShowFrame(frame);
        }

        private void ShowFrame(int _frame)
        {
            // CurrentFrame is set before the slider, so the re-entrant ShowFrame from ValueChanged
            // finds it already in place.
            MAGlobalClass.ActiveMechanism.CurrentFrame = _frame;
            frameBar.Value = _frame;
            model3DForm.UpdateWorld();
            // The time indicator moves to the frame shown.
            graphForm.DrawTimeIndicator();
        }
        #endregion

        #region VIEW
        private ToolStripMenuItem CreateViewMenu()
        {
            ToolStripMenuItem menu = new ToolStripMenuItem("View");
            for (int i = 0; i < viewPresets.Length; i++)
            {
                // Model3DForm numbers its presets from 1.
                int view = i + 1;
                // The lambda captures view, a new local on each pass. The loop variable i is
                // shared by every pass of a for loop, so a lambda capturing it would see 6 after
                // the loop ends.
                menu.DropDownItems.Add(viewPresets[i], null, (sender, e) =>
                {
                    model3DForm.view = view;
                    model3DForm.Perspectives();
                });
            }
            menu.DropDownItems.Add(new ToolStripSeparator());
            // Pan starts checked, and SetMouseMode keeps exactly one of the two items checked.
            panItem = new ToolStripMenuItem("Pan", null, (sender, e) => SetMouseMode(true));
            panItem.Checked = true;
            orbitItem = new ToolStripMenuItem("Orbit", null, (sender, e) => SetMouseMode(false));
            menu.DropDownItems.Add(panItem);
            menu.DropDownItems.Add(orbitItem);
            menu.DropDownItems.Add(new ToolStripSeparator());
            menu.DropDownItems.Add("Background Colour...", null, backgroundColour_Click);
            return menu;
        }

        /// <summary>
        /// Dragging with the left button pans, or orbits.
        /// </summary>
        private void SetMouseMode(bool _pan)
        {
            // Each chained assignment sets a menu check and the matching Model3DForm flag
            // together, so Pan and Orbit always hold opposite values after this call.
            model3DForm.Pan = panItem.Checked = _pan;
            model3DForm.Orbit = orbitItem.Checked = !_pan;
        }

        private void backgroundColour_Click(object sender, EventArgs e)
        {
            // The using block disposes the dialog once it closes.
            using (ColorDialog dialog = new ColorDialog())
            {
                // The dialog opens on the current colour; Cancel changes nothing, and only OK
                // stores the new colour and redraws the view.
                dialog.Color = MAGlobalClass.BackgroundColor;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    MAGlobalClass.BackgroundColor = dialog.Color;
                    model3DForm.UpdateView();
                }
            }
        }
        #endregion
    }
}
