using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// These are ulong flags. The static members (1, 4, 8, 16, 256) and the dynamic members (2, 32,
    /// 512) together make up every bit here, so InternalStaticPressureType |
    /// InternalDynamicPressureType maps onto this type by casting.
    /// </summary>
    [Flags]
    public enum InternalPressureType : ulong
    {
        // Flag Enum Type
        None = 0,

        Pls = 1,

        Pld = 1 << 1,

        Pst = 1 << 2,

        Phb = 1 << 3,

        Pbs = 1 << 4,

        Pbd = 1 << 5,

        Pfs = 1 << 8,

        Pfd = 1 << 9,
        // Members the rule formulas use.
        SUM_SLOSH_SELFWEIGHT = 1UL << 32,
        MAX_STATICSLOSH_INTERNALSELFWEIGHT,
        SUM_STATIC_DYNAMICSLOSH_SELFWEIGHT,
        STATIC_FLOODED,
        NONE,
        SUM_STATIC_DYNAMIC_INTERNAL,
        STATIC_INTERNAL,
        SecondaryStaticAndDynamic,
        SecondaryStatic,
        StaticAndDynamic,
        Static,
        // Members the rule engine uses.
        BulkHead = 524,
        BulkHead_withDynamicPressure = 525,
        Fe = 526,
        Fs = 527,
        Ld = 528,
        Ls = 529,
        NULL = 530,
        Sea = 540,
        St = 541,
        // The pressure rules of InternalPressure.PressureTable name the pressure bits by their value (P1 = Pls ... P512 = Pfd).
        P1_UniformLoad = Pls,
        P2_DynamicPressure = Pld,
        P4_TankTestingLoad = Pst,
        P8_10131FwdAft = Phb,
        P16_DryBulkCargoLoad = Pbs,
        P32_DryBulkDeepTank = Pbd,
        P256_SlammingLoad = Pfs,
        P512_DeepTank = Pfd
    }
}
