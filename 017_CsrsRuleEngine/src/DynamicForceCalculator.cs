using System;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This Calculator is to calculate the dynamic Force on all the locationPoints presentin the section
    /// </summary>
    public class DynamicForceCalculator : ADataModelRuleCalculator
    {
        #region Variables

        /// <summary>
        /// All inputs except the load set are fixed at construction; a new instance is needed for
        /// another section, point, load case or compartment.
        /// </summary>
        private EnumLoadCase m_currentLoadCase;
        private HullGirderLoads m_hGLoads;
        private LoadCombinationFactor m_lcf;
        private Acceleration m_currentAcceleration;
        private Force m_currentForce;
        private Csrs.Common.CommonEntities.Enumeration.StrakeTypes m_currentMemberType;
        private Point3D m_currentLCP;
        private AssessmentType m_currentassessmentType;
        private Int32 m_currentSectionId;
        private CompartmentInformation m_currentCompartment;

        #endregion Variables

        #region Constructor
        /// <summary>
        /// Constructor for DynamicForceCalculator
        /// </summary>
        /// <param name="sectionID"></param>
        /// <param name="strakeType"></param>
        /// <param name="EPPlcp"></param>
        /// <param name="assessmentType"></param>
        /// <param name="acceleration"></param>
        /// <param name="loadCase"></param>
        /// <param name="lcf"></param>
        /// <param name="hullgirderLoads"></param>
        /// <param name="compartment"></param>
        public DynamicForceCalculator(Int32 sectionID, StrakeTypes strakeType, 
            Point3D EPPlcp, AssessmentType assessmentType, Acceleration acceleration,
            EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullgirderLoads,CompartmentInformation compartment)
        {
            // Force is resolved from the shared Unity container, so whatever state it holds is
            // cleared at once before this calculator uses it.
            m_currentForce = UnityInitializer.Resolver.Resolve<Force>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            // Clearing here keeps values left from an earlier calculation out of this one.
            m_currentForce.InitDecTable();

            m_currentMemberType = strakeType;
            m_currentLCP = EPPlcp;
            m_currentassessmentType = assessmentType;
            m_lcf = lcf;
            m_currentAcceleration = acceleration;
            m_currentLoadCase = loadCase;
            m_currentSectionId = sectionID;
            m_hGLoads = hullgirderLoads;
            m_currentCompartment = compartment;
        }

        #endregion Constructor

        #region Public Methods
        /// <summary>
        /// Calculate method takes the load set as a paramter to initiate the DynamicForceCalculation
        /// </summary>
        /// <param name="loadset"></param>
        public override void Calculate(LoadSet loadset)
        {
            // Only the load set varies per call; everything else comes from the fields set in the
            // constructor, and the result is stored by the Force object itself.
            m_currentForce.CalculateForce(m_currentSectionId, m_currentMemberType, m_currentLCP,
                m_currentassessmentType, loadset, m_currentAcceleration,m_currentLoadCase, m_lcf, m_hGLoads,
                m_currentCompartment);
        }

        #endregion Public Methods
    }
}
