/*
 * Holds one cargo hold's data inside a load pattern and ties its mass content to the pattern's
 * validation. The constructor registers HoldName and MassContent as data attributes checked by
 * ValidateData. When a key is validated, ValidateObject runs ValidateProperty first, which clears
 * every broken rule on the parent LoadPattern once the mass content is anything but "0", and then
 * returns the base result. The JSON-ignored Hold* properties read and write the same id, mass
 * content and status.
 */
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModelEntities.Model
{
    public class LDCSCargoHolds : BaseItem
    {
        /// <summary>The hold's id and name as the BC local load case screen reads them (TankId, HoldName).</summary>
        public int Id
        {
            get { return TankId; }
        }

        public DataAttribute<string> Name
        {
            get { return HoldName; }
        }

        DataAttribute<string> m_holdName;
        private int m_tankId;
        DataAttribute<string> m_massContent;
        private string m_TankLocation;
        private string m_TankPosition;
        private int m_filledStatus;
        public LDCSCargoHolds()
        {
            m_holdName = RegisterNewProperty<string>("HoldName", ValidateData);
            m_massContent = RegisterNewProperty<string>("MassContent", ValidateData);
            // Only MassContent goes in the validatable list; HoldName is registered with
            // ValidateData but left out of it.
            RegisterValidatableList(new string[] { nameof(MassContent) });
        }

        public int TankId
        {
            get
            {
                return m_tankId;
            }
            set
            {
                m_tankId = value;
                NotifyPropertyChanged("TankId");
            }
        }

        public string TankLocation
        {
            get
            {
                return m_TankLocation;
            }
            set
            {
                m_TankLocation = value;
                NotifyPropertyChanged("TankLocation");
            }
        }

        public string TankPosition
        {
            get
            {
                return m_TankPosition;
            }
            set
            {
                m_TankPosition = value;
                NotifyPropertyChanged("TankPosition");
            }
        }

        public DataAttribute<string> HoldName
        {
            get
            {
                return m_holdName;
            }
            set
            {
                m_holdName = value;
                NotifyPropertyChanged("HoldName");
            }
        }

        public DataAttribute<string> MassContent
        {
            get
            {
                return m_massContent;
            }
            set
            {
                m_massContent = value;
                NotifyPropertyChanged("MassContent");
            }
        }

        public int FilledStatus
        {
            get
            {
                return m_filledStatus;
            }
            // Unlike the other setters, this one raises no property change notification, so
            // listeners see no event when the status changes.
            set
            {
                m_filledStatus = value;
            }
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The hold's own check runs before the base validation and does not alter ErrorInfo,
            // so the returned result is the base's alone.
            ValidateProperty(ref key, (IDataAttribute)GetProperty(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            LoadPattern lp = this.Parent as LoadPattern;
            // A hold not attached to a LoadPattern has no pattern rules to clear, so nothing
            // happens.
            if (lp == null)
                return;
            // Only a MassContent check goes on; validating HoldName leaves the pattern's rules as
            // they are.
            if (!prop.Equals(MassContent))
                return;

            // The comparison is on text: "0" keeps the pattern's broken rules, while "12.5" or
            // even "0.0" clears them all.
            if (MassContent.Value.ToString() != "0")
            {
                lp.ClearAllBrokenRules();
            }
        }

        // What ModelManager.GetLoadPatternsByAnalysisType copies of a hold.
        public DataAttribute<string> Description { get; set; } = new DataAttribute<string>();
        public double Density { get; set; }
        public int FillPercentage { get; set; }
    
        /// <summary>The batch re-run's BC pattern regeneration names: id, mass formula (its mass content), load status.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int HoldId { get { return TankId; } set { TankId = value; } }

        /// <summary>
        /// Reading or writing goes through the existing MassContent attribute's Value, so the
        /// registered attribute object is kept rather than replaced.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string HoldFormula { get { return MassContent.Value; } set { MassContent.Value = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public int HoldStatus { get { return FilledStatus; } set { FilledStatus = value; } }
    }

}
