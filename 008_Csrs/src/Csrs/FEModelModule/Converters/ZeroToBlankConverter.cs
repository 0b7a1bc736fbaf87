/*
 * Formats a numeric bound value as text with exactly three decimals, rounding first and then
 * padding short fractions with zeros. Null becomes an empty string, text that does not parse is
 * returned unchanged, and zero is shown as "0.000".
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Data;

namespace Csrs.FEModelModule.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class ZeroToBlankConverter : IValueConverter
    {
        #region Constructors
        public ZeroToBlankConverter()
        {
        }
        #endregion

        #region Methods
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                Double _amount = 0.0;
                string sreturn = null;
                string val = value.ToString();               
                StringBuilder _currency = new StringBuilder();

                
                if (Double.TryParse(val, out _amount))
                {
                    // Rounding to three places leaves at most three fraction digits, so only
                    // padding is needed below, e.g. 1.23456 becomes 1.235.
                    _amount = Math.Round(_amount, 3);                    
                    // The split relies on '.' being the decimal separator of the invariant
                    // culture's ToString output.
                    string[] _answer = _amount.ToString(System.Globalization.CultureInfo.InvariantCulture).Split('.');
                    // A whole number has no '.' part, so 7 becomes "7.000".
                    if (_answer.Length == 1)
                    {
                        sreturn = string.Format("{0}.000", _answer[0]);
                    }
                    else
                    { 
                        _currency = new StringBuilder(_answer[1]);
                        // Fewer than three fraction digits are padded on the right, e.g. 2.5
                        // splits into "2" and "5" and becomes "2.500".
                        if (_currency.Length < 3)
                        {
                            int _count = 3 - _currency.Length;
                            for (int i = 0; i < _count; i++)
                            {
                                _currency.Append('0');
                            }
                        }
                        sreturn = string.Format("{0}.{1}", _answer[0], _currency.ToString());
                    }
                }

                return sreturn ?? val;

            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// The displayed string is passed back unmodified.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
        #endregion
    }
}
