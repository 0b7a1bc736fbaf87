using System;
using System.Text;
using Newtonsoft.Json;
using Csrs.Common.Services;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// Serialization of the stored models: an object becomes its JSON text in UTF-8 bytes (the
    /// program's deep-copy form of Root), and the bytes become an object of the type the reader
    /// names; a type named in the bytes is bound only when it is one of the program's own.
    /// </summary>
    public static class ObjectUtil
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            TypeNameHandling = TypeNameHandling.Auto,
            SerializationBinder = new ProgramTypesBinder()
        };

        public static byte[] ObjectToByte(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value, Settings));
        }

        public static object ByteToObject(byte[] bytes, Type objectType)
        {
            return JsonConvert.DeserializeObject(Encoding.UTF8.GetString(bytes), objectType, Settings);
        }
    }
}
