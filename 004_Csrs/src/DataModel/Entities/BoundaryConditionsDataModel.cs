using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Boundary conditions of one FE model.
    /// </summary>
    [Serializable]
    public class BoundaryConditionsDataModel : BaseItem
    {
    }
}
