/*
 * Hull girder target report options: the selection flag plus a list of load case ids, created
 * empty.
 */
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportHGTModel : ReportBaseModel
    {
        public ReportHGTModel()
        {
            LoadCaseIDs = new List<int>();
        }

        public List<int> LoadCaseIDs { get; set; }
    }
}
