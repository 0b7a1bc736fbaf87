using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the local loads screen: the load cases offered, the one selected, the kind of
    /// pressure analysis and the display choices sent to Patran.
    /// </summary>
    [Serializable]
    public class LocalLoadsModel : BaseItem
    {
        public LocalLoadsModel()
        {
            LstLoadCases = new List<LoadCase>();
            LmLoadCases = new List<LoadCase>();
            LdLoadCases = new List<LoadCase>();
        }

        public List<LoadCase> LstLoadCases { get; set; }

        public List<LoadCase> LmLoadCases { get; set; }

        public List<LoadCase> LdLoadCases { get; set; }

        public int SelectedLoadCaseID { get; set; }

        public int SelectedComponent { get; set; }

        public PressureAnalysisType pressureCalcType { get; set; }

        public PressureAnalysisType CurrentPressureAnalysisType { get; set; }

        public PressureAnalysisType PressureType { get; set; }

        public bool IsPressureResultAvailable { get; set; }

        public bool IsPressureSelected { get; set; }

        public bool IsShearLoadSelected { get; set; }

        public bool IsHatchCoverSelected { get; set; }

        public bool HullGirderSelected { get; set; }

        public bool ShipBulkHeadSelected { get; set; }

        public bool IsStrengthChecked { get; set; }

        public bool IsFatigueChecked { get; set; }

        public bool ShowValues { get; set; }

        public bool ShowLegend { get; set; }

        public bool ShowDirection { get; set; }

        /// <summary>The FE model the local loads belong to.</summary>
        public int ModelID { get; set; }

                /// <summary>The FE model the local loads belong to.</summary>
                public int ModelId { get; set; }
    }
}
