/*
 * Drives the tank search grid's selection, which changes in two ways. Selection made by the user
 * forwards record selections to the view model and collects selected TankName cells, while
 * selection made from the group tree reselects TankName cells for the record indexes kept in the
 * grid's Tag. Collected cells are handed to the view model on the next mouse move with Ctrl
 * released, so a Ctrl multi-select is finished first. On load, a deferred call asks the view model
 * to select rows that match the group tree.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.FEModelModule.ViewModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Selection;
using Microsoft.Practices.Unity;

namespace Csrs.FEModelModule.Views
{
    /// <summary>
    /// Shows the tank detection grids
    /// </summary>
    public partial class TankDetectionShellView : BaseView, ITankDetectionShellView
    {
        /// <summary>
        /// Name of the field of the last activated cell, set by TankSeacrhGrid_CellActivated and
        /// compared against "TankName".
        /// </summary>
        private string s;
        /// <summary>
        /// Cells gathered during user selection; a non-empty list makes OnMouseMove call
        /// UpdateSelectedTanks and then clear it.
        /// </summary>
        private List<object> objlist = new List<object>();

        public TankDetectionShellView()
        {
            InitializeComponent();
            TsClickCount = 0;
            this.Loaded += TankDetectionShellView_Loaded;
        }

        public int TsClickCount { get; set; }

        private void TankDetectionShellView_Loaded(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the action, so it runs after the Loaded handling has finished.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                this.ViewModel.ExecuteAction("SelectRowBasedonGroupTree");
            }));
        }

        private void lp_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Any left press on this element, not only a click, runs the SelectAll action.
            this.ViewModel.ExecuteAction("SelectAll");
        }

        [Dependency("TankDetectionShellViewViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)base.DataContext;
            }
            set
            {
                base.DataContext = value;
            }
        }

        private void TankSeacrhGrid_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            TankDetectionShellViewViewModel viewModel = base.DataContext as TankDetectionShellViewViewModel;
            // User-driven selection: cells count only when the last activated field was TankName,
            // and each selected record notifies the view model.
            if (!viewModel.IsSelectionFromGroupTree)
            {
                foreach (ISelectableItem item in (IEnumerable<ISelectableItem>)TankSeacrhGrid.SelectedItems)
                {
                    if (item is Cell && s == "TankName")
                    {
                        objlist.Add(item);
                    }
                    if (item is DataRecord)
                    {
                        viewModel.OnRecordSelected();
                    }
                }
            }
            else
            {
                // Tag holds boxed record indexes; with Tag {2, 5}, the TankName cells of the
                // records with Index 2 and 5 are selected, and an empty list returns without
                // selecting.
                List<int?> elements = new List<int?>();
                if (TankSeacrhGrid.Tag is List<object>)
                {
                    if ((TankSeacrhGrid.Tag as List<object>).Count() == 0)
                    {
                        return;
                    }
                    foreach (object element in TankSeacrhGrid.Tag as List<object>)
                    {
                        elements.Add(element as int?);
                    }
                    foreach (int? element in elements)
                    {
                        int index = element.Value;
                        DataRecord record = TankSeacrhGrid.Records.Where(item => item.Index == index).First() as DataRecord;
                        record.Cells["TankName"].IsSelected = true;
                    }
                }
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            TankDetectionShellViewViewModel viewModel = base.DataContext as TankDetectionShellViewViewModel;
            // Ctrl is read through the Windows Forms ModifierKeys; while Ctrl is held, cells keep
            // accumulating, and the first move without it flushes them once.
            if (System.Windows.Forms.Control.ModifierKeys != System.Windows.Forms.Keys.Control && objlist.Count > 0)
            {
                viewModel.UpdateSelectedTanks();
                objlist.Clear();
            }
        }

        private void TankSeacrhGrid_CellActivated(object sender, CellActivatedEventArgs e)
        {
            // Remembers the activated cell's field name for the TankName check in
            // TankSeacrhGrid_SelectedItemsChanged.
            s = e.Cell.Field.Name;
        }
    }
}
