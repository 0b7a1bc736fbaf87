/*
 * Code-behind for the panel opening view. Unity injects its view model into the DataContext. The
 * list box selects every item whenever its ItemsSource is replaced, and list selections are passed
 * to the view model as strings. The view model drives the view back through CalledFromViewModel
 * with command strings. These move the active record of the OpenDefintion node grid, put a first
 * cell into edit mode, swap the opening-ID mask style, or enable and disable the operation grids.
 */
namespace Csrs.StrengthAssessmentModule.Views
{
    ////#region Namespace Reference
    using Csrs.Common.Base;
    using Csrs.Common.Interfaces;
    using Csrs.CustomControls;
    using Csrs.StrengthAssessmentModule.ViewModel;
    using Infragistics.Windows.DataPresenter;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    ////#endregion

    /// <summary>
    /// Interaction logic for PanelOpeningView.xaml
    /// </summary>
    /// <seealso cref="Csrs.Common.Base.BaseView" />
    public partial class PanelOpeningView : BaseView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="PanelOpeningView"/> class.
        /// </summary>
        public PanelOpeningView()
        {
            this.InitializeComponent();
            // ItemsSource has no ordinary change event, so its property descriptor is fetched to
            // subscribe to value changes; if no descriptor is found, no subscription is made.
            var descriptor = System.ComponentModel.TypeDescriptor.GetProperties(this.lb)["ItemsSource"];
            if (descriptor != null)
            {
                descriptor.AddValueChanged(this.lb, this.ListView_ItemsSourceChanged);
            }
        }

        #endregion

        #region Private Method ##***
        private void ListView_ItemsSourceChanged(object sender, EventArgs e)
        {
            // Each time a new source is assigned, all of its items start out selected.
            this.lb.SelectAll();
        }
        #endregion


        #region Properties
        /// <summary>
        /// Gets or sets name of the view model.
        /// </summary>
        /// <value>
        /// The name of the view model.
        /// </value>
        [Dependency("PanelOpeningViewModel")]
        public override IViewModel ViewModel
        {
            // The view model is the DataContext itself, so Unity's named property injection sets
            // the binding source for the whole view.
            get => (IViewModel)this.DataContext;
            set => this.DataContext = value;
        }

        #endregion

        #region Event Handlers
        private void CsrsButton_Click(object sender, RoutedEventArgs e)
        {
            // The ContextMenu is anchored to the clicked element before it opens, so it appears
            // next to that button; senders that are not FrameworkElements are ignored.
            if (sender is FrameworkElement feButton)
            {
                ////Open the ContextMenu
                feButton.ContextMenu.PlacementTarget = feButton;
                feButton.ContextMenu.IsOpen = true;
            }
        }


