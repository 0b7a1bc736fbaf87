/*
 * String keys, each spelled exactly like its field name, grouped into focus targets (frames, X
 * locations, nodes), control and grid actions, and selection and close commands.
 */
namespace Csrs.Common.Constants
{
    public class ViewArgs
    {
        /// <summary>
        /// Because these are const, each value is copied into every assembly that uses it at
        /// compile time, so a changed value takes effect only after those callers are rebuilt.
        /// </summary>
        public const string FocusStartFrame = "FocusStartFrame";
        public const string FocusEndFrame = "FocusEndFrame";
        public const string FocusStartXLoc = "FocusStartXLoc";
        public const string FocusEndXLoc = "FocusEndXLoc";
        public const string FocusStartNode = "FocusStartNode";
        public const string FocusEndNode = "FocusEndNode";

        public const string UpdateControlLayout = "UpdateControlLayout";
        public const string SelectCell = "SelectCell";
        public const string DefineCell = "DefineCell";
        public const string SetRowIndex = "SetRowIndex";
        public const string SetMaskas9Digits = "SetMaskas9Digits";
        public const string SetMaskasString = "SetMaskasString";
        public const string DisableButton = "DisableButton";
        public const string EnableButton = "EnableButton";
        public const string ViewNavigating = "ViewNavigating";

        public const string SelectRowBasedonGroupTree = "SelectRowBasedonGroupTree";
        public const string SelectAll = "SelectAll";
        public const string Close = "Close";
    }
}
