/*
 * Maps a boolean to the visibility of a context menu element: true shows it, while false or null
 * collapses it. Any other non-null value makes the cast throw, and converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;



namespace Csrs.FEModelModule.Converters
{
    // Converter used in show/hide of context menu feature.
    public class ShowContextMenuBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null) return Visibility.Collapsed;

            return (bool)value ? Visibility.Visible : Visibility.Collapsed;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

}
