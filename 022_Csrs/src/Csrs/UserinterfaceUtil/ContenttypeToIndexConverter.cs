/*
 * Maps a Contenttype for display, giving an empty string for NotApplicable and the member itself
 * otherwise. ConvertBack restores NotApplicable from null and passes all other values straight
 * back.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class ContenttypeToIndexConverter : IValueConverter
    {

        public ContenttypeToIndexConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed Contenttype; null or any other type makes the unboxing
            // throw.
            Contenttype cargotype = (Contenttype)value;

            if (cargotype == Contenttype.NotApplicable)
            {
                return "";
            }

            return cargotype;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return Contenttype.NotApplicable;
            }
            else
            {
                return value;
            }
        }
    }
}
