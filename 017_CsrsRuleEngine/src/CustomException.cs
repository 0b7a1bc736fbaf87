using System;

namespace Csrs.Common.CommonEntities.CustomException
{
    /// <summary>
    /// The exception the rule formulas throw when a calculation fails; it carries the original
    /// exception as its inner exception.
    /// </summary>
    public class CustomException : System.Exception
    {
        public CustomException(System.Exception innerException)
            : base(innerException != null ? innerException.Message : null, innerException)
        {
        }
    }
}
