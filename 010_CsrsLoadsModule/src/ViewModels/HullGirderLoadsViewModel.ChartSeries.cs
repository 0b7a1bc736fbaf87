/*
 * Builds and redraws the hull girder loads chart for this view model. Initialize fills the active
 * load item with strength and fatigue data and picks the run mode. Unless the model is a hull
 * form, it also fetches data and targets, then restores the load case selection. RefreshSeries
 * clears the chart and adds one scatter line series for each component and value type pair that
 * has accepted points in a selected load case, tracking the lowest and highest Y values as it
 * goes. ShowMidLocations then draws vertical marker lines through PlotMid and Plot, which span
 * those extremes. Plot keeps the aft and forward bulkhead positions in fields, and the
 * mid-of-mid-hold marker averages whatever values those fields last held.
 */
#region Namespaces
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using Csrs.CustomControls;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.LDCSDataAccessWrapper;
using Csrs.UserinterfaceUtil;
using Csrs.Common;
using Infragistics.Controls.Charts;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;

#endregion // Namespaces

namespace Csrs.LoadsModule.ViewModels
{
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        /// <summary>
        /// Maps series keys of the form name-dash-suffix to chart labels. Lookup ignores case under
        /// the current culture, so "vbm-before" also yields "Mv_FEM(Before)".
        /// </summary>
        private static readonly Dictionary<string, string> m_SeriesTitles = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase)
        {
            { "VBM-Before", "Mv_FEM(Before)" },
            { "VBM-After", "Mv_FEM(After)" },
            { "VSF-Before", "Qv_FEM(Before)" },
            { "VSF-After", "Qv_FEM(After)" },
            { "TM-Before", "Mt_FEM(Before)" },
            { "TM-After", "Mt_FEM(After)" },
            { "HSF-Before", "Qh_FEM(Before)" },
            { "HSF-After", "Qh_FEM(After)" },
            { "VBM-Target", "Mv-targ" },
            { "HBM-Target", "Mh-targ" },
            { "TM-Target", "Mwt-targ" },
            { "VSF_Aft-Target", "Qtarg-aft" },
            { "VSF_Fwd-Target", "Qtarg-fwd" },
            { "HBM-Before", "Mh_FEM(Before)" },
            { "HBM-After", "Mh_FEM(After)" },
            { "VL-Before", "fv(Before)" },
            { "VL-After", "fv(After)" },
            { "HL-Before", "fh" },
            { "AF-Before", "fl" }
        };

        #region Methods
        /// <summary>
        /// The order matters: the factory must exist before its strength and fatigue data are read,
        /// and the active item must be loaded before the run mode and selection are derived from
        /// it.
        /// </summary>
        private void Initialize()
        {
            m_logger.Log("Initializing in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);

            InitFactory();

            // The handler is attached before GetLoadsDataAndAddTargets sets IsStrength to false,
            // so that change can reach ActiveHullGirderLoadItem_PropertyChanged if the item raises
            // PropertyChanged for it.
            this.ActiveHullGirderLoadItem.PropertyChanged += ActiveHullGirderLoadItem_PropertyChanged;
            //Get Loads Data
            ActiveHullGirderLoadItem.SetLoadsData(Factory.StrengthLoadsData, true);
            // The same item receives both data sets; the flag is true for the strength set and
            // false for the fatigue set.
            ActiveHullGirderLoadItem.SetLoadsData(Factory.FatigueLoadsData, false);
            // The run mode mirrors IsStrength here, but GetLoadsDataAndAddTargets may reset both
            // to false afterwards.
            if (ActiveHullGirderLoadItem.IsStrength)
                AftToFwdEndsRunCalculations = true;
            else
                AftToFwdEndsRunCalculations = false;
            // The tab title is set before any data is fetched or plotted.
            SetLoadsDataTabTitle("Hull Girder Loads");

            // Hull form models skip this call, so neither the frame-screen PlotGraph nor the flag
            // reset happens for them.
            if (CurrentModel.modelTypeInfo.ModelType != Csrs.Common.CommonEntities.ModelType.HullForm)
                GetLoadsDataAndAddTargets();
            InitializeLoadsData();

            #region Activelistselectionchanges logic to set the data
            // Selection is restored only when UninitializeInD3Mode returns false.
            if (!UninitializeInD3Mode())
            {
                // Set the selected load case if there is one that should be selected
                if (ActiveHullGirderLoadItem.LoadSummaryDataList != null)
                {
                    // The summary list is copied into a new List rather than shared.
                    SelectedLoadCases = ActiveHullGirderLoadItem.LoadSummaryDataList.ToList<SelectableLoadCase>();
                }
                // When both lists exist, the bulkhead list replaces the summary list just
                // assigned, so the bulkhead cases win.
                if (ActiveHullGirderLoadItem.BulkheadLoadSummaryDataList != null)
                {
                    SelectedLoadCases = ActiveHullGirderLoadItem.BulkheadLoadSummaryDataList.ToList<SelectableLoadCase>();
                }
            }

            // The chart is redrawn here only when the no-selection flag is set.
            if (m_NoLoadCaseIsSelected)
            {
                // Now refresh the display.
                RefreshSeries();
            }
            #endregion
            // The end entry uses the same category and priority as the start entry, so the two can
            // be paired in the debug log.
            m_logger.Log("Initializing in HullGirderLoadsViewModel ended", Category.Debug, Priority.Medium);
        }

        /// <summary>
        /// A null or empty list is a no-op; otherwise every case in it has IsSelected cleared.
        /// </summary>
        private void DeselectLoadCases(List<SelectableLoadCase> lstLoadCases)
        {
            if (lstLoadCases != null && lstLoadCases.Count > 0)
            {
                foreach (SelectableLoadCase loadCase in lstLoadCases)
                {
                    
                        loadCase.IsSelected = false;
                    
                }
            }
        }

        /// <summary>
        /// Only an IsStrength change on a restricted item posts the strength check; all other
        /// property changes are ignored.
        /// </summary>
        private void ActiveHullGirderLoadItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("IsStrength") && !ActiveHullGirderLoadItem.IsUnrestricted)
            {
                // Post ModelState, Model's Session Information, IsUnrestricted flag to false.
                PostModelStateDataForStrengthCheck(true);
            }
        }

        /// <summary>
        /// Gets the loads data and adds targets
        /// </summary>
        private void GetLoadsDataAndAddTargets()
        {
            // If the model is in Frame Screen mode, it means that the data has already been retrieved for this 
            // tab, so in this case no need post/update and no need to get the data from DB, if the model transitions to 
            // Target screen from Input/Results/RCM. In frame screen there is no data to be refreshed as there are no
            // actions which would cause the data to be changed except for file type actions like save as, load which 
            // create new model or change the file which is already opened.
            if (IsInFrameScreenMode())
            {
                // In frame screen mode the graph is drawn from data already held, and the return
                // skips the flag reset below.
                PlotGraph();
                return;
            }

            HullGirderLoadItem hullGirderLoadItem = ActiveHullGirderLoadItem;
            // Outside frame screen mode both the run mode and IsStrength are set to false.
            AftToFwdEndsRunCalculations = false;
            hullGirderLoadItem.IsStrength = false;
        }

        private void pressureLoadCaseWindow_Closing(object sender, CancelEventArgs e)
        {
            // Closing the pressure load case window marks the grid as edited; the close is never
            // cancelled.
            DataGridEdited = true;
        }

        #region Charting related code Plotting load criteria
        /// <summary>
        /// Rebuilds every data series from scratch, then adds the min/max, marker and unit list
        /// overlays on top.
        /// </summary>
        public void RefreshSeries()
        {

            // Actual curves use this 10-on/2-off dash, Lower curves use the 15,4,3,5 pattern, and
            // every other value type gets a null DashArray.
            DoubleCollection solidLineDash = new DoubleCollection(new double[] { 10, 2 });

            DoubleCollection UnitListLineDash = new DoubleCollection(new double[] { 15, 4, 3, 5 });

            // Force, minimum and maximum are reset so that values from the previous draw cannot
            // leak into this one.
            HasForce = false;


            MinDataPoint = null;
            MaxDataPoint = null;
            CsrsXamDataChart chart = Chart;

            // Collects the distinct ids of the selected load cases for the bulkhead markers.
            List<int> LoadCaseIds = new List<int>();

            // The chart is cleared before any selection check, so with nothing selected it ends up
            // with only the overlay series.
            chart.Series.Clear();

            foreach (SelectableLoadCase lc in ActiveHullGirderLoadItem.LoadCaseList)
            {
                if (lc.IsSelected)
                {
                    if (!LoadCaseIds.Contains(lc.LoadCaseId))
                        LoadCaseIds.Add(lc.LoadCaseId);
                    // Every component and value type pair is tried, and the case's point list is
                    // rescanned for each pair. A series is only created when at least one accepted
                    // point matches.
                    foreach (ComponentNames cn in (ComponentNames[])Enum.GetValues(typeof(ComponentNames)))
                    {
                        foreach (ComponentValueType cvt in (ComponentValueType[])Enum.GetValues(typeof(ComponentValueType)))
                        {
                            var dataPoints = new ObservableCollection<DataPoint>();

                            foreach (DataPoint dp in lc.Datapoints)
                            {
                                if (dp.VLoadType == cvt && dp.CurveName == cn && dp.IsAccepted)
                                {
                                    #region SetMinMaxDatapoints

                                    if (MinDataPoint == null)
                                    {
                                        MinDataPoint = dp;
                                    }
                                    else
                                    {
                                        // After the first accepted point, a point can only become
                                        // the new minimum if it shares the current minimum's unit
                                        // type. For example, if the first point is Force with Y=5,
                                        // a later non-Force point with Y=-100 is ignored, while a
                                        // Force point with Y=2 takes its place.
                                        if (MinDataPoint.UnitType == dp.UnitType)
                                        {
                                            if (dp.YValue.CompareTo(MinDataPoint.YValue) < 0)
                                            {
                                                MinDataPoint = dp;
                                            }
                                        }

                                    }


                                    if (MaxDataPoint == null)
                                    {
                                        MaxDataPoint = dp;
                                    }
                                    else
                                    {
                                        // The maximum follows the same rule: only points with the
                                        // current maximum's unit type can replace it.
                                        if (MaxDataPoint.UnitType == dp.UnitType)
                                        {
                                            if (dp.YValue.CompareTo(MaxDataPoint.YValue) > 0)
                                            {
                                                MaxDataPoint = dp;
                                            }
                                        }


                                    }

                                    #endregion

                                    // The point's X value is overwritten with the position of its
                                    // frame, looked up by frame number in the Loads frame table.
                                    dp.XLValue = FrameTables.Instance.GetFrameTablesbyScreenId(FrameTablesByScreen.Loads).FrameLocations.FirstOrDefault(vr => vr.FrameNo == dp.Frame).Location.FramePosition;

                                    // Rounding uses Math.Round's default to-even rule, so 12.34567
                                    // becomes 12.346.
                                    dp.XLValue = Math.Round(dp.XLValue, 3);
                                    dataPoints.Add(dp);
                                }
                            }

                            #region Series of the accepted points
                            if (dataPoints.Count > 0)
                            {
                                // The middle point is flagged: index 2 for both five and four
                                // points, and index 0 for one point.
                                dataPoints[dataPoints.Count / 2].FirstPoint = true;
                                
                                // The colour key is derived from the component and the value type.
                                Brush seriesLineColor = GetSeriesColor(GetSeriesColorKey(cn, cvt), cn, cvt);

                                ScatterLineSeries series = new ScatterLineSeries
                                {
                                    DashArray = cvt == ComponentValueType.Actual ? solidLineDash
                                    : cvt == ComponentValueType.Lower ? UnitListLineDash
                                    : null,
                                    XMemberPath = "XLValue",
                                    YMemberPath = "YValue",
                                    Title = cn.ToString() + "-" + cvt.ToString(),
                                    ToolTip = chart.Resources["tooltip"],
                                    Brush = seriesLineColor,
                                    Thickness = 2,
                                    MarkerBrush = seriesLineColor,
                                    MarkerTemplate =
                                    cvt == ComponentValueType.Actual ? chart.Resources["markerTemplate"] as DataTemplate
                                    : cvt == ComponentValueType.Lower ? chart.Resources["TriangleMarkerTemplate"] as DataTemplate
                                    : chart.Resources["SquareMarkerTemplate"] as DataTemplate

                                };
                                (series).XAxis = chart.Axes["xlAxis"] as NumericXAxis;

                                // The axis is chosen from the first point's unit type. Force
                                // series go on yAxis and set HasForce; any other unit type goes on
                                // zAxis.
                                if (dataPoints[0].UnitType == Csrs.DataModel.Entities.UnitTypes.Force)
                                {
                                    HasForce = true;
                                    (series).YAxis = chart.Axes["yAxis"] as NumericYAxis;
                                    // CallToView is passed the name of the axis the series was
                                    // placed on.
                                    CallToView("yAxis");
                                }
                                else
                                {
                                    (series).YAxis = chart.Axes["zAxis"] as NumericYAxis;
                                    CallToView("zAxis");
                                }

                                // The series binds to the same DataPoint objects held by the load
                                // case, so the X values and flags set above stay on them.
                                series.ItemsSource = dataPoints;
                                chart.Series.Add(series);
                            }
                            #endregion
                        }
                    }
                }
            }

            // The overlays are drawn after every series, because the markers need the final
            // minimum and maximum.
            PlotMinMax();

            ShowMidLocations(Chart, LoadCaseIds);
            PlotWithUnitList();
        }

        /// <summary>
        /// Bulkhead markers for each selected case are drawn when IsMidMarkersShownInGraph is set.
        /// The mid-of-mid-hold marker is drawn when IsAftMidMarkersShownInGraph is set.
        /// </summary>
        private void ShowMidLocations(CsrsXamDataChart chart, List<int> LoadCaseIds)
        {
            m_logger.Log("Plotting Mid Points in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);

            if (IsMidMarkersShownInGraph)
            {
                PlotMid(chart, false, LoadCaseIds);
            }
            if (IsAftMidMarkersShownInGraph)
            {
                PlotMid(chart, true, null);
            }
            m_logger.Log("Plotting Mid Points in HullGirderLoadsViewModel ended", Category.Debug, Priority.Medium);
        }

        private void PlotMid(CsrsXamDataChart chart, bool isMid = false, List<int> LoadCaseIds = null)
        {
            // Titles are reset on each call, so duplicate suppression in Plot works within one
            // PlotMid call only.
            m_Titles = new List<string>();
            // With no accepted points the markers fall back to spanning Y 0 to 100. These
            // placeholders stay in the min and max properties afterwards.
            if (MinDataPoint == null)
                MinDataPoint = new DataPoint() { YValue = 0 };
            if (MaxDataPoint == null)
                MaxDataPoint = new DataPoint() { YValue = 100 };

            if (!isMid)
            {
                // Each case draws its forward marker, then its aft marker. Without ids, a single
                // forward lookup is made with a null id.
                if (LoadCaseIds != null && LoadCaseIds.Count > 0)
                {
                    foreach (int id in LoadCaseIds)
                    {
                        Plot(chart, isMid, id, false);
                        Plot(chart, isMid, id, true);
                    }
                }
                else
                    Plot(chart, isMid, null, false);
            }
            else if (isMid)
            {
                // The mid-of-mid-hold call uses the defaults: no id and not aft.
                Plot(chart, isMid);
            }
        }

        /// <summary>
        /// Draws one vertical marker line from the minimum to the maximum Y at a bulkhead or
        /// mid-hold position.
        /// </summary>
        private void Plot(CsrsXamDataChart chart, bool isMid, int? id = null, bool isAft = false)
        {
            int FrameNo = 0;

            FrameTableModel frames = FrameTables.Instance.GetFrameTablesbyScreenId(FrameTablesByScreen.Loads);

            double dataPoint = 0;

            var isSlop = false;


            // For a mid-of-mid-hold marker the frame number stays 0; otherwise the AFT row gives
            // the aft frame and the FWD row gives the forward frame of the given load case.
            // When no matching row exists for the load case, no marker is drawn.
            int? foundFrameNo = isMid ? 0 : isAft ? m_BalancingDTOsAdj.FirstOrDefault(o => o.LoadCaseId == id && o.AftOrFwdEndUnlimited == "AFT")?.AftFrameNo : m_BalancingDTOsAdj.FirstOrDefault(o => o.LoadCaseId == id && o.AftOrFwdEndUnlimited == "FWD")?.FwdFrameNo;
            // A case with no matching AFT or FWD row produces no marker.
            if (foundFrameNo == null) return;
            FrameNo = foundFrameNo.Value;

            if (!isMid)
            {
                // if either one is slop unlimited then chart label has to display Slop instead of Bhd
                isSlop = m_BalancingDTOsAdj.Any(o => o.LoadCaseId == id && o.AftOrFwdEndUnlimited == "SLOP");

                if (isAft)
                {
                    // First throws if the frame table has no entry for the frame number. The
                    // position is stored in the field before the duplicate check, so it is updated
                    // even when the marker itself is skipped.
                    m_MidAftLoc = frames.FrameLocations.First(vr => vr.FrameNo == FrameNo).Location.FramePosition;
                    dataPoint = m_MidAftLoc;
                }
                else
                {
                    m_MidFwdLoc = frames.FrameLocations.First(vr => vr.FrameNo == FrameNo).Location.FramePosition;
                    dataPoint = m_MidFwdLoc;
                }
            }
            else
                m_MidOfMidHold = (m_MidAftLoc + m_MidFwdLoc) / 2;
            // The aft marker reads "Xslp-aft" when the case has any SLOP row, otherwise
            // "Xbhd-aft". The forward marker is always "Xbhd-fwd".
            string title = isMid ? "Xmid" : isAft ? isSlop ? "Xslp-aft" : "Xbhd-aft" : "Xbhd-fwd";

            // Within one PlotMid call, only the first case's marker of each title is drawn. For
            // example, with two selected cases only one "Xbhd-fwd" line appears, while the stored
            // position follows the later case.
            if (m_Titles.Contains(title)) return;

            var dPs = new ObservableCollection<DataPoint>();

            // The two points share one X value, which gives a vertical line spanning the minimum
            // to maximum Y.
            dPs.Add(new DataPoint()
            {
                XLValue = (isMid) ? m_MidOfMidHold : dataPoint,
                YValue = MinDataPoint.YValue,
                BhdNo = FrameNo
            });

            dPs.Add(new DataPoint()
            {
                XLValue = (isMid) ? m_MidOfMidHold : dataPoint,
                YValue = MaxDataPoint.YValue,
                BhdNo = FrameNo
            });

            var series = new ScatterLineSeries()
            {
                XMemberPath = "XLValue",
                YMemberPath = "YValue",
                Title = title,
                ToolTip = isMid ? chart.Resources["MidOfMidHoldtooltip"] : chart.Resources["MidHoldtooltip"],
                Brush = new SolidColorBrush(Colors.Black),
                MarkerBrush = new SolidColorBrush(Colors.Black),
                MarkerTemplate = chart.Resources["markerTemplate"] as DataTemplate
            };

            m_Titles.Add(series.Title.ToString());

            // Unlike RefreshSeries, which assigns axes directly, the axes here are attached
            // through bindings.
            series.SetBinding(ScatterLineSeries.XAxisProperty, new Binding() { Source = chart.Axes["xlAxis"] });
            // The Y axis follows the minimum's unit type, which is the unit type of the first
            // accepted point, or the placeholder's when none exist.
            if (MinDataPoint.UnitType == Csrs.DataModel.Entities.UnitTypes.Force)
            {
                series.SetBinding(ScatterLineSeries.YAxisProperty, new Binding() { Source = chart.Axes["yAxis"] });
                CallToView("yAxis");
            }
            else
            {
                series.SetBinding(ScatterLineSeries.YAxisProperty, new Binding() { Source = chart.Axes["zAxis"] });
                CallToView("zAxis");
            }
            series.SetBinding(ScatterLineSeries.ItemsSourceProperty, new Binding() { Source = dPs });
            chart.Series.Add(series);
        }

        /// <summary>
        /// Returns the mapped label when the key is found, and otherwise returns the input
        /// unchanged; null comes back as null.
        /// </summary>
        private string GetSeriesTitle(string inputTitle)
        {
            string seriesTitle;
            if (inputTitle != null && m_SeriesTitles.TryGetValue(inputTitle, out seriesTitle))
                return seriesTitle;

            return inputTitle;
        }

        #endregion // Charting related code PlotTwoDataSeriesChart

        #endregion // Methods
    }
}
