using System;
using System.Globalization;
using System.Windows.Data;

namespace Csrs.BasicDataModule.Converters
{
    /// <summary>
    /// Converts a bulkhead type to the name shown in the properties window.
    /// </summary>
    public class BulkheadTypeToString : IValueConverter{

        /// <summary>
        /// Converts bulkheads.
        /// </summary>
        /// <param name="value">Requested value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Requested parameter.</param>
        /// <param name="culture">Requested culture.</param>
        /// <returns>Converted value.</returns>
        object IValueConverter.Convert(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            // Starts empty so that a null value, or a kind with no case below, shows as blank text
            // rather than a type name.
            var ret = string.Empty;
            if (value != null)
            {
                // The unboxing cast needs the boxed value to be exactly a BulkHeadType. A boxed
                // int or any other type throws InvalidCastException, so bindings must supply the
                // enum itself.
                switch ((Csrs.Common.CommonEntities.Enumeration.BulkHeadType)value)
                {
                    case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.AfterPeak_Tank:
                        ret = "Aft Peak";
                        break;
                    case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.EngineRoom:
                        ret = "Engine Room Fwd";
                        break;
                    case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.SlopTank:
                        ret = "Slop Tank Fwd";
                        break;
                    case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.PumpRoom:
                        ret = "Pump Room Fwd";
                        break;
                    case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Cargo_Tank:
                        ret = "Cargo";
                        break;
                    case Csrs.Common.CommonEntities.Enumeration.BulkHeadType.Collision:
                        ret = "Collision";
                        break;
                }
            }
           // Only the six kinds listed get a label. Adding an enum member needs a new case here,
           // or it displays as blank.
           return ret; 
        }

        /// <summary>
        /// Converts bulkheads back.
        /// </summary>
        /// <param name="value">Requested value.</param>
        /// <param name="targetType">Target type.</param>
        /// <param name="parameter">Requested parameter.</param>
        /// <param name="culture">Requested culture.</param>
        /// <returns>Converted value.</returns>
        object IValueConverter.ConvertBack(object value, Type targetType,
            object parameter, CultureInfo culture)
        {
            return 0;
        }
    }
}
