namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumErrorCategory
    {
        /// <summary>
        /// Error is explicitly 0, so an unset category reads as Error.
        /// </summary>
        Error = 0,
        Warning,
        // Further members the other parts use.
        Numeric,
        GENERAL,
        BusinessRulesValidation,
        // Members the data-model entities use.
        BHDerrors,
        Calculation,
        Critical,
        Custom,
        DATAINTEGRITY,
        DEFAULT,
        DataEntry,
        DataError,
        DataValidation,
        DependentElementAttribut,
        ERROR = Error,
        ErrorCategory1,
        Frame,
        General = GENERAL,
        INPUT,
        INPUT_VALIDATION,
        Input = INPUT,
        InputContent,
        InvalidValue,
        Loading,
        ModelError,
        None,
        OtherError,
        SCREENING,
        SscQuery,
        SystemDefined,
        UIError,
        Undefined,
        Unknown,
        VALIDATION,
        ValidationFailed,
        WARNING = Warning,
        // Members the rule engine uses.
        BU = 19,
        ErrorInCalculation = 20,
        ModelGenerator = 21,
        Standard = 22,
        // A step the user has not completed yet (the enforced boundary conditions model).
        NotValidated,
        // Members the fatigue assessment uses.
        IMPORTANT,
        Local
    }
}
