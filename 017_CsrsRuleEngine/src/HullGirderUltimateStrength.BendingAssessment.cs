using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    // Holder split of HullGirderUltimateStrength.ScenarioBAndBuckling: the hull girder bending moments by
    // HullGirderBendingAssessment, which rests on the obfuscated holders (kept out; the main file's
    // InitializeHullGirderBM gives the bending moments).
    public partial class HullGirderUltimateStrength
    {
        /// <summary>
        /// Calculate hull girder bending moments for the section.
        /// </summary>
        void CalcHullGirderBM(SectionModel section)
        {
            try
            {
                ADataModelRuleCalculator cal = DataModelRuleCalFactory.GetHullGirderBMCalculater(section);
                m_hullGirderBM = new HullGirderBM();
                // Creates a fresh, empty collection for each section; CalculateHullGirderBM fills
                // it, and CalcScenarioB reads Scenario B from it.
                m_hullGirderBM.TotalBMCollection = new Dictionary<EnumDesignLoadScenario, TotalBMItem>();

                // The assessment is resolved by the string value of the class notation, so each
                // notation needs a matching named Unity registration.
                var assessment = UnityInstance.Resolver.Resolve<HullGirderBendingAssessment>(RuleUtility.GetClassNotation().GetStringValue());

                //Prepare hull girder BM model
                assessment.CalculateHullGirderBM(m_hullGirderBM, section.IsWetDeckVessel.Value);
            }
            catch (Exception ex)
            {
                CsrsLogger.SaveLogInformation("Calculating hull girder Bending moment for Ultimate summary tab error", ex, EnumCategory.APPLICATION, EnumPriority.HIGH);
            }
        }
    }
}
