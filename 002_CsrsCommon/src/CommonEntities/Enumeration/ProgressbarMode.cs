using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum for identifying the Mode for Extrusion Update Progressbar.
    /// </summary>
    public enum ProgressbarMode
    {
        /// <summary>
        /// Determinate is 0 and is the default mode.
        /// </summary>
        Determinate,

        DeterminateRandom,

        Indeterminate
    }
}
