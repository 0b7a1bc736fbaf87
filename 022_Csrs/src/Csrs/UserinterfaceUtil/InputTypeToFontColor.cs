/*
 * Maps an input-type enum value to a font color string read from appSettings, for one-way WPF
 * bindings. Each recognised EnumInputType picks its own setting key, and null or any value outside
 * the switch falls back to the DefaultWhiteFont key.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Configuration;
using System.Globalization;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class InputTypeToFontColor : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return GetConverterParameterData(value);
        }

        private string GetConverterParameterData(object value)
        {
            if (value != null)
            {
                // Unboxing needs a boxed EnumInputType or its underlying integral type; any other
                // type throws InvalidCastException.
                var enumInputType = (EnumInputType)value;
                switch (enumInputType)
                {
                    case EnumInputType.NA:
                        // Each key must exist in appSettings, because a missing key yields null
                        // and ToString then throws.
                        return ConfigurationManager.AppSettings["BlueFont"].ToString();
                    case EnumInputType.NC:
                        return ConfigurationManager.AppSettings["BlackFont"].ToString();
                    case EnumInputType.IE:
                        return ConfigurationManager.AppSettings["OrangeFont"].ToString();
                    case EnumInputType.LM:
                        return ConfigurationManager.AppSettings["GreenFont"].ToString();
                    case EnumInputType.IS:
                        return ConfigurationManager.AppSettings["RedFont"].ToString();
                }
            }
            return ConfigurationManager.AppSettings["DefaultWhiteFont"].ToString();
        }
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
