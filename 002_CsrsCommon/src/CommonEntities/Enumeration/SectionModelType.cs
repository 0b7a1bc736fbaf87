using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Enum for Type of Section Modelling
    /// </summary>
    public enum SectionModelType
    {

        /// <summary>
        /// Symmetric Section Model
        /// </summary>
        Symmetric = 0,

        /// <summary>
        /// Asymmetric Section Model
        /// </summary>
        Asymmetric = 1
    }
}
