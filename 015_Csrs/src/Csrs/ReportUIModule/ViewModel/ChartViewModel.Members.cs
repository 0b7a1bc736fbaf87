using System;
using System.Windows.Media.Imaging;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.ViewModels;

// The tests drive the chart view model (internal) as the chart views do.
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Csrs.Tests")]

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Members of the report chart view model that the chart views call, written from those
    /// callers: the chart shown, the hull girder loads screen it plots from, and the image of each
    /// chart for the report.
    /// </summary>
    internal partial class ChartViewModel
    {
        /// <summary>The chart the hull girder loads are plotted in, and the view's call back (the axis a series uses).</summary>
        public CsrsXamDataChart Chart { get; set; }
        public Action<object> CallToView { get; set; }

        /// <summary>Whether the calculated hull girder and wave curves are shown.</summary>
        public bool DisplayCalcHull { get; set; }
        public bool DisplayCalcWave { get; set; }

        /// <summary>The hull girder loads screen the charts plot from (under the views' names).</summary>
        public HullGirderLoadsViewModel GetHGLViewModel => HGLViewModel;
        public HullGirderLoadsViewModel GetCsrsModel => HGLViewModel;

        /// <summary>The report options of the model.</summary>
        public ReportOptionsModel ReportData => ReportOptionsForModel;

        /// <summary>The name the chart's image is saved under.</summary>
        public string HGLCurveName
        {
            get { return m_ChartName; }
            set { m_ChartName = value; }
        }

        /// <summary>Plots the load cases selected in the hull girder loads screen into the chart.</summary>
        public void FillHGLCurvesforChartReport()
        {
            HullGirderLoadsViewModel hgl = HGLViewModel;
            hgl.Chart = Chart;
            hgl.CallToView = CallToView;
            hgl.RefreshSeries();
        }

        public double GetXAxisBMMaxValue() => GetMaxXL();

        public void UpdateRuler(object sender) => DrawRuler(sender);

        /// <summary>Saves the chart's image for the report.</summary>
        public void UpdateImageforReport(BitmapSource image) => SaveImage(image);

        /// <summary>The chart is done: on to the next chart of the report.</summary>
        public void SetHeaderNameforCharts() => ChartCompleted();
    }
}
