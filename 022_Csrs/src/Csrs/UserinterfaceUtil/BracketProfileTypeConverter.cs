/*
 * Converts between BracketProfileType and its one-letter label in both directions. Both methods
 * are explicit IValueConverter members, so they are reached only through the interface, as the
 * binding engine does. Anything that is not A to D, including null, becomes "A" going out and
 * BracketProfileType.A coming back.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class BracketProfileTypeConverter : IValueConverter
    {
        public BracketProfileTypeConverter()
        {
        }
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                switch ((BracketProfileType)value)
                {
                    case BracketProfileType.A:
                        return "A";

                    case BracketProfileType.B:
                        return "B";

                    case BracketProfileType.C:
                        return "C";

                    case BracketProfileType.D:
                        return "D";
                }
            }
            return "A";
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The cast throws on non-string input; a null string matches no case and takes the
            // default, giving A.
            switch ((string)value)
            {
                case "A":
                    return BracketProfileType.A;

                case "B":
                    return BracketProfileType.B;

                case "C":
                    return BracketProfileType.C;

                case "D":
                    return BracketProfileType.D;

                default: return BracketProfileType.A;
            }
        }
    }
}
