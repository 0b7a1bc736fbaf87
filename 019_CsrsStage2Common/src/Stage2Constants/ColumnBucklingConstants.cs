namespace Csrs.Stage2.Common.Stage2Constants
{
    /// <summary>
    /// Column buckling groups are numbered from this id up.
    /// </summary>
    public class ColumnBucklingConstants
    {
        /// <summary>
        /// The minimum group ID for a set of column buckling FE Models
        /// </summary>
        public const int StartGroupID = 20000;
    }
}
