/*
 * Shows a BWEMethodType in a bound selector, replacing NoneIndex with an empty string and passing
 * every other member through. ConvertBack turns a cleared (null) selection back into NoneIndex and
 * returns anything else as it came.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class BWMMethodToIndexConverter : IValueConverter
    {

        public BWMMethodToIndexConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The bound value must be a boxed BWEMethodType; null or another type makes this
            // unboxing throw.
            BWEMethodType bmethodtype = (BWEMethodType)value;

            if (bmethodtype == BWEMethodType.NoneIndex)
            {
                return "";
            }

            return bmethodtype;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return BWEMethodType.NoneIndex;
            }
            else
            {
                return value;
            }
        }
    }
}
