/*
 * Turns an EnumAnalysisStatus into a traffic-light image for display: red for NOK, green for OK,
 * yellow for Marginal, and no image (null) for NotAvailable or any other value.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class StatusConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string imageName = null;
            // Unboxing requires a boxed EnumAnalysisStatus; a null value throws
            // NullReferenceException.
            switch ((EnumAnalysisStatus)value)
            {
                case EnumAnalysisStatus.NOK:
                    // These pack URIs load images built as resources into the
                    // Csrs.LongitudinalAssessmentModule assembly, so the files must stay in its
                    // Csrs.Images folder.
                    imageName = "pack://application:,,,/Csrs.LongitudinalAssessmentModule;component/Csrs.Images/red.png";
                    break;
                case EnumAnalysisStatus.OK:
                    imageName = "pack://application:,,,/Csrs.LongitudinalAssessmentModule;component/Csrs.Images/green.png";
                    break;
                case EnumAnalysisStatus.Marginal:
                    imageName = "pack://application:,,,/Csrs.LongitudinalAssessmentModule;component/Csrs.Images/yellow.png";
                    break;
                case EnumAnalysisStatus.NotAvailable:
                    return null;
                default:
                    return null;
            }

            // Each call creates a new BitmapImage.
            return new System.Windows.Media.Imaging.BitmapImage(new Uri(imageName, UriKind.RelativeOrAbsolute));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return new object();
        }
    }
}
