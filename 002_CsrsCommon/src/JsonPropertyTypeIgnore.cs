using System;
using Newtonsoft.Json;

namespace Csrs.Common
{
    /// <summary>
    /// Keeps a value only when the JSON token's type is exactly the target type, e.g. an integer
    /// (Int64) for an Int64 property. An Int32 target never matches and gets null.
    /// </summary>
    public class JsonPropertyTypeIgnore : JsonConverter
    {
        public JsonPropertyTypeIgnore()
        {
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
            if (reader.ValueType == objectType)
                return serializer.Deserialize(reader, objectType);

            // Skip consumes the whole token, nested objects and arrays included, so the reader is
            // left at the next member.
            reader.Skip();
            return null;
        }

        /// <summary>
        /// Writes the JSON representation of the object.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="value"></param>
        /// <param name="serializer"></param>
        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
