using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// These are ulong flags. The static subset (Ps = 1, PdStatic = 8) and the dynamic subset (Pw =
    /// 2, Pd = 4) keep these same bits. Pdls = 16 and Pdld = 32 exist only here. For example, Ps |
    /// Pw = 3.
    /// </summary>
    [Flags]
    public enum ExternalPressureType : ulong
    {
        None = 0,

        /// <summary>
        /// Sea Pressure
        /// </summary>
        Ps = 1,

        /// <summary>
        /// Wave Pressure
        /// </summary>
        Pw = 1 << 1,

        /// <summary>
        /// Slamming Pressure
        /// </summary>
        Pd = 1 << 2,

        /// <summary>
        /// Static draught
        /// </summary>
        PdStatic = 1 << 3,

        /// <summary>
        /// Bow Impact Pressure of Deck Longitudinals
        /// </summary>
        Pdls = 1 << 4,

        /// <summary>
        /// Bow Impact Pressure of Deck Girder
        /// </summary>
        Pdld = 1 << 5,
        // Members the rule formulas use.
        SUM_LIGHTSHIP_SEASPRAY = 1UL << 32,
        HYDRODYNAMIC_SPECIALCONSIDERATION,
        NONE,
        SUM_EXTPRESSURE_AXIAL_THRUST_IMPLOSION,
        EXTPRESSURE_DUE_AXIAL_THRUST,
        SUM_LIGHTSHIP_CARGO_STATIC_SEASPRAY,
        DRAFT_TARGETBEAMCONDITION,
        StaticAndDynamic,
        Static,
        // Members the rule engine uses.
        DeckFilling = 42,
        Dynamic = 43,
        NULL = 44,
        Pds = 46
    }
}
