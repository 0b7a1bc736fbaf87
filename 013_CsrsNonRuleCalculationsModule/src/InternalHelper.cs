using Csrs.Common;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Unit conversions of the section modulus calculation, written from its calls.
    /// </summary>
    internal static class InternalHelper
    {
        public static double ConvertToMeterFromMillimeter(double millimetre)
        {
            return millimetre / 1000;
        }

        /// <summary>
        /// Converts a value from baseUnit to destUnit through the program's unit tables; result is
        /// left as it was when the units do not convert.
        /// </summary>
        public static void ConvertUnit(double value, string destUnit, string baseUnit, ref double result)
        {
            if (UnitsConverter.TryConvert(value, destUnit, baseUnit, out double converted))
            {
                result = converted;
            }
        }
    }
}
