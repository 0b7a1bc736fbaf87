/*
 * Starts a cell's editor on a later dispatcher pass, and turns cell, field and record selection
 * off or back to default when the grid's read-only flag changes. The edit step is skipped when the
 * grid is not yet loaded, the cell is null or the field's AllowEdit is explicitly false.
 */
namespace Csrs.CustomControls
{
    using Csrs.Common;
    using Infragistics.Windows.Controls;
    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.DataPresenter.Events;
    using Infragistics.Windows.Editors;
    using Infragistics.Windows.Helpers;
    using System;
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;
    using Csrs.Common.Validation;
    using System.Windows.Threading;
    using Csrs.Interfaces;

    public partial class CsrsXamDataGrid : XamDataGrid
    {
        #region Cell edit mode

        /// <summary>
        /// An unset AllowEdit (null) passes the check, so only an explicit false blocks editing.
        /// </summary>
        private void SetCellEditMode(Cell cell)
        {
            var editCell = cell;

            // If the grid has been rendered and the current cell 
            // is defined...
            if (this.IsLoaded && editCell != null)
            {
                // If the current cell allows editing...
                if (editCell.Field.Settings.AllowEdit != false)
                {
                    // Get the cell value presenter for the current cell.
                    var cellValuePresenter = CellValuePresenter.FromCell(editCell);
                    // If the cell value presenter is defined...
                    if (cellValuePresenter != null)
                    {
                        // Start the edit mode for the underlying cell editor.
                        this.Dispatcher.BeginInvoke(new Action(delegate
                        {
                            // This runs later through BeginInvoke, so the presenter is looked up
                            // again at that time instead of reusing the one checked above.
                            var editor = CellValuePresenter.FromCell(editCell).Editor;
                            editor.StartEditMode();
                        }));
                    }
                }
            }
        }
        #endregion

        public bool IsGridReadOnly
        {
            get { return (bool)GetValue(IsGridReadOnlyProperty); }
            set { SetValue(IsGridReadOnlyProperty, value); }
        }

        /// <summary>
        /// Reads the property from the grid instead of e.NewValue; true sets all three selection
        /// types to None, false sets them to Default, so custom selection types set earlier are not
        /// restored.
        /// </summary>
        private static void OnGridReadOnlyValueChanges(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            // Senders of any other type are ignored.
            var dataGrid = d as CsrsXamDataGrid;
            if (dataGrid != null)
            {
                if (dataGrid.IsGridReadOnly)
                {
                    dataGrid.FieldLayoutSettings.SelectionTypeCell = SelectionType.None;
                    dataGrid.FieldLayoutSettings.SelectionTypeField = SelectionType.None;
                    dataGrid.FieldLayoutSettings.SelectionTypeRecord = SelectionType.None;
                }
                else
                {
                    dataGrid.FieldLayoutSettings.SelectionTypeCell = SelectionType.Default;
                    dataGrid.FieldLayoutSettings.SelectionTypeField = SelectionType.Default;
                    dataGrid.FieldLayoutSettings.SelectionTypeRecord = SelectionType.Default;
                }
            }
        }
    }
}
