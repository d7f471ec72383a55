using System;
using System.Windows.Forms;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace MAModel
{
    /// <summary>
    /// Main mechanisms.
    /// </summary>
    public enum MainMechanisms
    {
        Fourbar,
        SliderCrank,
        DoubleSlider,
        SteeringMechanism,
        WiperMechanism,
        WhitworthQuickReturn,
        FourbarQuickReturn,
        Pantograph,
        CamMechanism,
        GearMechanism,
    };

    /// <summary>
    /// Four-bar variants.
    /// </summary>
    public enum FourBarVariants
    {
        Normal,
        WattsLinkage,
        ChebyshevsLinkage,
        RobertsLinkage,
        HoekensLinkage,
        EvansLinkage,
    };

    /// <summary>
    /// Slider-Crank variants.
    /// </summary>
    public enum SliderCrankVariants
    {
        Normal,
        ScottRussel,
    };

    /// <summary>
    /// Steering variants.
    /// </summary>
    public enum SteeringVariants
    {
        AckermannSteering,
        DavisSteering,
    };

    /// <summary>
    /// View types.
    /// </summary>
    public enum LookAtView
    {
        Iso,
        Front,
        Top,
        Right
    }

    /// <summary>
    /// Double slider variants.
    /// </summary>
	public enum DoubleSliderVariants
	{
		EllipticalTrammel,
		ScotchYoke,
		OldhamsCoupling
	}

    /// <summary>
    /// Inversion.
    /// </summary>
    public enum Inversion
    {
        First,
        Second,
        Third,
        Fourth,
    };

    /// <summary>
    /// Shade model, i.e. how we see the shape of the mechanism.
    /// </summary>
    public enum ShadeModel
    {
        Flat, 
        Smooth, 
        Wireframe 
    };

    /// <summary>
    /// Cam mechanism type.
    /// </summary>
    public enum CamMechanismVariant
    {
        FlatFaceFollower,
        KnifeEdgeFollower
    };

    /// <summary>
    /// Type of trajectory.
    /// </summary>
    public enum JointTrajectory
    {
        Cycloidal,
        Linear,
        Cubic,
        Cosine,
        Quintic
    };

    /// <summary>
    /// Gear mechanism variant.
    /// </summary>
    public enum GearMechanismVariant
    {
        SimpleGearTrain,
        CompoundGearTrain
    };

    /// <summary>
    /// Six-bar variants.
    /// </summary>
    public enum SixBar2Variants
    {
        WattI,
        WattII,
        StephensonI,
        StephensonIII
    };
}
