/*
 * Converts objects to and from JSON bytes with Newtonsoft.Json, using the same settings both ways:
 * null members are omitted, type names are written when a runtime type differs from the declared
 * one, and shared references keep their ids. Reading also resolves type names through
 * ProgramTypesBinder. Failures are logged rather than thrown, and a static flag marks when either
 * conversion is in progress.
 */
using System;
using System.IO;
using Newtonsoft.Json;

using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;

namespace Csrs.Common
{
    public class JsonHelper
    {
        private JsonHelper()
        {
        }

        /// <summary>
        /// Shared by all callers and threads; each method sets it before converting and clears it
        /// on success or on an exception.
        /// </summary>
        public static Boolean IsSerializingOrDeserializing { get; set; }

        /// <summary>
        /// Serialize an object into JSON format
        /// </summary>
        /// <param name="_Object"></param>
        /// <returns></returns>
        public static Byte[] Serialize(Object _Object)
        {
            MemoryStream _Stream = new MemoryStream();

            JsonSerializer serializer = new JsonSerializer();

            IsSerializingOrDeserializing = true;
            serializer.NullValueHandling = NullValueHandling.Ignore;
            serializer.TypeNameHandling = TypeNameHandling.Auto;
            serializer.PreserveReferencesHandling = PreserveReferencesHandling.All;
            try
            {
                // Disposing the writers flushes their buffers into the stream, and ToArray below
                // still works after the MemoryStream is closed.
                using (StreamWriter sw = new StreamWriter(_Stream))
                {
                    using (JsonWriter writer = new JsonTextWriter(sw))
                    {
                        serializer.Serialize(writer, _Object);
                    }
                }
                IsSerializingOrDeserializing = false;
            }
            catch (Exception ex)
            {
                IsSerializingOrDeserializing = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.Exception, EnumPriority.High);
            }
            // After a failure this returns whatever bytes were written before it, possibly none.
            return _Stream.ToArray();
        }

        /// <summary>
        /// Deserialize an object of a specific type from the given byte array using Type provided
        /// </summary>
        /// <param name="_ByteArray"></param>
        /// <param name="objectType"></param>
        /// <returns></returns>
        public static Object Deserialize(Byte[] _ByteArray, Type objectType)
        {
            // Fallback result: a failed read returns this bare Object instead of null.
            Object _value = new Object();

            JsonSerializer serializer = new JsonSerializer();

            IsSerializingOrDeserializing = true;
            serializer.NullValueHandling = NullValueHandling.Ignore;
            serializer.TypeNameHandling = TypeNameHandling.Auto;
            // Type names in the input are resolved through this binder, which is set only on the
            // reading side.
            serializer.SerializationBinder = new ProgramTypesBinder();
            serializer.PreserveReferencesHandling = PreserveReferencesHandling.All;

            try
            {
                MemoryStream _Stream = new MemoryStream(_ByteArray);
                StreamReader sr = new StreamReader(_Stream);
                JsonReader reader = new JsonTextReader(sr);
                _value = serializer.Deserialize(reader, objectType);
                IsSerializingOrDeserializing = false;
            }
            catch (Exception ex)
            {
                IsSerializingOrDeserializing = false;
                CsrsFrameworkHelper.Log(ex, EnumCategory.Exception, EnumPriority.High);
            }
            return _value;
        }
    }
}
