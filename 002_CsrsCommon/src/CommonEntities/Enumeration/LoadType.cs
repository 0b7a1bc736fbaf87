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
        StaticLoad = Static
    }
}
