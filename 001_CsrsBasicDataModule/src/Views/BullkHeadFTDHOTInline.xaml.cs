/*
 * Coordinates keyboard and selection behaviour across four data grids and two numeric inputs in a
 * bulkhead data view. Pressing Tab on a grid's last record, or in an input that holds a nonzero
 * value, clears the other grids' selections and moves focus to the next grid in a fixed cycle;
 * SetGridFocus then activates that grid's first record. The ExecutedCommand handlers re-run tab
 * commands so that certain columns are stepped over. Selection is dropped through ClearSelection
 * from the focus-change handlers, a background click, unloading, and the aggregated
 * BasicDataBHDFTGUIEvents event. BaseView_Loaded subscribes to that event through the aggregator
 * resolved in the constructor.
 */
#region

using EditModeEndedEventArgs = Infragistics.Windows.Editors.Events.EditModeEndedEventArgs;
using System.Reflection;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.Events;

using System.Windows;
using System.Windows.Input;

using Csrs.BasicDataModule.ViewModels;
using Csrs.CustomControls;
using Csrs.Common.EventAggregator;

using System;

using Csrs;
using Csrs.Common;
#endregion

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for BullkHeadFTDHOTInline.xaml
    /// </summary>
    public partial class BullkHeadFTDHOTInline
    {

        /// <summary>
        /// Holds the BasicDataBHDFTGUIEvents instance taken from the aggregator. It is null until
        /// BaseView_Loaded assigns it.
        /// </summary>
        private BasicDataBHDFTGUIEvents m_isGraphicsCleared;

        private IEventAggregator m_eventAggregator;
        public BullkHeadFTDHOTInline()
        {
            InitializeComponent();
            CenterTankGrid.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(MainGrd_MouseDown), false);
            SideTankGrid.AddHandler(MouseLeftButtonDownEvent, new MouseButtonEventHandler(MainGrd_MouseDown), false);
            // The aggregator is resolved here because BaseView_Loaded dereferences it without a
            // null check.
            m_eventAggregator = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<IEventAggregator>();
        }

        private void MainGrd_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {

            _noofCentreCargo.Focus();
            // The event is fetched on every Loaded. Unsubscribing before subscribing keeps at most
            // one registration of the handler if the view is loaded more than once, so the four
            // grids are not cleared repeatedly per publish.
            m_isGraphicsCleared = m_eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>();
            m_isGraphicsCleared.Unsubscribe(BasicDataGUIEventEventHanlder);
            m_isGraphicsCleared.Subscribe(BasicDataGUIEventEventHanlder);
            
        }

        /// <summary>
        /// Makes the first record of a grid active and selected and puts the active cell at field
        /// position cell. The default is 1; the cargo-hold grids are passed 2.
        /// </summary>
        private void SetGridFocus(CsrsXamDataGrid dataGrid, int cell = 1)
        {
            // A grid with zero or one record is left untouched. With three records, record 0
            // becomes active and its cell at the given index is selected.
            if (dataGrid.Records != null && dataGrid.Records.Count > 1)
            {
                dataGrid.Records[0].IsActive = true;
                dataGrid.Records[0].IsSelected = true;
                dataGrid.ActiveDataItem = dataGrid.Records[0];
                // ActiveRecord is read back after ActiveDataItem is assigned and cast to
                // DataRecord to reach its Cells collection, so the cell index must exist in that
                // record's fields.
                Cell _cell = ((DataRecord)dataGrid.ActiveRecord).Cells[cell];
                _cell.IsSelected = true;
                _cell.IsActive = true;
                dataGrid.ActiveCell = _cell;
                // CellValuePresenter.FromCell returns a presenter only for a cell that currently
                // has a visual. When it is null, the grid keeps its active and selected state but
                // no keyboard focus is moved.
                if (CellValuePresenter.FromCell(_cell.Record.Cells[cell]) != null)
                {
                    // Focus is queued on the dispatcher rather than set directly, so it runs after
                    // the current Tab key event has finished routing and is not undone by it.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        CellValuePresenter.FromCell(_cell.Record.Cells[cell]).Focus();
                    }));
                }
            }
        }

        private void _noOfAddnlBH_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
        }

        private void _noofCentreCargo_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
        }


        private void DGBulkHead_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void DGBulkHead_KeyDown(object sender, KeyEventArgs e)
        {
        }


        private void _DGBulkHeadCT_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void CenterTankGrid_KeyDown(object sender, KeyEventArgs e)
        {
        }


        /// <summary>
        /// After the grid performs a Tab or Shift+Tab move, landing on field index 0 or 1 triggers
        /// the same command again. Each re-execution raises ExecutedCommand once more, so the cell
        /// keeps moving until it reaches a field with index 2 or higher. For example, a Tab from
        /// the last field of row 0 lands on field 0 of row 1, then repeats to field 1, then stops
        /// at field 2.
        /// </summary>
        private void CsrsXamDataGrid1_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid dg = sender as CsrsXamDataGrid;
            if (dg == null)
                return;
            if (e.Command == DataPresenterCommands.CellNextByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Index == 0 || dg.ActiveCell.Field.Index == 1)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }
            if (e.Command == DataPresenterCommands.CellPreviousByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Index == 0 || dg.ActiveCell.Field.Index == 1)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }

        /// <summary>
        /// Same column skipping as CsrsXamDataGrid1_ExecutedCommand: after a tab move, field
        /// indexes 0 and 1 are passed over by repeating the command.
        /// </summary>
        private void SideTankGrid_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid dg = sender as CsrsXamDataGrid;
            if (dg == null)
                return;
            if (e.Command == DataPresenterCommands.CellNextByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Index == 0 || dg.ActiveCell.Field.Index == 1)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }
            if (e.Command == DataPresenterCommands.CellPreviousByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Index == 0 || dg.ActiveCell.Field.Index == 1)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }
        private void SideTankGrid_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void DGBulkHeadCT_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
        }

        private void DGBulkHeadST_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
        }


        /// <summary>
        /// Clears cell and record selection in one grid.
        /// </summary>
        private void ClearSelection(CsrsXamDataGrid dataGrid, string type="BulkHead")
        {
            if (dataGrid.ActiveRecordIndex >= 0 && dataGrid.Records.Count > 0)
            {
                SelectedCellCollection sc = dataGrid.SelectedItems.Cells;
                foreach (var record in sc)
                {
                    record.IsActive = false;
                    record.IsSelected = false;
                }

                if (dataGrid.Records.Count > dataGrid.ActiveRecordIndex && dataGrid.Records[dataGrid.ActiveRecordIndex] != null)
                {
                    dataGrid.Records[dataGrid.ActiveRecordIndex].IsActive = false;
                    dataGrid.Records[dataGrid.ActiveRecordIndex].IsSelected = false;
                }
            }
            // ClearAllSelected runs even when the guard above fails, so a grid with no active
            // record still has its selection cleared.
            dataGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        /// <summary>
        /// Unlike the index-based skip, this one repeats the tab command while the landed-on
        /// field's settings have AllowEdit equal to false. The cursor therefore passes over
        /// read-only columns in either direction until it reaches one not marked non-editable.
        /// </summary>
        private void DGBulkHead_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid dg = sender as CsrsXamDataGrid;
            if (dg == null)
                return;
            if (e.Command == DataPresenterCommands.CellNextByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }
            if (e.Command == DataPresenterCommands.CellPreviousByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }
         
       
        /// <summary>
        /// Applies the same read-only column skip as DGBulkHead_ExecutedCommand, for the
        /// DGBulkHeadCT grid.
        /// </summary>
        private void DGBulkHeadCT_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid dg = sender as CsrsXamDataGrid;
            if (dg == null)
                return;
            if (e.Command == DataPresenterCommands.CellNextByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }
            if (e.Command == DataPresenterCommands.CellPreviousByTab && dg.ActiveCell != null)
            {
                if (dg.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    dg.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }
        

        private void _noofCentreCargo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Convert.ToDecimal turns a null Value into 0, so an empty input behaves like zero and
            // Tab keeps its normal behaviour. A value of 3 instead hands focus to DGBulkHead.
            if (e.Key == Key.Tab && Convert.ToDecimal(_noofCentreCargo.Value).CompareTo(decimal.Zero) != 0)
            {
                ClearSelection(this.DGBulkHeadCT, "BulkHead");
                ClearSelection(this.CenterTankGrid, "CargoHold");
                ClearSelection(this.SideTankGrid, "CargoHold");
                SetGridFocus(this.DGBulkHead);
            }

        }

        private void DGBulkHead_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The jump happens only when Tab is pressed with an active cell on the last record.
            // ActiveRecordIndex equal to Records.Count - 1 means, for example, index 4 of 5
            // records. The event is not marked handled, so the key continues to route after focus
            // is queued.
            if (e.Key == Key.Tab && (sender as CsrsXamDataGrid).ActiveCell != null && (sender as CsrsXamDataGrid).ActiveRecordIndex == (sender as CsrsXamDataGrid).Records.Count - 1)
            {
                ClearSelection(this.DGBulkHead, "BulkHead");
                ClearSelection(this.CenterTankGrid, "CargoHold");
                ClearSelection(this.SideTankGrid, "CargoHold");
                SetGridFocus(this.DGBulkHeadCT);
            }

        }

        private void _noOfAddnlBH_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // A nonzero value here skips DGBulkHead and sends focus straight to DGBulkHeadCT.
            if (e.Key == Key.Tab && Convert.ToDecimal(_noOfAddnlBH.Value).CompareTo(decimal.Zero) != 0)
            {
                ClearSelection(this.DGBulkHead, "BulkHead");
                ClearSelection(this.CenterTankGrid, "CargoHold");
                ClearSelection(this.SideTankGrid, "CargoHold");
                SetGridFocus(this.DGBulkHeadCT);
            }
        }

        private void DGBulkHeadCT_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // From the last record of DGBulkHeadCT, focus moves to CenterTankGrid at field index
            // 2, so the first two columns are not the landing cell.
            if (e.Key == Key.Tab && (sender as CsrsXamDataGrid).ActiveCell != null && (sender as CsrsXamDataGrid).ActiveRecordIndex == (sender as CsrsXamDataGrid).Records.Count - 1)
            {
                ClearSelection(this.DGBulkHead, "BulkHead");
                ClearSelection(this.DGBulkHeadCT, "BulkHead");
                ClearSelection(this.SideTankGrid, "CargoHold");
                SetGridFocus(this.CenterTankGrid,2);
            }
        }

        private void CenterTankGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Continues the cycle from CenterTankGrid to SideTankGrid, again landing on field
            // index 2.
            if (e.Key == Key.Tab && (sender as CsrsXamDataGrid).ActiveCell != null && (sender as CsrsXamDataGrid).ActiveRecordIndex == (sender as CsrsXamDataGrid).Records.Count - 1)
            {
                ClearSelection(this.DGBulkHead, "BulkHead");
                ClearSelection(this.DGBulkHeadCT, "BulkHead");
                ClearSelection(this.CenterTankGrid, "CargoHold");
                SetGridFocus(this.SideTankGrid,2);
            }
        }

        private void SideTankGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Closes the cycle by returning from the last SideTankGrid record to DGBulkHead.
            if (e.Key == Key.Tab && (sender as CsrsXamDataGrid).ActiveCell != null && (sender as CsrsXamDataGrid).ActiveRecordIndex == (sender as CsrsXamDataGrid).Records.Count - 1)
            {
                ClearSelection(this.SideTankGrid, "CargoHold");
                ClearSelection(this.DGBulkHeadCT,"BulkHead");
                ClearSelection(this.CenterTankGrid, "CargoHold");
                SetGridFocus(this.DGBulkHead);
            }
        }

        /// <summary>
        /// IsKeyboardFocusedChanged fires both when the grid gains focus and when it loses it.
        /// Either transition clears the other three grids and leaves this grid's own selection in
        /// place.
        /// </summary>
        private void DGBulkHead_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClearSelection(this.DGBulkHeadCT, "BulkHead");
            ClearSelection(this.CenterTankGrid, "CargoHold");
            ClearSelection(this.SideTankGrid, "CargoHold");
        }

        /// <summary>
        /// Clears every grid except DGBulkHeadCT when its keyboard focus changes.
        /// </summary>
        private void DGBulkHeadCT_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClearSelection(this.DGBulkHead, "BulkHead");
            ClearSelection(this.CenterTankGrid, "CargoHold");
            ClearSelection(this.SideTankGrid, "CargoHold");
        }

        /// <summary>
        /// Clears every grid except CenterTankGrid when its keyboard focus changes.
        /// </summary>
        private void CenterTankGrid_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClearSelection(this.DGBulkHead, "BulkHead");
            ClearSelection(this.DGBulkHeadCT, "BulkHead");
            ClearSelection(this.SideTankGrid, "CargoHold");
        }

        /// <summary>
        /// Clears every grid except SideTankGrid when its keyboard focus changes.
        /// </summary>
        private void SideTankGrid_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClearSelection(this.DGBulkHead, "BulkHead");
            ClearSelection(this.DGBulkHeadCT, "BulkHead");
            ClearSelection(this.CenterTankGrid, "CargoHold");
        }

        /// <summary>
        /// Receives the payload published with BasicDataBHDFTGUIEvents. Either a true or a false
        /// payload clears all four grids through ClearSelection.
        /// </summary>
        private void BasicDataGUIEventEventHanlder(bool isGraphicsCleared)
        {
            if (isGraphicsCleared)
            {
                ClearSelection(this.DGBulkHead, "BulkHead"); ClearSelection(this.DGBulkHeadCT, "BulkHead");
                ClearSelection(this.CenterTankGrid, "CargoHold");
                ClearSelection(this.SideTankGrid, "CargoHold");
            }
            else if (!isGraphicsCleared)
            {
                ClearSelection(this.DGBulkHead, "Grid");
                ClearSelection(this.DGBulkHeadCT, "Grid");
                ClearSelection(this.CenterTankGrid, "Grid");
                ClearSelection(this.SideTankGrid, "Grid");
            }
        }

        /// <summary>
        /// A click on the background drops every grid selection.
        /// </summary>
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(this.DGBulkHead, "BulkHead");
            ClearSelection(this.DGBulkHeadCT, "BulkHead");
            ClearSelection(this.CenterTankGrid, "CargoHold");
            ClearSelection(this.SideTankGrid, "CargoHold");
        }

        /// <summary>
        /// Leaves all four grids with no active or selected cells or records when the view is
        /// unloaded.
        /// </summary>
        private void BaseView_Unloaded(object sender, RoutedEventArgs e)
        {

            ClearSelection(this.DGBulkHead, "BulkHead");
            ClearSelection(this.DGBulkHeadCT, "BulkHead");
            ClearSelection(this.CenterTankGrid, "CargoHold");
            ClearSelection(this.SideTankGrid, "CargoHold");
        }

    }
}
