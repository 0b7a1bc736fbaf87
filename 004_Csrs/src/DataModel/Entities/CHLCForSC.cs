/*
 * Holds the inputs of one steel coil loading condition for a hold: coil length, diameter, mass,
 * tiers, dunnage count and breadth, a continuous wooden ceiling flag, an N2 = N3 flag, a key coil
 * flag and the key coil location. The constructor registers each input as a data attribute that
 * reports to the shared ValidateData callback, and the properties expose those attribute objects
 * directly. The visibility flags raise change notifications. Index drives UniqueID, and
 * HoldReference points back to the owning Hold.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using Csrs.Common;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public class CHLCForSC : BaseItem
    {
        #region Declaration

        private DataAttribute<bool> m_contWoodCeiling;
        private NDataAttribute<double> m_sCLength;
        private NDataAttribute<double> m_sCDiameter;
        private NDataAttribute<int> m_sCTiers;
        private NDataAttribute<int> m_Dunnages;
        private DataAttribute<bool> m_n2EqualsN3;
        private NDataAttribute<double> m_dunnageBreadth;
        private NDataAttribute<double> m_sCMass;
        private DataAttribute<bool> m_keyCoil;
        private NDataAttribute<EnumKeyCoilLocation> m_keyCoilLoc;
        private bool m_isKeyCoilVisible;
        private bool m_isKeyCoilLocVisible;
        private string m_uniqueID;
        private int? m_index;
        
        #endregion Declaration

        #region Constructor

        public CHLCForSC()
        {
            // In each registration the first string is the key the attribute is stored under and
            // the third is its display text. Length, diameter and breadth pass "m" as their unit,
            // and mass passes "t".
            m_contWoodCeiling = RegisterNewProperty<bool>("ContWoodCeiling", ValidateData, "Continuous wooden ceiling", true);
            m_sCLength = RegisterNewNullProperty<double>("SCLength", ValidateData, "Length of steel coil, lst", true, "m");
            m_sCDiameter = RegisterNewNullProperty<double>("SCDiameter", ValidateData, "Steel Coil Diameter", true, "m");
            m_sCTiers = RegisterNewNullProperty<int>("SCTiers", ValidateData, "Number of tiers of steel coils, n1", true);
            m_Dunnages = RegisterNewNullProperty<int>("Dunnages", ValidateData, "Number of dunnages supporting one row of steel coils, n3", true);
            m_n2EqualsN3 = RegisterNewProperty<bool>("N2EqualsN3", ValidateData, "N2 Equals N3", true);
            m_dunnageBreadth = RegisterNewNullProperty<double>("DunnageBreadth", ValidateData, "Dunnage Breadth", true, "m");
            m_sCMass = RegisterNewNullProperty<double>("SCMass", ValidateData, "Mass of a steel coil, W", true, "t");
            // KeyCoil is the only attribute in this constructor registered with false where the
            // others pass true.
            m_keyCoil = RegisterNewProperty<bool>("KeyCoil", ValidateData, "Key Coil", false);
            m_keyCoilLoc = RegisterNewNullProperty<EnumKeyCoilLocation>("KeyCoilLoc", ValidateData, "Key Coil Location", true);
        }
        #endregion Constructor

        #region Properties
        public DataAttribute<bool> ContWoodCeiling
        {
            get { return m_contWoodCeiling; }
            set { m_contWoodCeiling = value; }
        }
        public NDataAttribute<double> SCLength
        {
            get { return m_sCLength; }
            set { m_sCLength = value; }
        }
        public NDataAttribute<double> SCDiameter
        {
            get { return m_sCDiameter; }
            set { m_sCDiameter = value; }
        }
        public NDataAttribute<int> SCTiers
        {
            get { return m_sCTiers; }
            set { m_sCTiers = value; }
        }
        public NDataAttribute<int> Dunnages
        {
            get { return m_Dunnages; }
            set { m_Dunnages = value; }
        }
        public DataAttribute<bool> N2EqualsN3
        {
            get { return m_n2EqualsN3; }
            set { m_n2EqualsN3 = value; }
        }
        public NDataAttribute<double> DunnageBreadth
        {
            get { return m_dunnageBreadth; }
            set { m_dunnageBreadth = value; }
        }
        public NDataAttribute<double> SCMass
        {
            get { return m_sCMass; }
            set { m_sCMass = value; }
        }
        public DataAttribute<bool> KeyCoil
        {
            get { return m_keyCoil; }
            set { m_keyCoil = value; }
        }
        public NDataAttribute<EnumKeyCoilLocation> KeyCoilLoc
        {
            get { return m_keyCoilLoc; }
            set { m_keyCoilLoc = value; }
        }

        /// <summary>
        /// The setter raises IsKeyCoilVisible on every assignment, even when the value is
        /// unchanged; the same holds for IsKeyCoilLocVisible.
        /// </summary>
        public bool IsKeyCoilVisible
        {
            get { return m_isKeyCoilVisible; }
            set { m_isKeyCoilVisible = value; OnPropertyChanged(this,"IsKeyCoilVisible"); }
        }

        public bool IsKeyCoilLocVisible
        {
            get { return m_isKeyCoilLocVisible; }
            set { m_isKeyCoilLocVisible = value; OnPropertyChanged(this, "IsKeyCoilLocVisible"); }
        }

        /// <summary>
        /// UniqueID is rebuilt from Index on every read, so it follows Index changes. For example,
        /// Index 3 gives "SteelCoilLoc3", and a null Index gives just "SteelCoilLoc". Two
        /// conditions with the same Index therefore share an ID. Hold uses the same prefix but also
        /// appends its HoldID.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                m_uniqueID = "SteelCoilLoc" + this.Index;
                return m_uniqueID;
            }
        }

        /// <summary>
        /// Index value used for lv sorting purpose.
        /// </summary>
        [JsonIgnore]
        public int? Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        /// <summary>The number the steel coil view gives the condition: its hold's place, then its own.</summary>
        [JsonIgnore]
        public int ConditionNo { get; set; }

        /// <summary>Whether the condition must name where its key coil lies.</summary>
        [JsonIgnore]
        public bool IsKeyCoilLocRequired { get; set; }

        /// <summary>The hold the condition belongs to.</summary>
        [JsonIgnore]
        public Hold HoldReference { get; set; }

        #endregion Properties
    }
}
