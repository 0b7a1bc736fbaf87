namespace Csrs.Common
{
    /// <summary>
    /// Where a grid insert puts the new row. Sibling goes after the row at the insert index;
    /// every other kind takes the row's place and pushes it down. The Above/Below names are the
    /// forms callers use for Before/After.
    /// </summary>
    public enum EnumInsert
    {
        Sibling,
        Before,
        After,
        Append,
        Replace,
        InsertOnEmptyGrid,
        Above = Before,
        ABOVE = Before,
        InsertAbove = Before,
        InsertAboveSelectedRow = Before,
        Below = After,
        BELOW = After,
        InsertBelow = After,
        InsertBelowSelectedRow = After,
    }
}
