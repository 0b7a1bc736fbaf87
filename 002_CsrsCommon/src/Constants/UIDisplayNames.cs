namespace Csrs.Common.Constants
{
    /// <summary>
    /// UIDisplayNames
    /// </summary>
    public class UIDisplayNames
    {
        /// <summary>
        /// The copy edit nodes
        /// </summary>
        public const string CopyEditNodes = "CopyEditNodes";
        /// <summary>
        /// The copy accept nodes
        /// </summary>
        public const string CopyAcceptNodes = "CopyAcceptNodes";

        /// <summary>
        /// "TD" is a title key. TDNSpaceChanges holds a TD message code.
        /// </summary>
        public const string TDTitle = "TD";
        public const string TDNSpaceChanges = "TD0001";

        /// <summary>
        /// "GNA" is a different key from UIErrors.GroupNotFound ("NGF").
        /// </summary>
        public const string GroupNotFound = "GNA";

        /// <summary>
        /// Same ref point title.
        /// </summary>
        public const string SameRefPointTitle = "SRefPoint";

        /// <summary>
        /// These keys match their constant names. LoadCase is "LoadCase", which is not
        /// TaskName.LoadCase.
        /// </summary>
        public const string LoadPattern = "LoadPattern";
        public const string LoadCase = "LoadCase";
        public const string EDWStag = "EDWStag";

        /// <summary>
        /// The task identifier
        /// </summary>
        public const string TaskId = "TaskId";
        public const string SectionStag = "SectionStag";
        public const string ColumnNameIdStag = "ColumnNameIdStag";
        public const string DimensionNameStag = "DimensionNameStag";
        public const string SectionNameStag = "SectionNameStag";
    }
}
