/*
 * ValueChanged hands handlers both the old and new values of Value; IHasParent exposes a settable
 * untyped Parent reference.
 */
using System;

namespace Csrs.Common.HelperUtil
{
    public delegate void ValueChangedDelegate<ValueType>(ValueType oldValue, ValueType newValue);

    public interface IValueMonitor<ValueType>
    {
        event ValueChangedDelegate<ValueType> ValueChanged;
        ValueType Value { get; }
    }

    public interface IHasParent
    {
        object Parent { get; set; }
    }
}
