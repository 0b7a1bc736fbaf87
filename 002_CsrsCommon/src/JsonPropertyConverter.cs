using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common
{
    /// <summary>
    /// Reads values whose JSON shape differs from the target type: a plain primitive, or a data
    /// attribute object whose "Value" member holds the real value.
    /// </summary>
    public class JsonPropertyConverter : JsonConverter
    {
        /// <summary>
        /// Json.NET reports JSON integers as Int64 and decimals as Double. An Int32 target
        /// therefore matches only through IsBasicTypes, never by exact type.
        /// </summary>
        private List<Type> m_basicTypes = new List<Type> { typeof(Int32), typeof(Int64), typeof(Double), typeof(Boolean), typeof(String) };

        public JsonPropertyConverter()
        {
        }

        /// <summary>
        /// Basic Types: Int32, Int64, Double, Boolean, String
        /// </summary>
        public List<Type> BasicTypes
        {
            get { return m_basicTypes; }
        }

        /// <summary>
        /// Always returns True; the converter accepts every type
        /// </summary>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public override Boolean CanConvert(Type objectType)
        {
            return true;
        }

        /// <summary>
        /// Reads the JSON representation of the object.
        /// </summary>
        /// <param name="reader"></param>
        /// <param name="objectType"></param>
        /// <param name="existingValue"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            // Order matters. Exact type first, then primitive to primitive (e.g. JSON 5 into
            // Int32), then primitive into a data attribute, and finally reading an object's Value.
            if (reader.ValueType == objectType)
                return serializer.Deserialize(reader, objectType);

            if (IsBasicTypes(objectType, reader.ValueType))
                return serializer.Deserialize(reader, objectType);

            if (BasicTypes.Contains(reader.ValueType))
            {
                // Read without a target type, so Value is Int64, Double, Boolean or String.
                Object Value = serializer.Deserialize(reader);
                return CreateAndSetDataAttributeValue(objectType, Value);
            }

            // The token is not a basic primitive here, so it must be a JSON object; JObject.Load
            // throws on anything else.
            String _value = ReadValueFromDataAttrib(reader);
            if (BasicTypes.Contains(objectType))
                return ConvertStringToBasicType(_value, objectType);

            return CreateAndSetDataAttributeValue(objectType, _value);
        }

        /// <summary>
        /// DataAttribute object contains of ID, Name and Value. 
        /// ID, Name are guaranteed as a basic type. 
        /// At this point when ID & Name are resolved, value is not yet resolved beause it may be of any type.
        /// In this method, Value property will only be fetched at this point, to be used for further conversion.
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public String ReadValueFromDataAttrib(JsonReader reader)
        {
            // Consumes the whole object. ID, Name and any other members are discarded.
            JObject jsonObject = JObject.Load(reader);
            JToken valueToken = null;
            Boolean result = jsonObject.TryGetValue("Value", out valueToken);
            if (result)
                return valueToken.ToString();
            // A missing Value gives an empty string, which basic-type parsing then turns into the
            // type's default.
            return String.Empty;
        }

        /// <summary>
        /// In this method a new object is created based on object type and value is also set
        /// </summary>
        /// <param name="_objType"></param>
        /// <param name="_value"></param>
        /// <returns></returns>
        public Object CreateAndSetDataAttributeValue(Type _objType, Object _value)
        {
            // objectType needs a parameterless constructor. A conversion failure is logged and
            // leaves Value at its default, e.g. "abc" into an Int32 Value stays 0.
            Object _obj = Activator.CreateInstance(_objType);
            PropertyInfo pInfo = _obj.GetType().GetProperty("Value");
            if(pInfo != null) {
                try {
                    pInfo.SetValue(_obj, Convert.ChangeType(_value, pInfo.PropertyType), null);
                } catch (Exception ex)
				{
                    CsrsFrameworkHelper.Log(ex.Message, EnumCategory.Exception, EnumPriority.Low);
                }
            }
            return _obj;
        }

        /// <summary>
        /// Converts string value in specific types. Supports to convert Int32, Int64, Double, Boolean
        /// </summary>
        /// <param name="_value"></param>
        /// <param name="_objType"></param>
        /// <returns></returns>
        public Object ConvertStringToBasicType(String _value, Type _objType)
        {
            Object _obj = null;
            if (_objType == typeof(String))
                return _value;

            // Starts from the default (0 or false), which is returned when parsing fails. Parsing
            // uses the current culture, which matters for Double.
            _obj = Activator.CreateInstance(_objType);

            try
            {
                if (_objType == typeof(Int32))
                    _obj = Int32.Parse(_value);

                else if (_objType == typeof(Int64))
                    _obj = Int64.Parse(_value);

                else if (_objType == typeof(Double))
                    _obj = Double.Parse(_value);

                else if (_objType == typeof(Boolean))
                    _obj = Boolean.Parse(_value);
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex.Message, EnumCategory.Exception, EnumPriority.Low);
            }

            return _obj;
        }

        /// <summary>
        /// Validatoes the BasicTypes by comparing passed object types with list of BasicTypes.
        /// </summary>
        /// <param name="objType"></param>
        /// <param name="readerType"></param>
        /// <returns></returns>
        public Boolean IsBasicTypes(Type objType, Type readerType)
        {
            // Both sides must be basic; one basic side alone falls through to the data attribute
            // paths.
            return (BasicTypes.Contains(objType) && BasicTypes.Contains(readerType));
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            // Written unchanged, so a data attribute is saved as an object and comes back through
            // ReadValueFromDataAttrib.
            serializer.Serialize(writer, value);
        }
    }
}
