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
        /// <summary>The FE model the conditions belong to, and the bulkhead they stand at.</summary>
        public int ModelId { get; set; }

        public BulkheadInformation Boundary { get; set; }
    }
}