        #endregion
        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ListBox listbox = sender as ListBox;
            // Each selected item is passed on as its ToString text, in SelectedItems order; with
            // nothing selected, an empty list is sent.
            List<string> SelectedItems = new List<string>();
            if (this.DataContext != null)
            {
                var dataContext1 = this.DataContext as PanelOpeningViewModel;
                if (dataContext1 != null)
                {
                    foreach (Object obj in listbox.SelectedItems)
                    {
                        SelectedItems.Add(obj.ToString());
                    }
                }
                dataContext1.HandleCheckedSpanChanged(SelectedItems);
            }
        }

        #region Public Method

        /// <summary>
        /// Called from view model.
        /// </summary>
        /// <param name="args">The arguments.</param>
        public override void CalledFromViewModel(object args)
        {
            if (args != null)
            {
                // Commands are matched as exact strings, case included; any other value only
                // reaches the base handler.
                if (args.ToString().Equals("SelectCell"))
                {
                    // BeginInvoke queues the work on the UI dispatcher, so it runs after this call
                    // returns instead of inline.
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The starting index is the active cell's record if there is one,
                        // otherwise the active record, otherwise 0.
                        int activeCellRecordIndex = this.OpenDefintion.NodeGrid.ActiveRecord != null ? this.OpenDefintion.NodeGrid.Records.IndexOf(this.OpenDefintion.NodeGrid.ActiveRecord) : 0;
                        if (this.OpenDefintion.NodeGrid.ActiveCell != null)
                        {
                            activeCellRecordIndex = this.OpenDefintion.NodeGrid.Records.IndexOf(this.OpenDefintion.NodeGrid.ActiveCell.Record);
                        }

                        // Steps to the next of the first four records and wraps: index 1 goes to
                        // 2, index 3 goes back to 0, and the -1 that IndexOf returns for a record
                        // it cannot find becomes 0.
                        this.OpenDefintion.NodeGrid.ActiveRecord = this.OpenDefintion.NodeGrid.Records[activeCellRecordIndex < 3 ? activeCellRecordIndex + 1 : 0];
                        this.SelectandHighlightIDCell(this.OpenDefintion.NodeGrid.Records.IndexOf(this.OpenDefintion.NodeGrid.ActiveRecord));
                    }));
                }
                else if (args.ToString().Equals("DefineCell"))
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Puts the first record's first cell into edit mode.
                        this.SelectandHighlightIDCell(0);
                    }));
                }
                else if (args.ToString().Equals("SetRowIndex"))
                {
                    if (this.OpenDefintion.NodeGrid.ActiveCell != null && this.OpenDefintion.NodeGrid.ActiveCell.Record != null)
                    {
                        // Runs synchronously, making the active cell's row the active record.
                        this.OpenDefintion.NodeGrid.ActiveRecord = this.OpenDefintion.NodeGrid.Records[this.OpenDefintion.NodeGrid.Records.IndexOf(this.OpenDefintion.NodeGrid.ActiveCell.Record)];
                    }
                }
                else if (args.ToString().Equals("SetMaskas9Digits"))
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The style comes from OpenDefintion's resources; a missing key makes the
                        // cast yield null and clears the style.
                        this.OpenDefintion.txtOpeningID.Style = this.OpenDefintion.Resources["NumericMask9Digits"] as Style;
                    }));
                }
                else if (args.ToString().Equals("SetMaskasString"))
                {
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.OpenDefintion.txtOpeningID.Style = this.OpenDefintion.Resources["NumericMaskString"] as Style;
                    }));
                }
                else if (args.ToString().Equals("DisableButton"))
                {
                    // Disables both the node and grid operation panels; EnableButton turns them
                    // back on.
                    this.OpenDefintion.grdNodeOperations.IsEnabled = false;
                    this.OpenDefintion.grdGridOperations.IsEnabled = false;
                }
                else if (args.ToString().Equals("EnableButton"))
                {
                    this.OpenDefintion.grdNodeOperations.IsEnabled = true;
                    this.OpenDefintion.grdGridOperations.IsEnabled = true;
                }
            }

            // The base handler runs for every argument, including null and unmatched commands.
            base.CalledFromViewModel(args);
        }
        private void SelectandHighlightIDCell(int iIndex)
        {
            // Only DataRecord rows are handled; other record kinds fail the cast and nothing
            // happens. The first cell is selected and made active before StartEditMode, so editing
            // begins in that cell.
            DataRecord dataRecord = this.OpenDefintion.NodeGrid.Records[iIndex] as DataRecord;
            if (dataRecord != null)
            {
                dataRecord.Cells[0].IsSelected = true;
                dataRecord.Cells[0].IsActive = true;
                this.OpenDefintion.NodeGrid.ExecuteCommand(DataPresenterCommands.StartEditMode);
            }
        }

        /// <summary>
        /// Partials the safe textbox value changed 1.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="TextChangedEventArgs"/> instance containing the event data.</param>
        private void PartialSafe_textbox_ValueChanged_1(object sender, TextChangedEventArgs e)
        {
            (this.DataContext as PanelOpeningViewModel).CheckandEnableMeasurementButtons(true);
        }
        #endregion
    }
}
