using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.DataModel.Entities;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The fatigue screening command, written from its callers (the group tree's screening
    /// evaluation and the batch re-run): FatigueScreenData hands the screened structures, the
    /// compartments and the default tanks to the engine, Execute screens them and GetResults takes
    /// the engine's damages and lives into the structures. Error 1: no structure; error 2: the
    /// engine has no result for a structure (the message names it).
    /// </summary>
    public class ManagedFatigueScreen : ManagedRuleCommand
    {
        private List<FatigueFMSubStructure> structures_;
        private int errCode_;
        private string addErrMsg_;

        public void FatigueScreenData(ObservableCollection<FatigueFMSubStructure> structures, List<CompartmentInformation> compartments, List<TankDefinition> tanks)
        {
            structures_ = structures == null ? null : structures.ToList();
        }

        public override int Execute()
        {
            addErrMsg_ = null;
            if (structures_ == null || structures_.Count == 0)
            {
                return errCode_ = 1;
            }
            FatigueDb.Screened.Clear();
            FatigueDb.Screened.AddRange(structures_.Select(s => s.Name));
            addErrMsg_ = structures_.Select(s => s.Name).FirstOrDefault(n => !FatigueDb.Screening.ContainsKey(n));
            return errCode_ = addErrMsg_ == null ? 0 : 2;
        }

        /// <summary>
        /// The engine's results of each structure: the combined fatigue damage of the four load
        /// combinations, the total damage, the fatigue life and the design life; the structure is
        /// then screened.
        /// </summary>
        public void GetResults(IEnumerable<FatigueFMSubStructure> structures)
        {
            foreach (FatigueFMSubStructure structure in structures)
            {
                if (!FatigueDb.Screening.TryGetValue(structure.Name, out double[] values))
                {
                    continue;
                }
                structure.CFDLC1.Nvalue = values[0];
                structure.CFDLC2.Nvalue = values[1];
                structure.CFDLC3.Nvalue = values[2];
                structure.CFDLC4.Nvalue = values[3];
                structure.TFD.Nvalue = values[4];
                structure.TF.Nvalue = values[5];
                structure.DTF.Nvalue = values[6];
                structure.IsScreeningExecuted.Value = true;
            }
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
            return "RFS";
        }
    }
}
