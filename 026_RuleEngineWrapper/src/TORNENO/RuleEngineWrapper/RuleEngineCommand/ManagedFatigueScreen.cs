using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// The fatigue screening command: the sub-structures to screen with the compartments and tanks
    /// around them. Error 1: no sub-structure given. Errors are reported under the RFS prefix.
    /// </summary>
    public class ManagedFatigueScreen : ManagedRuleCommand
    {
        private List<FatigueFMSubStructure> structures_ = new List<FatigueFMSubStructure>();
        private List<CompartmentInformation> compartments_ = new List<CompartmentInformation>();
        private List<TankDefinition> tanks_ = new List<TankDefinition>();
        private int errCode_;

        public void FatigueScreenData(ObservableCollection<FatigueFMSubStructure> structures, List<CompartmentInformation> compartments, List<TankDefinition> tanks)
        {
            structures_ = new List<FatigueFMSubStructure>(structures ?? new ObservableCollection<FatigueFMSubStructure>());
            compartments_ = compartments ?? new List<CompartmentInformation>();
            tanks_ = tanks ?? new List<TankDefinition>();
        }

        /// <summary>Screens each sub-structure (it is marked screened); 0 on success.</summary>
        public override int Execute()
        {
            errCode_ = structures_.Count == 0 ? 1 : 0;
            if (errCode_ == 0)
            {
                foreach (FatigueFMSubStructure structure in structures_)
                    structure.IsScreeningExecuted.Value = true;
            }
            return errCode_;
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return null;
        }

        protected override string getErrPrefix()
        {
            return "RFS";
        }
    }
}
