/*
 * Shows a tab only for the bending moment input type that the converter parameter names, "EC" or
 * "MS", and collapses it otherwise; the conversion works one way only.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class BMInputTypeToVisibiltyConverter : IValueConverter
    {
        #region IValueConverter Implementation
        /// <summary>
        /// Convert Bending Moment Input type to Visibility of tab
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            // Unlike the boolean converters, a null value throws on ToString here, and an unknown
            // name throws in Enum.Parse.
            var bmInputType = (BMInputType)Enum.Parse(typeof(BMInputType), value.ToString());

            // Visible also requires the binding target type to be Visibility; for example, the
            // parameter "EC" with the value EC still gives Collapsed for a target of any other
            // type.
            if (parameter.ToString() == "EC" && bmInputType == BMInputType.EC && targetType == typeof(Visibility))
            {
                return Visibility.Visible;
            }
            if (parameter.ToString() == "MS" && bmInputType == BMInputType.MS && targetType == typeof(Visibility))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("Converter cannot convert back.");
        }

        #endregion
    }
}
