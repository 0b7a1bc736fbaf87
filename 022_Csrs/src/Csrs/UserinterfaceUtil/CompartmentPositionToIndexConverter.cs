/*
 * Displays a CompartmentPosition with NotApplicable shown as an empty string and other members
 * passed through as they are. ConvertBack maps null back to NotApplicable and returns any other
 * value unchanged.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class CompartmentPositionToIndexConverter : IValueConverter
    {

        public CompartmentPositionToIndexConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing needs a boxed CompartmentPosition; a null or differently typed value throws
            // here.
            CompartmentPosition compposition = (CompartmentPosition)value;

            if (compposition == CompartmentPosition.NotApplicable)
            {
                return "";
            }

            return compposition;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
            {
                return CompartmentPosition.NotApplicable;
            }
            else
            {
                return value;
            }
        }
    }
}
