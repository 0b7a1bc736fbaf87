#region UsingDirectives

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

#endregion UsingDirectives

namespace Csrs.LoadsModule.Views
{
    public partial class CargoTankView : BaseView
    {
        #region Members

        /// <summary>
        /// Load Cargo Tank ViewModel
        /// </summary>
        private CargoTankViewModel cargoTankVM;

        private BasicDataBHDFTGUIEvents m_isGraphicsCleared;

        private IEventAggregator m_eventAggregator;

        private bool IsSelectedRecord = true;

        private int _cellIndex = -1;

        private int _iIndex = -1;

        private bool _isSyncingSelection = false;

        #endregion Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public CargoTankView()
        {
            this.Loaded += new RoutedEventHandler(CargoTankView_Loaded);
            this.Unloaded += new RoutedEventHandler(CargoTankView_Unloaded);
            m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitializeComponent();
        }

        #endregion Constructor

        [Dependency("CargoTankViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }

            set
            {
                DataContext = value;
                // The view model is published once as the application resource "CTVM" and removed
                // again on Unload; the key check stops Add from throwing when the setter runs
                // again.
                if (!Application.Current.Resources.Contains("CTVM"))
                {
                    Application.Current.Resources.Add("CTVM", this.DataContext);
                }
                DataGridExceptionHandler(this);
            }
        }

        private void CargoTankView_Loaded(object sender, RoutedEventArgs e)
        {
            DataGridExceptionHandler(this);
            Initialize();
        }

        private void CargoTankView_Unloaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Resources.Remove("CTVM");
        }

        #region Events

        /// <summary>
        /// Base View Loaded Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Loads Data Entry - SWCT x SWBT - show center tank label only when Hull Form is Non-Wall Side
            if (cargoTankVM.IsNonWallSideHullForm())
            {
                CenterTankLabel.Visibility = Visibility.Visible;
            }
            else
            {
                CenterTankLabel.Visibility = Visibility.Collapsed;
            }

