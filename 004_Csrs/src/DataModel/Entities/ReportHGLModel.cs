/*
 * Hull girder load report options. They hold three lists of load case ids and the allowable
 * bending moment and shear force rows, and the constructor creates all five empty. IncludeHGLoad
 * simply mirrors the inherited selection flag.
 */
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportHGLModel : ReportBaseModel
    {
        public ReportHGLModel()
        {
            LoadCaseIDs = new List<int>();
            HglSelectedLoadCases = new List<int>();
            HglSelectedLoadCases2 = new List<int>();
            AllowableMaxBMList = new List<BalancingDTO>();
            AllowableMaxSFList = new List<BalancingDTO>();
        }

        public List<int> LoadCaseIDs { get; set; }

        public List<int> HglSelectedLoadCases { get; set; }

        public List<int> HglSelectedLoadCases2 { get; set; }

        public List<BalancingDTO> AllowableMaxBMList { get; set; }

        public List<BalancingDTO> AllowableMaxSFList { get; set; }
    
        /// <summary>The hull girder loads are in the report.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IncludeHGLoad => IsSelectedForReport;
}
}
