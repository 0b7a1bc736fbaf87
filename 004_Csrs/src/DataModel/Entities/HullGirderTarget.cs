using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One hull girder target (bending moment and shear force) of a load case.
    /// </summary>
    [Serializable]
    public class HullGirderTarget : BaseItem
    {
    }
}