            stopWatch.Stop();
            // The timing covers only the label visibility step, logged under the graphics loading
            // name.
            Logger.LogMessage(string.Format("{0} time - {1}", "Cargo Tank Graphics Loading", stopWatch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }


        /// <summary>
        /// Init method to initialize the stuff
        /// </summary>
        public void Initialize()
        {
            // The view model must be set before Initialize, BaseView_Loaded and the selection
            // handlers run; they use cargoTankVM without a null check.
            cargoTankVM = this.ViewModel as CargoTankViewModel;
            //  Loads Data Entry - SRS 6.19.5 - SWCT0 x SWBT0
            if (LoadsModuleHelper.ShipType == ShipType.TBarge && cargoTankVM.CurrentBHDFrameType == BHDFrameType.NonWallSide)
            {
                SideStackPanel.Margin = new Thickness(5, 5, 0, 10);
            }
            else
            {
                SideStackPanel.Margin = new Thickness(5, 0, 0, 10);
            }

            LoadsModuleHelper.UpdateCargoTankGraphics(cargoTankVM.LoadTankInformationList, cargoTankVM.CenterTankList);
            LoadsEyeshotViewModel loadsEyeshotVM = LoadsModuleHelper.LoadsEyeshotVM;
            loadsEyeshotVM.LoadCargoTankModel(LoadsModuleHelper.ShipType);
            loadsEyeshotVM.UpdateEyeshotGraphicsConstant(LoadsModuleHelper.ShipType);
            StaticHelper.EventLogger.Add("CargoTankView");

            // Register GUI event to update saved or missing event in loads
            m_isGraphicsCleared = m_eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>();
            // The subscription is added on every Initialize call and is never removed in this
            // class.
            m_isGraphicsCleared.Subscribe(CargoTankGUIEventEventHanlder);
        }

        /// <summary>
        /// Grid Events to override the default behavior (on Pressing tab key)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CsrsXamDataGrid_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid dataGrid = sender as CsrsXamDataGrid;

            // When the tab lands on a read-only cell, the same tab command is executed again so
            // focus skips over it; this repeats through chained ExecutedCommand events until an
            // editable cell is reached.
            if (e.Command == DataPresenterCommands.CellNextByTab)
            {
                if (dataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    dataGrid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }
            if (e.Command == DataPresenterCommands.CellPreviousByTab)
            {
                if (dataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    dataGrid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }

            // Paste fix-up: starting at the active row, each list item whose DisplayRowIndex
            // matches the running index has its DesignValue cleared when the element at that list
            // position has no ActualWeight; the index then advances so consecutive pasted rows are
            // visited in one pass.
            if (dataGrid.RecordManager.Current.DataPresenter.ActiveRecord != null) //Copy-Paste
            {
                int index = dataGrid.RecordManager.Current.DataPresenter.ActiveRecord.Index;
                if (index >= 0 && e.Command.Name.Equals("Paste"))
                {
                    if (cargoTankVM.LoadTankInformationList != null)
                    {
                        foreach (var item in cargoTankVM.LoadTankInformationList)
                        {
                            if (item.RowIndex == index)
                            {
                                // This looks up the element by list position, not the current
                                // item, so it relies on the list order matching DisplayRowIndex.
                                if (!cargoTankVM.LoadTankInformationList.ElementAt<TankInformation>(index).ActualWeight.HasValue)
                                {
                                    item.DesignValue = null;
                                }

                                // Advancing inside the loop means only a contiguous run of display
                                // rows from the active row is handled, e.g. active row 2 walks
                                // items with DisplayRowIndex 2, 3, 4 until one is missing in
                                // order.
                                index++;
                            }
                        }
                    }
                }
            }

            // With a non-wall-side frame the grids share selection, so select-all only clears the
            // other grid when the frame is anything else, keeping selection confined to one grid.
            if (e.Command.Name.Equals("SelectAll") && cargoTankVM.CurrentBHDFrameType != BHDFrameType.NonWallSide)
            {
                if (dataGrid.Name == "TankInfoGrid")
                {
                    PortSideGrid.ActiveRecord = null;
                    PortSideGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                }
                else if (dataGrid.Name == "PortSideGrid")
                {
                    TankInfoGrid.ActiveRecord = null;
                    TankInfoGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                }
            }
        }

        /// <summary>
        /// Sets the tooltip images for the current hull form and updates the cargo tank graphics
        /// </summary>
        private void TankInfoGrid_Loaded(object sender, RoutedEventArgs e)
        {
            string imgWallsideFilePath = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/CSRS._Modified_Tooltip_Loads_CargoTank_B2_ShipWithTwoLongpng.png";
            string WCBT_imgWallsideFilePath = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/CSRS_Tooltip_Loads_CargoTank_BallastWeight_TowLBD2 .png";
            string WCT_imgWallsideFilePath = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/CSRS_Tooltip_Loads_CargoTank_CargoTank_TwoLBD.png";
            cargoTankVM = this.ViewModel as CargoTankViewModel;
            // Centre-line bulkheads and barge decks use their own tooltip images, shown at a fixed
            // 320 by 240 with uniform stretch; other forms keep the default images at natural
            // size.
            if (cargoTankVM.CurrentBHDFrameType == BHDFrameType.CenterLineBulkhead || LoadsModuleHelper.ShipType == ShipType.BargeDeck)
            {
                imgWallsideFilePath = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/CSRS_Modified_Tootip_Loads_CargoTank_Breadth_b2_ship with CL BHD.png";
                WCBT_imgWallsideFilePath = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/CSRS_Modified_Tootip_Loads_CargoTank_Ballast Weight_ship with CL BHD2.png";
                WCT_imgWallsideFilePath = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/CSRS_Tooltip_Loads_CargoTank_Cargo Weight_CLBD.png";
                img.Width = 320;
                img.Height = 240;
                img.Stretch = System.Windows.Media.Stretch.Uniform;
                CargoWeightTooltipImage.Width = 320;
                CargoWeightTooltipImage.Height = 240;
                CargoWeightTooltipImage.Stretch = System.Windows.Media.Stretch.Uniform;
                BallastWeightTooltipImage.Width = 320;
                BallastWeightTooltipImage.Height = 240;
                BallastWeightTooltipImage.Stretch = System.Windows.Media.Stretch.Uniform;
            }

            // Barge - Fix tooltips in Data Entry Loads window - B2
            img.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(imgWallsideFilePath));
            BallastWeightTooltipImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(WCBT_imgWallsideFilePath));
            CargoWeightTooltipImage.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(WCT_imgWallsideFilePath));

            // The 3D tank graphics are refreshed each time the grid loads, after the tooltips are
            // set.
            LoadsModuleHelper.UpdateCargoTankGraphics(cargoTankVM.LoadTankInformationList, cargoTankVM.CenterTankList);
        }

        private void PortSideGrid_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// This is a work around Fix to solve throws an InvalidOperationException if the screen is navigated from Settings screen
        /// </summary>
        /// <param name="_xamGrid"></param>
        private void FocusToGrid(CsrsXamDataGrid _xamGrid)
        {
            // Field index 2 is the cell activated first; the grid must have at least three fields.
            int index = 2;

            if (_xamGrid != null && _xamGrid.Records.Count > 0)
            {
                Cell _cell;
                // Record 0 is activated and selected before its cell, because the cell is read
                // from ActiveRecord.
                _xamGrid.Records[0].IsActive = true;
                _xamGrid.Records[0].IsSelected = true;
                _xamGrid.ActiveDataItem = _xamGrid.Records[0];
                _cell = ((DataRecord)_xamGrid.ActiveRecord).Cells[index];
                _cell.IsSelected = true;
                _cell.IsActive = true;

                //Added for Selection issue for XAM Editors, When we sets the value for grid cell, IsSelected is true and has Focus
                _xamGrid.ActiveCell = _cell;

                //Activate the cell for editors, This will resolve the single click issue Ex: Percentage Editor.
                if (CellValuePresenter.FromCell(_cell) != null)
                {
                    base.Dispatcher.BeginInvoke((System.Action)delegate
                    {
                        ((ValuePresenter)CellValuePresenter.FromCell(_cell)).Editor.StartEditMode();
                    });
                }
            }
        }

