/*
 * Works out the static force for one structural member in a given section, with a given load
 * calculation point, assessment type, compartment and hull girder loads, all fixed when the object
 * is built. The constructor resolves a Force implementation keyed by the current rule version and
 * calls InitDecTable on it before any calculation. Each Calculate call then hands every stored
 * parameter and the supplied load set to that Force object.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    public class StaticForceCalculator : ADataModelRuleCalculator
    {
        private Force m_currentForce;
        private StrakeTypes m_currentMemberType;
        private Point3D m_currentLCP;
        private AssessmentType m_currentassessmentType;
        private int m_currentSectionId;
        private CompartmentInformation m_currentCompartment;
        private HullGirderLoads m_hGLoads;
        public StaticForceCalculator(int sectionID, Csrs.Common.CommonEntities.Enumeration.StrakeTypes memberType, Csrs.DataModel.Entities.Point3D lcp, Csrs.Common.CommonEntities.Enumeration.AssessmentType assessmentType, Csrs.DataModel.Entities.CompartmentInformation compartment, HullGirderLoads HGLoads)
        {
            // The resolved implementation depends on the application's rule version, so the force
            // rules follow the active rule set.
            m_currentForce = UnityInitializer.Resolver.Resolve<Force>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            m_currentForce.InitDecTable();
            m_currentMemberType = memberType;
            m_currentLCP = lcp;
            m_currentassessmentType = assessmentType;
            m_currentSectionId = sectionID;
            m_currentCompartment = compartment;
            m_hGLoads = HGLoads;
        }
        public override void Calculate(LoadSet loadset)
        {
            // Only the load set changes between calls, so one instance can process many load sets
            // for the same member.
            m_currentForce.CalculateForce(m_currentSectionId, m_currentMemberType, m_currentLCP, m_currentassessmentType, loadset, m_currentCompartment, m_hGLoads);
        }
    }
}
