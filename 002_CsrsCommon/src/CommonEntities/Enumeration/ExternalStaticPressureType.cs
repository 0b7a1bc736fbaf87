using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// This is a subset of ExternalPressureType with the same bits: Ps = 1 and PdStatic = 8. Bit 2
    /// is skipped so the values stay castable.
    /// </summary>
    [Flags]
    public enum ExternalStaticPressureType : ulong
    {
        /// <summary>
        /// No Pressure Type
        /// </summary>
        None = 0,

        /// <summary>
        /// Sea Pressure
        /// </summary>
        Ps = 1,

        /// <summary>
        /// Static draught
        /// </summary>
        PdStatic = 1 << 3
    }
}
