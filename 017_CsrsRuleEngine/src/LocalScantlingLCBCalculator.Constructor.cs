// The constructor of LocalScantlingLCBCalculator, whose first-commit form (LocalScantlingLCBCalculator.Holder.cs, left out)
// takes the registration name from obfuscated holders. Here it resolves under the name the program itself registers
// Acceleration and PlateLocalScantling under: the current rule version (RuleManager.RegisterRuleVersion; Acceleration,
// InternalPressure and LoadSetLCBCalculator resolve by Csrs.Common.AppContext.Instance.RuleVersion.ToString() too).
// The constructor's other lines are the first commit's.
namespace Csrs.RuleEngine
{
    using Csrs.Common;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;
    using Csrs.NonRuleCalculationsModule;
    using Microsoft.Practices.Unity;

    public partial class LocalScantlingLCBCalculator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalScantlingLCBCalculator" /> class.
        /// </summary>
        public LocalScantlingLCBCalculator(SectionModel section, LongCorrBHDIntermediate lsInterm)
        {
            string registrationName = Csrs.Common.AppContext.Instance.RuleVersion.ToString();
            this.m_currentAcceleration = UnityInitializer.Resolver.Resolve<Acceleration>(registrationName);
            this.m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            this.CurrentSection = section;
            this.CurrentLocalScantling = UnityInitializer.Resolver.Resolve<PlateLocalScantling>(registrationName);
            this.m_lcbLocalScantling = UnityInitializer.Resolver.Resolve<LCBLocalScantling>(registrationName);
            this.m_currentLCBInterm = lsInterm;
            this.m_nonrulrmanager = new NonRuleManager();
            this.m_lcbModel = section.GetLCBModel();
            this.m_lsLCB = (LSLongCorrBHD)lsInterm.GetBhdEntity();
        }
    }
}
