/*
 * Shows a wait cursor while a bound flag is true and the arrow cursor while it is false.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Input;

namespace Csrs.UserinterfaceUtil
{
    public class BooleanToCursor : IValueConverter
    {
        #region Constructor
        public BooleanToCursor()
        { }
        #endregion

        #region Public Method
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a bool; null or another type makes the cast throw.
            if (!(bool)value)
            {
                return Cursors.Arrow;
            }

            return Cursors.Wait;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // False returns Wait and true returns Arrow, the reverse of the pairing in Convert.
            if (!(bool)value)
            {
                return Cursors.Wait;
            }

            return Cursors.Arrow;
        }
        #endregion
    }
}
