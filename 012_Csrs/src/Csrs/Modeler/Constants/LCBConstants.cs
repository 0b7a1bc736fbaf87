namespace Csrs.Modeler.Constants
{
    /// <summary>
    /// Suffixes and counts used for LCB labels.
    /// </summary>
    public class LCBConstants
    {
        /// <summary>
        /// Represents the label to be concatenated to main label.
        /// f_-_1
        /// </summary>
        public const string SubLabelForFlange1 = "-F1";

        /// <summary>
        /// Represents the label to be concatenated to main label.
        /// f_-_2
        /// </summary>
        public const string SubLabelForFlange2 = "-F2";

        /// <summary>
        /// Represents the label to be concatenated to main label.
        /// w
        /// </summary>
        public const string SubLabelForWeb = "-W";

        /// <summary>
        ///  Represents the EPP count while LCBInforlabelling
        /// </summary>
        public const int LCBEPPCount = 3;

        /// <summary>
        /// Represents the string to be added in b/w two string.
        /// To add comma -> LCB-1,LCB-2
        /// </summary>
        public const string GapBetweenString = ",";
    }
}
