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
        ErrorRaisedInDevelopment = 8,
        ErrorRaisedInProduction = 9,
        Exception = 10,
        Extreme = 11,
        FATAL = 12,
        Failures = 13,
        Highest = 14,
        INFORMATION = 15,
        Info = 16,
        LOW = Low,
        Level1 = 17,
        MEDIUM = Medium,
        Major = 18,
        MediumPriority = 19,
        NORMAL = Normal,
        VeryHigh = 20
    }
}
