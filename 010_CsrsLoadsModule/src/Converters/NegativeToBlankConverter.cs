/*
 * Shows -1 as an empty string and passes every other value through; converting back turns null
 * into -1.
 */
using System;
using System.Windows.Data;

namespace Csrs.LoadsModule.Converters
{
    public class NegativeToBlankConverter : System.Windows.Data.IValueConverter
    {
        public NegativeToBlankConverter() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            try
            {
                // The test compares text, so int -1 and the string "-1" both match; a null value
                // throws here and the catch returns an empty string.
                if (value.ToString() == "-1")
                    return "";
                else
                    return value;

            }
            catch (Exception)
            {
                return "";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return -1;
            else
                return value;
        }
    }



}
