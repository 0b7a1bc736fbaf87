/*
 * Declares an attribute class whose constructor takes a string and ignores it.
 */
using System;
using System.Reflection;
using System.Security;
using static System.Reflection.BindingFlags;

namespace A
{
    class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str) { }
    }
}
