using System;

namespace Csrs.Common
{
    /// <summary>
    /// Marks a property that the comparison of two entities leaves out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public class CompareIgnoreAttribute : Attribute
    {
    }
}
