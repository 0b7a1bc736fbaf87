/*
 * Dynamic pressure flags at the same bits as Pld, Pbd and Pfd in InternalPressureType; the codes
 * 513 to 515 contain the Pfd bit (512).
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    [Flags]
    public enum InternalDynamicPressureType : ulong
    {
        None = 0,

        Pld = 1 << 1,

        Pbd = 1 << 5,

        Pfd = 1 << 9,
        // Members the rule engine uses.
        INTERNAL_DYNAMIC_PRESSURE_BULKCARGO = 513,
        PldX = 514,
        Spl = 515
    }
}
