using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelModule;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Lists strength and fatigue load cases with checkboxes, preselects them by mode or ID list,
    /// and hands the ticked load case IDs to the callback when the window closes.
    /// </summary>
    public class LoadCaseDetailsViewModel : BaseViewModel
    {
        #region Private Fields

        private bool m_IsUsedForBalancing = false;
        private ObservableCollectionExtention<LoadCase> m_selectedLoadCases;

        private List<LoadCase> LDCs;

        private List<int> m_selectedLoadCaseIDList = new List<int>();

        private int m_gridRowSelectedIndex = -1;

        private int m_prevGridRowSelectedIndex = -1;

        private Action<Object> m_callBack = null;

        private DelegateCommand<Object> m_closingCommand;

        private bool m_blockItemChanged = false;

        private bool m_bScreenInteractionNotify = false;

        private IDialogService m_dialogService;
        private object m_SelectedItemList;
        private bool m_isGridReadOnly;
        #endregion

        #region Constructor      

        public LoadCaseDetailsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container): 
                                            base(regionManager, eventAggregator)
        {
            m_selectedLoadCases = new ObservableCollectionExtention<LoadCase>();
            m_closingCommand = new DelegateCommand<object>(WindowClosingEvent);
            m_dialogService = container.Resolve<IDialogService>();
            this.DoubleClickRow = new DelegateCommand(ExecuteDoubleClickRow);
            this.PropertyChanged += this.LoadCaseDetailsViewModel_PropertyChanged;
            // Starts as an empty list so the binding never receives null before SelectRow runs.
            this.SelectedItemsList = new List<object>();
        }

        #endregion

        #region Public Properties  

        /// <summary>
        /// LC Details - Loads for the exisiting LC ID's ,those  will be shown are there  in the model
        /// </summary>
        public ObservableCollectionExtention<LoadCase> LoadCaseList
        {
            get { return m_selectedLoadCases; }
            set { m_selectedLoadCases = value; }
        }

        /// <summary>
        ///  Binding  properties  to Display LC Details Grid  Rows With Header CheckBox    .......
        /// </summary>
        public bool AllMembersAreChecked
        {
            get
            {
                // An empty list reports all checked, so the header box shows ticked when there are
                // no rows.
                if (this.m_selectedLoadCases.Count > 0)
                {
                    return m_selectedLoadCases.All(p => p.IsSelected);
                }
                return true;
            }

            // m_blockItemChanged stops LoadCaseList_ItemChanged from reacting to each item changed
            // in the loop. When that handler is the caller, the flag is already set, so the items
            // are left alone and only the notification below is raised.
            set
            {
                if (!m_blockItemChanged)
                {
                    m_blockItemChanged = true;
                    foreach (LoadCase item in m_selectedLoadCases)
                    {
                        item.IsSelected = value;
                    }
                    m_blockItemChanged = false;
                }
                RaisePropertyChanged("AllMembersAreChecked");
            }
        }

        /// <summary>
        /// Close window delegate command
        /// </summary>
        public DelegateCommand<Object> ClosingCommand
        {
            get
            {
                return m_closingCommand;
            }
            set
            {
                m_closingCommand = value;
            }
        }

        /// <summary>
        ///  Grid Row Index 
        /// </summary>
        public int SelectedIndex
        {
            get { return m_gridRowSelectedIndex; }
            // m_prev is only moved when the new value differs from it. ExecuteDoubleClickRow
            // compares the two to skip a repeat notification for the same row.
            set
            {
                if (m_prevGridRowSelectedIndex != value)
                {
                    m_prevGridRowSelectedIndex = m_gridRowSelectedIndex;
                }
                m_gridRowSelectedIndex = value;
                RaisePropertyChanged("SelectedIndex"); 
            }
        }

        /// <summary>
        /// Command executed when a grid row is double clicked.
        /// </summary>
        public DelegateCommand DoubleClickRow { get; set; }

        /// <summary>
        /// Flag that indicates if the current window is closing
        /// can be easily accessed on the view (this is a view) from 
        /// the View Model
        /// </summary>
        public bool IsWindowClosing { get; set; }

        public LoadCaseDetailsViewSettings LoadCaseSettings { get; set; } 

        public Window CurrentWindow { get; set; }

        public object SelectedItemsList {
            get { return m_SelectedItemList; }
            set
            {
                m_SelectedItemList = value;
                RaisePropertyChanged("SelectedItemsList");
            }
        }

        // Is the grid Readonly or not
        public bool IsReadOnlyGrid
        {
            get { return m_isGridReadOnly; }
            set
            {
                m_isGridReadOnly = value;
                RaisePropertyChanged("IsReadOnlyGrid");
            }
        }

        #endregion
       
        #region Public Methods

        /// <summary>
        /// This method is to refresh the LoadCaseCollection
        /// </summary>
        /// <param name="SelectedLoadCaseIDLst"></param>
        public void RefreshLoadCaseCollection(List<int> SelectedLoadCaseIDLst, bool showStrengthLC, bool showFatigueLC)
        {
            // The handler is detached while the list is rebuilt and preselected, so the header box
            // is not recomputed for every added or selected item. Detaching first also keeps
            // repeated refreshes from attaching the handler twice.
            this.LoadCaseList.ItemChanged -= this.LoadCaseList_ItemChanged;

            this.m_selectedLoadCases.Clear();
            foreach (LoadCase item in GetLoadCaseDetails(showStrengthLC, showFatigueLC))
            {
                this.m_selectedLoadCases.Add(item);
            }

            // A null ID list leaves every item with the IsSelected value it already had, even in
            // SelectFirst or SelectAll mode.
            if (SelectedLoadCaseIDLst != null)
            {
                SetSelectedLoadCases(SelectedLoadCaseIDLst);
            }

            this.LoadCaseList.ItemChanged += this.LoadCaseList_ItemChanged;
        }

        /// <summary>
        /// This method is to set delegate methods
        /// </summary>
        public void SetCallBackEvent(Action<Object> callBack, bool bScreenInteractionNotify = false)
        {
            m_callBack = callBack;
            m_bScreenInteractionNotify = bScreenInteractionNotify;
        }

        /// <summary>
        /// This method applies the window settings of the load case details view
        /// </summary>
        public void SetLoadCaseDetailSettings()
        {
            if (this.LoadCaseSettings != null)
            {
                this.SetWindowDimensions(WindowSetting.GetWindowHeightProperty(this.LoadCaseSettings), WindowSetting.GetWindowWidthProperty(this.LoadCaseSettings), WindowSetting.GetWindowPositionOnTopProperty(this.LoadCaseSettings));
                this.SetWindowLocation(WindowSetting.GetWindowLeftProperty(this.LoadCaseSettings), WindowSetting.GetWindowTopProperty(this.LoadCaseSettings));
            }
        }

        /// <summary>
        /// This method is to select row corresponding to the LoadCaseID
        /// </summary>
        /// <param name="iLoadCaseID"></param>
        public void SelectRow(int iLoadCaseID)
        {
            if (LoadCaseList != null && LoadCaseList.Count> 0)
            {
                LoadCase selectedRecord = LoadCaseList.FirstOrDefault(p => p.LoadCaseID.Value == iLoadCaseID);
                if (selectedRecord != null)
                {
                    // Clearing first makes the binding see two separate changes, so the grid
                    // reselects the row even if the same row was already selected.
                    this.SelectedItemsList = null;
                    // The list holds the row index, not the LoadCase object.
                    this.SelectedItemsList = new List<object> { LoadCaseList.IndexOf(selectedRecord) };
                }
            }
        }
        /// <summary>
        /// Shows the load cases the settings ask for, ticked as they say, and keeps the settings'
        /// callback for the close.
        /// </summary>
        public void ShowLoadCaseDetails(LoadCaseDetailsViewSettings args)
        {
            this.LoadCaseSettings = args;
            this.IsReadOnlyGrid = !args.IsSelectionEnabled;
            this.RefreshLoadCaseCollection(args.SelectedLoadCaseIds, args.ShowStrengthLC, args.ShowFatigueLC);
            this.SetCallBackEvent(args.CallBack, args.NotifyScreenEvents);
        }

        /// <summary>
        /// The application the window is shown for.
        /// </summary>
        public CurrentApplication Application { get; set; }

        /// <summary>
        /// Set when the window is opened with load cases to preselect.
        /// </summary>
        public bool IsAllNotZero { get; private set; }

        public void InitIsAllNotZero(bool isAllNotZero)
        {
            this.IsAllNotZero = isAllNotZero;
            RaisePropertyChanged("IsAllNotZero");
        }

        /// <summary>
        /// Stops (or allows again) edits of the load case grid.
        /// </summary>
        public static void FreezeWindow(UIElement grid, bool freeze)
        {
            grid.IsEnabled = !freeze;
        }

        private void SetWindowDimensions(double height, double width, bool onTop)
        {
            if (this.CurrentWindow != null)
            {
                if (!double.IsNaN(height)) this.CurrentWindow.Height = height;
                if (!double.IsNaN(width)) this.CurrentWindow.Width = width;
                this.CurrentWindow.Topmost = onTop;
            }
        }

        private void SetWindowLocation(double left, double top)
        {
            if (this.CurrentWindow != null)
            {
                if (!double.IsNaN(left)) this.CurrentWindow.Left = left;
                if (!double.IsNaN(top)) this.CurrentWindow.Top = top;
            }
        }
        #endregion

        #region HelperMethods

        /// <summary>
        /// Create LC details  to display in grid
        /// </summary>
        /// <returns></returns>
        private List<LoadCase> GetLoadCaseDetails(bool showStrengthLC, bool showFatigueLC)
        {
            // Strength cases always come before fatigue cases, and this order sets the row indexes
            // used by SelectedIndex and SelectRow.
            this.LDCs = new List<LoadCase>();
            ObservableCollectionExtention<LoadCase> strengthLCList = ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel()).LoadCases;
            ObservableCollectionExtention<LoadCase> fatigueLCList = ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel()).FatigueLoadCases;
            if (showStrengthLC && strengthLCList != null && strengthLCList.Any())
            {
                LDCs.AddRange(strengthLCList);
            }
            if (showFatigueLC && fatigueLCList != null && fatigueLCList.Any())
            {
                LDCs.AddRange(fatigueLCList);
            }

            return LDCs;
        }

        /// <summary>
        /// This method is to set the "IsSelected" property of LoadCase based on the selectedLoadCaseIds
        /// </summary>
        /// <param name="selectedLoadCaseIds"></param>
        private void SetSelectedLoadCases(List<int> selectedLoadCaseIds)
        {
            bool distUnblancedGbxSelected = false;
            int iIndex = 0;

            foreach (var item in m_selectedLoadCases)
            {
                // In SelectFirst mode only the first item is ticked. The flag then stays true, so
                // every later item keeps its current IsSelected value, and the ID list and
                // SelectAll are ignored.
                if (LoadCaseSettings != null && LoadCaseSettings.SelectOptions == LCDSelection.SelectFirstRow && iIndex == 0)
                {
                    //Select the first loadCase.
                    item.IsSelected = true;
                    distUnblancedGbxSelected = true;
                }

                if (!distUnblancedGbxSelected)
                {
                    // SelectAll takes precedence over the ID list.
                    if (LoadCaseSettings != null && LoadCaseSettings.SelectOptions == LCDSelection.SelectAll)
                    {
                        //Select All the loadCase's
                        item.IsSelected = true;
                    }
                    else if (selectedLoadCaseIds.Contains(item.LoadCaseID.Value))
                    {
                        //Select the loadCase's based on the LoadCaseIDList
                        item.IsSelected = true;
                    }
                    else
                    {
                        //Unselect the loadCase's based on the LoadCaseIDList
                        item.IsSelected = false;
                    }
                }
                ++iIndex;
            }
        }

        /// <summary>
        /// This method is to close this window
        /// </summary>
        /// <param name="args"></param>
        private void WindowClosingEvent(object args)
        {
            // Only a CancelEventArgs can stop the close. Any other argument lets the window close
            // even when validation fails.
            CancelEventArgs argsCancelData = args as CancelEventArgs;

            List<int> loadCaseIDList = new List<int>();
            if (m_selectedLoadCases != null)
            {
                foreach (LoadCase item in m_selectedLoadCases)
                {
                    if (item.IsSelected)
                    {
                        loadCaseIDList.Add(item.LoadCaseID.Value);
                    }
                }
            }

            IsWindowClosing = true;
            
            // The callback gets the list before validation runs, so the caller can receive an
            // empty list even when the close is then cancelled.
            if (m_callBack != null)
            {
                m_callBack(loadCaseIDList);
            }

            // An empty selection is validated only when LoadCaseSettings is set and asks for it.
            if (loadCaseIDList.Count == 0 && LoadCaseSettings != null && LoadCaseSettings.IsLDCSelectionValidationReqd)
            {
                if (argsCancelData != null)
                {
                    argsCancelData.Cancel = true;
                }
                this.m_dialogService.ShowMessageBox(Csrs.Resources.Errors.LC_D_ER_02, Csrs.Resources.Errors.LC_D_ER_01, MessageBoxButton.OK, MessageBoxImage.Information);
            }
            else
            {
                // Handlers are removed only when the close goes ahead. A cancelled close leaves
                // the dialog fully working.
                PropertyChanged -= this.LoadCaseDetailsViewModel_PropertyChanged;
                LoadCaseList.ItemChanged -= this.LoadCaseList_ItemChanged;
            }
        }

        /// <summary>
        /// Method is invoked when user double click on a row in grid
        /// </summary>
        private void ExecuteDoubleClickRow()
        {
            if (m_callBack != null && m_bScreenInteractionNotify && m_prevGridRowSelectedIndex != m_gridRowSelectedIndex &&
                !this.IsDirty)
            {
                // The same callback gets an int row index here but a List<int> of IDs on close, so
                // it has to check the payload type.
                m_callBack(SelectedIndex);
            }
        }

        /// <summary>
        ///  Property Change Event Fired For Grid Rows.
        /// </summary>
        /// <param name="sender"> PropertyChanged Event</param>
        /// <param name="e"> Value Inside PropertyChanged Event</param>
        private void LoadCaseDetailsViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changing the grid row toggles that item's checkbox. An index of -1 means no row, so
            // it is skipped to avoid indexing outside the list.
            if (e.PropertyName == "SelectedIndex" && !m_blockItemChanged && SelectedIndex >= 0)
            {
                if (m_selectedLoadCases[SelectedIndex].IsSelected)
                {
                    m_selectedLoadCases[SelectedIndex].IsSelected  = false;
                }
                else
                {
                    m_selectedLoadCases[SelectedIndex].IsSelected = true;
                }
            }
        }

        /// <summary>
        ///  LoadCaseList Item Changed Event Fired For Structural Object.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LoadCaseList_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // The flag is set first so that assigning AllMembersAreChecked only refreshes the
            // header box. Without it, the setter would write the computed value back onto every
            // item.
            if (e.PropertyName == "IsSelected" && !m_blockItemChanged)
            {
                m_blockItemChanged = true;

                if (this.m_selectedLoadCases.Count > 0)
                {
                    this.AllMembersAreChecked = m_selectedLoadCases.All(p => p.IsSelected);
                }
                else
                {
                    this.AllMembersAreChecked = true;
                }
                m_blockItemChanged = false;
            }
        }
        #endregion
    }
}
