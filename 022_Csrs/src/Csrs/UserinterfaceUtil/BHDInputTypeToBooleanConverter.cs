/*
 * Maps a BHDFrameType to a checked state and back, so that several boolean controls, each bound
 * with the converter parameter "CL", "Inline" or "NotInline", together pick one frame type.
 * Convert answers true only for the control whose parameter names the current type, and
 * ConvertBack returns that type when its control becomes true. Both directions call ToString on
 * the parameter, so the parameter must not be null.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class BHDInputTypeToBooleanConverter : IValueConverter
    {
        #region IValueConverter Implementation

        /// <summary>
        /// Convert BHD frame type to boolean value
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
            // Parsing the string form accepts either the enum value itself or its name as text; an
            // unknown name makes Enum.Parse throw.
            var frameType = (BHDFrameType)Enum.Parse(typeof(BHDFrameType), value.ToString());
            if (parameter.ToString() == "CL" && frameType == BHDFrameType.CL)
            {
                return true;
            }
            if (parameter.ToString() == "Inline" && frameType == BHDFrameType.Inline)
            {
                return true;
            }
            if (parameter.ToString() == "NotInline" && frameType == BHDFrameType.NotInline)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Convert boolean value to BHD frame type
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
            var boolResult = (bool)value;
            // Example: the parameter "Inline" with true returns BHDFrameType.Inline; any false
            // input falls through to the final line.
            if (parameter.ToString() == "CL" & boolResult)
            {
                return BHDFrameType.CL;
            }
            if (parameter.ToString() == "Inline" & boolResult)
            {
                return BHDFrameType.Inline;
            }
            if (parameter.ToString() == "NotInline" & boolResult)
            {
                return BHDFrameType.NotInline;
            }
            // Returns a boolean rather than a frame type when nothing matched.
            return false;
        }
        #endregion
    }
}
