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
        ErrorCategory1,
        Frame,
        INPUT,
        INPUT_VALIDATION,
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
        // Members the rule engine uses.
        BU,
        ErrorInCalculation,
        ModelGenerator,
        Standard,
        // A step the user has not completed yet (the enforced boundary conditions model).
        NotValidated,
        // Members the fatigue assessment uses.
        IMPORTANT,
        Local,
        // The hull girder loads screen reports business (rule) errors.
        BUSINESS,
        // The hull girder targets screen reports domain (analysis set-up) errors.
        Domain,
        // A notice that is no error (the tank detection's "one tank at a time").
        Information,
        // The shear force screen's harbour envelope messages.
        ModelValidator,
        // The project set-up's contract date that falls outside the chosen rule version.
        Discrepancy,
        ERROR = Error,
        General = GENERAL,
        Input = INPUT,
        WARNING = Warning,
        Validation = VALIDATION
    }
}
