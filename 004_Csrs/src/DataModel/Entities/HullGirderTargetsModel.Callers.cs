using System;
using System.Collections.ObjectModel;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's HullGirderTargetsModel, as a model of Root. (HullGirderTargetsModel.cs belongs to another version of the program: it rests
    /// on FEDataModel.RecordRoot, HullGirderTargetsModel.IsModelActive, ValidationSupportAPI.GetHullGirderTargetsModel, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class HullGirderTargetsModel : BaseItem
    {
        public ObservableCollection<ActiveHullGirderTargets> ProjectHullGirderTargets { get; set; } = new ObservableCollection<ActiveHullGirderTargets>();
    }
}
