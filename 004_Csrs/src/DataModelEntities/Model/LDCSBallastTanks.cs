using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using System;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Ballast tank row of a load pattern. Apart from LoadStatus, it has the same shape and
    /// validation as LDCSCargoTanks, so changes to one usually belong in the other.
    /// </summary>
    public class LDCSBallastTanks : BaseItem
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

        /// <summary>The tank's name as the BC local load case screen reads it (TankName).</summary>
        public DataAttribute<string> Name
        {
            get { return TankName; }
        }

        DataAttribute<Boolean> m_isEditable;
        DataAttribute<Boolean> m_isFilled;
        DataAttribute<string> m_tankName;
        private int m_filledStatus;
        private int m_tankId;
        private string m_tankContent;
        private string m_TankLocation;
        private string m_TankPosition;

        public LDCSBallastTanks()
        {
            // Here TankName is registered first, while cargo tanks register it last; the order has
            // no effect in the code shown.
            m_tankName = RegisterNewProperty<string>("TankName", ValidateData);
            m_isEditable = RegisterNewProperty<Boolean>("IsEditable", ValidateData);
            m_isFilled = RegisterNewProperty<Boolean>("IsFilled", ValidateData);
            // Only TankName is validated; IsEditable and IsFilled carry the hook but are not
            // listed.
            RegisterValidatableList(new string[] { nameof(TankName) });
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
                m_isEditable = value;
                NotifyPropertyChanged("IsEditable");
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
                m_tankName = value; NotifyPropertyChanged("TankName");
            }
        }

        /// <summary>
        /// GetProperty(key) must return a registered attribute, or the IDataAttribute cast throws.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, (IDataAttribute)GetProperty(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            // With no LoadPattern context, the check is skipped and ErrorInfo is left as given.
            LoadPattern lp = this.Parent as LoadPattern;
            if (lp == null)
                return;
            if (!prop.Equals(TankName))
                return;

            // Selecting a tank name wipes the pattern's stored errors.
            if (TankName.HasValue)
            {
                lp.ClearAllBrokenRules();
            }
        }

        // What ModelManager.GetLoadPatternsByAnalysisType copies of a tank.
        public string TankType { get; set; }
        public DataAttribute<double> FillPercentage { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> Density { get; set; } = new DataAttribute<double>();
        public string Color { get; set; }
        public string TypeOfFlow { get; set; }
    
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
        public DataAttribute<Boolean> StowageFactor { get { return IsFilled; } }

        [Newtonsoft.Json.JsonIgnore]
        public string Content { get { return TankContent; } set { TankContent = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public int LoadStatus { get { return FilledStatus; } set { FilledStatus = value; } }

        /// <summary>The OT view's ballast tank edit names: the fill as text ("1"/"0") and the content as a number.</summary>
        public string FilledText { get; set; }

        /// <summary>The batch re-run's BC pattern regeneration names: name, status, full flag, id, content.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public string BallastTankName { get { return TankName.Value; } set { TankName.Value = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public int BallastTankStatus { get { return FilledStatus; } set { FilledStatus = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsBallastTankfull { get { return IsFilled.Value; } set { IsFilled.Value = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public int BallastTankId { get { return TankId; } set { TankId = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public string BallastTankStatusInString { get { return TankContent; } set { TankContent = value; } }

        public int TankContentProperty { get; set; }
    
        /// <summary>The tank's editable flag (the pattern's LMP), filled flag, load status, id and content, as the batch re-run's pattern regeneration names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Boolean> ballastResultYesNo { get { return IsEditable; } }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Boolean> fullResultYesNo { get { return IsFilled; } }

        [Newtonsoft.Json.JsonIgnore]
        public int loadStatus { get { return FilledStatus; } set { FilledStatus = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public int tankId { get { return TankId; } set { TankId = value; } }

        [Newtonsoft.Json.JsonIgnore]
        public string fullResult { get { return TankContent; } set { TankContent = value; } }
    
        // The OT local load case screen's names: contents defined (filled), fill at sea (the tank's
        // fill) and in harbour, volume capacity, and whether the payload is symmetric.
        public DataAttribute<Boolean> IsContentsDefined { get { return IsFilled; } }
        public DataAttribute<double> SeagoingFill { get { return FillPercentage; } set { FillPercentage = value; } }
        public DataAttribute<double> HarborFill { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> VolCapacity { get; set; } = new DataAttribute<double>();
        public DataAttribute<Boolean> IsPayloadLeftRightSymmetric { get; } = new DataAttribute<Boolean>(true);
        public DataAttribute<string> TankNumber { get { return TankName; } }

        // The BC load case control screen's state of a tank: a new user pattern's tank starts not
        // empty-marked, an edited content is marked dirty until sent, and the hydrostatic toggle.
        public DataAttribute<Boolean> STBallastTankEmpty { get; set; } = new DataAttribute<Boolean>(false);
        public bool TankContentIsDirtyForBC { get; set; }
        public DataAttribute<Boolean> Hydrostatic { get; set; } = new DataAttribute<Boolean>(false);
}



}
