using System;
using System.IO;
using Newtonsoft.Json;

namespace Csrs.Modeler
{
    /// <summary>
    /// Serialises modeler objects to bytes and back (written from its caller, GeometryManager's
    /// deep copy), in the JSON form the sketcher's ObjectToByteArray writes.
    /// </summary>
    internal static class RuleCacheManager
    {
        private static JsonSerializer Serializer() => new JsonSerializer { NullValueHandling = NullValueHandling.Ignore, TypeNameHandling = TypeNameHandling.All };

        internal static byte[] SerializeObject(object value)
        {
            var stream = new MemoryStream();
            using (var writer = new StreamWriter(stream))
                Serializer().Serialize(writer, value);
            return stream.ToArray();
        }

        internal static object DeSerializeObject(byte[] data, Type objectType)
        {
            using (var reader = new StreamReader(new MemoryStream(data)))
                return Serializer().Deserialize(reader, objectType);
        }
    }

    /// <summary>The dimension tool's state shared by the dimensions (written from its callers in MxBaseDimension).</summary>
    internal static class MainWindow
    {
        /// <summary>Set while the dimension text box has the focus: the mouse then does not move the dimension.</summary>
        internal static bool _isdimensionTextFocused;
        /// <summary>The scale the dimension text is sized by (1000: text 1/16 of a unit).</summary>
        internal static double CurrentDimensionScale = 1000;
    }
}
