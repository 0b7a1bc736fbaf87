using System.Windows;

namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents security errors contansts class
    /// </summary>
    public class SecurityErrors
    {
        /// <summary>
        /// Security codes use the S prefix, one for each mode.
        /// </summary>
        public const string EvaluationMode = "S0001";
        public const string DeveloperMode = "S0002";
        public const string LicenseMode = "S0003";
    }
}
