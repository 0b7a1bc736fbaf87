/*
 * Shows or collapses an image from a ModelType value and a position name passed as the converter
 * parameter.
 */
using Csrs.Common.CommonEntities;
using System;
using System.Windows;
using System.Windows.Data;
namespace Csrs.LoadsModule.Converters
{
    public class BLKImageVisibilityConverter : IValueConverter
    {
        public BLKImageVisibilityConverter() { }
        public object Convert(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing throws if the value is null or not a ModelType.
            ModelType modelType = (ModelType)value;
            string name = parameter as string;

            //For Longitudinal Block Tank Setup screen
            if (modelType.Equals(ModelType.LCF))
                return System.Windows.Visibility.Visible;

            //For LBK Image
            if ((modelType.Equals(ModelType.LCFMF) || modelType.Equals(ModelType.LCFMFAM)) && name.Equals("Mid-Fwd"))
            {
                return System.Windows.Visibility.Visible;
            }
            //For Longitudinal SLBK and Longitudinal TLBK2Image
            if ((modelType.Equals(ModelType.LCFAM) || modelType.Equals(ModelType.LCFMFAM)) && name.Equals("Aft-Mid"))
            {
                return System.Windows.Visibility.Visible;
            }
            // Anything unmatched collapses: LCFMFAM is visible for both "Mid-Fwd" and "Aft-Mid",
            // while LCFMF with "Aft-Mid" is collapsed; a null parameter throws for every type
            // except LCF, which returns before the name is read.
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType,
            object parameter, System.Globalization.CultureInfo culture)
        {
            // ConvertBack always throws, so only source-to-target conversion works.
            throw new NotImplementedException();
        }
    }
}
