using System;
using System.Collections.ObjectModel;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's EnforcedBoundaryConditionsModel, as a model of Root. (EnforcedBoundaryConditionsModel.cs belongs to another version of the program: it rests
    /// on CurrentTabItems, Enumeration, ErrorRepositoary, FocusableModel, TestData, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class EnforcedBoundaryConditionsModel : BaseItem
    {
        public ObservableCollection<EnforcedBoundaryConditionsDataModel> EBCDataModels { get; set; } = new ObservableCollection<EnforcedBoundaryConditionsDataModel>();
    }
}
