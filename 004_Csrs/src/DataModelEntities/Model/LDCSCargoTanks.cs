using Csrs.Common.Base;
using System;
using System.Windows;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Cargo tank row of a load pattern. Only TankName is registered for validation; the other
    /// attributes are wrapped but never checked.
    /// </summary>
    public class LDCSCargoTanks : BaseItem
    {
        /// <summary>The tank's name, as the OT load case control names its grid column (TankName).</summary>
        public string DataItem
        {
            get { return TankName.Value; }
        }

        /// <summary>The tank takes part in the pattern (it is filled): the OT load case control shows it in Patran.</summary>
        public bool HasLDCSDetails
        {
            get { return IsFilled.Value; }
        }

        DataAttribute<Boolean> m_isEditable;
        DataAttribute<string> m_tankName;
        private int m_tankId;
        private string m_tankContent;
        private DataAttribute<Boolean> m_isFilled;
        private string m_TankLocation;
        private string m_TankPosition;
        private int m_filledStatus;
        private ModelEnum.LOADSTATUS m_loadStatus;

        public LDCSCargoTanks()
        {
            // IsEditable, IsFilled and TankName are DataAttribute wrappers so they share the base
            // validation hook; the plain fields below are raised only through
            // NotifyPropertyChanged.
            m_isEditable = RegisterNewProperty<Boolean>("IsEditable", ValidateData);
            m_isFilled = RegisterNewProperty<Boolean>("IsFilled", ValidateData);
            m_tankName = RegisterNewProperty<string>("TankName", ValidateData);
            // nameof keeps the validated key in step with the TankName property, so renaming the
            // property renames the key too.
            RegisterValidatableList(new string[] { nameof(TankName)});           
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

        public string TankContent
        {
            get
            {
                return m_tankContent;
            }
            set
            {
                m_tankContent = value;
                NotifyPropertyChanged("TankContent");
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

        public DataAttribute<Boolean> IsEditable
        {
            get
            {
                return m_isEditable;
            }
            set
            {
                // Replacing the whole attribute swaps the wrapper that was registered in the
                // constructor, so validation keeps its link to the old one.
                m_isEditable = value; NotifyPropertyChanged("IsEditable");
            }
        }

        public DataAttribute<Boolean> IsFilled
        {
            get
            {
                return m_isFilled;
            }
            set
            {
                m_isFilled = value;
                NotifyPropertyChanged("IsFilled");
            }
        }


        public DataAttribute<string> TankName
        {
            get
            {
                return m_tankName;
            }
            set
            {
                m_tankName = value;
                NotifyPropertyChanged("TankName");
            }
        }

        public int FilledStatus
        {
            get
            {
                return m_filledStatus;
            }
            set
            {
                m_filledStatus = value;
                NotifyPropertyChanged("FilledStatus");
            }
        }

        public ModelEnum.LOADSTATUS LoadStatus
        {
            get
            {
                return m_loadStatus;
            }
            set
            {
                m_loadStatus = value;
                NotifyPropertyChanged("LoadStatus");
            }
        }

        /// <summary>
        /// The key is looked up through GetProperty and cast to IDataAttribute, so it must name a
        /// property registered with RegisterNewProperty, or the cast fails.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, (IDataAttribute)GetProperty(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// Records no error itself; the ErrorInfo passed in goes on to SetError unchanged.
        /// </summary>
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            // Outside a LoadPattern context, nothing is checked.
            LoadPattern lp = this.Parent as LoadPattern;
            if (lp == null)
                return;
            // Compares against the current TankName wrapper, so only that attribute reaches the
            // selection check.
            if (!prop.Equals(TankName))
                return;

            // Once a tank name is selected, errors stored on the pattern are cleared, so a fresh
            // selection starts the pattern with no old errors.
            if (TankName.HasValue)
            {
                lp.ClearAllBrokenRules();
            }
        }

        // What ModelManager.GetLoadPatternsByAnalysisType copies of a tank.
        public DataAttribute<double> FillPercentage { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> Density { get; set; } = new DataAttribute<double>();
        public string TypeOfFlow { get; set; }
        public string LoadAssignment { get; set; }
        public double PermissibleLoad { get; set; }
    
        /// <summary>The tank's line (its id), name, check box (filled), load weight master and status (filled status) as the OT view's new user pattern copies them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int lineIndex { get { return TankId; } set { TankId = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> tankName { get { return TankName; } }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Boolean> enableCheck { get { return IsFilled; } }

        public string loadWeightMasterName { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public int tankStatus { get { return FilledStatus; } set { FilledStatus = value; } }
    
        /// <summary>The tank's editable flag, its filled flag (stowage factor: its input type tells how it was set) and content, as the OT pattern generation names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Boolean> IsEnable { get { return IsEditable; } }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> TankLongName { get { return TankName; } }

        /// <summary>The OT view's cargo tank edit names: filled at the loading ("1"/"0"), editability, content (its sequence) and load status (its reference).</summary>
        public string IsFilledAtHOL { get; set; }

        public int EditAbility { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public string Sequence { get { return TankContent; } set { TankContent = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public int ReferenceId { get { return (int)LoadStatus; } set { LoadStatus = (ModelEnum.LOADSTATUS)value; } }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Boolean> StowageFactor { get { return IsFilled; } }

        [Newtonsoft.Json.JsonIgnore]
        public string Content { get { return TankContent; } set { TankContent = value; } }
    
        /// <summary>The tank's editable flag (the pattern's LMP), filled flag, load status, id and content, as the batch re-run's pattern regeneration names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Boolean> ballastResultYesNo { get { return IsEditable; } }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Boolean> fullResultYesNo { get { return IsFilled; } }

        [Newtonsoft.Json.JsonIgnore]
        public int loadStatus { get { return (int)LoadStatus; } set { LoadStatus = (ModelEnum.LOADSTATUS)value; } }

        [Newtonsoft.Json.JsonIgnore]
        public int tankId { get { return TankId; } set { TankId = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public string fullResult { get { return TankContent; } set { TankContent = value; } }
    
        // The OT local load case screen's names: contents defined (filled), densities at sea (the
        // tank's density), in harbour and the payload's maximum, and whether the payload is symmetric.
        public DataAttribute<Boolean> isContentsDefined { get { return IsFilled; } }
        public DataAttribute<double> SeagoingDensity { get { return Density; } set { Density = value; } }
        public DataAttribute<double> HarborDensity { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> MaximumAllowablePayloadDensity { get; set; } = new DataAttribute<double>();
        public DataAttribute<Boolean> IsPayloadLeftRightSymmetric { get; } = new DataAttribute<Boolean>(true);
}



}
