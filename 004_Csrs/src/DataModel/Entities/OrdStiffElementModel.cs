/*
 * Holds one ordinary stiffener element of a hull section: its ids, position, profile and
 * attached-plating dimensions, yield stresses, net areas, inertia, and its buckling and
 * elasto-plastic stress-strain tables. The constructor registers each scalar with the BaseItem
 * base by name as a data attribute. The tables, element info and plate-detail list are plain
 * fields that start null and are filled from outside. Most members after the constructor are
 * JsonIgnore aliases over those same attributes, so a write through any alias changes every other
 * name mapped to that attribute.
 */
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using System;

namespace Csrs.DataModel.Entities
{
    public class OrdStiffElementModel : BaseItem
    {
        /// <summary>
        /// The element's own id, kept apart from StiffenerId further down; ElementIdentifier and
        /// the seqID of hullGirderElements read this one, while every other id-like alias reads
        /// StiffenerId.
        /// </summary>
        private DataAttribute<string> m_stiffID;
        /// <summary>
        /// Stiff ID
        /// </summary>
        public DataAttribute<string> StiffId
        {
            get { return m_stiffID; }
            set { m_stiffID = value; }
        }

        /// <summary>
        /// Y and Z also come back as PositionY/PositionZ and as
        /// WidthofStiffenedPlate/ThicknessofStiffenedPlating; z_btm reads Y as well, so all of
        /// these move together.
        /// </summary>
        private NDataAttribute<double> m_y;

        public NDataAttribute<double> Y
        {
            get { return m_y; }
            set { m_y = value; }
        }


        private NDataAttribute<double> m_z;

        public NDataAttribute<double> Z
        {
            get { return m_z; }
            set { m_z = value; }
        }

        /// <summary>
        /// RelativeStrain, CriticalStress and FailureMode are handed to each StiffenerCalcOutput
        /// built by CalcOutputData as the attribute objects themselves, not as their current
        /// values.
        /// </summary>
        private NDataAttribute<double> m_relativeStrain;

        public NDataAttribute<double> RelativeStrain
        {
            get { return m_relativeStrain; }
            set { m_relativeStrain = value; }
        }


        private NDataAttribute<double> m_criticalStress;
        public NDataAttribute<double> CriticalStress
        {
            get { return m_criticalStress; }
            set { m_criticalStress = value; }
        }

        private DataAttribute<string> m_failureMode;
        public DataAttribute<string> FailureMode
        {
            get { return m_failureMode; }
            set { m_failureMode = value; }
        }

        private NDataAttribute<double> m_webThickness;
        public NDataAttribute<double> WebThickness
        {
            get { return m_webThickness; }
            set { m_webThickness = value; }
        }

        private NDataAttribute<double> m_webHeight;
        public NDataAttribute<double> WebHeight
        {
            get { return m_webHeight; }
            set { m_webHeight = value; }
        }

        private NDataAttribute<double> m_flangeThickness;
        public NDataAttribute<double> FlangeThickness
        {
            get { return m_flangeThickness; }
            set { m_flangeThickness = value; }
        }

        private NDataAttribute<double> m_flangeBreadth;
        public NDataAttribute<double> FlangeBreadth
        {
            get { return m_flangeBreadth; }
            set { m_flangeBreadth = value; }
        }

        private NDataAttribute<double> m_stiffYieldStress;
        public NDataAttribute<double> StiffYieldStress
        {
            get { return m_stiffYieldStress; }
            set { m_stiffYieldStress = value; }
        }

        /// <summary>
        /// The four plating end coordinates are written through YValue1/ZValue1/YValue2/ZValue2 and
        /// read through StartY..EndZ and the WidthFrom.../ThicknessFrom... names.
        /// </summary>
        private NDataAttribute<double> m_attachedPlateStartingY;
        public NDataAttribute<double> AttachedPlatingStartingY
        {
            get { return m_attachedPlateStartingY; }
            set { m_attachedPlateStartingY = value; }
        }

        private NDataAttribute<double> m_attachedPlateStartingZ;
        public NDataAttribute<double> AttachedPlatingStartingZ
        {
            get { return m_attachedPlateStartingZ; }
            set { m_attachedPlateStartingZ = value; }
        }

