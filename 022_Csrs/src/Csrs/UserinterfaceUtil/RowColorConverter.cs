/*
 * Highlights a grid row through an eight-value multi-binding. The last value is compared, after
 * rounding to three decimals, with the seven values before it: a non-zero match gives a yellow
 * brush and no match a transparent one. If any input is unset or the last value is zero,
 * Binding.DoNothing keeps the current background.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Csrs.UserinterfaceUtil
{
    public class RowColorConverter : IMultiValueConverter
    {
        public RowColorConverter()
        {

        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding must supply at least eight values; a shorter array throws
            // IndexOutOfRangeException on these lookups.
            if (values[0] != DependencyProperty.UnsetValue && values[1] != DependencyProperty.UnsetValue && values[2] != DependencyProperty.UnsetValue
                && values[3] != DependencyProperty.UnsetValue && values[4] != DependencyProperty.UnsetValue && values[5] != DependencyProperty.UnsetValue
                && values[6] != DependencyProperty.UnsetValue && values[7] != DependencyProperty.UnsetValue)
            {
                Double val = System.Convert.ToDouble(values[7]);
                if (val != 0)
                {
                    // Rounding both sides to three decimals lets 7.0004 and 7.0001 match, since
                    // both become 7.
                    val = System.Math.Round(val, 3);
                    Double className1 = System.Math.Round(System.Convert.ToDouble(values[0]), 3);
                    Double className2 = System.Math.Round(System.Convert.ToDouble(values[1]), 3);
                    Double className3 = System.Math.Round(System.Convert.ToDouble(values[2]), 3);
                    Double className4 = System.Math.Round(System.Convert.ToDouble(values[3]), 3);
                    Double title1 = System.Math.Round(System.Convert.ToDouble(values[4]), 3);
                    Double title2 = System.Math.Round(System.Convert.ToDouble(values[5]), 3);
                    Double title3 = System.Math.Round(System.Convert.ToDouble(values[6]), 3);
                    // Zeros are excluded so empty fields do not match. The compared value at
                    // index 7 is rounded the same way, so 12.3456 there equals a rounded 12.346.
                    if ((className1 == val && className1 != 0) || (className2 == val && className2 != 0)
                        || (className3 == val && className3 != 0) || (className4 == val && className4 != 0)
                        || (title1 == val && title1 != 0) || (title2 == val && title2 != 0) || (title3 == val && title3 != 0))
                    {
                        // A new brush is created on each evaluation.
                        return new SolidColorBrush(Colors.Yellow);
                    }
                    else
                    {
                        return new SolidColorBrush(Colors.Transparent);
                    }
                }
            }
            return Binding.DoNothing;
        }

        /// <summary>
        /// Only one-way use is supported; writing back throws.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
