/*
 * Pairs the side-damage and bottom-damage residual results, each an UltimateResidualModel, on a
 * serializable BaseItem.
 */
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    [System.Serializable]
    public class ResidualResultsModel : BaseItem
    {
        private UltimateResidualModel m_sideDamageResidual;
        public UltimateResidualModel SideDamageResidual
        {
            get { return m_sideDamageResidual; }
            set { m_sideDamageResidual = value; }
        }
        private UltimateResidualModel m_bottomDamageResidual;
        public UltimateResidualModel BottomDamageResidual
        {
            get { return m_bottomDamageResidual; }
            set { m_bottomDamageResidual = value; }
        }


        /// <summary>
        /// Both start null and nothing here creates them, so readers must check before use.
        /// </summary>
        public ResidualResultsModel()
        {
            m_sideDamageResidual = null;
            m_bottomDamageResidual = null;
        }
    }
}
