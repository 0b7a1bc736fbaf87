/*
 * Code-behind for a view with three grids (gbDiscription, grdUserDefined1, grdUserDefined2) that
 * handles focus, editing and sizing in code. When grdUserDefined1's records collection changes, a
 * flag is set, and the next records-in-view change moves to the next cell and starts edit mode. On
 * load, the view reads the height of an active StiffenersView in the Prism region
 * MainContentRegion and uses it to fix both user-defined grids' heights. Tab in gbDiscription
 * moves focus to grdUserDefined1's first record, and a mouse press in any grid clears selection in
 * the other two.
 */
using Csrs.BasicDataModule.ViewModels;
using Csrs.CustomControls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Input;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for MultiStiffenerView.xaml
    /// </summary>
    public partial class MultiStiffenerView 
    {
        private IRegionManager m_regionmgr;
        /// <summary>
        /// Set by Records_CollectionChanged and cleared by grdUserDefined1_RecordsInViewChanged, so
        /// the next-cell-and-edit step runs once per records change, after the records in view have
        /// been updated.
        /// </summary>
        private bool m_IsAdded = false;
        public MultiStiffenerView(IRegionManager _region)        
        {
            this.m_regionmgr = _region;
            this.InitializeComponent();
        }

        private void grdUserDefined1_Loaded(object sender, RoutedEventArgs e)
        {
            grdUserDefined1.Records.CollectionChanged += new NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            grdUserDefined1.RecordsInViewChanged += new EventHandler<RecordsInViewChangedEventArgs>(grdUserDefined1_RecordsInViewChanged);

            grdUserDefined1.Records.CollectionChanged += new NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            grdUserDefined1.RecordsInViewChanged += new EventHandler<RecordsInViewChangedEventArgs>(grdUserDefined1_RecordsInViewChanged);
        }

        void grdUserDefined1_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
            if (m_IsAdded)
            {
                grdUserDefined1.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                grdUserDefined1.ExecuteCommand(DataPresenterCommands.StartEditMode);

                m_IsAdded = false;
            }
        }

        /// <summary>
        /// Any kind of collection change, including removal or reset, sets the flag, because the
        /// event's action is not inspected.
        /// </summary>
        void Records_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            m_IsAdded = true;
        }

        private void gbDiscription_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                FocusToGrid(grdUserDefined1);
            }

        }
        /// <summary>
        /// Activates and selects the first record and its first cell. If that cell has a presenter,
        /// edit mode is queued on the third cell through the dispatcher, so it runs after the
        /// current handler returns. A record with two or fewer cells gets no edit mode, and a null
        /// or empty grid is left untouched.
        /// </summary>
        private void FocusToGrid(CsrsXamDataGrid _xamGrid)
        {
            if (_xamGrid != null && _xamGrid.Records.Count > 0)
            {
                _xamGrid.Records[0].IsActive = true;
                _xamGrid.Records[0].IsSelected = true;
                _xamGrid.ActiveDataItem = _xamGrid.Records[0];
                var cell = ((DataRecord)_xamGrid.ActiveRecord).Cells[0];
                cell.IsSelected = true;
                cell.IsActive = true;
                _xamGrid.ActiveCell = cell;

                var valpres = CellValuePresenter.FromCell(cell.Record.Cells[0]);
                if (valpres != null)
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        var editpres = cell.Record.Cells.Count > 2 ? CellValuePresenter.FromCell(cell.Record.Cells[2]) : null;
                        if (editpres != null)
                            editpres.Editor.StartEditMode();
                    }));
                }
            }
        }

        /// <summary>
        /// Height taken from the StiffenersView in BaseView_Loaded. It stays 0 when no such view is
        /// found, which leaves the grid heights unset.
        /// </summary>
        private double gridH;

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            gbDiscription.Focus();
            grdUserDefined1.ExecuteCommand(DataPresenterCommands.StartEditMode);

            if (this.m_regionmgr.Regions.ContainsRegionWithName("MainContentRegion"))
            {
                foreach (var item in this.m_regionmgr.Regions["MainContentRegion"].ActiveViews)
                {
                    // Matches by the string ToString returns. If several active views match, the
                    // last one sets gridH.
                    if (item != null && item.ToString() == "Csrs.BasicDataModule.Views.StiffenersView")
                    {
                        StiffenersView _stfView = (StiffenersView)item;
                        gridH = _stfView.ActualHeight - 300;
                    }
                }
            }

            // Example: a StiffenersView 700 pixels high gives gridH 400, so both grids are pinned
            // to 220 pixels. A gridH of 180 or less leaves the heights unchanged.
            if (gridH > 180)
            {
                grdUserDefined1.MaxHeight = gridH - 180;
                grdUserDefined1.MinHeight = gridH - 180;

                grdUserDefined2.MaxHeight = gridH - 180;
                grdUserDefined2.MinHeight = gridH - 180;
            }
        }

        private void grdUserDefined1_GotFocus(object sender, RoutedEventArgs e)
        {
            // IsMasterLibrary is set only when LibraryList is non-empty; an empty list leaves the
            // flag as it was.
            StiffenersViewModel _StfVM = (this.DataContext) as StiffenersViewModel;
            if (!_StfVM.LibraryList.Count.Equals(0))
                _StfVM.IsMasterLibrary = true;
        }

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Reapplies the height computed at load. gridH is not recomputed here, so resizing the
            // view does not change the grid heights.
            if (gridH > 180)
            {
                grdUserDefined1.MaxHeight = gridH - 180;
                grdUserDefined1.MinHeight = gridH - 180;

                grdUserDefined2.MaxHeight = gridH - 180;
                grdUserDefined2.MinHeight = gridH - 180;
            }
        }

        private void gbDiscription_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(grdUserDefined1);
            ClearSelection(grdUserDefined2);
        }

        private void grdUserDefined1_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(gbDiscription);
            ClearSelection(grdUserDefined2);
        }

        private void grdUserDefined2_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(gbDiscription);
            ClearSelection(grdUserDefined1);
        }

        /// <summary>
        /// Used by the three PreviewMouseDown handlers so that selection remains only in the grid
        /// being pressed.
        /// </summary>
        private void ClearSelection(CsrsXamDataGrid datagrid)
        {
            datagrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }
    }
}
