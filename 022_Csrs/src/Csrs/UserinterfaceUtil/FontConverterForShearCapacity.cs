/*
 * Colours the text of a true/false check: false gives a red brush and true a brush in the colour
 * named by the BlackFont app setting. A missing or NaN value returns Binding.DoNothing, so the
 * current brush stays.
 */
using System;
using System.Configuration;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Csrs.UserinterfaceUtil
{
    public class FontConverterForShearCapacity : IValueConverter
    {
        public FontConverterForShearCapacity()
        {

        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
          


            if (value != null && value != DependencyProperty.UnsetValue 
                && !value.ToString().Equals("NaN"))
            {

                // Convert.ToBoolean accepts bools, numbers (non-zero is true) and "True"/"False"
                // text; other strings throw FormatException.
                if (!System.Convert.ToBoolean(value))
                {
                    return new SolidColorBrush(Colors.Red);
                }
                else
                {
                    // The setting is read on every call and must parse as a colour name or hex
                    // form.
                    Color blackFontColor = (Color)ColorConverter.ConvertFromString(ConfigurationManager.AppSettings["BlackFont"].ToString());
                    return new SolidColorBrush(blackFontColor);


                } 
            }
            
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
