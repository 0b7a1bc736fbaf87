/*
 * Returns true only when the three bound values read as "0", "-1" and "-1" by their text. It
 * returns false otherwise, or when either of the first two is unset. A null array or one not
 * exactly three long throws InvalidOperationException. ConvertBack puts the value's text in the
 * first slot of a two-element string array and leaves the second null.
 */
using System;
using System.Linq;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class ThreeValueMultiConverter : IMultiValueConverter
    {
        public ThreeValueMultiConverter()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter,
                                System.Globalization.CultureInfo culture)
        {
            if (null != values && values.Count() == 3)
            {
                if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue)

                {
                    // Matching is on ToString, so an int 0 and a string "0" both pass; the third
                    // value is not checked for UnsetValue before this.
                    if (values[0].ToString().Equals("0") && values[1].ToString() == "-1" && values[2].ToString() == "-1")

                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
            }
        }

        public object[] ConvertBack(object value, Type[] targetTypes,
                                    object parameter, System.Globalization.CultureInfo culture)
        {
            if (null != value)
            {
                string[] result = new string[2];
                result[0] = value.ToString();
                return result;
            }
            else
            {
                // A null value throws instead of producing an array.
                throw new InvalidOperationException("Converter can only convert to value of type Visibility.");
            }
        }
    }
}