        /// <summary>
        /// This event is used to maintain the state of the Grid while deactivate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TankInfoGrid_RecordDeactivating(object sender, RecordDeactivatingEventArgs e)
        {
            CsrsXamDataGrid dataGrid = sender as CsrsXamDataGrid;
            bool isDependencyInvalid = false;
            int index = e.Record.Index;

            if (dataGrid == null)
            {
                return;
            }
            // Nothing is restored until a cell has been deactivated at least once, since
            // _cellIndex starts at -1.
            if (_cellIndex == -1 || index == -1)
            {
                return;
            }
            if (dataGrid.Name == "TankInfoGrid")
            {
                isDependencyInvalid = cargoTankVM.CheckForAllInputFilled(index, false);
            }
            if (dataGrid.Name == "PortSideGrid")
            {
                isDependencyInvalid = cargoTankVM.CheckForAllInputFilled(index, true);
            }

            // When the record's changes are not flagged by GetCargoTankChangesStatus, the
            // deactivating record is re-activated and the last edited cell re-selected, keeping
            // the user on that row; _iIndex prevents doing this twice for the same row.
            if ((cargoTankVM != null) && isDependencyInvalid == false && _iIndex != index)
            {
                Cell _cell;

                int curIndex = e.Record.Index;
                if (_iIndex == -1)
                {
                    IsSelectedRecord = false;
                }
                else
                {
                    IsSelectedRecord = true;
                }
                // _iIndex takes the index of the record active before re-activation;
                // TankInfoGrid_RecordActivated later overwrites or resets it according to
                // IsSelectedRecord.
                _iIndex = dataGrid.ActiveRecord.Index;
                dataGrid.Records[curIndex].IsActive = true;
                dataGrid.Records[curIndex].IsSelected = true;
                dataGrid.ActiveDataItem = dataGrid.Records[curIndex];

                // _cellIndex comes from TankInfoGrid_CellDeactivating and is the field index of
                // the last cell left.
                _cell = ((DataRecord)dataGrid.ActiveRecord).Cells[_cellIndex];
                _cell.IsSelected = true;
                _cell.IsActive = true;

                //Added for Selection issue for XAM Editors, When we sets the value for grid cell, IsSelected is true and has Focus
                dataGrid.ActiveCell = _cell;

                //Activate the cell for editors, This will resolve the single click issue Ex: Percentage Editor.
                if (CellValuePresenter.FromCell(_cell) != null)
                {
                    // Edit mode starts on a later dispatcher pass, after the grid has finished its
                    // own activation, so the editor responds to a single click.
                    base.Dispatcher.BeginInvoke((System.Action)delegate
                    {
                        ((ValuePresenter)Infragistics.Windows.DataPresenter.CellValuePresenter.FromCell(_cell)).Editor.StartEditMode();
                    });
                }
            }
            else
            {
                _iIndex = -1;
                IsSelectedRecord = true;
            }
        }

        private void TankInfoGrid_RecordActivated(object sender, RecordActivatedEventArgs e)
        {
            if (IsSelectedRecord == false)
            {
                _iIndex = e.Record.Index;
            }
            else
            {
                _iIndex = -1;
            }
        }

        /// <summary>
        ///  This event is used to maintain the state of the Grid while Validation fails
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TankInfoGrid_CellDeactivating(object sender, CellDeactivatingEventArgs e)
        {
            _cellIndex = e.Cell.Field.Index;
        }

        /// <summary>
        /// REf: This is a Temporary Fix to scroll the content in Scroll viewer while mouse scrolling
        /// Ref:http://stackoverflow.com/questions/4870609/wpf-scrollviewer-scroll-doesnt-work-when-used-with-mouse-wheel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollviewer = (ScrollViewer)sender;
            // Wheel delta is applied one to one as pixels and marked handled so the inner grid
            // does not consume the scroll, e.g. one notch of 120 scrolls 120 pixels.
            scrollviewer.ScrollToVerticalOffset(scrollviewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        /// <summary>
        /// To Clear the Port side grid records while selecting center tank side.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TankInfoGrid_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            MirrorSelection(sender as CsrsXamDataGrid, PortSideGrid, e);
        }

