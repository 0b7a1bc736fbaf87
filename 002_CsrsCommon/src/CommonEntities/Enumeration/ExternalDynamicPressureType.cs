using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// The bit positions match ExternalPressureType: Pw = 2 and Pd = 4. Casting through ulong
    /// therefore keeps the same flags.
    /// </summary>
    [Flags]
    public enum ExternalDynamicPressureType : ulong
    {
        /// <summary>
        /// No Pressure Type
        /// </summary>
        None = 0,

        /// <summary>
        /// Wave Pressure
        /// </summary>
        Pw = 1 << 1,

        /// <summary>
        /// Slamming Pressure
        /// </summary>
        Pd = 1 << 2
    }
}
