/*
 * Builds hull girder load charts for a report, one plot per load case. For each load case in the
 * report's primary HGL selection and then its secondary selection, it selects only that case in
 * the HGL view model and turns on verification, allowable-limit, ratio and min/max display. It
 * then asks ChartViewModel to plot the curves under a name built from the load case id. The
 * ViewModel setter has to run before the other methods because it gives the view model the chart
 * control and a callback, and sets the DataContext. When an axis name arrives, the ruler is
 * aligned and offset by that axis's label extent, redrawn, and the grid is captured as a 96 dpi
 * image.
 */
namespace Csrs.ReportUIModule.View
{
    using Csrs.CustomControls;
    using Csrs.Common.Base;
    using Csrs.Common.Interfaces;
    using Csrs.DataModel.Entities;
    using Csrs.LoadsModule.ViewModels;
    using Csrs.ReportUIModule.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Imaging;
    using Microsoft.Practices.Unity;

    public partial class ChartHGL : BaseView
    {
        private ChartViewModel m_ChartViewModel;
        /// <summary>
        /// Holds the distinct axis names received by CallFromViewModel. For a non-z axis, a count
        /// of one puts the ruler on the right; any higher count puts it on the left.
        /// </summary>
        private List<string> m_lstStrAxis = new List<string>();
        /// <summary>
        /// Set by HGLRuler_Initialized. While it is null, UpdateChartRuler and CallFromViewModel do
        /// nothing.
        /// </summary>
        CsrsMultiRuler HGLRuler;

        public ChartHGL()
        {
            InitializeComponent();
        }

