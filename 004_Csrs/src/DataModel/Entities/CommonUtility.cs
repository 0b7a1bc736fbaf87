using System;
using Csrs.Common.Base;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Conversions the modeler and the rule calculations use on entity values (written from their
    /// callers): an entity attribute converts through its value.
    /// </summary>
    public static class CommonUtility
    {
        private static object Unwrap(object value) => value is IDataAttribute attribute ? attribute.GetValue : value;

        public static int ConvertToInt32(object value) => Convert.ToInt32(Unwrap(value));

        public static string ConvertToString(object value) => Convert.ToString(Unwrap(value));

        /// <summary>
        /// The value through a decimal, so that binary noise (0.30000000000000004) is dropped, as an
        /// entity attribute (it reads as a double where a double is wanted).
        /// </summary>
        public static NDataAttribute<double> ConvertDoubleToDecimal(object value) => new NDataAttribute<double>((double)Convert.ToDecimal(Unwrap(value)));

        public static T ConvertStringToEnum<T>(string value) where T : struct => (T)Enum.Parse(typeof(T), value, true);
    }
}
