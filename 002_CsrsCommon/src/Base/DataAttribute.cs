using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Csrs.Common.Services;

using System.Collections.ObjectModel;
using System.Drawing.Design;
using System.Linq;

namespace Csrs.Common.Base
{
    /// <summary>
    /// Design-time editor attribute for property grids; it has no effect on runtime behaviour.
    /// </summary>
    [Editor(typeof(ComplexTypesUIEditor), typeof(UITypeEditor))]
    /// <summary>
    /// DataAttribute Generic Base Class
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public partial class DataAttribute<T> : Composite,INotifyPropertyChanged, IDataErrorInfo, IDataAttribute, IObjectComparer<IDataAttribute>
    {
        /// <summary>
        /// Notification on Property change event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Parent object in which the attribute belongs to
        /// </summary>
        protected BaseItem _parent;
        /// <summary>
        /// Value
        /// </summary>
        protected T _value;
        /// <summary>
        /// Value Cahnged Or not will be decided based on current value and old value
        /// </summary>
        protected T _old;
        /// <summary>
        /// Flag to indicate whether object has error in it, false by private variable
        /// </summary>
        bool _hasError;

        /// <summary>
        /// _hasValue is False by default
        /// when value change happen by user this will be set to TRUE
        /// this is applicable only for production and to handle System default case in dropdown option
        /// </summary>
        bool _hasValue;

        /// <summary>
        /// Method to notify the parent object that property value changed, used to call RaiseError
        /// </summary>
        System.Action<string> _notifyAction;
        /// <summary>
        /// Method to validate the object.
        /// </summary>
        Func<string, ReadOnlyCollection<Rule>> _validateAction;
        /// <summary>
        /// Property name for the parent object, used while call notifyChanged action when property is set
        /// </summary>
        string _propName;
        /// <summary>
        /// input type of the display on UI, Defaults to Readonly
        /// <seealso cref="EnumInputType"/>
        /// </summary>
        EnumInputType _inputType;
        EnumInputType _PrevinputType;
        /// <summary>
        /// Error Message for Windows Binding List
        /// </summary>
        string _error;
        /// <summary>
        /// Displayname for the attribute defined in cmd file or overridden in plugin
        /// </summary>
        string _displayName;
        /// <summary>
        /// id of the object, must be unique across the objects
        /// </summary>
        string _id;
        /// <summary>
        /// Error Message for cross validation
        /// </summary>
        string m_error;
        /// <summary>
        /// Attribute is Applicable on the UI for the current input combination
        /// </summary>
        bool _isApplicable = true;
        /// <summary>
        /// Mandatory attribute for export, defaulted to true
        /// </summary>
        bool _isMandatory = true;
        /// <summary>
        /// default contructor
        /// </summary>
        public DataAttribute()
        {
        }
        /// <summary>
        /// These value constructors leave the parent null, so later changes to Value never notify,
        /// validate or set HasValue.
        /// </summary>
        public DataAttribute(T value)
        {
            _value = value;
        }

        /// <summary>
        ///  contructor with value and asociated unit
        /// </summary>
        /// <param name="value">Value of this attribute</param>
        /// <param name="unit">unit the value measured</param>
        public DataAttribute(T value, string unit)
        {
            _value = value;
            // Unit is the source unit used by TryGetValueAs when converting to another unit.
            Unit = unit;
        }
        /// <summary>
        ///  contructor with value and asociated unit and DisplayName
        /// </summary>
        /// <param name="value">Value of this attribute</param>
        /// <param name="unit">unit the value measured</param>
        /// <param name="displayname">Display name for the attribute</param>
        public DataAttribute(T value, string displayname, string unit)
        {
            _value = value;
            Unit = unit;
            _displayName=displayname;
        }
        /// <summary>
        ///  contructor with value and asociated unit and DisplayName and Id
        /// </summary>
        /// <param name="value">Value of this attribute</param>
        /// <param name="unit">unit the value measured</param>
        /// <param name="displayname">Display name for the attribute</param>
        /// <param name="id">unique id for the given attribute and should be unique across all attributes within a parent</param>
        public DataAttribute(T value, string displayname, string unit, string id)
        {
            _value = value;
            Unit = unit;
            _displayName = displayname;
            _id = id;
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="propName"></param>
        /// <param name="notifyAction"></param>
        /// <param name="validateAction"></param>
        /// <param name="displayname"></param>
        public DataAttribute(BaseItem parent, string propName, System.Action<string> notifyAction, System.Func<string, ReadOnlyCollection<Rule>> validateAction, string displayname)
        {
            // With a parent and property name the attribute takes part in change notification,
            // validation keys and cross-validation.
            _parent = parent;
            _propName = propName;
            _notifyAction = notifyAction;
            _validateAction = validateAction;
            _displayName= displayname;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent">BaseItem that holds the current attribute property</param>
        /// <param name="propName">Name of the property in the parent object</param>
        /// <param name="notifyAction">Notify Action to raise any event during value change</param>
        /// <param name="validateAction">Validation Context, validations done</param>
        /// <param name="isMandatory">isMandatory flag for the property for the validation and reports</param>
        /// <param name="displayname"> default display name</param>
        public DataAttribute(BaseItem parent, string propName, System.Action<string> notifyAction, System.Func<string, ReadOnlyCollection<Rule>> validateAction, bool isMandatory, string displayname)
        {
            _parent = parent;
            _propName = propName;
            _notifyAction = notifyAction;
            _validateAction = validateAction;
	        // An explicit mandatory flag overrides the field default of true.
	        _isMandatory = isMandatory;
            _displayName = displayname;
        }
        /// <summary>
        /// 
        /// </summary>
        /// <param name="parent">BaseItem that holds the current attribute property</param>
        /// <param name="propName">Name of the property in the parent object</param>
        /// <param name="notifyAction">Notify Action to raise any event during value change</param>
        /// <param name="isMandatory">mandarory flag, if this propety is a mandatory for the given combination</param>
        /// <param name="displayname"> default display name</param>
        public DataAttribute(BaseItem parent, string propName, System.Action<string> notifyAction, bool isMandatory, string displayname)
        {
            // This overload passes no validation delegate; the shown code never calls the stored
            // delegate, so validation still runs through the validation service.
            _parent = parent;
            _propName = propName;
            _notifyAction = notifyAction;
	        _isMandatory = isMandatory;
            _displayName= displayname;
        }

        /// <summary>
        /// id of the element
        /// </summary>
        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// previous value, not serialized
        /// </summary>
        [JsonIgnore]
        public T PrevValue
        {
            get
            {
                // PrevValue holds the value before the last real change; during serialisation it
                // is set to the new value instead.
                return _old;
            }
            private set
            {
                _old = value;
            }
        }

        /// <summary>
        /// Attribute applicable in the sense will it be visible to the user
        /// </summary>
        [JsonIgnore]
        public bool IsApplicable
        {
            get { return _isApplicable; }
            set { _isApplicable = value; }
        }
        /// <summary>
        /// HasValue flag for value , this will be set to TRUE when there is value change through UI.
        /// </summary>
        public virtual bool HasValue
        {
            get { return _hasValue; }
            set
            {
                // HasValue is also cleared when the nullable wrapper is reset to null.
                _hasValue = value;
            }
        }

        /// <summary>
        /// Value of the current property, castable based on the type input.
        /// </summary>
        public virtual T Value
        {
            get
            {
                return _value;
            }

            set
            {
                // Assigning an equal value, or null over null, changes nothing and raises no
                // notification.
                if ((_value == null && value != null) || (_value != null && (_value.Equals(value) == false)))
                {
                    // While the parent is being serialised or deserialised, the old value is set
                    // to the incoming value so loading data does not look like a user change.
                    _old = (_parent != null && _parent._onSerializingorDeserializing) ? value : _value;
                    _value = value;
                    TriggerValueChange();
                }
            }
        }

        /// <summary>
        /// Unit for the given attribute, will be converted based on the screen unit type, ex. meter to inch or vice versa.
        /// </summary>
        [JsonIgnore]
        public string Unit { get; set; }
        /// <summary>
        /// input tyle for the current attribute, this will decide the way user can enter the data defaulted to readonly
        /// </summary>
        /// <summary>
        /// The input type the attribute has while its value is the calculated one (the cargo tank
        /// screen marks an edit as user input when the type differs from it).
        /// </summary>
        [JsonIgnore]
        public EnumInputType CalculatedInputType { get; set; } = EnumInputType.Calculated;

        public EnumInputType InputType
        {
            get { return _inputType; }
            set 
            {
                // The previous input type is recorded on every assignment, even when the value is
                // unchanged, and the notification is raised unconditionally.
                this._PrevinputType = _inputType;
                this._inputType = value;
                NotifyPropertyChanged("InputType");
            }
        }
        /// <summary>
        /// previous input type set for this attribute , defaulted to none
        /// </summary>
        public EnumInputType PreviousInputType
        {
            get { return _PrevinputType; }
        }
        /// <summary>
        /// display name for the given attribute, this can be overridden in plugin
        /// </summary>
        [JsonIgnore]
        public string DisplayName
        {
            get { return _displayName; }
            set
            {
                _displayName = value;
                 NotifyPropertyChanged("DisplayName");
            }
        }
        /// <summary>
        /// Display name converted the way to maininitable in ES Script.
        /// </summary>
        [JsonIgnore]
        public string DisplayNameScript { get; protected set; }
        /// <summary>
        /// isMandatory : 
        /// true : If user input is mandotory for this attribute. 
        /// false : value can be null or empty
        /// </summary>
        [JsonIgnore]
        public bool IsMandatory
        {
            get { return _isMandatory; }
            set
            {
                _isMandatory = value;
                NotifyPropertyChanged("IsMandatory");
            }
        }

        #region Implement IDataErrorInfo
        [JsonIgnore]
        public string Error
        {
            get
            {
                // The error is taken from the indexer; a blank or whitespace-only message is
                // turned into null so bindings see no error.
                string sErroMsg = this[string.Empty];
                if (sErroMsg != null && sErroMsg.Trim().Length == 0)
                    sErroMsg = null;
                return sErroMsg;
            }
            set
            {
                // The stored _error is never read; Error always comes from the indexer.
                _error = value;
            }
        }



        [JsonIgnore]
        public bool HasError
        {
            get
            {
                // HasError is recomputed on each read from Error, so it reflects the current
                // validation-service state.
                if (!string.IsNullOrEmpty(Error))
                    _hasError = true;
                else
                    _hasError = false;

                return _hasError;
            }
        }
        #endregion

        /// <summary>
        /// Abstract Class Implementation of IDataAttribute, converts value to string, or returns null when there is no value.
        /// </summary>
        public override string sValue
        {
            get
            {
                if (this.Value != null)
                {
                    return Value.ToString();
                }
                return null;
            }
        }

        public override string LabelName
        {
            get { return DisplayName; }
        }

        public override string sUnit
        {
            get { return Unit; }
        }

        /// <summary>
        /// Error property for the Csrs implmentation of IDataError information.
        /// </summary>
        [JsonIgnore]
        public string this[string propName]
        {
            // The property name passed in is ignored; the error depends only on this attribute's
            // key.
            get
            {
                Csrs.Common.Validation.CsrsValidationError errList= null;

                // The validation-service messages come first; the locally set cross-validation
                // message is used only when no service entry matched this key.
                if (!string.IsNullOrEmpty(_propName) && ValidationService.ValidationMessages != null && ValidationService.ValidationMessages.Count > 0)
                {
                   // The match uses Contains, so a key that is a substring of another entry's
                   // property name can pick up that entry's message.
                   errList  = ValidationService.ValidationMessages.FirstOrDefault(s => s.PropertyName.Contains(GetKey()));
                   if (errList != null && errList.ErrorMessage != null)
                   {
                       return errList.ErrorMessage;

                   }
                }
                // If a service entry matched but had no message, the local error is not shown.
                if(errList == null && !String.IsNullOrEmpty(m_error))
                    return m_error;

                return null;
            }
        }


        /// <summary>
        /// Triggers the notification event to the parent object about the value changed event.
        /// Also calls the validate action if there is any.
        /// </summary>
        protected void TriggerValueChange()
        {
            // Nothing is signalled while the parent serialises or deserialises, or when there is
            // no parent.
            if (_parent != null && !_parent._onSerializingorDeserializing)
            {
                this.HasValue = true;
                // While CommonService is rounding, HasValue is still set but notification,
                // validation and the parent callback are skipped.
                if (!CommonService.IsRoundIng && _parent != null)
                {
                    NotifyPropertyChanged("Value");
                    RegisterUndo();
                    Validate();
                    // The parent callback runs after validation, so handlers see the updated error
                    // state.
                    _notifyAction(_propName);
               }
           }
        }

        /// <summary>
        /// Removes the trailing spaces from begining and ending.
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        protected string CleanString(string s)
        {
            return (s ?? "").Trim();
        }

        /// <summary>
        /// Gets the Key for the validation, for GUI , its Parent Typename - Propertyname.
        /// if we have multiple instance ex. metaparymeter then it will return Metaparamiter0-ParameterType or if we have collection Element prefix will be Pluralized version of the Metaparamiter.
        /// </summary>
        /// <returns></returns>
        public string GetKey()
        {
            // For example, a parent of type Pipe with property Length gives a key like
            // "Pipe-Length"; repeated instances add an index such as
            // "Metaparameter0-ParameterType".
            return BaseItemService.CreateKey(_parent, _propName);
        }
        /// <summary>
        /// Raise Property Changed Event
        /// </summary>
        /// <param name="propName"></param>
        public void NotifyPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
        /// <summary>
        /// Raises property changed for the current property and notifies the related probes.
        /// </summary>
        public virtual void RaiseError()
        {
            NotifyPropertyChanged("Value");
            // RaiseError refreshes the bound Value so the UI re-reads the error, then notifies the
            // related probes for this property.
            BaseProbeService.NotifyXProbes(_parent, _propName);
        }

        public virtual void RemoveError()
        {
            // The service entry is removed before the local error is cleared, so the refresh that
            // follows shows no error.
            ValidationService.RemoveValidationResult(GetKey());
            m_error = null;
            RaiseError();
        }
        /// <summary>
        /// Sets the error message on the attribute and raises the error.
        /// </summary>
        public void SetError(string errMsg)
        {
            m_error = errMsg;
            RaiseError();
        }
        /// <summary>
        /// Register Undo mechanism, not used so far.
        /// </summary>
        private void RegisterUndo()
        {
            string _oldValue = _old!= null ? _old.ToString() : "";
        }

        /// <summary>
        /// Validate function to execute the validation rules for the value attribute.
        /// </summary>
        public void Validate()
        {
            // Validation is skipped entirely when BaseItemService.ObjDID reports true for the
            // parent.
            if (!BaseItemService.ObjDID(_parent))
            {
                BaseItemService.SetTimer(_parent,DateTime.Now);
                // Cross-validation is triggered only when the parent has loaded and
                // ValidateResults for this property returns true.
                if (!CommonService.IsRoundIng && BaseItemService.IsLoaded(_parent) && !string.IsNullOrEmpty(_propName) && ValidationService.ValidateResults(_parent, _propName, _value, _displayName, this))
                {
                    // The rule key is the parent-name object's type name joined with the property
                    // name by a hyphen.
                    var propkeys = BattService.GetValidationRule(BaseItemService.GetParentName(_parent).GetType().Name + "-" + _propName);
                    ValidationService.TriggerXvalidation(propkeys);
                }
            }
        }

        /// <summary>
        /// Unit Conversion methods 
        /// </summary>
        /// <param name="destUnit"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        public bool TryGetValueAs(string destUnit, out double result)
        {
            result = 0;
            try
            {
                double taV = Convert.ToDouble(_value);
                // The target unit is passed before the source unit; the order must match the
                // signature of Conv.
                if (UnitConversionService.Conv(taV, destUnit, Unit, out result))
                    return true;

                return false;
            }
            catch (InvalidCastException icex)
            {
                Global.Log(icex.Message, EnumCategory.Exception,EnumPriority.Low);
                return false;
            }
            catch (Exception ex)
            {
                Global.Log(ex.Message, EnumCategory.Exception,EnumPriority.Low);
            }
            return false;
        }

        [JsonIgnore]
        public object GetValue
        {
            get
            {
                // GetValue returns an empty string instead of null, so comparisons never see a
                // null on this side.
                if (Value != null)
                {
                    return Value;
                }
                return "";
            }
        }

        [JsonIgnore]
        public string PropName
        {
            get { return _propName; }
        }

        [JsonIgnore]
        public object GetOldValue
        {
            get
            {
                return _old;
            }
        }
        /// <summary>
        /// Get the DataType for the same
        /// </summary>
        /// <returns></returns>

        public System.Type GetDataType()
        {
            return typeof(T);
        }

        /// <summary>
        /// Abstract class that needs to be implemented , for comparison of data.
        /// </summary>
        /// <param name="dest"></param>
        /// <returns></returns>
        public virtual bool IsEqual(IDataAttribute dest)
        {
            // Doubles are compared after rounding to whole numbers, so 2.4 and 1.6 both round to 2
            // and count as equal.
            if (GetValue is double)
            {
                if (!"".Equals(dest.GetValue) && Comparer.Default.Compare(Math.Round(Convert.ToDouble(GetValue)), Math.Round(Convert.ToDouble(dest.GetValue))) == 0)
                    return true;
            }
            else if (GetValue is Array)
            {
                // Arrays are compared element by element; a non-array destination becomes null and
                // compares unequal.
                return ArraysEqual(GetValue as Array, dest.GetValue as Array);
            }
            else if (Comparer.Default.Compare(GetValue, dest.GetValue) == 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Method to compare the collection of values.
        /// </summary>
        /// <param name="src"></param>
        /// <param name="dest"></param>
        /// <returns></returns>
        bool ArraysEqual(Array src, Array dest)
        {
            // Reference equality, including both null, counts as equal before any length or
            // element check.
            if (src == dest)
            {
                return true;
            }

            if (src == null || dest == null)
            {
                return false;
            }

            if (src.Length != dest.Length)
            {
                return false;
            }

            Comparer comparer = Comparer.Default;

            for (int index = 0; index < src.Length; index++)
            {
                if (comparer.Compare(src.GetValue(index), dest.GetValue(index)) != 0)
                {
                    return false;
                }
            }

            return true;
        }
    }
}
