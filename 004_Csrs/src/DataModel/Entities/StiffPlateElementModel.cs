/*
 * Carries one stiffened plate element: its end points, centroid, area, thickness, breadth, spacing
 * and yield values as registered attributes, plus stress-strain curves, element info and plate
 * details that are filled in later. The first half stores everything behind conventional
 * properties. The second half adds alias members that re-expose the same fields under other names,
 * so writing through an alias changes the underlying attribute. Nearly all aliases are marked
 * JsonIgnore, so Newtonsoft writes each value only once, under its primary name. The collections
 * start null and must be assigned before use.
 */
using Csrs.Common.Base;
using System.Collections.Generic;
using System.Windows;

namespace Csrs.DataModel.Entities
{
    public class StiffPlateElementModel : BaseItem
    {
        #region Private variables
        /// <summary>
        /// StiffId, PlateBreadthForThick and FailureMode are DataAttribute fields registered with
        /// RegisterNewProperty; the other attribute fields use NDataAttribute and
        /// RegisterNewNullProperty.
        /// </summary>
        private DataAttribute<string> m_stiffID;
        private NDataAttribute<double> m_startY;
        private NDataAttribute<double> m_startZ;
        private NDataAttribute<double> m_endY;
        private NDataAttribute<double> m_endZ;
        private NDataAttribute<double> m_relativeStrain;
        private NDataAttribute<double> m_criticalStress;
        private NDataAttribute<double> m_yieldStress;
        private NDataAttribute<double> m_area;
        private NDataAttribute<double> m_PlateBreadth;
        private NDataAttribute<double> m_plateSpacing;
        private NDataAttribute<double> m_averageThickness;
        private NDataAttribute<double> m_centroidY;
        private NDataAttribute<double> m_centroidZ;
        private NDataAttribute<double> m_reha;
        /// <summary>
        /// These are plain collections rather than registered attributes, so ValidateData never
        /// sees them.
        /// </summary>
        private Dictionary<double,double> m_bucklingStressStrain;
        private Dictionary<double,double> m_elastoStressStrain;
        private Dictionary<string, List<double>> m_elementInfo;
        private DataAttribute<double> m_plateBreadthForThick;
        private List<PlateDetails> m_plateDetails;
        private DataAttribute<string> m_failureMode;
        #endregion

