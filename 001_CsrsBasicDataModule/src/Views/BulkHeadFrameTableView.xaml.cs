/*
 * Code-behind for the bulkhead frame table screen, which pairs a bulkhead grid (DGBulkHead) and a
 * cargo hold grid (DGCargoHold) with a ship sketch drawn through the shared
 * GraphicsRegionViewModel.FrameSketcher. On Loaded, Initialize draws the ship and its bulkheads,
 * sets the header label from localized resources and subscribes to a Prism event that clears grid
 * selections and sketch highlights. ClearSelection is the common helper used by the focus, mouse,
 * key and event handlers to deactivate grid cells and, depending on its type argument, clear
 * bulkhead or cargo space highlights. Tab handlers move focus from the count textbox into the
 * bulkhead grid, from its last record into the cargo grid, and from the cargo grid's last record
 * back to a textbox. Unloaded undoes the shared state: it removes the view model from application
 * resources and resets the sketcher.
 */
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common.Base;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Infragistics.Windows.Controls;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.Views
{
    /// <summary> BulkHeadFrameTableView </summary>
    public partial class BulkHeadFrameTableView : BaseView
    {
        #region class members

        /// <summary>
        /// Prism event obtained in Initialize; BasicDataGUIEventEventHanlder is subscribed to it
        /// there.
        /// </summary>
        private BasicDataBHDFTGUIEvents m_isGraphicsCleared;
        /// <summary>
        /// Resolved once in the constructor from the service locator and used by Initialize to
        /// fetch the GUI event.
        /// </summary>
        private IEventAggregator m_eventAggregator;
        /// <summary>
        /// Static, so shared by every instance; passed as the last argument to both sketch draw
        /// calls in Initialize and set back to "none" right after drawing.
        /// </summary>
        public static string _drawBHDs = "none";
        /// <summary>
        /// Set by SetLocalizeResource in the constructor; GetLocalizeDescription returns an empty
        /// string while this is null.
        /// </summary>
        private IResourceProvider m_ResourceProvider;
        #endregion class members

        #region ctor

        /// <summary> A Constructor</summary>
        public BulkHeadFrameTableView()
        {
            //Initialize Localizable resource file
            SetLocalizeResource("Csrs.Resources.BulkHeadFrameTable");

            // The resource provider is set up before this line, so GetLocalizeDescription already
            // works when Loaded fires.
            m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        #endregion ctor

        /// <summary> next cell to be navigated</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arg</param>
        private void DGBulkHead_RecordAdded(object sender, Infragistics.Windows.DataPresenter.Events.RecordAddedEventArgs e)
        {
            // Needs at least two records; with zero or one record nothing is activated and no edit
            // starts.
            if (DGBulkHead != null && DGBulkHead.Records != null && DGBulkHead.Records.Count > 1)
            {
                DGBulkHead.Records[0].IsActive = true;
                DGBulkHead.Records[0].IsSelected = true;
                // After record 0 is marked active and selected, the active data item is switched
                // to the second record, so the cell taken next comes from whatever ActiveRecord is
                // after this assignment.
                DGBulkHead.ActiveDataItem = DGBulkHead.Records[1];

                Infragistics.Windows.DataPresenter.Cell _cell;
                // Cells[1] is the second field of the active record; the cast assumes the active
                // record is a DataRecord.
                _cell = ((DataRecord)DGBulkHead.ActiveRecord).Cells[1];
                _cell.IsSelected = true;
                _cell.IsActive = true;
                DGBulkHead.ActiveCell = _cell;

                // If no CellValuePresenter exists for the cell, the edit-mode step is skipped and
                // the cell stays only active and selected.
                if (CellValuePresenter.FromCell(_cell.Record.Cells[1]) != null)
                {
                    // Deferred through the dispatcher so edit mode starts after the activation
                    // changes above are processed; the presenter is looked up again inside the
                    // lambda at that later time.
                    Dispatcher.BeginInvoke(new Action(() => CellValuePresenter.FromCell(_cell.Record.Cells[1]).Editor.StartEditMode()));
                }
            }
        }
        /// <summary>Override of ViewModel</summary>
        [Dependency("BulkHeadFrameTableViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                // Direct cast of DataContext, so a DataContext that is not an IViewModel throws
                // here.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
                // Registers the view model under "BulkheadFTViewModel" only if the key is absent,
                // so a later set keeps the earlier resource until Unloaded removes the key.
                if (!Application.Current.Resources.Contains("BulkheadFTViewModel"))
                {
                    Application.Current.Resources.Add("BulkheadFTViewModel", DataContext);
                }
            }
        }       
        
        /// <summary> StackPanel size changed </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void StackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
       
        /// <summary>This function is responsible for populating graphic Bhd</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on every Loaded, so drawing, labels and the event subscription are redone each
            // time the view is shown again.
            Initialize();
        }
        
        /// <summary> ref to <seealso cref="Csrs.Common.Interfaces.IViewAware"/></summary>
        public void Initialize()
        {
            // Times the whole of Initialize; the elapsed time is logged at the end under the
            // Performance category.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            _bcScollViewer.ScrollToTop();
            _DHOTScroll.ScrollToTop();
            string strShipType = string.Empty;
            // The ship type is compared as a string below: only "BulkCarrier" gets the "CargoHold"
            // header, every other type gets "CargoTank".
            strShipType = Csrs.Common.AppContext.Current.ShipType.ToString();

            GraphicsRegionViewModel graphicsViewModel = BasicdataConstants.GetGraphicsRegionViewModel();

            // ScreenSelected is set before DrawShip so the draw runs with this screen selected.
            graphicsViewModel.ScreenSelected = "BulkHeadFrameTableView";
            graphicsViewModel.DrawShip();

            if (string.CompareOrdinal(strShipType, "BulkCarrier") == 0)
            {
                lblHeader.Label = this.GetLocalizeDescription("CargoHold").ToString();
            }
            else
            {
                lblHeader.Label = this.GetLocalizeDescription("CargoTank").ToString();
            }

            //Set Default Highlight
            BulkheadFrameTableModel bulkheadFrameTable = BulkheadFrameTableModel.Instance;
            // Bulkheads are drawn only when a sketcher exists and the bulkhead collection has at
            // least one entry; otherwise _drawBHDs is left unchanged.
            if (GraphicsRegionViewModel.FrameSketcher != null && bulkheadFrameTable.BHDInfo != null && bulkheadFrameTable.BHDInfo.BHCollection != null && bulkheadFrameTable.BHDInfo.BHCollection.Count != 0)
            {
                // Moulded depth and breadth are read once and passed to whichever draw call runs
                // below.
                double mouldedDepth = PrincipleParticularsModel.Instance.MouldedDepth.Value;
                double mouldedBreadth = PrincipleParticularsModel.Instance.MouldedBreadth.Value;
                // The centre/side tank drawing needs both the DHOT rule-engine ship type and DHOT
                // bulkhead info; if either is missing the profile view is drawn from BHDInfo
                // instead.
                if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT && bulkheadFrameTable.BHDDHOTInfo != null)
                {
                    // Passes the bulkhead and CH collections of the centre tank and of the side
                    // tank separately, together with _drawBHDs.
                    GraphicsRegionViewModel.FrameSketcher.DrawBulkHeadCT(bulkheadFrameTable.BHDDHOTInfo.CentreTank.BHCollection, bulkheadFrameTable.BHDDHOTInfo.CentreTank.CHCollection,
                        bulkheadFrameTable.BHDDHOTInfo.SideTank.BHCollection, bulkheadFrameTable.BHDDHOTInfo.SideTank.CHCollection, mouldedDepth, mouldedBreadth,
                        Csrs.Common.AppContext.Current.ShipType, "CenterTank", -1, _drawBHDs);
                }
                else
                {
                    // Draws from the single BHDInfo bulkhead and CH collections with the same
                    // depth, breadth, ship type and _drawBHDs.
                    GraphicsRegionViewModel.FrameSketcher.DrawBulkHeadBCProfileView(bulkheadFrameTable.BHDInfo.BHCollection, bulkheadFrameTable.BHDInfo.CHCollection,
                        mouldedDepth, mouldedBreadth, Csrs.Common.AppContext.Current.ShipType, -1, _drawBHDs);
                }
                // Reset after drawing so that a value placed in _drawBHDs by other code affects
                // only the next draw.
                _drawBHDs = "none";
            }

            // txtCount is focused first and then txtCount1; if txtCount1 cannot take focus, focus
            // stays on txtCount.
            this.txtCount.Focus();
            this.txtCount1.Focus();
            m_isGraphicsCleared = this.m_eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>();
            // Unsubscribing first keeps repeated Loaded calls from adding the same handler more
            // than once.
            m_isGraphicsCleared.Unsubscribe(this.BasicDataGUIEventEventHanlder);
            m_isGraphicsCleared.Subscribe(this.BasicDataGUIEventEventHanlder);
            stopwatch.Stop();
            // Logs a message of the form "Basic Data BHD Frame Table Graphics Loading time -
            // <elapsed>" at low priority.
            Csrs.Common.CsrsFrameworkHelper.Log(string.Format("{0} time - {1}", "Basic Data BHD Frame Table Graphics Loading", stopwatch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }

        /// <summary>This method is responsible for handling the checkbox events in the DHot</summary>
        private void ProcessCheckbox()
        {
            // Only the BulkCarrier ship type maps the frame type to a checkbox; for other ship
            // types or other frame types no checkbox is changed.
            if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
            {
                BHDFrameType frameType = BulkheadFrameTableModel.Instance.BHDFrameType.Value;
                if (frameType == BHDFrameType.DoubleHOTTopWise)
                {
                    this.DHOTwithCl.IsChecked = true;
                }
                else if (frameType == BHDFrameType.DoubleHOTBrackets)
                {
                    this.DHOTwithInline.IsChecked = true;
                }
                else if (frameType == BHDFrameType.DoubleHOTWithSlopeTank)
                {
                    this.DHOTwithNonInline.IsChecked = true;
                }
            }
        }

        /// <summary> Event Aggregator method to be notified when graphic BHDs are cleared</summary>
        /// <param name="isGraphicsCleared">Boolean</param>
        private void BasicDataGUIEventEventHanlder(bool isGraphicsCleared)
        {
            // True clears both grids and their sketch highlights; false passes "Grid", which
            // clears only the grid selections and leaves the sketch untouched.
            if (isGraphicsCleared)
            {
                this.ClearSelection(this.DGBulkHead, "BulkHead");
                this.ClearSelection(this.DGCargoHold, "CargoHold");
            }
            else if (!isGraphicsCleared)
            {
                this.ClearSelection(this.DGBulkHead, "Grid");
                this.ClearSelection(this.DGCargoHold, "Grid");
            }
        }
        /// <summary>
        /// Initialize localizable resource file
        /// </summary>
        /// <param name="_EnumFile"></param>
        private void SetLocalizeResource(string _EnumFile)
        {
            // Resolves the provider from the Unity container and initializes it with the resource
            // name passed by the constructor.
            m_ResourceProvider = Csrs.Common.CsrsFrameworkHelper.UnityContainer.Resolve<IResourceProvider>();
            m_ResourceProvider.Initialize(_EnumFile);
        }
        /// <summary>
        /// Retrieve localizable description from the resource file
        /// </summary>
        /// <param name="_Key"></param>
        /// <returns></returns>
        private string GetLocalizeDescription(string _Key)
        {
            // Without a provider the caller gets an empty string, so labels set from it in
            // Initialize would be blank.
            if (m_ResourceProvider != null)
            {
                return m_ResourceProvider.GetString(_Key).ToString();
            }
            return string.Empty;
        }
        private void viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        #region Private Method

        /// <summary>This function is responsible for clean up</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void BaseView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Guards against a missing application or resource dictionary; removing the key lets
            // the next ViewModel assignment register again.
            if (Application.Current != null && Application.Current.Resources != null)
            {
                Application.Current.Resources.Remove("BulkheadFTViewModel");
            }
            GraphicsRegionViewModel graphicsViewModel = BasicdataConstants.GetGraphicsRegionViewModel();
            // The reset is skipped when no sketcher exists.
            GraphicsRegionViewModel.FrameSketcher?.ReSet();
            // Both grids are cleared with their highlight types so no selection or sketch
            // highlight remains after unloading.
            this.ClearSelection(this.DGBulkHead, "BulkHead");
            this.ClearSelection(this.DGCargoHold, "CargoHold");
        }

        /// <summary>This method is called on the Click event of DHOTwithCl </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event arguments</param>
        private void DHOTwithCl_Click(object sender, RoutedEventArgs e)
        {
            // Focus moves through txtCount and txtCount1 and ends on DHOTwithNonInline only when
            // that box is checked.
            this.txtCount.Focus();
            this.txtCount1.Focus();
            if (this.DHOTwithNonInline.IsChecked == true)
            {
                this.DHOTwithNonInline.Focus();
            }

            // The DHOT options scroll area is reset to the top after every click.
            this._DHOTScroll.ScrollToTop();
        }

        /// <summary> Sets cell focus </summary>
        /// <param name="dataGrid">dataGrid</param>
        /// <param name="cell">cell</param>
        private void SetGridFocus(CsrsXamDataGrid dataGrid, int cell)
        {
            // Unlike DGBulkHead_RecordAdded, this keeps record 0 as the active item and focuses
            // the chosen cell instead of starting edit mode; it also needs at least two records.
            if (dataGrid.Records != null && dataGrid.Records.Count > 1)
            {
                dataGrid.Records[0].IsActive = true;
                dataGrid.Records[0].IsSelected = true;
                dataGrid.ActiveDataItem = dataGrid.Records[0];
                Cell _cell;
                // The cell index comes from the caller: the textbox handlers pass 1 for the
                // bulkhead grid and the bulkhead Tab handler passes 2 for the cargo grid.
                _cell = ((DataRecord)dataGrid.ActiveRecord).Cells[cell];
                _cell.IsSelected = true;
                _cell.IsActive = true;
                dataGrid.ActiveCell = _cell;

                if (CellValuePresenter.FromCell(_cell.Record.Cells[cell]) != null)
                {
                    // Focus is deferred through the dispatcher so it runs after the activation
                    // changes have been processed.
                    Dispatcher.BeginInvoke(new Action(() => CellValuePresenter.FromCell(_cell.Record.Cells[cell]).Focus()));
                }
            }
        }

        /// <summary> Remove cell focus </summary>
        /// <param name="dataGrid"></param>
        private void RemoveGridFocus(CsrsXamDataGrid dataGrid)
        {
        }

        /// <summary> DHOT with Inline isEnabled changed</summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BullkHeadFTDHOTInline_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary> DataGrid records in view changes </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void DGBulkHead_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
        }

        /// <summary> This method is responsible for Cargo grid model update</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void Cargo_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Raised on both gaining and losing keyboard focus, so either change clears the
            // bulkhead selection and its sketch highlight.
            this.ClearSelection(DGBulkHead, "BulkHead");
        }

        /// <summary>This method is responsible for BHD model update</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void BHD_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Raised on both gaining and losing focus; clears the cargo grid selection and both
            // sketch highlights through the "CargoHold" type.
            this.ClearSelection(DGCargoHold, "CargoHold");
        }

        /// <summary> Clear Bulk Head and Cargo Hold data grid cell selection </summary>
        /// <param name="dataGrid">dataGrid</param>
        /// <param name="type">grid type</param>
        private void ClearSelection(CsrsXamDataGrid dataGrid, string type = "BulkHead")
        {
            // ActiveRecordIndex is negative when no record is active, and in that case the cell
            // and record deactivation is skipped.
            if (dataGrid.ActiveRecordIndex >= 0 && dataGrid.Records.Count > 0)
            {
                SelectedCellCollection SC = dataGrid.SelectedItems.Cells as SelectedCellCollection;
                foreach (Cell c in SC)
                {
                    c.IsActive = false;
                    c.IsSelected = false;
                }
                // Checks that the active index is still inside the record list before the record
                // is touched.
                if (dataGrid.Records.Count > dataGrid.ActiveRecordIndex && dataGrid.Records[dataGrid.ActiveRecordIndex] != null)
                {
                    dataGrid.Records[dataGrid.ActiveRecordIndex].IsActive = false;
                    dataGrid.Records[dataGrid.ActiveRecordIndex].IsSelected = false;
                }
            }
            // Runs whether or not there was an active record, so any selection left in the grid is
            // always cleared.
            dataGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            // "Grid" clears no sketch highlight; "BulkHead" or any other value clears the bulkhead
            // highlight; "CargoHold" also clears the cargo space highlight.
            if (type != "Grid")
            {
                GraphicsRegionViewModel.FrameSketcher?.ClearBhdHighlition();
                if (type == "CargoHold")
                {
                    GraphicsRegionViewModel.FrameSketcher?.ClearCargoSpaceHighlition();
                }
            }
        }
        /// <summary> Grid part mouse down</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void GridPart_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
        /// <summary> Clear Graphics Highlight</summary>
        /// <param name="sender">sender</param>
        /// <param name="e">event args</param>
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Clears only when DHOTwithCl is checked, the rule-engine type is DHOT or the ship
            // type is BulkCarrierJumboized; otherwise a click leaves selections as they are.
            if (this.DHOTwithCl.IsChecked == true || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT || Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrierJumboized)
            {
                this.ClearSelection(this.DGBulkHead, "BulkHead");
                this.ClearSelection(this.DGCargoHold, "CargoHold");
                // After both grids are cleared, the sketcher's bulkhead selection is also cleared
                // if a sketcher exists.
                GraphicsRegionViewModel.FrameSketcher?.ClearBHDSelection();
            }
        }

        /// <summary>
        /// Tab Key press handling method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCount_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The key is not marked handled, so WPF's normal Tab movement still runs after the
            // grid focus is set.
            if (e.Key == Key.Tab)
            {
                int cargoHoldCount = BulkheadFrameTableModel.Instance.BHDInfo.CargoHoldCount.Value;
                // With zero cargo holds Tab is left to normal navigation and the bulkhead grid is
                // not entered.
                if (cargoHoldCount != 0)
                {
                    this.ClearSelection(this.DGCargoHold, "CargoHold");
                    this.SetGridFocus(this.DGBulkHead, 1);
                }
            }
        }

        /// <summary>
        /// Tab Key press Handling method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DGBulkHead_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Reacts only when a cell is active and the active record is the last one; for
            // example, with 5 records Tab from index 4 moves to the cargo grid.
            if (e.Key == Key.Tab && (sender as CsrsXamDataGrid).ActiveCell != null)
            {
                if ((sender as CsrsXamDataGrid).ActiveRecordIndex == (sender as CsrsXamDataGrid).Records.Count - 1)
                {
                    this.ClearSelection(this.DGBulkHead, "BulkHead");
                    // The cargo grid is entered at cell index 2 of its first record.
                    this.SetGridFocus(this.DGCargoHold, 2);
                }
            }
        }

        /// <summary>
        /// Tab Key press Handling method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DGCargoHold_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab && (sender as CsrsXamDataGrid).ActiveCell != null)
            {
                if ((sender as CsrsXamDataGrid).ActiveRecordIndex == (sender as CsrsXamDataGrid).Records.Count - 1)
                {
                    this.ClearSelection(this.DGCargoHold, "CargoHold");
                    this.ClearSelection(this.DGBulkHead, "BulkHead");
                    // Focus returns to txtCount for the DHOT rule-engine type and to txtCount1 for
                    // every other type.
                    if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                    {
                        this.txtCount.Focus();
                    }
                    else
                    {
                        this.txtCount1.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// Textbox Key press Handling method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DGCargoHold_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            // Events from anything other than a CsrsXamDataGrid are ignored.
            CsrsXamDataGrid senderGrid = sender as CsrsXamDataGrid;
            if (senderGrid == null)
            {
                return;
            }

            if (e.Command == DataPresenterCommands.CellNextByTab && senderGrid.ActiveCell != null)
            {
                // When a Tab lands on field 0 or 1 the move is repeated, so Tab passes over those
                // two fields.
                if (senderGrid.ActiveCell.Field.Index == 0 || senderGrid.ActiveCell.Field.Index == 1)
                {
                    senderGrid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }

            // The same skip of fields 0 and 1 applies when moving backwards with Shift+Tab.
            if (e.Command == DataPresenterCommands.CellPreviousByTab && senderGrid.ActiveCell != null)
            {
                if (senderGrid.ActiveCell.Field.Index == 0 || senderGrid.ActiveCell.Field.Index == 1)
                {
                    senderGrid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }

        /// <summary>
        /// Textbox Key press Handling method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DGBulkHead_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid senderGrid = sender as CsrsXamDataGrid;
            if (senderGrid == null)
            {
                return;
            }

            // A forward Tab that lands on a field with editing turned off is repeated, so focus
            // passes over read-only columns.
            if (e.Command == DataPresenterCommands.CellNextByTab)
            {
                if (senderGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    senderGrid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }

            // The same skip of read-only fields applies to backward tabbing.
            if (e.Command == DataPresenterCommands.CellPreviousByTab)
            {
                if (senderGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    senderGrid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }

        /// <summary>
        /// Tab Key press handling method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtCount1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Same behaviour as txtCount_PreviewKeyDown: with at least one cargo hold, Tab clears
            // the cargo selection and focuses cell 1 of the bulkhead grid, and the key still goes
            // on to normal Tab handling.
            if (e.Key == Key.Tab)
            {
                int cargoHoldCount = BulkheadFrameTableModel.Instance.BHDInfo.CargoHoldCount.Value;
                if (cargoHoldCount != 0)
                {
                    this.ClearSelection(this.DGCargoHold, "CargoHold");
                    this.SetGridFocus(this.DGBulkHead, 1);
                }
            }
        }

        #endregion Private Method
    }
}
