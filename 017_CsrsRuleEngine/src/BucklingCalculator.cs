/*
 * Runs a buckling assessment for one structural target, either a strake or an EPP, under a given
 * load set. Hull girder loads, local scantling and the Buckling calculator are held as state
 * between construction and Calculate. Each target is cleared once it has been processed, so a
 * target is assessed only once unless it is set again.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    internal class BucklingCalculator : ADataModelRuleCalculator
    {
        private EPPModel m_currentEpp;
        private StrakeModel m_currentStrake;
        private Buckling m_currentBuckling;

        private HullGirderLoads m_HGLoads;
        private LocalScantling m_localScantling;

        /// <summary>
        /// Sets only the EPP target, so with this constructor Calculate skips the strake branch.
        /// </summary>
        public BucklingCalculator(EPPModel Epp, HullGirderLoads HullGirderLoads , LocalScantling currentLocalScantling , Buckling buckling)
        {
            CurrentEpp = Epp;
            HGLoads = HullGirderLoads;
            CurrentLocalScantling = currentLocalScantling;
            CurrentBuckling = buckling;
        }

        public BucklingCalculator(StrakeModel Strake, HullGirderLoads HullGirderLoads , LocalScantling currentLocalScantling , Buckling buckling)
        {
            CurrentStrake = Strake;
            HGLoads = HullGirderLoads;
            CurrentLocalScantling = currentLocalScantling;
            CurrentBuckling = buckling;
        }

        public EPPModel CurrentEpp { get { return m_currentEpp; } set { m_currentEpp = value; } }

        public StrakeModel CurrentStrake { get { return m_currentStrake; } set { m_currentStrake = value; } }

        public Buckling CurrentBuckling { get { return m_currentBuckling; } set { m_currentBuckling = value; } }

        public HullGirderLoads HGLoads { get { return m_HGLoads; } set { m_HGLoads = value; } }

        public LocalScantling CurrentLocalScantling { get { return m_localScantling; } set { m_localScantling = value; } }

        /// <summary>
        /// The strake is handled before the EPP; both run, in that order, only if both properties
        /// were set.
        /// </summary>
        public override void Calculate(LoadSet CurrentLoadSet)
        {
            if(CurrentStrake != null)
            {
                CurrentBuckling.CalculateBuckling(CurrentStrake, CurrentLoadSet, HGLoads, CurrentLocalScantling);
                // Cleared after use so a repeated Calculate call does not assess the same strake
                // again.
                CurrentStrake = null;
            }

            if(CurrentEpp != null)
            {
                CurrentBuckling.CalculateBuckling(CurrentEpp, CurrentLoadSet, HGLoads, CurrentLocalScantling);
                // Cleared after use, as with the strake, so a later Calculate needs a new target.
                CurrentEpp = null;
            }
        }
    }
}
