namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enumeration for Priority selection in extrusion.
    /// </summary>
    public enum EnumPriority
    {
        /// <summary>
        /// None is 0, so an unset priority reads as None.
        /// </summary>
        None,

        High,

        Medium,

        Low,
        // Further members the other parts use.
        Normal,
        Level2,
        Critical,
        // Members the non-rule calculations use.
        Default,
        Lowest,
        // Other spellings the data-model module uses.
        HIGH = High,
        CRITICAL = Critical,
        Logcat_Low_Priority = Low,
        // Members the rule engine uses.
        ErrorRaisedInDevelopment = 9,
        ErrorRaisedInProduction = 10,
        Exception = 11,
        Extreme = 12,
        FATAL = 13,
        Failures = 14,
        Highest = 15,
        INFORMATION = 16,
        Info = 17,
        LOW = Low,
        Level1 = 18,
        MEDIUM = Medium,
        Major = 19,
        MediumPriority = 20,
        NORMAL = Normal,
        VeryHigh = 21,
        ErrorOccured = 22,
        // Member the transverse operations use.
        Error,
        // The web frame table's name of the middle priority.
        PRIORITY_2 = Medium,
        // The stiffener library's priority of a logged method failure.
        Category = Normal
    }
}
