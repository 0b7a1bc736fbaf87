using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModel.Entities
{

    /// <summary>
    /// Dominant load parameters for longitudinal corrugation bulkhead. 
    /// </summary>
    public class LCBDominantParameters : DominantParameters
    {
        /// <summary>
        /// Pressure at upper end of corrugation
        /// </summary>
        private NDataAttribute<double> m_pu;
        /// <summary>
        /// Pressure at lower end of corrugation
        /// </summary>
        private NDataAttribute<double> m_pl;
        /// <summary>
        /// Vertical bending moment 
        /// </summary>
        private NDataAttribute<double> m_mcg;

        /// <summary>
        /// Dominant load parameters for longitudinal corrugation bulkhead
        /// </summary>
        public LCBDominantParameters()
        {
            // Only a unit is passed here and no display label, unlike the other classes, so these
            // values appear without a descriptive caption.
            m_pu = RegisterNewNullProperty<double>(nameof(Pu), ValidateData, "kN/m2");
            m_pl = RegisterNewNullProperty<double>(nameof(Pl), ValidateData, "kN/m2");
            // Mcg holds the bending moment of the governing loadset, alongside its upper and lower
            // end pressures Pu and Pl.
            m_mcg = RegisterNewNullProperty<double>(nameof(Mcg), ValidateData, "kNm");
        }
        /// <summary>
        /// Pressure at upper end of corrugation
        /// </summary>
        public NDataAttribute<double> Pu
        {
            get { return m_pu; }
            set { m_pu = value; }
        }
        /// <summary>
        /// Pressure at lower end of corrugation
        /// </summary>
        public NDataAttribute<double> Pl
        {
            get { return m_pl; }
            set { m_pl = value; }
        }
        /// <summary>
        /// Bending moment
        /// </summary>
        public NDataAttribute<double> Mcg
        {
            get { return m_mcg; }
            set { m_mcg = value; }
        }
    }
}
