using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.DataModel.Entities;
using CSRS.DAC;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The fatigue screening command (its callers: the group tree's screening evaluation and the
    /// batch re-run): the sub-structures to screen with the compartments and tanks around them;
    /// Execute screens them and GetResults takes the engine's damages and lives into the
    /// structures. Error 1: no sub-structure given; error 2: the engine has no result for a
    /// sub-structure (the message names it). Errors are reported under the RFS prefix.
    /// </summary>
    public class ManagedFatigueScreen : ManagedRuleCommand
    {
        private List<FatigueFMSubStructure> structures_ = new List<FatigueFMSubStructure>();
        private List<CompartmentInformation> compartments_ = new List<CompartmentInformation>();
        private List<TankDefinition> tanks_ = new List<TankDefinition>();
        private int errCode_;
        private string addErrMsg_;

        public void FatigueScreenData(ObservableCollection<FatigueFMSubStructure> structures, List<CompartmentInformation> compartments, List<TankDefinition> tanks)
        {
            structures_ = new List<FatigueFMSubStructure>(structures ?? new ObservableCollection<FatigueFMSubStructure>());
            compartments_ = compartments ?? new List<CompartmentInformation>();
            tanks_ = tanks ?? new List<TankDefinition>();
        }

        /// <summary>
        /// Screens the sub-structures; 0 on success, when they hold the engine's results (the
        /// group tree's evaluation reads them from there; the batch re-run asks GetResults).
        /// </summary>
        public override int Execute()
        {
            addErrMsg_ = null;
            if (structures_.Count == 0)
            {
                return errCode_ = 1;
            }
            FatigueDb.Screened.Clear();
            FatigueDb.Screened.AddRange(structures_.Select(s => s.Name));
            addErrMsg_ = structures_.Select(s => s.Name).FirstOrDefault(n => !FatigueDb.Screening.ContainsKey(n));
            if (addErrMsg_ != null)
            {
                return errCode_ = 2;
            }
            GetResults(structures_);
            return errCode_ = 0;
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
