using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum to Identify the type of Direction
    /// </summary>
    public enum DirectionType
    {
        /// <summary>
        /// The values are explicit, so reordering the members does not change stored integers.
        /// </summary>
        Clockwise = 0,

        AntiClockwise = 1,
        // Members the data-model entities use.
        ClockWise = Clockwise,
        // Members the ModelManager pieces use.
        DIR_LongitudinalGird
    }
}
