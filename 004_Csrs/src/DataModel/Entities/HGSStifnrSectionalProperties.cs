using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Sectional properties of a stiffener for the hull girder shear assessment.
    /// </summary>
    [Serializable]
    public class HGSStifnrSectionalProperties : BaseItem
    {
    }
}
