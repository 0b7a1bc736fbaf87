using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's PrincipleParticularsModel, as a model of Root. (PrincipleParticularsModel.cs belongs to another version of the program: it rests
    /// on CsrsFrameworkHelper.GetCurrentShip, ShipType.NonSelfPropelled, ShipType.SelfPropelled, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class PrincipleParticularsModel : BaseItem
    {
        private DataAttribute<double> m_mouldedBreadth;

        public PrincipleParticularsModel()
        {
            string m_sCollectionname = "Csrs.Resources.PrincipleParticulars";
            m_mouldedBreadth = RegisterNewProperty<double>("MouldedBreadth", ValidateData,
                GetConfigurationValue("Moulded_breadth", m_sCollectionname),
                true, "m",
                EnumInputType.RuleInput);
        }

        /// <summary>
        ///     The Moulded breadth, BMLD
        /// </summary>
        public DataAttribute<double> MouldedBreadth
        {
            get => m_mouldedBreadth;
            set
            {
                m_mouldedBreadth = value;
                RaisePropertyChange("MouldedBreadth");
            }
        }
    }
}
