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
        // Members the non-rule calculations use.
        Functional,
        Generic,
        Model,
        // Members the rule formulas use.
        CalculationDebugging,
        // Errors of any source are logged as errors.
        Errors = Error,
        FileError = Error,
        Unhandle = Error,
        SYSTM = System,
        // Members the rule engine uses.
        APPLICATION = Application,
        APPLICATION_TRACE = 30,
        AppError = 31,
        BUILD = 32,
        BackEnd = 33,
        Backend = 34,
        CSRS = 35,
        Calc = 36,
        CalculationError = 37,
        Calculationlog = 38,
        Common = 39,
        Compute = 40,
        DATA = 41,
        DEBUG = Debug,
        DataBuilder = 42,
        DataError = 43,
        DebugData = 44,
        Defect = 45,
        Development = 46,
        ERROR = Error,
        EXCEPTION = Exception,
        Event = 47,
        ExceptionSummary = 48,
        GENERAL = General,
        INFO = Info,
        INFORMATION = Information,
        Log = 49,
        Misc = 50,
        Module = 51,
        None = 52,
        Normal = 53,
        PARTIAL_LOG = 54,
        Rank = 55,
        Rule = 56,
        RuleCalculation = 57,
        SCREENOUTPUT = 58,
        Ship = 59,
        TRACE_LOAD_TECHNICAL = 60,
        TenaliRequestServing = 61,
        User = 62,
        Warning = 63,
        Logical = Logic,
        Debugger = Debug,
        Operational = 64,
        SectModWrite = 65,
        Timestamp = 66,
        // Members the modeler reads.
        ErrorMessage = 67,
        Trace = 68,
        Admin = 69,
        Modeling = 70,
        Strake = 71,
        CustomControlError = 72,
        Systems = 73,
        Technical = 74,
        // The rule engine's internal trace (plate buckling).
        Internal = 75,
        // The bulkhead frame table's timings of loading its grids into the drawing.
        APPLICATION_START_UP,
        // The ultimate strength's messages about the model the user built.
        USER_INTERACTION = User,
        // The phases of the ultimate strength summary.
        Phase = Process,
        // The batch re-run's name of the data layer.
        Database = DataLayer,
        // The stiffener library's exceptions that it catches and shows.
        HandledException = Exception,
        MethodLog = Function_Trace,
        Default = General,
        // The load set EPP calculator's report trees.
        CalculationModule = Calculation
    }
}
