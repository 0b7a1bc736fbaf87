/*
 * Code-behind for a two-tab WPF view: an input tab with a frame-spacing grid and a distance field,
 * and an output tab with three frame-location grids. Its job is to keep the grids' selection state
 * consistent. It clears selections on tab changes, clicks, unload, and an aggregated
 * graphics-cleared event, and after most clears asks the view model to re-check the spacing row.
 * Without Ctrl held, the three location grids behave as one selection. The injected view model is
 * both the DataContext and an application resource, and it is removed on unload. On load the view
 * selects the first tab, redraws the ship and subscribes to the GUI event.
 */
using EditModeEndedEventArgs = Infragistics.Windows.Editors.Events.EditModeEndedEventArgs;
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.Modeler;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Unity;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CheckBox = System.Windows.Controls.CheckBox;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for FrameTableView.xaml
    /// </summary>
    public partial class FrameTableView : BaseView
    {
        #region Private Properties

        /// <summary>
        /// True while Ctrl is down and a location row is selected. The SelectedItemsChanged
        /// handlers then take their cell-level branch instead of clearing the other grids' records.
        /// </summary>
        private bool IsControlPressed;
        /// <summary>
        /// Header text of the current tab, stored on every tab change. The graphics-cleared handler
        /// checks it for "Input" or "Output" to decide which grids to clear.
        /// </summary>
        private string m_tabSelected;        
        /// <summary>
        /// Aggregated GUI event, fetched on load; the handler below is attached to it.
        /// </summary>
        BasicDataFrameTableGUIEvents m_isGraphicsCleared;
        private IEventAggregator m_eventAggregator;
        /// <summary>
        /// Set true by any change to the spacing grid's records except Remove.
        /// </summary>
        private bool m_IsAdded = false;
        /// <summary>
        /// Set by a Tab key in the distance field and reset when that field's edit ends. Focus then
        /// jumps into the spacing grid only when the edit ended by Tab.
        /// </summary>
        private bool m_IsTabPressed = false;
       /// <summary>
       /// True only when the latest spacing-records change was an Add; every change resets it
       /// first.
       /// </summary>
       private bool m_Insertcommand;

        /// <summary>
        /// Row index reported by the spacing grid's row-inserting event.
        /// </summary>
        private int rowinsertindex;

        #endregion

        #region Constructor

        /// <summary>
        /// Frame Table View - Constructor
        /// </summary>
        public FrameTableView()
        {
            var viewModel = this.ViewModel as FrameTableViewModel;
            // Resolved here so that BaseView_Loaded can subscribe to the GUI event.
            m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }
        
        #endregion

        #region Overridden Methods

        /// <summary>
        /// Method to initialize view and it's control bindings.
        /// </summary>
        [Dependency("FrameTableViewModel")]
        public override IViewModel ViewModel
        {
            // The view model lives only in DataContext; the setter below is the single place it is
            // assigned.
            get { return (IViewModel)DataContext; }
            set
            {
                DataContext = value;
                // The resource is added only if the key is absent, since ResourceDictionary.Add
                // rejects a duplicate key. BaseView_Unloaded removes it so that a later instance
                // can register its own view model.
                if (!Application.Current.Resources.Contains("FrameTableViewModel"))
                {
                    Application.Current.Resources.Add(
                        "FrameTableViewModel", this.DataContext);
                }

                // With handledEventsToo false, mouse downs already marked handled beneath _grdOp
                // do not reach MainGrd_MouseDown. Every other click inside it clears the location
                // grids.
                this._grdOp.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(MainGrd_MouseDown), false);
            }
        }

        #endregion

        #region Events

        private void _dGFrameSpacing_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // Times the whole load sequence, including the ship redraw, for the performance log.
            Stopwatch basicDataFrameTableGraphicsLoadingTimer = new Stopwatch();
            
            basicDataFrameTableGraphicsLoadingTimer.Start();

                // Selecting the first tab raises _gridPartTab_SelectionChanged when the index
                // actually changes. That handler stores m_tabSelected and clears selections.
                _gridPartTab.SelectedIndex = 0;
            
                _fspacing.ScrollToTop();
                _flocation.ScrollToTop();
            
            // The shared undo flag is raised only around the focus call and lowered right after
            // it.
            Csrs.Common.AppContext.Current.IsUndoProgress = true;
            TabItemFrameSpacing.Focus();
            Csrs.Common.AppContext.Current.IsUndoProgress = false;

            // Gets the graphics region view model from the constants helper and has it draw the
            // ship.
            GraphicsRegionViewModel viewModel = BasicdataConstants.GetGraphicsRegionViewModel();
            viewModel.DrawShip();

            m_isGraphicsCleared = m_eventAggregator.GetEvent<BasicDataFrameTableGUIEvents>();
            // Loaded can fire more than once. Unsubscribing first keeps the handler registered a
            // single time.
            m_isGraphicsCleared.Unsubscribe(BasicDataFrameTableGUIEventHanlder);
            m_isGraphicsCleared.Subscribe(BasicDataFrameTableGUIEventHanlder);

            basicDataFrameTableGraphicsLoadingTimer.Stop();

            // Logs a line of the form "Basic Data Frame Table Graphics Loading time - <elapsed>"
            // at performance category, low priority.
            CsrsFrameworkHelper.Log(string.Format("{0} time - {1}",
                "Basic Data Frame Table Graphics Loading" ,
                basicDataFrameTableGraphicsLoadingTimer.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }

        private void _viewer_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {

        }

        private void BasicDataFrameTableGUIEventHanlder(bool isGraphicsCleared)
        {
            // A false payload does nothing. A header containing neither "Input" nor "Output" also
            // clears nothing.
            if (isGraphicsCleared)
            {
                if (m_tabSelected.Contains("Input"))
                {
                    ClearSelectionFrameSpacing();
                }
                else if (m_tabSelected.Contains("Output"))
                {
                    ClearSelectionFrameLocation();
                }
            }
        }

        private void BaseView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Application.Current can be null during shutdown, so the resource removal is guarded.
            if (Application.Current != null && Application.Current.Resources != null)
            {
                Application.Current.Resources.Remove("FrameTableViewModel");
            }
            
            // Clears both tabs' grids so that no selection survives into the next load.
            ClearSelectionFrameSpacing();
            ClearSelectionFrameLocation();
        }

        private void _nTxtDistFrmAPAE_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
            try
            {
                // Acts only when the spacing grid has rows, the first tab is shown, and the edit
                // ended after a Tab key press.
                if ((_dGFrameSpacing.Records != null) &&
                                _dGFrameSpacing.Records.Count > 0 && _gridPartTab.SelectedIndex == 0 && m_IsTabPressed)
                {
                    // The Tab flag is consumed here, so a later edit ending by mouse or Enter does
                    // not jump into the grid.
                    m_IsTabPressed = false;
                    // Row 0 is made active and selected and set as the active data item. Its first
                    // cell then becomes the active, selected cell.
                    _dGFrameSpacing.Records[0].IsActive = true;
                    _dGFrameSpacing.Records[0].IsSelected = true;
                    _dGFrameSpacing.ActiveDataItem = _dGFrameSpacing.Records[0];
                    Cell cell1 = (_dGFrameSpacing.ActiveRecord as DataRecord).Cells[0];
                    cell1.IsSelected = true;
                    cell1.IsActive = true;
                    _dGFrameSpacing.ActiveCell = cell1;

                    if (CellValuePresenter.FromCell(cell1.Record.Cells[0]) != null)
                    {
                        // Starting edit mode is deferred through the dispatcher so that the
                        // current edit-mode end and focus change finish first. The presenter is
                        // looked up again inside because it may no longer exist by then.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            if (CellValuePresenter.FromCell(cell1.Record.Cells[0]) != null)
                            {
                                CellValuePresenter.FromCell(cell1.Record.Cells[0]).Editor.StartEditMode();
                            }
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged as high-priority business entries and not rethrown, so the
                // edit still ends normally.
                CsrsFrameworkHelper.Log(ex.Message, EnumCategory.Business, EnumPriority.High);
            }
        }

        private void _nTxtDistFrmAPAE_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Only Tab sets the flag; other keys leave it as it is.
            if (e.Key == System.Windows.Input.Key.Tab)
            {
                m_IsTabPressed = true;
            }
        }

        private void _dGFrameSpacing_Loaded(object sender, RoutedEventArgs e)
        {
            // Hooks the spacing grid's records collection so that adds and other changes update
            // the two flags.
            _dGFrameSpacing.Records.CollectionChanged += new NotifyCollectionChangedEventHandler(Records_CollectionChanged);
        }

        private void Records_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Example: Add sets both flags true. Reset sets m_IsAdded true and m_Insertcommand
            // false. Remove only sets m_Insertcommand false.
            m_Insertcommand = false;
            if (e.Action != NotifyCollectionChangedAction.Remove) 
            {
                m_IsAdded = true; 
            }

            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                m_Insertcommand = true;
            }
        }

        private void _dGFrameSpacing_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {

        }

        #region FrameLocationTableSelection


        /// <summary>
        /// Keeps location grid 1's selection exclusive. If its row at SelectedIndex is selected and
        /// Ctrl is up, the other grids' rows at SelectedIndex are deactivated (only for an index
        /// above 0), then ClearAllSelected empties both grids. Otherwise, when grid 1's active cell
        /// is selected, the other grids lose their selected cells together with their active cell
        /// and record, or failing that their selected records.
        /// </summary>
        private void CsrsXamDataGrid_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            if (_flGrid1.SelectedIndex >= 0)
            {
                if (_flGrid1.Records[_flGrid1.SelectedIndex].IsSelected && IsControlPressed == false)
                {
                    if (_flGrid2.SelectedIndex > 0)
                    {
                        _flGrid2.Records[_flGrid2.SelectedIndex].IsActive = false;
                        _flGrid2.Records[_flGrid2.SelectedIndex].IsSelected = false;
                    }
                    if (_flGrid3.SelectedIndex > 0)
                    {
                        _flGrid3.Records[_flGrid3.SelectedIndex].IsActive = false;
                        _flGrid3.Records[_flGrid3.SelectedIndex].IsSelected = false;
                    }
                    _flGrid3.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                    _flGrid2.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                }
                else
                {
                    if (_flGrid1.ActiveCell != null && _flGrid1.ActiveCell.IsSelected)

                    {
                        if (_flGrid2.ActiveCell != null && _flGrid2.SelectedItems.Cells.Count > 0)
                        {
                            _flGrid2.SelectedItems.Cells.Clear();
                            _flGrid2.ActiveCell.IsActive = false;
                            _flGrid2.ActiveRecord.IsActive = false;

                        }
                        else if(_flGrid2.SelectedItems.Records.Count > 0)
                        {
                            _flGrid2.SelectedItems.Records.Clear();
                        }

                        if (_flGrid3.ActiveCell != null && _flGrid3.SelectedItems.Cells.Count > 0)
                        {
                            _flGrid3.SelectedItems.Cells.Clear();
                            _flGrid3.ActiveCell.IsActive = false;
                            _flGrid3.ActiveRecord.IsActive = false;
                            return;
                        }
                        else if (_flGrid3.SelectedItems.Records.Count > 0)
                        {
                            _flGrid3.SelectedItems.Records.Clear();
                        }
                        
                    }
                }
            }            

        }

        /// <summary>
        /// Same pattern as the grid 1 handler, with grid 2 as the source; grids 1 and 3 are
        /// cleared.
        /// </summary>
        private void CsrsXamDataGrid_SelectedItemsChanged_1(object sender, SelectedItemsChangedEventArgs e)
        {
            if (_flGrid2.SelectedIndex >= 0)
            {
                if (_flGrid2.Records[_flGrid2.SelectedIndex].IsSelected && IsControlPressed == false)
                {
                    if (_flGrid1.SelectedIndex > 0)
                    {
                        _flGrid1.Records[_flGrid1.SelectedIndex].IsActive = false;
                        _flGrid1.Records[_flGrid1.SelectedIndex].IsSelected = false;
                    }
                    if (_flGrid3.SelectedIndex > 0)
                    {
                        _flGrid3.Records[_flGrid3.SelectedIndex].IsActive = false;
                        _flGrid3.Records[_flGrid3.SelectedIndex].IsSelected = false;
                    }
                    _flGrid1.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                    _flGrid3.ExecuteCommand(DataPresenterCommands.ClearAllSelected);

                    
                }
                else
                {
                    if (_flGrid2.ActiveCell != null && _flGrid2.ActiveCell.IsSelected)

                    {
                        if (_flGrid1.ActiveCell != null && _flGrid1.SelectedItems.Cells.Count > 0)
                        {
                            _flGrid1.SelectedItems.Cells.Clear();
                            _flGrid1.ActiveCell.IsActive = false;
                            _flGrid1.ActiveRecord.IsActive = false;
                        }
                        else if(_flGrid1.SelectedItems.Records.Count > 0)
                        {
                            _flGrid1.SelectedItems.Records.Clear();
                        }

                        if (_flGrid3.ActiveCell != null && _flGrid3.SelectedItems.Cells.Count > 0)
                        {
                            _flGrid3.SelectedItems.Cells.Clear();
                            _flGrid3.ActiveCell.IsActive = false;
                            _flGrid3.ActiveRecord.IsActive = false;
                            return;
                        }
                        else if (_flGrid3.SelectedItems.Records.Count > 0)
                        {
                            _flGrid3.SelectedItems.Records.Clear();
                        }
                        
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern again with grid 3 as the source; grids 1 and 2 are cleared.
        /// </summary>
        private void CsrsXamDataGrid_SelectedItemsChanged_2(object sender, SelectedItemsChangedEventArgs e)
        {
            if (_flGrid3.SelectedIndex >= 0)
            {
                if (_flGrid3.Records[_flGrid3.SelectedIndex].IsSelected && IsControlPressed == false)
                {
                    if (_flGrid2.SelectedIndex > 0)
                    {
                        _flGrid2.Records[_flGrid2.SelectedIndex].IsActive = false;
                        _flGrid2.Records[_flGrid2.SelectedIndex].IsSelected = false;
                    }
                    if (_flGrid1.SelectedIndex > 0)
                    {
                        _flGrid1.Records[_flGrid1.SelectedIndex].IsActive = false;
                        _flGrid1.Records[_flGrid1.SelectedIndex].IsSelected = false;
                    }
                    _flGrid1.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                    _flGrid2.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                }
                else
                {

                    if (_flGrid3.ActiveCell != null && _flGrid3.ActiveCell.IsSelected)
                    {
                        if (_flGrid1.ActiveCell != null && _flGrid1.SelectedItems.Cells.Count > 0)
                        {
                            _flGrid1.SelectedItems.Cells.Clear();
                            _flGrid1.ActiveCell.IsActive = false;
                            _flGrid1.ActiveRecord.IsActive = false;
                        }
                        else if(_flGrid1.SelectedItems.Records.Count > 0)
                        {
                            _flGrid1.SelectedItems.Records.Clear();
                        }

                        if (_flGrid2.ActiveCell != null && _flGrid2.SelectedItems.Cells.Count > 0)
                        {
                            _flGrid2.SelectedItems.Cells.Clear();
                            _flGrid2.ActiveCell.IsActive = false;
                            _flGrid2.ActiveRecord.IsActive = false;
                            return;
                        }
                        else if (_flGrid2.SelectedItems.Records.Count > 0)
                        {
                            _flGrid2.SelectedItems.Records.Clear();
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Tracks whether Ctrl is held while a location record is selected, and passes it to the
        /// view model. Any other key resets the flag. A table with no selected row (index -1) is
        /// not looked up.
        /// </summary>
        private void _flGrid1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl counts only when one grid's row at SelectedIndex is selected. Ctrl pressed with
            // nothing selected falls through to the reset below.
            if ((_flGrid1.SelectedIndex >= 0 && _flGrid1.Records[_flGrid1.SelectedIndex].IsSelected) ||
                (_flGrid3.SelectedIndex >= 0 && _flGrid3.Records[_flGrid3.SelectedIndex].IsSelected) ||
                (_flGrid2.SelectedIndex >= 0 && _flGrid2.Records[_flGrid2.SelectedIndex].IsSelected)
                )
            {
                // The key is matched by its enum name, so both Ctrl keys qualify.
                if (e.Key.ToString() == "LeftCtrl" || e.Key.ToString() == "RightCtrl")
                {
                    IsControlPressed = true;
                    (this.DataContext as FrameTableViewModel).IsCntrlKeyPressed = IsControlPressed;
                    // The early return keeps the reset below from running for a qualifying Ctrl
                    // press.
                    return;
                }
            }

            (this.DataContext as FrameTableViewModel).IsCntrlKeyPressed = false;
            IsControlPressed = false;
        }

        private void _flGrid1_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            // Only releasing Ctrl clears the flag; releasing another key keeps it.
            if (e.Key.ToString() == "LeftCtrl" || e.Key.ToString() == "RightCtrl")
            {
                (this.DataContext as FrameTableViewModel).IsCntrlKeyPressed = false;
                IsControlPressed = false;
            }
        }

        /// <summary>
        /// Preview events tunnel before the grid handles the click. The other two location grids
        /// are therefore cleared before this grid selects anything.
        /// </summary>
        private void _flGrid1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelectionFrameLocation(_flGrid2);
            ClearSelectionFrameLocation(_flGrid3);
        }
        private void _flGrid2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelectionFrameLocation(_flGrid1);
            ClearSelectionFrameLocation(_flGrid3);
        }
        private void _flGrid3_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelectionFrameLocation(_flGrid1);
            ClearSelectionFrameLocation(_flGrid2);
        }

        /// <summary>
        /// Beyond clearing selected items, also nulls ActiveRecord so that no row stays active.
        /// </summary>
        private void ClearSelection(CsrsXamDataGrid datagrid)
        {
            datagrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            datagrid.ActiveRecord = null;
        }
        #endregion FrameLocationTableSelection

        private void _gridPartTab_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Both tabs' grids are cleared before the new tab's header is stored.
            ClearSelectionFrameLocation();
            ClearSelectionFrameSpacing();
            var tabControl = sender as TabControl;
            var tabitem = tabControl.SelectedItem as TabItem;
            m_tabSelected = tabitem.Header.ToString();

            // Spacing selection is reset to no row whichever tab is chosen.
            _dGFrameSpacing.SelectedIndex = -1;
            // The output tab starts with grid 1's first row selected and the location area
            // scrolled to the top. Any other tab only scrolls the spacing area.
            if (tabitem.Header.ToString().Contains("Output"))
            {
                _flGrid1.SelectedIndex = 0;
                _flocation.ScrollToTop();
            }
            else
            {
                _fspacing.ScrollToTop();
            }

            // The status bar is updated only when a FrameTableViewModel is the DataContext.
            if ((DataContext as FrameTableViewModel) != null)
            {
                (DataContext as FrameTableViewModel).UpdateStatusBarForSelectedTab(tabitem.Header.ToString());
            }
        }

        private void MainGrd_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Reached only for clicks not already handled beneath _grdOp; clears all three
            // location grids.
            ClearSelectionFrameLocation();
        }

        private void ClearSelectionFrameSpacing()
        {       
            // Clears the spacing grid, then has the view model run IsFrameSpacingRowEmpty.
            ClearSelection(_dGFrameSpacing);
            (DataContext as FrameTableViewModel).IsFrameSpacingRowEmpty();
        }
        
        private void ClearSelectionFrameLocation(CsrsXamDataGrid datagrid)
        {
            // Cell and record state are reset only when a row is selected and the grid has rows.
            // The bounds check guards a SelectedIndex that is past the record count.
            if(datagrid.SelectedIndex >= 0 &&  datagrid.Records.Count>0)
            {
                SelectedCellCollection selcells = datagrid.SelectedItems.Cells;
                foreach (Cell cell in selcells)
                {
                    cell.IsActive = false;
                    cell.IsSelected = false;
                }

                if ((datagrid.Records.Count > datagrid.SelectedIndex) && datagrid.Records[datagrid.SelectedIndex]!=null ) {
                    
                    datagrid.Records[datagrid.SelectedIndex].IsActive = false;
                    datagrid.Records[datagrid.SelectedIndex].IsSelected = false;
                }
            }
            // Runs in every case, including a SelectedIndex of -1. Unlike ClearSelection, this
            // overload keeps ActiveRecord and does not call the view model.
            datagrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }
        private void ClearSelectionFrameLocation()
        {
            // Clears all three location grids, nulling their active records, then has the view
            // model run IsFrameSpacingRowEmpty.
            ClearSelection(_flGrid1);
            ClearSelection(_flGrid2);
            ClearSelection(_flGrid3);
            (DataContext as FrameTableViewModel).IsFrameSpacingRowEmpty();
        }

        private void MainGrd2_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the click handled stops it bubbling. Ancestor handlers added with
            // handledEventsToo false, such as the _grdOp handler, then ignore it.
            e.Handled = true;
        }

        private void FrameSpacing_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Releasing the left button over the spacing area clears the spacing grid's selection.
            ClearSelectionFrameSpacing();
        }

        private void _dGFrameSpacing_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
        }

        private void _dGFrameSpacing_Insert(object sender, CsrsRowInsertingEventArgs e)
        {
            // Keeps the most recent insert position; each insert overwrites the last.
            rowinsertindex = e.Index;
        }

        private void _flGrid1_ExecutingCommand(object sender, ExecutingCommandEventArgs e)
        {

        }
        #endregion
    }
}
