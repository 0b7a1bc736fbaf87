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
        // Members the rule engine uses.
        DeckFilling,
        Dynamic,
        NULL,
        NoForce,
        Pds,
        Static
    }
}
