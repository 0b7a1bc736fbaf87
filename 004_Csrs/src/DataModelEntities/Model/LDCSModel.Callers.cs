using System;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Root's LDCSModel, as a model of Root. (LDCSModel.cs belongs to another version of the program: it rests
    /// on GetProxy, Pdef, LoadCaseControl, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class LDCSModel : BaseItem
    {
        public System.Collections.ObjectModel.ObservableCollection<LoadCaseControlModel> LoadCaseControlDataModels { get; set; } = new System.Collections.ObjectModel.ObservableCollection<LoadCaseControlModel>();
    }
}
