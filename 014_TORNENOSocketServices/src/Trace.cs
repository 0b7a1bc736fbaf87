using System;

namespace Csrs.Common.Logging
{
    /// <summary>
    /// Checks of the arguments a method is handed.
    /// </summary>
    public static class Trace
    {
        /// <summary>Throws ArgumentNullException when the argument is null.</summary>
        public static void AssertParameterNotNull(object parameter)
        {
            if (parameter == null)
                throw new ArgumentNullException(nameof(parameter));
        }
    }
}
