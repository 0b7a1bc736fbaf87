/*
 * Backs a redo control by mirroring the redo list that UndoManager reports through
 * RedoListChangedEvent and deriving IsRedo from whether that list has items. Redo clears IsDirty,
 * then runs UndoManager.Redo with the app-wide IsUndoProgress flag raised for the length of the
 * call.
 */
using System.Collections.ObjectModel;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.Services;
using Csrs.Common.Undo;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;


namespace Csrs.UserInterface.ViewModels
{ 
    public class RedoControlViewModel : BaseViewModel
    {
        ObservableCollection<UndoRedoItem> redoStringList;
        bool m_isRedo;

        public RedoControlViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            // RedoList stays null until the first RedoListChangedEvent arrives, since the
            // constructor does not set it.
            UndoManager.RedoListChangedEvent += SetRedoList;
        }

        public ObservableCollection<UndoRedoItem> RedoList
        {
            get
            {
                return redoStringList;
            }

            set
            {
                redoStringList = value;
                RaisePropertyChanged("RedoList");
            }
        }

        /// <summary>
        /// Gets and sets if the redo is enabled
        /// </summary>
        public bool IsRedo
        {
            get
            {
                return m_isRedo;
            }
            set
            {
                m_isRedo = value;
                RaisePropertyChanged("IsRedo");
            }
        }

        public override void Redo(object arg)
        {
            IsDirty = false;
            // The in-progress flag is set only around the redo call.
            Csrs.Common.AppContext.Current.IsUndoProgress = true;
            UndoManager.Redo();
            Csrs.Common.AppContext.Current.IsUndoProgress = false;
        }

        public void SetRedoList(object obj, ObservableCollection<UndoRedoItem> changeList)
        {
            RedoList = changeList;

            // IsRedo is recomputed on every list change. A list of two items enables redo, and an
            // empty one disables it. The list is stored as given, not copied.
            IsRedo = RedoList.Count > 0;
        }
    }
}
