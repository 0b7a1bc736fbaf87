using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Shear results for one plate element (EPP): position, thicknesses, shear flows and
    /// per-scenario stress data.
    /// </summary>
    public class ShearInformation:BaseItem
    {
        /// <summary>
        /// EPP number
        /// </summary>
        private Csrs.Common.Base.DataAttribute<int> m_EPPID;
        /// <summary>
        ///Epp start node Y value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_startY;
        /// <summary>
        ///Epp start node Z value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_startZ;
        /// <summary>
        ///Epp start node Shear value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_startShear;
        /// <summary>
        /// Epp end node Y value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_endY;
        /// <summary>
        /// Epp end node Z value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_endZ;
        /// <summary>
        /// Epp end node Shear value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_endShear;
        /// <summary>
        /// Epp material string
        /// </summary>
        private string m_material;
        /// <summary>
        /// Epp start node DSF value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_startDSF;
        /// <summary>
        /// Epp end node DSF value
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_endDSF;
        /// <summary>
        /// Epp end node indet shear flow 
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double> m_indeterminateShearFlow;
        /// <summary>
        /// Indentify wheather is epp on LBD
        /// </summary>
        private bool m_isEppOnLBD;
        /// <summary>
        /// Epp net thickness
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double>  m_netThickness;
        /// <summary>
        /// Epp length
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double>  m_eppLength;
        /// <summary>
        /// Epp area of stfner on epp strt
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double>  m_areaOfStfnrOnEppStrt;
        /// <summary>
        /// Epp  max shearflow 
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double>  m_maxShearFlow;
        /// <summary>
        /// Epp gross thickness
        /// </summary>
        private Common.Base.NDataAttribute<double> m_grossThickness;
        /// <summary>
        /// Epp tc
        /// </summary>
        private Common.Base.NDataAttribute<double> m_tc;
        /// <summary>
        /// design load dependent Epp thickness Info
        /// </summary>
        private ObservableDictionary<EnumDesignLoadScenario, LBDEppThicknessInfo> m_designLoadDependent;
        /// <summary>
        /// Epp shear stress info at diff dsf value  
        /// </summary>
        private ObservableDictionary<EnumDesignLoadScenario, ShearStress> m_shearStressModel;

        /// <summary>
        /// neutral axis shear flow 
        /// </summary>
        private Csrs.Common.Base.NDataAttribute<double>  m_neutralAxisShearFlow;

        /// <summary>
        ///   shear epp is over a stringer or not
        /// </summary>
        private TreeComponent m_shearEppDetail;

        /// <summary>
        /// Epp label represents plate label (example 601p)
        /// </summary>
        private Common.Base.DataAttribute<string> m_eppLabel;
        /// <summary>
        /// Whether epp is a stinger or not
        /// </summary>
        private bool m_isStringerEffect;


        public ShearInformation()
        {
            m_isStringerEffect = false;
            // Each registered property carries a key, validator, display label and unit; the keys
            // are what the base item tracks, so renaming one breaks lookups by name.
            m_EPPID = RegisterNewProperty<int>("EPPID", ValidateData, "EPP ID");
            //Start position value of plate 
            m_startY = RegisterNewNullProperty<double>("StartY", ValidateData, "Start Y", "m");
            m_startZ = RegisterNewNullProperty<double>("StartZ", ValidateData, "Start Z", "m");
            //End position value of plate
            m_endY = RegisterNewNullProperty<double>("EndY", ValidateData, "End Y", "m");
            m_endZ = RegisterNewNullProperty<double>("EndZ", ValidateData, "End Z", "m");
            //Shear at start 
            m_startShear = RegisterNewNullProperty<double>("StartShear", ValidateData, "Start Shear", "N/mm2");
            //Shear at end  
            m_endShear = RegisterNewNullProperty<double>("EndShear", ValidateData, "End Shear", "N/mm2");
            //Dsf value at  start
            m_startDSF = RegisterNewNullProperty<double>("StartDSF", ValidateData, "Start DSF", "N/mm2");
            //Dsf value at  End
            m_endDSF = RegisterNewNullProperty<double>("EndDSF", ValidateData, "End DSF", "N/mm2");
            //indeterminate shear flow value
            m_indeterminateShearFlow = RegisterNewNullProperty<double>("IndeterminateShearFlow", ValidateData, "Indeterminate Shear Flow", "N/mm2");

            // Plates are off the LBD until a caller marks them.
            m_isEppOnLBD = false;
            m_netThickness = RegisterNewNullProperty<double>("NetThickness", ValidateData, "Net thickness of plate, ti-n50", "mm");
            m_eppLength = RegisterNewNullProperty<double>("EppLength", ValidateData, "Epp Length", "m");
            // Registered with unit "m" although it is an area; the unit string is only a display
            // label here.
            m_areaOfStfnrOnEppStrt = RegisterNewNullProperty<double>("AreaOfStfnrOnEppStrt", ValidateData, "Area Of Stfnr On EppStrt", "m");
            //designLoadCondition
            m_designLoadDependent = null;
            m_shearStressModel = null;
            m_maxShearFlow = RegisterNewNullProperty<double>("MaxShearFlow", ValidateData, "Max ShearFlow", "N/mm2");
            m_grossThickness = RegisterNewNullProperty<double>("GrossThickness", ValidateData, "Gross thickness of plate, t", "mm");
            m_tc = RegisterNewNullProperty<double>("Tc", ValidateData, "Corrosion of Plate, tc", "mm");
            // Left null and not registered, so this value has no key, label or validation until a
            // caller assigns an attribute.
            m_neutralAxisShearFlow = null;
            //string label
            m_eppLabel = RegisterNewProperty<string>("EPPLabel", ValidateData, "");

        }
        /// <summary>
        /// EPP ID
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int> EPPID
        {
            get { return m_EPPID; }
            set { m_EPPID = value; }
        }
        /// <summary>
        /// Start position of plate 
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> StartY
        {
            get { return m_startY; }
            set { m_startY = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> StartZ
        {
            get { return m_startZ; }
            set { m_startZ = value; }
        }
        /// <summary>
        /// ShearStress at start position of plate
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> StartShear
        {
            get { return m_startShear; }
            set { m_startShear = value; }
        }
        /// <summary>
        ///End position of Plate
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> EndY
        {
            get { return m_endY; }
            set { m_endY = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> EndZ
        {
            get { return m_endZ; }
            set { m_endZ = value; }
        }
        /// <summary>
        /// ShearStress at end of Plate
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> EndShear
        {
            get { return m_endShear; }
            set { m_endShear = value; }
        }
        /// <summary>
        /// Material of Plate
        /// </summary>
        public string Material
        {
            get { return m_material; }
            set { m_material = value; }
        }
        /// <summary>
        /// Start node shear value 
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> StartDSF
        {
            get { return m_startDSF; }
            set { m_startDSF = value; }
        }
        /// <summary>
        /// End node shear value
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> EndDSF
        {
            get { return m_endDSF; }
            set { m_endDSF = value; }
        }
        /// <summary>
        /// Store Indet.Shear value
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> IndeterminateShearFlow
        {
            get { return m_indeterminateShearFlow; }
            set { m_indeterminateShearFlow = value; }
        }
        public bool IsEppOnLBD
        {
            get { return m_isEppOnLBD; }
            set { m_isEppOnLBD = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> NetThickness
        {
            get { return m_netThickness; }
            set { m_netThickness = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> EppLength
        {
            get { return m_eppLength; }
            set { m_eppLength = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> AreaOfStfnrOnEppStrt
        {
            get { return m_areaOfStfnrOnEppStrt; }
            set { m_areaOfStfnrOnEppStrt = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> MaxShearFlow
        {
            get { return m_maxShearFlow; }
            set { m_maxShearFlow = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> Tc
        {
            get { return m_tc; }
            set { m_tc = value; }
        }
        public Csrs.Common.Base.NDataAttribute<double> GrossThickness
        {
            get { return m_grossThickness; }
            set { m_grossThickness = value; }
        }
        /// <summary>
        /// Per-scenario thickness data keyed by design load scenario; null until assigned.
        /// </summary>
        public ObservableDictionary<EnumDesignLoadScenario, LBDEppThicknessInfo> DesignLoadDependent
        {
            get { return m_designLoadDependent; }
            set { m_designLoadDependent = value; }
        }
        /// <summary>
        /// Per-scenario shear stress results; null until assigned, and a missing key means that
        /// scenario was not evaluated.
        /// </summary>
        public ObservableDictionary<EnumDesignLoadScenario, ShearStress> ShearStressModel
        {
            get { return m_shearStressModel; }
            set { m_shearStressModel = value; }
        }
        public TreeComponent ShearEppDetail
        {
            get { return m_shearEppDetail; }
            set { m_shearEppDetail = value; }
        }
        /// <summary>
        /// May be null, unlike the registered properties, since the constructor never creates it.
        /// </summary>
        public Csrs.Common.Base.NDataAttribute<double> NeutralAxisShearFlow
        {
            get { return m_neutralAxisShearFlow; }
            set { m_neutralAxisShearFlow = value; }
        }
        public Common.Base.DataAttribute<string> EppLabel
        {
            get { return m_eppLabel; }
            set { m_eppLabel = value; }
        }

        /// <summary>
        /// True when the plate sits over a stringer, so the stringer effect applies; false by
        /// default.
        /// </summary>
        public bool IsStringerEffect
        {
            get { return m_isStringerEffect; }
            set { m_isStringerEffect =value ; }
        }
        // Members the hull girder shear assessment's panel calculator writes: the shear flows, the
        // strake's gross thickness and corrosion addition, the results by load scenario.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> EppId => EPPID;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> StartShearFlow => StartShear;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EndShearFlow => EndShear;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> YNA => GrossThickness;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Datum => Tc;
        [Newtonsoft.Json.JsonIgnore]
        public LoadScenarioAttribute<LBDEppThicknessInfo> LoadScenarioThicknessInfo { get => DesignLoadDependent as LoadScenarioAttribute<LBDEppThicknessInfo>; set => DesignLoadDependent = value; }
        [Newtonsoft.Json.JsonIgnore]
        public LoadScenarioAttribute<ShearStress> LoadScenarioShearStress { get => ShearStressModel as LoadScenarioAttribute<ShearStress>; set => ShearStressModel = value; }
        /// <summary>Whether the panel's thickness and shear buckling are assessed, and the id of the section whose hull girder result holds them.</summary>
        public bool Validated { get; set; }
        public int HullGirderId { get; set; }
        /// <summary>The panel's shear buckling reduction: its lowest shear buckling capacity over the load scenarios relative to the shear yield stress ReH / sqrt(3) (1 without buckling results).</summary>
        public NDataAttribute<double> Psi { get; set; } = new NDataAttribute<double>();

        /// <summary>Sets Psi for the yield strength ReH (N/mm2) of the panel's material.</summary>
        public void UpdatePsiInfo(double yieldStrength)
        {
            var capacities = DesignLoadDependent?.Values.Select(p => p.ShearBucklingCapacity.Value).ToList();
            Psi.Value = capacities == null || capacities.Count == 0 || yieldStrength <= 0 ? 1 : capacities.Min() * System.Math.Sqrt(3) / yieldStrength;
        }

        // Members the modeler reads.
        /// <summary>The opening (perforation) in the plate the shear flows through, when it has one: the plot narrows the flow by its depth.</summary>
        public ShearPerforation PerforationDetail { get; set; }

        // The names the shear flow calculator's report reads.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> EppIdentifier => EPPID;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppStartPosition => StartY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppStartHeight => StartZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppEndPosition => EndY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppEndHeight => EndZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> AreaOfStfnrOnStrt => AreaOfStfnrOnEppStrt;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppStartDSF => StartDSF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppEndDSF => EndDSF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppEndIDSF => IndeterminateShearFlow;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EffectiveNetT => NetThickness;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppStartSF => StartShear;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppEndSF => EndShear;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EppMaxSF => MaxShearFlow;
        [Newtonsoft.Json.JsonIgnore] public ObservableDictionary<EnumDesignLoadScenario, ShearStress> ShearStress => ShearStressModel;
        [Newtonsoft.Json.JsonIgnore] public ObservableDictionary<EnumDesignLoadScenario, LBDEppThicknessInfo> ThicknessCriteria => DesignLoadDependent;

        /// <summary>The member type of the panel's strake (set with the panel's shear flows).</summary>
        public StrakeTypes StrakeType { get; set; }
        public bool IsInnerBottom() => StrakeType == StrakeTypes.InnerBottom || StrakeType == StrakeTypes.InnerBottomMobo;
        public bool IsStrakeTypeBulkhead() => StrakeType == StrakeTypes.LongitudinalBulkhead || StrakeType == StrakeTypes.LongitudinalPlainBulkhead || StrakeType == StrakeTypes.LongitudinalCorrugatedBulkhead;

        /// <summary>The panel's node of the thickness report and the nodes hung beside it.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> ThicknessResult { get; } = new DataAttribute<string>(string.Empty, "Thickness", string.Empty);
        public void AddChild(Csrs.Interfaces.IDataAttribute node) => ThicknessResult.AddChild(node);
    }

    /// <summary>A perforation of a shear-carrying plate (written from the cross-section viewport's shear-flow plot).</summary>
    /// <summary>Results by design load scenario; Set puts (or replaces) the scenario's result.</summary>
    public class LoadScenarioAttribute<T> : ObservableDictionary<EnumDesignLoadScenario, T>
    {
        public void Set(EnumDesignLoadScenario scenario, T value) => this[scenario] = value;
    }

    public class ShearPerforation
    {
        public double PerforationDepth { get; set; }
    }
}
