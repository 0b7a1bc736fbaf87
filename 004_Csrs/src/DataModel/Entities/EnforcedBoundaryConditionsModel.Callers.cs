using System;
using System.Collections.ObjectModel;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's EnforcedBoundaryConditionsModel, as a model of Root. (EnforcedBoundaryConditionsModel.cs belongs to another version of the program: it rests
    /// on CurrentTabItems, Enumeration, ErrorRepositoary, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class EnforcedBoundaryConditionsModel : BaseItem
    {
        /// <summary>The enforced boundary conditions of each local model.</summary>
        public ObservableCollection<EnforcedBoundaryConditionsDataModel> EBCDataModels { get; set; } = new ObservableCollection<EnforcedBoundaryConditionsDataModel>();
    }
}
