/*
 * Static pressure flags at the same bits as their names in InternalPressureType; the codes from
 * 257 are not bits and contain Pfs, e.g. Dsa (257) is Pfs | Pls.
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    [Flags]
    public enum InternalStaticPressureType : ulong
    {
        None = 0,

        Pls = 1,

        Pst = 1 << 2,

        Phb = 1 << 3,

        Pbs = 1 << 4,

        Pfs = 1 << 8,
        // Members the rule engine uses.
        Dsa = 257,
        INTERNAL_STATIC_PRESSURE_BULKCARGO = 258,
        INTERNAL_STATIC_PRESSURE_TESTING = 259,
        IP = 260
    }
}