        [Dependency("ChartViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)m_ChartViewModel; }
            set
            {
                // The injected value must be a ChartViewModel, because the lines that follow
                // dereference the result of this cast.
                m_ChartViewModel = value as ChartViewModel;
                m_ChartViewModel.Chart = chart;
                m_ChartViewModel.CallToView = new Action<object>(this.CalledFromViewModel);
                Setbinding();
                // The DataContext is assigned last, after the view model has been wired to the
                // chart and the callback.
                this.DataContext = m_ChartViewModel;
            }
        }

        private void FirePlot()
        {
            m_ChartViewModel.FillHGLCurvesforChartReport();
        }

        private void Capture()
        {
            BitmapSource img = BitmapImage.Instance.ConvertToImage(_MainGrid, 96, 96);
            m_ChartViewModel.UpdateImageforReport(img);
        }

        private void SetOptionsForChart()
        {
            ReportHGLModel hglReportOptions = m_ChartViewModel.ReportData.HGLReportOptions;
            // Each list is cleared before it is refilled from the BalDTOList entries whose
            // LoadCaseId is selected. Without the clear, calling this once per load case would
            // pile up duplicates.
            hglReportOptions.AllowableMaxBMList.Clear();
            hglReportOptions.AllowableMaxBMList.AddRange(m_ChartViewModel.GetCsrsModel.BalDTOList.Where(dto => hglReportOptions.HglSelectedLoadCases.Contains(dto.LoadCaseId)));

            hglReportOptions.AllowableMaxSFList.Clear();
            hglReportOptions.AllowableMaxSFList.AddRange(m_ChartViewModel.GetCsrsModel.BalDTOList.Where(dto => hglReportOptions.HglSelectedLoadCases.Contains(dto.LoadCaseId)));

            HullGirderLoadsViewModel hgl = m_ChartViewModel.GetHGLViewModel;
            // The chained assignment sets all three flags to true.
            hgl.IsVerificationChecked = hgl.DisplayVerification = hgl.AllowableMaxBM = true;

            hgl = m_ChartViewModel.GetHGLViewModel;
            hgl.IsVerificationChecked = hgl.DisplayVerification = hgl.AllowableMaxSF = true;

            hgl = m_ChartViewModel.GetHGLViewModel;
            hgl.IsVerificationChecked = hgl.DisplayVerification = hgl.AllowableMaxTorque = true;

            m_ChartViewModel.DisplayCalcHull = true;
            m_ChartViewModel.DisplayCalcWave = true;
            // Show HGL Ratio
            hgl = m_ChartViewModel.GetHGLViewModel;
            hgl.IsVerificationChecked = hgl.DisplayVerification = hgl.ShowHGLRatio = true;

            m_ChartViewModel.GetHGLViewModel.DisplayMaxValuesWithLcID = true;
            m_ChartViewModel.GetHGLViewModel.IsMinMaxChecked = true;

            hgl = m_ChartViewModel.GetHGLViewModel;
            hgl.CombinationType = ECombinationType.All;

            hgl.EnableEngineBMCheckBoxProp = hgl.EnableTorqCheckBox = true;
        }

        [SuppressMessage("Microsoft.Design", "CA1822:MarkMembersAsStatic", Justification = "By desing has to be non static")]
        private void chart_Loaded(object sender, RoutedEventArgs e)
        {
            ReportHGLModel hglReportOptions = m_ChartViewModel.ReportData.HGLReportOptions;

            // This is a snapshot of the HGL load cases whose identifiers are in the report's
            // primary selection.
            var primaryLoadCases = m_ChartViewModel.GetHGLViewModel.LoadCases.Where(lc => hglReportOptions.HglSelectedLoadCases.Contains(lc.LoadCaseIdentifier)).ToList();

            foreach (var loadCase in primaryLoadCases)
            {
                // Every case is deselected first, so each plot contains exactly one load case.
                m_ChartViewModel.GetHGLViewModel.LoadCases.ToList().ForEach(l => l.IsSelected = false);
                loadCase.IsSelected = true;
                SetOptionsForChart();

                chart.UpdateLayout();
                chart.Flush();
                // Each plot gets a distinct name; for example, load case id 3 gives
                // "HGLChart_LoadCase_3".
                m_ChartViewModel.HGLCurveName = "HGLChart_LoadCase_" + loadCase.LoadCaseIdentifier.ToString();
                FirePlot();
            }

            // The secondary selection goes through the same per-case steps after the primary one.
            var secondaryLoadCases = m_ChartViewModel.GetHGLViewModel.LoadCases.Where(lc => hglReportOptions.HglSelectedLoadCases2.Contains(lc.LoadCaseIdentifier)).ToList();

            foreach (var loadCase in secondaryLoadCases)
            {
                m_ChartViewModel.GetHGLViewModel.LoadCases.ToList().ForEach(l => l.IsSelected = false);
                loadCase.IsSelected = true;
                SetOptionsForChart();

                chart.UpdateLayout();
                chart.Flush();
                m_ChartViewModel.HGLCurveName = "HGLChart_LoadCase_" + loadCase.LoadCaseIdentifier.ToString();
                FirePlot();
            }

            // The headers are set once, after every plot has been drawn.
            m_ChartViewModel.SetHeaderNameforCharts();
        }

        private void HGLRuler_Initialized(object sender, EventArgs e)
        {
            // The view model receives the ruler before the view keeps its own reference to it.
            m_ChartViewModel.UpdateRuler((CsrsMultiRuler)sender);
            HGLRuler = (CsrsMultiRuler)sender;
        }

        void UpdateChartRuler()
        {
            if (HGLRuler != null)
            {
                HGLRuler.InvalidateVisual();
                HGLRuler.UpdateLayout();
            }
        }

        public void CallFromViewModel(object args)
        {
            double width = 0;
            // Nothing happens until the ruler exists and an axis name is supplied.
            if (HGLRuler != null && args != null)
            {
                HGLRuler.Visibility = Visibility.Collapsed;
                string axisName;
                // Thickness is a struct, so this is a copy; it is edited and then written back to
                // the ruler.
                Thickness margin = HGLRuler.Margin;
                axisName = args.ToString();
                HGLRuler.HorizontalAlignment = HorizontalAlignment.Stretch;
                if (!m_lstStrAxis.Contains(axisName))
                {
                    m_lstStrAxis.Add(axisName);
                }

                // For the z axis, the ruler is left-aligned and its left margin equals the z axis
                // label extent, so an extent of 40 gives Margin.Left 40.
                if (axisName.Equals(zAxis.Name))
                {
                    HGLRuler.HorizontalAlignment = m_lstStrAxis.Count == 1 ? HorizontalAlignment.Left : HorizontalAlignment.Left;
                    width = zAxis.LabelSettings.Extent;
                    var Pt = zAxis.LabelSettings.Location;
                    margin.Left = width;

                }
                else
                {
                    // For any other axis, the ruler is right-aligned only while a single axis name
                    // has been seen, and its right margin equals the y axis label extent.
                    HGLRuler.HorizontalAlignment = m_lstStrAxis.Count == 1 ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                    width = yAxis.LabelSettings.Extent;
                    var Pt = yAxis.LabelSettings.Location;
                    margin.Right = width;
                }

                HGLRuler.Margin = margin;
                // The ruler is made visible again only after its margin and alignment are set, and
                // it is redrawn before the capture.
                HGLRuler.Visibility = Visibility.Visible;
                UpdateChartRuler();
                // The ruler is visible when the image is taken.
                Capture();
            }

        }
    }
}
