using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Members the pieces of Buckling read and no piece declares.
    /// </summary>
    public partial class Buckling
    {
        /// <summary>
        /// True while a longitudinal corrugated bulkhead strake is checked
        /// (CalculateBucklingForLCBStructure), false for a plate panel (EPP).
        /// </summary>
        private bool IsLCB
        {
            get { return m_CurrentStrake != null; }
        }

        /// <summary>
        /// The buckling check of a longitudinal corrugated bulkhead strake, or of a plate panel,
        /// as BucklingCalculator runs it.
        /// </summary>
        public void CalculateBuckling(StrakeModel strake, LoadSet currentLoadSet, HullGirderLoads hgLoads, LocalScantling currentLocalScantling)
        {
            CalculateBucklingForLCBStructure(strake, currentLoadSet, hgLoads, currentLocalScantling);
        }

        public void CalculateBuckling(EPPModel epp, LoadSet currentLoadSet, HullGirderLoads hgLoads, LocalScantling currentLocalScantling)
        {
            CalculateBucklingForNonLCBStructure(epp, currentLoadSet, hgLoads, currentLocalScantling);
        }

        /// <summary>The buckling check's trace, written to the application log.</summary>
        private static class LreHelper
        {
            internal static void CreateLreMessage(string message, EnumCategory category, EnumPriority priority)
            {
                CsrsFrameworkHelper.Log(message, category, priority);
            }
        }
    }
}
