using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This class triggers the Calculations for Ultimate Hull Girder Stress Capacity.
    /// </summary>
    public class HullGirderUltimateCalculator : ADataModelRuleCalculator
    {
        #region Fields
        
        //Instance to store the value of HullGirderUltimateStrength class
        private HullGirderUltimateStrength m_hullGirderUltimateStrength;

        #endregion

        #region Constructor

        public HullGirderUltimateCalculator()
        {
           
        }

        #endregion

        #region methods
        
        /// <summary>
        /// Calculate buckling strength for ultimate capacity of a given section
        /// </summary>
        /// <param name="section"></param>
        public override void Calculate(SectionModel section)
        {
            // A new strength object is built on every call, so nothing is carried over between
            // sections.
            m_hullGirderUltimateStrength = new HullGirderUltimateStrength(section);
            // Hogging and sagging are each worked out from the same freshly built section state.
            m_hullGirderUltimateStrength.CalculateHogging();
            m_hullGirderUltimateStrength.CalculateSagging();
        }

        #endregion
    }
}
