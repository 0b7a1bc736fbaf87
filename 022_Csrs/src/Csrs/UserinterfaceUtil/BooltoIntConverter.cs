/*
 * Lets two option buttons share one integer property. The converter parameter names the button,
 * Convert checks it when the property equals that button's number, and ConvertBack writes the
 * number back when the button is checked.
 */
using System;
using System.Windows;
using System.Linq.Expressions;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class BooltoIntConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string buttonName = parameter as string;
            if (buttonName == null)
                return DependencyProperty.UnsetValue;

            if (value == null)
                return DependencyProperty.UnsetValue;

            // Any name but "FrNo" stands for 2 here, while ConvertBack maps only "FrNo" to 1 and
            // "XLoc" to 2.
            object buttonValue = (buttonName == "FrNo") ? 1 : 2;
            return buttonValue.Equals(value);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string buttonName = parameter as string;
            if (buttonName == null)
                return DependencyProperty.UnsetValue;
            if (value.Equals(true))
            {
            if (buttonName == "FrNo")
                return 1;
            else if (buttonName == "XLoc")
                return 2;
            }

            // An unchecked button, or a checked one with any other name, returns null.
            return null;
        }

        #endregion
    }
}
