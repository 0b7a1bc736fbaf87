using Csrs.Interfaces;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using Csrs.Common.ValidationRules;
using System.Drawing.Design;
using Newtonsoft.Json;

namespace Csrs.Common.Base
{
    /// <summary>
    /// Generic Implementation for the Nullable data type attribute.
    /// Used for null data value initialization.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    [Editor(typeof(ComplexTypesUIEditor), typeof(UITypeEditor))]
    public partial class NDataAttribute<T> : DataAttribute<T>, INDataAttribute where T:struct
    {
        /// <summary>
        /// Nullable type
        /// </summary>
        Nullable<T> _nvalue;
        /// <summary>
        /// Propoerty implentation of an attribute
        /// </summary>
        public Nullable<T> Nvalue
        {
            get
            {
                // Nvalue is null until a value is set; Value still holds default(T) in that state.
                return _nvalue;
            }

            set
            {
                // The earlier null state is captured before the assignment so a change from null
                // to a value equal to default(T) still raises a change.
                bool fromNullToValue = false;
                if (!_nvalue.HasValue)
                {
                    fromNullToValue = true;
                }

                _nvalue = value;

                if (_nvalue.HasValue)
                {
                    // The equality check boxes both values; when they are equal, the base setter
                    // would not notify, so the explicit trigger below covers the change from null.
                    if (!_value.Equals(_nvalue))
                    {
                        Value = _nvalue.Value;
                    }

                    else
                        if (fromNullToValue)
                        TriggerValueChange();
                }
                else
                {
                    // Clearing to null resets Value to default(T) directly, bypassing the equality
                    // check, then clears HasValue after notifying.
                    _old = _value;
                    _value = new T();
                    TriggerValueChange();
                    HasValue = false;
                }
            }
        }
        /// <summary>
        /// Overriden virtual function from the base class, keeps the nullable value in step with the value
        /// </summary>
        public override T Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                // Outside serialisation every set mirrors into Nvalue; during deserialisation only
                // a value already flagged by HasValue is mirrored, so unset attributes stay null.
                // An attribute without a parent cannot tell loading from a set, so it mirrors a
                // value that changes Value: loading an unset one writes back the default it holds.
                if (_parent != null ? !_parent._onSerializingorDeserializing : !_value.Equals(value))
                    _nvalue = value;
                else if(HasValue)
                {
                    _nvalue = value;
                }
                base.Value = value;
            }
        }

        /// <summary>
        /// Default contructor
        /// </summary>
        /// <summary>
        /// Sets the value, null included (SetValue(T) of the base takes no null).
        /// </summary>
        public void SetValue(Nullable<T> value)
        {
            Nvalue = value;
        }

        /// <summary>SetValue(T?) as the multi-beam picking calls it.</summary>
        public void AddOrUpdateExValue(Nullable<T> value)
        {
            Nvalue = value;
        }

        public NDataAttribute()
        {
            _nvalue = null;
        }
        /// <summary>
        /// Contructor to pass the value
        /// </summary>
        /// <param name="value"></param>
        public NDataAttribute(T value)
        {
            // A non-nullable T always converts to a nullable with a value, so the else branch
            // never runs and Nvalue starts set.
            _nvalue = value;
            if (_nvalue.HasValue)
            {
                Value = _nvalue.Value;
            }
            else
            {
                T _temp = new T();
                Value = _temp;
            }
        }

        /// <summary>
        ///  Contructor to pass the value and unit
        /// </summary>
        /// <param name="value"></param>
        /// <param name="unit"></param>
        /// <summary>A value that may be none (null), and a value with the way it was given.</summary>
        public NDataAttribute(T? value) : this() { Nvalue = value; }

        public NDataAttribute(T value, Csrs.Common.CommonEntities.Enumeration.EnumInputType inputType) : this(value) { InputType = inputType; }

        public NDataAttribute(T value, string unit)
        {
            _nvalue = value;
            if (_nvalue.HasValue)
            {
                Value = _nvalue.Value;
            }
            else
            {
                T _temp = new T();
                Value = _temp;
            }

            // Unit is set after Value; with no parent the order makes no difference to
            // notifications.
            Unit = unit;
        }

        public NDataAttribute(BaseItem parent, string propName, System.Action<string> notifyAction, System.Func<string, ReadOnlyCollection<Rule>> validateAction,string displayname)
            : base(parent, propName, notifyAction, validateAction, displayname) 
        { }


        public NDataAttribute(BaseItem parent, string propName, System.Action<string> notifyAction, System.Func<string, ReadOnlyCollection<Rule>> validateAction, string displayname, string displayNameScript)
            : base(parent, propName, notifyAction, validateAction, displayname)
        {
	        DisplayNameScript = displayNameScript;
        }

	    public NDataAttribute(BaseItem parent, string propName, System.Action<string> notifyAction, System.Func<string, ReadOnlyCollection<Rule>> validateAction,bool isMandatory, string displayname)
            : base(parent, propName, notifyAction, validateAction,isMandatory, displayname) 
        { }

        public NDataAttribute(BaseItem parent, string propName, System.Action<string> notifyAction, bool isMandatory, string displayname)
            : base(parent, propName, notifyAction,isMandatory, displayname) { }

        /// <summary>
        /// Return Value of an Attribute
        /// </summary>
        [JsonIgnore]
        public object GetNValue
        {
            get
            {
                // Callers get null when unset, rather than the default(T) held in Value.
                if (_nvalue.HasValue)
                {
                    return _nvalue;
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Notifies that the nullable value changed and raises the error for the attribute.
        /// </summary>
        public override void RaiseError()
        {
            // Nvalue is refreshed first so bindings on the nullable value update along with Value.
            NotifyPropertyChanged("Nvalue");
            base.RaiseError();
        }
    }
}
