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
        private DataAttribute<double> m_lengthBetweenPerpendiculars;

        public PrincipleParticularsModel()
        {
            string m_sCollectionname = "Csrs.Resources.PrincipleParticulars";
            m_mouldedBreadth = RegisterNewProperty<double>("MouldedBreadth", ValidateData,
                GetConfigurationValue("Moulded_breadth", m_sCollectionname),
                true, "m",
                EnumInputType.RuleInput);
            m_lengthBetweenPerpendiculars = RegisterNewProperty<double>("LengthBetweenPerpendiculars", ValidateData, "Length between perpendiculars, LBP", "m", EnumInputType.UserInput);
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

        /// <summary>
        /// Length between perpendiculars, LBP (m).
        /// </summary>
        public DataAttribute<double> LengthBetweenPerpendiculars
        {
            get { return m_lengthBetweenPerpendiculars; }
            set { m_lengthBetweenPerpendiculars = value; }
        }

        /// <summary>
        /// The ship type of the project, as the rules take it: both double hull oil tanker kinds
        /// are DHOT.
        /// </summary>
        public ShipType ShipType()
        {
            Root root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            ShipType shipType = root?.ProjectModel?.ShipType?.Value ?? Csrs.Common.CommonEntities.Enumeration.ShipType.None;
            return shipType == Csrs.Common.CommonEntities.Enumeration.ShipType.DHOTWithCorr || shipType == Csrs.Common.CommonEntities.Enumeration.ShipType.DHOTWithoutCorr
                ? Csrs.Common.CommonEntities.Enumeration.ShipType.DHOT : shipType;
        }

        // Further particulars of PrincipleParticularsModel.cs the ModelManager pieces read (m).
        public DataAttribute<double> ScantlingDraught { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> BallastDraught { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> MouldedDepth { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> DoubleBottomHeight { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> RuleLength { get; set; } = new DataAttribute<double>();
    }
}