        private NDataAttribute<double> m_attachedPlateEndingY;
        public NDataAttribute<double> AttachedPlatingEndingY
        {
            get { return m_attachedPlateEndingY; }
            set { m_attachedPlateEndingY = value; }
        }

        private NDataAttribute<double> m_attachedPlateEndingZ;
        public NDataAttribute<double> AttachedPlatingEndingZ
        {
            get { return m_attachedPlateEndingZ; }
            set { m_attachedPlateEndingZ = value; }
        }

        private NDataAttribute<double> m_attachedPlateThickness;
        public NDataAttribute<double> AttachedPlatingThickness
        {
            get { return m_attachedPlateThickness; }
            set { m_attachedPlateThickness = value; }
        }

        private NDataAttribute<double> m_attachedPlateYieldStress;
        public NDataAttribute<double> AttachedPlateYieldStress
        {
            get { return m_attachedPlateYieldStress; }
            set { m_attachedPlateYieldStress = value; }
        }

        private NDataAttribute<double> m_area;
        public NDataAttribute<double> Area
        {
            get { return m_area; }
            set { m_area = value; }
        }

        private NDataAttribute<double> m_centroidY;
        public NDataAttribute<double> CentroidY
        {
            get { return m_centroidY; }
            set { m_centroidY = value; }
        }

        /// <summary>
        /// CentroidZ is copied as is into PltBucklingData.HWeb and divided by 1000 for
        /// eff_plate_thick.
        /// </summary>
        private NDataAttribute<double> m_centroidZ;
        public NDataAttribute<double> CentroidZ
        {
            get { return m_centroidZ; }
            set { m_centroidZ = value; }
        }

        private NDataAttribute<double> m_span;
        public NDataAttribute<double> Span
        {
            get { return m_span; }
            set { m_span = value; }
        }

        /// <summary>
        /// AreaPn50 and AreaSn50 are also exposed as the attributes AlphaP and BetaP, so a write
        /// through AlphaP.Value or BetaP.Value changes what PlateArea, StiffenerArea and
        /// extrusion_dim return.
        /// </summary>
        private NDataAttribute<double> m_areapn50;
        public NDataAttribute<double> AreaPn50
        {
            get { return m_areapn50; }
            set { m_areapn50 = value; }
        }

        private NDataAttribute<double> m_areasn50;
        public NDataAttribute<double> AreaSn50
        {
            get { return m_areasn50; }
            set { m_areasn50 = value; }
        }

        private NDataAttribute<double> m_reha;
        public NDataAttribute<double> RehA
        {
            get { return m_reha; }
            set { m_reha = value; }
        }

        /// <summary>
        /// Also written through MomentOfInertia, which stores 0.0 when given null.
        /// </summary>
        private NDataAttribute<double> m_IE_n50;
        public NDataAttribute<double> IE_n50
        {
            get { return m_IE_n50; }
            set { m_IE_n50 = value; }
        }

        /// <summary>
        /// Keyed by double, so a lookup must use exactly the same double value. The field is null
        /// until assigned; SigmaCR1 and CalcOutputData reach it without a null check.
        /// </summary>
        private Dictionary<double, List<double>> m_bucklingStressStrain;
        public Dictionary<double, List<double>> BucklingStressStrain
        {
            get { return m_bucklingStressStrain; }
            set { m_bucklingStressStrain = value; }
        }

        /// <summary>
        /// CalcOutputData hands over a getter and a setter lambda for this table. The output
        /// therefore works on whatever dictionary the field holds when it is used, not when
        /// CalcOutputData was read.
        /// </summary>
        private Dictionary<double, double> m_elastoStressStrain;
        public Dictionary<double, double> ElastoStressStrain
        {
            get { return m_elastoStressStrain; }
            set { m_elastoStressStrain = value; }
        }

