/*
 * Gives each tab mode a const string key. Most values repeat the field name, and text compared
 * against them must match exactly, casing included.
 */
namespace Csrs.Modeler.Constants
{
    public class DisplayMode
    {
        public const string BoundaryTab = "BoundaryTab";
        public const string OpeningTab = "OpeningTab";
        public const string SeamTab = "SeamTab";
        public const string LocationTab = "LocationTab";
        public const string TransWebTab = "TransWebTab";
        public const string FacePlateHSTab = "FacePlateHSTab";
        public const string TrippingBracketTab = "TrippingBracketTab";
        public const string SpaceBoundaryTab = "SpaceBoundaryTab";
        /// <summary>
        /// The default mode is the empty string, not null.
        /// </summary>
        public const string DefaultTab = "";
        public const string StrakeTab = "StrakeTab";
        public const string StiffenerPropertyTab = "StiffenerPropertyTab";
        public const string HorizontalStringerTab = "HorizontalStringerTab";
        /// <summary>
        /// The value is spelled EPPTab, in capitals.
        /// </summary>
        public const string EppTab = "EPPTab";
        public const string StructureDetailTab = "StructureDetailTab";
    }
}
