namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumErrorType
    {
        /// <summary>
        /// DataError is explicitly 0 and the rest follow, so Warning is 5. Each Localize key equals
        /// its member name.
        /// </summary>
        [Localize("DataError")]
        DataError = 0,

        [Localize("DivByZero")]
        DivByZero,

        [Localize("RangeError")]
        RangeError,

        [Localize("CalculationError")]
        CalculationError,

        [Localize("DataMissing")]
        DataMissing,

        [Localize("Warning")]
        Warning,
        // Further members the other parts use.
        Error,
        RuleBreakWithJustification,
        ValidationError,
        // Members the data-model entities use.
        BLANK,
        BLOCKING,
        Critical,
        ErrorUserViewable,
        FATAL,
        Information,
        Major,
        NONE,
        Notification,
        ScreenLevelInBoundError,
        VALIDATION,
        ValueCannotBeEmpty,
        // Members the rule engine uses.
        D,
        TypeA,
        // A step the user has not completed yet (the enforced boundary conditions model).
        NotValidated,
        // Members the fatigue assessment uses.
        BOTH,
        // The hull girder loads screen reports business (rule) errors.
        BUSINESS,
        // The shear force screen's harbour envelope messages: they warn, they do not block.
        Ignorable,
        // The project set-up's contract date against the chosen rule version.
        Rule_Version,
        ERROR = Error,
        None = NONE,
        Info = Information
    }
}
