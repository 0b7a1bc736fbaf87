
/*
 * Carries what a view model needs when an undo or redo replays a change: cursor settings before
 * and after, delta data before and after, the undo/redo kind, and clone, graphics and row-insert
 * information. Most of these are held as object, so each view model can store its own types. Each
 * instance takes a fresh ID in its constructor, and Change and ChangeSet use that ID as the key of
 * their settings dictionaries.
 */
namespace Csrs.Common.Undo
{
    public class UndoRedoViewModelSettings
    {
        /// <summary>
        /// This counter is shared by all instances and changed only in the constructor, so it
        /// always holds the last ID handed out.
        /// </summary>
        private static int m_iUniqueID = 1;

        public UndoRedoViewModelSettings()
        {
            // The counter is incremented before it is copied, so the first instance gets ID 2, the
            // second gets 3, and so on; the constructor never hands out 1.
            m_iUniqueID++;
            m_iUndoRedoID = m_iUniqueID;
        }

        private int m_iUndoRedoID;
        /// <summary>
        /// Represents the UndoRedoId.
        /// This is to remember which ViewModel we need to reset.
        /// </summary>
        public int UndoRedoID
        {
            get
            {
                return m_iUndoRedoID;
            }
            // The setter can overwrite the generated ID, so IDs stay unique only while no caller
            // sets one.
            set
            {
                m_iUndoRedoID = value;
            }
        }

        private string m_sTaskID;
        /// <summary>
        /// Represents the Cloned Task ID.
        /// </summary>
        public string TaskID
        {
            get
            {
                return m_sTaskID;
            }
            set
            {
                m_sTaskID = value;
            }
        }

        /// <summary>
        /// Typed as object, so readers must cast it back to whatever type the storing view model
        /// put here.
        /// </summary>
        private object m_oOldCursorSetting;
        /// <summary>
        /// Represents the OldCursorSetting.
        /// </summary>
        public object OldCursorSetting
        {
            get
            {
                return m_oOldCursorSetting;
            }
            set
            {
                m_oOldCursorSetting = value;
            }
        }

        private object m_oNewCursorSetting;
        /// <summary>
        /// Represents the NewCursorSetting.
        /// </summary>
        public object NewCursorSetting
        {
            get
            {
                return m_oNewCursorSetting;
            }
            set
            {
                m_oNewCursorSetting = value;
            }
        }

        private object m_oOldChangeDeltaData;
        /// <summary>
        /// Represents the OldChangeDeltaData.
        /// </summary>
        public object OldChangeDeltaData
        {
            get
            {
                return m_oOldChangeDeltaData;
            }
            set
            {
                m_oOldChangeDeltaData = value;
            }
        }

        private object m_oNewDeltaData;
        /// <summary>
        /// Represents the NewDeltaData.
        /// </summary>
        public object NewDeltaData
        {
            get
            {
                return m_oNewDeltaData;
            }
            set
            {
                m_oNewDeltaData = value;
            }
        }

        /// <summary>
        /// Unlike the object-typed members, this one is a plain enum, so it always has a value, the
        /// enum's default when never set.
        /// </summary>
        private UndoRedoType m_eUndoRedoType;
        /// <summary>
        /// Represents Enum UndoRedoType
        /// </summary>
        public UndoRedoType UndoRedoType
        {
            get
            {
                return m_eUndoRedoType;
            }
            set
            {
                m_eUndoRedoType = value;
            }
        }

        private object m_oCloneInfo;
        public object CloneInfo
        {
            get
            {
                return m_oCloneInfo;
            }
            set
            {
                m_oCloneInfo = value;
            }
        }

        private object m_oGraphicsSettings;
        public object GraphicsSettings
        {
            get
            {
                return m_oGraphicsSettings;
            }
            set
            {
                m_oGraphicsSettings = value;
            }
        }

        private string m_sResetNewRowAddedIn;
        public string ResetNewRowAddedIn
        {
            get
            {
                return m_sResetNewRowAddedIn;
            }
            set
            {
                m_sResetNewRowAddedIn = value;
            }
        }

        /// <summary>
        /// Kept as object like the other settings, so any event-args type can be stored and must be
        /// cast back when read.
        /// </summary>
        private object m_rowInsetArgs;
        public object RowInsertEventArgs
        {
            get
            {
                return m_rowInsetArgs;
            }
            set
            {
                m_rowInsetArgs = value;
            }
        }
    }
}
