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
        ILDESIGN
    }
}
