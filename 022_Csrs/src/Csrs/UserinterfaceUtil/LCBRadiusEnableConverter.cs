/*
 * Enables a radius field only when the bound number is zero, the reverse of the flange check: 0
 * gives true and 8 gives false, but null and UnsetValue also give false.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class LCBRadiusEnableConverter : IValueConverter
    {
        public LCBRadiusEnableConverter()
        {

        }

        public object Convert(object values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Double radius = 0;
            if (values != null && values != DependencyProperty.UnsetValue)
            {
                // As in the flange check, text is parsed in the current thread culture and
                // non-numeric text throws.
                radius = System.Convert.ToDouble(values);
                if (radius != 0)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
