using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The search groups of the opening definition screening, by the id of the model whose group
    /// tree made them.
    /// </summary>
    public class OpenDefScreeningInfo
    {
        public static OpenDefScreeningInfo Ins { get; } = new OpenDefScreeningInfo();

        public Dictionary<int, ObservableCollection<SearchGroup>> FilteredOpenDefGroupModelInfo { get; } = new Dictionary<int, ObservableCollection<SearchGroup>>();
    }
}
