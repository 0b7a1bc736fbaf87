/*
 * Flag set of grid undo kinds; All is 0x0f, the union of the Insert, Paste, Delete and ValueChange
 * bits.
 */
using System;
namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// XamDataGrids undo data types
    /// </summary>
    [FlagsAttribute]
    public enum XamDataGridUndoSettings
    {
        None = 0x00000000,
        All = 0x0000000f,
        Insert = 0x00000001,
        Paste = 0x00000002,
        Delete = 0x00000004,
        ValueChange = 0x00000008,
    }
}
