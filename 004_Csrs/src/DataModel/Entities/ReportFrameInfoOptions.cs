/*
 * Frame information report options. They hold flags per group, keyed by group name, and the names
 * of the selected groups; the constructor creates both empty.
 */
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportFrameInfoOptions : ReportBaseModel
    {
        public ReportFrameInfoOptions()
        {
            Options = new Dictionary<string, ReportFrameOptionsPerGroup>();
            SelectedGroups = new List<string>();
        }

        public IDictionary<string, ReportFrameOptionsPerGroup> Options { get; set; }

        public List<string> SelectedGroups { get; set; }
    }

    /// <summary>
    /// Flags for one group, false by default, covering frame properties, shear flow and bulkhead
    /// frames.
    /// </summary>
    [Serializable]
    public class ReportFrameOptionsPerGroup
    {
        public bool IncludeFrameProperties;
        public bool ShearFlow;
        public bool BulkHeadFrame;
    }
}
