using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class LoadCombinationFactorFormula_Oct2011
    {
        /// <summary>
        /// Maps an assessment type, load case and factor kind to the delegate that computes that
        /// load combination factor.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase, EnumLCF>, LcfDelegate> sm_lcfDecTable =
            new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase, EnumLCF>, LcfDelegate>();
        /// <summary>
        /// Per load case, a table selecting the formula delegate by the numeric range its input
        /// falls in.
        /// </summary>
        private static ConcurrentDecisionTable<EnumLoadCase, RangeExpressionTable<Double, FlpDelegate>> sm_flpDECTable;

        /// <summary>
        /// Builds the load position table before any static member is used, as the other formula
        /// classes do.
        /// </summary>
        static LoadCombinationFactorFormula_Oct2011()
        {
            InitflpDecTable();
        }
    }
}
