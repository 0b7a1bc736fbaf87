/*
 * Holds three exception code strings, PFE0008 to PFE0010, named for importing groups, elements and
 * sections.
 */
namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents exception constansts class
    /// </summary>
    public class ExceptionConstants
    {
        public const string ImportingGroups = "PFE0008";
        public const string ImportingElements = "PFE0009";
        public const string ImportingSections = "PFE0010";
    }
}
