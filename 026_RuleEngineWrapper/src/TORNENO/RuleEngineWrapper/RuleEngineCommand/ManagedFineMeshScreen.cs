using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The strength fine-mesh screening command (its caller: the fine-mesh screening view model):
    /// the structures to screen and the load cases to screen them in; Execute screens them, the
    /// engine keeping the results by each structure's geometry id (DataAccess.GetFMSResults reads
    /// them). Error 1: no structure given; error 2: the engine has no result for a structure (the
    /// message names it). Errors are reported under the RFM prefix.
    /// </summary>
    public class ManagedFineMeshScreen : ManagedRuleCommand
    {
        private List<StrengthFMSubStructure> structures_ = new List<StrengthFMSubStructure>();
        private List<int> loadCases_ = new List<int>();
        private int errCode_;
        private string addErrMsg_;

        public void FineMeshScreenData(ObservableCollection<StrengthFMSubStructure> structures)
        {
            structures_ = new List<StrengthFMSubStructure>(structures ?? new ObservableCollection<StrengthFMSubStructure>());
        }

        public void SetLoadCases(ObservableCollectionExtention<LoadCase> loadCases)
        {
            loadCases_ = (loadCases ?? new ObservableCollectionExtention<LoadCase>()).Select(lc => lc.ID).ToList();
        }

        public override int Execute()
        {
            addErrMsg_ = null;
            if (structures_.Count == 0)
            {
                return errCode_ = 1;
            }
            lock (FineMeshScreenDb.Screened)
            {
                FineMeshScreenDb.LoadCases.Clear();
                FineMeshScreenDb.LoadCases.AddRange(loadCases_);
                StrengthFMSubStructure missing = structures_.FirstOrDefault(s => !FineMeshScreenDb.Results.ContainsKey(s.Geometry.StructureId));
                if (missing != null)
                {
                    addErrMsg_ = missing.Geometry.SubStructure;
                    return errCode_ = 2;
                }
                FineMeshScreenDb.Screened.AddRange(structures_.Select(s => s.Geometry.StructureId).Except(FineMeshScreenDb.Screened).ToList());
            }
            return errCode_ = 0;
        }

        /// <summary>The message of the last error (empty after a successful run).</summary>
        public string errMsg()
        {
            return errCode_ == 0 ? string.Empty : ErrorText();
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return addErrMsg_;
        }

        protected override string getErrPrefix()
        {
            return "RFM";
        }
    }
}
