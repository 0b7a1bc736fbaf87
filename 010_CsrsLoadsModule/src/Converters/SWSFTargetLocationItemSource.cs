/*
 * Hands the target's value back to the source unchanged in ConvertBack, with no type conversion
 * applied.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Windows.Data;
namespace Csrs.LoadsModule.Converters
{
    public partial class SWSFTargetLocationItemSource
    {
        public SWSFTargetLocationItemSource() { }

        public object ConvertBack(object value, Type targetType,
                object parameter, System.Globalization.CultureInfo culture)
        {
            return value;
        }
    }
}
