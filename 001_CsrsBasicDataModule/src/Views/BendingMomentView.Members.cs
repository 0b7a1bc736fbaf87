using System.Windows.Data;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Controls.Charts;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// The chart steps the bending moment view calls and does not declare: the curves are the view
    /// model's point lists, and the radio buttons choose the scenario and the permissible input shown.
    /// </summary>
    public partial class BendingMomentView
    {
        /// <summary>
        /// The total curves (still water, wave and total, hogging and sagging) of the scenario
        /// chosen: harbour / testing or, by default, seagoing.
        /// </summary>
        private void SetTotalBendingMomentGraph(BendingMomentView view)
        {
            BendingMomentViewModel vm = view.DataContext as BendingMomentViewModel;
            if (vm == null)
            {
                return;
            }
            ShowPoints(view.MswHog, "MswHTBMPoints");
            ShowPoints(view.MwvHog, "MwvHTBMPoints");
            ShowPoints(view.MTotalHog, "MTotalHPoints");
            ShowPoints(view.MswSag, "MswSTBMPoints");
            ShowPoints(view.MwvSag, "MwvSTBMPoints");
            ShowPoints(view.MTotalSag, "MTotalSPoints");
            if (vm.BendingMomentEntity != null)
            {
                vm.LoadScenario = view.rdHarbourTesting.IsChecked == true ? EnumDesignLoadScenario.Uls313Loaded : EnumDesignLoadScenario.LpsLoaded;
            }
        }

        /// <summary>
        /// Takes the permissible curves off the chart.
        /// </summary>
        private void ClearCurrentGraphLines()
        {
            this.chartPermissible.Series.Clear();
        }

        /// <summary>
        /// Shows the permissible input chosen (the envelope curve or midship) and its curves:
        /// seagoing, harbour / testing and flooded, hogging and sagging.
        /// </summary>
        private void ChangeToPermissibleBMCurve()
        {
            BendingMomentViewModel vm = this.DataContext as BendingMomentViewModel;
            if (vm == null)
            {
                return;
            }
            BMInputType place = this.rdEnvelopCurve.IsChecked == true ? BMInputType.SlackTank : BMInputType.MIDSHIP;
            if (vm.InputType != place)
            {
                vm.InputType = place;
            }
            foreach (string points in new[] { "MswHPoints", "MswSPoints", "MswPHPoints", "MswPSPoints", "MswFHPoints", "MswFSPoints" })
            {
                ScatterLineSeries series = new ScatterLineSeries { XAxis = this.xAxis, YAxis = this.yAxis, Legend = this.Legend };
                ShowPoints(series, points);
                this.chartPermissible.Series.Add(series);
            }
        }

        private static void ShowPoints(ScatterLineSeries series, string points)
        {
            series.XMemberPath = "XValue";
            series.YMemberPath = "YValue";
            series.SetBinding(Series.ItemsSourceProperty, new Binding(points));
        }
    }
}
