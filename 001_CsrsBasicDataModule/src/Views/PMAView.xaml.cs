/*
 * Code-behind that moves keyboard focus from this view into a grid of another view. When Tab is
 * pressed in _b1f and the StiffenersViewModel's LibraryList is empty, each active view in
 * MasterLibraryRegion is cast to UserDefinedView. Its grdPMA grid then gets its first record and
 * first cell activated and selected, with edit mode started on that cell through the dispatcher.
 */
using Csrs.BasicDataModule.ViewModels;
using Csrs.CustomControls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for PMAView.xaml
    /// </summary>
    public partial class PMAView : UserControl
    {
        private IRegionManager m_regionmgr;
        public PMAView(IRegionManager _region)
        {
            this.m_regionmgr = _region;
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Leaves a null or empty grid unchanged. Edit mode is deferred with BeginInvoke so it runs
        /// after the key handler finishes, and it is started only when the first cell already has a
        /// presenter.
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
                        CellValuePresenter.FromCell(cell.Record.Cells[0]).Editor.StartEditMode();
                    }));
                }
            }
        }

        private void _b1f_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            StiffenersViewModel _StfVM = (this.DataContext) as StiffenersViewModel;
            if (e.Key == Key.Tab)
            {
                // A non-empty LibraryList skips the jump. e.Handled is not set, so the Tab key
                // still goes on to its normal handling.
                if (_StfVM.LibraryList.Count == 0)
                {
                    foreach (var item in this.m_regionmgr.Regions["MasterLibraryRegion"].ActiveViews)
                    {
                        if (item != null)
                        {
                            UserDefinedView usrView = (UserDefinedView)item;                            
                            this.FocusToGrid(usrView.grdPMA);
                        }
                    }
                }
            }
        }
    }
}
