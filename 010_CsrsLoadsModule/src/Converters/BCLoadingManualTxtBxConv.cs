/*
 * Turns a bound DataAttribute<BCLoadingManual> into a boolean that is true only when its Value's
 * text is "BLAF" or "BLA", and false for every other value.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;

namespace Csrs.LoadsModule.Converters
{
    public class BCLoadingManualTxtBxConv : IValueConverter
    {
        public BCLoadingManualTxtBxConv() { }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool isreadonly = false;
            if (value == null)
            {
                // A null source yields Binding.DoNothing, so the target keeps its current value
                // rather than receiving false.
                return Binding.DoNothing;
            }
            else
            {
                // The match is on the ToString text of Value; a source of any other type throws
                // InvalidCastException at this cast.
                switch (((DataAttribute<BCLoadingManual>)value).Value.ToString())
                {
                    case "BLAF":
                        isreadonly = true;
                        break;
                    case "BLA":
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
            // The target's value goes back to the source unchanged.
            return value;
        }
    }
}
