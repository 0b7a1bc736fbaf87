using System;
using System.Collections.Generic;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Local scantling results of the project: the results of each strake (LSStrake) and each
    /// stiffener (LSStiffener) that the rule engine assesses and the screens read.
    /// </summary>
    [Serializable]
    public class LocalScantlingResultsModel : BaseItem
    {
        /// <summary>
        /// The project's local scantling results, which the calculations read and fill.
        /// </summary>
        public static LocalScantlingResultsModel Instance { get; set; } = new LocalScantlingResultsModel();

        public List<LSStrake> LSStrakes { get; set; } = new List<LSStrake>();

        public List<LSStiffener> LSStiffeners { get; set; } = new List<LSStiffener>();

        /// <summary>The results of the longitudinal corrugated bulkhead strakes (LongCorrBHDCalculator).</summary>
        public List<LSLongCorrBHD> LSLongCorrBHDs { get; set; } = new List<LSLongCorrBHD>();

        [Newtonsoft.Json.JsonIgnore] public List<LSStrake> Strakes => LSStrakes;
        [Newtonsoft.Json.JsonIgnore] public List<LSStiffener> Stiffeners => LSStiffeners;
        [Newtonsoft.Json.JsonIgnore] public List<LSStrake> LSStrake => LSStrakes;
        /// <summary>The stiffener groups, whose required values the section calculation averages.</summary>
        public List<LSStiffenerGroup> StiffenerGroups { get; set; } = new List<LSStiffenerGroup>();
    }
}
