/*
 * When the horizontal ruler loads, the view has ChartViewModel update the ruler and gives both x
 * axes the same maximum and interval. It then waits for the total bending-moment chart to finish
 * refreshing. At that point it renders the main grid to a 96 dpi bitmap, hands the bitmap to the
 * view model for the report and sets the chart header names.
 */
namespace Csrs.ReportUIModule.View
{
    using Csrs.CustomControls;
    using Csrs.Common.Base;
    using Csrs.Common.Interfaces;
    using Csrs.ReportUIModule.ViewModel;
    using System;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using Microsoft.Practices.Unity;

    public partial class Chart : BaseView
    {
        public Chart()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Unity injects the view model registered under this name and stores it as DataContext,
        /// which is why both handlers cast DataContext back to ChartViewModel.
        /// </summary>
        [Dependency("ChartViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }

        private void hRuler_Loaded(object sender, RoutedEventArgs e)
        {
            var vm = (ChartViewModel)DataContext;
            vm.UpdateRuler(sender);
            this.xAxisBM.MaximumValue = vm.GetXAxisBMMaxValue();
            // This gives ten steps across the axis: a maximum of 500 yields an interval of 50.
            this.xAxisBM.Interval = this.xAxisBM.MaximumValue / 10;
            this.xAxis2.MaximumValue = this.xAxisBM.MaximumValue;
            this.xAxis2.Interval = this.xAxisBM.Interval;
            // The axis changes are applied to the grid layout before the capture handler is
            // attached.
            _MainGrid.UpdateLayout();
            chartTotalBM.RefreshCompleted += chartTotalBM_RefreshCompleted;
        }

        private void chartTotalBM_RefreshCompleted(object sender, EventArgs e)
        {
            var vm = (ChartViewModel)DataContext;
            BitmapSource img = BitmapImage.Instance.ConvertToImage(_MainGrid, 96, 96);
            vm.UpdateImageforReport(img);
            vm.SetHeaderNameforCharts();
            // The handler detaches itself, so later refreshes do not capture again unless
            // hRuler_Loaded attaches it once more.
            chartTotalBM.RefreshCompleted -= chartTotalBM_RefreshCompleted;
        }
    }
}
