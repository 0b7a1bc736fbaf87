/*
 * Sets up a stiffener rule calculator for one section model. The constructor takes load
 * combination factors, hull girder loads, accelerations, load set applicability, local scantling
 * and effective spans from the Unity container under the current thread's name, so each
 * calculation thread works on its own registered instances. Principal particulars and the project
 * library are resolved without a name and are shared. It then runs the structural response,
 * required thickness and required section modulus calculations for this calculator's Id, and
 * finally stores the section item's curvature radius on the span object.
 */
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Microsoft.Practices.Unity;
using Csrs.NonRuleCalculationsModule;
using Csrs.DataModelModule;
using Csrs.Common;

namespace Csrs.RuleEngine
{
    public partial class StiffenerCalculator : ADataModelRuleCalculator, IStructureCalculator
    {
        #region [ Constructors ]

        public StiffenerCalculator(SectionModel sectionModel)
        {
            m_sectionModelingModel = sectionModel;
            m_nonrulrmanager = new NonRuleManager();
            // Resolving by thread name picks a named registration; a thread whose name is null
            // asks Unity for the default registration instead.
            this.CurrentAcceleration = Global.Container.Resolve<Acceleration>(System.Threading.Thread.CurrentThread.Name);
            this.Lcf =  Global.Container.Resolve<LoadCombinationFactor>(System.Threading.Thread.CurrentThread.Name);
            this.HGLoads = Global.Container.Resolve<HullGirderLoads>(System.Threading.Thread.CurrentThread.Name);
            m_currentLoadSetApplicability = Global.Container.Resolve<LoadSetApplicability>(System.Threading.Thread.CurrentThread.Name);
            this.CurrentLocalScantling = Global.Container.Resolve<StiffenerLocalScantling>(System.Threading.Thread.CurrentThread.Name);
            // The three model calculations run in this order, keyed by Id, after the per-thread
            // objects above are resolved; only the first receives the section model.
            StructuralResponseModel.CalculateStructuralResponse(this.Id, sectionModel);
            RequiredThicknessModel.CalculateRequiredThickness(this.Id);
            SectionModulusModel.CalculateRequiredSectionModulus(this.Id);
            m_queryAPI = Common.CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            m_effectiveBendAndShearSpan = Global.Container.Resolve<EffectiveBendAndShearSpan>(System.Threading.Thread.CurrentThread.Name);
            // Taken from the model's static instance rather than from the container, so it is not
            // separated per thread.
            m_ls = LocalScantlingResultsModel.Instance;
            m_pp = Global.Container.Resolve<PrincipleParticularsModel>();
            m_library = Global.Container.Resolve<ProjectLibrary>();
            // This must come after the span lookup above, otherwise m_effectiveBendAndShearSpan is
            // still null here and the assignment throws.
            m_effectiveBendAndShearSpan.BeamCurvature = Geometry.ItemCurvatureRadius(sectionModel.ItemId);
        }
        #endregion  //end of the constructors

        #region [ Public properties ]

        /// <summary>
        /// The load case factors for the local scantling for the multi-stiffened panels
        /// </summary>
        public LoadCombinationFactor Lcf
        {
            get { return m_lcf; }
            // The setter lets callers replace the instance that the constructor resolved for this
            // thread.
            set { m_lcf = value; }
        }

        /// <summary>
        /// The hull girder loads for the local scantling for the multi-stiffened panels
        /// </summary>
        public HullGirderLoads HGLoads
        {
            get { return m_hGLoads; }
            set { m_hGLoads = value; }
        }

        /// <summary>
        /// The current acceleration for the local scantling calculations
        /// </summary>
        public Acceleration CurrentAcceleration
        {
            get { return m_currentAcceleration; }
            set { m_currentAcceleration = value; }
        }
        /// <summary>
        /// The current local scantling being calculated
        /// </summary>
        public LocalScantling CurrentLocalScantling
        {
            get { return m_currentLocalScantling; }
            set { m_currentLocalScantling = value; }
        }

        #endregion  //end of the the public properites

        #region [ Private attributes ]

        LoadCombinationFactor m_lcf;
        HullGirderLoads m_hGLoads;
        Acceleration m_currentAcceleration;
        LocalScantling m_currentLocalScantling;
        ADataModelRuleCalculator m_compartmentCalculator = null;
        SectionModel m_sectionModelingModel = null;
        IDataQueryAPI m_queryAPI = null;
        INonRuleManager m_nonrulrmanager = null;
        LocalScantlingResultsModel m_ls;
        PrincipleParticularsModel m_pp;
        ProjectLibrary m_library;
        EffectiveBendAndShearSpan m_effectiveBendAndShearSpan;
        /// <summary>
        /// The current load set being evaluated
        /// </summary>
        LoadSetApplicability m_currentLoadSetApplicability;

        #endregion  //end of the private attributes
    }
}
