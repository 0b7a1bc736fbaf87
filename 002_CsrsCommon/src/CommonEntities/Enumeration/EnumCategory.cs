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
        SYSTM = System
    }
}
