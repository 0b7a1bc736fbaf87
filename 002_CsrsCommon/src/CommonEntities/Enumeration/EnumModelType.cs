namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Input is 0 and is the default. The spelling OutPut is the member name.
    /// </summary>
    public enum EnumModelType
    {
        /// <summary>
        /// User input
        /// </summary>
        Input,

        /// <summary>
        /// System generated output
        /// </summary>
        OutPut,
        // Members the data-model entities use.
        FrameLocationInformation,
        Info,
        MODS,
        SDS,
        // A local (fine mesh) model below a global one (the batch re-run's yielding takes its own x range).
        LocalFineMesh
    }
}
