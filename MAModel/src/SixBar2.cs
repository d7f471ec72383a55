namespace MAModel
{
    /// <summary>
    /// A six-bar linkage; only its variant is read, to pick the labelled picture.
    /// </summary>
    public class SixBar2 : MAAssembly
    {
        public SixBar2Variants variant;
    }
}
