/*
 * Holds one additional cargo hold row as registered data attributes: an editable hold ID, a
 * read-only hold name and a non-prismatic flag, together with the hold's load conditions. Setting
 * the load conditions hands the collection to SetParent, and changing the selection flag raises a
 * change notification. The unique ID is rebuilt from the hold ID on every read. The read-only
 * aliases HoldId and CargoHoldName return the same hold ID attribute and are left out of JSON.
 */
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Interfaces;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public class AdditionalHold:BaseItem
    {
        private DataAttribute<string> m_holdID;
        private DataAttribute<string> m_holdName;
        private DataAttribute<bool> m_nonPrismatic;
        private ObservableCollectionExtention<CHLoadCondition> m_loadCondition;

        public AdditionalHold()
        {
            this.m_holdID = base.RegisterNewProperty<string>("HoldID", ValidateData, "Hold ID", (string)null);
            // The hold name is registered as a read-only input, so this row shows it but does not
            // edit it.
            this.m_holdName = base.RegisterNewProperty<string>("HoldName", ValidateData, "Hold Name", (string)null, EnumInputType.ReadOnly);
            this.m_nonPrismatic = base.RegisterNewProperty<bool>("NonPrismatic", ValidateData, "Non Prismatic", (string)null);
            this.m_loadCondition = null;
        }

        public DataAttribute<string> HoldID
        {
            get { return m_holdID; }
            set { m_holdID = value; }
        }

        public DataAttribute<string> HoldName
        {
            get { return m_holdName; }
            set { m_holdName = value; }
        }

        /// <summary>
        /// Ignored by Json.NET, so the flag is neither written to nor read from the serialized row.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<bool> NonPrismatic
        {
            get { return m_nonPrismatic; }
            set { m_nonPrismatic = value; }
        }

        public ObservableCollectionExtention<CHLoadCondition> LoadCondition
        {
            get
            {
                return m_loadCondition;
            }
            set
            {
                m_loadCondition = value;
                // The assigned collection is passed to SetParent with this row, as the other
                // collection setters do.
                SetParent(value);
            }
        }

        private string m_uniqueID;
        private bool m_isSelected;
        /// <summary>
        /// The hold ID (HoldID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> HoldId
        {
            get { return HoldID; }
        }

        public bool IsSelected
        {
            get
            {
                return this.m_isSelected;
            }
            set
            {
                this.m_isSelected = value;
                this.NotifyPropertyChanged("IsSelected");
            }
        }

        public override string UniqueID
        {
            get
            {
                // Rebuilt on each read from the current hold ID, so it follows later ID edits;
                // e.g. hold ID 3 gives CargoHold3.
                m_uniqueID = "CargoHold" + this.HoldID.GetValue;
                return m_uniqueID;
            }
        }

        /// <summary>The hold of the additional hold row, as the internal pressure rules match it.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> CargoHoldName => HoldId;
    }
}
