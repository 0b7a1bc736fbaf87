using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.ErrorHandler;

namespace Csrs.Common.ValidationRules
{
    /// <summary>
    /// This class is an base class for implementing validation rules.
    /// </summary>    
    public abstract class Rule : ValidationRule
    {
        /// <summary>
        /// Constructor for the class.
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="displayName"></param>
        /// <param name="brokenDescription"></param>
        public Rule(string propertyName, string displayName, string brokenDescription)
        {
            // Set once here. The setters are protected, so only subclasses can change the values
            // later.
            Description = brokenDescription;
            PropertyName = propertyName;
            DisplayName = displayName;
        }

        /// <summary>
        /// This property holds the description of the error occured.
        /// </summary>
        private string _description;
        public virtual string Description
        {
            get
            {
                return _description;
            }
            protected set
            {
                _description = value;
            }
        }

        /// <summary>
        /// This property holds the property name of the object on which validation is checked. 
        /// </summary>
        private string _propertyName;
        public virtual string PropertyName
        {
            get
            {
                // Null reads as empty text and whitespace is trimmed, so hashing and display never
                // see null.
                return (_propertyName ?? string.Empty).Trim();
            }
            protected set
            {
                _propertyName = value;
            }
        }

        /// <summary>
        /// This property holds the display name of the property on which validation was executed.
        /// </summary>
        private string _displayName;
        public virtual string DisplayName
        {
            get
            {
                return (_displayName ?? string.Empty).Trim();
            }
            protected set
            {
                _displayName = value;
            }
        }

        /// <summary>
        /// This method returns a string that combines the Rules, PropertyName and Description.
        /// </summary>
        public override string ToString()
        {
            // Identity depends on the rule type, property and description, so two rules that
            // differ only in display name are equal.
            return this.GetType().Name + "- " + PropertyName + " :" + Description;
        }

        /// <summary>
        /// This method returns a hash code for the instance.
        /// </summary>
        public override int GetHashCode()
        {
            // Derived from ToString, so the hash code changes if a subclass changes Description
            // later.
            return ToString().GetHashCode();
        }

        public abstract bool ValidateRule (BaseItem _baseItem);
    }
}
