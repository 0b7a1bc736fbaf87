/*
 * Maps an EnumInputType value to a color string that WPF can turn into a brush. The SubModeler,
 * SubUser and Mixed values get fixed ARGB hex colors, while Default and any other value give
 * "Black".
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.FEModelModule.Converters
{
    // Converter used for color values.
    public class InputTypeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed EnumInputType for this unboxing cast to succeed.
            switch ((EnumInputType)value)
            {
                case EnumInputType.SubModeler: return "#FF0531E4";
                case EnumInputType.SubUser: return "#FF197E14";
                case EnumInputType.Mixed: return "#FFFF5D0D";
                case EnumInputType.Default: return "Black";
                default: return "Black";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
