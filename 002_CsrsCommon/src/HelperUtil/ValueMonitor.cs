using System.Collections.Generic;

namespace Csrs.Common.HelperUtil
{
    /// <summary>
    /// Raises ValueChanged only when the new value differs from the current one.
    /// </summary>
    public class ValueMonitor<ValueType> : IValueMonitor<ValueType>
    {
        private ValueType aValue;
        private IEqualityComparer<ValueType> comparer;


        public ValueMonitor(ValueType initialValue)
        {
            aValue = initialValue;
        }

		public ValueMonitor(ValueType initialValue, IEqualityComparer<ValueType> comparator)
		{
            aValue = initialValue;
            comparer = comparator;
		}


        public ValueType Value
        {
            get { return aValue; }
            set
            {
                bool isEqual = false;
                if (comparer == null)
                {
                    // With no comparer, object equality is used, which also handles a null current value.
                    isEqual = object.Equals(aValue, value);
                }
                else
                {
                    isEqual = comparer.Equals(aValue, value);
                }
                
                if (isEqual)
                {
                    return;
                }
                ValueType oldValue = aValue;
                aValue = value;
                if (ValueChanged != null)
                    ValueChanged(oldValue, aValue);
            }
        }

        /// <summary>
        /// Sets the value of the this value monitor to the new value without raising any events
        /// </summary>
        /// <param name="newValue">New Value</param>
        public void SetQuietly(ValueType newValue)
        {
            // Skips the comparison and the event, so listeners keep the old value until the next
            // real change.
            aValue = newValue;
        }
        public event ValueChangedDelegate<ValueType> ValueChanged;
    }
}
