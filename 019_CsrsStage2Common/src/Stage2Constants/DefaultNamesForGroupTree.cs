/*
 * Holds the fixed display texts for group tree folders and groups as const strings. Because they
 * are constants, their values are copied into calling code at compile time, so changing one needs
 * those callers rebuilt.
 */
namespace Csrs.Stage2.Common.Stage2Constants
{
    public class DefaultNamesForGroupTree
    {
        public const string FolderName_Compartments = "Compartments";
        public const string FolderName_Sections = "Structure Sections";

        public const string GroupName_WaterTightElements = "Water Tight Elements";

        public const string GroupName_ExternalShell = "External Shell";
        public const string GroupName_Longitudinals = "Longitudinals";
        /// <summary>
        /// The text keeps its ampersand and slash exactly as written.
        /// </summary>
        public const string GroupName_InnerBottomHopperElementBasicUseCase = "INB & HSP/Lower STP";
        public const string GroupName_DefaultGroup = "Default";

        public const string FolderName_2dFrameSections = "2D Frame Sections";

        public const string UserDefinedFolder = "User Defined Folder";
        public const string UserDefinedGroup = "User Defined Group";

        public const string FineMeshScrnGroup = "Fine Mesh Screening";
        public const string OpeningGroup = "Small Opening";
        public const string BracketGroup = "Bracket Toe";
        public const string HeelGroup = "H. Stringer Heel";
        public const string HatchCoverGroup = "Hatch Corner";
        public const string OtherDetailsGroup = "Other Details";

        public const string FatigueScrnGroup = "Fatigue Screening";
        public const string ToeOfStringerGroup = "Toe of Stringer";
        public const string BrktToeTransWFrame = "Bracket Toe of Trans. Web Frame";
        public const string HopperKnuckle = "Lower Hopper Welded Knuckle";
        public const string LwrStlInrBtm = "Lower Stool-Inner Bottom";
        /// <summary>
        /// The constant's name and its text differ: ColumnBucklingGroup reads "Beam Column Group".
        /// </summary>
        public const string ColumnBucklingGroup = "Beam Column Group";
        public const string FatigueAssessment = "Fatigue Assessment";

        public const string RelDisp = "Relative Displacement";

        public const string OriginalModel = "Original Model";
    }
}
