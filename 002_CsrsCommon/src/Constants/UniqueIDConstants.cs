namespace Csrs.Common.Constants
{
    /// <summary>
    /// Represents class for the Constants realted to Unique ID
    /// </summary>
    public class UniqueIDConstants
    {
        /// <summary>
        /// Short codes kept as plain strings; the values are the keys, so do not change them.
        /// </summary>
        public const string ND = "ND";
        public const string EN = "EN";
        public const string SM = "SM";
        public const string STM = "STM";
        public const string STPM = "STPM";
        public const string CM = "CM";
    }
}
