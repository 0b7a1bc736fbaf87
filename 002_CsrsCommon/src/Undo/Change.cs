/*
 * Records one reversible edit: the undo text and display name shown for it, its old and new
 * values, and the delegates that undo and redo it. Undo and Redo only invoke the stored delegates,
 * so whoever creates the change supplies the logic that restores state. Optional view-model
 * settings go into a dictionary keyed by their UndoRedoID, so the matching view model can be found
 * again when the change is replayed. Dispose drops the stored values and delegates.
 */
using System;
using System.Collections.Generic;

namespace Csrs.Common.Undo
{
    public class Change : IChange, IDisposable
    {
        #region Private fields

        private string _undoStr;
        private Action _undoAction;
        private Action _redoAction;
        private string _displayName;
        private object _oldValue;
        private object _newValue;
        private ChangeType _type;

        // The new undo/redo VM model
        private Dictionary<int, List<UndoRedoViewModelSettings>> m_dicUndoRedoSectionalVMSettings;
        private ScreenType _Screentype;
        private List<string> _refernceId;

        #endregion

        #region Constructors

        /// <summary>
        /// redoAction is optional; Redo does nothing for a change made without one.
        /// </summary>
        public Change(string undoStr, string displayName, object oldValue, Action undoAction, Action redoAction = null, object newValue = null, ChangeType type = ChangeType.Data, ScreenType screenType = ScreenType.GUI, UndoRedoViewModelSettings undoRedoModelSettings = null, List<string> refernceId = null)
        {
            _displayName = displayName;
            _undoStr = undoStr;
            // Undo invokes this delegate with no null check, so it must be non-null for Undo to
            // run.
            _undoAction = undoAction;
            _redoAction = redoAction;
            _oldValue = oldValue;
            _newValue = newValue;
            _type = type;
            _Screentype = screenType;
            _refernceId = refernceId;

            // The dictionary is created even when no settings are passed, so
            // UndoRedoSectionalVMSettings never returns null for a constructed change.
            m_dicUndoRedoSectionalVMSettings = new Dictionary<int, List<UndoRedoViewModelSettings>>();
            if (undoRedoModelSettings != null)
            {
                SetVMSettings(undoRedoModelSettings);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Display Data
        /// </summary>
        public string DisplayName
        {
            get
            {
                return _displayName;
            }
        }
        /// <summary>
        /// Old Value
        /// </summary>
        public object OldValue
        {
            get
            {
                return _oldValue;
            }
        }
        /// <summary>
        /// New Value
        /// </summary>
        public object NewValue
        {
            get
            {
                return _newValue;
            }
        }
        /// <summary>
        /// Undo Message
        /// </summary>
        public string UndoString
        {
            get
            {
                return _undoStr;
            }
        }
        /// <summary>
        /// MEssage Type
        /// </summary>
        public ChangeType Type
        {
            get
            {
                return _type;
            }
        }
        /// <summary>
        /// Undo Action
        /// </summary>
        public void Undo()
        {
            // Only the caller's delegate runs here; this class itself changes no state on undo.
            _undoAction();
        }
        /// <summary>
        /// Redo Action
        /// </summary>
        public void Redo()
        {
            if (_redoAction != null)
                _redoAction();
        }

        #region IDisposable Members

        public void Dispose()
        {
            // Dispose clears the strings, values and both delegates but keeps the settings
            // dictionary, screen type and reference ids. After it, Undo invokes a null delegate
            // and throws NullReferenceException, while Redo does nothing.
            _undoStr = null;
            _displayName = null;
            _redoAction = null;
            _undoAction = null;
            _oldValue = null;
            _newValue = null;
        }

        #endregion

        #endregion

        #region Undo Redo UserControl ViewModels Settings

        /// <summary>
        /// Represents the undo redo view model cursor settings collection.
        /// </summary>
        public Dictionary<int, List<UndoRedoViewModelSettings>> UndoRedoSectionalVMSettings
        {
            get
            {
                return m_dicUndoRedoSectionalVMSettings;
            }
        }
        private void SetVMSettings(UndoRedoViewModelSettings undoRedoModelSettings)
        {
            // Each ID maps to a one-item list. For example, settings with UndoRedoID 5 give {5:
            // [settings]}, and a second call with ID 5 replaces that list rather than appending to
            // it.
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

        public ScreenType ScreenType
        {
            get { return _Screentype; }
        }

        /// <summary>
        /// The list passed to the constructor is returned as the same reference, so callers share
        /// it with this change.
        /// </summary>
        public List<string> RefernceId
        {
            get { return _refernceId; }
        }
    }
}