        /// <summary>
        /// Every attribute field is registered here, including those declared further down
        /// (StiffenerId, PlateBreadth, AreaWebn50, AreaFlangen50). Each registered name equals its
        /// public property's name, and each gets ValidateData with empty description and unit. The
        /// string ids, FailureMode and the three non-nullable doubles use RegisterNewProperty; the
        /// rest are nullable.
        /// </summary>
        public OrdStiffElementModel()
        {
            m_stiffID = RegisterNewProperty<string>("StiffId", ValidateData, "", "");
            m_stiffenerID = RegisterNewProperty<string>("StiffenerId", ValidateData, "", "");
            m_y = RegisterNewNullProperty<double>("Y", ValidateData, "", "");
            m_z = RegisterNewNullProperty<double>("Z", ValidateData, "", "");
            m_relativeStrain = RegisterNewNullProperty<double>("RelativeStrain", ValidateData, "", "");
            m_criticalStress = RegisterNewNullProperty<double>("CriticalStress", ValidateData, "", "");
            m_failureMode = RegisterNewProperty<string>("FailureMode", ValidateData, "", "");
            m_webThickness = RegisterNewNullProperty<double>("WebThickness", ValidateData, "", "");
            m_webHeight = RegisterNewNullProperty<double>("WebHeight", ValidateData, "", "");
            m_flangeThickness = RegisterNewNullProperty<double>("FlangeThickness", ValidateData, "", "");
            m_flangeBreadth = RegisterNewNullProperty<double>("FlangeBreadth", ValidateData, "", "");
            m_stiffYieldStress = RegisterNewNullProperty<double>("StiffYieldStress", ValidateData, "", "");
            m_attachedPlateStartingY = RegisterNewNullProperty<double>("AttachedPlatingStartingY", ValidateData, "", "");
            m_attachedPlateStartingZ = RegisterNewNullProperty<double>("AttachedPlatingStartingZ", ValidateData, "", "");
            m_attachedPlateEndingY = RegisterNewNullProperty<double>("AttachedPlatingEndingY", ValidateData, "", "");
            m_attachedPlateEndingZ = RegisterNewNullProperty<double>("AttachedPlatingEndingZ", ValidateData, "", "");
            m_attachedPlateThickness = RegisterNewNullProperty<double>("AttachedPlatingThickness", ValidateData, "", "");
            m_attachedPlateYieldStress = RegisterNewNullProperty<double>("AttachedPlateYieldStress", ValidateData, "", "");
            m_area = RegisterNewNullProperty<double>("Area", ValidateData, "", "");
            m_centroidY = RegisterNewNullProperty<double>("CentroidY", ValidateData, "", "");
            m_centroidZ = RegisterNewNullProperty<double>("CentroidZ", ValidateData, "", "");
            m_span = RegisterNewNullProperty<double>("Span", ValidateData, "", "");
            m_areapn50 = RegisterNewNullProperty<double>("AreaPn50", ValidateData, "", "");
            m_areasn50 = RegisterNewNullProperty<double>("AreaSn50", ValidateData, "", "");
            m_reha = RegisterNewNullProperty<double>("RehA", ValidateData, "", "");
            m_IE_n50 = RegisterNewNullProperty<double>("IE_n50", ValidateData, "", "");
            // Nothing here allocates the tables, the element info or the plate details. Until a
            // caller assigns them, readers such as UserInputInfo and
            // EleThickPlateAndWidthFromParentAndNDim return null.
            m_bucklingStressStrain = null;
            m_elastoStressStrain = null;
            m_elementInfo = null;
            m_plateBreadth = RegisterNewProperty<double>("PlateBreadth", ValidateData, "", "");
            m_plateDetails = null;
            m_areaWebn50 = RegisterNewProperty<double>("AreaWebn50", ValidateData, "", "");
            m_areaFlangen50 = RegisterNewProperty<double>("AreaFlangen50", ValidateData, "", "");
        }


        /// <summary>
        /// Keyed by string with a list of doubles per key. UserInputInfo and
        /// EleThickPlateAndWidthFromParentAndNDim return this same dictionary instance, not a copy.
        /// </summary>
        private Dictionary<string, List<double>> m_elementInfo;

        public Dictionary<string, List<double>> ElementInfo
        {
            get { return m_elementInfo; }
            set { m_elementInfo = value; }
        }


        private DataAttribute<string> m_stiffenerID;

