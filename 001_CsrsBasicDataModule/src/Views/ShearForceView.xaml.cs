/*
 * Code-behind for a WPF view that builds a frame ruler and the chart x-axis ranges from the frame
 * table, and checks each row of the permissible shear-force grid. When the ruler loads, frame
 * spacings become ruler segments and both x-axes take their range from the last frame location.
 * The cell lost-focus, cell-load and Enter/Tab key handlers read a row's PermissibleSF item and,
 * when CurrentRoundLevel is 7 or more, compare the absolute harbour value with the absolute
 * envelope value. A smaller harbour value gets a blue border and an ignorable validation error
 * keyed by row; otherwise the border returns to the grid-line style and that error is removed. The
 * lost-focus and key paths then pass the row's frame number to the view model's Audit.
 */
#region using
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Infragistics.Controls.Charts;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
#endregion using

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for ShearForceView.xaml
    /// </summary>
    public partial class ShearForceView : BaseView
    {
        #region private variables
        //Initalised variables
        private bool m_isCollectionchanged;
        /// <summary>
        /// Start index of the last grid collection change. It is set by Records_CollectionChanged
        /// and read by FocusToCell when the grid loads, together with m_isCollectionchanged, which
        /// tells FocusToCell whether there is anything to focus.
        /// </summary>
        private int m_rowIndex;
        /// <summary>
        /// Typed copy of the DataContext, set in the ViewModel setter, so the handlers can call
        /// Audit without casting. It is null when the assigned model is of another type.
        /// </summary>
        private ShearForceViewModel m_ShearForceVM;
        /// <summary>
        /// Normal cell border: 2 units on the left edge only, drawn in the grid-line colour below.
        /// </summary>
        private Thickness Tk_ness_Filed_Setting = new Thickness(2, 0, 0, 0);
        /// <summary>
        /// Border width for the sky-blue style applied on a multi-click; 3 units on every side so
        /// it stands out from the 2-unit left-only normal border.
        /// </summary>
        private Thickness Tk_ness_SkyBlueColor_setting = new Thickness(3, 3, 3, 3);
        /// <summary>
        /// Border width for the blue style that marks a harbour value smaller than its envelope; 1
        /// unit on every side.
        /// </summary>
        private Thickness Tk_ness_DrakBlueColor_setting = new Thickness(1, 1, 1, 1);
        /// <summary>
        /// Parses grid_line_coloer_code into a new SolidColorBrush each time a border is reset to
        /// the normal style.
        /// </summary>
        private BrushConverter converter = new BrushConverter();
        private string grid_line_coloer_code = "#DCDBDC";
        #endregion private variables

        #region Constructor
        /// <summary>
        /// All wiring to the XAML elements and event handlers comes from InitializeComponent; the
        /// view model arrives later through the ViewModel property.
        /// </summary>
        public ShearForceView()
        {
            InitializeComponent();
        }
        #endregion Constructor

        #region Properties
        /// <summary>
        /// Unity injects the registration named "ShearForceViewModel" here. The getter and setter
        /// both go through DataContext, so XAML bindings and this property always see the same
        /// object.
        /// </summary>
        [Dependency("ShearForceViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
                // The as-cast leaves m_ShearForceVM null rather than throwing when the assigned
                // model is not a ShearForceViewModel.
                m_ShearForceVM = DataContext as ShearForceViewModel;
            }
        }
        #endregion Properties

        #region Method : Dependency Property Implementation

        #region Method : Initialize
        /// <summary>
        /// Empty body; it is kept only so callers that expect an Initialize step have one to call.
        /// </summary>
        public void Initialize()
        {
        }
        #endregion Method : Initialize
        #endregion Method : Dependency Property Implementation

        #region Method : Implementation

        #region Method : Records_CollectionChanged
        /// <summary>
        /// Records the position of the last grid change and raises the flag that lets the next
        /// FocusToCell call act. No focus change happens here; it waits for the grid's Loaded
        /// event.
        /// </summary>
        private void Records_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // NotifyCollectionChangedEventArgs reports -1 when no new items were involved, for
            // example on a removal or reset, and FocusToCell skips negative indexes.
            m_rowIndex = e.NewStartingIndex;
            m_isCollectionchanged = true;
        }
        #endregion Method : Records_CollectionChanged

        #region Method : hRuler_Loaded
        /// <summary>
        /// Times a single DrawRuler pass and logs the elapsed time under the Performance category
        /// at low priority, so slow ruler builds show up in the log.
        /// </summary>
        private void hRuler_Loaded(object sender, RoutedEventArgs e)
        {
              var Stopwatch = new System.Diagnostics.Stopwatch();
            Stopwatch.Start();
            DrawRuler(sender);
            Stopwatch.Stop();
            Logger.LogMessage(string.Format("{0} time - {1}", "Loads Shear Force Ruler Graphics Loading", Stopwatch.Elapsed), EnumCategory.Performance, EnumPriority.Low);
        }
        #endregion Method : hRuler_Loaded

        #region Method - Ruler Graphics
        /// <summary>
        /// Builds the ruler from the frame table singleton, the principal particulars singleton and
        /// the shear-force model in the "Root" container object. It sets the tick interval, the min
        /// and max frame numbers, one Frames segment per spacing, and the aft and fore
        /// perpendiculars, then sizes both chart x-axes. Each early return leaves the ruler with
        /// whatever settings were applied before it.
        /// </summary>
        private void DrawRuler(object sender)
        {
            FrameTableModel frameTable = null;
            PrincipleParticularsModel principlePart = null;
            ShearForceModel shearForce = null;

            int lastddlFrameId = 0;
            int ddlFrameId = 0;
            // The sender must be a CsrsMultiRuler; any other sender makes the cast throw out of
            // hRuler_Loaded.
            CsrsMultiRuler cr = (CsrsMultiRuler)sender;
            frameTable = FrameTableModel.Instance;
            principlePart = PrincipleParticularsModel.Instance;
            // The shear-force model is fetched only so a missing one stops the drawing below;
            // nothing else in this method reads it.
            shearForce = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShearForceModel;
            // Any missing source leaves the ruler and axes untouched.
            if (frameTable == null || principlePart == null || shearForce == null || frameTable.FrameSpacingCollection == null)
            {
                return;
            }

            // Number of spacing rows; it serves both as the empty check and as the list capacity
            // when the Frames list is created.
            lastddlFrameId = frameTable.FrameSpacingCollection.Count;

            if (lastddlFrameId <= 0)
            {
                return; //nothing to paint
            }

            // Major ticks are placed every 80 ruler units.
            CsrsMultiRuler.SetMajorTickInterval(cr, 80);
            // The ruler starts at the first spacing's starting frame number.
            CsrsMultiRuler.SetMinRuleValue(cr, Convert.ToInt32(frameTable.FrameSpacingCollection[0].AddedFrameNo));

            // The ruler ends at the last spacing's end frame when that is set, otherwise at its
            // starting frame. For example, a last spacing that starts at frame 120 with no end
            // gives a maximum of 120; the same spacing with an end of 150 gives 150.
            int last = (lastddlFrameId - 1);
            if (!frameTable.FrameSpacingCollection[last].EndFrame.Nvalue.HasValue)
            {
                CsrsMultiRuler.SetMaxRuleValue(cr, Convert.ToInt32(frameTable.FrameSpacingCollection[last].AddedFrameNo));
            }
            else
            {
                CsrsMultiRuler.SetMaxRuleValue(cr, Convert.ToInt32(frameTable.FrameSpacingCollection[last].EndFrame.Nvalue));
            }

            // Replaces any earlier segment list, so reloading the ruler does not add duplicate
            // segments.
            CsrsMultiRuler.SetFrames(cr, new List<Frames>(lastddlFrameId));

            // With no frame locations the method returns after the min and max values are set but
            // before any segments, perpendiculars or axis ranges are applied.
            if (frameTable.FrameLocationCollection != null && frameTable.FrameLocationCollection.Count > 0)
            {
                try
                {
                    // Finds the first frame location whose value is above zero. Its frame number,
                    // ddlFrameId, becomes the start of any spacing that contains it. If no value
                    // is positive, or a conversion throws and is swallowed, ddlFrameId stays 0.
                    FrameLocation frameLocation = frameTable.FrameLocationCollection.FirstOrDefault(p => Convert.ToDouble(p.FrameLocationValue) > 0);
                    if (frameLocation != null)
                    {
                        int frmIndex = frameTable.FrameLocationCollection.IndexOf(frameLocation);
                        // The index lookup returns the same object FirstOrDefault found, so this
                        // reads frameLocation.AddedFrameNo.
                        ddlFrameId = Convert.ToInt32(frameTable.FrameLocationCollection[frmIndex].AddedFrameNo);
                    }
                }
                catch (Exception) { }
            }
            else
            {
                return;
            }

            // One Frames segment per spacing, in collection order; the canvas width of each
            // segment comes from its FrameLocationValue.
            foreach (FrameSpacing s in frameTable.FrameSpacingCollection)
            {
                //apply  spacing,from frame and to frame
                double canvaswidth = Convert.ToDouble(s.FrameLocationValue);
                int from = Convert.ToInt32(s.AddedFrameNo);
                // A spacing with no end frame becomes a one-frame segment, so from equals to.
                int to = s.EndFrame.Nvalue.HasValue ? Convert.ToInt32(s.EndFrame.Nvalue) : from;
                // Moves a segment's start forward to the first positive-location frame when that
                // frame lies inside it. For example, ddlFrameId 3 with a spacing from 0 to 10
                // gives a segment from 3 to 10, while a spacing from 10 to 20 is left as it is.
                if (ddlFrameId >= from && ddlFrameId <= to)
                    from = ddlFrameId;

                // GetFrames returns the list set above, so each Add lands in the list the ruler
                // draws from.
                CsrsMultiRuler.GetFrames(cr).Add(new Frames(from, to, canvaswidth));
            }
            CsrsMultiRuler.SetAftPerpendicular(cr, Convert.ToDouble(principlePart.Aft));
            CsrsMultiRuler.SetForePerpendicular(cr, Convert.ToDouble(principlePart.Fore));
            // The attached-property setters alone may not trigger a redraw, so InvalidateVisual
            // forces the ruler to render with the new segments.
            cr.InvalidateVisual();
            // Both x-axes end at the last frame location value and are split into ten intervals.
            // For example, a last location of 250 gives a maximum of 250 with an interval of 25.
            // xAxissf copies both settings so the two charts stay aligned.
            xAxis.MaximumValue = Convert.ToDouble(frameTable.FrameLocationCollection.Last().FrameLocationValue);
            xAxis.Interval = xAxis.MaximumValue / 10;
            xAxissf.MaximumValue = xAxis.MaximumValue;
            xAxissf.Interval = xAxis.Interval;
        }

        #endregion Method - Ruler Graphics

        #region Method - dgPermissible_Loaded
        /// <summary>
        /// Each time the grid loads it subscribes to its records' collection changes, then focuses
        /// the row from the last recorded change, if any.
        /// </summary>
        private void dgPermissible_Loaded(object sender, RoutedEventArgs e)
        {
            dgPermissible.Records.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Records_CollectionChanged);
            FocusToCell(m_rowIndex);
        }
        #endregion Method - dgPermissible_Loaded

        #region Method - dgPermissible_RecordsInViewChanged
        /// <summary>
        /// Empty handler; it has no effect on the grid.
        /// </summary>
        private void dgPermissible_RecordsInViewChanged(object sender, RecordsInViewChangedEventArgs e)
        {
        }
        #endregion Method - dgPermissible_RecordsInViewChanged

        #region Method : FocusToCell
        /// <summary>
        /// Consumes the change flag, so focus moves once per collection change. The flag is cleared
        /// even when no record qualifies, which means a stale index is never reused.
        /// </summary>
        private void FocusToCell(int index)
        {
            if (!m_isCollectionchanged)
            {
                return;
            }
            m_isCollectionchanged = false;

            // Index -1, which means there was no new item, or an empty grid leaves focus where it
            // is.
            if (dgPermissible.Records != null && dgPermissible.Records.Count > 0 && index > -1)
            {
                // Activates the first cell of the changed record and then opens it for editing, so
                // the user can type straight into a newly added row.
                dgPermissible.ActiveCell = (dgPermissible.Records[index] as DataRecord).Cells[0];
                dgPermissible.ExecuteCommand(DataPresenterCommands.StartEditMode);
            }
        }
        #endregion Method : FocusToCell

        #region Method - dgPermissible_Delete
        /// <summary>
        /// dgPermissible_Delete
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgPermissible_Delete(object sender, CsrsRowDeletingEventArgs e)
        {
            // Forces a layout pass once a row deletion is raised, so the grid and its surroundings
            // are re-measured right away.
            this.UpdateLayout();
        }
        #endregion Method - dgPermissible_Delete

        #region Method - CsrsTabControl_SelectionChanged
        /// <summary>
        /// The tab control and the radio button both change what the three series titles show, so
        /// they share one refresh.
        /// </summary>
        private void CsrsTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshTitlesTBM();
        }
        #endregion Method - CsrsTabControl_SelectionChanged

        #region Method - rdSelected_Click
        private void rdSelected_Click(object sender, RoutedEventArgs e)
        {
            RefreshTitlesTBM();
        }
        #endregion Method - rdSelected_Click

        #region Method - RefreshTitlesTBM
        /// <summary>
        /// UpdateTarget reads each bound Title again from its source, so the three positive-series
        /// titles follow the current tab or radio choice. Each series must have a Title binding,
        /// because a missing one returns null and the call throws.
        /// </summary>
        private void RefreshTitlesTBM()
        {
            BindingOperations.GetBindingExpressionBase(QswPos, ScatterSeries.TitleProperty).UpdateTarget();
            BindingOperations.GetBindingExpressionBase(QwvPos, ScatterSeries.TitleProperty).UpdateTarget();
            BindingOperations.GetBindingExpressionBase(QTotalPos, ScatterSeries.TitleProperty).UpdateTarget();
        }
        #endregion Method - RefreshTitlesTBM

        #region Method - BaseView_SizeChanged
        /// <summary>
        /// Keeps the chart row and the grid row each at least half the height of the main content
        /// region. For example, a region 800 high gives minimum heights of 400 each.
        /// </summary>
        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            BaseView bv = ViewMapper.GetObject("MainContentRegion") as BaseView;
            ChartViewRow.MinHeight = bv.ActualHeight * 0.5;
            GridViewRow.MinHeight = bv.ActualHeight * 0.5;
        }
        #endregion Method - BaseView_SizeChanged

        #region Method - Datagridview Cell EventHandlers...

        #region Method - HarbourPos_GotFocus
        /// <summary>
        /// This handler and the other *_GotFocus handlers take mouse-button events. Each one
        /// forwards to the sky-blue highlight and ignores any exception, so a failed highlight
        /// never interrupts the click.
        /// </summary>
        private void HarbourPos_GotFocus(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridCellBorderBrushSkyBlueColorSetting(e);
            }
            catch { }
        }
        #endregion Method - HarbourPos_GotFocus

        #region Method - HarbourNeg_GotFocus
        private void HarbourNeg_GotFocus(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridCellBorderBrushSkyBlueColorSetting(e);
            }
            catch { }
        }
        #endregion Method - HarbourNeg_GotFocus

        #region Method - GridCellBorderBrushSettings

        #region Method - GridCellBorderBrushSkyBlueColorSetting
        /// <summary>
        /// Highlights the clicked control only on a double, triple or quadruple click; a single
        /// click leaves the border unchanged. Sources that are not Controls are ignored.
        /// </summary>
        private void GridCellBorderBrushSkyBlueColorSetting(MouseButtonEventArgs e)
        {
            Control src = e.Source as Control;
            if (src != null)
            {
                if (e.ClickCount == 2 || e.ClickCount == 3 || e.ClickCount == 4)
                {
                    src.BorderThickness = Tk_ness_SkyBlueColor_setting;
                    src.BorderBrush = Brushes.SkyBlue;
                }
            }
        }
        #endregion Method - GridCellBorderBrushSkyBlueColorSetting
        #endregion Method - GridCellBorderBrushSettings

        #region Method : SeagoingNeg_GotFocus
        private void SeagoingNeg_GotFocus(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridCellBorderBrushSkyBlueColorSetting(e);
            }
            catch { }
        }
        #endregion Method : SeagoingNeg_GotFocus

        #region Method : Offset_GotFocus
        private void Offset_GotFocus(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridCellBorderBrushSkyBlueColorSetting(e);
            }
            catch { }
        }
        #endregion Method : Offset_GotFocus

        #region Method : FrameNo_GotFocus
        private void FrameNo_GotFocus(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridCellBorderBrushSkyBlueColorSetting(e);
            }
            catch { }
        }
        #endregion Method : FrameNo_GotFocus

        #region Method : SeagoingPos_GotFocus
        private void SeagoingPos_GotFocus(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridCellBorderBrushSkyBlueColorSetting(e);
            }
            catch { }
        }
        #endregion Method : SeagoingPos_GotFocus

        #region Method : HarbourPos_OnCellLostFocus
        /// <summary>
        /// On leaving a harbour-positive cell, the row's PermissibleSF item is read from the event
        /// source. If a value is present and CurrentRoundLevel is 7 or more, the envelope check
        /// runs. If no value is present, the border is reset and, at the same level, any positive
        /// error for the row is removed. The frame number is then audited, and any exception, such
        /// as a source that is not a DataItemPresenter, is swallowed.
        /// </summary>
        private void HarbourPos_OnCellLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Control src = e.Source as Control;

                // The frame number is read before the branches so that both the error key and the
                // closing Audit call can use it.
                int frameNo = Convert.ToInt32(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);
                if (((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Positive.HasValue)
                {
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        HabourPositiveCellLostFocuss(e, src);
                    }
                    else
                    {
                        GridCellBorderBrushNormalColorSettings(src);
                    }
                }
                else
                {
                    // The row index here comes from sender, while the envelope path takes it from
                    // e.Source.
                    GridCellBorderBrushNormalColorSettings(src);
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        string _RowIndex = Convert.ToString(((DataItemPresenter)sender).Record.Index);
                        RemoverrorMessageHarbourPositiveValue(frameNo.ToString(), _RowIndex);
                    }
                }
                // Audit
                m_ShearForceVM.Audit(frameNo);
            }
            catch
            {
                //ignore
            }
        }
        #endregion Method : HarbourPos_OnCellLostFocus

        #region Method - GridCellBorderBrushSettings

        #region Method - GridCellBorderBrushNormalColorSettings
        /// <summary>
        /// Restores the normal cell look: a 2-unit left border in the grid-line colour. A null
        /// control is skipped.
        /// </summary>
        private void GridCellBorderBrushNormalColorSettings(Control src)
        {
            if (src != null)
            {
                src.BorderThickness = Tk_ness_Filed_Setting;
                src.BorderBrush = (SolidColorBrush)converter.ConvertFromString(grid_line_coloer_code);
            }
        }
        #endregion Method - GridCellBorderBrushNormalColorSettings

        #region Method - HabourPositiveCellLostFocuss
        /// <summary>
        /// Marks the cell blue and adds the positive error when the absolute harbour value is
        /// strictly below the absolute envelope value; otherwise it resets the border and removes
        /// the error. Example: -120 against 150 gives 120 &lt; 150, so the error is added; 150
        /// against -150 are equal, so it is removed. A null envelope converts to 0, and nothing is
        /// below 0.
        /// </summary>
        private void HabourPositiveCellLostFocuss(RoutedEventArgs e, Control src)
        {
            // src must be a DataItemPresenter; a null src throws here and the caller's catch
            // swallows it.
            string rowIndex = Convert.ToString(((DataItemPresenter)src).Record.Index);
            double DgPosValue = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Positive);
            double EnveloppSFPos = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).ENVELOPPESF_Qsw_Pos);
            string FrameNo = Convert.ToString(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);

            if (Math.Abs(DgPosValue) < Math.Abs(EnveloppSFPos))
            {
                GridCellBorderBrushDrakBlueSettings(src);
                AddErrorMessageHarbourPositiveValue(FrameNo, rowIndex);
            }
            else
            {
                GridCellBorderBrushNormalColorSettings(src);
                RemoverrorMessageHarbourPositiveValue(FrameNo, rowIndex);
            }
        }

        #endregion Method - HabourPositiveCellLostFocuss

        #region Method - GridCellBorderBrushDrakBlueSettings
        /// <summary>
        /// Applies the blue 1-unit border used to mark a harbour value smaller than its envelope.
        /// </summary>
        private void GridCellBorderBrushDrakBlueSettings(Control src)
        {
            if (src != null)
            {
                src.BorderThickness = Tk_ness_DrakBlueColor_setting;
                src.BorderBrush = Brushes.Blue;
            }
        }
        #endregion Method - GridCellBorderBrushDrakBlueSettings

        #endregion Method - GridCellBorderBrushSettings

        #region Method : FrameNo_OnCellLostFocus
        /// <summary>
        /// Leaving the frame-number cell resets that cell, then runs both the positive and the
        /// negative checks for the active row, whose cells 6 and 7 are styled, and finally audits
        /// the frame.
        /// </summary>
        private void FrameNo_OnCellLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                int frameNo = Convert.ToInt32(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);
                Control src = e.Source as Control;
                GridCellBorderBrushNormalColorSettings(src);
                seogoingPsotiveCellLostfocusMethod(e, src);
                SeagoingNegtiveOncellLossfocussMethod(e, src);

                // Audit
                m_ShearForceVM.Audit(frameNo);

            }
            catch
            {
                //ignore
            }
        }
        #endregion Method : FrameNo_OnCellLostFocus

        #region Method : Offset_OnCellLostFocus
        /// <summary>
        /// An offset edit only resets the cell border and audits the frame; no envelope check runs.
        /// </summary>
        private void Offset_OnCellLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                int frameNo = Convert.ToInt32(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);
                Control src = e.Source as Control;

                GridCellBorderBrushNormalColorSettings(src);
                // Audit
                m_ShearForceVM.Audit(frameNo);
            }
            catch
            {
                //ignore
            }
        }
        #endregion Method : Offset_OnCellLostFocus

        #region Method : SeagoingPos_OnCellLostFocus
        /// <summary>
        /// Resets the edited cell, runs the positive check, which styles cell 6 of the active row,
        /// and audits the frame. Exceptions are swallowed like in the other lost-focus handlers.
        /// </summary>
        private void SeagoingPos_OnCellLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Control src = e.Source as Control;
                GridCellBorderBrushNormalColorSettings(src);

                int frameNo = Convert.ToInt32(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);

                seogoingPsotiveCellLostfocusMethod(e, src);
                // Audit
                m_ShearForceVM.Audit(frameNo);
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Runs the positive envelope check only when Qsw_p_Positive has a value and
        /// CurrentRoundLevel is 7 or more. In every other case cell 6 of the active row goes back
        /// to the grid-line style, and any positive error already recorded is left in place.
        /// </summary>
        private void seogoingPsotiveCellLostfocusMethod(RoutedEventArgs e, Control src)
        {
            if (((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Positive.HasValue)
            {
                if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                {
                    SeagoingPositiveColumnLostFocus(e, src);
                }
                else
                {
                    CellHourbourPositiveGridLine();
                }
            }
            else
            {
                CellHourbourPositiveGridLine();
            }
        }

        /// <summary>
        /// Uses the same two values as HabourPositiveCellLostFocuss, but it styles cell 6 of the
        /// active record instead of src. The row index for the error key still comes from src.
        /// </summary>
        private void SeagoingPositiveColumnLostFocus(RoutedEventArgs e, Control src)
        {
            string rowIndex = Convert.ToString(((DataItemPresenter)src).Record.Index);
            double DG_Pos_value = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Positive);
            double Offset_Value = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).ENVELOPPESF_Qsw_Pos);
            string FrameNo = Convert.ToString(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);

            if (Math.Abs(DG_Pos_value) < Math.Abs(Offset_Value))
            {
                // Only the blue styling needs an active cell; the error is added even when there
                // is none.
                if (dgPermissible.ActiveCell != null && dgPermissible.Records.Count > 0)
                {
                    CellHourbourPositiveDrakBlueColor();
                }
                AddErrorMessageHarbourPositiveValue(FrameNo, rowIndex);
            }
            else
            {
                CellHourbourPositiveGridLine();
                RemoverrorMessageHarbourPositiveValue(FrameNo, rowIndex);
            }
        }
        #endregion Method : SeagoingPos_OnCellLostFocus

        #region Method - CellHourbourPositiveDrakBlueColor
        /// <summary>
        /// Paints cell 6 of the active record blue. It reads ActiveCell without a null check, so
        /// callers check ActiveCell first. A cell with no presenter, for example one that is
        /// scrolled out of view, is skipped.
        /// </summary>
        private void CellHourbourPositiveDrakBlueColor()
        {
            Cell dc = (dgPermissible.Records[((DataPresenterBase)dgPermissible).ActiveCell.Record.Index] as DataRecord).Cells[6];
            if (CellValuePresenter.FromCell(dc) != null)
            {
                CellValuePresenter.FromCell(dc).BorderBrush = Brushes.Blue;
                CellValuePresenter.FromCell(dc).BorderThickness = Tk_ness_DrakBlueColor_setting;
            }
        }
        #endregion Method - CellHourbourPositiveDrakBlueColor


        #region Method - CellHourbourPositiveGridLine
        /// <summary>
        /// Resets cell 6 of the active record to the grid-line style when there is an active cell
        /// and the grid has records.
        /// </summary>
        private void CellHourbourPositiveGridLine()
        {
            if (dgPermissible.ActiveCell != null && dgPermissible.Records.Count > 0)
            {
                Cell dc = (dgPermissible.Records[((DataPresenterBase)dgPermissible).ActiveCell.Record.Index] as DataRecord).Cells[6];
                if (CellValuePresenter.FromCell(dc) != null)
                {
                    CellValuePresenter.FromCell(dc).BorderBrush = (SolidColorBrush)converter.ConvertFromString(grid_line_coloer_code);
                    CellValuePresenter.FromCell(dc).BorderThickness = Tk_ness_Filed_Setting;
                }
            }
        }
        #endregion Method - CellHourbourPositiveGridLine

        #region Method : seagoingNeg_OnCellLostFocus
        /// <summary>
        /// The negative counterpart of SeagoingPos_OnCellLostFocus. It resets the edited cell, runs
        /// the negative check against cell 7 of the active row, and audits the frame.
        /// </summary>
        private void SeagoingNeg_OnCellLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Control src = e.Source as Control;
                GridCellBorderBrushNormalColorSettings(src);
                int frameNo = Convert.ToInt32(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);

                SeagoingNegtiveOncellLossfocussMethod(e, src);
                // Audit
                m_ShearForceVM.Audit(frameNo);
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Runs the negative envelope check only when Qsw_p_Neg has a value and CurrentRoundLevel
        /// is 7 or more; otherwise cell 7 of the active row goes back to the grid-line style.
        /// </summary>
        private void SeagoingNegtiveOncellLossfocussMethod(RoutedEventArgs e, Control src)
        {
            if (((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Neg.HasValue)
            {
                if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                {
                    SeagoingNegativeCellLostFocuss(e, src);
                }
                else
                {
                    CellHarbourNegativeGridLineColor();
                }
            }
            else
            {
                CellHarbourNegativeGridLineColor();
            }
        }

        /// <summary>
        /// Compares |Qsw_p_Neg| with |ENVELOPPESF_Qsw_Neg|. Unlike the positive path, both the blue
        /// styling and the error are applied only when an active cell exists, while the
        /// reset-and-remove branch runs unconditionally.
        /// </summary>
        private void SeagoingNegativeCellLostFocuss(RoutedEventArgs e, Control src)
        {
            double DG_Neg_value = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Neg);
            double Offset_Value = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).ENVELOPPESF_Qsw_Neg);
            string FrameNo = Convert.ToString(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);
            string RowNo = Convert.ToString(((DataItemPresenter)src).Record.Index);

            if (Math.Abs(DG_Neg_value) < Math.Abs(Offset_Value))
            {
                if (dgPermissible.ActiveCell != null && dgPermissible.Records.Count > 0)
                {
                    CellHarbourNegativeDarkBlueColor();
                    AddErrorMessageHarbourNegativeValue(FrameNo, RowNo);
                }
            }
            else
            {
                CellHarbourNegativeGridLineColor();
                RemoveErrorMessageHarbourNegativeValue(FrameNo, RowNo);
            }
        }
        #endregion Method : seagoingNeg_OnCellLostFocus

        #region Method - CellHarbourNegativeDarkBlueColor
        /// <summary>
        /// Paints cell 7 of the active record blue. Like the positive version, it needs a non-null
        /// ActiveCell, which callers check.
        /// </summary>
        private void CellHarbourNegativeDarkBlueColor()
        {
            Cell dc = (dgPermissible.Records[((DataPresenterBase)dgPermissible).ActiveCell.Record.Index] as DataRecord).Cells[7];
            CellValuePresenter cp = CellValuePresenter.FromCell(dc);
            if (CellValuePresenter.FromCell(dc) != null)
            {
                CellValuePresenter.FromCell(dc).BorderBrush = Brushes.Blue;
                CellValuePresenter.FromCell(dc).BorderThickness = Tk_ness_DrakBlueColor_setting;
            }
        }
        #endregion Method - CellHarbourNegativeDarkBlueColor

        #region Method - CellHarbourNegativeGridLineColor
        /// <summary>
        /// Resets cell 7 of the active record to the grid-line style, guarded by an active cell and
        /// a non-empty grid.
        /// </summary>
        private void CellHarbourNegativeGridLineColor()
        {
            if (dgPermissible.ActiveCell != null && dgPermissible.Records.Count > 0)
            {
                Cell dc = (dgPermissible.Records[((DataPresenterBase)dgPermissible).ActiveCell.Record.Index] as DataRecord).Cells[7];
                if (CellValuePresenter.FromCell(dc) != null)
                {
                    CellValuePresenter.FromCell(dc).BorderBrush = (SolidColorBrush)converter.ConvertFromString(grid_line_coloer_code);
                    CellValuePresenter.FromCell(dc).BorderThickness = Tk_ness_Filed_Setting;
                }
            }
        }
        #endregion Method - CellHarbourNegativeGridLineColor

        #region Method : HarbourNeg_OnCellLostFocus
        /// <summary>
        /// The negative counterpart of HarbourPos_OnCellLostFocus. The flow is the same, but it
        /// uses Qsw_p_Neg, the negative envelope and the negative error key.
        /// </summary>
        private void HarbourNeg_OnCellLostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                Control src = e.Source as Control;
                int frameNo = Convert.ToInt32(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);
                if (((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Neg.HasValue)
                {
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        HarbourNegativeCellLostFocussEvent(e, src);
                    }
                    else
                    {
                        GridCellBorderBrushNormalColorSettings(src);
                    }
                }
                else
                {
                    GridCellBorderBrushNormalColorSettings(src);
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        string _RowIndex = Convert.ToString(((DataItemPresenter)sender).Record.Index);
                        RemoveErrorMessageHarbourNegativeValue(frameNo.ToString(), _RowIndex);
                    }
                }

                // Audit
                m_ShearForceVM.Audit(frameNo);
            }
            catch
            {
                //ignore
            }
        }
        #endregion Method : HarbourNeg_OnCellLostFocus

        #region Method - HarbourNegativeCellLostFocussEvent
        /// <summary>
        /// Example: Qsw_p_Neg -80 with an envelope of -100 gives 80 &lt; 100, so the cell turns
        /// blue and the negative error is added for the row. -100 against -100 is not strictly
        /// less, so the border is reset and the error removed.
        /// </summary>
        private void HarbourNegativeCellLostFocussEvent(RoutedEventArgs e, Control src)
        {
            string rowIndex = Convert.ToString(((DataItemPresenter)src).Record.Index);
            double DgNegValue = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).Qsw_p_Neg);
            double EnveloppeSFNeg = Convert.ToDouble(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).ENVELOPPESF_Qsw_Neg);
            string FrameNo = Convert.ToString(((PermissibleSF)((DataItemPresenter)e.Source).Record.DataItem).FrameNo);

            if (Math.Abs(DgNegValue) < Math.Abs(EnveloppeSFNeg))
            {
                GridCellBorderBrushDrakBlueSettings(src);
                AddErrorMessageHarbourNegativeValue(FrameNo, rowIndex);
            }
            else
            {
                GridCellBorderBrushNormalColorSettings(src);
                RemoveErrorMessageHarbourNegativeValue(FrameNo, rowIndex);
            }
        }
        #endregion Method - HarbourNegativeCellLostFocussEvent

        #region Method : HarbourNeg_OnCellLoad
        /// <summary>
        /// Runs as a harbour-negative cell loads, so recycled or newly realized cells show the
        /// current check result. Errors are added or removed on load as well as on edit. The event
        /// args must be RoutedEventArgs whose source's DataContext is a DataRecord; otherwise the
        /// cast throws and the exception is swallowed.
        /// </summary>
        private void HarbourNeg_OnCellLoad(object sender, EventArgs e)
        {
            try
            {
                // A record with no data item, such as an empty row, gets no styling and no error
                // change.
                if (((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem) != null)
                {
                    if (((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).Qsw_p_Neg.HasValue)
                    {
                        if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                        {
                            HarbourNegativeColumnOnCellLoadEvent(e, sender);
                        }
                        else
                        {
                            GridCellBorderBrushNormalColorSettingForOncellLoad(e);
                        }
                    }
                    else
                    {
                        GridCellBorderBrushNormalColorSettingForOncellLoad(e);

                        if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                        {
                            string _RowIndex = Convert.ToString(((DataItemPresenter)sender).Record.Index);
                            string _FrameNo1 = Convert.ToString(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).FrameNo);
                            RemoveErrorMessageHarbourNegativeValue(_FrameNo1, _RowIndex);
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
        }

        #region Method - GridCellBorderBrushNormalColorSettingForOncellLoad
        /// <summary>
        /// Load-time version of the normal border reset; it takes the styled control from the event
        /// source because no Control is passed in.
        /// </summary>
        private void GridCellBorderBrushNormalColorSettingForOncellLoad(EventArgs e)
        {
            ((Control)((RoutedEventArgs)e).Source).BorderBrush = (SolidColorBrush)converter.ConvertFromString(grid_line_coloer_code);
            ((Control)((RoutedEventArgs)e).Source).BorderThickness = Tk_ness_Filed_Setting;
        }
        #endregion Method - GridCellBorderBrushNormalColorSettingForOncellLoad

        #region Method - HarbourNegativeColumnOnCellLoadEvent
        /// <summary>
        /// Load-time version of the negative check. The item comes from the source's DataRecord and
        /// the row index from sender, and the blue or normal style is applied to the loading cell
        /// itself.
        /// </summary>
        private void HarbourNegativeColumnOnCellLoadEvent(EventArgs e, object sender)
        {
            string rowIndex = Convert.ToString(((DataItemPresenter)sender).Record.Index);
            double DgNegValue = Convert.ToDouble(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).Qsw_p_Neg);
            double EnveloppeSFNeg = Convert.ToDouble(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).ENVELOPPESF_Qsw_Neg);
            string FrameNo = Convert.ToString(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).FrameNo);
            // Only the order of reset and removal differs from the lost-focus version; the outcome
            // is the same.
            if (Math.Abs(DgNegValue) < Math.Abs(EnveloppeSFNeg))
            {
                GridCellBorderBrushDarkBlueSettingForOncellLoad(e);
                AddErrorMessageHarbourNegativeValue(FrameNo, rowIndex);
            }
            else
            {
                RemoveErrorMessageHarbourNegativeValue(FrameNo, rowIndex);
                GridCellBorderBrushNormalColorSettingForOncellLoad(e);
            }
        }
        #endregion Method - HarbourNegativeColumnOnCellLoadEvent
        #endregion Method : HarbourNeg_OnCellLoad

        #region Method - GridCellBorderBrushDarkBlueSettingForOncellLoad
        /// <summary>
        /// Applies the dark-blue error style, the same style
        /// GridCellBorderBrushDrakBlueSettings applies on lost focus.
        /// </summary>
        private void GridCellBorderBrushDarkBlueSettingForOncellLoad(EventArgs e)
        {
            ((Control)((RoutedEventArgs)e).Source).BorderBrush = Brushes.Blue;
            ((Control)((RoutedEventArgs)e).Source).BorderThickness = Tk_ness_DrakBlueColor_setting;
        }
        #endregion Method - GridCellBorderBrushDarkBlueSettingForOncellLoad

        #region Method : HarbourPos_OnCellLoad
        /// <summary>
        /// Load-time counterpart for the harbour-positive column. It follows the same branches as
        /// HarbourNeg_OnCellLoad, using Qsw_p_Positive and the positive error key.
        /// </summary>
        private void HarbourPos_OnCellLoad(object sender, EventArgs e)
        {
            try
            {
                if (((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem) != null)
                {
                    if (((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).Qsw_p_Positive.HasValue)
                    {
                        if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                        {
                            HarbourPostiveOncellLoadEvent(e, sender);
                        }
                        else
                        {
                            GridCellBorderBrushNormalColorSettingForOncellLoad(e);
                        }
                    }
                    else
                    {
                        GridCellBorderBrushNormalColorSettingForOncellLoad(e);
                        if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                        {
                            string _RowIndex = Convert.ToString(((DataItemPresenter)sender).Record.Index);
                            string _FrameNo1 = Convert.ToString(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).FrameNo);
                            RemoverrorMessageHarbourPositiveValue(_FrameNo1, _RowIndex);
                        }
                    }
                }
            }
            catch
            {
                //ignore
            }
        }

        #region Method - HarbourPostiveOncellLoadEvent
        /// <summary>
        /// Example: Qsw_p_Positive 90 against an envelope of 100 gives 90 &lt; 100, so the loading
        /// cell is painted blue and the positive error is added. 100 against 100 resets the cell
        /// and removes the error.
        /// </summary>
        private void HarbourPostiveOncellLoadEvent(EventArgs e, object sender)
        {
            string rowIndex = Convert.ToString(((DataItemPresenter)sender).Record.Index);
            double DGPosValue = Convert.ToDouble(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).Qsw_p_Positive);
            double EnveloppSFPos = Convert.ToDouble(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).ENVELOPPESF_Qsw_Pos);
            string FrameNo = Convert.ToString(((PermissibleSF)((DataRecord)((FrameworkElement)((RoutedEventArgs)e).Source).DataContext).DataItem).FrameNo);
            if (Math.Abs(DGPosValue) < Math.Abs(EnveloppSFPos))
            {
                GridCellBorderBrushDarkBlueSettingForOncellLoad(e);
                AddErrorMessageHarbourPositiveValue(FrameNo, rowIndex);
            }
            else
            {
                RemoverrorMessageHarbourPositiveValue(FrameNo, rowIndex);
                GridCellBorderBrushNormalColorSettingForOncellLoad(e);
            }
        }
        #endregion Method - HarbourPostiveOncellLoadEvent
        #endregion Method : HarbourPos_OnCellLoad

        #region Method - BaseView_Loaded
        /// <summary>
        /// The permissible shear-force tab takes focus as soon as the view loads.
        /// </summary>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            TabItemPermissibleSWSF.Focus();
        }
        #endregion Method - BaseView_Loaded

        #region Method - GetGrid
        /// <summary>
        /// Exposes the grid container through the BaseView contract.
        /// </summary>
        public override ContentControl GetGrid()
        {
            return Grid;
        }
        #endregion Method - GetGrid

        #region Method - GetViewer
        /// <summary>
        /// Exposes the chart container through the BaseView contract.
        /// </summary>
        public override ContentControl GetViewer()
        {
            return Chart;
        }
        #endregion Method - GetViewer

        #region Method - AddErrorMessageHarbourPositiveValue
        /// <summary>
        /// Adds one positive-envelope error for a row. The key combines a column tag with the row
        /// index, and the message names the frame. For row 3 at frame 42 the key ends in "_RowNo_3"
        /// and the message contains "Frame No  42". Earlier copies are cleared first, so repeated
        /// checks of a row do not pile up errors.
        /// </summary>
        private void AddErrorMessageHarbourPositiveValue(string _FrameNo, string _RowNo)
        {
            string ErrorMsg = "";
            // First removes the error by handing RemoveError a freshly built error with the same
            // key and message.
            RemoverrorMessageHarbourPositiveValue(_FrameNo, _RowNo);
            ErrorMsg = "";
            ErrorMsg = "The permissible vertical SWSF in Harbour/Sheltered, Qsw-p(Pos), at the Frame No  " + _FrameNo + " does not envelop the permissible vertical SWSF in Seagoing, Qsw(Pos)";
            // Then removes any remaining error whose ErrorValidatorCol equals this exact message,
            // which covers copies of the same frame's error stored under a different row key.
            IEnumerable<CsrsValidationError> errors = GetErrors().Where(Err => Err.ErrorValidatorCol.Equals(ErrorMsg));
            foreach (CsrsValidationError Err in errors)
            {
                RemoveError(Err);
            }
            // The error is added only if no error with this message survives the removals above.
            if (GetErrors().Where(p => p.ErrorValidatorCol.Equals(ErrorMsg)).Count() == 0)
            {
                // Built as an ignorable model-validator error on "ShearForceModel".
                // RemoverrorMessageHarbourPositiveValue must build the same key and message text
                // for its removal to match.
                CsrsValidationError csval = new CsrsValidationError("BasicData_PermissibleSWSF_Qsw-p(Pos)_RowNo_" + _RowNo, null, ErrorMsg, "ShearForceModel", false, EnumErrorType.Ignorable, EnumErrorCategory.ModelValidator, null, "Clsname_Permissible_SWSF");
                AddError(csval);
            }
        }
        #endregion Method - AddErrorMessageHarbourPositiveValue

        #region Method - RemoverrorMessageHarbourPositiveValue
        /// <summary>
        /// Removes the positive-envelope error for a row by passing RemoveError an error built with
        /// the same arguments as AddErrorMessageHarbourPositiveValue. Changing the key or message
        /// text in only one of the two methods would leave stale errors behind.
        /// </summary>
        private void RemoverrorMessageHarbourPositiveValue(string _FrameNo, string _RowNo)
        {
            string ErrorMsg = "";
            CsrsValidationError csval;
            ErrorMsg = "The permissible vertical SWSF in Harbour/Sheltered, Qsw-p(Pos), at the Frame No  " + _FrameNo + " does not envelop the permissible vertical SWSF in Seagoing, Qsw(Pos)";
            csval = new CsrsValidationError("BasicData_PermissibleSWSF_Qsw-p(Pos)_RowNo_" + _RowNo, null, ErrorMsg, "ShearForceModel", false, EnumErrorType.Ignorable, EnumErrorCategory.ModelValidator, null, "Clsname_Permissible_SWSF");
            RemoveError(csval);
        }

        #endregion Method - RemoverrorMessageHarbourPositiveValue

        #region Method - AddErrorMessageHarbourNegativeValue
        /// <summary>
        /// The negative counterpart of AddErrorMessageHarbourPositiveValue. It uses the Qsw-p(Neg)
        /// key tag and message and follows the same remove-then-add steps, so a row has at most one
        /// such error.
        /// </summary>
        private void AddErrorMessageHarbourNegativeValue(string _FrameNo, string _RowNo)
        {
            string ErrorMsg = "";
            RemoveErrorMessageHarbourNegativeValue(_FrameNo, _RowNo);
            ErrorMsg = "";
            ErrorMsg = "The permissible vertical SWSF in Harbour/Sheltered, Qsw-p(Neg), at the Frame No  " + _FrameNo + " does not envelop the permissible vertical SWSF in Seagoing, Qsw(Neg)";
            IEnumerable<CsrsValidationError> errors = GetErrors().Where(Err => Err.ErrorValidatorCol.Equals(ErrorMsg));
            foreach (CsrsValidationError Err in errors)
            {
                RemoveError(Err);
            }
            if (GetErrors().Where(p => p.ErrorValidatorCol.Equals(ErrorMsg)).Count() == 0)
            {
                // The key and message must stay identical to those in
                // RemoveErrorMessageHarbourNegativeValue.
                CsrsValidationError csval = new CsrsValidationError("BasicData_PermissibleSWSF_Qsw-p(Neg)_RowNo_" + _RowNo, null, ErrorMsg, "ShearForceModel", false, EnumErrorType.Ignorable, EnumErrorCategory.ModelValidator, null, "Clsname_Permissible_SWSF");
                AddError(csval);
            }
        }
        #endregion Method - AddErrorMessageHarbourNegativeValue

        #region Method - RemoveErrorMessageHarbourNegativeValue
        /// <summary>
        /// Removes the negative-envelope error for a row, built with the same arguments as
        /// AddErrorMessageHarbourNegativeValue.
        /// </summary>
        private void RemoveErrorMessageHarbourNegativeValue(string _FrameNo, string _RowNo)
        {
            string ErrorMsg = "";
            CsrsValidationError csval;
            ErrorMsg = "The permissible vertical SWSF in Harbour/Sheltered, Qsw-p(Neg), at the Frame No  " + _FrameNo + " does not envelop the permissible vertical SWSF in Seagoing, Qsw(Neg)";
            csval = new CsrsValidationError("BasicData_PermissibleSWSF_Qsw-p(Neg)_RowNo_" + _RowNo, null, ErrorMsg, "ShearForceModel", false, EnumErrorType.Ignorable, EnumErrorCategory.ModelValidator, null, "Clsname_Permissible_SWSF");
            RemoveError(csval);
        }

        #endregion Method - RemoveErrorMessageHarbourNegativeValue

        #region Method - dgPermissible_PreviewKeyDown
        /// <summary>
        /// Enter and Tab run the envelope check for the active cell, but only when
        /// CurrentRoundLevel is 7 or more. The event is not marked handled, so the grid still
        /// processes the key.
        /// </summary>
        private void dgPermissible_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.Tab)
                if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    HourbourGridCellPropertyChanged();
        }

        #region Method - HourbourGridCellPropertyChanged
        /// <summary>
        /// Routes the check by the active cell's field name: "dgQswPos" goes to the positive check
        /// and "dgQswNeg" to the negative one; other fields are ignored. Exceptions are swallowed.
        /// </summary>
        private void HourbourGridCellPropertyChanged()
        {
            try
            {
                if (dgPermissible.ActiveCell != null)
                {
                    int selectedrowIndex = dgPermissible.ActiveCell.Record.Index;
                    if (dgPermissible.ActiveCell.Field.Name == "dgQswPos")
                    {
                        HoirbourValidatePositiveColumnCells(selectedrowIndex);
                    }
                    else if (dgPermissible.ActiveCell.Field.Name == "dgQswNeg")
                    {
                        HourbourValidateNegativeColumnCells(selectedrowIndex);
                    }
                }
            }
            catch { }
        }
        #endregion Method - HourbourGridCellPropertyChanged

        #region Method - HourbourValidateNegativeColumnCells
        /// <summary>
        /// Key-path negative check read straight from the grid cells. Cell 7 is the harbour value,
        /// cell 4 the envelope and cell 0 the frame number. An empty cell 7 skips the check and the
        /// audit.
        /// </summary>
        private void HourbourValidateNegativeColumnCells(int RowIndex)
        {
            if (((DataRecord)dgPermissible.Records[RowIndex]).Cells[7].Value != null)
            {
                double DG_Neg_value = Convert.ToDouble(((DataRecord)dgPermissible.Records[RowIndex]).Cells[7].Value);
                double Offset_Value = Convert.ToDouble(((DataRecord)dgPermissible.Records[RowIndex]).Cells[4].Value);
                string FrameNo = Convert.ToString(((DataRecord)dgPermissible.Records[RowIndex]).Cells[0].Value);
                // Example: cell 7 of -50 and cell 4 of 60 give 50 < 60, so the negative error is
                // added for this row index; 60 against 60 removes it.
                if (Math.Abs(DG_Neg_value) < Math.Abs(Offset_Value))
                {
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        CellHarbourNegativeGridLineColor();
                        AddErrorMessageHarbourNegativeValue(FrameNo, RowIndex.ToString());
                    }
                }
                else
                {
                    CellHarbourNegativeGridLineColor();
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        RemoveErrorMessageHarbourNegativeValue(FrameNo, RowIndex.ToString());
                    }
                }
                // Audits the row's frame even when no error changed; cell 0 must hold a value
                // Convert.ToInt32 can read, or the call throws into the caller's catch.
                m_ShearForceVM.Audit(Convert.ToInt32(FrameNo));
            }
        }
        #endregion Method - HourbourValidateNegativeColumnCells

        #region Method - HourbourValidatePositiveColumnCells
        /// <summary>
        /// Key-path positive check. Cell 6 is the harbour value, cell 3 the envelope and cell 0 the
        /// frame number. A value below the envelope paints cell 6 of the active record blue and
        /// adds the positive error; otherwise it resets that cell and removes the error.
        /// </summary>
        private void HoirbourValidatePositiveColumnCells(int RowIndex)
        {
            if (((DataRecord)dgPermissible.Records[RowIndex]).Cells[6].Value != null)
            {
                // Example: cell 6 of 70 and cell 3 of -90 give 70 < 90, so the cell turns blue and
                // the error is added for this row index.
                double DG_Pos_value = Convert.ToDouble(((DataRecord)dgPermissible.Records[RowIndex]).Cells[6].Value);
                double Offset_Value = Convert.ToDouble(((DataRecord)dgPermissible.Records[RowIndex]).Cells[3].Value);
                string FrameNo = Convert.ToString(((DataRecord)dgPermissible.Records[RowIndex]).Cells[0].Value);
                if (Math.Abs(DG_Pos_value) < Math.Abs(Offset_Value))
                {
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        CellHourbourPositiveDrakBlueColor();
                        AddErrorMessageHarbourPositiveValue(FrameNo, RowIndex.ToString());
                    }

                }
                else
                {
                    CellHourbourPositiveGridLine();
                    if (Convert.ToInt16(CurrentMachineEnvironment.CurrentRoundLevel) >= 7)
                    {
                        RemoverrorMessageHarbourPositiveValue(FrameNo, RowIndex.ToString());
                    }
                }
                // Audits the frame after every check that ran, just as the lost-focus handlers do.
                m_ShearForceVM.Audit(Convert.ToInt32(FrameNo));
            }
        }
        #endregion Method - HourbourValidatePositiveColumnCells

        #endregion Method - dgPermissible_PreviewKeyDown

        #endregion Method - Datagridview Cell EventHandlers...

        #endregion Method : Implementation
    }
}
