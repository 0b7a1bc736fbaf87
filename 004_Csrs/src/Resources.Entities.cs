using System.Resources;

namespace Csrs.Resources
{
    /// <summary>
    /// Texts of the transverse-section entities kept in Csrs.Resources' TxSectionInfo table
    /// (the table ships without a Designer class; only these entities read it).
    /// </summary>
    internal static class TxSectionInfo
    {
        private static ResourceManager s_resourceManager;

        private static ResourceManager ResourceManager
        {
            get { return s_resourceManager ?? (s_resourceManager = new ResourceManager("Csrs.Resources.TxSectionInfo", typeof(Errors).Assembly)); }
        }

        public static string TransverseModeling
        {
            get { return ResourceManager.GetString("TransverseModeling") ?? "TransverseModeling"; }
        }
    }

    /// <summary>
    /// General texts of the transverse-section entities.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Label of a value that does not apply.
        /// </summary>
        public const string NA_Text = "N/A ";

        public const string Material_Text = "Material";

        public const string TxStiffenerGroup_Name = "Stiffener Group";
    }
}
