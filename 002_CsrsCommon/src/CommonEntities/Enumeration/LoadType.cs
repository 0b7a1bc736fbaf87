using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum LoadType
    {
        // Type of Pressure
        Static,

        /// <summary>
        /// None is last (2), so default(LoadType) is Static.
        /// </summary>
        Dynamic,

        None,

        // Members the rule formulas use.
        Local_Load,
        Hull_Girder_Load,
        StaticPlusDynamic,
        DYNAMIC,
        ACTION,
        // Name the load sets use.
        StaticLoad = Static,
        // Members the rule engine uses.
        Design = 8,
        Dry = 9,
        Extreme_Sagging = 10,
        FullLoad = 11,
        LadenStandardSeaTrial = 12,
        NULL = 13,
        S = 15
    }
}
