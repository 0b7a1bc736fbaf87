/*
 * Code-behind for the column buckling screen, wiring its grids to the injected
 * ColumnBucklingViewModel. Unity sets the ViewModel property, which stores the model as
 * DataContext, sets the grid's clipboard rights from the pick/edit radio buttons and subscribes to
 * the model's OnReset event, which clears the column or section combo box. Loading the view
 * re-subscribes and unloading it detaches the handler. Paste, delete and changed cell edits in the
 * element grid go through the view model's pile data check first. Tabbing skips non-editable
 * cells, and focusing the section grid starts editing its first row.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.CustomControls;
using Csrs.StrengthAssessmentModule.ViewModel;

using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;

namespace Csrs.StrengthAssessmentModule.Views
{
    /// <summary>
    /// Interaction logic for ColumnBucklingView.xaml
    /// </summary>
    public partial class ColumnBucklingView : BaseView
    {
        public ColumnBucklingView()
        {
            InitializeComponent();
            // Subscription is renewed on each load because the unload handler removes it.
            this.Loaded += ColumnBucklingView_Loaded;
        }

        private void ColumnBucklingView_Loaded(object sender, RoutedEventArgs e)
        {
            // Guards the casts in Subscribe and Unsubscribe, which would dereference null if the
            // model were of another type.
            if (this.ViewModel is ColumnBucklingViewModel)
            {
                // Removing a delegate that is not attached does nothing, so unsubscribing first
                // leaves exactly one handler, even when the setter has already subscribed before
                // the view loads.
                Unsubscribe();
                Subscribe();
            }
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        [Dependency("ColumnBucklingViewModel")]
        public override Csrs.Common.Interfaces.IViewModel ViewModel
        {
            get
            {
                // Returns whatever DataContext holds, cast to IViewModel.
                return (Csrs.Common.Interfaces.IViewModel)this.DataContext;
            }
            set
            {
                // DataContext is set first because Subscribe reads the model back through the
                // getter.
                this.DataContext = value;
                SetClipboardOperations();
                Subscribe();
            }
        }

        private void Subscribe() 
        {
            (this.ViewModel as ColumnBucklingViewModel).OnReset += new System.ComponentModel.PropertyChangedEventHandler(vm_OnReset);
        }

        private void vm_OnReset(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // A reset named "column" clears the column selection; any other property name clears
            // the section selection.
            if (e.PropertyName == "column") 
            {
                this.cmbColumns.SelectedIndex = -1;
            }
            else 
            {
                CmbSections.SelectedIndex = -1;
            }
        }

        private void Unsubscribe()
        {
            (this.ViewModel as ColumnBucklingViewModel).OnReset -= new System.ComponentModel.PropertyChangedEventHandler(vm_OnReset);
        }

        private void pickModeRadio_Checked(object sender, RoutedEventArgs e)
        {
            SetClipboardOperations();
        }

        private void editModeRadio_Checked(object sender, RoutedEventArgs e)
        {
            SetClipboardOperations();
        }

        private void SetClipboardOperations()
        {
            // Both conditions are needed: IsChecked.Value is read only when HasContent is true,
            // and pick mode allows only copying, while any other state allows all clipboard
            // operations.
            if (pickModeRadio.HasContent == true && pickModeRadio.IsChecked.Value == true)
            {
                dgElements.DisableContextMenu(Common.GridContextMenu.Copy);
                this.dgElements.FieldLayoutSettings.AllowClipboardOperations = AllowClipboardOperations.Copy;
            }
            else
            {
                dgElements.DisableContextMenu(Common.GridContextMenu.Copy | Common.GridContextMenu.Delete);
                this.dgElements.FieldLayoutSettings.AllowClipboardOperations = AllowClipboardOperations.All;
            }
        }

        private void dgElements_ExecutingCommand(object sender, Infragistics.Windows.Controls.Events.ExecutingCommandEventArgs e)
        {
            // Names are compared in lower case, so a command named "Paste" or "Delete" matches.
            List<String> lstCommands = new List<string>() { "paste", "delete" };

            if (e.Command != null && lstCommands.Contains(e.Command.Name.ToLower()))
            {
                ColumnBucklingViewModel selectedViewModel = this.ViewModel as ColumnBucklingViewModel;
                // Cancels the paste or delete when the view model reports that no pile data file
                // is loaded.
                e.Cancel = !selectedViewModel.ValidateIsPileDataFileLoaded(selectedViewModel.isPileFileLoaded);
            }
        }

        private void dgElements_EditModeEnding(object sender, Infragistics.Windows.DataPresenter.Events.EditModeEndingEventArgs e)
        {
            // Edits that changed nothing end without the pile file check.
            if (e.Cell.IsDataChanged != true)
            {
                return;
            }

            ColumnBucklingViewModel vm = this.ViewModel as ColumnBucklingViewModel;
            // A failed check makes the grid discard the edited value.
            e.AcceptChanges = vm.ValidateIsPileDataFileLoaded(vm.isPileFileLoaded);
        }

        private void BaseView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaches the handler so that resets raised while the view is unloaded no longer
            // reach its combo boxes.
            Unsubscribe();
        }

        private void xamDataGrid_ExecutedCommand(object sender, Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid xamDataGrid = sender as CsrsXamDataGrid;
            if (xamDataGrid != null)
            {
                // When a tab lands on a cell that cannot be edited, the same tab command is run
                // again, so focus moves on past read-only cells in either direction.
                if (e.Command == DataPresenterCommands.CellNextByTab)
                {
                    if (xamDataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                    {
                        xamDataGrid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                    }
                }
                if (e.Command == DataPresenterCommands.CellPreviousByTab)
                {
                    if (xamDataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                    {
                        xamDataGrid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                    }
                }
            }
        }

        private void dgSectionProp_GotFocus(object sender, RoutedEventArgs e)
        {
            CsrsXamDataGrid xamDataGrid = sender as CsrsXamDataGrid;
            // Acts only when the grid itself takes focus, not one of its cells, and it needs at
            // least one sorted record with a second cell to activate.
            if (xamDataGrid != null && e.OriginalSource is CsrsXamDataGrid)
            {
                xamDataGrid.ActiveCell = xamDataGrid.RecordManager.Sorted[0].Cells[1];
                xamDataGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
            }
        }
    }
}
