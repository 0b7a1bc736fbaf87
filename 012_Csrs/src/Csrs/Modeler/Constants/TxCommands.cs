/*
 * Command names as const strings. Several values differ from their field names: StiffenerCommand
 * is StiffenerLine and ModifySeamLineCommand is ModifySeam. Most values drop the Command suffix,
 * while UpdateStrakeCommand and SelectionCommand keep it.
 */
namespace Csrs.Modeler.Constants
{
    public class TxCommands
    {
        public const string ManualSelectCommand = "ManualSelect";
        public const string RadialSelectCommand = "RadialSelect";
        /// <summary>
        /// Arc, Fillet and Line carry the same text as the matching ToolBarButtons captions, so a
        /// caption equals the command name.
        /// </summary>
        public const string ArcCommand = "Arc";
        public const string CreateBoundaryCommand = "CreateBoundary";
        public const string DeleteCommand = "Delete";
        public const string FilletCommand = "Fillet";
        public const string LineCommand = "Line";
        public const string OffsetLineCommand = "OffsetLine";
        public const string SeamLineCommand = "SeamLine";
        public const string ModifySeamLineCommand = "ModifySeam";
        public const string StiffenerCommand = "StiffenerLine";
        /// <summary>
        /// This value has no space, unlike the toolbar caption, and it equals
        /// TransverseLayerNames.TrippingBracketLayer.
        /// </summary>
        public const string TrippingBracketCommand = "TrippingBracket";
        public const string LoadTxSectionCommand = "LoadTxSection";
        public const string LoadLongSectionCommand = "LoadLongSection";
        public const string UpdateStrakeCommand = "UpdateStrakeCommand";
        public const string UpdateStrakeSeamCommand = "UpdateStrakeSeam";
        public const string UpdateStiffenerCommand = "UpdateStiffener";
        public const string UpdateHSCommand = "UpdateHS";
        public const string SelectionCommand = "SelectionCommand";
        public const string UpdateFPCommand = "UpdateFP";
        public const string UpdateTBCommand = "UpdateTB";
        public const string DeleteStrakeSeamCommand = "DeleteStrakeSeam";
        public const string DeleteStrakePropertiesCommand = "DeleteStrakeProperties";
    }
}
