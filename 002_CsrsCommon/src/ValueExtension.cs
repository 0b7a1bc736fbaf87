using Csrs.Common.Base;

namespace Csrs.Common
{
    /// <summary>
    /// The value of a data attribute as the calculations test it before using it.
    /// </summary>
    public class ValueExtension<T> where T : struct
    {
        private readonly DataAttribute<T> m_attribute;

        public ValueExtension(DataAttribute<T> attribute)
        {
            m_attribute = attribute;
        }

        public static explicit operator ValueExtension<T>(DataAttribute<T> attribute)
        {
            return new ValueExtension<T>(attribute);
        }

        /// <summary>
        /// True when the attribute holds a value and the value is not zero.
        /// </summary>
        public bool IsNotNullAndZero()
        {
            if (m_attribute == null)
            {
                return false;
            }
            T? value = m_attribute is NDataAttribute<T> nullable ? nullable.NullableValue : m_attribute.Value;
            return value.HasValue && !value.Value.Equals(default(T));
        }
    }
}
