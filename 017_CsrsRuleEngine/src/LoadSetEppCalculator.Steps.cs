using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps and facades the load set EPP calculator's report trees (.4, .5, .6) call and no file defines.
    /// </summary>
    public partial class LoadSetEppCalculator
    {
        /// <summary>A failure while building a report tree, to the program's log.</summary>
        private static class ExceptionManager
        {
            public static void CaptureException(string message, Exception ex, EnumCategory category, EnumPriority priority) => LogError(message, ex, category, priority);
        }

        private static void LogError(string message, Exception ex, EnumCategory category, EnumPriority priority) =>
            CsrsFrameworkHelper.Log(message + ": " + ex.Message, category, priority);

        /// <summary>
        /// The intact vertical bending moment of the load case (CSR Pt 1 Ch 4 Sec 4: the still water moment of the
        /// sign Cwv picks, plus Mwv-LC) and the panel's material factor k, the nodes the hull girder stress tree links.
        /// </summary>
        private void intactBendingMomentTreeCreation(IntermediateLoadSet intermediateLoadSet, LoadSet loadSet)
        {
            IntermediateHullGirder hullGirder = intermediateLoadSet.HGLoads;
            IntermediateHullGirderStress stress = intermediateLoadSet.HullGirderStress;
            DataAttribute<double> msw = hullGirder.Cwv.Value >= 0 ? hullGirder.MswHog : hullGirder.MswSag;
            stress.MaximumBendingMoments_HSQLS.Value = msw.Value + hullGirder.MwvLC.Value;
            if (m_currentEpp != null)
            {
                stress.Material_Factor_kHG.Value = ModelManager.GetMaterial(m_currentEpp.MaterialID.Value)?.MaterialFactor.Value ?? 1.0;
            }
        }
    }

    public partial class HullGirderLoads
    {
        /// <summary>
        /// The load set's vertical bending moments as the hull girder stress tree reads them, by loading condition:
        /// the wave moments (hogging, sagging) and the still water moments (hogging: Fdy, sagging: Swl) this
        /// calculator holds for its current load set.
        /// </summary>
        public MaximumBendingMomentTable MaximumBendingMoments => new MaximumBendingMomentTable(this);

        public class MaximumBendingMomentTable
        {
            private readonly HullGirderLoads m_loads;
            public MaximumBendingMomentTable(HullGirderLoads loads) { m_loads = loads; }
            public MaximumBendingMoment this[EnumLoadingCondition condition] => new MaximumBendingMoment
            {
                HogMoment_M1HG = m_loads.MwvHog,
                SagMoment_M1HG = m_loads.MwvSag,
                Fdy = m_loads.MswHog,
                Swl = m_loads.MswSag,
            };
        }

        public class MaximumBendingMoment
        {
            public DataAttribute<double> HogMoment_M1HG, SagMoment_M1HG, Fdy, Swl;
        }
    }
}
