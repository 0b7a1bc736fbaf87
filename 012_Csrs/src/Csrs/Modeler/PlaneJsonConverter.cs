using System;
using devDept.Geometry;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Csrs.Modeler
{
    /// <summary>
    /// Reads and writes a plane as its origin and two axes (a plane has no empty constructor), for
    /// the viewport's saved entities (written from its caller).
    /// </summary>
    public class PlaneJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(Plane);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var plane = (Plane)value;
            new JObject
            {
                ["Origin"] = new JArray(plane.Origin.X, plane.Origin.Y, plane.Origin.Z),
                ["AxisX"] = new JArray(plane.AxisX.X, plane.AxisX.Y, plane.AxisX.Z),
                ["AxisY"] = new JArray(plane.AxisY.X, plane.AxisY.Y, plane.AxisY.Z),
            }.WriteTo(writer);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var o = JObject.Load(reader);
            double[] v(string name) => o[name].ToObject<double[]>();
            var origin = v("Origin"); var x = v("AxisX"); var y = v("AxisY");
            return new Plane(new Point3D(origin[0], origin[1], origin[2]), new Vector3D(x[0], x[1], x[2]), new Vector3D(y[0], y[1], y[2]));
        }
    }
}
