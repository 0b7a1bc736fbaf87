/*
 * Holds the picking modes for selections in the Patran graphics and the string keys that
 * context-menu items use to look up their labels. PatranSelectionMode gives each mode its own
 * value and adds alias names that share those values; ResourceKeys is a stateless set of
 * compile-time constants.
 */
namespace Csrs.Stage2.Common.Enumerations
{
    /// <summary>
    /// To refer a selected node is frame or element 
    /// </summary>
    public enum PatranSelectionMode
    {
        /// <summary>
        /// None is 0, the enum's default, so an unset field of this type reads as None and also as
        /// its alias Off.
        /// </summary>
        None,
        Node,
        Element,
        Panel,
        /// <summary>
        /// Point is 4, and SetXLocation and XYZLocation carry the same value, so any test for Point
        /// also matches them.
        /// </summary>
        Point,
        // Picking of beams (the yielding screen's average sets).
        Beam,
        /// <summary>
        /// Each alias equals an earlier member (SetNode 1, Off 0, SetXLocation and XYZLocation 4),
        /// so a switch cannot list an alias beside its member, and turning such a value into text
        /// may give either name.
        /// </summary>
        SetNode = Node, Off = None, SetXLocation = Point, XYZLocation = Point
    }
}

namespace Csrs.Stage2.Common.Stage2Constants
{
    /// <summary>
    /// Being const, these keys are copied into each calling assembly when it compiles, so changing
    /// a value needs those callers rebuilt.
    /// </summary>
    public static class ResourceKeys
    {
        public const string ContextMenuOperationLabel_Create = "labelCreate";
        public const string ContextMenuOperationLabel_NewFolder = "labelNewFolder";
        public const string ContextMenuOperationLabel_NewGroup = "labelNewGroup";
        public const string ContextMenuOperationLabel_ImportGroups = "labelImportGroups";
        public const string ContextMenuOperationLabel_ImportGroup = "labelImportGroup";
        public const string ContextMenuOperationLabel_Rename = "labelRename";
        public const string ContextMenuOperationLabel_Delete = "labelDelete";
        public const string ContextMenuOperationLabel_CreateSection = "labelCreateSection";
        public const string ContextMenuOperationLabel_CreateDefaultSection = "labelCreateDefaultSection";
        public const string ContextMenuOperationLabel_ImportSections = "labelImportSections";
        public const string ContextMenuOperationLabel_AddToCurrentGroup = "labelAddToCurrentGroup";
        public const string ContextMenuOperationLabel_AddToInnerBottom = "labelAddToInnerBottom";
        public const string ContextMenuOperationLabel_AddToHopperSlantLowerStoolPlate = "labelAddToHopperSlantLowerStoolPlate";
        public const string ContextMenuOperationLabel_ReplaceCurrentGroup = "labelReplaceCurrentGroup";
        public const string ContextMenuOperationLabel_RemoveFromCurrent = "labelRemoveFromCurrent";
        public const string ContextMenuOperationLabel_ImportElements = "labelImportElements";
        public const string ContextMenuOperationLabel_ImportOpeningGroup = "labelImportOpeningGroup";
        public const string ContextMenuOperationLabel_Add = "labelAddStructure";
        public const string ContextMenuOperationLabel_Evaluate = "labelEvaluateScreening";
        public const string ContextMenuOperationLabel_AddHotSpot = "labelAddHotSpot";
        public const string ContextMenuOperationLabel_Calc = "labelCalculateFatigueLife";
        public const string ContextMenuOperationLabel_AddColumn = "labelAddColumn";
        public const string ContextMenuOperationLabel_EvaluateColumn = "labelEvaluateColumnBkling";
        public const string ContextMenuOperationLabel_CreateGroup = "labelCreateGroup";
        /// <summary>
        /// Unlike the other keys, this one has no label prefix, so it has to be matched exactly as
        /// written.
        /// </summary>
        public const string ContextMenuOperationLabel_ViewExport = "ViewExportFile";
        public const string ContextMenuOperationLabel_CalRelDisp = "labelCalcRelDisp";
        public const string ContextMenuOperationLabel_ShowFullModel = "labelShowFullModel";
        public const string ContextMenuOperationLabel_AddTankSearch = "labelAddTankSearch";

    }
}
