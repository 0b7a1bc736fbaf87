/*
 * Holds the tank info section of a report's options: group names and a bool flag per group name,
 * both starting empty; the dictionary keys are strings compared case-sensitively by the default
 * comparer.
 */
using Csrs.Common.Base;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    public class ReportTankInfoOptions : ReportBaseModel
    {
        public ReportTankInfoOptions()
        {
            Groups = new ObservableCollection<string>();
            GroupVsPressureNormal = new Dictionary<string, bool>();
        }

        public ObservableCollection<string> Groups { get; set; }

        public IDictionary<string, bool> GroupVsPressureNormal { get; set; }
    }
}
