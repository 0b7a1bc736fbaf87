using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Undo;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Unity;
using EditModeEndedEventArgs = Infragistics.Windows.Editors.Events.EditModeEndedEventArgs;
using EditModeStartingEventArgs = Infragistics.Windows.Editors.Events.EditModeStartingEventArgs;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for CompartmentInformationView.xaml
    /// </summary>
    public partial class CompartmentInformationView : BaseView
    {
        #region Constants and Variables

        private bool m_IsAdded = false;
        private bool m_SelectionChanged = false;

        #endregion

        /// <summary>
        /// Holds the count before an edit, or the previously active compartment row; the counter
        /// editors and the selection handler share it, so it is reset on load to -1, meaning no row
        /// yet.
        /// </summary>
        private int m_PrevValue = -1;
        /// <summary>
        /// Counterpart of m_PrevValue: the count after an edit, or the currently active compartment
        /// row.
        /// </summary>
        private int m_CurValue = -1;

        /// <summary>
        /// Parameterless constructor
        /// </summary>
        public CompartmentInformationView()
        {
            this.InitializeComponent();
        }
        #region Properties
        /// <summary>
        /// Overlapping property of side bar 
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        [Dependency("CompartmentInformationViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion

        #region UI Events

        /// <summary>
        /// Handles mouse button presses on the lower grids.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void _dGFrameSpacing_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Handles the SizeChanged event of the _stackPanel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs"/> instance containing the event data.</param>
        private void _stackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the SizeChanged event of the _viewer control
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs"/> instance containing the event data.</param>
        private void _viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles the Unloaded event of the BaseView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void BaseView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Selection and the active item are cleared on unload so the next load starts with no
            // compartment selected.
            ClearSelection(_dGCampatment);

            _dGCampatment.ActiveDataItem = null;
        }

        #endregion

        /// <summary>
        /// Method for _dGCampatment_Loaded  Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGCampatment_Loaded(object sender, RoutedEventArgs e)
        {
            if (_dGCampatment != null)
            {
                CompartmentInformationViewModel _vm = DataContext as CompartmentInformationViewModel;

                if (_vm.IsPPVUserControlEnabled())
                {
                    if (_pPPVcol.Visibility != Visibility.Visible)
                    {
                        _pPPVcol.Visibility = Visibility.Visible;
                    }
                }
                else
                {
                    if (_pPPVcol.Visibility != Visibility.Collapsed)
                    {
                        _pPPVcol.Visibility = Visibility.Collapsed;
                    }
                }

                // Unsubscribing first keeps a single handler attached when Loaded fires again
                // after the view is reattached.
                _dGCampatment.Records.CollectionChanged -= _dGCampatment_Records_CollectionChanged;
                _dGCampatment.Records.CollectionChanged += _dGCampatment_Records_CollectionChanged;
            }
        }

        /// <summary>
        /// Method for _dGCampatment_Records_CollectionChanged Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGCampatment_Records_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only an empty list hides the detail area; removing some rows leaves it as it is.
            if (_dGCampatment.Records.Count == 0 && _LayoutBelowSplitter.Visibility != Visibility.Collapsed)
            {
                _LayoutBelowSplitter.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Handles the Loaded event of the BaseView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is detached and reattached so every binding, including the counter
            // text boxes bound through ActiveDataItem, is re-evaluated each time the view is
            // shown.
            IViewModel _viewModel = ViewModel;
            this.DataContext = null;
            this.DataContext = _viewModel;
            m_PrevValue = -1;
            m_CurValue = -1;
            _belowSplitterScrolBar.ScrollToTop();
            _aboveSplitterScrolBar.ScrollToTop();
            _LayoutBelowSplitter.Visibility = Visibility.Collapsed;
            _belowSplitterScrolBar.ScrollToTop();
            // The grid is fed the observable list directly rather than through a binding, so it
            // must be set after the DataContext is restored.
            _dGCampatment.DataSource = (this.DataContext as CompartmentInformationViewModel).ObservableCompartmentList;
            _dGCampatment.Focus();

        }

        /// <summary>
        /// Method for HandleValueChangedAcceptOR Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleValueChangedAcceptOR(object sender, RoutedEventArgs e)
        {
            XamCheckEditor _editor = (XamCheckEditor)e.OriginalSource;

            // An indeterminate check box state is forced to unchecked, so the accept flags stay
            // two-valued.
            if (!_editor.IsChecked.HasValue)
            {
                (sender as XamCheckEditor).IsChecked = false;
            }

            FocusDGCampartment();
        }

        /// <summary>
        /// Method for HandleValueChangedAcceptCT Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleValueChangedAcceptCT(object sender, RoutedEventArgs e)
        {
            XamCheckEditor _editor = (XamCheckEditor)e.OriginalSource;

            if (!_editor.IsChecked.HasValue)
            {
                (sender as XamCheckEditor).IsChecked = false;
            }
        }

        /// <summary>
        /// Method for dGThreeDPoints Loaded Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGThreeDPoints_Loaded(object sender, RoutedEventArgs e)
        {
            // Removing before adding prevents duplicate subscriptions across repeated Loaded
            // events.
            _dGThreeDPoints.Records.CollectionChanged -= this.Records_CollectionChanged;
            _dGThreeDPoints.Records.CollectionChanged += this.Records_CollectionChanged;

            _dGThreeDPoints.RecordsInViewChanged -= _dGThreeDPoints_RecordsInViewChanged;
            _dGThreeDPoints.RecordsInViewChanged += _dGThreeDPoints_RecordsInViewChanged;
        }
        #region Private Methods

        #region Events

        /// <summary>
        /// Method for _dGCampatment CellUpdated Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGCampatment_CellUpdated(object sender, CellUpdatedEventArgs e)
        {

            string strCargoBallast = ContentType.CargoAndBallast.ToString();
            string strFreshWater = ContentType.FreshWater.ToString();
            string strheatedOil = ContentType.HeatedOil.ToString();
            string strFuelOil = ContentType.FuelOil.ToString();
            string strHeatedCargo = ContentType.HeatedCargo.ToString();

            // Field 4 holds the content type; display texts typed or pasted into it are replaced
            // with the enum names so the stored value matches ContentType. Values already equal to
            // an enum name are left unchanged.
            if (e.Field.Index == 4)
            {
                if (e.Cell.Value != null)
                {
                    if (e.Cell.Value.ToString() == "Cargo & ballast")
                    {
                        e.Cell.Value = strCargoBallast;
                    }

                    if (e.Cell.Value.ToString() == "Fresh water")
                    {
                        e.Cell.Value = strFreshWater;
                    }

                    if (e.Cell.Value.ToString() == "Heated oil")
                    {
                        e.Cell.Value = strheatedOil;
                    }

                    if (e.Cell.Value.ToString() == "Fuel oil")
                    {
                        e.Cell.Value = strFuelOil;
                    }

                    if (e.Cell.Value.ToString() == "Heated cargo")
                    {
                        e.Cell.Value = strHeatedCargo;
                    }
                }
            }
        }

        /// <summary>
        /// Method for Records CollectionChanged Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Records_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            m_IsAdded = true;
        }

        /// <summary>
        /// Handles the RecordsInViewChanged event of the _dGThreeDPoints control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RecordsInViewChangedEventArgs"/> instance containing the event data.</param>
        private void _dGThreeDPoints_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
        }

        /// <summary>
        /// Method for _dGCampatment SelectedItemsChanging Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGCampatment_SelectedItemsChanging(object sender, SelectedItemsChangingEventArgs e)
        {
            m_SelectionChanged = true;

            // The detail area below the splitter stays hidden until the first cell or record is
            // selected; it is collapsed again only when the compartment list becomes empty or the
            // view reloads.
            if (_LayoutBelowSplitter.Visibility != Visibility.Visible)
            {
                if (e.NewSelection.Cells.Count > 0 || e.NewSelection.Records.Count > 0)
                {
                    _LayoutBelowSplitter.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Method for _dGCampatment SelectedItemsChanged Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGCampatment_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            // Selection is compared by row index; the handler acts only when the active row
            // actually changes, so repeated selection events on the same row do not refocus the
            // grid.
            m_CurValue = _dGCampatment.GetActiveDataRecord();

            if (m_CurValue != m_PrevValue)
            {
                // Guards against -1 (no active record) and against an index past the end after
                // rows are removed.
                if (m_CurValue >= 0 && _dGCampatment.Records.Count() > m_CurValue)
                {
                    _dGCampatment.ActiveDataItem = _dGCampatment.Records[m_CurValue];
                }

                _dGCampatment.Focus();
            }

            // Stored after the comparison so the next selection change compares against this row.
            m_PrevValue = m_CurValue;
        }

        /// <summary>
        /// Method for _dGThreeDPoints GotFocus Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGThreeDPoints_GotFocus(object sender, RoutedEventArgs e)
        {
            m_SelectionChanged = false;
        }

        /// <summary>
        /// Method for _NoofLongGirdersTextbox EditModeStarting Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofLongGirdersTextbox_EditModeStarting(object sender, EditModeStartingEventArgs e)
        {
            // The count is read before editing starts so the undo record and the change check have
            // the old value; this assumes an active compartment with a non-null count.
            m_PrevValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLongGirders.Value);
        }

        /// <summary>
        /// Method for _NoofLongGirdersTextbox EditModeEnded Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofLongGirdersTextbox_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
            XamNumericEditor _editor = sender as XamNumericEditor;

            // An emptied editor is stored as 0, so the open ratio column is treated as having no
            // members.
            if (_NoofLongGirdersTextbox.Value == null)
            {
                _NoofLongGirdersTextbox.Value = 0;
            }

            m_CurValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLongGirders.Value);

            // Register Undo for EditNoOfLongGirders
            RegisterUndoRedo(m_PrevValue, m_CurValue, 3);

            // Update open ratio column..
            if (_editor.Value != null && m_PrevValue != m_CurValue)
            {
                ProcessOpenratio((int)_editor.Value, 3);
            }
        }

        /// <summary>
        /// Registers the undo redo.
        /// </summary>
        /// <param name="undovalue">The undovalue.</param>
        /// <param name="redovalue">The redovalue.</param>
        /// <param name="index">The index.</param>
        private void RegisterUndoRedo(object undovalue, object redovalue, int index)
        {
            // The undo and redo actions only re-run ProcessOpenratio with the old or new count, so
            // they restore the enabled state of the open ratio column; the count value itself is
            // carried by the change record. Index 1 to 4 is the open ratio field, matching the
            // order web frames, transverse wash bulkheads, long girders, lateral wash bulkheads.
            IChange change = new Change("GreyoutCell", "Node", undovalue, () =>
                                                ProcessOpenratio((int)undovalue, index),
                                              () => ProcessOpenratio((int)redovalue, index), redovalue, ChangeType.Data, ScreenType.CompartmentInformationWindow, null, null);
            UndoManager.Register(change);
        }

        /// <summary>
        /// Method for _NoofLongWashBHDTextbox EditModeStarting Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofLongWashBHDTextbox_EditModeStarting(object sender, EditModeStartingEventArgs e)
        {
            m_PrevValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLateralWashBulkheads.Value);
        }

        /// <summary>
        /// Method for _NoofLongWashBHDTextbox EditModeEnded Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofLongWashBHDTextbox_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
            XamNumericEditor _editor = sender as XamNumericEditor;

            if (_NoofLongWashBHDTextbox.Value == null)
            {
                _NoofLongWashBHDTextbox.Value = 0;
            }

            int? _coloumnNumber;
            // When the active compartment has every count at zero there is no open ratio column to
            // move to, so focus returns to the compartment grid.
            FindActiveColoumnNumber(out _coloumnNumber);

            if (!_coloumnNumber.HasValue)
            {
                FocusDGCampartment();
            }

            m_CurValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLateralWashBulkheads.Value);

            //Register Undo for EditNoOfLateralwashbhd
            RegisterUndoRedo(m_PrevValue, m_CurValue, 4);

            // Update open ratio column..
            if (_editor.Value != null && m_PrevValue != m_CurValue)
            {
                ProcessOpenratio((int)_editor.Value, 4);
            }
        }

        /// <summary>
        /// Method for _NoofTransWashBHDTextbox EditModeStarting Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofTransWashBHDTextbox_EditModeStarting(object sender, EditModeStartingEventArgs e)
        {
            m_PrevValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWashBulkheads.Value);
        }

        /// <summary>
        /// Method for _NoofTransWashBHDTextbox EditModeEnded Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofTransWashBHDTextbox_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
            XamNumericEditor _editor = sender as XamNumericEditor;

            if (_NoofTransWashBHDTextbox.Value == null)
            {
                _NoofTransWashBHDTextbox.Value = 0;
            }

            // Unlike the other counters, this handler tolerates a missing active compartment;
            // m_CurValue then keeps its previous value.
            if (_dGCampatment.ActiveDataItem != null)
            {
                m_CurValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWashBulkheads.Value);
            }

            //Register Undo for EditNoOfTransversewashbhd
            RegisterUndoRedo(m_PrevValue, m_CurValue, 2);

            // Update open ratio column..
            if (_editor.Value != null && m_PrevValue != m_CurValue)
            {
                ProcessOpenratio((int)_editor.Value, 2);
            }
        }

        /// <summary>
        /// Method for _NoofWebFramesTextbox EditModeStarting Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofWebFramesTextbox_EditModeStarting(object sender, EditModeStartingEventArgs e)
        {
            m_PrevValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWebFrames.Value);
        }

        /// <summary>
        /// Method for _NoofWebFramesTextbox EditModeEnded Event
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _NoofTransverseWebFrameTextbox_EditModeEnded(object sender, EditModeEndedEventArgs e)
        {
            XamNumericEditor _editor = sender as XamNumericEditor;
            if (_NoofWebFramesTextbox.Value == null)
            {
                _NoofWebFramesTextbox.Value = 0;
            }

            m_CurValue = ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWebFrames.Value);

            //Register Undo for EditNoOfTransverseweeb Frames
            RegisterUndoRedo(m_PrevValue, m_CurValue, 1);

            // Update open ratio column..
            if (_editor.Value != null && m_PrevValue != m_CurValue)
            {
                ProcessOpenratio((int)_editor.Value, 1);
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Enables or disables the given column of the _dGOpenRatio grid
        /// depending on whether the entered count is zero
        /// </summary>
        /// <param name="_value"></param>
        /// <param name="_index"></param>
        private void ProcessOpenratio(int _value, int _index)
        {
            // A count of zero makes the matching open ratio column read-only; any other count,
            // including a negative one, makes it editable. For example, entering 0 web frames
            // locks field 1, and entering 3 unlocks it again.
            if (_value == 0)
            {
                // Field index is used directly, so the open ratio layout must have at least five
                // fields; index 0 is never touched here.
                _dGOpenRatio.FieldLayouts[0].Fields[_index].Settings.AllowEdit = false;
                _dGOpenRatio.FieldLayouts[0].Fields[_index].Settings.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), Grid1.Resources["SelectAllStyle"] as Style);
                _dGOpenRatio.FieldLayouts[0].Fields[_index].Settings.EditorStyle = new Style(typeof(XamNumericEditor), Grid1.Resources["NumericEditorstyleDisable"] as Style);
            }
            else
            {
                _dGOpenRatio.FieldLayouts[0].Fields[_index].Settings.AllowEdit = true;
                // The enabled branch takes SelectAllStyle from the view resources, while the
                // disabled branch bases a new style on the one in Grid1; both keys are declared so
                // each lookup finds a style.
                _dGOpenRatio.FieldLayouts[0].Fields[_index].Settings.CellValuePresenterStyle = Resources["SelectAllStyle"] as Style;
                _dGOpenRatio.FieldLayouts[0].Fields[_index].Settings.EditorStyle = new Style(typeof(XamNumericEditor), Grid1.Resources["NumericEditorstyleEnable"] as Style);
            }
        }

        /// <summary>
        /// Method for OpenRatio Loaded Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _dGOpenRatio_Loaded(object sender, RoutedEventArgs e)
        {
            FocusDGCampartment();
        }

        /// <summary> 
        /// Applies all counts of the active compartment to the
        /// columns of the open ratio grid
        /// </summary>
        private void ProcessAllCompOpenRation()
        {
            // Applies all four counters in one pass, in the same field order used by the
            // individual editors.
            if (_dGCampatment.ActiveDataItem != null)
            {
                ProcessOpenratio((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWebFrames.Value, 1);
                ProcessOpenratio((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWashBulkheads.Value, 2);
                ProcessOpenratio((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLongGirders.Value, 3);
                ProcessOpenratio((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLateralWashBulkheads.Value, 4);
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the _dGThreeDPoints control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _dGThreeDPoints_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the _dGOpenRatio control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _dGOpenRatio_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Tab on the last enabled column of the last open ratio row, or whenever no column is
            // enabled, clears this grid and returns focus to the compartment grid instead of
            // letting focus leave the view.
            if (e.Key == Key.Tab && ((sender as CsrsXamDataGrid).ActiveCell != null))
            {
                int? _cell;
                this.FindActiveColoumnNumber(out _cell);
                if (_cell.HasValue)
                {
                    int _activeCellIndex = ((sender as CsrsXamDataGrid).ActiveCell.Field as FieldItem).Column;
                    if (_activeCellIndex == _cell && (sender as CsrsXamDataGrid).GetActiveDataRecord() == (sender as CsrsXamDataGrid).Records.Count - 1)
                    {
                        this.ClearSelection(_dGOpenRatio);
                        this.FocusDGCampartment();
                        return;
                    }
                }
                else if (!_cell.HasValue)
                {
                    this.ClearSelection(_dGOpenRatio);
                    this.FocusDGCampartment();
                }
            }
        }

        /// <summary>
        /// Method for FocusDGCampartment
        /// </summary>
        private void FocusDGCampartment()
        {
            // Every call resets the active compartment to the first row and its first cell,
            // whichever row was active before.
            _dGCampatment.Focus();
            if (_dGCampatment.Records.Count > 0)
            {
                ClearSelection(_dGCampatment);
                _dGCampatment.Records[0].IsActive = true;
                _dGCampatment.Records[0].IsSelected = true;
                _dGCampatment.ActiveDataItem = _dGCampatment.Records[0];
                _dGCampatment.ActiveCell = ((_dGCampatment.Records[0] as DataRecord).Cells[0]);
            }
        }

        /// <summary>
        /// Manages PreviewKeyDown of the compartment datagrid(_dGCampatment).
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _dGCampatment_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Tab && (sender as CsrsXamDataGrid).ActiveCell != null)
            {
                int? _cell;
                this.FindEnabledColoumnNumber(out _cell);
                int _activeCellIndex = ((sender as CsrsXamDataGrid).ActiveCell.Field as FieldItem).Column;
                // Tab from the last enabled column of the last compartment row moves into the
                // first cell of the 3D points grid and starts editing there.
                if (_activeCellIndex == _cell && (sender as CsrsXamDataGrid).GetActiveDataRecord() == (sender as CsrsXamDataGrid).Records.Count - 1)
                {
                    this.ChangeContextToGrid(_dGThreeDPoints, 0);
                }
            }
        }

        /// <summary>
        /// Method for ChangeContextToNextActiveItem
        /// 
        /// </summary>
        private void ChangeContextToNextActiveItem()
        {
            // The next record index is ActiveRecord.Index + 1, which equals Records.Count when the
            // last record is active.
            if (_dGOpenRatio.Records != null && _dGOpenRatio.Records.Count > _dGOpenRatio.ActiveRecord.Index)
            {
                int _nextrecord = _dGOpenRatio.ActiveRecord.Index + 1;
                _dGOpenRatio.Records[_nextrecord].IsActive = true;
                _dGOpenRatio.Records[_nextrecord].IsSelected = true;
                _dGOpenRatio.ActiveDataItem = _dGOpenRatio.Records[_nextrecord];
                Cell _cell = ((DataRecord)_dGOpenRatio.ActiveRecord).Cells[1];

                _cell.IsSelected = true;
                _cell.IsActive = true;
                _dGOpenRatio.ActiveCell = _cell;

                XamNumericEditor _editor = new Infragistics.Windows.Editors.XamNumericEditor();

                if (CellValuePresenter.FromCell(_cell.Record.Cells[1]) != null)
                {
                    Dispatcher.BeginInvoke((Action)(() => ((ValuePresenter)CellValuePresenter.FromCell(_cell.Record.Cells[1])).Editor.StartEditMode()));
                }
            }
        }

        /// <summary>
        /// Method for finding which is the active column number  
        /// </summary>
        /// <param name="_coloumnNumber"></param>
        private void FindActiveColoumnNumber(out int? _coloumnNumber)
        {
            _coloumnNumber = null;
            // The last nonzero count wins, with priority long girders, lateral wash bulkheads,
            // transverse wash bulkheads, then web frames; the result is a column position in the
            // open ratio grid, not the field index used by ProcessOpenratio.
            if ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWebFrames.Value != 0)
            {
                _coloumnNumber = 0;
            }
            if ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfTransverseWashBulkheads.Value != 0)
            {
                _coloumnNumber = 1;
            }
            if ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLateralWashBulkheads.Value != 0)
            {
                _coloumnNumber = 2;
            }
            if ((_dGCampatment.ActiveDataItem as CompartmentInformation).NumberOfLongGirders.Value != 0)
            {
                _coloumnNumber = 3;
            }
        }

        /// <summary>
        /// Method to FindEnabledColoumnNumber
        /// </summary>
        /// <param name="_coloumnNumber"></param>
        private void FindEnabledColoumnNumber(out int? _coloumnNumber)
        {
            _coloumnNumber = null;
            // Picks the last editable column of the compartment row: 15 with an oil-tight flat,
            // otherwise 16; a Void function code overrides both with 10. The flags must be
            // non-null.
            if ((_dGCampatment.ActiveDataItem as CompartmentInformation).HasOilTightFlat.Value)
            {
                _coloumnNumber = 15;
            }
            else if ((_dGCampatment.ActiveDataItem as CompartmentInformation).IsVoid.Value)
            {
                _coloumnNumber = 16;
            }
            else if (!((_dGCampatment.ActiveDataItem as CompartmentInformation).IsVoid.Value) && !((_dGCampatment.ActiveDataItem as CompartmentInformation).HasOilTightFlat.Value))
            {
                _coloumnNumber = 16;
            }
            if ((_dGCampatment.ActiveDataItem as CompartmentInformation).FunctionCode.Value == ContentType.Void)
            {
                _coloumnNumber = 10;
            }
        }

        /// <summary>
        /// Method for ChangeContextToGrid of _dGOpenRatio 
        /// </summary>
        /// <param name="dataGrid"></param>
        /// <param name="cell"></param>
        private void ChangeContextToGrid(CsrsXamDataGrid dataGrid, int cell)
        {
            if (dataGrid.Records != null && dataGrid.Records.Count > 0)
            {
                dataGrid.Records[0].IsActive = true;
                dataGrid.Records[0].IsSelected = true;
                dataGrid.ActiveDataItem = dataGrid.Records[0];
                Cell _cell = ((DataRecord)dataGrid.ActiveRecord).Cells[cell];

                _cell.IsSelected = true;
                _cell.IsActive = true;
                dataGrid.ActiveCell = _cell;

                XamNumericEditor _editor = new Infragistics.Windows.Editors.XamNumericEditor();

                // Edit mode is started through the dispatcher so it runs after the grid has
                // finished activating the cell; no editor is started when the cell has no
                // presenter, for example when it is scrolled out of view.
                if (CellValuePresenter.FromCell(_cell.Record.Cells[cell]) != null)
                {
                    Dispatcher.BeginInvoke((Action)(() => ((ValuePresenter)CellValuePresenter.FromCell(_cell.Record.Cells[cell])).Editor.StartEditMode()));
                }
            }
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the _NoofWebFramesTextbox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _NoofWebFramesTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the _NoofTransWashBHDTextbox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _NoofTransWashBHDTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the _NoofLongWashBHDTextbox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _NoofLongWashBHDTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Handles the PreviewKeyDown event of the _NoofLongGirdersTextbox.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void _NoofLongGirdersTextbox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Method for ClearSelection 
        /// </summary>
        /// <param name="dataGrid"></param>
        private void ClearSelection(CsrsXamDataGrid dataGrid)
        {
            // Active and selected flags are cleared by hand before ClearAllSelected so the active
            // record does not stay highlighted; the command still runs for an empty grid.
            if (dataGrid.GetActiveDataRecord() >= 0 && dataGrid.Records.Count > 0)
            {
                SelectedCellCollection _cells = dataGrid.SelectedItems.Cells;
                foreach (Cell _cell in _cells)
                {
                    _cell.IsActive = false;
                    _cell.IsSelected = false;
                }

                if (dataGrid.Records.Count > dataGrid.GetActiveDataRecord())
                {
                    if (dataGrid.Records[dataGrid.GetActiveDataRecord()] != null)
                    {
                        dataGrid.Records[dataGrid.GetActiveDataRecord()].IsActive = false;
                        dataGrid.Records[dataGrid.GetActiveDataRecord()].IsSelected = false;
                    }
                }
            }

            dataGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        /// <summary>
        /// Focus entering the counter boxes or the open ratio grid drops the selection in the 3D
        /// points grid, so only one lower grid shows a selection.
        /// </summary>
        private void _dGOpenRatio_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClearSelection(_dGThreeDPoints);
        }

        private void _dGThreeDPoints_IsKeyboardFocusedChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ClearSelection(_dGOpenRatio);
        }

        /// <summary>
        /// A click on empty space below the splitter clears both lower grids.
        /// </summary>
        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClearSelection(_dGThreeDPoints);
            ClearSelection(_dGOpenRatio);
        }

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Minimum row heights follow the height of the last active view in the main region;
            // the cast result is used without a null check, so that region must hold an active
            // BaseView.
            BaseView _baseMainGrid = ServiceLocator.Current.GetInstance<Microsoft.Practices.Prism.Regions.IRegionManager>().Regions["MainContentRegion"].ActiveViews.LastOrDefault() as BaseView;
            _rowDGComp.MinHeight = _baseMainGrid.ActualHeight * ViewportConstants.ViewportBaseRowMinHeightRatio;
            TankTopGridRow.MinHeight = _baseMainGrid.ActualHeight * ViewportConstants.ViewportBaseRowMinHeightRatio;
        }

        private void _dGCampatment_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if ((sender as XamDataGrid).ActiveCell != null)
            {
                _dGCampatment.Focus();
            }
        }

        #endregion

        #endregion
    }
}
