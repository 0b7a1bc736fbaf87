/*
 * Holds a set of WPF value converters that turn bound model values into forms that controls use: a
 * bool into a selector index, an int into a border color name, connection type text into an
 * enabled flag, and enum values into radio-button checked states. The radio converters share one
 * pattern: each radio button passes its own name as ConverterParameter. Convert returns true only
 * for the button that matches the current enum value, and ConvertBack maps a checked button back
 * to its enum. Converters whose ConvertBack throws support only one-way bindings.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class BoolToIndexConverter : IValueConverter
    {
        /// <summary>
        /// With the "RudderStock" parameter, true maps to 0, false to 1, and null or any non-bool
        /// to null; without it the value is cast to bool, so null throws, false gives 1 and true
        /// gives 0.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (parameter != null && parameter.Equals("RudderStock"))
            {
                if (value == null)
                {
                    return null;
                }
                else if (value.Equals(true))
                {
                    return 0;
                }
                else if (value.Equals(false))
                {
                    return 1;
                }
                else
                {
                    return null;
                }
            }
            return ((bool)value) == false ? 1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // With the "RudderStock" parameter, index 1 yields false, -1 yields null and any other
            // index yields true; value.Equals(1) matches only a boxed int, not another numeric
            // type.
            if (parameter != null && parameter.Equals("RudderStock"))
            {
                if (value.Equals(1))
                {
                    return ((int)value) == 0;
                }
                else if (value.Equals(-1))
                {
                    return null;
                }
                else
                {
                    return true;
                }
            }
            // Without the parameter index 0 is true and any other index is false, matching
            // Convert.
            return ((int)value) == 0 ? true : false;

          }
    }

    public class PMAStringToIndexConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Unboxes to EnumOrientation, so value must be that enum or its underlying type; the
            // result is the same enum value, boxed again.
            return (EnumOrientation)value;
        }
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
    public class ConnectionTypeToEnabledConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            bool val = false;

            if (value != null)
            {
                // Only the exact, case-sensitive text "Arc" enables the control; null and every
                // other value give false, for example "arc" or "Line".
                if (value.ToString() != "Arc")
                {
                    val = false;
                }
                else
                {
                    val = true;
                }
            }
            return val;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("IsNullConverter can only be used OneWay.");
        }
    }
    public class BoolToBorderBrushConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // value must be a boxed int or the cast throws; for example, 3 gives "Red", while 0 or
            // -2 give "Black".
            int val = (int)value;
            if (val > 0)
            {
                return "Red";
            }
            else
            {
                return "Black";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new InvalidOperationException("IsNullConverter can only be used OneWay.");
        }
    }

    public class WebDirectionToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves the target property unchanged instead of clearing it.
            if (value == null)
                return Binding.DoNothing;

            // Enum.Parse on the value's text accepts either the enum itself or its name as a
            // string, and an unknown name throws ArgumentException; parameter is dereferenced
            // below, so it must not be null.
            var enumWebDirection = (EnumWebDirection)Enum.Parse(typeof(EnumWebDirection), value.ToString());
            if (parameter.ToString() == "rbPer" && enumWebDirection == EnumWebDirection.Perpendicular)
                return true;
            else if (parameter.ToString() == "rbHor" && enumWebDirection == EnumWebDirection.Horizontal)
                return true;
            else if (parameter.ToString() == "rbVer" && enumWebDirection == EnumWebDirection.Vertical)
                return true;
            else
                return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            // An unchecked button (false) falls through to the final branch, and so does a true
            // value with an unrecognised parameter.
            var booleanValue = (bool)value;
            if (parameter.ToString() == "rbPer" && booleanValue)
                return EnumWebDirection.Perpendicular;
            else if (parameter.ToString() == "rbHor" && booleanValue)
                return EnumWebDirection.Horizontal;
            else if (parameter.ToString() == "rbVer" && booleanValue)
                return EnumWebDirection.Vertical;
            else
                return false;
        }
    }

    public class OrientationToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            // Follows the same pattern as the web direction converter, with "rbCaseA" and
            // "rbCaseB" as the parameter names.
            OrientationType enumOrientationType = (OrientationType)Enum.Parse(typeof(OrientationType), value.ToString());

            if (parameter.ToString() == "rbCaseA" && enumOrientationType == OrientationType.CaseA)
                return true;
            else if (parameter.ToString() == "rbCaseB" && enumOrientationType == OrientationType.CaseB)
                return true;

            else return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            var booleanValue = (bool)value;
            if (parameter.ToString() == "rbCaseA" && booleanValue)
                return OrientationType.CaseA;
            else if (parameter.ToString() == "rbCaseB" && booleanValue)
                return OrientationType.CaseB;

            else return false;
        }
    }

    public class FlangeToBooleanConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            EnumFlangeDirection enumFlangeType = (EnumFlangeDirection)Enum.Parse(typeof(EnumFlangeDirection), value.ToString());

            if (parameter.ToString() == "rbStartPoint" && enumFlangeType == EnumFlangeDirection.StartPoint)
                return true;
            else if (parameter.ToString() == "rbEndPoint" && enumFlangeType == EnumFlangeDirection.EndPoint)
                return true;

            else return false;

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return Binding.DoNothing;

            // The cast needs a bool from the bound control; "rbStartPoint" and "rbEndPoint" map
            // back to their flange directions.
            var booleanValue = (bool)value;
            if (parameter.ToString() == "rbStartPoint" && booleanValue)
                return EnumFlangeDirection.StartPoint;
            else if (parameter.ToString() == "rbEndPoint" && booleanValue)
                return EnumFlangeDirection.EndPoint;

            else return false;
        }
    }

    public class NullToDoubleConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null, empty or whitespace-only input leaves doubleData at 0, so the returned text is
            // "0" rather than blank.
            double doubleData = 0;

            if (value !=null && value.ToString().Trim() != "")
            {
                doubleData = System.Convert.ToDouble(value);
            }
            if (doubleData == 0 && doubleData.ToString() == "")
            {
                return string.Empty;
            }

            return doubleData.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var text = (string)value;
            // Empty text becomes null; other text goes to double.Parse with the binding culture,
            // so "1,5" under de-DE gives 1.5, and non-numeric text throws FormatException.
            if (string.IsNullOrEmpty(text))
                return null;
            return double.Parse(text, culture);
        }
    }
}
