/*
 * Keeps a ship project's principal particulars as registered data attributes and validates them
 * one field at a time. The constructor registers each attribute, wraps four draught attributes in
 * a Draught, registers a second batch, sets defaults and then declares shared and dependent rules,
 * which read names from both batches. ValidateObject normalises the incoming key, picks one branch
 * by field name and the current ship type, may raise or clear a shared breadth error, and hands at
 * most one error to RaiseErrorEvents. Many aliases resolve the project's Root on each read; two
 * static classes add a folded ship type and a scheme-named notation.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Each value lives in a DataAttribute or NDataAttribute held by a private field, and each
    /// public property returns that attribute object itself, so callers read Value or call Set on
    /// it. Most setters swap in a new attribute object and raise a property change under a string
    /// name. BallastDraught and FBType instead copy the incoming value into the object they already
    /// hold.
    /// </summary>
    [Serializable]
    public class PrincipleParticularsModel : BaseItem
    {
        /// <summary>
        /// The PrincipleParticularsModel of the open project's Root.
        /// </summary>
        public static PrincipleParticularsModel Instance => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
        /// <summary>The project's loads (its shear force model), main parameters (the ship type) and bulkhead frame table, as the hull girder shear assessment reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public Root LoadsModel => Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
        /// <summary>
        /// A new object is built on every read, so nothing set on the returned instance is kept by
        /// this model between reads.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ICardmod ShipMainParameter => new Cardmod();
        /// <summary>
        /// The null-conditional read gives null when no Root is resolved, so callers of the
        /// bulkhead frame table must handle a null result.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public BulkheadFrameTableModel BulkheadFrameTableModel => LoadsModel?.BulkheadFrameTableModel;

        /// <summary>
        /// Raised with the property name whenever an error of a principal particular is shown
        /// again (RaiseError).
        /// </summary>
        public event System.Action<string> OnRaiseError;

        /// <summary>
        /// Raises subscribers with the property name, so screens can react to a re-shown error.
        /// </summary>
        public override void RaiseError(string propertyname)
        {
            // The base handling runs first, so subscribers see the error after the base class has
            // already processed it.
            base.RaiseError(propertyname);
            // With no subscriber attached, the null-conditional invoke does nothing and no
            // exception is thrown.
            OnRaiseError?.Invoke(propertyname);
        }

        /// <summary>
        /// The names these fields are registered under (LPP, ExtremeLWL and so on) are the keys
        /// ValidateObject compares against through ItemName(). A field must therefore be registered
        /// before its name is read.
        /// </summary>
        private DataAttribute<double> m_lpp;
        private DataAttribute<double> m_extremeLWL;
        /// <summary>
        /// Declared as nullable, so "not answered" differs from false. ValidateObject checks
        /// IsDefined() on it before reading Value.
        /// </summary>
        private NDataAttribute<bool> m_rudderStock;
        /// <summary>
        /// Nullable like RudderStock. For ship types other than NonSelfPropelled, an undefined
        /// value raises the G0006-keyed message, and a false value clears the emergency ballast
        /// draught's error.
        /// </summary>
        private NDataAttribute<bool> m_emBalLoading;
        private DataAttribute<double> m_fpToFE;
        private DataAttribute<double> m_ruleLength;
        private DataAttribute<double> m_apToAE;
        private DataAttribute<double> m_fbLength;
        private DataAttribute<double> m_dLL;
        private DataAttribute<double> m_mouldedBreadth;
        private DataAttribute<double> m_mouldedDepth;
        /// <summary>
        /// The scantling draught is the bound most draught checks compare against. Moulded depth
        /// must exceed it; the minimum design, minimum heavy and heavy ballast draughts must stay
        /// below it; the emergency draught may not exceed it. The Draught object holds this same
        /// instance.
        /// </summary>
        private DataAttribute<double> m_tSc;
        /// <summary>
        /// Registered with no validator, unlike most fields. Its only other link is the Draught
        /// object built in the constructor.
        /// </summary>
        private DataAttribute<double> m_tBalN;
        private DataAttribute<double> m_tBalH;
        /// <summary>
        /// Registered through a shorter overload and with no validator. Its setter copies values
        /// into this same instance, so the Draught object keeps seeing changes.
        /// </summary>
        private DataAttribute<double> m_tBalD;
        private DataAttribute<double> m_mouldedDisp;
        private DataAttribute<double> m_cb;
        private DataAttribute<double> m_maxAheadSS;
        private DataAttribute<double> m_deadWeight;
        /// <summary>
        /// Set to 25 by the constructor. The fatigue branch of ValidateObject rejects any value
        /// below 25.
        /// </summary>
        private DataAttribute<int> m_fatigue;
        private DataAttribute<bool> m_bilgeKeel;
        private DataAttribute<FreeboardType> m_fbType;
        private DataAttribute<EnumClassNotation> m_bcNotation;
        private DataAttribute<bool> m_addCN;
        /// <summary>
        /// Nullable mass, registered as a calculated input.
        /// </summary>
        private NDataAttribute<double> m_GrabWeight;
        /// <summary>
        /// Built once in the constructor over the ballast, heavy ballast, normal ballast and
        /// scantling draught attributes. It keeps those instances even when a setter later swaps in
        /// a different attribute object.
        /// </summary>
        private Draught m_draught;

        /// <summary>
        /// Nullable, so the field can be left empty. In C#, a lifted comparison with an empty
        /// double? is false, so an empty entry never trips the depth or ordering checks. It is
        /// caught only by the HasValue checks in ValidateObject.
        /// </summary>
        private DataAttribute<double?> m_minDesignBalDraught;
        /// <summary>
        /// Registered by RegisterStage2Properties. It is validated only for NonSelfPropelled ships,
        /// through ValidateMinHeavyDesignBallast.
        /// </summary>
        private DataAttribute<double> m_minHeavyBalDraught;
        /// <summary>
        /// Checked only when emergency ballast loading is set true and the ship type is
        /// BargeCarrier or SelfPropelled.
        /// </summary>
        private DataAttribute<double> m_emergencyBalDraught;

        /// <summary>
        /// These stage-two attributes stay null until RegisterStage2Properties runs in the
        /// constructor.
        /// </summary>
        private DataAttribute<bool> m_isMultiPort;
        private DataAttribute<int> m_angleofReposeLightCargo;
        private DataAttribute<int> m_angleofReposeHeavyCargo;
        private DataAttribute<bool> m_isCrossTie;
        /// <summary>
        /// Only an exact zero is rejected for NonSelfPropelled ships. The error carries a literal
        /// display name instead of the registered one.
        /// </summary>
        private DataAttribute<double> m_maxDensity;

        /// <summary>
        /// Hold and section geometry values registered in the second batch. Several of them are
        /// compared against half the moulded breadth through a shared error.
        /// </summary>
        private DataAttribute<double> m_camber;
        private DataAttribute<double> m_bilgeRadius;
        private DataAttribute<double> m_doubleBottomHeight;
        private DataAttribute<double> m_gunwaleRadius;
        private DataAttribute<double> m_halfFlatInnerBottom;
        private DataAttribute<double> m_halfBreadthofCargoHold;
        private DataAttribute<double> m_hopperTopheight;
        private DataAttribute<double> m_hopperTopWidth;
        private DataAttribute<double> m_topsideBottomHeight;
        private DataAttribute<double> m_shearCentre;
        private DataAttribute<double> m_volHatchCoaming;
        private DataAttribute<double> m_lengthofHold;
        private DataAttribute<double> m_shadedArea;
        /// <summary>
        /// A plain enumeration value, not a registered attribute. ValidateObject reads it to decide
        /// whether rule length or freeboard length gets the justification message.
        /// </summary>
        private EnumRuleVersions m_currentruleVersion;
        private DataAttribute<double> m_corrugationDepth;
        /// <summary>
        /// Backing value for LastUpdateTS. Its setter may replace the stored value with the current
        /// time.
        /// </summary>
        private DateTime _lastUpdateTS;

        /// <summary>
        ///     ctor
        /// </summary>
        public PrincipleParticularsModel()
        {
            // The resource collection that GetConfigurationValue reads display texts from.
            // RegisterStage2Properties keeps its own copy of the same text, so both batches must
            // change together.
            string m_sCollectionname = "Csrs.Resources.PrincipleParticulars";

            // registering data properties
            m_lpp = RegisterNewProperty<double>("LPP",
                ValidateData, GetConfigurationValue("Lpp", m_sCollectionname), true, "m",
                EnumInputType.RuleInput);

            // Takes a literal display text where most other fields take a configured one, so its
            // label does not follow the resource collection.
            m_extremeLWL = RegisterNewProperty<double>("ExtremeLWL",
                ValidateData, "The Extreme length on the waterline, LWL", false, "m",
                EnumInputType.RuleInput);

            // Registered as a nullable bool so an unanswered question stays undefined.
            // ValidateObject raises the G0006-keyed message until it is answered.
            m_rudderStock = RegisterNewNullProperty<bool>("RudderStock", ValidateData,
                GetConfigurationValue("ShipFittedwith_Rudder_Stock", m_sCollectionname),
                true, null, EnumInputType.RuleInput);

            // Literal display text again. ValidateObject has no branch for this key, so only the
            // shared and dependent rules and ValidateData concern it.
            m_fpToFE = RegisterNewProperty<double>("FPToFEDist", ValidateData,
                "The Distance from FP and FE",
                true, "m",
                EnumInputType.RuleInput);
            // Rule length is checked against zero. Once defined, it gets a justification message
            // depending on CurrentRuleVersion.
            m_ruleLength = RegisterNewProperty<double>("RuleLength", ValidateData,
                GetConfigurationValue("Rule_length", m_sCollectionname),
                true, "m",
                EnumInputType.RuleInput);

            // Registered as an operator input. Aft and Fore below add it to the perpendicular
            // positions.
            m_apToAE = RegisterNewProperty<double>("AEToAPDist", ValidateData,
                "The Distance from AE and AP",
                false, "m",
                EnumInputType.OperatorInput);

            // The freeboard length mirrors rule length in ValidateObject, with the rule version
            // test reversed.
            m_fbLength = RegisterNewProperty<double>("FBLength", ValidateData,
                GetConfigurationValue("LLL", m_sCollectionname), true, "m",
                EnumInputType.RuleInput);
            m_dLL = RegisterNewProperty<double>("DLL", ValidateData,
                "The Distance from FP to Fwd end of load line length (positive forward), dLLFreeboard Length, dLL",
                true, "m",
                EnumInputType.RuleInput);

            m_mouldedBreadth = RegisterNewProperty<double>("MouldedBreadth", ValidateData,
                GetConfigurationValue("Moulded_breadth", m_sCollectionname),
                true, "m",
                EnumInputType.RuleInput);
            m_mouldedDepth = RegisterNewProperty<double>("MouldedDepth", ValidateData,
                GetConfigurationValue("Moulded_depth", m_sCollectionname),
                true, "m",
                EnumInputType.RuleInput);

            m_tSc = RegisterNewProperty<double>("ScantlingDraught", ValidateData,
                GetConfigurationValue("Scantling_draught", m_sCollectionname),
                true, "m",
                EnumInputType.RuleInput);

            // Passed null as validator, so this draught is not checked through ValidateData.
            m_tBalN = RegisterNewProperty<double>("NBDraught", null,
                "The Normal ballast draught, TBAL",
                true, "m",
                EnumInputType.RuleInput);

            // Heavy ballast draught. It is checked against zero and against the scantling draught
            // only for NonSelfPropelled ships.
            m_tBalH = RegisterNewProperty<double>("HBDraught", ValidateData,
                GetConfigurationValue("Heavy_Ball", m_sCollectionname),
                true, "m",
                EnumInputType.RuleInput);

            // Marked as calculated, yet still given ValidateData. ValidateObject has no branch for
            // this key.
            m_mouldedDisp = RegisterNewProperty<double>("MouldedDisp", ValidateData,
                GetConfigurationValue("Moulded_displacement_at_Tsc", m_sCollectionname),
                true, "t",
                EnumInputType.Calculated);

            // Block coefficient. Any defined nonzero value gets the R0004 justification message
            // whatever the rule version.
            m_cb = RegisterNewProperty<double>("BlockCoeff", ValidateData,
                GetConfigurationValue("Block_coefficient", m_sCollectionname),
                true, "-",
                EnumInputType.Calculated);
            m_maxAheadSS = RegisterNewProperty<double>("MaxAheadSS", ValidateData,
                GetConfigurationValue("Max_ahead_Service_speed", m_sCollectionname),
                true, "knot",
                EnumInputType.RuleInput);
            m_deadWeight = RegisterNewProperty<double>("DeadWeight", ValidateData,
                "The Deadweight, DWT",
                true, "t",
                EnumInputType.RuleInput);
            m_fatigue = RegisterNewProperty<int>("Fatigue", ValidateData,
                GetConfigurationValue("Fatigue_Design_Life", m_sCollectionname),
                true, "Years",
                EnumInputType.RuleInput);
            // Uses a shorter RegisterNewProperty overload than its neighbours and takes no
            // validator.
            m_tBalD = RegisterNewProperty<double>("BallastDraught", null,
                "The Ballast draught, TBAL", "m", EnumInputType.RuleInput);
            m_bilgeKeel = RegisterNewProperty<bool>("BilgeKeel", ValidateData,
                "Is ship fitted with bilge keel?",
                true, null,
                EnumInputType.RuleInput);
            // The freeboard type is checked only for NonSelfPropelled ships. An undefined value,
            // or None under the SOLAS rule set, raises the G0006-keyed message.
            m_fbType = RegisterNewProperty<FreeboardType>("FBType", ValidateData,
                GetConfigurationValue("Freeboard_type", m_sCollectionname),
                true, null,
                EnumInputType.RuleInput);
            // Defaults to Hull in the constructor, so ClassNotation and the aliases built on it
            // start as Hull.
            m_bcNotation = RegisterNewProperty<EnumClassNotation>("BCNotation", ValidateData,
                "The BC notation", true, null,
                EnumInputType.RuleInput);
            m_addCN = RegisterNewProperty<bool>("AdditionalCN", ValidateData,
                "The Additional class notation GRAB [X]", true, null, EnumInputType.RuleInput);

            // Nullable and registered as calculated. ValidateObject has no branch for its key.
            m_GrabWeight = RegisterNewNullProperty<double>("GrabWeight", ValidateData,
                "The Mass of unladen grab, MGR", "t",
                EnumInputType.Calculated);

            // Nullable bool. Its value gates the emergency ballast draught branch of
            // ValidateObject.
            m_emBalLoading = RegisterNewNullProperty<bool>("EmBalLoading", ValidateData,
                "Is Emergency Ballast Loading Specified in Loading Manual?", true, null,
                EnumInputType.RuleInput);

            // the draught object
            this.m_draught = new Draught(m_tBalD, m_tBalH, m_tBalN, m_tSc);

            //register stage 2 properties
            RegisterStage2Properties();

            //Default values
            Fatigue.Set(25);
            // Defaults are set after both registration batches, so every attribute they touch
            // already exists. They are set before the rules are added, so the rules see Fatigue
            // 25, AdditionalCN true, BilgeKeel true and notation Hull. Fatigue 25 is the lowest
            // value the fatigue branch accepts; 24 would raise the G00302-keyed error.
            m_addCN.Set(true);
            m_bilgeKeel.Set(true);
            m_bcNotation.Set(EnumClassNotation.Hull);

            //add validation rules
            AddValidationRules();
        }

        /// <summary>
        ///     Date of last edit by user
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get => _lastUpdateTS;
            set
            {
                _lastUpdateTS = value;
                // A stamp at or after the present is kept. An earlier one is replaced by
                // DateTime.Now unless the framework disables the date check. For example,
                // assigning a stamp from an hour ago stores the current time, while assigning one
                // an hour ahead keeps it.
                if (DateTime.Compare(_lastUpdateTS, DateTime.Now) >= 0 || CsrsFrameworkHelper.DisableTSDateCheck())
                    return;
                // Reached only for a stamp in the past while the date check is on.
                _lastUpdateTS = DateTime.Now;
            }
        }

        /// <summary>The ship type as the rule classes read it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<ShipType> Type => new DataAttribute<ShipType>(VesselTypeEnum);

        /// <summary>
        /// The project's ship type, as the compartment information screen filters its compartment types by it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ShipType TypeOfVessel => VesselTypeEnum;
        /// <summary>The ship type and class notation as the compartment screen names them.</summary>
        [Newtonsoft.Json.JsonIgnore] public ShipType Shiptype => VesselTypeEnum;
        /// <summary>
        /// Each of these aliases goes through VesselTypeEnum, so each read resolves the Root again
        /// and none caches the ship type.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ShipType VesselShipType => VesselTypeEnum;
        [Newtonsoft.Json.JsonIgnore] public ShipType TypeOfShip => VesselTypeEnum;
        /// <summary>
        /// Returns the BCNotation attribute object itself, so a Set through this alias changes the
        /// model's notation.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<EnumClassNotation> Type_of_Ship => BCNotation;
        /// <summary>
        /// Returns the notation's current enumeration value rather than the attribute, so it cannot
        /// be written through.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public EnumClassNotation MELVENIXClassNotation => ClassNotation;
        /// <summary>The project's hull type, as the compartment screen reads it.</summary>
        [Newtonsoft.Json.JsonIgnore] public HullType HullType => LoadsModel?.ProjectModel?.GetHullType() ?? HullType.None;
        /// <summary>
        /// No null-conditional reads are used here, unlike HullType above, so a Root with a
        /// ProjectModel and a ShipType attribute must exist. When the nullable ship type is empty,
        /// GetValueOrDefault returns the enumeration's default member.
        /// </summary>
        public ShipType VesselTypeEnum =>
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value.GetValueOrDefault();

        /// <summary>The ship's length as the report charts' ruler reads it (LPP).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double> Length => LengthBetweenPerpendiculars;
        /// <summary>
        /// The same attribute object as LengthBetweenPerpendiculars, so a write through either
        /// alias is seen by the other.
        /// </summary>
        public DataAttribute<double> LBP => LengthBetweenPerpendiculars;

        /// <summary>The project's particulars, as the hull girder targets screen reads them.</summary>
        public static PrincipleParticularsModel GetSingletonModel() => Instance;

        /// <summary>The ends of the ship along its length, as the hull girder loads ruler reads them: the AP (0) and the FP (LPP from it).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double AftPerpendicular => 0;
        /// <summary>
        /// Measured from the AP at 0, so with an LPP of 200 the FP lies at 200. Fore further down
        /// also adds the AE-to-AP distance.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public double ForePerpendicular => LengthBetweenPerpendiculars.Value;

        /// <summary>
        ///     The Length of Perpendiculars, LPP
        /// </summary>
        public DataAttribute<double> LengthBetweenPerpendiculars
        {
            get => m_lpp;
            set
            {
                // Swaps the attribute object rather than its value. Anyone holding the previous
                // object, such as the Draught or a caller that read the property earlier, keeps
                // the old one. The same holds for the other setters that assign the field.
                m_lpp = value;
                RaisePropertyChange("LPP");
            }
        }

        /// <summary>
        ///     The Extreme length on the waterline, LWL, TR Data Exchage Structure
        /// </summary>
        public DataAttribute<double> ExtremeLWL
        {
            get => m_extremeLWL;
            set
            {
                m_extremeLWL = value;
                RaisePropertyChange("ExtremeLWL");
            }
        }

        /// <summary>
        ///     Whether ship fitted with rudder stock, CHkForRudder
        /// </summary>
        public NDataAttribute<bool> RudderStock
        {
            get => m_rudderStock;
            set
            {
                m_rudderStock = value;
                RaisePropertyChange("RudderStock");
            }
        }

        /// <summary>
        ///     Is Emergency Ballast Loading specified in Loading manual, RAwpfEmgBalastLoad
        /// </summary>
        public NDataAttribute<bool> EmBalLoading
        {
            get => m_emBalLoading;
            set
            {
                m_emBalLoading = value;
                RaisePropertyChange("EmBalLoading");
            }
        }

        /// <summary>
        ///     The Distance from FP and FE
        /// </summary>
        public DataAttribute<double> FPToFEDist
        {
            get => m_fpToFE;
            set
            {
                m_fpToFE = value;
                RaisePropertyChange("FPToFEDist");
            }
        }

        /// <summary>
        ///     Rule Length
        /// </summary>
        public DataAttribute<double> RuleLength
        {
            get => m_ruleLength;
            set
            {
                m_ruleLength = value;
                RaisePropertyChange("RuleLength");
            }
        }

        /// <summary>
        ///     The Distance from AE and AP
        /// </summary>
        public DataAttribute<double> AEToAPDist
        {
            get => m_apToAE;
            set
            {
                m_apToAE = value;
                RaisePropertyChange("AEToAPDist");
            }
        }

        /// <summary>
        ///     The Length of freeboard - shallow draft, L LL
        /// </summary>
        public DataAttribute<double> FBLength
        {
            get => m_fbLength;
            set
            {
                m_fbLength = value;
                RaisePropertyChange("FBLength");
            }
        }

        /// <summary>
        ///     The Fwd end of load line length (positive forward, distance positive forward of FP)
        /// </summary>
        public DataAttribute<double> DllFreeboardLength
        {
            get => m_dLL;
            set
            {
                m_dLL = value;
                RaisePropertyChange("Dll");
            }
        }

        /// <summary>
        ///     The Moulded breadth, BMLD
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Breadth => MouldedBreadth;
        public DataAttribute<double> MouldedBreadth
        {
            get => m_mouldedBreadth;
            set
            {
                m_mouldedBreadth = value;
                RaisePropertyChange("MouledBreadth");
            }
        }

        /// <summary>
        ///     The Moulded depth, D
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Depth => MouldedDepth;
        public DataAttribute<double> MouldedDepth
        {
            get => m_mouldedDepth;
            set
            {
                m_mouldedDepth = value;
                RaisePropertyChange("MouldedDepth");
            }
        }

        /// <summary>
        ///     The scantling draught, TSC
        /// </summary>
        public DataAttribute<double> ScantlingDraught
        {
            get => m_tSc;
            set
            {
                // The Draught built in the constructor keeps the scantling draught object passed
                // to it. After this assignment it no longer shares the field's instance.
                m_tSc = value;
                RaisePropertyChange("ScantlingDraught");
            }
        }

        /// <summary>
        ///     The Normal ballast draught, TBAL
        /// </summary>
        public DataAttribute<double> NBDraught
        {
            get => m_tBalN;
            set
            {
                m_tBalN = value;
                RaisePropertyChange("NBDraught");
            }
        }

        /// <summary>
        ///     The Heavy ballast draught, TBALH
        /// </summary>
        public DataAttribute<double> HBDraught
        {
            get => m_tBalH;
            set
            {
                m_tBalH = value;
                RaisePropertyChange("HBDraught");
            }
        }

        /// <summary>
        ///     The Ballast draught, TBAL
        /// </summary>
        public DataAttribute<double> BallastDraught
        {
            get => m_tBalD;
            set
            {
                // Copies the incoming Value into the existing attribute instead of swapping
                // objects, so the Draught and the registered property keep the same instance. The
                // argument must not be null, because value.Value is read.
                m_tBalD.Set(value.Value);
                RaisePropertyChange("BallastDraught");
            }
        }

        /// <summary>
        ///     The Moulded displacement, DISPLtsc
        /// </summary>
        public DataAttribute<double> MouldedDisp
        {
            get => m_mouldedDisp;
            set
            {
                m_mouldedDisp = value;
                RaisePropertyChange("MouldedDisp");
            }
        }

        /// <summary>
        ///     The Block coefficient, CB
        /// </summary>
        public DataAttribute<double> BlockCoeff
        {
            get => m_cb;
            set
            {
                m_cb = value;
                RaisePropertyChange("BlockCoeff");
            }
        }

        /// <summary>
        ///     Max Ahead Service Speed,SMAX
        /// </summary>
        public DataAttribute<double> MaxAheadSS
        {
            get => m_maxAheadSS;
            set
            {
                m_maxAheadSS = value;
                RaisePropertyChange("MaxAheadSS");
            }
        }

        /// <summary>
        ///     The Deadweight, DWT
        /// </summary>
        public DataAttribute<double> DeadWeight
        {
            get => m_deadWeight;
            set
            {
                m_deadWeight = value;
                RaisePropertyChange("DeadWeight");
            }
        }

        /// <summary>
        ///     The Design life for fatigue assessment, DF
        /// </summary>
        public DataAttribute<int> Fatigue
        {
            get => m_fatigue;
            set
            {
                m_fatigue = value;
                RaisePropertyChange("Fatigue");
            }
        }

        /// <summary>
        ///     Is ship fitted with bilge keel, BilgeKeel
        /// </summary>
        public DataAttribute<bool> BilgeKeel
        {
            get => m_bilgeKeel;
            set
            {
                m_bilgeKeel = value;
                RaisePropertyChange("BilgeKeel");
            }
        }

        /// <summary>
        ///     The Type of freeboard, Ship_TypeofFreeboard
        /// </summary>
        public DataAttribute<FreeboardType> FBType
        {
            get => m_fbType;
            set
            {
                // Like BallastDraught, this writes into the registered attribute. The FBType
                // checks in ValidateObject therefore read the value through the same object.
                m_fbType.Set(value.Value);
                RaisePropertyChange("FBType");
            }
        }

        /// <summary>
        ///     The BC notation, BC
        /// </summary>
        public DataAttribute<EnumClassNotation> BCNotation
        {
            get => m_bcNotation;
            set
            {
                m_bcNotation = value;
                RaisePropertyChange("BCNotation");
            }
        }

        /// <summary>
        ///     The Additional class notation GRAB [X], GrabX
        /// </summary>
        public DataAttribute<bool> AdditionalCN
        {
            get => m_addCN;
            set
            {
                m_addCN = value;
                RaisePropertyChange("AdditionalCN");
            }
        }

        /// <summary>
        ///     The Mass of unladen grab, MGR, GrabWeight
        /// </summary>
        public NDataAttribute<double> GrabWeight
        {
            get => m_GrabWeight;
            set
            {
                m_GrabWeight = value;
                RaisePropertyChange("GrabWeight");
            }
        }

        /// <summary>
        ///     The Draught object
        /// </summary>
        [CompareIgnore]
        public Draught DraughtInfo
        {
            get => m_draught;
            // Assigns without raising a property change. CompareIgnore marks the property to be
            // skipped by comparison.
            set => m_draught = value;
        }

        /// <summary>
        ///     The minumum design balast draught, TBALE
        /// </summary>
        public DataAttribute<double?> MinDesignBalDraught
        {
            get => m_minDesignBalDraught;
            set
            {
                // An empty value is allowed here. The HasValue checks in ValidateObject report it
                // for the three named ship types.
                m_minDesignBalDraught = value;
                RaisePropertyChange("MinDesignBalDraught");
            }
        }

        /// <summary>
        ///     The minumum heavy design balast draught
        /// </summary>
        public DataAttribute<double> MinHeavyBalDraught
        {
            get => m_minHeavyBalDraught;
            set
            {
                // AddValidationRules reads this attribute's name through the property, which
                // returns this field.
                m_minHeavyBalDraught = value;
                RaisePropertyChange("MinHeavyBalDraught");
            }
        }

        /// <summary>
        ///     Is Ship Multiport
        /// </summary>
        public DataAttribute<bool> IsMultiport
        {
            get => m_isMultiPort;
            set
            {
                m_isMultiPort = value;
                RaisePropertyChange("IsMultiport");
            }
        }

        /// <summary>
        ///     DETN_02_Angle_of_Repose_kghm, Angle_Repose_light_cargo (Deg)
        /// </summary>
        public DataAttribute<int> AngleOfReposeLightCargo
        {
            get => m_angleofReposeLightCargo;
            set
            {
                m_angleofReposeLightCargo = value;
                RaisePropertyChange("AngleOfReposeLightCargo");
            }
        }

        /// <summary>
        ///     DETN_02_Angle_of_Repose_kghm, Angle_Repose_heavy_cargo (Deg)
        /// </summary>
        public DataAttribute<int> AngleOfReposeHeavyCargo
        {
            get => m_angleofReposeHeavyCargo;
            set
            {
                m_angleofReposeHeavyCargo = value;
                RaisePropertyChange("AngleOfReposeHeavyCargo");
            }
        }

        /// <summary>
        ///     Emergency ballast draught, TbalEmergency
        /// </summary>
        public DataAttribute<double> EmergencyBalDraught
        {
            get => m_emergencyBalDraught;
            set
            {
                m_emergencyBalDraught = value;
                RaisePropertyChange("EmergencyBalDraught");
            }
        }

        /// <summary>
        ///     IsCrosstie
        /// </summary>
        public DataAttribute<bool> IsCrossTie
        {
            get => m_isCrossTie;
            set
            {
                m_isCrossTie = value;
                RaisePropertyChange("IsCrossTie");
            }
        }

        /// <summary>
        ///     REGN_02_MAXIMUM_DENSITY_CAGO_GG, GCD_20_2 Maximum cargo density
        /// </summary>
        public DataAttribute<double> MaxDensity
        {
            get => m_maxDensity;
            set
            {
                m_maxDensity = value;
                RaisePropertyChange("MaxDensity");
            }
        }

        /// <summary>
        ///     BC ship type 1, Camber
        /// </summary>
        public DataAttribute<double> Camber
        {
            get => m_camber;
            set
            {
                m_camber = value;
                RaisePropertyChange("Camber");
            }
        }

        /// <summary>
        ///     BC ship type 1, BilgeRadius
        /// </summary>
        public DataAttribute<double> BilgeRadius
        {
            get => m_bilgeRadius;
            set
            {
                m_bilgeRadius = value;
                RaisePropertyChange("BilgeRadius");
            }
        }

        /// <summary>
        ///     BC ship type 1, GunwaleRadius
        /// </summary>
        public DataAttribute<double> GunwaleRadius
        {
            get => m_gunwaleRadius;
            set
            {
                m_gunwaleRadius = value;
                RaisePropertyChange("GunwaleRadius");
            }
        }

        /// <summary>
        ///     BC ship type 1, DoubleBottomHeight
        /// </summary>
        public DataAttribute<double> DoubleBottomHeight
        {
            get => m_doubleBottomHeight;
            set
            {
                m_doubleBottomHeight = value;
                RaisePropertyChange("DoubleBottomHeight");
            }
        }

        /// <summary>
        ///     BC ship type 1, HalfFlatInnerBottom
        /// </summary>
        public DataAttribute<double> HalfFlatInnerBottom
        {
            get => m_halfFlatInnerBottom;
            set
            {
                m_halfFlatInnerBottom = value;
                RaisePropertyChange("HalfFlatInnerBottom");
            }
        }

        /// <summary>
        ///     BC ship type 1, HalfBreadthofCargoHold
        /// </summary>
        public DataAttribute<double> HalfBreadthofCargoHold
        {
            get => m_halfBreadthofCargoHold;
            set
            {
                m_halfBreadthofCargoHold = value;
                RaisePropertyChange("HalfBreadthofCargoHold");
            }
        }

        /// <summary>
        ///     BC ship type 2, HopperTopheight
        /// </summary>
        public DataAttribute<double> HopperTopheight
        {
            get => m_hopperTopheight;
            set
            {
                m_hopperTopheight = value;
                RaisePropertyChange("HopperTopheight");
            }
        }

        /// <summary>
        ///     BC ship type 2, HopperTopWidth
        /// </summary>
        public DataAttribute<double> HopperTopWidth
        {
            get => m_hopperTopWidth;
            set
            {
                m_hopperTopWidth = value;
                RaisePropertyChange("HopperTopWidth");
            }
        }

        /// <summary>
        ///     BC ship type 2, TopsideBottomHeight
        /// </summary>
        public DataAttribute<double> TopsideBottomHeight
        {
            get => m_topsideBottomHeight;
            set
            {
                m_topsideBottomHeight = value;
                RaisePropertyChange("TopsideBottomHeight");
            }
        }

        /// <summary>
        ///     BC ship type 2, ShearCentre
        /// </summary>
        public DataAttribute<double> ShearCentre
        {
            get => m_shearCentre;
            set
            {
                m_shearCentre = value;
                RaisePropertyChange("ShearCentre");
            }
        }

        /// <summary>
        ///     BC ship type 2, VolHatchCoaming
        /// </summary>
        public DataAttribute<double> VolHatchCoaming
        {
            get => m_volHatchCoaming;
            set
            {
                m_volHatchCoaming = value;
                RaisePropertyChange("VolHatchCoaming");
            }
        }

        /// <summary>
        ///     BC ship type 2, LengthofHold
        /// </summary>
        public DataAttribute<double> LengthofHold
        {
            get => m_lengthofHold;
            set
            {
                m_lengthofHold = value;
                RaisePropertyChange("LengthofHold");
            }
        }

        /// <summary>
        ///     BC ship type 2, ShadedArea
        /// </summary>
        public DataAttribute<double> ShadedArea
        {
            get => m_shadedArea;
            set
            {
                m_shadedArea = value;
                RaisePropertyChange("ShadedArea");
            }
        }

        public EnumRuleVersions CurrentRuleVersion
        {
            get => m_currentruleVersion;
            set
            {
                // Only the rule length and freeboard length branches of ValidateObject read this
                // value.
                m_currentruleVersion = value;
                RaisePropertyChange("CurrentRuleVersion");
            }
        }

        /// <summary>
        ///     BC ship type 3, CorrugationDepth
        /// </summary>
        public DataAttribute<double> CorrugationDepth
        {
            get => m_corrugationDepth;
            set
            {
                m_corrugationDepth = value;
                RaisePropertyChange("CorrugationDepth");
            }
        }

        /// <summary>
        ///     Main dimensions, freeboards and the displacement distribution that the basic-data import
        ///     copies from another project (ModelManager.ImportPrincipleParticulars).
        /// </summary>
        public DataAttribute<string> Description { get; set; } = new DataAttribute<string>(string.Empty);
        /// <summary>
        /// These import values are plain auto-properties initialised to zero, false or an empty
        /// string. They are not registered through RegisterNewProperty, and ValidateObject has no
        /// branch for their keys.
        /// </summary>
        public DataAttribute<bool> IsDraftMidShipDefined { get; set; } = new DataAttribute<bool>(false);
        public DataAttribute<double> LengthOnDesignWaterline { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> LengthOnWaterlineAtFullLoad { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> LengthOverall { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> BreadthOverall { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> WeatherDeckAbreastAMS { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> DesignDraught { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> CargoDisplacement { get; set; } = new DataAttribute<double>(0.0);
        // The names the shear flow calculator reads (the full load displacement is the largest at sea).
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> MaxDisplacementAtSea => CargoDisplacement;
        /// <summary>
        /// The same attribute object as BlockCoeff, so it carries the block coefficient's value and
        /// errors.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> BlockCoefficient => BlockCoeff;
        public DataAttribute<double> FreeboardOnDesignDraughtPort { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> FreeboardOnDesignDraughtStb { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> FreeboardOnDesignDraughtAvg { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> FreeboardOnCargoDraughtPort { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> FreeboardOnCargoDraughtStb { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> DisplacementAfterSystem { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> DisplacementMidShip { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> DisplacementFrontSystem { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> DisplacementAfterDeadZone { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> DisplacementFrontDeadZone { get; set; } = new DataAttribute<double>(0.0);
        /// <summary>
        /// Zero until an import writes a value. No check ties it to the draughts validated above.
        /// </summary>
        public DataAttribute<double> DraftMidShip { get; set; } = new DataAttribute<double>(0.0);

        /// <summary>
        ///     Midship section values and hull form coefficients (ModelManager.ImportMidShipGeometry).
        /// </summary>
        public DataAttribute<double> MinDwf { get; set; } = new DataAttribute<double>(0.0);
        /// <summary>
        /// Zero-initialised like the block above. These hold imported midship values and are not
        /// registered attributes.
        /// </summary>
        public DataAttribute<double> MidshipSectionModulus { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> FatigueNeutralAxis { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> DeckHeight { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> MidshipLCG { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> MidshipHalfBreadthLine { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> WaterPlaneAreaCoefficient { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> PrismaticCoefficient { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> MidshipCoefficient { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> MidshipWaterPlaneAreaCoefficient { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> MidshipPrismaticCoefficient { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> MidshipTankWidth { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> MidshipTankHeight { get; set; } = new DataAttribute<double>(0.0);
        public DataAttribute<double> CentreTankWidth { get; set; } = new DataAttribute<double>(0.0);

        /// <summary>
        /// Must run after RegisterStage2Properties. The dependent list calls ItemName() on
        /// stage-two attributes such as m_minDesignBalDraught and m_camber, which are null before
        /// that call.
        /// </summary>
        private void AddValidationRules()
        {
            // LPP and maximum ahead speed share the zero-or-negative validator instead of a branch
            // in ValidateObject.
            AddSharedRule(m_lpp.ItemName(), GenericFieldValidators.ValidateForZeroOrNegative, false);
            AddSharedRule(m_maxAheadSS.ItemName(), GenericFieldValidators.ValidateForZeroOrNegative, false);

            // Groups the fields whose checks in ValidateObject read one another's values: depth
            // against the draughts, breadth against the half breadths and hopper width, and
            // emergency draught against its loading flag.
            AddDependentRule(new[]
            {
                m_rudderStock.ItemName(), m_ruleLength.ItemName(), m_fbLength.ItemName(), m_fbType.ItemName(),
                m_cb.ItemName(), m_mouldedDepth.ItemName(), m_mouldedBreadth.ItemName(), m_tSc.ItemName(),
                m_tBalH.ItemName(), m_minDesignBalDraught.ItemName(), MinHeavyBalDraught.ItemName(),
                m_emBalLoading.ItemName(), m_emergencyBalDraught.ItemName(), m_camber.ItemName(),
                m_bilgeRadius.ItemName(), m_doubleBottomHeight.ItemName(), m_halfBreadthofCargoHold.ItemName(),
                m_halfFlatInnerBottom.ItemName(), m_hopperTopWidth.ItemName(), m_shearCentre.ItemName(),
                m_corrugationDepth.ItemName(), m_volHatchCoaming.ItemName(), m_lengthofHold.ItemName(),
                m_fatigue.ItemName()
            });
        }

        private string ValidateEmergencyBalDraught(object arg)
        {
            var objRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var shipType = objRoot.ProjectModel.ShipType.Value;
            if (shipType != ShipType.NonSelfPropelled && m_emBalLoading.Value)
                return GenericFieldValidators.ValidateForZeroOrNegative(arg);
            return "N0000";
        }

        /// <summary>
        ///     This function executes the logic for this model
        /// </summary>
        /// <returns>true if layer is valid; otherwise, false</returns>
        public override bool IsValid()
        {
            // If the data checks fail, the model is left dirty and false is returned before any
            // model error is looked at.
            if (!ValidateData())
                return false;

            // Cleared as soon as the data checks pass, even when HasModelError then reports an
            // error and false is returned.
            IsDirty = false;

            return !HasModelError();
        }

        public override BaseItem GetDependentModel()
        {
            // The project model is resolved from the Root on each call rather than held by this
            // instance.
            Root objRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return objRoot.ProjectModel;
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The key may name an attribute or already be an item name. When an attribute is found
            // its ItemName() replaces the key; otherwise the key is used as given.
            IDataAttribute objDataAttribute = GetDataAttributeobject(key);
            key = objDataAttribute?.ItemName() ?? key;
            // A separate if, outside the chain below. It sets an error only while RudderStock is
            // undefined, and no later branch matches the same key.
            if (String.Compare(key, m_rudderStock.ItemName()) == 0 && !m_rudderStock.IsDefined())
            {
                var errMessage = GetConfigurationValue("G0006");
                ErrorInfo = CsrsValidationError.CreateErrorInfo(m_rudderStock.ItemName(),
                    m_rudderStock.DisplayFieldName, errMessage, this.GetType().Name);
            }

            // Freeboard type is checked only for NonSelfPropelled ships. For other types this
            // branch sets nothing and the chain ends here.
            if (String.Compare(key, m_fbType.ItemName()) == 0)
            {
                if (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
                {
                    // Both checks in this block use the same message key. When both match, the
                    // later assignment replaces the earlier one.
                    if (VersionAssembler.IsSolasRuleSet() && !(m_fbType is null) && m_fbType.Value == FreeboardType.None)
                    {
                        string noFBType = GetConfigurationValue("G0006");
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_fbType.ItemName(), m_fbType.DisplayFieldName,
                            noFBType, this.GetType().Name);
                    }

                    if (!m_fbType.IsDefined())
                    {
                        string invalidfbtype = GetConfigurationValue("G0006");
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_fbType.ItemName(), m_fbType.DisplayFieldName,
                            invalidfbtype, this.GetType().Name);
                    }
                }
            }
            else if (String.Compare(key, m_ruleLength.ItemName()) == 0)
            {
                // A zero rule length gives the G00012-keyed error.
                if (m_ruleLength.Value == 0)
                {
                    var errMessage = GetConfigurationValue("G00012");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_ruleLength.ItemName(),
                        m_ruleLength.DisplayFieldName, errMessage, "PrincipleParticularsModel");
                }
                else if (m_ruleLength.IsDefined() && ErrorInfo == null && m_currentruleVersion < EnumRuleVersions._2021)
                {
                    var ruleMessage = GetConfigurationValue("R0001");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_ruleLength.ItemName(), null, ruleMessage,
                        "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_fbLength.ItemName()) == 0)
            {
                // Mirrors rule length, except the justification message applies from the _2021
                // version onward. With any one version, at most one of the two lengths can get a
                // justification.
                if (m_fbLength.Value == 0)
                {
                    var errMessage = GetConfigurationValue("G00012");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_fbLength.ItemName(),
                        m_fbLength.DisplayFieldName, errMessage, "PrincipleParticularsModel");
                }
                else if (m_fbLength.IsDefined() && ErrorInfo == null && m_currentruleVersion >= EnumRuleVersions._2021)
                {
                    var ruleMessage = GetConfigurationValue("R0009");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_fbLength.ItemName(), null, ruleMessage,
                        "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_cb.ItemName()) == 0)
            {
                // No version test here, so a defined nonzero block coefficient always ends with
                // the R0004 justification entry. A negative value reaches that branch as well.
                if (m_cb.Value == 0)
                {
                    var errMessage = GetConfigurationValue("G00012");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_cb.ItemName(), m_cb.DisplayFieldName,
                        errMessage, "PrincipleParticularsModel");
                }
                else if (m_cb.IsDefined())
                {
                    var ruleMessage = GetConfigurationValue("R0004");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_cb.ItemName(), m_cb.DisplayFieldName,
                        ruleMessage, "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_mouldedBreadth.ItemName()) == 0)
            {
                // The breadth's own error is set first. The shared half-breadth error below is
                // raised separately, so both can stand at once.
                if (m_mouldedBreadth.Value == 0)
                {
                    var errMessage = GetConfigurationValue("G00012");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_mouldedBreadth.ItemName(),
                        m_mouldedBreadth.DisplayFieldName, errMessage, "PrincipleParticularsModel");
                }
                else if (m_mouldedBreadth.IsDefined())
                {
                    var ruleMessage = GetConfigurationValue("R0003");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_mouldedBreadth.ItemName(), null, ruleMessage,
                        "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
                }

                // For NonSelfPropelled ships, the half flat inner bottom and the cargo hold half
                // breadth are each checked against half the moulded breadth.
                if (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled
                    && m_mouldedBreadth.Value > 0)
                {
                    // && binds tighter than ||, so either positive value above B/2 raises the
                    // error. For example, with B 32 the limit is 16: a half flat inner bottom of
                    // 17 raises it, while 15 with a hold half breadth of 0 does not.
                    if (m_halfFlatInnerBottom.Value > 0 && m_halfFlatInnerBottom.Value > (m_mouldedBreadth.Value / 2)
                        || m_halfBreadthofCargoHold.Value > 0
                        && m_halfBreadthofCargoHold.Value > (m_mouldedBreadth.Value / 2))
                    {
                        var errMessage = GetConfigurationValue("G00301");
                        CsrsValidationError err = CsrsValidationError.CreateErrorInfo(
                            m_mouldedBreadth.ItemName() + "B2",
                            m_halfFlatInnerBottom.DisplayFieldName + " / " + m_halfBreadthofCargoHold.DisplayFieldName,
                            errMessage, "PrincipleParticularsModel");
                        // The shared error is keyed by the breadth name plus "B2". Every
                        // half-breadth and hopper-width branch raises and clears this same key,
                        // whichever field was edited.
                        RaiseSharedError(err);
                    }
                    else
                    {
                        // Any one of the three values that passes the zero-or-negative check
                        // clears the shared error. For example, a half flat inner bottom of 10
                        // clears it even when the hold half breadth is still 0.
                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_halfFlatInnerBottom.Value) == "N0000")
                        {
                            ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_halfBreadthofCargoHold.Value) == "N0000")
                        {
                            ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_mouldedBreadth.Value) == "N0000")
                        {
                            ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                        }
                    }
                }
                else if ((CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.SelfPropelled
                          || CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.BargeCarrier)
                         && m_mouldedBreadth.Value > 0)
                {
                    // For SelfPropelled and BargeCarrier ships the hopper top width takes the
                    // place of the cargo hold half breadth. Other ship types skip the half-breadth
                    // check.
                    if (m_halfFlatInnerBottom.Value > 0 && m_halfFlatInnerBottom.Value > (m_mouldedBreadth.Value / 2)
                        || m_hopperTopWidth.Value > 0 && m_hopperTopWidth.Value > (m_mouldedBreadth.Value / 2))
                    {
                        var errMessage = GetConfigurationValue("G00301");
                        CsrsValidationError err = CsrsValidationError.CreateErrorInfo(
                            m_mouldedBreadth.ItemName() + "B2",
                            m_halfFlatInnerBottom.DisplayFieldName + " / " + m_hopperTopWidth.DisplayFieldName,
                            errMessage, "PrincipleParticularsModel");
                        RaiseSharedError(err);
                    }
                    else
                    {
                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_halfFlatInnerBottom.Value) == "N0000")
                        {
                            ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_hopperTopWidth.Value) == "N0000")
                        {
                            ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_mouldedBreadth.Value) == "N0000")
                        {
                            ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                        }
                    }
                }
            }
            else if (String.Compare(key, m_mouldedDepth.ItemName()) == 0)
            {
                // Depth first gets its zero or justification entry. The comparison with the
                // draughts below may then replace it.
                if (m_mouldedDepth.Value == 0)
                {
                    var errMessage = GetConfigurationValue("G00012");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_mouldedDepth.ItemName(),
                        m_mouldedDepth.DisplayFieldName, errMessage, "PrincipleParticularsModel");
                }
                else if (m_mouldedDepth.IsDefined())
                {
                    var ruleMessage = GetConfigurationValue("R0002");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_mouldedDepth.ItemName(), null, ruleMessage,
                        "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
                }

                // For NonSelfPropelled ships, depth must exceed the scantling, minimum design
                // ballast and heavy ballast draughts. For example, D 20 with Tsc 20 fails, while D
                // 20 with Tsc 12, TBALH 8 and a minimum design draught of 6 passes.
                if (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled
                    && m_mouldedDepth.Value > 0)
                {
                    if (m_mouldedDepth.Value <= m_tSc.Value
                        || m_mouldedDepth.Value <= m_minDesignBalDraught.Value
                        || m_mouldedDepth.Value <= m_tBalH.Value)
                    {
                        var depthError = GetConfigurationValue("G00114");
                        // The display name gets an <S>-tagged prefix, while the message has both
                        // "<S >" and "<S>" tags and "</S>" stripped.
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_mouldedDepth.ItemName(),
                            "<S>The value entered for </S>" + m_mouldedDepth.DisplayFieldName,
                            depthError.Replace("<S >", "").Replace("<S>", "").Replace("</S>", ""),
                            "PrincipleParticularsModel");
                    }
                    else
                    {
                        // Once depth exceeds the draughts, the ordering errors raised while those
                        // draughts were edited are cleared, but only for draughts that pass the
                        // zero-or-negative check.
                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_tSc.Value) == "N0000")
                        {
                            m_tSc.ClearError();
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_minDesignBalDraught.Value) == "N0000")
                        {
                            m_minDesignBalDraught.ClearError();
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_tBalH.Value) == "N0000")
                        {
                            m_tBalH.ClearError();
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_mouldedDepth.Value) == "N0000")
                        {
                            m_mouldedDepth.ClearError();
                        }
                    }
                }
                else if ((CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.SelfPropelled
                          || CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.BargeCarrier)
                         && m_mouldedDepth.Value > 0)
                {
                    // The heavy ballast draught is left out for these two ship types. An empty
                    // minimum design draught compares false, so it never trips this test.
                    if (m_mouldedDepth.Value <= m_tSc.Value
                        || m_mouldedDepth.Value <= m_minDesignBalDraught.Value)
                    {
                        var depthError = GetConfigurationValue("G00114");
                        // Unlike the NonSelfPropelled branch, this message and display name are
                        // passed without tag handling.
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_mouldedDepth.ItemName(),
                            "The value entered for " + m_mouldedDepth.DisplayFieldName, depthError,
                            "PrincipleParticularsModel");
                    }
                    else
                    {
                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_tSc.Value) == "N0000")
                        {
                            m_tSc.ClearError();
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_minDesignBalDraught.Value) == "N0000")
                        {
                            m_minDesignBalDraught.ClearError();
                        }

                        if (GenericFieldValidators.ValidateForZeroOrNegative(m_mouldedDepth.Value) == "N0000")
                        {
                            m_mouldedDepth.ClearError();
                        }
                    }
                }
            }
            else if (String.Compare(key, m_tSc.ItemName()) == 0)
            {
                // Zero and positive are exclusive, so at most one of the two errors here is set.
                if (m_tSc.Value == 0)
                {
                    var errMessage = GetConfigurationValue("G00012");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_tSc.ItemName(), m_tSc.DisplayFieldName,
                        errMessage, "PrincipleParticularsModel");
                }

                // The scantling draught must stay below depth. For example, Tsc 21 with D 20 gives
                // the G00106-keyed error, and so does Tsc 20.
                if (m_tSc.Value > 0 && m_tSc.Value >= m_mouldedDepth.Value)
                {
                    var maxDserror = GetConfigurationValue("G00106");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_tSc.ItemName(),
                        "<S>The value entered for </S>" + m_tSc.DisplayFieldName,
                        maxDserror.Replace("<S >", "").Replace("<S>", "").Replace("</S>", ""),
                        "PrincipleParticularsModel");
                }

                // The depth error is cleared here because editing the draught can settle the
                // ordering that the depth branch reported.
                if (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
                {
                    if (m_mouldedDepth.Value > m_tSc.Value && m_mouldedDepth.Value > m_tBalH.Value
                        && m_mouldedDepth.Value > m_minDesignBalDraught.Value)
                    {
                        m_mouldedDepth.ClearError();
                    }
                }
                else if (m_mouldedDepth.Value > m_tSc.Value && m_mouldedDepth.Value > m_minDesignBalDraught.Value)
                {
                    // Applies to every ship type other than NonSelfPropelled, and leaves out the
                    // heavy ballast draught.
                    m_mouldedDepth.ClearError();
                }
            }
            else if (String.Compare(key, m_minDesignBalDraught.ItemName()) == 0
                     && (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.BargeCarrier
                         || CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.SelfPropelled))
            {
                // For BargeCarrier and SelfPropelled ships, three checks run in turn and a later
                // match replaces an earlier error. An empty value fails only the HasValue test,
                // because both the == 0 and > 0 tests compare false.
                if (m_minDesignBalDraught.Value == 0)
                {
                    // objDataAttribute is the attribute found from the key, so this path relies on
                    // that lookup succeeding.
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(objDataAttribute.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(objDataAttribute.ItemName(),
                        objDataAttribute.DisplayFieldName, errMessage, "PrincipleParticularsModel", false,
                        EnumErrorType.RuleBreakWithJustification);
                }

                if (!m_minDesignBalDraught.Value.HasValue)
                {
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(objDataAttribute.ItemName(),
                        objDataAttribute.DisplayFieldName, " cannot be empty.", "PrincipleParticularsModel", false,
                        EnumErrorType.RuleBreakWithJustification);
                }

                // Here the minimum design draught is bounded by depth. The NonSelfPropelled branch
                // below bounds it by the scantling draught instead.
                if (m_minDesignBalDraught.Value > 0 && m_minDesignBalDraught.Value >= m_mouldedDepth.Value)
                {
                    var maxDserror = GetConfigurationValue("G00106");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_minDesignBalDraught.ItemName(),
                        "<S>The value entered for </S>" + m_minDesignBalDraught.DisplayFieldName,
                        maxDserror.Replace("<S >", "").Replace("<S>", "").Replace("</S>", ""),
                        "PrincipleParticularsModel");
                }

                // The depth error is cleared only when depth exceeds both this draught and the
                // scantling draught. An empty value compares false here and keeps the depth error.
                if (m_mouldedDepth.Value > m_tSc.Value && m_mouldedDepth.Value > m_minDesignBalDraught.Value)
                {
                    m_mouldedDepth.ClearError();
                }
            }
            else if (String.Compare(key, m_minDesignBalDraught.ItemName()) == 0
                     && CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
            {
                // Same order as the branch above: zero, then empty, then a bound, with a later
                // match replacing an earlier error.
                if (m_minDesignBalDraught.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(objDataAttribute.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(objDataAttribute.ItemName(),
                        objDataAttribute.DisplayFieldName, errMessage, "PrincipleParticularsModel", false,
                        EnumErrorType.RuleBreakWithJustification);
                }

                if (!m_minDesignBalDraught.Value.HasValue)
                {
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(objDataAttribute.ItemName(),
                        objDataAttribute.DisplayFieldName, " cannot be empty.", "PrincipleParticularsModel", false,
                        EnumErrorType.RuleBreakWithJustification);
                }

                // The bound is the scantling draught, with the G00300-keyed message. For example,
                // Tsc 12 with a value of 12 fails, while 11.9 passes.
                if (m_minDesignBalDraught.Value > 0 && m_minDesignBalDraught.Value >= m_tSc.Value)
                {
                    var maxDserror = GetConfigurationValue("G00300");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_minDesignBalDraught.ItemName(),
                        "<S>The value entered for </S>" + m_minDesignBalDraught.DisplayFieldName,
                        maxDserror.Replace("<S >", "").Replace("<S>", "").Replace("</S>", ""),
                        "PrincipleParticularsModel");
                }

                // All three draughts must lie below depth before the depth error is cleared.
                if (m_mouldedDepth.Value > m_tSc.Value && m_mouldedDepth.Value > m_tBalH.Value
                    && m_mouldedDepth.Value > m_minDesignBalDraught.Value)
                {
                    m_mouldedDepth.ClearError();
                }
            }
            else if (String.Compare(key, m_tBalH.ItemName()) == 0
                     && CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
            {
                // Only NonSelfPropelled ships reach this branch. For other types no branch matches
                // this key, and the incoming error passes through.
                if (m_tBalH.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(objDataAttribute.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(objDataAttribute.ItemName(),
                        objDataAttribute.DisplayFieldName, errMessage, "PrincipleParticularsModel", false,
                        EnumErrorType.RuleBreakWithJustification);
                }

                // The heavy ballast draught must stay below the scantling draught. Equal values
                // fail.
                if (m_tBalH.Value > 0 && m_tBalH.Value >= m_tSc.Value)
                {
                    var maxDserror = GetConfigurationValue("G00300");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_tBalH.ItemName(),
                        "<S>The value entered for </S>" + m_tBalH.DisplayFieldName,
                        maxDserror.Replace("<S >", "").Replace("<S>", "").Replace("</S>", ""),
                        "PrincipleParticularsModel");
                }

                if (m_mouldedDepth.Value > m_tSc.Value && m_mouldedDepth.Value > m_tBalH.Value
                    && m_mouldedDepth.Value > m_minDesignBalDraught.Value)
                {
                    m_mouldedDepth.ClearError();
                }
            }
            else if (m_minDesignBalDraught != null && String.Compare(key, m_minDesignBalDraught.ItemName()) == 0)
            {
                // Reached only for ship types other than the three named in the earlier branches
                // for this key, which catch those types first.
                this.ValidateMinDesignBallast(ref ErrorInfo);
            }
            else if (m_minHeavyBalDraught != null && String.Compare(key, m_minHeavyBalDraught.ItemName()) == 0
                     && CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
            {
                // Only NonSelfPropelled ships check the minimum heavy ballast draught.
                this.ValidateMinHeavyDesignBallast(ref ErrorInfo);
            }
            else if (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled
                     && String.Compare(key, m_maxDensity.ItemName()) == 0)
            {
                // Only an exact zero is reported. A negative density passes this branch.
                if (m_maxDensity.Value == 0)
                {
                    var message = GenericFieldValidators.ValidateForZeroOrNegative(m_maxDensity.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_maxDensity.ItemName(), "Maximum Cargo Density",
                        message, "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_emBalLoading.ItemName()) == 0)
            {
                // Applies to every ship type except NonSelfPropelled.
                if (CsrsFrameworkHelper.GetCurrentShip().ShipType != ShipType.NonSelfPropelled)
                {
                    if (!m_emBalLoading.IsDefined())
                    {
                        var errMessage = GetConfigurationValue("G0006");
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_emBalLoading.ItemName(),
                            m_emBalLoading.DisplayFieldName, errMessage, this.GetType().Name);
                    }
                    else if (!m_emBalLoading.Value)
                    {
                        // The emergency draught branch runs only while this flag is true. Clearing
                        // its error here stops a stale entry from staying once the flag is turned
                        // off.
                        this.m_emergencyBalDraught.ClearError();
                    }
                }
            }
            else if (String.Compare(key, m_camber.ItemName()) == 0)
            {
                // Camber, bilge radius and double bottom height are checked on every ship type,
                // and only against an exact zero.
                if (m_camber.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_camber.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_camber.ItemName(),
                        m_camber.DisplayFieldName, errMessage, "PrincipleParticularsModel", false,
                        EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_bilgeRadius.ItemName()) == 0)
            {
                if (m_bilgeRadius.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_bilgeRadius.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_bilgeRadius.ItemName(),
                        m_bilgeRadius.DisplayFieldName, errMessage, "PrincipleParticularsModel", false,
                        EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_doubleBottomHeight.ItemName()) == 0)
            {
                if (m_doubleBottomHeight.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_doubleBottomHeight.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_doubleBottomHeight.ItemName(),
                        m_doubleBottomHeight.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_halfFlatInnerBottom.ItemName()) == 0)
            {
                // Checked on every ship type. Both the zero test and the half-breadth test below
                // can match, one as an entry and one as the shared error.
                if (m_halfFlatInnerBottom.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_halfFlatInnerBottom.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_halfFlatInnerBottom.ItemName(),
                        m_halfFlatInnerBottom.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }

                // For example, with B 30 the limit is 15, so 15 passes and 15.5 raises the shared
                // error.
                if (m_halfFlatInnerBottom.Value > 0 &&
                    m_halfFlatInnerBottom.Value > (m_mouldedBreadth.Value / 2))
                {
                    var errMessage = GetConfigurationValue("G00301");
                    CsrsValidationError err = CsrsValidationError.CreateErrorInfo(
                        m_mouldedBreadth.ItemName() + "B2",
                        m_halfFlatInnerBottom.DisplayFieldName, errMessage, "PrincipleParticularsModel");
                    RaiseSharedError(err);
                }
                else
                {
                    // Either value passing the zero-or-negative check clears the shared error,
                    // even if the other half-breadth field still exceeds B/2.
                    if (GenericFieldValidators.ValidateForZeroOrNegative(m_halfFlatInnerBottom.Value) == "N0000")
                    {
                        ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                    }

                    if (GenericFieldValidators.ValidateForZeroOrNegative(m_mouldedBreadth.Value) == "N0000")
                    {
                        ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                    }
                }
            }
            else if (String.Compare(key, m_halfBreadthofCargoHold.ItemName()) == 0
                     && CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
            {
                // Only NonSelfPropelled ships check the hold half breadth. It feeds the same
                // shared "B2" key as the other half-breadth checks.
                if (m_halfBreadthofCargoHold.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_halfBreadthofCargoHold.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_halfBreadthofCargoHold.ItemName(),
                        m_halfBreadthofCargoHold.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }

                if (m_halfBreadthofCargoHold.Value > 0
                    && m_halfBreadthofCargoHold.Value > (m_mouldedBreadth.Value / 2))
                {
                    var errMessage = GetConfigurationValue("G00301");
                    CsrsValidationError err = CsrsValidationError.CreateErrorInfo(
                        m_mouldedBreadth.ItemName() + "B2",
                        m_halfBreadthofCargoHold.DisplayFieldName, errMessage, "PrincipleParticularsModel");
                    RaiseSharedError(err);
                }
                else
                {
                    if (GenericFieldValidators.ValidateForZeroOrNegative(m_halfBreadthofCargoHold.Value) == "N0000")
                    {
                        ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                    }

                    if (GenericFieldValidators.ValidateForZeroOrNegative(m_mouldedBreadth.Value) == "N0000")
                    {
                        ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                    }
                }
            }
            else if (String.Compare(key, m_volHatchCoaming.ItemName()) == 0
                     && CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
            {
                // Hatch coaming volume and hold length are checked only for NonSelfPropelled
                // ships, and only against zero.
                if (m_volHatchCoaming.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_volHatchCoaming.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_volHatchCoaming.ItemName(),
                        m_volHatchCoaming.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_lengthofHold.ItemName()) == 0
                     && CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.NonSelfPropelled)
            {
                if (m_lengthofHold.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_lengthofHold.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_lengthofHold.ItemName(),
                        m_lengthofHold.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_shearCentre.ItemName()) == 0
                     && (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.BargeCarrier
                         || CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.SelfPropelled))
            {
                // Only for BargeCarrier and SelfPropelled ships, and only against zero.
                if (m_shearCentre.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_shearCentre.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_shearCentre.ItemName(),
                        m_shearCentre.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_corrugationDepth.ItemName()) == 0
                     && CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.SelfPropelled)
            {
                // Only SelfPropelled ships check the corrugation depth.
                if (m_corrugationDepth.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_corrugationDepth.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_corrugationDepth.ItemName(),
                        m_corrugationDepth.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }
            }
            else if (String.Compare(key, m_hopperTopWidth.ItemName()) == 0
                     && (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.BargeCarrier
                         || CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.SelfPropelled))
            {
                // Only for BargeCarrier and SelfPropelled ships. A width above half the breadth
                // raises the shared "B2" error.
                if (m_hopperTopWidth.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_hopperTopWidth.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_hopperTopWidth.ItemName(),
                        m_hopperTopWidth.DisplayFieldName, errMessage, "PrincipleParticularsModel",
                        false, EnumErrorType.RuleBreakWithJustification);
                }

                if (m_hopperTopWidth.Value > 0 && m_hopperTopWidth.Value > (m_mouldedBreadth.Value / 2))
                {
                    var errMessage = GetConfigurationValue("G00301");
                    CsrsValidationError err =
                        CsrsValidationError.CreateErrorInfo(m_mouldedBreadth.ItemName() + "B2",
                            m_hopperTopWidth.DisplayFieldName, errMessage, "PrincipleParticularsModel");
                    RaiseSharedError(err);
                }
                else
                {
                    if (GenericFieldValidators.ValidateForZeroOrNegative(m_hopperTopWidth.Value) == "N0000")
                    {
                        ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                    }

                    if (GenericFieldValidators.ValidateForZeroOrNegative(m_mouldedBreadth.Value) == "N0000")
                    {
                        ClearSharedError(m_mouldedBreadth.ItemName() + "B2");
                    }
                }
            }
            else if (String.Compare(key, m_emergencyBalDraught.ItemName()) == 0
                     && (CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.BargeCarrier
                         || CsrsFrameworkHelper.GetCurrentShip().ShipType == ShipType.SelfPropelled)
                     && m_emBalLoading.Value)
            {
                // Reached only while emergency ballast loading is true. The check uses the zero
                // entry first, and the bound below may replace it.
                if (m_emergencyBalDraught.Value == 0)
                {
                    var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_emergencyBalDraught.Value);
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_emergencyBalDraught.ItemName(),
                        m_emergencyBalDraught.DisplayFieldName, errMessage,
                        "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
                }

                // A strict greater-than is used here, unlike the >= used for the other draughts.
                // With Tsc 12, an emergency draught of 12 passes and 12.1 fails, and the message
                // is passed without tag handling.
                if (m_emergencyBalDraught.Value > 0 && m_emergencyBalDraught.Value > m_tSc.Value)
                {
                    var maxDserror = GetConfigurationValue("G00300");
                    ErrorInfo = CsrsValidationError.CreateErrorInfo(m_emergencyBalDraught.ItemName(),
                        "The value entered for " + m_emergencyBalDraught.DisplayFieldName,
                        maxDserror, "PrincipleParticularsModel");
                }
            }
            else if (String.Compare(key, m_fatigue.ItemName()) == 0 && m_fatigue.Value < 25)
            {
                // The value is part of the branch condition, so a fatigue life of 25 or more skips
                // this branch and leaves the incoming error as it is. For example, 20 years raises
                // the G00302-keyed error.
                var errMessage = GetConfigurationValue("G00302");
                ErrorInfo = CsrsValidationError.CreateErrorInfo(m_fatigue.ItemName(), m_fatigue.DisplayFieldName,
                    errMessage, "PrincipleParticularsModel");
            }

            // Receives whichever error was assigned last, or the caller's own if no branch set
            // one. Shared errors were raised or cleared separately above.
            return RaiseErrorEvents(key, ErrorInfo);
        }

        /// <summary>
        /// Assigns through ref, so the caller's ErrorInfo holds the last match.
        /// </summary>
        private void ValidateMinDesignBallast(ref CsrsValidationError ErrorInfo)
        {
            // An empty value compares false with 0, so this entry is skipped.
            if (this.m_minDesignBalDraught.Value == 0)
            {
                var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_minDesignBalDraught.Value);
                ErrorInfo = CsrsValidationError.CreateErrorInfo(m_minDesignBalDraught.ItemName(),
                    m_minDesignBalDraught.DisplayFieldName, errMessage
                    , "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
            }

            if (Convert.ToDouble(this.m_minDesignBalDraught.Value) > 0
                && Convert.ToDouble(this.m_minDesignBalDraught.Value) >= Convert.ToDouble(this.m_tSc.Value))
            {
                var maxDserror = GetConfigurationValue("G00300");
                ErrorInfo = CsrsValidationError.CreateErrorInfo(m_minDesignBalDraught.ItemName(),
                    "<S>The value entered for </S>" + m_minDesignBalDraught.DisplayFieldName,
                    maxDserror.Replace("<S >", "").Replace("<S>", "").Replace("</S>", ""),
                    "PrincipleParticularsModel");
            }
        }

        private void ValidateMinHeavyDesignBallast(ref CsrsValidationError ErrorInfo)
        {
            // This draught is not nullable, so the conversion never meets an empty value.
            if (Convert.ToDouble(this.m_minHeavyBalDraught.Value) == 0)
            {
                var errMessage = GenericFieldValidators.ValidateForZeroOrNegative(m_minHeavyBalDraught.Value);
                ErrorInfo = CsrsValidationError.CreateErrorInfo(m_minHeavyBalDraught.ItemName(),
                    m_minHeavyBalDraught.DisplayFieldName,
                    errMessage, "PrincipleParticularsModel", false, EnumErrorType.RuleBreakWithJustification);
            }

            // The bound is the scantling draught, with equal values failing as for the minimum
            // design draught.
            if (Convert.ToDouble(this.m_minHeavyBalDraught.Value) > 0
                && Convert.ToDouble(this.m_minHeavyBalDraught.Value) >= Convert.ToDouble(this.m_tSc.Value))
            {
                var maxDserror = GetConfigurationValue("G00300");
                ErrorInfo = CsrsValidationError.CreateErrorInfo(m_minHeavyBalDraught.ItemName(),
                    "<S>The value entered for </S>" + m_minHeavyBalDraught.DisplayFieldName,
                    maxDserror.Replace("<S >", "").Replace("<S>", "").Replace("</S>", ""),
                    "PrincipleParticularsModel");
            }
        }


        private void ValidateGrabWeight(ref CsrsValidationError ErrorInfo)
        {
            var rawdblValue = RuleLength.Value;
            if (BCNotation.Value == EnumClassNotation.Hull || BCNotation.Value == EnumClassNotation.HullAndMachinery)
            {
                if (rawdblValue >= 250)
                {
                    var mwv = new MinValueValidation(35);
                    var minimumRudderSize =
                        mwv.Validate(GrabWeight.Value);
                    if (minimumRudderSize != "N0000")
                    {
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_GrabWeight.ItemName(),
                            m_GrabWeight.DisplayFieldName,
                            minimumRudderSize, this.GetType().Name, true);
                        return;
                    }
                }
                else if (rawdblValue >= 200 && rawdblValue < 250)
                {
                    var mwv = new MinValueValidation(30);
                    var minimumRudderSize =
                        mwv.Validate(GrabWeight.Value);
                    if (minimumRudderSize != "N0000")
                    {
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_GrabWeight.ItemName(),
                            m_GrabWeight.DisplayFieldName,
                            minimumRudderSize, this.GetType().Name, true);
                        return;
                    }
                }
                else if (rawdblValue < 200)
                {
                    var mwv = new MinValueValidation(20);
                    var minimumRudderSize =
                        mwv.Validate(GrabWeight.Value);
                    if (minimumRudderSize != "N0000")
                    {
                        ErrorInfo = CsrsValidationError.CreateErrorInfo(m_GrabWeight.ItemName(),
                            m_GrabWeight.DisplayFieldName, minimumRudderSize,
                            this.GetType().Name, true);
                    }
                }

            }
        }

        // Addition for Req 17231
        private void RegisterStage2Properties()
        {
            // Must match the constructor's collection name, because both registration batches take
            // labels from it.
            string m_sCollectionname = "Csrs.Resources.PrincipleParticulars";

            //These 3 are used for BC Requirements
            m_minDesignBalDraught = RegisterNewProperty<double?>("MinDesignBalDraught",
                ValidateData, GetConfigurationValue("Min_Design_Ballast_Draught", m_sCollectionname), false, null,
                EnumInputType.RuleInput);
            // Not nullable, unlike the minimum design draught, so an unset field reads as 0 and
            // hits the zero check.
            m_minHeavyBalDraught = RegisterNewProperty<double>("MinHeavyBalDraught",
                ValidateData, GetConfigurationValue("Min_Hvy_Ballast_Draught", m_sCollectionname), false, null,
                EnumInputType.RuleInput);
            m_emergencyBalDraught = RegisterNewProperty<double>("EmergencyBalDraught",
                ValidateData, GetConfigurationValue("tbalEmergencyLabel", m_sCollectionname), true, null,
                EnumInputType.RuleInput);

            // These four take literal display texts and have no branch in ValidateObject.
            m_isMultiPort = RegisterNewProperty<bool>("IsMultiport", ValidateData,
                "IsMultiport", false, null, EnumInputType.RuleInput);
            m_angleofReposeLightCargo = RegisterNewProperty<int>("AngleOfReposeLightCargo",
                ValidateData, "AngleOfReposeLightCargo", false, null, EnumInputType.RuleInput);
            m_angleofReposeHeavyCargo = RegisterNewProperty<int>("AngleOfReposeHeavyCargo",
                ValidateData, "AngleOfReposeHeavyCargo", false, null, EnumInputType.RuleInput);
            m_isCrossTie = RegisterNewProperty<bool>("IsCrossTie", ValidateData,
                "IsCrossTie", false, null, EnumInputType.RuleInput);
            // Its display text is the literal field name. The density error in ValidateObject
            // supplies its own display name.
            m_maxDensity = RegisterNewProperty<double>("MaxDensity", ValidateData, "MaxDensity", true, null,
                EnumInputType.RuleInput);

            // The configured labels below come from the same collection as the first batch.
            m_camber = RegisterNewProperty<double>("Camber", ValidateData,
                GetConfigurationValue("Camber", m_sCollectionname),
                true, null, EnumInputType.RuleInput);
            m_bilgeRadius = RegisterNewProperty<double>("BilgeRadius", ValidateData, GetConfigurationValue("BilgeRadius",
                    m_sCollectionname),
                true, null, EnumInputType.RuleInput);
            m_gunwaleRadius = RegisterNewProperty<double>("GunwaleRadius", ValidateData, "GunwaleRadius",
                true, null, EnumInputType.RuleInput);
            m_doubleBottomHeight = RegisterNewProperty<double>("DoubleBottomHeight", ValidateData,
                GetConfigurationValue("hdbLabel", m_sCollectionname), true, null, EnumInputType.RuleInput);
            m_halfFlatInnerBottom = RegisterNewProperty<double>("HalfFlatInnerBottom", ValidateData,
                GetConfigurationValue("BibLabel", m_sCollectionname), true, null, EnumInputType.RuleInput);
            m_halfBreadthofCargoHold = RegisterNewProperty<double>("HalfBreadthofCargoHold", ValidateData,
                GetConfigurationValue("BhLabel", m_sCollectionname), true, null, EnumInputType.RuleInput);
            m_hopperTopheight = RegisterNewProperty<double>("HopperTopheight", ValidateData, "HopperTopheight", true, null,
                EnumInputType.RuleInput);
            m_hopperTopWidth = RegisterNewProperty<double>("HopperTopWidth", ValidateData,
                GetConfigurationValue("hopperTopWidthLabel", m_sCollectionname), true, null, EnumInputType.RuleInput);
            m_topsideBottomHeight = RegisterNewProperty<double>("TopsideBottomHeight", ValidateData,
                "TopsideBottomHeight", true, null, EnumInputType.RuleInput);
            m_shearCentre = RegisterNewProperty<double>("ShearCentre", ValidateData,
                GetConfigurationValue("shearCenterLabel", m_sCollectionname), true, null, EnumInputType.RuleInput);
            m_volHatchCoaming = RegisterNewProperty<double>("VolHatchCoaming", ValidateData,
                GetConfigurationValue("hatchCoamingVolumeLabel", m_sCollectionname), true, null,
                EnumInputType.RuleInput);
            m_lengthofHold = RegisterNewProperty<double>("LengthofHold", ValidateData,
                GetConfigurationValue("holdLengthLabel", m_sCollectionname), true, null,
                EnumInputType.RuleInput);
            // Shaded area has a literal display text and no branch in ValidateObject.
            m_shadedArea = RegisterNewProperty<double>("ShadedArea", ValidateData, "ShadedArea", true, null,
                EnumInputType.RuleInput);

            // The corrugation depth is validated only for SelfPropelled ships.
            m_corrugationDepth = RegisterNewProperty<double>("CorrugationDepth", ValidateData,
                GetConfigurationValue("depthOfCorrugationLabel", m_sCollectionname), true,
                null, EnumInputType.RuleInput);
        }

        /// <summary>The cargo tanks' scantling draught and the draught Tc the load case control takes as symbols.</summary>
        public DataAttribute<double?> BulkCargoInterTankDensity { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double> lcap { get; set; } = new DataAttribute<double>(0.0);

        /// <summary>The shear force view model's name (BasicData): the frame spacing rows of the frame table.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<FrameSpacing> Spacing => FrameTableModel.Instance.FrameSpacing;
        /// <summary>The shear force view's names (BasicData): the aft and fore perpendiculars' distances from the aft end.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double Aft => AEToAPDist.Value;
        /// <summary>
        /// For example, with an AE-to-AP distance of 5 and an LPP of 200, Aft reads 5 and Fore
        /// reads 205. ForePerpendicular, by contrast, counts from the AP and reads 200.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public double Fore => AEToAPDist.Value + LengthBetweenPerpendiculars.Value;
        /// <summary>The particulars and the ship's class notation, as the compartment screen reads them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public PrincipleParticularsModel PrincipleParticular => this;
        /// <summary>
        /// Reads the attribute's current value, so it starts as Hull from the constructor default.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public EnumClassNotation ClassNotation => BCNotation.Value;
        /// <summary>The place the compartment points' X from the AP is counted from: the AP (as AftPerpendicular).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double> BrowPos => new DataAttribute<double>(AftPerpendicular);
        /// <summary>The double bottom height (the ultimate strength's double bottom factor reads it).</summary>
        [Newtonsoft.Json.JsonIgnore] public double Ds => DoubleBottomHeight.Value;
        /// <summary>The moulded depth D (m; the project's when this copy holds none), the ultimate strength's neutral axis search steps by D / 20.</summary>
        public double ReH() => MouldedDepth.Value > 0 ? MouldedDepth.Value : CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.PrincipleParticularsModel?.MouldedDepth.Value ?? 0.0;
        /// <summary>
        /// Returns this same instance, so reads through it see the live attributes.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public PrincipleParticularsModel PrincipleProperties => this;
        /// <summary>Whether the ship is a wet deck vessel (its double bottom factor differs); not unless set.</summary>
        public bool IsWetDeckVessel { get; set; }
    }

    /// <summary>
    /// The ship type as the section and bulkhead checks read it from the principal particulars
    /// (an extension, so that ShipType inside the model still names the enumeration).
    /// </summary>
    public static class PrincipleParticularsShipType
    {
        /// <summary>
        /// The ship type of the project, as the rules take it: both double hull oil tanker kinds
        /// are DHOT.
        /// </summary>
        public static ShipType ShipType(this PrincipleParticularsModel model)
        {
            // The Root is resolved on every call, so the result follows the open project.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // Falls back to None when the Root, its project, the ship type attribute or its value
            // is missing.
            ShipType shipType = root?.ProjectModel?.ShipType?.Value ?? Csrs.Common.CommonEntities.Enumeration.ShipType.None;
            // Both double hull oil tanker variants fold into DHOT, and other types pass through
            // unchanged. For example, DHOTWithCorr returns DHOT.
            return shipType == Csrs.Common.CommonEntities.Enumeration.ShipType.DHOTWithCorr || shipType == Csrs.Common.CommonEntities.Enumeration.ShipType.DHOTWithoutCorr
                ? Csrs.Common.CommonEntities.Enumeration.ShipType.DHOT : shipType;
        }
    }

    /// <summary>The ship's class notation under the names of a classification society's scheme.</summary>
    public static class EnumClassNotationSchemes
    {
        /// <summary>
        /// An extension block that adds a read-only property to the notation enumeration. The
        /// property returns the notation unchanged.
        /// </summary>
        extension(EnumClassNotation notation)
        {
            /// <summary>The notation as that society's scheme names it: the program keeps one scheme, so the notation itself.</summary>
            public EnumClassNotation BureauVeritas => notation;
        }
    }
}
