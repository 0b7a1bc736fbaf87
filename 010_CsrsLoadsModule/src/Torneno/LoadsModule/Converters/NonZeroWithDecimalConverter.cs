/*
 * Turns a bound number into display text with exactly three decimal places by rounding it,
 * formatting it with '.' as the separator and zero-padding the fractional part. Text that does not
 * parse as a number is shown as it is, and converting back passes the value through unchanged.
 */
using System;
using System.Windows.Data;

namespace Torneno.LoadsModule.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class NonZeroWithDecimalConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double d;
            string ret = null;
            // The value is parsed from its text form using the current culture, so that text must
            // follow the culture's number format.
            var s = value.ToString();

            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (double.TryParse(s, out d))
            {
                // Rounding first caps the fraction at three digits, so the padding below only ever
                // adds zeros: 1.23456 becomes 1.235.
                d = Math.Round(d, 3);
                // Formatting with the invariant culture guarantees '.' as the separator, so the
                // split yields the whole and fractional parts regardless of the current culture.
                string[] decimals = d.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                // A whole number has no separator: 7 splits to ["7"] and gives "7.000", and 0
                // gives "0.000".
                if (decimals.Length == 1)
                {
                    ret = String.Format("{0}.000", decimals[0]);
                }
                else
                {
                    sb = new System.Text.StringBuilder(decimals[1]);
                    // Shorter fractions are right-padded: 2.5 splits to ["2","5"], one zero-loop
                    // of two steps follows, and the result is "2.500".
                    if (sb.Length < 3)
                    {
                        int loops = 3 - sb.Length;
                        for (int x = 0; x < loops; x++)
                        {
                            sb.Append('0');
                        }
                    }
                    ret = String.Format("{0}.{1}", decimals[0], sb.ToString());
                }
                return ret;
            }
            else
            {
                // Unparsable input is returned as its own text.
                return value.ToString();
            }
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
