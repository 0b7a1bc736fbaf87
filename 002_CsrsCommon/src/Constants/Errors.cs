using System.Windows;

namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents common error contansts class
    /// </summary>
    public class Errors
    {
        /// <summary>
        /// Message codes are looked up by value, so changing one breaks the match with its text.
        /// </summary>
        public const string NAE = "N0000";
        public const string ERR = "E0000";
    }
}
