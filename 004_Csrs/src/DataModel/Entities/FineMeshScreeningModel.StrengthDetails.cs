using System;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public partial class FineMeshScreeningModel
    {
        /// <summary>The screening entries under the name the strength fine-mesh screening reads them by.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<StrengthFineMeshScreening> StrengthFineMeshDetails
        {
            get { return StrFMScreening; }
        }
    }
}