        /// <summary>
        /// To Clear the Center Tank side grid records while selecting port tank side.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PortSideGrid_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            MirrorSelection(sender as CsrsXamDataGrid, TankInfoGrid, e);
        }

        /// <summary>
        /// Clears the target grid's selection after a selection change in the source grid; outside
        /// the T-barge non-wall-side case the target's active row follows the source's by index.
        /// </summary>
        private void MirrorSelection(CsrsXamDataGrid source, CsrsXamDataGrid target, SelectedItemsChangedEventArgs e)
        {
            if (_isSyncingSelection)
            {
                return;
            }
            _isSyncingSelection = true;
            try
            {
                //  Loads Data Entry - SRS 6.19.5 - SWCT0 x SWBT0
                if (LoadsModuleHelper.ShipType == ShipType.TBarge && cargoTankVM.CurrentBHDFrameType == BHDFrameType.NonWallSide &&
                    ((CsrsXamDataGrid)e.OriginalSource).Name != "ClearAllSelected")
                {
                    target.ActiveRecord = null;
                    target.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                }
                else if (((CsrsXamDataGrid)e.OriginalSource).Name != "ClearAllSelected")
                {
                    // Mirrors the active row into the target grid by index, so the target grid needs
                    // a record at the source's active index; a shorter target grid would throw here.
                    target.ActiveRecord = target.Records[source.ActiveRecord.Index];
                    target.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                    if (target.ActiveCell != null)
                    {
                        target.ActiveCell = null;
                    }
                }
            }
            finally
            {
                _isSyncingSelection = false;
            }
        }

        /// <summary>
        /// This Event is used to resolve a issue where Grid selection is clearing while
        /// Clicking on Select Check box
        /// This is called before the Grid Events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Only checkbox clicks recalculate; the single active row is passed first, then the
            // call with null presumably recalculates the rest, and TempRows is cleared before and
            // after so no stale rows leak into either call.
            if (e.MouseDevice.Target is XamCheckEditor)
            {
                int row = -1;
                // The centre grid wins when both grids have an active record.
                if (TankInfoGrid.ActiveRecord != null)
                {
                    row = TankInfoGrid.ActiveRecord.Index;
                    cargoTankVM.TempRows.Clear();
                    cargoTankVM.TempRows.Add(row);
                    cargoTankVM.AutoCalculateCenterTank(cargoTankVM.TempRows);
                    cargoTankVM.TempRows.Clear();
                    cargoTankVM.AutoCalculateCenterTank(null);
                    return;
                }
                else if (PortSideGrid.ActiveRecord != null)
                {
                    row = PortSideGrid.ActiveRecord.Index;
                    cargoTankVM.TempRows.Clear();
                    cargoTankVM.TempRows.Add(row);
                    cargoTankVM.AutoCalculatePSTank(cargoTankVM.TempRows);
                    cargoTankVM.TempRows.Clear();
                    cargoTankVM.AutoCalculatePSTank(null);
                    return;
                }
            }
            else
            {
                // Any other click resets cursors, context menu icons, search button state and the
                // validation error count.
                StaticHelper.ResetCursors(this, TankInfoGrid);
                StaticHelper.ResetCursors(this, PortSideGrid);

                LoadsModuleHelper.ResetContextMenuIcons();
                LoadsModuleHelper.UpdateGridSearchButtonStatus();
                LoadsModuleHelper.UpdateGridValidationErrorCount();
            }
        }

        /// <summary>
        /// Called when graphics cleared
        /// </summary>
        /// <param name="isGraphicsCleared"></param>
        private void CargoTankGUIEventEventHanlder(bool isGraphicsCleared)
        {
            StaticHelper.ResetCursors(this, TankInfoGrid);
            StaticHelper.ResetCursors(this, PortSideGrid);
            LoadsModuleHelper.ResetContextMenuIcons();
            LoadsModuleHelper.UpdateGridSearchButtonStatus();
        }

        #endregion Events

        #region Methods

        /// <summary>
        /// To clear selections
        /// </summary>
        private void ClearSelection(CsrsXamDataGrid dataGrid)
        {
            dataGrid.ActiveRecord = null;
            dataGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        #endregion Methods

        /// <summary>
        /// Replaces the label content with its value from the resources
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MyLabelPresenter_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            var dataPresenter = sender as LabelPresenter;
            var s = string.Empty;
            // Labels with no content are looked up with an empty key; the content is replaced only
            // when the resource lookup succeeds.
            if (dataPresenter.Content != null)
            {
                s = dataPresenter.Content.ToString();
            }
            object result = null;
            if (Common.UIUtility.Stage3AdminDisplayHelper.TryDisplayTranslationForEnumValue(s, out result))
            {
                dataPresenter.Content = result;
            }
        }
    }
}
