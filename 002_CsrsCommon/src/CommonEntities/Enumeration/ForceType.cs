/*
 * Force flags with single bits from Fus (1) to Fsc_hs (32); the members after them are sequential
 * codes, not bits, e.g. StaticForce is 33, which equals Fsc_hs | Fus.
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    [Flags]
    public enum ForceType
    {
        None = 0,
        Fus = 1,
        Fud = 2,
        Fsc_ib_s = 4,
        Fsc_hs_s = 8,
        Fsc_ib = 16,
        Fsc_hs = 32,
        // Members the data-model entities use.
        StaticForce,
        // Members the rule formulas use.
        THRUST_COMPRESSION_IMPLOSION = 1 << 16,
        /// <summary>
        /// THRUST_COMPRESSION_IMPLOSION is 1 &lt;&lt; 16 (65536) and the codes below count up from
        /// it, so THRUST_COMPRESSION (65537) also carries the Fus bit and reports HasFlag(Fus) as
        /// true.
        /// </summary>
        THRUST_COMPRESSION,
        VERTICAL_SHEAR,
        VERTICAL_BENDING,
        // Members the rule engine uses.
        Concentrated = 65540,
        ConcentratedLoadDynamic = 65541,
        ConcentratedLoadStatic = 65542,
        Static_D = 65544,
        Static_D_H = 65545,
        Static_Dynamic = 65546,
        Static_H = 65547,
        Static_S = 65548,
        SteelCoilforceonHopperSide = 65549,
        SteelCoilforceonInnerBottom = 65550,
        TotalSteelCoilForceHopperSide = 65551,
        TotalSteelCoilForceInnerBottom = 65552
    }
}
