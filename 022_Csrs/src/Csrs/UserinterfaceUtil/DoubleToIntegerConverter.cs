/*
 * Shows a number as a whole number, with the converter parameter choosing how it is rounded;
 * ConvertBack hands the value back unchanged.
 */
using System;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class DoubleToIntegerConverter :IValueConverter
    {
        public DoubleToIntegerConverter()
        {

        }

        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {

            // "RoundOff" rounds up only from a fraction of 0.95: 3.96 gives 4.0 as a double, while
            // 3.94 is truncated to the int 3.
            if (parameter != null && parameter.ToString() == "RoundOff")
            {
                double valueOfDouble = System.Convert.ToDouble(value);
                double decimalValue = valueOfDouble - Math.Floor(valueOfDouble);
                if(decimalValue>=0.95)
                return Math.Round(valueOfDouble);
                else
                    return (int)((double)value);
            }

            // "RoundOffValue" uses Math.Round's default to-even rule, so 2.5 gives 2 and 3.5 gives
            // 4; null falls through unchanged.
            if (parameter != null && parameter.ToString() == "RoundOffValue")
            {
                if (value != null)
                    return Math.Round(System.Convert.ToDouble(value));
            }
            else
            {
                if (value != null)
                    return (int)((double)value);
            }


            return value;


        }

        public object ConvertBack(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            

            return value;
        }

    }
}
