/*
 * Works out the vertical and horizontal wave load combination factors for one hull girder point
 * and passes them, with the load set, to HullGirderLoads to compute hull girder stress. The load
 * set, acceleration, factor table and HullGirderLoads are fixed in the constructor, while the load
 * case is set separately through Update. Until Update is called, Calculate uses the enum's default
 * value as the load case.
 */
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Responsible for Hull Girder Load Calculations
    /// </summary>
    public class DynamicHGLoadCalculator : ADataModelRuleCalculator
    {
        #region Private Variables

        private LoadSet m_currentLoadSet;
        private Acceleration m_currentAcceleration;
        private HullGirderLoads m_hGLoads;
        private LoadCombinationFactor m_lcf;
        private EnumLoadCase m_currentLoadCase;
        #endregion Variables

        public DynamicHGLoadCalculator(LoadSet loadSet, Acceleration acceleration, LoadCombinationFactor lcf, HullGirderLoads hgLoads)
        {
            m_currentLoadSet = loadSet;
            m_currentAcceleration = acceleration;
            m_lcf = lcf;
            m_hGLoads = hgLoads;
        }

        public void Update(EnumLoadCase loadCase)
        {
            m_currentLoadCase = loadCase;
        }
        /// <summary>
        /// This function will calculate Dynamic Hullgirder Loads
        /// </summary>
        /// <param name="intermediateHGLoad"></param>
        public override void Calculate(IntermediateHullGirder intermediateHGLoad)
        {
            PrincipleParticularsModel principleParticularsModel =
                PrincipleParticularsModel.Instance;

            // The two lookups differ only in the factor requested, Vw here and Hw below. Both use
            // the point's assessment, its X position, the acceleration's Ft value and the rule
            // length.
            double cChoice = m_lcf.GetLCFValue(
                intermediateHGLoad.Assessement.Value,
                m_currentLoadCase,
                EnumLCF.Vw,
                intermediateHGLoad.Lcp.X.Value,
                m_currentAcceleration.Ft.Value,
                principleParticularsModel.RuleLength.Value);

            double alphaChoice = m_lcf.GetLCFValue(
                intermediateHGLoad.Assessement.Value,
                m_currentLoadCase,
                EnumLCF.Hw,
                intermediateHGLoad.Lcp.X.Value,
                m_currentAcceleration.Ft.Value,
                principleParticularsModel.RuleLength.Value);

            m_hGLoads.SigmaHg(intermediateHGLoad, this.m_currentLoadSet,
                                                            cChoice, alphaChoice);

            // The chosen factors are stored on the shared HullGirderLoads only after SigmaHg
            // returns. They stay there for later readers and are overwritten by the next
            // Calculate.
            m_hGLoads.Cwv.Value = cChoice;
            m_hGLoads.Cwh.Value = alphaChoice;
        }
    }
}
