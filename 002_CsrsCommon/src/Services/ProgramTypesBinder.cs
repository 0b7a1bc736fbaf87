using System;
using System.Linq;
using System.Runtime.Serialization;
using Newtonsoft.Json.Serialization;

namespace Csrs.Common.Services
{
    /// <summary>
    /// Binds a type named in a saved file (a JSON $type or a BinaryFormatter record) only when it
    /// is one of the program's own (assemblies Csrs.* and TORNENO.*) or a framework primitive or
    /// collection holding them; any other type fails reading with a SerializationException. A
    /// reader that also stores a library's types admits their assemblies through AdmitsAssembly.
    /// </summary>
    public class ProgramTypesBinder : DefaultSerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = base.BindToType(assemblyName, typeName);
            if (!IsAllowed(type))
            {
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        private bool IsAllowed(Type type)
        {
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (type.IsGenericType)
            {
                if (!type.GetGenericArguments().All(IsAllowed))
                    return false;
                type = type.GetGenericTypeDefinition();
                if (type == typeof(Nullable<>))
                    return true;
            }
            if (type.IsPrimitive || type == typeof(object) || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type == typeof(Guid))
                return true;
            if (AdmitsAssembly(type.Assembly.GetName().Name))
                return true;
            return (type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections.ObjectModel") && !typeof(Delegate).IsAssignableFrom(type);
        }

        protected virtual bool AdmitsAssembly(string asm)
        {
            return asm.StartsWith("Csrs", StringComparison.Ordinal) || asm.StartsWith("TORNENO", StringComparison.Ordinal);
        }
    }
}
