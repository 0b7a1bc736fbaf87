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

        // Name the load sets use.
        StaticLoad = Static,
        // Members the rule engine uses.
        Design,
        Dry,
        Extreme_Sagging,
        FullLoad,
        LadenStandardSeaTrial,
        NULL,
        RoutineLoad,
        S
    }
}
