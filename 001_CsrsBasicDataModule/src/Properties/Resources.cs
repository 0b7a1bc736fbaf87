namespace Csrs.BasicDataModule.Properties
{
    /// <summary>
    /// Written from its caller (the stiffener import): the module's messages, looked up by their code in the
    /// program's message texts.
    /// </summary>
    internal static class Resources
    {
        /// <summary>The file chosen is no project file (.csrh1/.csrh2) to import stiffeners from.</summary>
        internal static string GE00246 => Csrs.Common.CommonMethods.ResourceString("GE00246");
    }
}
