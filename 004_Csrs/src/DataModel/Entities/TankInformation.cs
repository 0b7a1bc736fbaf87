using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Manages information about properties of individual tanks.
    /// </summary>
    public class TankInformation : BaseItem
    {

        private DataAttribute<string> m_tankID;
        private DataAttribute<string> m_tankName;
        /// <summary>
        /// Chooses which group of inputs applies: the prismatic fields below, or the non-prismatic
        /// ones.
        /// </summary>
        private DataAttribute<bool> m_nonPrismatic;
        private NDataAttribute<double> m_ballastWt;
        private NDataAttribute<double> m_cargoWt;
        //for prismatic
        private NDataAttribute<double> m_breadth;
        private NDataAttribute<double> m_b80;
        private NDataAttribute<double> m_at;



        //for non prismatic
        private NDataAttribute<int> m_ns;
        private NDataAttribute<double> m_aq;
        private NDataAttribute<double> m_ipsm;
        private NDataAttribute<double> m_bLocal;

        //Common
        private NDataAttribute<double> m_density;
        private NDataAttribute<double> m_lfs;
        private NDataAttribute<double> m_btop;
        private NDataAttribute<double> m_vct;
        //UI Related
        private bool m_isSelected;

        /// <summary>
        /// Constructor
        /// </summary>
        public TankInformation()
        {
            // Each property is registered under its nameof key, which ValidateObject receives back
            // as the key; renaming a property changes that key.
            m_tankID = RegisterNewProperty<string>(nameof(TankID), ValidateData, "Tank ID");
            m_tankName = RegisterNewProperty<string>(nameof(TankName), ValidateData, "Tank Name", null, EnumInputType.Text);
            // The false is the default, so a new tank starts out prismatic.
            m_nonPrismatic = RegisterNewProperty<bool>(nameof(NonPrismatic), ValidateData, "Non Prismatic", false);
            m_ballastWt = RegisterNewNullProperty<double>(nameof(BallastWt), ValidateData, "Ballast Weight");
            m_cargoWt = RegisterNewNullProperty<double>(nameof(CargoWt), ValidateData, "Cargo Weight");
            m_breadth = RegisterNewNullProperty<double>(nameof(Breadth), ValidateData, "Breadth, b2");
            m_b80 = RegisterNewNullProperty<double>(nameof(B80), ValidateData, "B80");
            m_at = RegisterNewNullProperty<double>(nameof(At), ValidateData, "At");
            m_ns = RegisterNewNullProperty<int>(nameof(Ns), ValidateData, "nS");
            m_aq = RegisterNewNullProperty<double>(nameof(Aq), ValidateData, "Aq");

            m_ipsm = RegisterNewNullProperty<double>(nameof(Ipsm), ValidateData, "Ipsm");
            m_bLocal = RegisterNewNullProperty<double>(nameof(BLocal), ValidateData, "B Local");
            m_density = RegisterNewNullProperty<double>(nameof(Density), ValidateData, "Density");
            // The fourth argument is the unit, metres, for Lfs and Btop.
            m_lfs = RegisterNewNullProperty<double>(nameof(Lfs), ValidateData, "Lfs", "m");
            m_btop = RegisterNewNullProperty<double>(nameof(Btop), ValidateData, "Btop", "m");
            m_vct = RegisterNewNullProperty<double>(nameof(VCT), ValidateData, "VCT");
        }

        /// <summary>
        /// TankID
        /// </summary>
        public DataAttribute<string> TankID
        {
            get => m_tankID;
            set { m_tankID = value; }
        }

        /// <summary>
        /// Tank Name
        /// </summary>
        public DataAttribute<string> TankName
        {
            get => m_tankName;
            set { m_tankName = value; }
        }

        /// <summary>
        /// Non Prismatic
        /// </summary>
        public DataAttribute<bool> NonPrismatic
        {
            get { return m_nonPrismatic; }
            set
            {
                m_nonPrismatic = value;
                // Setting NonPrismatic raises change notification so bindings and checks that
                // depend on the tank shape can refresh.
                SetValue(nameof(NonPrismatic));
            }
        }

        /// <summary>
        /// Ballast Weight
        /// </summary>
        public NDataAttribute<double> BallastWt
        {
            get => m_ballastWt;
            set
            {
                m_ballastWt = value;
                SetValue(nameof(BallastWt));
            }
        }

        /// <summary>
        /// Cargo Weight.
        /// </summary>
        public NDataAttribute<double> CargoWt
        {
            // The getter runs the default validation on every read, so each access can refresh the
            // cargo weight error state.
            get { m_cargoWt.DefaultValidate("Cargo Weight"); return m_cargoWt; }
            set
            {
                m_cargoWt = value;
                SetValue(nameof(CargoWt));
            }
        }

        /// <summary>
        /// Breadth, b2
        /// </summary>
        public NDataAttribute<double> Breadth
        {
            get { return m_breadth; }
            set
            {
                m_breadth = value;
                SetValue(nameof(Breadth));
            }
        }

        /// <summary>
        /// B80
        /// </summary>
        public NDataAttribute<double> B80
        {
            get { return m_b80; }
            set
            {
                m_b80 = value;
                SetValue(nameof(B80));
            }
        }

        /// <summary>
        /// At
        /// </summary>
        public NDataAttribute<double> At
        {
            get => m_at;
            set
            {
                m_at = value;
                SetValue(nameof(At));
            }
        }

        /// <summary>
        /// nS
        /// </summary>
        public NDataAttribute<int> Ns
        {
            get => m_ns;
            set
            {
                m_ns = value;
                SetValue(nameof(Ns));
            }
        }

        /// <summary>
        /// Aq
        /// </summary>
        public NDataAttribute<double> Aq
        {
            get => m_aq;
            set
            {
                m_aq = value;
                SetValue(nameof(Aq));
            }
        }

        /// <summary>
        /// Ipsm
        /// </summary>
        public NDataAttribute<double> Ipsm
        {
            get => m_ipsm;
            set
            {
                m_ipsm = value;
                SetValue(nameof(Ipsm));
            }
        }

        /// <summary>
        /// BLocal
        /// </summary>
        public NDataAttribute<double> BLocal
        {
            get => m_bLocal;
            set
            {
                m_bLocal = value;
                SetValue(nameof(BLocal));
            }
        }

        /// <summary>
        /// Density
        /// </summary>
        public NDataAttribute<double> Density
        {
            get => m_density;
            // Unlike the other input setters, this one calls no SetValue, so replacing the Density
            // attribute raises no notification.
            set
            {
                m_density = value;
            }
        }

        /// <summary>
        /// Lfs
        /// </summary>
        public NDataAttribute<double> Lfs
        {
            get => m_lfs;
            set
            {
                m_lfs = value;
                SetValue(nameof(Lfs));
            }
        }

        /// <summary>
        /// Btop
        /// </summary>
        public NDataAttribute<double> Btop
        {
            get => m_btop;
            set
            {
                m_btop = value;
                SetValue(nameof(Btop));
            }
        }

        /// <summary>
        /// VCT
        /// </summary>
        public NDataAttribute<double> VCT
        {
            get => m_vct;
            set
            {
                m_vct = value;
                SetValue(nameof(VCT));
            }
        }

        // The names the cargo tank checks read the tank's values by.
        /// <summary>
        /// The ballast weight (BallastWt).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> BallastWeight
        {
            get { return m_ballastWt; }
        }

        /// <summary>
        /// The cargo weight (CargoWt).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> CargoWeight
        {
            get { return m_cargoWt; }
        }

        /// <summary>
        /// The hold the tank belongs to, by its ID (TankID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> HoldId
        {
            get { return m_tankID; }
        }

        /// <summary>
        /// The tank volume (VCT).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> VST
        {
            get { return m_vct; }
        }

        /// <summary>
        /// Loading-condition values of the tank that the cargo tank checks ask for; this program's
        /// tank rows carry none (they stay unset).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> LC { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> PartialLC { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> LO { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> PartialLO { get; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> FrameCount { get; } = new NDataAttribute<int>();

        /// <summary>
        /// The tank under the names the cargo tank screen gives it: its hold (Name), the frame of
        /// its bulkhead (BHD), and the mid-hold and passage inputs its completeness check reads.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string Name { get => HoldId.Value; set => HoldId.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public string BHD { get; set; }
        /// <summary>The load case form of the row the cargo tank view's paste reads and clears: the weight entered, the value designed from it.</summary>
        [Newtonsoft.Json.JsonIgnore] public double? ActualWeight { get; set; }
        [Newtonsoft.Json.JsonIgnore] public double? DesignValue { get; set; }
        public NDataAttribute<double> BH { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BIB { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BIB2 { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> HHPL { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> HTank { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> HTankLow { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> WTank { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> YMax { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> YMin { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> TMax { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> PSLMax { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> MaximumPassagewayHeight { get; set; } = new NDataAttribute<double>();
        public DataAttribute<bool> PassabilityCheck { get; set; } = new DataAttribute<bool>(false);

        /// <summary>
        /// Is Selected
        /// </summary>
        public bool IsSelected
        {
            get => m_isSelected;
            set
            {
                // IsSelected only serves the user interface and is not registered, so it has no
                // validation.
                m_isSelected = value;
                SetValue(nameof(IsSelected));
            }
        }

        /// <summary>
        /// Validates the data in this object and update the error object acoordingly
        /// </summary>
        /// <param name="key">Property name through which this method invoked</param> 
        /// <param name="ErrorInfo">Errorobject to be passed</param> 
        /// <returns></returns>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The cargo tank model comes from the shared Root in the container; the validator
            // checks this tank against that model.
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            CargoTankModel cargoTankModel = root.CargoTankModel;
            CargoTankValidator val = null;
            // val is always null here, so a new validator is created and set on every validation
            // call.
            if (val == null)
            {
                val = new CargoTankValidator(cargoTankModel);
                RegisterValidator(val);
            }

            var objectArgument = new object[] { key, this };
            var objValidationStatus = val.Validate(objectArgument);
            // "N0000" means no error; the cargo tank model goes with the message so its text can
            // refer to the whole model.
            if (!string.IsNullOrEmpty(objValidationStatus) && string.Compare(objValidationStatus, "N0000", true) != 0)
                ErrorInfo = CsrsValidationError.CreateErrorInfo(key, "", objValidationStatus, GetType().Name);

            // Whether or not ErrorInfo was set, the stored error state for this key is updated
            // from it.
            return base.ValidateObject(key, ErrorInfo);
        }
        /// <summary>
        /// The centre tank's values under the names the shear force correction reads them by: the
        /// cargo weight Wct, the ballast weight Wcwbt, the breadth b2 and the volume Vct.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> BreadthX => CargoWt;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> DepthX => BallastWt;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> LengthX => Breadth;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> FullLoadDraft => VCT;
        /// <summary>The same values under the names the LBD shear force calculator reports them by, and the tank's Fp and breadth at the aft end.</summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> BreadthBaseline => CargoWt;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> WashbulkheadBreadth => BallastWt;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> B2 => Breadth;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> ActualArea => At;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> QuarterBreadthArea => Aq;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> MomentOfInertia => Ipsm;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Volume => VCT;
        public NDataAttribute<double> Fp { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> BreadthApp { get; set; } = new NDataAttribute<double>();

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> TankInformationId => HoldId;
    }
}
