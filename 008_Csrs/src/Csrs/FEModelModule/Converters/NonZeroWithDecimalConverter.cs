/*
 * Formats a numeric value as text with exactly three decimal places, rounding longer fractions and
 * padding shorter ones with zeros.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Data;


namespace Csrs.FEModelModule.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class NonZeroWithDecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            try
            {
                double number;
                string res = null;
                string text = value.ToString();
                StringBuilder sb = new StringBuilder();
                // Parsing uses the current culture. Text that is not a number is returned
                // unchanged by the last line, and any exception yields an empty string.
                if (double.TryParse(text, out number))
                {
                    //rounding will remove trailing zeros at the end, so append later
                    number = Math.Round(number, 3);
                    // Splitting on '.' relies on the invariant culture's number format,
                    // which ToString is given here.
                    string[] splitVal = number.ToString(CultureInfo.InvariantCulture).Split('.');
                    // Text without a '.' is a whole number, so 7 gives "7.000". Otherwise the
                    // fraction is padded to three digits: 2.5 splits into "2" and "5" and becomes
                    // "2.500", while 1.23456 rounds to 1.235 and stays "1.235".
                    if (splitVal.Length == 1) 
                    {
                        res = string.Format("{0}.000", splitVal[0]);
                    }
                    else
                    {
                        sb = new StringBuilder(splitVal[1]);
                        if (sb.Length < 3)
                        {
                            int zeroDifference = 3 - sb.Length;
                            for (int i = 0; i < zeroDifference; i++)
                            {
                                sb.Append('0');
                            }
                        }
                        res = string.Format("{0}.{1}", splitVal[0], sb.ToString());
                    }

                    return res;
                }
            }
            catch (Exception)
            {
                return "";
            }
            return value.ToString();

        }

        /// <summary>
        /// Returns the text as it is, without parsing it back to a number.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
