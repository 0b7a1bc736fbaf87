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
        // Members the rule engine uses.
        BulkHead,
        BulkHead_withDynamicPressure,
        Fe,
        Fs,
        Ld,
        Ls,
        NULL,
        NoForce,
        P16_DryBulkCargoLoad,
        P1_UniformLoad,
        P256_SlammingLoad,
        P2_DynamicPressure,
        P32_DryBulkDeepTank,
        P4_TankTestingLoad,
        P512_DeepTank,
        P8_10131FwdAft,
        Sea,
        St
    }
}
