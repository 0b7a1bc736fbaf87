/*
 * Declares an internal attribute that takes one string argument.
 */
namespace Singletons
{
    internal class AssemblyInfoAttribute : System.Attribute
    {
        public AssemblyInfoAttribute(string str)
        {

        }
    }
}
