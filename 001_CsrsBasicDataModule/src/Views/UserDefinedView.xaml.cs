/*
 * Sizes and wires up the input behaviour of a view holding four data grids, drawing on sibling
 * views found through the Prism region manager. On Loaded it reads the height of the active
 * StiffenersView in MainContentRegion into gridH, which both Loaded and SizeChanged turn into
 * fixed grid heights. Tab from the combo or the PMA description moves into the first cell of a
 * grid and opens its editor. A mouse-down in one grid clears selection in its sibling grid and in
 * the ProjectLibrary view's item grid. Changing the combo selection updates the view model's
 * WebDepth.
 */
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.CustomControls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for UserDefinedView.xaml
    /// </summary>
    public partial class UserDefinedView : BaseView
    {
        /// <summary>
        /// Injected through the constructor and used to find StiffenersView in MainContentRegion
        /// and ProjectLibrary in ProjectLibraryRegion.
        /// </summary>
        private IRegionManager m_regionmgr;
        /// <summary>
        /// Height budget for the grids, set only in BaseView_Loaded as the StiffenersView's
        /// ActualHeight minus 300. It stays 0 when no such view is active, and then the sizing
        /// blocks are skipped.
        /// </summary>
        private double gridH;

        public UserDefinedView(IRegionManager m_region)
        {
            m_regionmgr = m_region;
            InitializeComponent();
            this.Unloaded += new RoutedEventHandler(UserDefinedView_Unloaded);
        }

        private void UserDefinedView_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // The combo takes focus first, so the next Tab reaches Combo_KeyDown.
            Combo.Focus();
            if (m_regionmgr.Regions.ContainsRegionWithName("MainContentRegion"))
                foreach (var item in m_regionmgr.Regions["MainContentRegion"].ActiveViews)
                {
                    // Views are matched by the full type name that ToString returns. Each match
                    // overwrites gridH, so the last matching view decides.
                    if (item != null && item.ToString() == "Csrs.BasicDataModule.Views.StiffenersView")
                    {
                        StiffenersView SRview = (StiffenersView)item;
                        gridH = SRview.ActualHeight - 300;

                    }
                }

            // 230 is the largest offset subtracted below, so every height set here is positive.
            // For example, an ActualHeight of 800 gives gridH 500: grdUserDefined 325, grdPMA 270,
            // and the plate and web stiffener grids 310 each. Setting Min and Max to the same
            // value fixes each height.
            if (gridH > 230)
            {
                grdUserDefined.MaxHeight = gridH - 175;
                grdUserDefined.MinHeight = gridH - 175;
                grdPMA.MaxHeight = gridH - 230;
                grdPMA.MinHeight = gridH - 230;
                grdPlateCollection.MaxHeight = gridH - 190;
                grdPlateCollection.MinHeight = gridH - 190;
                grdWebStiffCollection.MaxHeight = gridH - 190;
                grdWebStiffCollection.MinHeight = gridH - 190;
            }
        }

        private void Combo_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Tab is handled. The first record and its first cell are made active and
            // selected, the same sequence FocusToGrid performs.
            if (e.Key == Key.Tab)
            {
                if (this.grdUserDefined.Records != null)
                {
                    if (this.grdUserDefined.Records.Count > 0)
                    {
                        this.grdUserDefined.Records[0].IsActive = true;
                        this.grdUserDefined.Records[0].IsSelected = true;
                        this.grdUserDefined.ActiveDataItem = this.grdUserDefined.Records[0];
                        Cell _cell = (this.grdUserDefined.ActiveRecord as DataRecord).Cells[0];
                        _cell.IsSelected = true;
                        _cell.IsActive = true;
                        this.grdUserDefined.ActiveCell = _cell;
                        if (CellValuePresenter.FromCell(_cell.Record.Cells[0]) != null)
                        {
                            // StartEditMode is queued on the dispatcher, so it runs after this key
                            // handler returns and the activation above has been applied.
                            this.Dispatcher.BeginInvoke(
                                (System.Action)(() =>
                                {
                                     CellValuePresenter.FromCell(_cell.Record.Cells[0]).Editor.StartEditMode();
                                }));
                        }
                    }
                }
            }
        }

        private void dgPMAdescription_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            if (e.Key == Key.Tab)
            {
                // Tab here jumps straight into the first cell of grdPMA.
                FocusToGrid(this.grdPMA);

            }
        }

        /// <summary>
        /// Activates and selects the first record and its first cell, then opens that cell's editor
        /// asynchronously. Nothing happens for a null grid or a grid with no records.
        /// </summary>
        private void FocusToGrid(CsrsXamDataGrid _xamGrid)
        {
            if (_xamGrid != null)
            {
                if (_xamGrid.Records.Count > 0)
                {
                    _xamGrid.Records[0].IsActive = true;
                    _xamGrid.Records[0].IsSelected = true;
                    _xamGrid.ActiveDataItem = _xamGrid.Records[0];
                    Cell _cell = (_xamGrid.ActiveRecord as DataRecord).Cells[0];
                    _cell.IsSelected = true;
                    _cell.IsActive = true;
                    _xamGrid.ActiveCell = _cell;
                    if (CellValuePresenter.FromCell(_cell.Record.Cells[0]) != null)
                    {
                        this.Dispatcher.BeginInvoke(
                            (System.Action)(() =>
                            {
                                CellValuePresenter.FromCell(_cell.Record.Cells[0]).Editor.StartEditMode();
                            }));
                    }
                }
            }
        }

        private void grdPMA_GotFocus(object sender, RoutedEventArgs e)
        {
        }

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // gridH is not recomputed here, so these are the same heights set on Loaded.
            if (gridH > 230)
            {
                grdUserDefined.MaxHeight = gridH - 175;
                grdUserDefined.MinHeight = gridH - 175;
                grdPMA.MaxHeight = gridH - 230;
                grdPMA.MinHeight = gridH - 230;
                grdPlateCollection.MaxHeight = gridH - 190;
                grdPlateCollection.MinHeight = gridH - 190;
                grdWebStiffCollection.MaxHeight = gridH - 190;
                grdWebStiffCollection.MinHeight = gridH - 190;
            }
        }

        private void FlatbarGridHeight()
        {
            // Sets only the minimum and leaves the maximum as it was.
            grdUserDefined.MinHeight = gridH - 175;
        }

        private void CsrsRadioButton_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void CsrsRadioButton_Checked_1(object sender, RoutedEventArgs e)
        {
        }

        private void grdUserDefined_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // A click in grdUserDefined clears any selection in the project library's item grid.
            RemoveProjectlibrarySelection();
        }

        private void RemoveProjectlibrarySelection()
        {
            if (!m_regionmgr.Regions.ContainsRegionWithName("ProjectLibraryRegion"))
                return;
            // Only ProjectLibrary views are touched; their dgProjectItems grid loses its
            // selection.
            foreach (var item in m_regionmgr.Regions["ProjectLibraryRegion"].ActiveViews)
            {
                if (item != null && item.ToString() == "Csrs.BasicDataModule.Views.ProjectLibrary")
                {
                    ProjectLibrary PLview = (ProjectLibrary)item;
                    ClearSelection(PLview.dgProjectItems);
                }
            }
        }

        private void grdPlateCollection_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // The plate and web stiffener grids clear each other's selection, so a click in one
            // leaves the other with nothing selected.
            ClearSelection(this.grdWebStiffCollection);
            RemoveProjectlibrarySelection();
        }

        private void grdWebStiffCollection_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(this.grdPlateCollection);
            RemoveProjectlibrarySelection();
        }

        private void ClearSelection(CsrsXamDataGrid datagrid)
        {
            // Runs the grid's ClearAllSelected command instead of altering the selection
            // collections directly.
            datagrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        private void Combo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The event is published only for changes made while the drop-down is open. It sends
            // false on EvShowHideMessageDialogueBox through the event aggregator taken from the
            // service locator.
            if (Combo.IsDropDownOpen)
            {
                IEventAggregator eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
                eventAggregator.GetEvent<EvShowHideMessageDialogueBox>().Publish(false);
            }

            if (this.DataContext != null)
            {
                // C5Plate sets WebDepth to NaN, and every other stiffener type sets it to 530.
                if ((this.DataContext as StiffenersViewModel).SelectedStiffenerType == StiffenerProfileType.C5Plate)
                {
                    (this.DataContext as StiffenersViewModel).WebDepth = double.NaN;
                }
                else
                {
                    (this.DataContext as StiffenersViewModel).WebDepth = 530;
                }
            }
        }
    }
}
