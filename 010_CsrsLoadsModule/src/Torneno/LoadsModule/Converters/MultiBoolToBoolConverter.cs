/*
 * Combines two bound values into one flag that is false only when both are booleans and at least
 * one of them is false; every other input, including unset, null or non-boolean values, yields
 * true instead of an error.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Torneno.LoadsModule.Converters
{
    public class MultiBooltoBoolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Both inputs unset return true directly; a single unset input falls through to
                // the casts below, which throw and are caught.
                if (values[0] == DependencyProperty.UnsetValue
                    && values[1] == DependencyProperty.UnsetValue)
                {
                    return true;
                }
                else
                {
                    // These casts throw for null, UnsetValue or non-bool values: {false,
                    // UnsetValue} fails at the second cast and ends in true, not false.
                    bool isValuesValid = (bool)values[0];
                    bool isUnitValid = (bool)values[1];

                    if (isValuesValid == false || isUnitValid == false)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                // Any failure, including an array shorter than two, reports true.
                return true;
            }
        }
    
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("Cannot convert back");
        }
    }
}
