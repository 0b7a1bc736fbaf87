/*
 * Holds the string names for the delete and paste operations.
 */
namespace Csrs.CustomControls
{
    public class CsrsXamGridConstants
    {
        public const string DeleteOperation = "Delete";
        public const string PasteOperation = "Paste";
    }
}
