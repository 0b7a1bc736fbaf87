using Csrs.Common.Base;
using NCalc;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Csrs.Common.ValidationRules
{
    /// <summary>
    /// Class for static Validators of fields
    /// </summary>
    public class GenericFieldValidators
    {
        /// <summary>
        /// Validate for 0 or empty values
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ValidateForZero(object value)
        {

            if (value != null && Convert.ToDouble(value) == 0)
                return ResourceProvider.Instance.ResourceManager.GetString("G00012");
            return "N0000";
        }

        /// <summary>
        /// Validate for values less than zero
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ValidateForZeroOrNegative(object value)
        {
            // Conversion failures are logged at low priority and the value is then treated as
            // valid.
            try
            {
                // Null reports as empty. It is checked before the zero check and the negative
                // check.
                if (value == null)
                    return ResourceProvider.Instance.ResourceManager.GetString("G0006");
                else if (value != null && Convert.ToDouble(value) == 0)
                    return ResourceProvider.Instance.ResourceManager.GetString("G00012");
                else if (value != null && Convert.ToDouble(value) < 0)
                    return ResourceProvider.Instance.ResourceManager.GetString("G0001");
                return "N0000";

            }
            catch (Exception ex)
            {
                ErrorHandler.ErrorHandler.Instance.AddError(ex.Message,
                                                            Csrs.Common.CommonEntities.Enumeration.EnumCategory.Exception,
                                                            Csrs.Common.CommonEntities.Enumeration.EnumPriority.Low
                                                           );
            }
            // Reached only after an exception has been logged, so input that cannot be converted
            // passes.
            return "N0000";

        }

        /// <summary>
        /// Validate Empty Value
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string ValidateForEmpty(object value)
        {
            string str = Convert.ToString(value);
            // Null becomes an empty string through Convert.ToString, so null is also reported as
            // empty.
            if (str != null && str.Length == 0)
                return ResourceProvider.Instance.ResourceManager.GetString("G0006");
            return "N0000";
        }
        /// <summary>
        /// Method to validate the folder name.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
         public static string ValidateFolderName(object value)
        {
            string str = Convert.ToString(value);string returnValue = "N0000";
            // Empty text or more than 248 characters is rejected before touching the file system.
            if (str == null || str.Length == 0 || str.Length > 248)
            {
                returnValue = ResourceProvider.Instance.ResourceManager.GetString("G0008");
            }
            else if (System.IO.Directory.Exists(str) && !IsValidPath(str))
            {
                returnValue = ResourceProvider.Instance.ResourceManager.GetString("G0008");

            }
            else if (!System.IO.Directory.Exists(str))
                //To check the string is having valid path and create new folder
                if (!IsValidPath(str) || !CreateFolder(str) || !IsDirectory(str))
                {
                    returnValue = ResourceProvider.Instance.ResourceManager.GetString("G0008");
                }
            
            return returnValue;
        }
        /// <summary>
        /// Method to check the string format is valid
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
         public static bool IsValidPath(string path)
         {
             // Matches when the path holds any character outside word characters, space, and the
             // class range from space to '.'. The result is true when such a character is present.
             Regex badPathRegex = new Regex(".*[^\\w -.].*");
             return badPathRegex.IsMatch(path);
         }
        /// <summary>
        /// Method to check given string is valid directory path
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
         public static bool IsDirectory(string path)
         {
             // The DirectoryInfo is not used. Only Directory.Exists decides the result.
             System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(path);
             if (System.IO.Directory.Exists(path))
             {
                 return true;
             }
             return false;
         }
         /// <summary>
         /// Method to create the folder
         /// </summary>
         /// <param name="path"></param>
         /// <returns></returns>
         public static bool CreateFolder(string path)
         {
             try
             {
                 System.IO.Directory.CreateDirectory(path);
                 return true;
             }
             catch (Exception ex)
             {
                 // Failures are logged at low priority and reported as false instead of being
                 // thrown.
                 ErrorHandler.ErrorHandler.Instance.AddError(ex.Message,
                                                            Csrs.Common.CommonEntities.Enumeration.EnumCategory.Exception,
                                                            Csrs.Common.CommonEntities.Enumeration.EnumPriority.Low
                                                           );
                 return false;
             }
         }


        /// <summary>
        /// Validate for values less than zero
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string PositiveOrZero(object value)
        {
            if (value != null && Convert.ToDouble(value) < 0)
                return ResourceProvider.Instance.ResourceManager.GetString("G00022");
            return "N0000";
        }
        public static string ValidateCargoHoldCount(object value)
        {
            // Any count above 11 is rejected. Null converts to 0 and passes.
            if (Convert.ToInt32(value) > 11)
                return ResourceProvider.Instance.ResourceManager.GetString("G00034");
            return "N0000";
        }

        /// <summary>
        /// Validates the Filename for invalid characters
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>

        public static string ValidateFilename(object value)
        {     
            char[] invalidFileNameChars = System.IO.Path.GetInvalidFileNameChars();
            string fileName = Convert.ToString(value);
            // Null becomes an empty string, which has no invalid characters and is then reported
            // as empty below.
            bool invalidFileNameCharFound = fileName.IndexOfAny(invalidFileNameChars) >= 0;
            if (invalidFileNameCharFound)
                return ResourceProvider.Instance.ResourceManager.GetString("G00090");
            else
                if (fileName != null && fileName.Length == 0)
                    return ResourceProvider.Instance.ResourceManager.GetString("G00090");

            return "N0000";
        }
        /// <summary>
        /// Validate for values greater than zero
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string NegativeOrZero(object value)
        {
            if (value != null && Convert.ToDouble(value) > 0)
                return ResourceProvider.Instance.ResourceManager.GetString("G00023");
            return "N0000";
        }
    }

    /// <summary>
    /// Valdator class for Maximium Number of characters allowed
    /// </summary>
    public class MaxCharValidation : Csrs.Common.Validation.IValidator
    {
        /// <summary>
        /// Fixed at construction, so one instance enforces one limit.
        /// </summary>
        private int _length;
        public MaxCharValidation(int length)
        {
            _length = length;
        }

        public string Validate(object value)
        {
            string str = Convert.ToString(value);
            // Exactly _length characters passes. Only a longer string fails.
            if (str != null && str.Length > _length)
                return string.Format(ResourceProvider.Instance.ResourceManager.GetString("G0002"), _length.ToString());
            return "N0000";
        }
    }
    /// <summary>
    /// Validator class for setting minimum value
    /// </summary>
    public class MinValueValidation : Csrs.Common.Validation.IValidator
    {
        /// <summary>
        /// Private Memebers
        /// </summary>
        double m_minValue;
        /// <summary>
        /// A field, not a local, so concurrent calls on one instance share this value.
        /// </summary>
        double m_value;

        /// <summary>
        /// Constructor for Minvalue
        /// </summary>
        /// <param name="Minvalue"></param>
        public MinValueValidation(double Minvalue)
        {
            m_minValue = Minvalue;    // set min value
        }
 
        /// <summary>
        /// Validate method
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string Validate(object value)
        {
            string str = Convert.ToString(value);
            // Empty input passes here. Emptiness is a separate rule.
            if (str == null || str == "")
                return "N0000";

            //if valid value entered
            if (double.TryParse(str, out m_value) && m_value < m_minValue)
                return string.Format(ResourceProvider.Instance.ResourceManager.GetString("G0007"), m_minValue);

            return "N0000";
        }
    }

    /// <summary>
    /// Validator class for setting maximum value
    /// </summary>
    public class MaxValueValidation : Csrs.Common.Validation.IValidator
    {
        /// <summary>
        /// private members 
        /// </summary>
        double m_maxValue;
        /// <summary>
        /// Shared per instance, like m_value in MinValueValidation.
        /// </summary>
        double m_value;

        /// <summary>
        /// Constructor for Maxvalue
        /// </summary>
        /// <param name="Maxvalue"></param>
        public MaxValueValidation(double Maxvalue)
        {
            m_maxValue = Maxvalue;    //set max value
        }

       
        /// <summary>
        /// Validate method
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string Validate(object value)
        {
            string str = Convert.ToString(value);
            if (str == null || str == "")
                return "N0000";

           //if string is valid
            if (double.TryParse(str, out m_value) && m_value > m_maxValue)
                return string.Format(ResourceProvider.Instance.ResourceManager.GetString("G00073"), m_maxValue);
            return "N0000";
        }
    }



    /// <summary>
    /// Validator class for setting range of values
    /// </summary>
    public class RangeValidation : Csrs.Common.Validation.IValidator
    {
        /// <summary>
        /// private members
        /// </summary>
        double m_min;
        double m_max;
        /// <summary>
        /// Shared per instance. Concurrent calls on one instance can overwrite each other.
        /// </summary>
        double m_value;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="min"></param>
        /// <param name="max"></param>
        public RangeValidation(double min, double max)
        {
            //set min and max value
            m_min = min;
            m_max = max;
        }

        /// <summary>
        /// Validate method
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string Validate(object value)
        {
            string str = Convert.ToString(value);
            if (str == null || str == "")
                return "N0000";

            //if valid
            if (double.TryParse(str, out m_value))
            {
                //check for range
                if (m_value < m_min || m_value > m_max)
                    return string.Format(ResourceProvider.Instance.ResourceManager.GetString("G0003"), m_min.ToString(), m_max.ToString());
            }
            return "N0000";
        }
    }

    /// <summary>
    /// Validator for Frame Range
    /// </summary>
    public class FrameRangeValidator : Csrs.Common.Validation.IValidator
    {
        /// <summary>
        /// Frame Numbers
        /// </summary>
        private double[] m_FrameNos;

        /// <summary>
        /// Constructor
        /// </summary>
        public FrameRangeValidator()
        {

        }

        /// <summary>
        /// Only used to fill the third placeholder of the error message.
        /// </summary>
        public int Id
        {
            get;
            set;
        }

    
        public string Validate(object frameValues)
        {

            //take the frame numbers only when an array of doubles is passed
            if (frameValues.GetType() == typeof(double []))
                m_FrameNos = frameValues as double[];


           // Needs at least two elements. A shorter array throws IndexOutOfRangeException.
           return CheckForLimits();

        }
        /// <summary>
        /// Validate frame numbers
        /// </summary>
        /// <returns></returns>
        private string validateFrameNumbers()
        {
            if (m_FrameNos != null)
            {
                //Check for limits or range
               return CheckForLimits();
            }            
            return "N0000";

        }

        /// <summary>
        /// Check if in Range
        /// </summary>
        /// <returns></returns>
        private string CheckForLimits()
        {
            // The first frame must not exceed the second. Equal frames pass, for example 12 and
            // 12.
            if (m_FrameNos[0] > m_FrameNos[1])
                return string.Format(ResourceProvider.Instance.ResourceManager.GetString("G00013"), m_FrameNos[0], m_FrameNos[1], Id);
            else if (m_FrameNos[1] < m_FrameNos[0])
                return string.Format(ResourceProvider.Instance.ResourceManager.GetString("G00013"), m_FrameNos[0], m_FrameNos[1], Id);
            else
                return "N0000";
        }
    }

    /// <summary>
    /// Dependency Value validator class
    /// </summary>
    public class DependencyValueValidator
    {
        public DependencyValueValidator()
        {
           
        }
    }

    /// <summary>
    /// A Dependancy properties Validator that validates values based on Key value pair in the Dictionary. 
    /// if valid value exist in the dictioniary then returns "N0000"
    /// </summary>
    public class ShipDependentKeyValueValidator:DependencyValueValidator
    {
        /// <summary>
        /// Static and shared by all callers. The first registration for a key wins, and later ones
        /// are ignored.
        /// </summary>
        static Dictionary<string, object> m_keyValue;
        static Dictionary<string, object> m_keyValueRange; //Holds Key and range of value 
        /// <summary>
        /// Static scratch holding the last split input. Concurrent validations overwrite each
        /// other's input.
        /// </summary>
        static string[] keyValue;
        static string[] keyValueRange;
        public ShipDependentKeyValueValidator()
        {

        }
        /// <summary>
        /// Register Dependency, this will also store value in the DependentValueDictionary
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void AddDependencyKeyValueValidator(string key, string value)
        {
            // Created lazily. Duplicate keys are skipped instead of replaced.
            if (m_keyValue != null)
            {
                if (!m_keyValue.ContainsKey(key))
                    m_keyValue.Add(key, value);
            }
            else
            {
                m_keyValue = new Dictionary<string, object>();
                m_keyValue.Add(key, value);
            }

        }

        /// <summary>
        /// Register Dependency, with Dependent Value that returns a String. 
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void AddDependencyKeyValueValidator(string key, Func<object, string> value)
        {
            if (m_keyValue != null)
            {
                if (!m_keyValue.ContainsKey(key))
                    m_keyValue.Add(key, value);
            }
            else
            {
                m_keyValue = new Dictionary<string, object>();
                m_keyValue.Add(key, value);
            }

        }

        /// <summary>
        /// Register Dependency, this will also store value in the DependentValueDictionary
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public static void AddDependencyKeyValueRangeValidator(string key, string value)
        {
            if (m_keyValueRange != null)
            {
                if (!m_keyValueRange.ContainsKey(key))
                    m_keyValueRange.Add(key, value);
            }
            else
            {
                m_keyValueRange = new Dictionary<string, object>();
                m_keyValueRange.Add(key, value);
            }
        }

        /// <summary>
        /// Checks the value for valid values specific to list type
        /// </summary>
        /// <param name="value"></param>
        public static string ValidateDependentKeyValue(object value)
        {
            if (value != null)
            {
                // The input must be a string of the form "key,value". A non-string input throws an
                // invalid cast exception.
                keyValue = Regex.Split((string)value, "\\,");
                return ValidateKeyValue();
            }
            return "Error";

        }

        /// <summary>
        /// Checks the value for valid values specific to list type
        /// </summary>
        /// <param name="value"></param>
        public static string ValidateDependentKeyValueRange(object value)
        {
            if (value != null)
            {
                // Writes the same keyValue field that the range check below reads.
                keyValue = Regex.Split((string)value, "\\,");
                return ValidateKeyValueRange();                
            }
            return "Error";

        }

        /// <summary>
        /// Validate Key Value range.
        /// </summary>
        /// <returns></returns>
        private static string ValidateKeyValueRange()
        {
            double[] dValues = new double[2];
            try
            {
                // A missing or non-numeric second part throws, and the catch block reports that as
                // an out-of-range error.
                double filterValue = Convert.ToDouble(keyValue[1]);
                if (m_keyValueRange != null && m_keyValueRange.Keys.Contains(keyValue[0]))
                {
                    // The stored range is the text "min,max" with inclusive bounds. For "0,100",
                    // the value 100 passes and 100.1 fails.
                    keyValueRange =  m_keyValueRange[keyValue[0]].ToString().Split(',');
                    dValues[0] = Convert.ToDouble(keyValueRange[0]);
                    dValues[1] = Convert.ToDouble(keyValueRange[1]);

                    if (filterValue >= dValues[0] && filterValue <= dValues[1])
                        return "N0000";
                    else
                        return ResourceProvider.Instance.ResourceManager.GetString("G00030");
                }
                else
                    return "N0000";
            }
            catch
            {
                return ResourceProvider.Instance.ResourceManager.GetString("G00030");
            }
        }

        /// <summary>
        /// Validate Key/value 
        /// </summary>
        /// <returns></returns>
        private static string ValidateKeyValue()
        {
            // Unregistered keys pass. A registered function decides the result itself. A
            // registered text value must match exactly.
            if (m_keyValue != null)
            {
                if (m_keyValue.Keys.Contains(keyValue[0]))
                {
                    if (m_keyValue[keyValue[0]] is Func<object, string>)
                    {
                        // A one-part input such as "key" throws IndexOutOfRangeException here,
                        // because there is no second part.
                        return (m_keyValue[keyValue[0]] as Func<object, string>)(keyValue[1]);
                    }
                    else if (m_keyValue[keyValue[0]].ToString() == keyValue[1])
                        return "N0000";
                    else
                        return "Error";  
                }
                else
                    return "N0000";
            }
            else
                return "N0000";
 
        }
    }

    /// <summary>
    /// This class will handle dependant properties i.e. If a model is dependent on a property of a concrete class, and needs
    /// to be validated if there is a change in the Prop of the concrete class 
    /// Usage    
    /// Register a key with its dependent property, each written as "Model-Property":
    /// DependentPropertyValidator.AddDependentKeyChildProperties("Model-Property", "DependentModel-DependentProperty");
    /// Several dependent properties can be registered at once by passing an array.
    /// </summary>
    public class DependentPropertyValidator:DependencyValueValidator
    {
        public DependentPropertyValidator()
        {
            
        }
        /// <summary>
        /// Keyed "Model-Property". Each key lists dependents in the same format, and duplicates are
        /// skipped.
        /// </summary>
        private static Dictionary<string, List<string>> m_keyProperty = new Dictionary<string, List<string>>();
        private static object m_root = null;

        public static void  AddDependentKeyChildProperties(string keyProperty, string dependentProperty)
        {

            AddValues(keyProperty, dependentProperty);
 
        }

        /// <summary>
        /// Adds Dependent values, here multiple properties are permitted.
        /// </summary>
        /// <param name="keyProperty"></param>
        /// <param name="dependentProperties"></param>
        public static void AddDependentKeyChildProperties(string keyProperty, string[] dependentProperties)
        {
            foreach (string prop in dependentProperties)
                AddValues(keyProperty, prop);
        }

        private static void AddValues( string keyProperty, string dependentProperty)
        {
            if (m_keyProperty.ContainsKey(keyProperty))
            {
                 if (!m_keyProperty[keyProperty].Contains(dependentProperty))
                       m_keyProperty[keyProperty].Add(dependentProperty);                    
            }

            else
            {
                List<string> keyValue = new List<string>();
                keyValue.Add(dependentProperty);
                m_keyProperty.Add(keyProperty, keyValue);
            }

        }

        /// <summary>
        /// Validates if the value is a dependent of key
        /// </summary>
        /// <param name="property"></param>
        public static string Validate(object property)
        {
            string[] modelpropName=null;
            // Only a string key can match. Any other object falls through as valid.
            if (m_keyProperty.Keys.Contains(property))
            {
                List<string> dependentPropNames = m_keyProperty[(string)property];
                string validateProperty = "N0000";
                foreach (string dependentProp in dependentPropNames)
                {
                    // The text before the first '-' names a property on Root, and the text after
                    // it is the property checked. A name without '-' throws
                    // IndexOutOfRangeException in ModelPropValidate.
                    modelpropName = dependentProp.Split('-');
                    if(ModelPropValidate(modelpropName)!= "N0000")
                    {
                        // Any failing dependent marks the whole key as failed, but the loop still
                        // checks the rest.
                        validateProperty = "E0000";
                    }
                }
                
                return validateProperty;
            }
            else
                return "N0000";
        }
        /// <summary>
        /// Returns List of Dependent model whose values are registered
        /// </summary>
        /// <param name="ModelProperty"></param>
        /// <returns></returns>
        public static List<string> GetDependentModel(string ModelProperty)
        {
            List<string> listOfModels = null;
            if (m_keyProperty != null)
            {
                foreach (var key in m_keyProperty.Keys)
                {
                    if (m_keyProperty[key].Contains(ModelProperty))
                    {
                        // Returns null, not an empty list, when nothing depends on the given
                        // property.
                        listOfModels = listOfModels ?? new List<string>();
                        string modelName = key.Split('-')[0];
                        if (!listOfModels.Contains(modelName))
                            listOfModels.Add(modelName);
                    }
                }
            }
           
            return listOfModels;
        }

        private static string ModelPropValidate(string [] _modelPropName)
        {
            // A dependent whose model resolves to null is treated as valid.
            Base.BaseItem _model = GetModel(_modelPropName[0]);
            if(_model!=null)
            {
                if (_model.HasPropertyCheck(_modelPropName[1]))                
                    return "N0000";
                else
                    return "E0000";
            }
            return "N0000";
        }

        private static BaseItem GetModel(string _modelName)
        {
            if(string.IsNullOrEmpty(_modelName))
            {
                return null;               
            }
           // Root is resolved from Unity once and then cached. Reset must clear it when the ship
           // mode changes, or stale models are checked.
           m_root = m_root ?? UnityInitializer.GetContainer().Resolve(Type.GetType("Csrs.DataModel.Entities.Root,Csrs.DataModelEntities"),"Root");

            Type type = m_root.GetType();

            //Get BaseItem property from parent object
            PropertyInfo parent = type.GetProperty(_modelName);

            BaseItem _model = GetPropertyValue(_modelName, type, m_root) as BaseItem;
           

            return _model;
        }

        private static object GetPropertyValue(string propertyName, Type parent, object parentValue)
        {
            PropertyInfo _metadataLevel = parent.GetProperty(propertyName);
            // An unknown property name leaves _metadataLevel null, and this line then throws
            // NullReferenceException.
            object value = _metadataLevel.GetValue(parentValue, null);
            return value;
        }

        /// <summary>
        /// Method to reset root during VesselType change
        /// </summary>
        /// <param name="arg"></param>
        public static void Reset(CommonEntities.Enumeration.ShipModeTypes arg)
        {
            // The mode argument is not used. Any call clears the cached root.
            m_root = null;
        }
    }
}
