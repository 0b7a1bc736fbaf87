/*
 * Keeps the region manager passed to the constructor. Pressing Tab on a radio button then moves
 * keyboard focus into the plate grid of each active view in the PropertiesRegion. In that grid it
 * activates and selects the first record and first cell and starts editing that cell.
 */
using Csrs.CustomControls;
using Csrs.Common.Base;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Csrs.BasicDataModule.ViewModels;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for StiffenerSelectedView.xaml
    /// </summary>
    public partial class StiffenerSelectedView : BaseView
    {
        private IRegionManager m_regionmgr;
        private bool FromControl = false;
        public StiffenerSelectedView(IRegionManager m_region)
        {
            m_regionmgr = m_region;
            InitializeComponent();
        }
        private bool Maximized = true;
        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        private void Edit_Checked(object sender, RoutedEventArgs e)
        {
        }

        #region Private Helper Methods
        
        /// <summary>
        /// Does nothing for a null grid or a grid with no records. Otherwise the first record
        /// becomes active, selected and the active data item, and its first cell (column index 0)
        /// becomes selected and active.
        /// </summary>
        private void FocusToGrid(CsrsXamDataGrid _xamGrid)
        {
            int m_columnIndex = 0;
            if (_xamGrid != null && _xamGrid.Records.Count > 0)
            {
                _xamGrid.Records[0].IsActive = true;
                _xamGrid.Records[0].IsSelected = true;
                _xamGrid.ActiveDataItem = _xamGrid.Records[0];
                var cell = ((DataRecord)_xamGrid.ActiveRecord).Cells[m_columnIndex];
                cell.IsSelected = true;
                cell.IsActive = true;
                _xamGrid.ActiveCell = cell;
                // Edit mode is started through Dispatcher.BeginInvoke, so it runs after the
                // current input handling finishes. The cell presenter is looked up again at that
                // later time.
                if (CellValuePresenter.FromCell(cell) != null)
                    this.Dispatcher.BeginInvoke((new Action(() => CellValuePresenter.FromCell(cell).Editor.StartEditMode())));
            }
        }
        #endregion

        #region Events
        private void TornenoRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            
        }

        /// <summary>
        /// Only Tab is acted on, and the event is not marked handled. Every active view in
        /// PropertiesRegion is cast directly to PropertiesView, so that region is expected to hold
        /// only that view type.
        /// </summary>
        private void TornenoRadioButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab)
            {
                foreach (object activeProp in m_regionmgr.Regions["PropertiesRegion"].ActiveViews)
                {
                    PropertiesView propertiesView = (PropertiesView)activeProp;
                    FocusToGrid(propertiesView.dgPlate);
                }
            }
        }

        #endregion
    }
}
