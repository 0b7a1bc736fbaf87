using System.Linq;
using System.Xml.Serialization;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Definition of one cargo hold: identity, volumes, masses, cargo types per loading pattern and
    /// the hold's breadth and hopper geometry.
    /// </summary>
    public class CHRuleDefine : BaseItem
    {
        #region Private Variables
        private DataAttribute<string> m_holdID;
        private DataAttribute<string> m_holdName;
        private DataAttribute<bool> m_nonPrismatic;
        private NDataAttribute<double> m_vh;
        private NDataAttribute<double> m_vHC;
        private NDataAttribute<double> m_vTS;
        private NDataAttribute<double> m_mhd;
        private NDataAttribute<double> m_mh;
        private NDataAttribute<CargoType> m_hFFilled;
        private NDataAttribute<CargoType> m_hFPilled;
        private NDataAttribute<CargoType> m_aFFilled;
        private NDataAttribute<CargoType> m_aPFilled;
        private NDataAttribute<double> m_bH;
        private NDataAttribute<double> m_bIB;
        private NDataAttribute<double> m_hHPL;


        private bool m_isSelected = false;
        string m_uniqueID;

        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public CHRuleDefine()
        {
            // Identity and the prismatic flag use plain attributes that always carry a value; the
            // measurements below are nullable.
            m_holdID = RegisterNewProperty<string>("HoldID", ValidateData, "Hold ID");
            // Hold name accepts alphanumeric input only.
            m_holdName = RegisterNewProperty<string>("HoldName", ValidateData, "Hold Name", null, EnumInputType.ALPHANUMERIC);
            m_nonPrismatic = RegisterNewProperty<bool>("NonPrismatic", ValidateData, "Non Prismatic");
            m_vh = RegisterNewNullProperty<double>("Vh", ValidateData, "Vh", true, "m3");
            m_vHC = RegisterNewNullProperty<double>("VHC", ValidateData, "VHC", true, "m3");
            // Unlike its neighbours, this overload is called without the required flag, with the
            // unit passed in that position.
            m_vTS = RegisterNewNullProperty<double>("VTS", ValidateData, "Total volume of lower bulkhead stools in the considered hold , VTS", "m3");
            m_mhd = RegisterNewNullProperty<double>("MHD", ValidateData, "MHD", true, "t");
            m_mh = RegisterNewNullProperty<double>("MH", ValidateData, "Mass of bulk cargo, MH", true, "t");
            // The four CargoType fields give the cargo for homogeneous and alternate loading, each
            // fully and partially filled.
            m_hFFilled = RegisterNewNullProperty<CargoType>("HFFilled", ValidateData, "Homogeneous Fully Filled", true);
            m_hFPilled = RegisterNewNullProperty<CargoType>("HFPilled", ValidateData, "Homogeneous Partially Filled", true);
            m_aFFilled = RegisterNewNullProperty<CargoType>("AFFilled", ValidateData, "Alternate Fully Filled", true);
            m_aPFilled = RegisterNewNullProperty<CargoType>("APFilled", ValidateData, "Alternate Partially Filled", true);
            m_bH = RegisterNewNullProperty<double>("BH", ValidateData, "Breadth of considered cargo hold, BH", true, "m");
            m_bIB = RegisterNewNullProperty<double>("BIB", ValidateData, "Breadth of inner bottom, BIB", true, "m");
            // Lengths are in metres, volumes in m3 and masses in tonnes, as registered here.
            m_hHPL = RegisterNewNullProperty<double>("HHPL", ValidateData, "Distance from inner bottom to intersection of hopper tank and side shell/inner side, hHPL", true, "m");
        }
        #endregion

        #region Public Properties/Methods


        /// <summary>
        /// This ploperty is used to store HoldID
        /// </summary>
        public DataAttribute<string> HoldID
        {
            get
            {
                return m_holdID;
            }
            set
            {
                m_holdID = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store HoldName
        /// </summary>
        public DataAttribute<string> HoldName
        {
            get
            {
                return m_holdName;
            }
            set
            {
                m_holdName = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store NonPrismatic
        /// </summary>
        public DataAttribute<bool> NonPrismatic
        {
            get
            {
                return m_nonPrismatic;
            }
            set
            {
                m_nonPrismatic = value;
                // Only NonPrismatic and IsSelected raise change notifications; the other setters
                // replace the attribute silently.
                NotifyPropertyChanged("NonPrismatic");
            }
        }

        /// <summary>
        /// This ploperty is used to store Vh
        /// </summary>
        public NDataAttribute<double> Vh
        {
            get
            {
                return m_vh;
            }
            set
            {
                m_vh = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store VHC
        /// </summary>
        public NDataAttribute<double> VHC
        {
            get
            {
                return m_vHC;
            }
            set
            {
                m_vHC = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store VTS
        /// </summary>
        public NDataAttribute<double> VTS
        {
            get
            {
                return m_vTS;
            }
            set
            {
                m_vTS = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store MHD
        /// </summary>
        public NDataAttribute<double> MHD
        {
            get
            {
                return m_mhd;
            }
            set
            {
                m_mhd = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store MH
        /// </summary>
        public NDataAttribute<double> MH
        {
            get
            {
                return m_mh;
            }
            set
            {
                m_mh = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store m_hFFilled
        /// </summary>
        public NDataAttribute<CargoType> HFFilled
        {
            get
            {
                return m_hFFilled;
            }
            set
            {
                m_hFFilled = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store m_hFPilled
        /// </summary>
        public NDataAttribute<CargoType> HFPilled
        {
            get
            {
                return m_hFPilled;
            }
            set
            {
                m_hFPilled = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store AFFilled
        /// </summary>
        public NDataAttribute<CargoType> AFFilled
        {
            get
            {
                return m_aFFilled;
            }
            set
            {
                m_aFFilled = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store m_aPFilled
        /// </summary>
        public NDataAttribute<CargoType> APFilled
        {
            get
            {
                return m_aPFilled;
            }
            set
            {
                m_aPFilled = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store BH
        /// </summary>
        public NDataAttribute<double> BH
        {
            get
            {
                return m_bH;
            }
            set
            {
                m_bH = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store BIB
        /// </summary>
        public NDataAttribute<double> BIB
        {
            get
            {
                return m_bIB;
            }
            set
            {
                m_bIB = value;
            }
        }

        /// <summary>
        /// This ploperty is used to store HHPL
        /// </summary>
        public NDataAttribute<double> HHPL
        {
            get
            {
                return m_hHPL;
            }
            set
            {
                m_hHPL = value;
            }
        }

        /// <summary>
        /// The hold ID (HoldID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> HoldId
        {
            get { return HoldID; }
        }

        /// <summary>
        /// Loading-condition values of the hold that the cargo tank checks ask for; this program's
        /// hold rows carry none (they stay unset).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> LC { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> LO { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Lfs { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Btop { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> PartialLC { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> PartialLO { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> PartialLfs { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> PartialBtop { get; } = new NDataAttribute<double>();

        /// <summary>
        /// This ploperty is used to store IsSelected
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return m_isSelected;
            }
            set
            {
                m_isSelected = value;
                NotifyPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// This property returns unique id and concatenates string CargoHold + HoldID.
        /// </summary>
        public override string UniqueID
        {
            get
            {
                // Derived from HoldID on every read, e.g. HoldID "3" gives "CargoHold3"; two holds
                // with the same HoldID get the same ID.
                m_uniqueID = "CargoHold" + this.HoldID.Value;
                return m_uniqueID;
            }
        }
        #endregion

        #region Validation overrides

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            //Create validator object and validate;
            Root objRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            CargoTankModel cargoTankModel = objRoot.CargoTankModel;
            // The local starts as null, so a fresh validator is created and stored on every call.
            CargoTankValidator validator = null;
            if (validator == null)
            {
                validator = cargoTankModel.CreateCargoTankValidator();
                Validator = validator;
            }
            object[] objects = new object[] { key, this };
            string sErrMsg = (string)Validator.Validate(objects);
            // An empty message or "N0000" (case-insensitive) means the value passed.
            if (!(string.IsNullOrEmpty(sErrMsg)) && (string.Compare(sErrMsg, "N0000", true) != 0))
            {
                // The validator supplies the display name of the property that failed, shown with
                // the error.
                ErrorInfo = new CsrsValidationError(key, string.Empty, sErrMsg, ((object)this).GetType().Name, true,
                        EnumErrorType.ERROR, EnumErrorCategory.GENERAL, validator.MsgFormat);
            }
            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion

        /// <summary>
        /// True when the hold definition is that of the mid-hold (the rule engine then takes its
        /// breadths and heights as they are, else the section's full loading condition values).
        /// </summary>
        /// <summary>The load case form of the row the cargo hold view's paste clears (unless read-only): filling level, cargo mass and density.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<bool> IsReadOnly { get; } = new DataAttribute<bool>(false);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<EnumFillingLevel?> FillingLevel { get; } = new DataAttribute<EnumFillingLevel?>();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double?> CargoMass { get; } = new DataAttribute<double?>();
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double?> CargoDensity { get; } = new DataAttribute<double?>();
        public DataAttribute<bool> IsMidHold { get; set; } = new DataAttribute<bool>();

        /// <summary>
        /// The cargo of the hold and of its adjacent hold by filling, as the rule engine picks
        /// them per loading condition: the hold partly and fully filled, the adjacent hold partly
        /// and fully filled.
        /// </summary>
        public NDataAttribute<CargoType> BallastedPerCId => HFPilled;
        public NDataAttribute<CargoType> LoadedPerCId => HFFilled;
        public NDataAttribute<CargoType> AdjacentBallastedPerCId => APFilled;
        public NDataAttribute<CargoType> AdjacentLoadedPerCId => AFFilled;

        // The same cargo under the names the tank testing rules (017 InternalPressure.PressureHandlers) read.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<CargoType?> AftCargoType => new DataAttribute<CargoType?>(BallastedPerCId.Nvalue);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<CargoType?> FwdCargoType => new DataAttribute<CargoType?>(LoadedPerCId.Nvalue);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<CargoType?> OtherCargoType => new DataAttribute<CargoType?>(AdjacentBallastedPerCId.Nvalue);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<CargoType?> AdjHoldCargoType => new DataAttribute<CargoType?>(AdjacentLoadedPerCId.Nvalue);
    }
}
