using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One elementary plate panel. It holds geometry in Y and Z, side lengths, material and section
    /// references, the governing load case and assessment type, and its classification. Required
    /// thicknesses and capacities are written back into it by rule calculators.
    /// </summary>
    public class EPPModel : BaseItem, IStructureType
    {

        public static int id;

        private DataAttribute<int> m_eppID;

        /// <summary>
        /// Identifies whether the plate/stiffener is a LCB and LCG EPP or not
        /// </summary>
        private bool m_isLCBEPP;

        private DataAttribute<string> m_eppLabel;

        private DataAttribute<int> m_refGeomId;
        private DataAttribute<double> m_startY;
        private DataAttribute<double> m_endY;
        private DataAttribute<double> m_startZ;
        private DataAttribute<double> m_endZ;
        private DataAttribute<StiffenerPlatingTypes> m_eFrameSystem;

        private DataAttribute<double?> m_eppLength;
        private DataAttribute<double?> m_eppBreadth;

        private IntermediateLoadSet m_dominentLoadSet;
        private DataAttribute<EnumLoadCase> m_dominentLoadCase;
        private DataAttribute<AssessmentType> m_currentAssessment;
        private Point3D m_lcp;
        private int[] m_attachedCompartments;
        private DataAttribute<StrakeTypes> m_memberType;
        private DataAttribute<bool> m_isOuterShell;
        private DataAttribute<EnumExposedDeckLocation> m_deckLocation;
        private DataAttribute<double> m_secondaryStiffSpacing;
        private DataAttribute<double?> m_lepp;
        private DataAttribute<bool> m_isStiffener;
        private List<IntermediateLoadSet> m_lstIntermediateLoadSetList;
        private DataAttribute<bool> m_isSelected;

        private DataAttribute<double> m_impactThickness;
        private DataAttribute<double> m_sloshingThickness;
        private NDataAttribute<double> m_bendingEficiency;
        private DataAttribute<int> m_materialID;
        private double m_ePPandHorizontalPlaneAngle;
        private Point3D m_arcStartPoint;
        private DataAttribute<bool> m_isKnuckleAtStart;
        private DataAttribute<bool> m_isKnuckleAtEnd;

        public EPPModel()
        {
            // Every attribute is registered under a fixed name, and that name is the key the base
            // item uses for this value. Renaming a string here detaches the property from any data
            // already stored under the old name.
            m_eppID = RegisterNewProperty<int>("EPPId", ValidateData, "");
            SectionID = RegisterNewProperty<int>("SectionID", ValidateData, "");
            m_refGeomId = RegisterNewProperty<int>("RefGeomID", ValidateData, "");
            m_materialID = RegisterNewProperty<int>("MaterialID", ValidateData, "");
            m_startY = RegisterNewProperty<double>("StartY", ValidateData, "", true, "mm");
            m_endY = RegisterNewProperty<double>("EndY", ValidateData, "", true, "mm");
            m_startZ = RegisterNewProperty<double>("StartZ", ValidateData, "", true, "mm");
            m_endZ = RegisterNewProperty<double>("EndZ", ValidateData, "", true, "mm");
            m_eFrameSystem = RegisterNewProperty<StiffenerPlatingTypes>("EPPFrameSystem", ValidateData, "", true);
            // EPPLength is registered in metres while EPPBreadth below is registered in
            // millimetres. Any code comparing the two has to convert one of them first.
            m_eppLength = RegisterNewProperty<double?>("EPPLength", ValidateData, "Length of plate panel, a", true, "m");// for 'a' Long side of plate
            m_eppBreadth = RegisterNewProperty<double?>("EPPBreadth", ValidateData, "Length of the shorter side of the plate panel, b ", true, "mm");// for 'b' Short side of plate

            m_isSelected = RegisterNewProperty<bool>("IsSelected", ValidateData, "");
            m_dominentLoadCase = RegisterNewProperty<EnumLoadCase>("DominentLoadCase", ValidateData, "");
            m_currentAssessment = RegisterNewProperty<AssessmentType>("CurrentAssessment", ValidateData, "");
            m_memberType = RegisterNewProperty<StrakeTypes>("MemberType", ValidateData, "");
            m_isOuterShell = RegisterNewProperty<bool>("IsOuterShell", ValidateData, "");
            m_deckLocation = RegisterNewProperty<EnumExposedDeckLocation>("DeckLocation", ValidateData, "");
            m_secondaryStiffSpacing = RegisterNewProperty<double>("SecondaryStiffenerSpacing", ValidateData, "Stiffener spacing, s", "mm");
            m_lepp = RegisterNewProperty<double?>("LEpp", ValidateData, "Length of longer side of plate panel, lp", "m");
            m_isStiffener = RegisterNewProperty<bool>("IsStiffener", ValidateData, "");
            m_impactThickness = RegisterNewProperty<double>("ImpactThickness", ValidateData, "");
            m_bendingEficiency = RegisterNewNullProperty<double>("BendingCapacity", ValidateData, "");
            m_eppLabel = RegisterNewProperty<string>("EPPLabel", ValidateData, "");
            m_sloshingThickness = RegisterNewProperty<double>("SloshingThickness", ValidateData, "SloshingThickness");
            // This constructor marks the panel as not an LCB EPP. The section and material
            // constructor marks it as one, so the chosen constructor decides this flag.
            IsLCBEPP = false;
            m_isKnuckleAtStart = RegisterNewProperty<bool>("IsKnuckleAtStart", ValidateData, "");
            m_isKnuckleAtEnd = RegisterNewProperty<bool>("IsKnuckleAtEnd", ValidateData, "");
        }

        /// <summary>
        /// Builds a panel tied to a section and a material by copying their IDs. It does not call
        /// RegisterNewProperty, so coordinates, label, frame system, breadth and knuckle flags stay
        /// null until assigned. Both arguments must be non-null, because their ID values are read
        /// directly.
        /// </summary>
        public EPPModel(SectionModel section, MaterialModel material)
        {
            // Two slots hold the compartments attached to the panel.
            AttachedComparetments = new int[2];
            SectionID = new DataAttribute<int>(section.SectionID.Value, "SectionId", "");
            MaterialID = new DataAttribute<int>(material.MaterialID.Value, "MaterialId", "");
            DominentLoadCase = new DataAttribute<EnumLoadCase>(default(EnumLoadCase), "", "");
            CurrentAssessment = new DataAttribute<AssessmentType>(AssessmentType.ULS, "", "");
            NetThicknessReq = new DataAttribute<double>(0, "", "");
            MinThickness = new DataAttribute<double>(0, "", "");
            MemberType = new DataAttribute<StrakeTypes>(StrakeTypes.Default, "", "");
            DeckLocation = new DataAttribute<EnumExposedDeckLocation>(EnumExposedDeckLocation.NotApplicable, "", "");
            IsOuterShell = new DataAttribute<bool>(false, "", "");
            PlateThkMax = new DataAttribute<double>(0, "", "mm");
            EPPLength = new DataAttribute<double?>(0, "", "");
            IsStiffener = new DataAttribute<bool>(false, "", "");
            IntermediateLoadSetList = new List<IntermediateLoadSet>();
            // This expression is evaluated once, here, using the values assigned just above. With
            // IsStiffener false and MemberType Default, it is true only if Default is one of the
            // listed primary types. Moving this line above those assignments would make it read
            // unset attributes. Later changes to MemberType or IsStiffener do not update
            // IsSelected.
            IsSelected = new DataAttribute<bool>(IsStiffener.Value || MemberType.Value == StrakeTypes.PrimaryBhdStiffener ||
                                                                       MemberType.Value == StrakeTypes.PrimaryBhdUserCreated ||
                                                                       MemberType.Value == StrakeTypes.PrimaryLongitudinalStiffener ||
                                                                       MemberType.Value == StrakeTypes.PrimaryTransverseStiffener ||
                                                                       MemberType.Value == StrakeTypes.PrimaryUserCreated, "", "");
            // The ratio starts at 0.859 for every panel built through this constructor.
            PSPLRatio = new DataAttribute<double>(0.859, "", "");
            IsLCBEPP = true;
            BucklingRatio = new DataAttribute<double>(0, "", "");
            MinThickness = new DataAttribute<double>(0, "", "");
            BendingCapacity = new NDataAttribute<double>(0, "");
        }

        /// <summary>
        /// CompareIgnore excludes this member from attribute-wise comparison of two panels.
        /// Identity, results and load data are marked this way, so comparisons cover only geometry
        /// and classification inputs.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> EPPId
        {
            get { return m_eppID; }
            set { m_eppID = value; }
        }
        public bool IsLCBEPP
        {
            get { return m_isLCBEPP; }
            set { m_isLCBEPP = value; }
        }

        [CompareIgnore]
        public DataAttribute<string> EPPLabel
        {
            get { return m_eppLabel; }
            set { m_eppLabel = value; }
        }

        public DataAttribute<int> RefGeomID
        {
            get { return m_refGeomId; }
            set { m_refGeomId = value; }
        }

        public DataAttribute<double> StartY
        {
            get { return m_startY; }
            set { m_startY = value; }
        }

        public DataAttribute<double> EndY
        {
            get { return m_endY; }
            set { m_endY = value; }
        }

        public DataAttribute<double> StartZ
        {
            get { return m_startZ; }
            set { m_startZ = value; }
        }

        public DataAttribute<double> EndZ
        {
            get { return m_endZ; }
            set { m_endZ = value; }
        }

        public DataAttribute<StiffenerPlatingTypes> EPPFrameSystem
        {
            get { return m_eFrameSystem; }
            set { m_eFrameSystem = value; }
        }

        public DataAttribute<double?> EPPLength
        {
            get { return m_eppLength; }
            set { m_eppLength = value; }
        }

        public DataAttribute<double?> EPPBreadth
        {
            get { return m_eppBreadth; }
            set { m_eppBreadth = value; }
        }

        /// <summary>
        /// Returns the shorter of the two panel sides. The breadth is first read in its "mm"
        /// display unit. The length is taken as its stored Value. If EPPLength.Value is null, the
        /// conversion yields 0, so the result is at most 0.
        /// </summary>
        public double EPPMinBreadthLength
        {
            get
            {
                string displayUnit = "mm";
                double breath = 0;
                // Breadth stays 0 if the display value cannot be produced. In that case a positive
                // length still gives 0 as the minimum.
                EPPBreadth.TryGetValueAs(displayUnit, out breath);
                return System.Math.Min(System.Convert.ToDouble(EPPLength.Value), breath);
            }
        }

        public DataAttribute<bool> IsSelected
        {
            get { return m_isSelected; }
            set { m_isSelected = value; }
        }

        public double EPPandHorizontalPlaneAngle
        {
            get
            {
                return m_ePPandHorizontalPlaneAngle;
            }
            set
            {
                m_ePPandHorizontalPlaneAngle = value;

            }
        }
        public Point3D ArcStartPoint
        {
            get
            {
                return m_arcStartPoint;
            }
            set
            {
                m_arcStartPoint = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<double> NetThicknessReq { get; set; }
        [CompareIgnore]
        public DataAttribute<double> MinThickness { get; set; }

        [CompareIgnore]
        public DataAttribute<double> BucklingRatio { get; set; }
        [CompareIgnore]
        public DataAttribute<double> PlateThkMax { get; set; }
        [CompareIgnore]
        public DataAttribute<double> PSPLRatio { get; set; }
        [CompareIgnore]
        public DataAttribute<bool> Slenderness { get; set; }
        [CompareIgnore]
        public DataAttribute<int> SectionID { get; set; }

        [CompareIgnore]
        public DataAttribute<int> MaterialID
        {
            get { return m_materialID; }
            set { m_materialID = value; }
        }
        [CompareIgnore]
        // The position's id under the name the structure types share (the cross-section kernel reads it): its EPPId.
        [JsonIgnore]
        public DataAttribute<int> ID { get { return EPPId; } set { EPPId = value; } }

        /// <summary>
        /// Holds the governing load set chosen from the intermediate sets. It is null until
        /// something assigns it, in both constructors.
        /// </summary>
        [CompareIgnore]
        public IntermediateLoadSet DominentLoadSet
        {
            get { return m_dominentLoadSet; }
            set { m_dominentLoadSet = value; }
        }
        [CompareIgnore]
        public DataAttribute<EnumLoadCase> DominentLoadCase
        {
            get { return m_dominentLoadCase; }
            set { m_dominentLoadCase = value; }
        }

        [CompareIgnore]
        public DataAttribute<AssessmentType> CurrentAssessment
        {
            get { return m_currentAssessment; }
            set { m_currentAssessment = value; }
        }
        [CompareIgnore]
        public Point3D Lcp
        {
            get { return m_lcp; }
            set { m_lcp = value; }
        }

        [CompareIgnore]
        public int[] AttachedComparetments
        {
            get { return m_attachedCompartments; }
            set { m_attachedCompartments = value; }
        }

        [CompareIgnore]
        public DataAttribute<StrakeTypes> MemberType
        {
            get { return m_memberType; }
            set { m_memberType = value; }
        }
        [CompareIgnore]
        public DataAttribute<bool> IsOuterShell
        {
            get { return m_isOuterShell; }
            set { m_isOuterShell = value; }
        }

        public DataAttribute<EnumExposedDeckLocation> DeckLocation
        {
            get { return m_deckLocation; }
            set { m_deckLocation = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> SecondaryStiffSpacing
        {
            get { return m_secondaryStiffSpacing; }
            set { m_secondaryStiffSpacing = value; }
        }

        [CompareIgnore]
        public DataAttribute<double?> Lepp
        {
            // The getter returns the same attribute object as EPPLength, not m_lepp. Changes made
            // through either property are seen by both.
            get { return m_eppLength; }
            set
            {
                // The assigned value is not stored. Only m_lepp is pointed at the EPPLength
                // attribute.
                m_lepp = m_eppLength;
            }
        }

        [CompareIgnore]
        public DataAttribute<bool> IsStiffener
        {
            get { return m_isStiffener; }
            set { m_isStiffener = value; }
        }

        /// <summary>
        /// The load set list is left out of JSON output. It is rebuilt in memory, starting empty in
        /// the section constructor, and is not persisted with the panel.
        /// </summary>
        [CompareIgnore]
        [JsonIgnore]
        public List<IntermediateLoadSet> IntermediateLoadSetList
        {
            get { return m_lstIntermediateLoadSetList; }
            set { m_lstIntermediateLoadSetList = value; }
        }
        [CompareIgnore]
        public DataAttribute<double> ImpactThickness
        {
            get { return m_impactThickness; }
            set { m_impactThickness = value; }
        }
        [CompareIgnore]
        public DataAttribute<double> SloshingThickness
        {
            get { return m_sloshingThickness; }
            set { m_sloshingThickness = value; }
        }

        /// <summary>
        /// The backing attribute is nullable, so an absent capacity can be told apart from a
        /// computed zero.
        /// </summary>
        [CompareIgnore]
        public NDataAttribute<double> BendingCapacity
        {
            get { return m_bendingEficiency; }
            set { m_bendingEficiency = value; }
        }

        public DataAttribute<bool> isKnuckleAtStart
        {
            get { return m_isKnuckleAtStart; }
            set { m_isKnuckleAtStart = value; }
        }
        public DataAttribute<bool> isKnuckleAtEnd
        {
            get { return m_isKnuckleAtEnd; }
            set { m_isKnuckleAtEnd = value; }
        }

        /// <summary>
        /// Visitor dispatch: the calculator's overload for EPPModel runs, so the panel type picks
        /// the rule logic without a type check. The calculator must be non-null.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Visit(this);
        }

        // How ModelManager.CreateEPPs sets up an element: input codes, the parent it was split from
        // (Dim), whether it applies and its plating type.
        public EnumInputType TransverseCode { get; set; }
        public EnumInputType CalcInputCode { get; set; }
        public string Dim { get; set; }
        public bool Applicable { get; set; }
        public StiffenerPlatingTypes PlatingType { get; set; }

        // Where the element lies in its group: aft or forward part, place in the stiffener (PAS), its
        // category (plating, bar or stiffener), whether it is at the section end, and the section a
        // split part belongs to.
        public bool IsAFT { get; set; }
        public StiffenerType Location { get; set; }
        public StiffenerPlatingTypes Category { get; set; }
        public bool IsAtSectionEnd { get; set; }
        public int? X { get; set; }

        // Dimensions of an LCB flange or web element, set from its strake (ModelManager.SetPropertiesForLCBEPPs).
        public DataAttribute<double> DimX1 { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> DimX2 { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> DimY2 { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> DimDakL { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> DimThetaD { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> DimSpan { get; set; } = new DataAttribute<double>();
        // Members the modeler reads.
        public List<int> StrakeIdList { get; } = new List<int>();

        /// <summary>
        /// What the rule manager prepares on the EPP before its assessments: the lateral support
        /// and breadth of its strake, the strake's load calculation point, its unique id, its
        /// geometry point (m) and that point on its moulded line (y, z).
        /// </summary>
        public DataAttribute<bool> IsLateralySupported { get; set; } = new DataAttribute<bool>(false);
        public DataAttribute<double> Ctf { get; set; } = new DataAttribute<double>(0.0, "EPP breadth", "mm");
        public DataAttribute<double> LCP { get; set; } = new DataAttribute<double>(0.0);
        public int n_EPPUID { get; set; }
        public Point3D EPPPoint1InM { get; set; }
        public double[] EPPPoint1YZInM { get; set; }

        /// <summary>
        /// The panel's values under the names the plate buckling check reads: its member type,
        /// section, ends, span (length), stiffener spacing (breadth), plating system, label,
        /// plate thickness, id, material and first point.
        /// </summary>
        public DataAttribute<StrakeTypes> StrakeType => MemberType;
        public DataAttribute<int> SecNr => SectionID;
        public DataAttribute<double> FromY => StartY;
        public DataAttribute<double> ToY => EndY;
        public DataAttribute<double> FromZ => StartZ;
        public DataAttribute<double> ToZ => EndZ;
        public DataAttribute<double?> Span => EPPLength;
        public DataAttribute<double?> StiffenerSpacing => EPPBreadth;
        public DataAttribute<StiffenerPlatingTypes> FlangeType => EPPFrameSystem;
        public DataAttribute<string> EPPType => EPPLabel;
        public DataAttribute<double> Thickness => PlateThkMax;
        public DataAttribute<int> Id => EPPId;
        /// <summary>The panel's long side a and short side b (mm), as the hull girder shear assessment's panel calculator reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Length => new DataAttribute<double>((EPPLength.Value ?? 0) * 1000);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Width => new DataAttribute<double>(EPPBreadth.Value ?? 0);
        public DataAttribute<int> MaterialId => MaterialID;
        public Point3D StartPoint => EPPPoint1InM;

        /// <summary>What the cross-section sketcher writes back onto the end-point position: its type id (the EPP id), the strake it lies on, the boundary path index, the frame reference and a pillar's position; a frame not fixed comes as a triple (F1, W, F2).</summary>
        public int EPPTypeID => EPPId.Value;
        public bool IsFrameNotFixed { get; set; }
        public DataAttribute<int> StrakeIndex { get; set; } = new DataAttribute<int>();
        public DataAttribute<int> BdryPolyU { get; set; } = new DataAttribute<int>();
        public DataAttribute<string> FrameRefName { get; set; } = new DataAttribute<string>();
        public Point3D PillarPosition { get; set; }

        /// <summary>What the plate panel calculator reads of a stiffener on the panel: whether it is coupled (joined to a member across the plating) and its web depth set beforehand (mm).</summary>
        public bool CouplingIsAvailable { get; set; }
        public double PrecalculatedWebDepth_mm { get; set; }
        // The names the hull girder ultimate strength pieces (017) read an EPP under: its id, its label
        // ("7-1" for the first part of a split EPP), its two ends (start y,z = GL y,z; end = GL w,v).
        [Newtonsoft.Json.JsonIgnore] public int ObjectID => ID.Value;
        [Newtonsoft.Json.JsonIgnore] public int EID => ID.Value;
        [Newtonsoft.Json.JsonIgnore] public int LocalID => ID.Value;
        [Newtonsoft.Json.JsonIgnore] public int EPPID => ID.Value;
        [Newtonsoft.Json.JsonIgnore] public int __panelid => StrakeIndex.Value;
        [Newtonsoft.Json.JsonIgnore] public string SubType => EPPLabel.Value;
        [Newtonsoft.Json.JsonIgnore] public string LongIDLabel => EPPLabel.Value;
        [Newtonsoft.Json.JsonIgnore] public string EppId => EPPLabel.Value;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> Name => EPPLabel;
        public string GetID() => EPPLabel.Value;
        public string GetDPOptions() => EPPLabel.Value;
        public int GetGLx() => ID.Value;
        public double GetGLy() => StartY.Value;
        public double GetGLz() => StartZ.Value;
        public double GetGLw() => EndY.Value;
        public double GetGLv() => EndZ.Value;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Y1 => StartY;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Z1 => StartZ;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Y2 => EndY;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Z2 => EndZ;
        [Newtonsoft.Json.JsonIgnore] public double PositionY => StartY.Value;
        [Newtonsoft.Json.JsonIgnore] public double PositionZ => StartZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double EndPositionY => EndY.Value;
        [Newtonsoft.Json.JsonIgnore] public double EndPositionZ => EndZ.Value;
        /// <summary>The EPP's start and end as (x, y, z), x = 0 in the section plane.</summary>
        [Newtonsoft.Json.JsonIgnore] public double[] EPPCoordinates => new[] { 0.0, StartY.Value, StartZ.Value };
        [Newtonsoft.Json.JsonIgnore] public double[] HKCCoordinatesAfter => new[] { 0.0, EndY.Value, EndZ.Value };
        [Newtonsoft.Json.JsonIgnore] public StrakeTypes SubStructure => MemberType.Value;
        [Newtonsoft.Json.JsonIgnore] public StiffenerPlatingTypes StiffPlateType => PlatingType;
        [Newtonsoft.Json.JsonIgnore] public short StiffenerPlatingType => (short)PlatingType;
        /// <summary>The EPP that comes before this one at its start (the id the split parts key on).</summary>
        public int BeginEPPConnectionID { get; set; }
        public int GetDeckHouseId() => (int)DeckLocation.Value;
        /// <summary>True when the other EPP meets this one at one of its ends.</summary>
        public bool IsStrakeConnectedAtEPP(EPPModel other) =>
            other != null && other != this && new[] { other.StartY.Value, other.EndY.Value }.Zip(new[] { other.StartZ.Value, other.EndZ.Value }, (y, z) => new[] { y, z })
                .Any(p => (Math.Abs(p[0] - StartY.Value) <= 0.001 && Math.Abs(p[1] - StartZ.Value) <= 0.001) || (Math.Abs(p[0] - EndY.Value) <= 0.001 && Math.Abs(p[1] - EndZ.Value) <= 0.001));
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> Index => StrakeIndex;
        /// <summary>The heights of the EPP's two ends.</summary>
        [Newtonsoft.Json.JsonIgnore] public double HeightOfEnd1 => StartZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double HeightOfEnd2 => EndZ.Value;
        /// <summary>The higher and the lower stress on the plate (its hard corner form's sigmas), as the hull girder assessment leaves them.</summary>
        public double HighSigma { get; set; }
        public double LowSigma { get; set; }
        public double GetHighSigma() => HighSigma;
        public double GetLowSigma() => LowSigma;
        /// <summary>True when the strake holds this EPP.</summary>
        public bool IsStrakePosition(StrakeModel strake) => strake != null && strake.EppList != null && strake.EppList.Any(e => e.ID.Value == ID.Value);
        /// <summary>The EPP's kind: the edge of a large opening or a plate.</summary>
        public EdgeProcessingType GetEPPType() => EPPType.Value == "LargeOpening" ? EdgeProcessingType.LargeOpeningEPP : EdgeProcessingType.Plate;
        // The names the ultimate strength's plate details (017 HullGirderUltimateStrength.StiffenerPlateDetails, .StiffPlateDetails, .HardCornerPlateDetails) read an EPP under: its label
        // (location), the split group it belongs to (tag), its ends and its sequence in the group.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> EppID => EPPId;
        // The names the shear flow calculator reads: the panel's id and member type, and the ratios it orders the
        // bottom panels by (lowest first) and bounds the centre compartment's volume with.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> Identifier => EPPId;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<StrakeTypes> StrakeName => MemberType;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> LDRatioValue { get; set; } = new DataAttribute<double>(0.0);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> OriginalLbdRto { get; set; } = new DataAttribute<double>(0.0);
        [Newtonsoft.Json.JsonIgnore] public string EPPLocation => EPPLabel.Value ?? string.Empty;
        [Newtonsoft.Json.JsonIgnore] public string EppTag => (EPPLabel.Value ?? string.Empty).Split('-')[0];
        [Newtonsoft.Json.JsonIgnore] public EppLabelInfo Label => new EppLabelInfo { Name = EPPLabel.Value ?? string.Empty, Number = StrakeIndex.Value };
        [Newtonsoft.Json.JsonIgnore] public EppLabelInfo Sequence => Label;
        [Newtonsoft.Json.JsonIgnore] public double SectionBreakWidth => StartY.Value;
        [Newtonsoft.Json.JsonIgnore] public double SectionBreakThickness => StartZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double NewPlateWidth => EndY.Value;
        [Newtonsoft.Json.JsonIgnore] public double NewPlateThickness => EndZ.Value;
        [Newtonsoft.Json.JsonIgnore] public EppLocationInfo EppLocation => new EppLocationInfo(this);
        [Newtonsoft.Json.JsonIgnore] public EppStructure EPPStructuralDetails => new EppStructure { MaterialId = ID.Value, LocationCode = EPPLabel.Value ?? string.Empty };

        public class EppLabelInfo
        {
            public string Name { get; set; }
            public int Number { get; set; }
        }

        /// <summary>The EPP's position: begin (yb, zb) and end (ye, ze).</summary>
        public class EppLocationInfo
        {
            public EppLocationInfo(EPPModel epp) { _eppPos = new EppPosition { _yb = epp.StartY.Value, _zb = epp.StartZ.Value, _ye = epp.EndY.Value, _ze = epp.EndZ.Value }; }
            public EppLocationInfo epp => this;
            public EppPosition _eppPos { get; }
        }

        public class EppPosition
        {
            public double _yb, _zb, _ye, _ze;
        }

        /// <summary>The EPP's structural record: the key of its plate (the EPP id) and its location code (label).</summary>
        public class EppStructure
        {
            public int MaterialId { get; set; }
            public string LocationCode { get; set; }
        }
        /// <summary>The plate's stiffener spacing (mm) and its span (m): the sides s and l of the stiffened plate's buckling panel.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> WobbleAngle => SecondaryStiffSpacing;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> AxialAngle => new DataAttribute<double>((Span.Value ?? 0.0) / 1000d);
    }

    /// <summary>The kinds of EPP the ultimate strength's hard corner identification tells apart.</summary>
    public enum EdgeProcessingType
    {
        Plate,
        LargeOpeningEPP
    }
}
