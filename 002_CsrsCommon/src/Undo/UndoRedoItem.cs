/*
 * Holds one undo or redo entry for display: its name and its stack position as text, filled in by
 * UndoManager's snapshots.
 */
namespace Csrs.Common.Undo
{
    public class UndoRedoItem
    {
        private string _displayName;

        private string _stackNndex;
        public UndoRedoItem()
        {
        }
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
            set
            {
                _displayName = value;
            }
        }
        /// <summary>
        /// The zero-based stack index as a string, where "0" is the newest entry.
        /// </summary>
        public string StackIndex
        {
            get
            {
                return _stackNndex;
            }
            set
            {
                _stackNndex = value;
            }
        }
    }
}
