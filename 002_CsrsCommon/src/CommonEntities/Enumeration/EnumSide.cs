using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    ///  Enum for identfiying the side
    /// </summary>
    public enum EnumSide
    {
        /// <summary>
        /// A is 0 and is the default side.
        /// </summary>
        A,

        B
    }
}
