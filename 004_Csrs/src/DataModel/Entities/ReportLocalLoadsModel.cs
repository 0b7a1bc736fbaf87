/*
 * Local loads report options. They hold the selected compartment names and load case ids, display
 * options and load case ids per group keyed by group name, and a results collection. The
 * constructor creates all five empty.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportLocalLoadsModel : ReportBaseModel
    {
        public ReportLocalLoadsModel()
        {
            Compartments = new List<string>();
            LoadCases = new List<int>();
            GroupVsOptions = new Dictionary<string, ReportLocalLoadsOptionsPerGroup>();
            GroupVsLoadCases = new Dictionary<string, List<int>>();
            Results = new ObservableCollection<ReportLocalLoadsResults>();
        }

        public List<string> Compartments { get; set; }

        public List<int> LoadCases { get; set; }

        public IDictionary<string, ReportLocalLoadsOptionsPerGroup> GroupVsOptions { get; set; }

        public IDictionary<string, List<int>> GroupVsLoadCases { get; set; }

        /// <summary>
        /// Kept as an ObservableCollection, so bound views are notified when rows are added or
        /// removed.
        /// </summary>
        public ObservableCollection<ReportLocalLoadsResults> Results { get; set; }
    }

    /// <summary>
    /// Flags for one group, false by default: contour, pressure vectors, labels, and static,
    /// dynamic and total tank pressure.
    /// </summary>
    [Serializable]
    public class ReportLocalLoadsOptionsPerGroup
    {
        public bool Contour;
        public bool PressureVector;
        public bool ShowLabels;
        public bool TankPressure_Static;
        public bool TankPressure_Dynamic;
        public bool TankPressure_Total;
    }
}
