/*
 * Holds shared string constants; every value except Connecter is spelled exactly like its field
 * name, ZOOM_FACTOR included.
 */
namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents class for common constants
    /// </summary>
    public class CommonConstants
    {
        public const string StiffenerProfileValue = "StiffenerProfileValue";
        public const string ZOOM_FACTOR = "ZOOM_FACTOR";
        public const string MaterialValue = "MaterialValue";
        public const string EndConnectionPSMValue = "EndConnectionPSMValue";
        public const string BusyIndicator = "BusyIndicator";
        public const string Progressbar = "Progressbar";
        /// <summary>
        /// Three characters: a space, a hyphen and a space.
        /// </summary>
        public const string Connecter = " - ";
    }
}
