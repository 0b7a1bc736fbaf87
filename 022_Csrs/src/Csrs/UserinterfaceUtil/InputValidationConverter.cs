/*
 * Feeds a boolean property from an EnumInputValidation value. Convert returns true for every
 * listed member, for any other value and for null, so the result does not depend on the rule.
 * ConvertBack reports only whether the control's value is non-null, and both methods are explicit
 * interface members.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Controls;
using System.Windows.Data;

namespace Csrs.UserinterfaceUtil
{
    public class InputValidationConverter : IValueConverter
    {
        public InputValidationConverter()
        {
        }

        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The switch unboxes first, so a non-null value of an unrelated type throws
                // InvalidCastException instead of reaching the final return.
                switch ((EnumInputValidation)value)
                {
                    case EnumInputValidation.NotApplicable:
                        return true;

                    case EnumInputValidation.IsLessThanOne:
                        return true;

                    case EnumInputValidation.IsLessThanZero:
                        return true;

                    case EnumInputValidation.IsGreaterThanZero:
                        return true;

                    case EnumInputValidation.IsGreaterThanOne:
                        return true;

                    case EnumInputValidation.IsAlphabet:
                        return true;

                    case EnumInputValidation.IsMasterSheetDisabled:
                        return true;
                }
            }
            return true;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A false bool is still non-null, so it comes back as true.
            if (value != null)
            {
               
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
