/*
 * Shows a bound number as text with one decimal place: the value is rounded to tenths, and a whole
 * number gains ".0". A null value becomes an empty string, text that is not a number passes
 * through as it is, and converting back returns the value unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Torneno.LoadsModule.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class ZeroToBlankConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only null is blanked; zero itself is formatted and gives "0.0".
            if (value != null)
            {
                double d;
                // ret stays null when parsing fails, and that is what selects the fallback to the
                // original text.
                string ret = null;
                // Parsing uses the current culture, so this text must follow that culture's number
                // format.
                var s = value.ToString();

                System.Text.StringBuilder sb = new System.Text.StringBuilder();

                if (double.TryParse(s, out d))
                {
                    // Rounding to tenths leaves at most one fractional digit: 3.14159 becomes 3.1,
                    // and 2.96 becomes 3 and so takes the whole-number branch.
                    d = Math.Round(d, 1);
                    // Formatted with the invariant culture so '.' is always the decimal separator.
                    string[] decimals = d.ToString(CultureInfo.InvariantCulture).Split('.');
                    if (decimals.Length == 1)
                    {
                        // A whole number gains the fixed fraction, so 12 and the rounded 2.96 give
                        // "12.0" and "3.0".
                        ret = String.Format("{0}.0", decimals[0]);
                    }
                    else
                    {
                        sb = new System.Text.StringBuilder(decimals[1]);
                        if (sb.Length < 1)
                        {
                            int loops = 1 - sb.Length;
                            for (int x = 0; x < loops; x++)
                            {
                                sb.Append('0');
                            }
                        }
                        // A value with a fraction keeps its digits as formatted, so 3.1 gives
                        // "3.1".
                        ret = String.Format("{0}.{1}", decimals[0], sb.ToString());
                    }
                }
                // A value that does not parse as a number is shown as its text, as the three-place
                // converter does.
                return ret ?? s;
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
