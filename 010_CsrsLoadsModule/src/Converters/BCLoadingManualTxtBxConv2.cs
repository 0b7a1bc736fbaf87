/*
 * Turns a bound DataAttribute<BCLoadingManual> into a boolean that is true only when its Value's
 * text is "BLAF" or "BLF"; every other value gives false.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.LoadsModule.Converters
{
    public class BCLoadingManualTxtBxConv2 : IValueConverter
    {
        public BCLoadingManualTxtBxConv2() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isreadonly = false;
            if (value == null)
            {
                // Null leaves the target untouched through Binding.DoNothing instead of setting
                // false.
                return Binding.DoNothing;
            }
            else
            {
                // Same test as BCLoadingManualTxtBxConv except that "BLF" replaces "BLA", so
                // "BLAF" gives true in both converters.
                switch (((DataAttribute<BCLoadingManual>)value).Value.ToString())
                {
                    case "BLAF":
                        isreadonly = true;
                        break;
                    case "BLF":
                        isreadonly = true;
                        break;
                    default:
                        isreadonly = false;
                        break;
                }
            }
            return isreadonly;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
