/*
 * Computes the hull girder stress for each intermediate hull girder entry by handing it to the
 * HullGirderLoads object, always against the single load set fixed at construction.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public class StaticHGLoadCalculator : ADataModelRuleCalculator
    {
        private LoadSet m_currentLoadSet;
        private HullGirderLoads m_hGLoads;
        public StaticHGLoadCalculator(LoadSet loadSet, HullGirderLoads hgLoads)
        {
            m_hGLoads = hgLoads;
            m_currentLoadSet = loadSet;
        }
        public override void Calculate(IntermediateHullGirder intermediateHGLoad)
        {
            m_hGLoads.SigmaHg(intermediateHGLoad, m_currentLoadSet);
        }
    }
}
