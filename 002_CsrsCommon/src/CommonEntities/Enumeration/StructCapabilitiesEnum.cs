using System;
namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Structural capabilities enumerator.
    /// </summary>
    [FlagsAttribute]
    public enum StructCapabilitiesEnum
    {
        /// <summary>
        /// Each capability is a single bit, so a structure can combine them, e.g. HasOpening |
        /// HasBracket = 0x09.
        /// </summary>
        HasOpening = 0x00000001,
        HasFacePlate = 0x00000002,
        HasTransWeb = 0x00000004,
        HasBracket = 0x00000008,
        HasSubstructure = 0x00000010,
        /// <summary>
        /// None is 0, so test a capability with (value &amp; flag) != 0; HasFlag(None) is true for
        /// every value.
        /// </summary>
        None = 0x00000000,

        // Note: New values should get higher numbers,
        // Members the rule engine uses.
        Slot = 17
    }
}
