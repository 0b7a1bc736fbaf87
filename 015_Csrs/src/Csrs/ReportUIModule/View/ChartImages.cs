using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Csrs.ReportUIModule.ViewModel;

namespace Csrs.ReportUIModule.View
{
    /// <summary>The image of a chart's area (written from the chart views' calls).</summary>
    internal sealed class BitmapImage
    {
        public static readonly BitmapImage Instance = new BitmapImage();

        /// <summary>Renders the element at its size and the given resolution.</summary>
        public BitmapSource ConvertToImage(FrameworkElement element, double dpiX, double dpiY)
        {
            var bitmap = new RenderTargetBitmap((int)(element.ActualWidth * dpiX / 96.0), (int)(element.ActualHeight * dpiY / 96.0), dpiX, dpiY, PixelFormats.Pbgra32);
            bitmap.Render(element);
            return bitmap;
        }
    }

    /// <summary>The steps the shear force chart view hands to its view model (written from its calls).</summary>
    internal static class CommonMethods
    {
        public static void SetTopRulerBase(ChartViewModel viewModel, object ruler) => viewModel.UpdateRuler(ruler);

        public static double GetMaximumXaxis(ChartViewModel viewModel) => viewModel.GetXAxisBMMaxValue();

        public static BitmapSource CreateBitmapSourceFromGridControl(FrameworkElement grid, double dpiX, double dpiY) => BitmapImage.Instance.ConvertToImage(grid, dpiX, dpiY);

        public static void TakePictureTotalSF(ChartViewModel viewModel, BitmapSource image) => viewModel.UpdateImageforReport(image);

        public static void SendPlotToChartVM(ChartViewModel viewModel) => viewModel.SetHeaderNameforCharts();
    }

    public partial class ChartHGL
    {
        /// <summary>The chart and its axes take the view model's data.</summary>
        private void Setbinding()
        {
            chart.DataContext = m_ChartViewModel;
        }
    }
}