        #region Constructor
        /// <summary>
        /// Registers every attribute with ValidateData as its check; no attribute is given a start
        /// value here.
        /// </summary>
        public StiffPlateElementModel()
        {
            m_stiffID = RegisterNewProperty<string>("StiffId", ValidateData);
            m_startY = RegisterNewNullProperty<double>("StartY", ValidateData);
            m_startZ = RegisterNewNullProperty<double>("StartZ", ValidateData);
            m_endY = RegisterNewNullProperty<double>("EndY", ValidateData);
            m_endZ = RegisterNewNullProperty<double>("EndZ", ValidateData);
            m_relativeStrain = RegisterNewNullProperty<double>("RelativeStrain", ValidateData);
            m_criticalStress = RegisterNewNullProperty<double>("CriticalStress", ValidateData);
            m_yieldStress = RegisterNewNullProperty<double>("YieldStress", ValidateData);
            m_area = RegisterNewNullProperty<double>("Area", ValidateData);
            m_PlateBreadth = RegisterNewNullProperty<double>("PlateBreadth", ValidateData);
            m_plateSpacing = RegisterNewNullProperty<double>("PlateSpacing", ValidateData);
            m_averageThickness = RegisterNewNullProperty<double>("AverageThickness", ValidateData);
            m_centroidY = RegisterNewNullProperty<double>("CentroidY", ValidateData);
            m_centroidZ = RegisterNewNullProperty<double>("CentroidZ", ValidateData);
            m_reha = RegisterNewNullProperty<double>("RehA", ValidateData);
            // These are explicit nulls: code reading BucklingStressStrain, ElastoStressStrain,
            // ElementInfo or PlateDetails must either handle null or run after they have been
            // assigned.
            m_bucklingStressStrain = null;
            m_elastoStressStrain = null;
            m_elementInfo = null;
            m_plateBreadthForThick = RegisterNewProperty<double>("PlateBreadthForThick", ValidateData);
            m_plateDetails = null;
            m_failureMode = RegisterNewProperty<string>("FailureMode", ValidateData);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Setters replace the attribute object itself. The aliases below re-read these properties
        /// on every access, so they follow a replacement; a caller that cached the old attribute
        /// does not.
        /// </summary>
        public DataAttribute<string> StiffId
        {
            get { return m_stiffID; }
            set { m_stiffID = value; }
        }
        
        public NDataAttribute<double> StartY
        {
            get { return m_startY; }
            set { m_startY = value; }
        }

        public NDataAttribute<double> StartZ
        {
            get { return m_startZ; }
            set { m_startZ = value; }
        }

        public NDataAttribute<double> EndY
        {
            get { return m_endY; }
            set { m_endY = value; }
        }

        public NDataAttribute<double> EndZ
        {
            get { return m_endZ; }
            set { m_endZ = value; }
        }

        public NDataAttribute<double> RelativeStrain
        {
            get { return m_relativeStrain; }
            set { m_relativeStrain = value; }
        }

        public NDataAttribute<double> CriticalStress
        {
            get { return m_criticalStress; }
            set { m_criticalStress = value; }
        }

        public NDataAttribute<double> YieldStress
        {
            get { return m_yieldStress; }
            set { m_yieldStress = value; }
        }

        public NDataAttribute<double> Area
        {
            get { return m_area; }
            set { m_area = value; }
        }

        public NDataAttribute<double> PlateBreadth
        {
            get { return m_PlateBreadth; }
            set { m_PlateBreadth = value; }
        }

        public NDataAttribute<double> PlateSpacing
        {
            get { return m_plateSpacing; }
            set { m_plateSpacing = value; }
        }

        public NDataAttribute<double> AverageThickness
        {
            get { return m_averageThickness; }
            set { m_averageThickness = value; }
        }

        public NDataAttribute<double> CentroidY
        {
            get { return m_centroidY; }
            set { m_centroidY = value; }
        }

        public NDataAttribute<double> CentroidZ
        {
            get { return m_centroidZ; }
            set { m_centroidZ = value; }
        }

        public NDataAttribute<double> RehA
        {
            get { return m_reha; }
            set { m_reha = value; }
        }

        /// <summary>
        /// The same dictionary is exposed as StressStrain and handed to CalcOutputData as its
        /// read-only curve.
        /// </summary>
        public Dictionary<double, double> BucklingStressStrain
        {
            get { return m_bucklingStressStrain; }
            set { m_bucklingStressStrain = value; }
        }

        /// <summary>
        /// This is the only curve CalcOutputData can write back into, through its setter delegate.
        /// </summary>
        public Dictionary<double, double> ElastoStressStrain
        {
            get { return m_elastoStressStrain; }
            set { m_elastoStressStrain = value; }
        }

        /// <summary>
        /// Characteristics fills this dictionary. BetaEWEff and AssociatedLoadCaseId return the
        /// same instance, so a change made through one is visible through the others.
        /// </summary>
        public Dictionary<string, List<double>> ElementInfo
        {
            get { return m_elementInfo; }
            set { m_elementInfo = value; }
        }
        public DataAttribute<double> PlateBreadthForThick
        {
            get { return m_plateBreadthForThick; }
            set { m_plateBreadthForThick = value; }
        }

        public List<PlateDetails> PlateDetails
        {
            get { return m_plateDetails; }
            set { m_plateDetails = value; }
        }

        public DataAttribute<string> FailureMode
        {
            get { return m_failureMode; }
            set { m_failureMode = value; }
        }
        #endregion

        // The names the hull girder ultimate strength pieces (017) give a stiffened plate element.
        [Newtonsoft.Json.JsonIgnore] public string ElementId { get => StiffId.Value; set => StiffId.Value = value; }
        /// <summary>Keeps the plate points the element was identified from.</summary>
        public void Characteristics(Dictionary<string, List<double>> elementInfo) => ElementInfo = elementInfo;
        // The names the ultimate strength's buckling curve (017 HullGirderUltimateStrength.BucklingModes) and plate walk (.StiffPlateDetails) read the
        // stiffened plate element under.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Y1 => StartY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Z1 => StartZ;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Y2 => EndY;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Z2 => EndZ;
        /// <summary>
        /// PlateThickness and YieldStrength are read-only values taken at each access; to change
        /// them, set AverageThickness or YieldStress, or AvgThicknessValue or ReHc.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double? PlateThickness => AverageThickness.Value;
        [Newtonsoft.Json.JsonIgnore] public double? YieldStrength => YieldStress.Value;
        /// <summary>
        /// This alias has a setter, so assigning StressStrain replaces BucklingStressStrain on this
        /// element.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Dictionary<double, double> StressStrain { get => BucklingStressStrain; set => BucklingStressStrain = value; }
        /// <summary>
        /// TEta reads and writes PlateSpacing's value and has no storage of its own.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double TEta { get => PlateSpacing.Value; set => PlateSpacing.Value = value; }
        /// <summary>The plate's span (the element length the buckling curve uses), mm.</summary>
        public double BetaEff { get; set; }
        /// <summary>
        /// BetaEff, declared just above, is the only member in this block with its own storage and
        /// no JsonIgnore, so it is serialized; it starts at 0.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> BetaEWEff => ElementInfo;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> AssociatedLoadCaseId => ElementInfo;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> Label => StiffId;
        /// <summary>
        /// A null assigned here is stored as 0.0, so setting AvgThicknessValue to null and then
        /// reading it gives 0.0, not null. RehAValue and ReHc treat RehA and YieldStress the same
        /// way.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double? AvgThicknessValue { get => AverageThickness.Value; set => AverageThickness.Value = value ?? 0.0; }
        [Newtonsoft.Json.JsonIgnore] public double? RehAValue { get => RehA.Value; set => RehA.Value = value ?? 0.0; }
        /// <summary>
        /// ReHc and YieldStrength both reach YieldStress; ReHc is the writable one.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double? ReHc { get => YieldStress.Value; set => YieldStress.Value = value ?? 0.0; }
        // The names the ultimate strength's curvature steps (017 HullGirderUltimateStrength.StressStrainCurves, .CurvatureLoop) read the element under.
        [Newtonsoft.Json.JsonIgnore] public PlateCalcOutput CalcOutputData => new PlateCalcOutput(() => ElastoStressStrain, t => ElastoStressStrain = t, () => BucklingStressStrain, CriticalStress, RelativeStrain, FailureMode);
        /// <summary>
        /// Builds a new wrapper on each read from RehA's value at that moment; an instance already
        /// handed out does not see later changes to RehA.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ElementStrake CsrsStrakeData => new ElementStrake(RehA.Value);
        /// <summary>
        /// Returns a fresh PlateHeight on each read, so setting StiffenerSpace on it changes only
        /// that object, not CentroidZ.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public PlateHeight PlateInfo => new PlateHeight { StiffenerSpace = CentroidZ.Value };
        [Newtonsoft.Json.JsonIgnore] public ElementSequence hullGirderElements => new ElementSequence { seqID = StiffId.Value };
        [Newtonsoft.Json.JsonIgnore] public double z_top => StartY.Value;
        [Newtonsoft.Json.JsonIgnore] public double z_btm => EndY.Value;
        [Newtonsoft.Json.JsonIgnore] public double effPlateThick => Area.Value;
        /// <summary>
        /// This is the only alias that rescales: CentroidZ is divided by 1000, so a stored 2500
        /// reads as 2.5.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double z_cg => CentroidZ.Value / 1000d;

        /// <summary>
        /// A minimal holder that only PlateInfo fills; it has no link back to the element.
        /// </summary>
        public class PlateHeight { public double StiffenerSpace { get; set; } }
    }
}
