using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Hold Condition model with load case details and Cargo specification
    /// </summary>
    public class CHLoadCondition : BaseItem
    {
        #region Private Variables
        /// <summary>
        /// All four inputs are nullable attributes registered as required, so an unfilled condition
        /// stays distinguishable from a zero value.
        /// </summary>
        private NDataAttribute<EnumFillingLevel> m_fillingLevel;
        private NDataAttribute<CargoType> m_cargoType;
        private NDataAttribute<double> m_cargoMass;
        private NDataAttribute<double> m_cargoDensity;
        private string m_uniqueID;
        private int? m_index;
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public CHLoadCondition()
        {
            m_fillingLevel = RegisterNewNullProperty<EnumFillingLevel>("FillingLevel", ValidateData, "Filling Level", true);
            m_cargoType = RegisterNewNullProperty<CargoType>("CargoType", ValidateData, "Cargo Type", true);
            // Mass is in tonnes and density in t/m3, matching the units shown beside the fields.
            m_cargoMass = RegisterNewNullProperty<double>("CargoMass", ValidateData, "Cargo Mass", true, "t");
            m_cargoDensity = RegisterNewNullProperty<double>("CargoDensity", ValidateData, "Cargo Density", true, "t/m3");
        }
        #endregion

        #region Public Properties/Methods

        /// <summary>
        /// This ploperty is used to store fillingLevel
        /// </summary>
        public NDataAttribute<EnumFillingLevel> FillingLevel
        {
            get
            {
                return m_fillingLevel;
            }
            set
            {
                m_fillingLevel = value;

            }
        }

        /// <summary>
        /// This ploperty is used to store cargoType
        /// </summary>
        public NDataAttribute<CargoType> CargoType
        {
            get
            {
                return m_cargoType;
            }
            set
            {
                m_cargoType = value;

            }
        }

        /// <summary>
        /// This ploperty is used to store cargoMass
        /// </summary>
        public NDataAttribute<double> CargoMass
        {
            get
            {
                return m_cargoMass;
            }
            set
            {
                m_cargoMass = value;

            }
        }

        /// <summary>
        /// This ploperty is used to store cargoDensity
        /// </summary>
        public NDataAttribute<double> CargoDensity
        {
            get
            {
                return m_cargoDensity;
            }
            set
            {
                m_cargoDensity = value;

            }
        }

        /// <summary>
        /// Returns CargoHold followed by the index as unique ID.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                // Rebuilt on every read from Index; with Index null the ID is just "CargoHold", so
                // two unindexed conditions share one ID.
                m_uniqueID = "CargoHold" + Index;
                return m_uniqueID;
            }
        }

        /// <summary>
        /// This stores the index of the LoadCondition in the list.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int? Index
        {
            get { return m_index; }
            set { m_index = value; }
        }
        #endregion
    }
}
