/*
 * Enables a flange field only when the bound number is non-zero: 12.5 gives true, while 0, null
 * and UnsetValue give false.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class LCBFlangeEnableConverter : IValueConverter
    {
        public LCBFlangeEnableConverter()
        {

        }

        public object Convert(object values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Double flange = 0;
            if (values != null && values != DependencyProperty.UnsetValue)
            {
                // Strings are parsed with the current thread culture, not the culture argument,
                // and non-numeric text throws FormatException.
                flange = System.Convert.ToDouble(values);
                if (flange != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws, so the binding has to be one-way.
            throw new NotImplementedException();
        }
    }
}
