/*
 * Defines containers for hull girder ultimate strength results: a model holding the element lists,
 * per-scenario summaries and the moment-curvature table, the plate details of an element, the
 * per-scenario summary of factors and moments, and small wrappers the curvature steps read. Most
 * values sit in DataAttribute or NDataAttribute objects registered with BaseItem in constructors,
 * while the plain dictionaries and lists start null, apart from Residual. JSON-ignored aliases
 * forward to the stored members under other names, so each value has one stored copy and writing
 * through an alias changes it. The ElementCalcOutput family reaches its owner's tables through
 * delegates instead of holding them.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Result container for one run: Summary keys a summary by design load scenario, the three
    /// lists hold the stiffener, stiffened plate and hard corner elements, and Accept hands the
    /// whole model to a rule calculator.
    /// </summary>
    [Serializable]
    public class UltimateResidualModel : BaseItem
    {
        /// <summary>
        /// Null until assigned; a lookup of a scenario that was never added throws
        /// KeyNotFoundException, so readers should check with TryGetValue or ContainsKey.
        /// </summary>
        private Dictionary<EnumDesignLoadScenario, UltimateResidualSummary> m_summary;
        private UltimateResidualSummary m_scenarioBSummary;

        private ObservableCollectionExtention<OrdStiffElementModel> m_ordStiffEleList;
        private ObservableCollectionExtention<StiffPlateElementModel> m_stiffPlateList;
        private ObservableCollectionExtention<HardCornerElement> m_hardCornerStiffEleList;
        private Dictionary<double, double> m_stressRelativeStrain;


        /// <summary>
        /// A new model therefore has no elements, summaries or strain table until they are
        /// assigned.
        /// </summary>
        public UltimateResidualModel()
        {
            m_summary = null;
            m_ordStiffEleList = null;
            m_stiffPlateList = null;
            m_hardCornerStiffEleList = null;
            m_scenarioBSummary = null;
            m_stressRelativeStrain = null;
        }

        #region "Public Properties"

        /// <summary>
        /// Setters store the caller's object itself, not a copy, so later changes through either
        /// reference are shared.
        /// </summary>
        public Dictionary<EnumDesignLoadScenario, UltimateResidualSummary> Summary
        {
            get { return m_summary; }
            set { m_summary = value; }
        }

        public ObservableCollectionExtention<OrdStiffElementModel> OrdStiffEleList
        {
            get { return m_ordStiffEleList; }
            set { m_ordStiffEleList = value; }
        }

        public ObservableCollectionExtention<StiffPlateElementModel> StiffPlateEleList
        {
            get { return m_stiffPlateList; }
            set { m_stiffPlateList = value; }
        }

        public ObservableCollectionExtention<HardCornerElement> HardCornerStiffEleList
        {
            get { return m_hardCornerStiffEleList; }
            set { m_hardCornerStiffEleList = value; }
        }

        /// <summary>
        /// An UltimateResidualSummary held apart from the Summary dictionary; ScenarioB further
        /// down is an UltimateScenarioItem, a separate store.
        /// </summary>
        public UltimateResidualSummary ScenarioBSummary
        {
            get { return m_scenarioBSummary; }
            set { m_scenarioBSummary = value; }
        }

        public Dictionary<double, double> StressRelativeStrain
        {
            get { return m_stressRelativeStrain; }
            set { m_stressRelativeStrain = value; }
        }

        #endregion "Public Properties"


        #region "Public Methods"
        /// <summary>
        /// Double dispatch: the calculator's Visit overload for UltimateResidualModel runs with
        /// this model, so the calculation lives in the calculator; a null calculator throws
        /// NullReferenceException.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Visit(this);
        }

        // The names the hull girder ultimate strength pieces (017) give the three element lists.
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<OrdStiffElementModel> OrdStiffElements => OrdStiffEleList;
        /// <summary>
        /// Every alias here forwards to one of the three lists and has no storage of its own;
        /// HardCornerList is the only alias with a setter.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<OrdStiffElementModel> StiffenerElements => OrdStiffEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<OrdStiffElementModel> StiffElementModels => OrdStiffEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<StiffPlateElementModel> StiffPlateElements => StiffPlateEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<StiffPlateElementModel> StiffenedPlateElementList => StiffPlateEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<HardCornerElement> HardCornerElements => HardCornerStiffEleList;
        /// <summary>
        /// Assigning it replaces HardCornerStiffEleList, which every hard corner alias then
        /// returns.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<HardCornerElement> HardCornerList { get => HardCornerStiffEleList; set => HardCornerStiffEleList = value; }
        #endregion " Public Methods"


        /// <summary>
        /// The hull girder's moment-curvature curve of the incremental-iterative method: the vertical
        /// bending moment at each curvature (the ultimate/residual chart). Hogging moments are positive.
        /// </summary>
        public Dictionary<double, double> Residual { get; set; } = new Dictionary<double, double>();
        /// <summary>
        /// Both names return the same dictionary instance as Residual, which starts empty, so they
        /// return null only after Residual is set to null.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Dictionary<double, double> curvatureUMD => Residual;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<double, double> UltimateMomentByCurvature => Residual;
        /// <summary>
        /// Replaces Residual with the given dictionary itself rather than copying entries; passing
        /// null makes curvatureUMD and UltimateMomentByCurvature return null.
        /// </summary>
        public void setUltimteResidualdata(Dictionary<double, double> data) => Residual = data;
        /// <summary>
        /// More read-only names for the three element lists, again sharing their storage.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<OrdStiffElementModel> StiffenerList => OrdStiffEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<OrdStiffElementModel> ordStiffElementModel => OrdStiffEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<StiffPlateElementModel> StiffenedPanelList => StiffPlateEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<StiffPlateElementModel> stiffPlateElementModel => StiffPlateEleList;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<HardCornerElement> hardCorner => HardCornerStiffEleList;
        /// <summary>The summary of design load scenario B (the seagoing ultimate strength check).</summary>
        public UltimateScenarioItem ScenarioB { get; set; }
    }

    /// <summary>
    /// One plate's geometry and material: breadth S, thickness, start and end Y/Z coordinates,
    /// yield stress Reh and an EPP id, each a registered DataAttribute, plus sectional properties
    /// kept in a plain field.
    /// </summary>
    [Serializable]
    public class PlateDetails: BaseItem
    {
        /// <summary>The plate as the ultimate strength's sectional properties read it: its EPP, its two ends and its flange panel properties.</summary>
        [Newtonsoft.Json.JsonIgnore] public PanelPlate panelPlateDetail => new PanelPlate(this);
        // The names the ultimate strength's plate details (017 HullGirderUltimateStrength.ThicknessAndYield, .HardCornerPlateDetails) give the plate: its EPP, length (its breadth S), yield stress and thickness.
        [Newtonsoft.Json.JsonIgnore] public int EPPID { get => EppId.Value; set => EppId.Value = value; }
        /// <summary>
        /// Length and PlateWidth both read S, and only Length can write it; Distance reads
        /// Thickness, and Plate reads and writes Reh, so none of these is a separate stored value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double Length { get => S.Value; set => S.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double PlateWidth => S.Value;
        [Newtonsoft.Json.JsonIgnore] public double Distance => Thickness.Value;
        [Newtonsoft.Json.JsonIgnore] public double Plate { get => Reh.Value; set => Reh.Value = value; }

        /// <summary>
        /// Live view of a PlateDetails: each property reads the plate's current attribute values at
        /// call time, and FlangePlateSectionalProperty writes through to the plate.
        /// panelPlateDetail builds a new wrapper on every read, but all wrappers see the same
        /// plate.
        /// </summary>
        public class PanelPlate
        {
            readonly PlateDetails m_plate;
            /// <summary>
            /// The plate is stored without a null check; with null, the first property access
            /// throws NullReferenceException.
            /// </summary>
            public PanelPlate(PlateDetails plate) { m_plate = plate; }
            public int PlateID => m_plate.EppId.Value;
            public double StartY => m_plate.StartY.Value;
            public double StartZ => m_plate.StartZ.Value;
            public double EndY => m_plate.EndY.Value;
            public double EndZ => m_plate.EndZ.Value;
            public SectionalProperties FlangePlateSectionalProperty { get => m_plate.SectionalProperty; set => m_plate.SectionalProperty = value; }
        }

        #region Members

        private DataAttribute<int> m_eppId;
        private DataAttribute<double> m_s;
        private DataAttribute<double> m_thickness;
        private DataAttribute<double> m_startY;
        private DataAttribute<double> m_startZ;
        private DataAttribute<double> m_endY;
        private DataAttribute<double> m_endZ;
        private DataAttribute<double> m_reh;
        /// <summary>
        /// Not registered like the attributes above; it stays null until SectionalProperty or a
        /// PanelPlate sets it.
        /// </summary>
        private SectionalProperties m_sectionalProperty;
        #endregion

        #region Constructor

        // Constructor
        public PlateDetails()
        {
            // Each attribute is registered with ValidateData, empty label strings and
            // EnumInputType.Ignore, under a key equal to its property name.
            m_s = RegisterNewProperty<double>("S", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_thickness = RegisterNewProperty<double>("Thickness", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_startY = RegisterNewProperty<double>("StartY", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_startZ = RegisterNewProperty<double>("StartZ", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_endY = RegisterNewProperty<double>("EndY", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_endZ = RegisterNewProperty<double>("EndZ", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_reh = RegisterNewProperty<double>("Reh", ValidateData, string.Empty, string.Empty,
               EnumInputType.Ignore);

            m_eppId = RegisterNewProperty<int>("EppId", ValidateData, string.Empty, string.Empty,
               EnumInputType.Ignore);


        }

        #endregion



        #region Public Properties

        /// <summary>
        /// These setters swap the whole attribute object without registering it again; to change
        /// only the number, write S.Value, as the Length alias does.
        /// </summary>
        public DataAttribute<double> S
        {
            get
            {
                return m_s;
            }
            set
            {
                m_s = value;
            }
        }

        public DataAttribute<double> Thickness
        {
            get
            {
                return m_thickness;
            }
            set
            {
                m_thickness = value;
            }
        }

        public DataAttribute<double> StartY
        {
            get
            {
                return m_startY;
            }
            set
            {
                m_startY = value;
            }
        }

        public DataAttribute<double> StartZ
        {
            get
            {
                return m_startZ;
            }
            set
            {
                m_startZ = value;
            }
        }

        public DataAttribute<double> EndY
        {
            get
            {
                return m_endY;
            }
            set
            {
                m_endY = value;
            }
        }

        public DataAttribute<double> EndZ
        {
            get
            {
                return m_endZ;
            }
            set
            {
                m_endZ = value;
            }
        }

        public DataAttribute<double> Reh
        {
            get
            {
                return m_reh;
            }
            set
            {
                m_reh = value;
            }
        }

        public DataAttribute<int> EppId
        {
            get
            {
                return m_eppId;
            }
            set
            {
                m_eppId = value;
            }
        }

        /// <summary>
        /// The same object that PanelPlate.FlangePlateSectionalProperty reads and writes.
        /// </summary>
        public SectionalProperties SectionalProperty
        {
            get
            {
                return m_sectionalProperty;
            }
            set
            {
                m_sectionalProperty = value;
            }
        }

        #endregion
    }

    /// <summary>
    /// Per-scenario summary of the vertical bending check, holding sagging and hogging pairs of
    /// factors and moments plus four gamma factors, each an NDataAttribute created through
    /// RegisterNewNullProperty.
    /// </summary>
    [Serializable]
    public class UltimateResidualSummary : BaseItem
    {
        private NDataAttribute<double> m_yDBSag;
        private NDataAttribute<double> m_yDBHog;
        private NDataAttribute<double> m_yRSag;                      // Reducation factor for all hull girder loads for Buckling
        private NDataAttribute<double> m_yRHog;                      // Reducation factor for all hull girder loads for Buckling
        private NDataAttribute<double> m_yWSag;                      // Reducation factor for Lateral Pressure
        private NDataAttribute<double> m_yWHog;                      // Reducation factor for Lateral Pressure
        private NDataAttribute<double> m_permSWBMSag;                // Permissible Still Water B.M 
        private NDataAttribute<double> m_permSWBMHog;                // Permissible Still Water B.M 
        private NDataAttribute<double> m_verticalWBMSag;             // Vertical Wave Bending Moment
        private NDataAttribute<double> m_verticalWBMHog;             // Vertical Wave Bending Moment 
        private NDataAttribute<double> m_vWBMSag;              
        private NDataAttribute<double> m_vWBMHog;

        private NDataAttribute<double> m_verticalHullUltiBendiCapSag;
        private NDataAttribute<double> m_verticalHullUltiBendiCapHog;
        private NDataAttribute<double> m_hullCurvatureatUltimateSag;
        private NDataAttribute<double> m_hullCurvatureatUltimateHog;
        private NDataAttribute<double> m_muYSag;
        private NDataAttribute<double> m_muYHog;
        private NDataAttribute<double> m_mSWBMSag;
        private NDataAttribute<double> m_mSWBMHog;

        private NDataAttribute<double> m_yGammaS;                    // Still Water Partial Safety factor
        private NDataAttribute<double> m_yGammaR;                    // combination factors reduction of Hull girder loads
        private NDataAttribute<double> m_yGammaW;                    // Partial Safety Factor
        private NDataAttribute<double> m_yGammaM;

       


        
        /// <summary>
        /// Every attribute object is created here, so each property below returns a non-null
        /// attribute on a new summary unless a setter later replaces it with null.
        /// </summary>
        public UltimateResidualSummary()
        {
            m_yDBSag = RegisterNewNullProperty<double>("YDBSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yDBHog = RegisterNewNullProperty<double>("YDBHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yRSag = RegisterNewNullProperty<double>("YRSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yRHog = RegisterNewNullProperty<double>("YRHog", ValidateData, string.Empty, string.Empty,
               EnumInputType.Ignore);

            m_yWSag = RegisterNewNullProperty<double>("YWSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yWHog = RegisterNewNullProperty<double>("YWHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_permSWBMSag = RegisterNewNullProperty<double>("PermSWBMSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_permSWBMHog = RegisterNewNullProperty<double>("PermSWBMHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_verticalWBMSag = RegisterNewNullProperty<double>("VerticalWBMSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_verticalWBMHog = RegisterNewNullProperty<double>("VerticalWBMHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_vWBMSag = RegisterNewNullProperty<double>("VWBMSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_vWBMHog = RegisterNewNullProperty<double>("VWBMHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_verticalHullUltiBendiCapSag = RegisterNewNullProperty<double>("VerticalHullUltiBendiCapSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_verticalHullUltiBendiCapHog = RegisterNewNullProperty<double>("VerticalHullUltiBendiCapHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_hullCurvatureatUltimateSag = RegisterNewNullProperty<double>("HullCurvatureatUltimateSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_hullCurvatureatUltimateHog = RegisterNewNullProperty<double>("HullCurvatureatUltimateHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_muYSag = RegisterNewNullProperty<double>("MuYSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_muYHog = RegisterNewNullProperty<double>("MuYHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_mSWBMSag = RegisterNewNullProperty<double>("MSWBMSag", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_mSWBMHog = RegisterNewNullProperty<double>("MSWBMHog", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yGammaR = RegisterNewNullProperty<double>("YGammaR", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yGammaS = RegisterNewNullProperty<double>("YGammaS", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yGammaW = RegisterNewNullProperty<double>("YGammaW", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);

            m_yGammaM = RegisterNewNullProperty<double>("YGammaM", ValidateData, string.Empty, string.Empty,
                EnumInputType.Ignore);
        }


        #region PublicProperties

        /// <summary>
        /// Setters swap the attribute object itself; the double aliases at the end read and write
        /// .Value of whichever object is current.
        /// </summary>
        public NDataAttribute<double> YDBSag
        {
            get { return m_yDBSag; }
            set { m_yDBSag = value; }
        }

        public NDataAttribute<double> YDBHog
        {
            get { return m_yDBHog; }
            set { m_yDBHog = value; }
        }

        public NDataAttribute<double> YRSag
        {
            get { return m_yRSag; }
            set { m_yRSag = value; }
        }

        public NDataAttribute<double> YRHog
        {
            get { return m_yRHog; }
            set { m_yRHog = value; }
        }

        public NDataAttribute<double> YWSag
        {
            get { return m_yWSag; }
            set { m_yWSag = value; }
        }

        public NDataAttribute<double> YWHog
        {
            get { return m_yWHog; }
            set { m_yWHog = value; }
        }

        public NDataAttribute<double> PermSWBMSag
        {
            get { return m_permSWBMSag; }
            set { m_permSWBMSag = value; }
        }

        public NDataAttribute<double> PermSWBMHog
        {
            get { return m_permSWBMHog; }
            set { m_permSWBMHog = value; }
        }

        public NDataAttribute<double> VerticalWBMSag
        {
            get { return m_verticalWBMSag; }
            set { m_verticalWBMSag = value; }
        }

        public NDataAttribute<double> VerticalWBMHog
        {
            get { return m_verticalWBMHog; }
            set { m_verticalWBMHog = value; }
        }

        public NDataAttribute<double> VWBMSag
        {
            get { return m_vWBMSag; }
            set { m_vWBMSag = value; }
        }

        public NDataAttribute<double> VWBMHog
        {
            get { return m_vWBMHog; }
            set { m_vWBMHog = value; }
        }


        public NDataAttribute<double> VerticalHullUltiBendiCapSag
        {
            get { return m_verticalHullUltiBendiCapSag; }
            set { m_verticalHullUltiBendiCapSag = value; }
        }

        public NDataAttribute<double> VerticalHullUltiBendiCapHog
        {
            get { return m_verticalHullUltiBendiCapHog; }
            set { m_verticalHullUltiBendiCapHog = value; }
        }

        public NDataAttribute<double> HullCurvatureatUltimateSag
        {
            get { return m_hullCurvatureatUltimateSag; }
            set { m_hullCurvatureatUltimateSag = value; }
        }

        public NDataAttribute<double> HullCurvatureatUltimateHog
        {
            get { return m_hullCurvatureatUltimateHog; }
            set { m_hullCurvatureatUltimateHog = value; }
        }

        public NDataAttribute<double> MuYSag
        {
            get { return m_muYSag; }
            set { m_muYSag = value; }
        }

        public NDataAttribute<double> MuYHog
        {
            get { return m_muYHog; }
            set { m_muYHog = value; }
        }

        public NDataAttribute<double> MSWBMSag
        {
            get { return m_mSWBMSag; }
            set { m_mSWBMSag = value; }
        }

        public NDataAttribute<double> MSWBMHog
        {
            get { return m_mSWBMHog; }
            set { m_mSWBMHog = value; }
        }

        public NDataAttribute<double> YGammaR
        {
            get { return m_yGammaR; }
            set { m_yGammaR = value; }
        }

        public NDataAttribute<double> YGammaS
        {
            get { return m_yGammaS; }
            set { m_yGammaS = value; }
        }
        public NDataAttribute<double> YGammaW
        {
            get { return m_yGammaW; }
            set { m_yGammaW = value; }
        }

        public NDataAttribute<double> YGammaM
        {
            get { return m_yGammaM; }
            set { m_yGammaM = value; }
        }

        #endregion" PublicProperties"




        // The names the ultimate strength's summary (017 HullGirderUltimateStrength.VerticalBendingMoment) gives the scenario's quantities: the
        // partial safety factors, the still water and wave moments, the design moments, the ultimate
        // moments, the curvature at them and the moments over gammaR, hogging and sagging.
        [Newtonsoft.Json.JsonIgnore] public double GammaS { get => YGammaS.Value; set => YGammaS.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double GammaM { get => YGammaM.Value; set => YGammaM.Value = value; }
        /// <summary>
        /// GammaW_Tanker and GammaW_BC both map to YGammaW, so setting one changes the other;
        /// GammaW_BC_HSM maps instead to YWHog.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double GammaW_Tanker { get => YGammaW.Value; set => YGammaW.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double GammaW_BC { get => YGammaW.Value; set => YGammaW.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double GammaW_BC_HSM { get => YWHog.Value; set => YWHog.Value = value; }
        /// <summary>
        /// Each remaining alias converts between a plain double and one attribute's Value: setting
        /// MU_Max_Hogging to 1.2e6 stores 1.2e6 in VerticalHullUltiBendiCapHog.Value, and reading
        /// it returns that number.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double GammaDB_Hogging { get => YDBHog.Value; set => YDBHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double GammaDB_Sagging { get => YDBSag.Value; set => YDBSag.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double GammaR_Hogging { get => YRHog.Value; set => YRHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double GammaR_Sagging { get => YRSag.Value; set => YRSag.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double Msw_U_Hogging { get => MSWBMHog.Value; set => MSWBMHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double Msw_U_Sagging { get => MSWBMSag.Value; set => MSWBMSag.Value = value; }
        /// <summary>
        /// The Mwv names use the VerticalWBM pair, while Mh_Hogging and Ms_Sagging use the VWBM
        /// pair, so the two moment pairs are stored separately.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double Mwv_h_Hogging { get => VerticalWBMHog.Value; set => VerticalWBMHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double Mwv_s_Sagging { get => VerticalWBMSag.Value; set => VerticalWBMSag.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double Mh_Hogging { get => VWBMHog.Value; set => VWBMHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double Ms_Sagging { get => VWBMSag.Value; set => VWBMSag.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double MU_Max_Hogging { get => VerticalHullUltiBendiCapHog.Value; set => VerticalHullUltiBendiCapHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double MU_Max_Sagging { get => VerticalHullUltiBendiCapSag.Value; set => VerticalHullUltiBendiCapSag.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double curvature_at_ultimateMoment_I_Hogging { get => HullCurvatureatUltimateHog.Value; set => HullCurvatureatUltimateHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double curvature_at_ultimateMoment_I_Sagging { get => HullCurvatureatUltimateSag.Value; set => HullCurvatureatUltimateSag.Value = value; }
        /// <summary>
        /// The M_UbyR pair is stored in the MuY attributes.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double M_UbyR_Hogging { get => MuYHog.Value; set => MuYHog.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double M_UbyR_Sagging { get => MuYSag.Value; set => MuYSag.Value = value; }
    }

    /// <summary>
    /// An ultimate strength element's stress-strain results as the curvature steps (017 HullGirderUltimateStrength.StressStrainCurves) read
    /// them: the elasto-plastic table, the buckling (failure mode) table, the critical stress, the
    /// relative strain at it and the failure mode.
    /// </summary>
    public class ElementCalcOutput
    {
        /// <summary>
        /// Getter and setter into the owning element's elasto-plastic table; holding them instead
        /// of the dictionary lets the table be created on the owner when first needed.
        /// </summary>
        readonly Func<Dictionary<double, double>> m_getElasto;
        readonly Action<Dictionary<double, double>> m_setElasto;
        readonly NDataAttribute<double> m_sigma;
        readonly NDataAttribute<double> m_strain;
        readonly DataAttribute<string> m_failureMode;

        /// <summary>
        /// getBuckling and getPlateBuckling are alternatives: StiffenerCalcOutput passes only the
        /// first and PlateCalcOutput only the second, leaving the other null.
        /// </summary>
        public ElementCalcOutput(Func<Dictionary<double, double>> getElasto, Action<Dictionary<double, double>> setElasto, Func<Dictionary<double, List<double>>> getBuckling,
            Func<Dictionary<double, double>> getPlateBuckling, NDataAttribute<double> sigma, NDataAttribute<double> strain, DataAttribute<string> failureMode)
        {
            m_getElasto = getElasto; m_setElasto = setElasto; m_sigma = sigma; m_strain = strain; m_failureMode = failureMode;
            GetBuckling = getBuckling; GetPlateBuckling = getPlateBuckling;
        }

        /// <summary>
        /// Either delegate may be null depending on which subclass built the object; each subclass
        /// calls only its own.
        /// </summary>
        internal Func<Dictionary<double, List<double>>> GetBuckling { get; }
        internal Func<Dictionary<double, double>> GetPlateBuckling { get; }
        public Dictionary<double, double> RelativeStrainStressDictionary
        {
            // When the owner's table is null, a new empty dictionary goes to the setter and the
            // getter is read again, so the caller gets whatever the owner stored; as long as the
            // getter returns what the setter stored, entries the caller adds land in the owner's
            // table.
            get { if (m_getElasto() == null) m_setElasto(new Dictionary<double, double>()); return m_getElasto(); }
        }
        /// <summary>
        /// SigmaE and MaxYD read and write the stress and strain attributes directly and, unlike
        /// FailureMode, have no null guard, so both attributes must be supplied.
        /// </summary>
        public double SigmaE { get => m_sigma.Value; set => m_sigma.Value = value; }
        public double MaxYD { get => m_strain.Value; set => m_strain.Value = value; }
        /// <summary>
        /// With no failure mode attribute, reads return null and writes are dropped.
        /// </summary>
        public string FailureMode { get => m_failureMode?.Value; set { if (m_failureMode != null) m_failureMode.Value = value; } }
    }

    /// <summary>The stiffener element's results with its buckling table (CR1 to CR4 by relative strain).</summary>
    public class StiffenerCalcOutput : ElementCalcOutput
    {
        public StiffenerCalcOutput(Func<Dictionary<double, double>> getElasto, Action<Dictionary<double, double>> setElasto, Func<Dictionary<double, List<double>>> getBuckling,
            NDataAttribute<double> sigma, NDataAttribute<double> strain, DataAttribute<string> failureMode)
            : base(getElasto, setElasto, getBuckling, null, sigma, strain, failureMode) { }
        /// <summary>
        /// When the getter returns null, a fresh empty dictionary is returned but not stored back,
        /// so entries added to it are not kept, unlike RelativeStrainStressDictionary, which stores
        /// its new table.
        /// </summary>
        public Dictionary<double, List<double>> FabricationFailureMode => GetBuckling() ?? new Dictionary<double, List<double>>();
    }

    /// <summary>The stiffened plate element's results with its buckling table (CR5 by relative strain).</summary>
    public class PlateCalcOutput : ElementCalcOutput
    {
        public PlateCalcOutput(Func<Dictionary<double, double>> getElasto, Action<Dictionary<double, double>> setElasto, Func<Dictionary<double, double>> getBuckling,
            NDataAttribute<double> sigma, NDataAttribute<double> strain, DataAttribute<string> failureMode)
            : base(getElasto, setElasto, null, getBuckling, sigma, strain, failureMode) { }
        /// <summary>
        /// Same null handling as the stiffener version, for the plate's single-valued table.
        /// </summary>
        public Dictionary<double, double> FabricationFailureMode => GetPlateBuckling() ?? new Dictionary<double, double>();
    }

    /// <summary>The yield stress of an element's material (RehA), as the curvature steps read it.</summary>
    public class ElementStrake
    {
        /// <summary>
        /// Material is created once here and cannot be replaced, though its RehA stays settable.
        /// </summary>
        public ElementStrake(double rehA) { Material = new ElementMaterial { RehA = rehA }; }
        public ElementMaterial Material { get; }
        public class ElementMaterial { public double RehA { get; set; } }
    }

    /// <summary>An element's id in the log lines of the curvature loop.</summary>
    public class ElementSequence
    {
        /// <summary>
        /// Plain settable id with no checks; null until set.
        /// </summary>
        public string seqID { get; set; }
    }

    /// <summary>The quantities of one design load scenario of the ultimate strength check (017 HullGirderUltimateStrength.ScenarioBAndBuckling's scenario B).</summary>
    public class UltimateScenarioItem
    {
        /// <summary>
        /// Each attribute is created inline behind a get-only property, so the objects last for the
        /// item's life and only their values change; this class is not a BaseItem, so none is
        /// registered.
        /// </summary>
        public NDataAttribute<double> GammaW { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> GammaS { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> GammaM { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> GammaDB { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> GammaR { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> Msw_U { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> Mwv_hog { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> Ms { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> MU { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> MU_R { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> Curvature { get; } = new NDataAttribute<double>();
    }
}
