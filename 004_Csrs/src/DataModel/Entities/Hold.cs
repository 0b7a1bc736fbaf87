/*
 * Represents one cargo hold in a steel coil loading. It holds an id, a name and a steel coil flag
 * as registered data attributes, a list of loading conditions and a selection flag. The getters of
 * the three attributes call CheckAndRaiseExceptionIfLocked before returning. UniqueID combines the
 * hold's Index with its HoldID value.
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
    public class Hold : BaseItem
    {
        #region Declaration

        private DataAttribute<string> m_holdID;
        private DataAttribute<string> m_holdName;
        private string m_uniqueID;
        private DataAttribute<bool> m_steelCoil;
        private ObservableCollectionExtention<CHLCForSC> m_loadConditions;
        private bool m_isSelected;
        private int? m_index;

        #endregion Declaration

        #region Constructors

        public Hold()
        {
            m_holdID = RegisterNewProperty<string>("HoldID", ValidateData, "Hold ID", false);
            // HoldName is registered with null and a Text input type, unlike the other two
            // attributes, which pass false.
            m_holdName = RegisterNewProperty<string>("HoldName", ValidateData, "Hold Name", null,EnumInputType.Text);
            m_steelCoil = RegisterNewProperty<bool>("SteelCoil", ValidateData, "Steel Coil", false);
            // LoadConditions stays null until it is assigned, so CHLCForSCList is null then as
            // well.
            m_loadConditions = null;
            m_index = null;
        }
        #endregion Constructors

        #region Properties

        public DataAttribute<string> HoldID
        {
            // The lock check runs on every read, including the reads made by UniqueID.
            get { CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked(m_holdID, "HoldID"); return m_holdID; }
            set { m_holdID = value; }
        }
        [JsonIgnore]
        public DataAttribute<string> HoldName
        {
            get { CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked(m_holdName, "Hold Name"); return m_holdName; }
            set { m_holdName = value; }
        }

        public DataAttribute<bool> SteelCoil
        {
            get { CsrsFrameworkHelper.CheckAndRaiseExceptionIfLocked(m_steelCoil, "SteelCoil"); return m_steelCoil; }
            set  {  m_steelCoil = value;}
            

        }
        /// <summary>Name of the compartment of the hold.</summary>
        public DataAttribute<string> CompartmentName { get; set; } = new DataAttribute<string>(string.Empty);

        /// <summary>The steel coil loading the hold belongs to.</summary>
        [JsonIgnore]
        public SteelCoilModel SteelCoilModel { get; set; }

        /// <summary>The loading conditions under the name the steel coil view gives them.</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<CHLCForSC> CHLCForSCList
        {
            // CHLCForSCList is a read-only, JSON-ignored alias, so only LoadConditions is
            // serialized.
            get { return LoadConditions; }
        }

        public ObservableCollectionExtention<CHLCForSC> LoadConditions
        {
            get { return m_loadConditions; }
            set { m_loadConditions = value; }
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            // The setter raises IsSelected on every assignment.
            set { m_isSelected = value; OnPropertyChanged(this,"IsSelected"); }
        }

        /// <summary>
        /// The place of the hold in the steel coil loading (null when it has none).
        /// </summary>
        [JsonIgnore]
        public int? Index
        {
            get { return m_index; }
            set { m_index = value; }
        }

        public override string UniqueID
        {
            get
            {
                // The ID is rebuilt on each read. For example, Index 2 with HoldID "H1" gives
                // "SteelCoilLoc2H1", and a null Index gives "SteelCoilLocH1". A condition with
                // Index 2 gets "SteelCoilLoc2", so the hold part keeps the two apart.
                m_uniqueID = "SteelCoilLoc" + this.Index + this.HoldID.Value;
                return m_uniqueID;
            }
        }

        #endregion Properties
    }
}
