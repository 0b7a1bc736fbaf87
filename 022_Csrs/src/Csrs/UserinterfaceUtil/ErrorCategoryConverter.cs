/*
 * Supplies the status icon for an EnumErrorCategory. Error and Warning each load a bitmap from a
 * pack URI into the application's Csrs.Images folder, and any other category returns null so no
 * image is set.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Csrs.UserinterfaceUtil
{
    public class ErrorCategoryConverter : IValueConverter
    {
        public ErrorCategoryConverter()
        {

        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string iconPath = null;
            
            if ((EnumErrorCategory)value == EnumErrorCategory.Error)
            {
                iconPath = "pack://application:,,,/Csrs.Images/remove_16.png";
            }
            else if ((EnumErrorCategory)value == EnumErrorCategory.Warning)
            {
                iconPath = "pack://application:,,,/Csrs.Images/Warning.png";
            }
            else

            {
                return null;
            }
            // A new BitmapImage is built on every call, so each conversion creates and loads its
            // own image.
            return new BitmapImage(new Uri(iconPath, UriKind.RelativeOrAbsolute));
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Conversion back is not supported; a two-way binding here would throw.
            throw new NotImplementedException();
        }
    }
}
