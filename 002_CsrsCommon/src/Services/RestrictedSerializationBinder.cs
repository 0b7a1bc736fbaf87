/*
 * Limits which types BinaryFormatter may create while reading: a type must resolve, must come from
 * the core library assembly or from the assembly of one of the root types given to the
 * constructor, must not be a delegate, and must not sit in a System.Security or System.Reflection
 * namespace.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Csrs.Common.Services
{
    internal sealed class RestrictedSerializationBinder : SerializationBinder
    {
        private readonly HashSet<string> allowedAssemblies;

        public RestrictedSerializationBinder(params Type[] rootTypes)
        {
            allowedAssemblies = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { typeof(object).Assembly.FullName };
            foreach (var rootType in rootTypes)
            {
                allowedAssemblies.Add(rootType.Assembly.FullName);
            }
        }

        public override Type BindToType(string assemblyName, string typeName)
        {
            var type = Type.GetType(typeName + ", " + assemblyName, false);
            if (type == null || !IsAllowed(type))
            {
                // A rejected or unresolvable type stops deserialization with
                // SerializationException.
                throw new SerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        private bool IsAllowed(Type type)
        {
            // Arrays are judged by their element type, and generic types also by each type
            // argument, recursively, so List<RecentProjectItem> passes only if both parts do.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            if (!allowedAssemblies.Contains(type.Assembly.FullName))
                return false;
            if (typeof(Delegate).IsAssignableFrom(type))
                return false;
            if (type.Namespace != null && (type.Namespace.StartsWith("System.Security") || type.Namespace.StartsWith("System.Reflection")))
                return false;
            if (type.IsGenericType)
            {
                foreach (var argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                        return false;
                }
            }
            return true;
        }
    }
}
