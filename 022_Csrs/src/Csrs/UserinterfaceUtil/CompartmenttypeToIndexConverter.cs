/*
 * Hides the Undefined member of Compartmenttype behind an empty string for display and passes
 * other members through. Going back, a null selection becomes Undefined and every other value is
 * returned as given.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class CompartmenttypeToIndexConverter : IValueConverter
    {

        public CompartmenttypeToIndexConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws if the bound value is null or not a boxed Compartmenttype.
            Compartmenttype comptype = (Compartmenttype)value;

            if (comptype == Compartmenttype.Undefined)
            {
                return "";
            }

            return comptype;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Compartmenttype.Undefined;
            }
            else
            {
                return value;
            }
        }
    }
}