        public DataAttribute<string> StiffenerId
        {
            get { return m_stiffenerID; }
            set { m_stiffenerID = value; }
        }


        /// <summary>
        /// A non-nullable attribute, read and written through StiffenerSpacing and
        /// CriticalBendingStress; PlatePressureSpacing returns the attribute object itself.
        /// </summary>
        private DataAttribute<double> m_plateBreadth;

        public DataAttribute<double> PlateBreadth
        {
            get { return m_plateBreadth; }
            set { m_plateBreadth = value; }
        }

        /// <summary>
        /// Starts null; entries are supplied by callers.
        /// </summary>
        private List<PlateDetails> m_plateDetails;
        public List<PlateDetails> PlateDetails
        {
            get { return m_plateDetails; }
            set { m_plateDetails = value; }
        }

        private DataAttribute<double> m_areaWebn50;
        public DataAttribute<double> AreaWebn50
        {
            get { return m_areaWebn50; }
            set { m_areaWebn50 = value; }
        }

        private DataAttribute<double> m_areaFlangen50;
        public DataAttribute<double> AreaFlangen50
        {
            get { return m_areaFlangen50; }
            set { m_areaFlangen50 = value; }
        }

        // The names the hull girder ultimate strength pieces (017) give an ordinary stiffener element:
        // its stiffener's id (the key of the net sectional properties), the two far ends of its
        // attached plating, the stiffener's position and the net web and flange of its profile.
        [Newtonsoft.Json.JsonIgnore] public string AttachPlateNoId { get => StiffenerId.Value; set => StiffenerId.Value = value; }
        /// <summary>
        /// Id is a plain auto-property, as are StiffenerAngle, ShearAreaOfWeb and the four Ult
        /// values. None is registered with BaseItem, and with no JsonIgnore they are serialized;
        /// numeric ones read 0 until set.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Parses the string id with int.TryParse: "12" gives 12, while "S12", an empty string or
        /// null all give 0, so 0 also means "did not parse". StiffenerInfo copies this number.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int StiffenerID => int.TryParse(StiffenerId.Value, out int id) ? id : 0;
        [Newtonsoft.Json.JsonIgnore] public double YValue1 { get => AttachedPlatingStartingY.Value; set => AttachedPlatingStartingY.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double ZValue1 { get => AttachedPlatingStartingZ.Value; set => AttachedPlatingStartingZ.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double YValue2 { get => AttachedPlatingEndingY.Value; set => AttachedPlatingEndingY.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double ZValue2 { get => AttachedPlatingEndingZ.Value; set => AttachedPlatingEndingZ.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double StartY => AttachedPlatingStartingY.Value;
        [Newtonsoft.Json.JsonIgnore] public double StartZ => AttachedPlatingStartingZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double EndY => AttachedPlatingEndingY.Value;
        [Newtonsoft.Json.JsonIgnore] public double EndZ => AttachedPlatingEndingZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double PositionY => Y.Value;
        [Newtonsoft.Json.JsonIgnore] public double PositionZ => Z.Value;
        /// <summary>
        /// StiffenerLength and SpanLength both read Span; only StiffenerLength writes it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double StiffenerLength { get => Span.Value; set => Span.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double StiffenerSpacing { get => PlateBreadth.Value; set => PlateBreadth.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double StiffenerYield { get => StiffYieldStress.Value; set => StiffYieldStress.Value = value; }
        public double StiffenerAngle { get; set; }
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> UserInputInfo { get => ElementInfo; set => ElementInfo = value; }
        [Newtonsoft.Json.JsonIgnore] public double NetWebArea { get => AreaWebn50.Value; set => AreaWebn50.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double NetFlangeArea { get => AreaFlangen50.Value; set => AreaFlangen50.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double NetWebHeight { get => WebHeight.Value; set => WebHeight.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public double NetFlangeHeight { get => FlangeBreadth.Value; set => FlangeBreadth.Value = value; }
        public double ShearAreaOfWeb { get; set; }
        /// <summary>The profile's web thickness less half the corrosion addition, as the element identification stores it; the buckling curves read it as the web thickness.</summary>
        [Newtonsoft.Json.JsonIgnore] public double ShearAreaOfFlange { get => WebThickness.Value; set => WebThickness.Value = value; }
        /// <summary>The thickness adjustments of the local and the field strake the stiffener sits on (a negative one doubles the plate area).</summary>
        public DataAttribute<double> LocalStrakeThickAdjust { get; set; } = new DataAttribute<double>();
        /// <summary>
        /// Created directly with new DataAttribute&lt;double&gt;() rather than through
        /// RegisterNewProperty, unlike every attribute set up in the constructor. They carry no
        /// JsonIgnore, so they are serialized with the element.
        /// </summary>
        public DataAttribute<double> FieldStrakeThickAdjust { get; set; } = new DataAttribute<double>();
        /// <summary>The element's ultimate stresses: the critical and the total, under lateral and biaxial load (017's hard corner forms).</summary>
        public double UltCriticalLateral { get; set; }
        public double UltCriticalBiaxial { get; set; }
        public double UltTotalLateral { get; set; }
        public double UltTotalBiaxial { get; set; }
        // The names the ultimate strength's buckling curves (017 HullGirderUltimateStrength.BucklingModes) and plate walk (.StiffenerPlateDetails) read the
        // element under: the stiffener's web, flange, span, areas (mm2) and yield stresses, its
        // position (the root of the attached plating) and the attached plating's ends.
        [Newtonsoft.Json.JsonIgnore] public double? HWEff => WebHeight.Value;
        [Newtonsoft.Json.JsonIgnore] public double? WebHeightNet => FlangeBreadth.Value;
        [Newtonsoft.Json.JsonIgnore] public double? FlangeWidth => FlangeBreadth.Value;
        [Newtonsoft.Json.JsonIgnore] public double? FlangeThickness2 => FlangeThickness.Value;
        /// <summary>
        /// A null write stores 0.0, so a later read gives 0 rather than null: MomentOfInertia =
        /// null leaves IE_n50 at 0. AvgThicknessValue, RehAValue and ReHc below behave the same
        /// way.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double? MomentOfInertia { get => IE_n50.Value; set => IE_n50.Value = value ?? 0.0; }
        [Newtonsoft.Json.JsonIgnore] public double? PlateThickness => AttachedPlatingThickness.Value;
        [Newtonsoft.Json.JsonIgnore] public double? PlateYieldStrength => AttachedPlateYieldStress.Value;
        [Newtonsoft.Json.JsonIgnore] public double? YieldStrength => StiffYieldStress.Value;
        [Newtonsoft.Json.JsonIgnore] public double? SpanLength => Span.Value;
        [Newtonsoft.Json.JsonIgnore] public double? WaspHoleHeight => AreaSn50.Value;
        [Newtonsoft.Json.JsonIgnore] public double? WaspHoleToe => AreaPn50.Value;
        /// <summary>
        /// StiffenerName, StiffenerPropertyId, propertyID, Zone and AttachPlateNoId all resolve to
        /// StiffenerId.Value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string StiffenerName => StiffenerId.Value;
        [Newtonsoft.Json.JsonIgnore] public string ElementIdentifier => StiffId.Value;
        [Newtonsoft.Json.JsonIgnore] public double WidthofStiffenedPlate => Y.Value;
        [Newtonsoft.Json.JsonIgnore] public double ThicknessofStiffenedPlating => Z.Value;
        [Newtonsoft.Json.JsonIgnore] public double WidthFromParent => AttachedPlatingStartingY.Value;
        [Newtonsoft.Json.JsonIgnore] public double ThicknessFromParent => AttachedPlatingStartingZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double WidthFromNDim => AttachedPlatingEndingY.Value;
        [Newtonsoft.Json.JsonIgnore] public double ThicknessFromNDim => AttachedPlatingEndingZ.Value;
        /// <summary>The breadth of the attached plating (the distance between its two ends).</summary>
        [Newtonsoft.Json.JsonIgnore] public double CriticalBendingStress { get => PlateBreadth.Value; set => PlateBreadth.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public Dictionary<string, List<double>> EleThickPlateAndWidthFromParentAndNDim => ElementInfo;
        /// <summary>The attached plating's mean thickness and yield stress, and the element's yield stress, as the plate details give them.</summary>
        [Newtonsoft.Json.JsonIgnore] public double? AvgThicknessValue { get => AttachedPlatingThickness.Value; set => AttachedPlatingThickness.Value = value ?? 0.0; }
        [Newtonsoft.Json.JsonIgnore] public double? RehAValue { get => AttachedPlateYieldStress.Value; set => AttachedPlateYieldStress.Value = value ?? 0.0; }
        [Newtonsoft.Json.JsonIgnore] public double? ReHc { get => RehA.Value; set => RehA.Value = value ?? 0.0; }
        [Newtonsoft.Json.JsonIgnore] public double? StiffenerArea => AreaSn50.Value;
        [Newtonsoft.Json.JsonIgnore] public double? PlateArea => AreaPn50.Value;
        [Newtonsoft.Json.JsonIgnore] public string StiffenerPropertyId => StiffenerId.Value;
        // The names the ultimate strength's curvature steps (017 HullGirderUltimateStrength.ScenarioBAndBuckling, .StressStrainCurves, .CurvatureLoop) read the element under:
        // its tables and results, its height (mm; m as eff_plate_thick), its area (z_top; the
        // stiffener's part extrusion_dim), its y (on the centre line when 0) and its buckling inputs.
        [Newtonsoft.Json.JsonIgnore] public StiffenerCalcOutput CalcOutputData => new StiffenerCalcOutput(() => ElastoStressStrain, t => ElastoStressStrain = t, () => BucklingStressStrain, CriticalStress, RelativeStrain, FailureMode);
        [Newtonsoft.Json.JsonIgnore] public Dictionary<double, List<double>> SigmaCR1 { get => BucklingStressStrain; set => BucklingStressStrain = value; }
        /// <summary>
        /// A new ElementStrake is built from RehA.Value on each read, and only its Material is
        /// returned.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ElementStrake.ElementMaterial Material => new ElementStrake(RehA.Value).Material;
        /// <summary>
        /// PltBucklingData, StiffenerInfo and hullGirderElements each build a new holder per read.
        /// Setting PltBucklingData.HWeb = 5 changes only that throwaway copy, and CentroidZ keeps
        /// its value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public ElementHeight PltBucklingData => new ElementHeight { HWeb = CentroidZ.Value };
        [Newtonsoft.Json.JsonIgnore] public ElementStiffener StiffenerInfo => new ElementStiffener { StiffenerId = StiffenerID };
        [Newtonsoft.Json.JsonIgnore] public ElementSequence hullGirderElements => new ElementSequence { seqID = StiffId.Value };
        [Newtonsoft.Json.JsonIgnore] public double z_top => Area.Value;
        [Newtonsoft.Json.JsonIgnore] public double z_btm => Y.Value;
        [Newtonsoft.Json.JsonIgnore] public double extrusion_dim => AreaSn50.Value;
        /// <summary>
        /// The d suffix forces floating division: a CentroidZ of 1500 gives 1.5.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double eff_plate_thick => CentroidZ.Value / 1000d;
        [Newtonsoft.Json.JsonIgnore] public string propertyID => StiffenerId.Value;
        [Newtonsoft.Json.JsonIgnore] public string Zone => StiffenerId.Value;
        /// <summary>
        /// These return the attribute objects, not values, so setting .Value through them writes
        /// the element's own attribute; after AlphaP.Value = 3, PlateArea returns 3.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> PlatePressureSpacing => PlateBreadth;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> LoadedPlateThickness => AttachedPlatingThickness;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> YoungsModulus => AttachedPlateYieldStress;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> NetWebThickness => WebThickness;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> StiffenerGrade => StiffYieldStress;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> AlphaP => AreaPn50;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> BetaP => AreaSn50;

        /// <summary>
        /// Minimal holders for the snapshots built by PltBucklingData and StiffenerInfo; they keep
        /// no link back to the element.
        /// </summary>
        public class ElementHeight { public double HWeb { get; set; } }
        public class ElementStiffener { public int StiffenerId { get; set; } }
    }
}
