namespace Csrs.Stage2.Common
{
    /// <summary>
    /// Names under which stage 2 keeps application state.
    /// </summary>
    public static class ConstantStage2
    {
        /// <summary>The panel definitions of the FE models.</summary>
        public const string PANELDEFINITIONS = "PANELDEFINITIONS";
    }
}
