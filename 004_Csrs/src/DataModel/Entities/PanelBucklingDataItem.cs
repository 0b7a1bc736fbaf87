using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One panel buckling definition of the FE model.
    /// </summary>
    [Serializable]
    public class PanelBucklingDataItem : BaseItem
    {

                /// <summary>The FE model the panel buckling data belongs to.</summary>
                public int ModelId { get; set; }
        /// <summary>First frame of the evaluation range; null until set.</summary>
        public int? StartFrame { get; set; }

        /// <summary>Last frame of the evaluation range; null until set.</summary>
        public int? EndFrame { get; set; }

        /// <summary>Whether the text buckling files are exported; regenerating the panels turns it off.</summary>
        public bool IsExportTextBucklingActive { get; set; }

        /// <summary>Whether the panels were evaluated (their results are in the rule engine's result store).</summary>
        public bool HasResults { get; set; }

        /// <summary>The panels evaluated last (their ids).</summary>
        public List<int> EvaluatedPanels { get; set; } = new List<int>();

        /// <summary>The load cases evaluated: "ALL", or their ids each followed by ", ".</summary>
        public string ComputedLoadCases { get; set; }

        /// <summary>The panels chosen for the batch re-run's evaluation: "ALL" or their ids.</summary>
        [field: NonSerialized]
        [System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> PanelSelection { get; } = new DataAttribute<string>(null);

        /// <summary>The result rows read back last (a row per panel and load case); not stored.</summary>
        [field: NonSerialized]
        [System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<EppDTO> LatestResults { get; set; }

        /// <summary>The result rows the grid shows.</summary>
        [field: NonSerialized]
        [System.Xml.Serialization.XmlIgnore, Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<EppDTO> DataGridResults { get; set; }
    }
}
