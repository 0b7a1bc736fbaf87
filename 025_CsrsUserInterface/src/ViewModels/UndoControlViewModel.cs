using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common.Undo;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.UserInterface.ViewModels
{
    /// <summary>
    /// Defines the View of the Undo Control.
    /// Fires the Event when Undo Button is clicked.
    /// </summary>
    public class UndoControlViewModel : BaseViewModel
    {
        #region Members

        private ObservableCollection<UndoRedoItem> undoStringList;
        private bool m_isUndo;

        #endregion

        #region Constructor

        /// <summary>
        /// Parameterized constructor
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        public UndoControlViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            // Subscribes SetUndoList to the undo history, so the list and IsUndo follow every
            // change the UndoManager reports.
            UndoManager.UndoListChangedEvent += this.SetUndoList;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the Undo String as List.
        /// </summary>
        public ObservableCollection<UndoRedoItem> UndoList
        {
            get { return undoStringList; }
            set
            {
                undoStringList = value;
                RaisePropertyChanged("UndoList");
            }
        }

        /// <summary>
        /// Bound to the undo button's enabled state.
        /// </summary>
        public bool IsUndo
        {
            get { return m_isUndo; }
            set
            {
                m_isUndo = value;
                RaisePropertyChanged("IsUndo");
            }
        }

        #endregion

        #region Methods

        #region IsUndoneFunctionCalleds
        /// <summary>
        /// Undo Button Click Event to Bind UnDo Action
        /// </summary>
        /// <param name="arg"></param>
        public override void Undo(object arg)
        {
            // IsUndoProgress is true for the whole undo and false only after UndoManager.Undo
            // returns, so listeners can tell changes made by the undo from the user's own edits.
            Csrs.Common.AppContext.Current.IsUndoProgress = true;
            UndoManager.Undo();
            Csrs.Common.AppContext.Current.IsUndoProgress = false;
        }
        #endregion

        /// <summary>
        /// RefreshIndex the Undo List.
        /// </summary>
        public void SetUndoList(object obj, ObservableCollection<UndoRedoItem> changeList)
        {
            UndoList = changeList;
            // The button is enabled only while the history holds at least one item; an empty list
            // disables it.
            IsUndo = changeList.Count > 0 ? true : false;
        }

        #endregion
    }
}
