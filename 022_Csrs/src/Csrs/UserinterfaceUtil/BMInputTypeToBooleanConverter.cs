/*
 * Maps between a BMInputType and the checked state of one option control, which the converter
 * parameter "MS" or "EC" selects. Convert parses the bound value by its string form and answers
 * true only when it equals the parameter's type. ConvertBack gives that type back when the control
 * turns true. A null value yields Binding.DoNothing in both directions, so the other side keeps
 * its value.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class BMInputTypeToBooleanConverter : IValueConverter
    {
        #region IValueConverter Implementation

        /// <summary>
        /// Convert Bending Moment input type to boolean value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return System.Windows.Data.Binding.DoNothing;
            }
            var bmInputType = (BMInputType)Enum.Parse(typeof(BMInputType), value.ToString());
            if (parameter.ToString() == "MS" && bmInputType == BMInputType.MS)
            {
                return true;
            }
            if (parameter.ToString() == "EC" && bmInputType == BMInputType.EC)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Convert boolean value to Bending Moment input type
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return System.Windows.Data.Binding.DoNothing;
            }
            // A value that is not a bool makes this cast throw InvalidCastException.
            var boolResult = (bool)value;
            // The single & evaluates both operands; for example, the parameter "EC" with true
            // returns BMInputType.EC.
            if (parameter.ToString() == "MS" & boolResult)
            {
                return BMInputType.MS;
            }
            if (parameter.ToString() == "EC" & boolResult)
            {
                return BMInputType.EC;
            }
            // False input, or any parameter other than "MS" or "EC", reaches this line and returns
            // a boolean.
            return false;
        }
        #endregion
    }
}
