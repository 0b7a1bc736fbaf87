/*
 * Value converter that gives false only for the text "By Orientation Vector" and true for anything
 * else, including null or empty. ConvertBack always returns null.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Torneno.UserinterfaceUtil 
{
    public class StringToBoolConverter : IValueConverter 
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            Boolean result = true;
            // The match is exact and case-sensitive, so "by orientation vector" still gives true.
            if (value != null && !string.IsNullOrEmpty(value.ToString()) && value.ToString().Equals("By Orientation Vector"))            
                result = false;
            return result;
        }
    
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) 
        {
            return null;
        }
    }
}
