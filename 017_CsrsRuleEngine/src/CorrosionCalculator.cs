using Csrs.DataModel.Entities;
using Csrs.Common;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class holds reponsibility for all Corrosion calculations, IACS 2.2.4
    /// </summary>
    public class CorrosionCalculator : ADataModelRuleCalculator
    {
        private CorrosionAddition m_corrosionAddition;

        /// <summary>
        /// Constructor for CorrosionCalculator
        /// </summary>
        public CorrosionCalculator()
        {
            // The calculation object comes from the shared Unity container rather than being built
            // here, so it is whatever the container maps CorrosionAddition to, resolved once per
            // calculator.
            m_corrosionAddition = UnityInitializer.Resolver.Resolve<CorrosionAddition>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
        }

        /// <summary>
        /// Overridible functions to look at each section individually, Calculation of Corrosion Addition being called from CorrosionAddition
        /// </summary>
        /// <param name="section"></param>
        public override void Calculate(SectionModel section)
        {
            // Results are written onto the section by the shared object, so calling this twice on
            // one section repeats the work on the same model.
            m_corrosionAddition.CalulateCorrosionAddition(section);
        }
    }
}
