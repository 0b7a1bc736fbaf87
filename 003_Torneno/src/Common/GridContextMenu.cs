using System;

namespace Csrs.Common
{
    /// <summary>
    /// The items a grid's context menu offers, as flags. All is a flag of its own that stands for
    /// every item; the upper-case and *Row names are the forms callers use for the same items.
    /// </summary>
    [Flags]
    public enum GridContextMenu
    {
        None = 0,
        Cut = 1 << 0,
        Copy = 1 << 1,
        Paste = 1 << 2,
        Insert = 1 << 3,
        Delete = 1 << 4,
        FixColumn = 1 << 5,
        FixRow = 1 << 6,
        ClearContents = 1 << 7,
        SelectAll = 1 << 8,
        Undo = 1 << 9,
        Indent = 1 << 10,
        Freeze = 1 << 11,
        ToggleColumns = 1 << 12,
        GroupByThisColumn = 1 << 13,
        ClearGrouping = 1 << 14,
        EditGrid = 1 << 15,
        EditSFMember = 1 << 16,
        ElementsTree = 1 << 17,
        FTGHotspotsTree = 1 << 18,
        CsrsDefaultContextMenu = 1 << 19,
        All = 1 << 20,
        FIX_COLUMNS = FixColumn,
        FIX_ROWS = FixRow,
        InsertRow = Insert,
        DeleteRow = Delete,
    }
}
