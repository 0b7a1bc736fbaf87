/*
 * Groups several changes into one undoable step. Changes added in normal use go on an undo stack.
 * Undo empties that stack, undoing each change and moving it to a redo stack, and Redo moves them
 * back the same way, so the set can switch between the two states repeatedly. While UndoManager
 * reports an undo or redo in progress, Add puts new changes straight on the redo stack. View-model
 * settings are stored the same way as for a single Change.
 */
using System;
using System.Collections.Generic;

namespace Csrs.Common.Undo
{
    public class ChangeSet : IChange, IDisposable
    {
        private Stack<IChange> _undostack = new Stack<IChange>();
        private Stack<IChange> _redostack = new Stack<IChange>();
        private string _undoStr;
        private ChangeType _type;
        private string _displayName;
        private string _oldValue;
        private string _newValue;
        private List<string> _refernceId;

        public ChangeSet(string undoStr, ChangeType type = ChangeType.Data, string displayName = null, ScreenType screenType = ScreenType.GUI, UndoRedoViewModelSettings undoRedoModelSettings = null, List<string> refernceId = null)
        {
            _undoStr = undoStr;
            _type = type;
            _displayName = displayName;
            _Screentype = screenType;
            _refernceId = refernceId;

            m_dicUndoRedoSectionalVMSettings = new Dictionary<int, List<UndoRedoViewModelSettings>>();
            if (undoRedoModelSettings != null)
            {
                SetVMSettings(undoRedoModelSettings);
            }
        }
        #region IChange Members
        public string UndoString
        {
            get
            {
                return _undoStr;
            }
        }
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }
        public object OldValue
        {
            get
            {
                return _oldValue;
            }
        }
        public object NewValue
        {
            get
            {
                return _newValue;
            }
        }
        public ChangeType Type
        {
            get
            {
                return _type;
            }
        }
        public void Add(IChange c)
        {
            // A change recorded while an undo or redo is running goes onto the redo stack, so the
            // next Redo of this set replays it rather than the next Undo.
            if (UndoManager.InUndo || UndoManager.InRedo)
            {
                _redostack.Push(c);
            }
            else
            {
                _undostack.Push(c);
            }
        }
        public void Undo()
        {
            // The stacks reverse the order. Changes added as A, B, C are undone as C, B, A and
            // land on the redo stack with A on top, so Redo replays A, B, C in their original
            // order.
            while (_undostack.Count > 0)
            {
                IChange chng = _undostack.Pop();
                chng.Undo();
                _redostack.Push(chng);
            }
        }

        public void Redo()
        {
            // Both loops run until their source stack is empty, so calling Redo twice in a row
            // does nothing the second time, and likewise for Undo.
            while (_redostack.Count > 0)
            {
                IChange chng = _redostack.Pop();
                chng.Redo();
                _undostack.Push(chng);
            }
        }

        public void Dispose()
        {
            // Only the changes currently on the undo stack are reached here; after an Undo, the
            // moved changes sit on the redo stack instead.
            foreach (IChange chng in _undostack)
            {
                chng.Dispose();
            }
        }

        #endregion

        #region Undo Redo UserControl ViewModels Settings

        /// <summary>
        /// Represents the undo redo view model cursor settings collection.
        /// </summary>
        private Dictionary<int, List<UndoRedoViewModelSettings>> m_dicUndoRedoSectionalVMSettings;
        public Dictionary<int, List<UndoRedoViewModelSettings>> UndoRedoSectionalVMSettings
        {
            get
            {
                return m_dicUndoRedoSectionalVMSettings;
            }
        }
        /// <summary>
        /// Same rule as in Change: one single-item list per UndoRedoID, replaced rather than
        /// appended when the ID is already present.
        /// </summary>
        private void SetVMSettings(UndoRedoViewModelSettings undoRedoModelSettings)
        {
            List<UndoRedoViewModelSettings> undoRedoSectionC = new List<UndoRedoViewModelSettings>();
            undoRedoSectionC.Add(undoRedoModelSettings);

            if (m_dicUndoRedoSectionalVMSettings.ContainsKey(undoRedoModelSettings.UndoRedoID))
            {
                m_dicUndoRedoSectionalVMSettings[undoRedoModelSettings.UndoRedoID] = undoRedoSectionC;
            }
            else
            {
                m_dicUndoRedoSectionalVMSettings.Add(undoRedoModelSettings.UndoRedoID, undoRedoSectionC);
            }
        }

        #endregion

        private ScreenType _Screentype;
        public ScreenType ScreenType
        {
            get { return _Screentype; }
        }

        public List<string> RefernceId
        {
            get { return _refernceId; }
        }
    }
}
