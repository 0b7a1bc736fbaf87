/*
 * Builds a LocalScantlingLCBCalculator for one section and its corrugated bulkhead intermediate:
 * it resolves the acceleration and the plate and LCB local scantling helpers from a container,
 * takes the model manager, and caches the section's LCB model and the intermediate's bulkhead
 * entity.
 */
namespace Csrs.RuleEngine
{
    using Csrs.Common;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;
    using Csrs.Interfaces;
    using Csrs.Modeler;
    using Csrs.NonRuleCalculationsModule;
    using Microsoft.Practices.Unity;
    using Singletons;

    public partial class LocalScantlingLCBCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalScantlingLCBCalculator" /> class.
        /// </summary>
        public LocalScantlingLCBCalculator(SectionModel section, LongCorrBHDIntermediate lsInterm)
        {

            // Each of the three Resolve calls passes the registration name from StaticHolder145
            // for the same InstanceHolder0016 instance.
            this.m_currentAcceleration = Accessors.InstanceHolder1013.GetInstance().Resolve<Acceleration>(Accessors.StaticHolder145.GetRegistrationName(Accessors.InstanceHolder0016.GetInstance()));
            this.m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            this.CurrentSection = section;
            this.CurrentLocalScantling = Accessors.InstanceHolder1013.GetInstance().Resolve<PlateLocalScantling>(Accessors.StaticHolder145.GetRegistrationName(Accessors.InstanceHolder0016.GetInstance()));
            this.m_lcbLocalScantling = Accessors.InstanceHolder1013.GetInstance().Resolve<LCBLocalScantling>(Accessors.StaticHolder145.GetRegistrationName(Accessors.InstanceHolder0016.GetInstance()));
            this.m_currentLCBInterm = lsInterm;
            this.m_nonrulrmanager = new NonRuleManager();
            // GetLCBModel builds the model only when the section has none and stores it on the
            // section, so later calculators for this section reuse it.
            this.m_lcbModel = section.GetLCBModel();
            // The cast throws InvalidCastException when the intermediate's bulkhead entity is not
            // an LSLongCorrBHD.
            this.m_lsLCB = (LSLongCorrBHD)lsInterm.GetBhdEntity();
        }
    }
}
