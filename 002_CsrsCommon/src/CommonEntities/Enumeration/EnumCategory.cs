using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumCategory
    {
        /// <summary>
        /// Debug is 0 and is the default category.
        /// </summary>
        Debug,
        Exception,
        Info,
        Warn,
        /// <summary>
        /// An error; logged as an exception.
        /// </summary>
        Error,
        // Further members the other parts use.
        General,
        Information,
        Performance,
        System,
        Logic,
        Calculation,
        Other,
        Business,
        Application,
        Status,
        HGSFormulaApproval,
        ILDESIGN,
        // Members the data-model entities use.
        DataModel,
        // Members the data-model module uses.
        Core,
        DataLayer,
        DevelopmentInformation,
        Function_Trace,
        Process,
        Results,
        SPACING,
        UI,
        // Errors of any source are logged as errors.
        Errors = Error,
        FileError = Error,
        Unhandle = Error,
        SYSTM = System,
        // Members the rule engine uses.
        APPLICATION = Application,
        APPLICATION_TRACE,
        AppError,
        BUILD,
        BackEnd,
        Backend,
        CSRS,
        Calc,
        CalculationError,
        Calculationlog,
        Common,
        Compute,
        DATA,
        DEBUG = Debug,
        DataBuilder,
        DataError,
        DebugData,
        Defect,
        Development,
        ERROR = Error,
        EXCEPTION = Exception,
        Event,
        ExceptionSummary,
        GENERAL = General,
        INFO = Info,
        INFORMATION = Information,
        Log,
        Misc,
        Module,
        None,
        Normal,
        PARTIAL_LOG,
        Rank,
        Rule,
        RuleCalculation,
        SCREENOUTPUT,
        Ship,
        TRACE_LOAD_TECHNICAL,
        TenaliRequestServing,
        User,
        Warning
    }
}
