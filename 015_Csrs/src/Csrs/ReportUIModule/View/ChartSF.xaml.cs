using System;
using System.Windows;
using System.Windows.Media.Imaging;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.ReportUIModule.ViewModel;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ChartSF.xaml
    /// </summary>
    public partial class ChartSF : BaseView
    {
        public ChartSF()
        {
            InitializeComponent();            
        }

        /// <summary>
        /// Get or set view model
        /// </summary>
        [Unity.Dependency("ChartViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { this.DataContext = value; }
        }

        /// <summary>
        /// A ruler is added for top x-axis, this method is to set the max value and interval of the ruler
        /// </summary>
        private void hRuler_Loaded(object sender, RoutedEventArgs e)
        {
            // The ruler sits in a DataTemplate bound to this view's DataContext, so this handler
            // runs on each template load and casts that DataContext to ChartViewModel.
            ChartViewModel ChartVM = (ChartViewModel)(this.DataContext);
            CommonMethods.SetTopRulerBase(ChartVM, sender);
            this.xAxisBM.MaximumValue = CommonMethods.GetMaximumXaxis(ChartVM);
            // Ten equal ticks: a maximum of 250 gives an interval of 25.
            this.xAxisBM.Interval = this.xAxisBM.MaximumValue / 10.0;
            // The second x-axis copies the same range and interval so both axes line up.
            this.xAxis2.MaximumValue = this.xAxisBM.MaximumValue;
            this.xAxis2.Interval = this.xAxisBM.Interval;
            // Layout is forced so the grid is measured at the new axis range before the chart
            // refreshes and is captured.
            this._MainGrid.UpdateLayout();

            // Subscribed only after the axes are set, so the capture shows the final scale.
            this.chartTotalSF.RefreshCompleted += new Infragistics.Controls.RefreshCompletedEventHandler(chartTotalSF_RefreshCompleted);
        }

        /// <summary>
        /// After chart refreshed, take PrintScreen and send the image in ChartViewModel
        /// </summary>
        private void chartTotalSF_RefreshCompleted(object sender, EventArgs e)
        {
            ChartViewModel ChartVM = (ChartViewModel)(this.DataContext);
            // Captures the whole _MainGrid (ruler, chart and legend) at 96 DPI.
            BitmapSource chartBitmap = CommonMethods.CreateBitmapSourceFromGridControl(_MainGrid, 96.0, 96.0);
            CommonMethods.TakePictureTotalSF(ChartVM, chartBitmap);
            CommonMethods.SendPlotToChartVM(ChartVM);
            // Unsubscribed after one capture so later refreshes do not add more images; a new -=
            // delegate matches the same method and target, so it removes the handler.
            this.chartTotalSF.RefreshCompleted -= new Infragistics.Controls.RefreshCompletedEventHandler(chartTotalSF_RefreshCompleted);
        }
    }
}
