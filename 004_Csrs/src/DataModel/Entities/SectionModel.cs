/*
 * Holds one cross-section of the longitudinal model. It keeps registered data attributes for the
 * section's identity, location and computed values, the geometry, node, edge, strake, stiffener
 * and compartment lists that make it up, and many id-to-id lookup tables that link spaces,
 * strakes, stiffeners and end-point positions. The constructor registers each attribute through
 * RegisterNewProperty and creates most lookup tables, while the structural lists stay null until a
 * caller assigns them. Setters of those lists call SetSectionModelDirtyInfo, and the dirty-flag
 * methods work on the one flag dictionary that the parameterless SetSectionModelDirtyInfo seeds.
 * FrameNoValidation and ValidateOffset check the frame number and offset against the root's frame
 * spacing and web frame tables, returning a resource message on the first failed check, and
 * ValidateObject turns encoded error strings into CsrsValidationError entries.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public partial class SectionModel : BaseItem
    {
        /// <summary>
        /// Member variables
        /// </summary>
        #region Declarations

        public static int m_id = 0;
        /// <summary>
        /// Each DataAttribute field below is assigned once in the constructor from
        /// RegisterNewProperty, so the public getters hand out that same registered instance until
        /// a setter replaces it.
        /// </summary>
        private DataAttribute<int> m_sectionID;
        private DataAttribute<string> m_sectionName;
        private NDataAttribute<int> m_frameNo;
        private DataAttribute<int?> m_offset;
        private DataAttribute<string> m_secComment;
        /// <summary>
        /// Stays null after construction; the MaterialZone setter assigns it and passes the new
        /// collection to SetSectionModelDirtyInfo.
        /// </summary>
        private ObservableCollectionExtention<MaterialZone> m_materialZone;
        private ObservableCollectionExtention<GeometryModel> m_geometryList;
        /// <summary>
        /// This list and the other structural lists down to m_compartmentModel are not created by
        /// the constructor and are null until their property setters run.
        /// </summary>
        private List<Node> m_gobalNodeList;
        private List<Edge> m_globalEdgeList;
        private List<StrakeModel> m_strakeList;
        private List<EPPModel> m_eppList;
        private List<StiffenerModel> m_stiffenerGroupList;
        private List<StiffenerProperty> m_stiffenersList;
        private List<CompartmentModel> m_compartmentModel;
        private GeometryModel m_currentGeometryModel;
        private DataAttribute<bool> m_bReflected;
        /// <summary>
        /// Holds a single region value, while m_currentSectRegionList holds the full list that
        /// GetFinalCompartmentRegionForSection reduces to one region.
        /// </summary>
        private DataAttribute<EnumCompartmentRegion> m_currentSectRegion;
        /// <summary>
        /// Not created in the constructor, so FrameNoValidation fails with GB00060 until some
        /// caller fills this list.
        /// </summary>
        private List<EnumCompartmentRegion> m_currentSectRegionList;
        private DataAttribute<double> m_bx;
        private DataAttribute<double> m_x;
        private DataAttribute<double> m_xl;
        private DataAttribute<double> m_zna;
        private DataAttribute<double> m_iyn50;
        private DataAttribute<double> m_zn50;
        private DataAttribute<double> m_iGross;
        private DataAttribute<double> m_zGross;
        private DataAttribute<StrengthMemberType> m_currentStrengthMember;
        private DataAttribute<StiffenerPlatingTypes> m_stiffPlatingType;
        private DataAttribute<double> m_zh;
        private DataAttribute<double> m_zbd;
        private DataAttribute<double> m_zf;
        private SectionalProperties m_sectProp_Grs;
        private SectionalProperties m_sectProp_Net;
        private HullGirderResultsModel _HGmodel;
        private LCBModel _lcbModel;
        private DataAttribute<bool> m_isMidShipSection;
        /// <summary>
        /// The Dictionary&lt;int, List&lt;int&gt;&gt; fields map one id to a list of related ids,
        /// such as a space id to its stiffener ids or a strake id to its EPP ids; each is exposed
        /// through a matching property with a public setter.
        /// </summary>
        private Dictionary<int, List<int>> m_stiffenerListForSpaceID;
        private Dictionary<int, int> m_CompartmentIDForSpaceID;
        private Dictionary<int, List<int>> m_stiffenerIDListForStrakeID;
        private Dictionary<int, List<int>> m_eppIDlistForStrakeID;
        private Dictionary<int, List<int>> m_strakeIDListForSpaceID;
        private Dictionary<int, List<int>> m_CompartmentIDListForAttachedCompartmentID;
        private Dictionary<int, List<int>> m_stiffEppList;
        /// <summary>
        /// Unlike the other id maps, this one and m_spaceIdListForEppId are not created in the
        /// constructor and stay null until assigned through LCPForEPPID or SpaceIdListForEppId.
        /// </summary>
        private Dictionary<int, double[]> m_lCPForEPPID;
        private Dictionary<int, List<int>> m_spaceIdListForEppId;
        /// <summary>
        /// The only map created by a field initializer; for each strake id it holds the points,
        /// each tagged with an ELineType, that are recorded for splitting that strake.
        /// </summary>
        private Dictionary<int, Dictionary<Point3D, ELineType>> m_strakeListToSplit = new Dictionary<int, Dictionary<Point3D, ELineType>>();
        private Dictionary<int, int> m_numberOfLoadPoints;
        private Dictionary<int, double> m_llp;
        private DataAttribute<double> m_distanceBetweenFloors = null;
        private List<int> m_updatedDataTab = null;
        private DataAttribute<double> m_aftb2 = null;
        private DataAttribute<double> m_aftb3 = null;
        private DataAttribute<double> m_fwdb2 = null;
        private DataAttribute<double> m_fwdb3 = null;
        private bool m_regionFlag = false;
        private int m_iOrder;

        private bool m_parentRegen = false;

        /// <summary>
        /// Created empty in the constructor and filled with the five section flags by
        /// SetSectionModelDirtyInfo; until then SetDirtyFlag and ResetDirtyFlag change nothing and
        /// GetDirtyFlagStatus returns null.
        /// </summary>
        private Dictionary<LongModelingDirtyFlags, bool> m_dicSectionDirtyFlagSet = null;
        /// <summary>
        /// These three maps hold one double per EnumLoadingCondition and start empty in the
        /// constructor.
        /// </summary>
        private Dictionary<EnumLoadingCondition, double> m_bH;
        private Dictionary<EnumLoadingCondition, double> m_bIB;
        private Dictionary<EnumLoadingCondition, double> m_hHPL;
        /// <summary>
        /// Built directly in the constructor with a default of 0.0, not through RegisterNewProperty
        /// like the other attributes.
        /// </summary>
        private DataAttribute<double> m_hdb;

        /// <summary>
        /// Variable added to maintain count of each strakes existing in DataModel
        /// </summary>
        private Dictionary<string, int> m_strakeNameCount;

        /// <summary>
        /// variable added to make section select in report window
        /// </summary>
        private DataAttribute<bool> m_select;

        private ShearFlowModel m_longShearFlowModel;

        private Dictionary<int, List<int>> m_stiffIDListForPanelID;

        private Point3D m_intersectPtDeckAndSide;

        [CompareIgnore]
        public Dictionary<int, Dictionary<double, double>> CompartmentBredthForFillinglevels = new Dictionary<int, Dictionary<double, double>>();

        [CompareIgnore]
        public Dictionary<int, FrameType> EPPFrameType = new Dictionary<int, FrameType>();

        private bool m_bContainsSpaceBoundary;
        private bool m_isSpaceCompletedDefined;
        private bool m_eppRegen;
        private bool m_compRegen;

        /// <summary>
        /// Initializes a new instance of the <see cref="SectionModel"/> class.
        /// </summary>
        public SectionModel()
        {
            // Each RegisterNewProperty call passes the property name, ValidateData as the
            // validator, a description text or null, a flag, a unit text and
            // EnumInputType.Straight, and the returned attribute is stored in the matching field.
            m_sectionID = RegisterNewProperty<int>("SectionID", ValidateData, null, true, "", EnumInputType.Straight);
            m_sectionName = RegisterNewProperty<string>("SectionName", ValidateData, null, true, "", EnumInputType.Straight);
            m_parentRegen = false;
            // FrameNo is the only attribute registered through RegisterNewNullProperty, giving an
            // NDataAttribute whose HasValue is read by ValidateOffset.
            m_frameNo = RegisterNewNullProperty<int>("FrameNo", ValidateData, "Location at frame No", true, "", EnumInputType.Straight);
            m_offset = RegisterNewProperty<int?>("Offset", ValidateData, "Offset", false, "", EnumInputType.Straight);
            m_secComment = RegisterNewProperty<string>("SecComment", ValidateData, null, false, "", EnumInputType.Straight);
            m_isMidShipSection = RegisterNewProperty<bool>("IsMidShipSection", ValidateData, null, false, "", EnumInputType.Straight);
            m_bReflected = RegisterNewProperty<bool>("Reflected", ValidateData, null, false, "", EnumInputType.Straight);
            m_currentSectRegion = RegisterNewProperty<EnumCompartmentRegion>("CurrentSectionRegion", ValidateData, null, true, "", EnumInputType.Straight);
            m_x = RegisterNewProperty<double>("X", ValidateData, "x-coordinate of calculation point with respect to coordinate system, X", true, "m", EnumInputType.Straight);
            m_zna = RegisterNewProperty<double>("Zna", ValidateData, null, false, null, EnumInputType.Straight);
            m_xl = RegisterNewProperty<double>("XL", ValidateData, null, true, "", EnumInputType.Straight);
            m_bx = RegisterNewProperty<double>("Bx", ValidateData, null, true, "", EnumInputType.Straight);
            m_iyn50 = RegisterNewProperty<double>("Iyn50", ValidateData, null, true, "", EnumInputType.Straight);
            // The field m_zn50 is registered under the name "Izn50", so that is the name the
            // registration machinery sees for the Zn50 property.
            m_zn50 = RegisterNewProperty<double>("Izn50", ValidateData, null, true, "", EnumInputType.Straight);
            m_zGross = RegisterNewProperty<double>("ZGross", ValidateData, null, true, "", EnumInputType.Straight);
            m_iGross = RegisterNewProperty<double>("IGross", ValidateData, null, true, "", EnumInputType.Straight);
            m_zh = RegisterNewProperty<double>("Zh", ValidateData, "", false, null, EnumInputType.Straight);
            m_zbd = RegisterNewProperty<double>("Zbd", ValidateData, "", false, null, EnumInputType.Straight);
            m_zf = RegisterNewProperty<double>("Zf", ValidateData, "", false, null, EnumInputType.Straight);
            m_currentStrengthMember = RegisterNewProperty<StrengthMemberType>("CurrentStrengthMember", ValidateData, "", false, null, EnumInputType.Straight);
            m_stiffPlatingType = RegisterNewProperty<StiffenerPlatingTypes>("StiffenerPlatingType", ValidateData, "", false, null, EnumInputType.Straight);
            // The lookup tables created from here on start empty, while LCPForEPPID,
            // SpaceIdListForEppId, StrakeNameCountBasedonMemberType, CurrentSectionRegionList,
            // CurrentGeometryModel, both SectionalProperties, HGmodel, LCBModel and
            // BendingMomentLoadScenario are left null.
            m_numberOfLoadPoints = new Dictionary<int, int>();
            // Uses a RegisterNewProperty overload without the flag argument, with "m" as the unit.
            m_distanceBetweenFloors = RegisterNewProperty<double>("DistanceBetweenFloors", ValidateData, "Distance between floors, l", "m", EnumInputType.Straight);
            m_llp = new Dictionary<int, double>();
            m_stiffEppList = new Dictionary<int, List<int>>();
            m_stiffenerListForSpaceID = new Dictionary<int, List<int>>();
            m_CompartmentIDForSpaceID = new Dictionary<int, int>();
            m_stiffenerIDListForStrakeID = new Dictionary<int, List<int>>();
            m_eppIDlistForStrakeID = new Dictionary<int, List<int>>();
            m_strakeIDListForSpaceID = new Dictionary<int, List<int>>();
            m_CompartmentIDListForAttachedCompartmentID = new Dictionary<int, List<int>>();
            CompartmentBredthForFillinglevels = new Dictionary<int, Dictionary<double, double>>();
            UpdatedDataTab = new List<int>();
            LongShearFlowModel = new ShearFlowModel();
            m_intersectPtDeckAndSide = null;
            // The flag dictionary starts empty, so no flag exists until SetSectionModelDirtyInfo
            // seeds it.
            m_dicSectionDirtyFlagSet = new Dictionary<LongModelingDirtyFlags, bool>();
            m_aftb2 = RegisterNewProperty<double>("Aftb2", ValidateData, null, true, "", EnumInputType.Straight);
            m_aftb3 = RegisterNewProperty<double>("Aftb3", ValidateData, null, true, "", EnumInputType.Straight);
            m_fwdb2 = RegisterNewProperty<double>("Fwdb2", ValidateData, null, true, "", EnumInputType.Straight);
            m_fwdb3 = RegisterNewProperty<double>("Fwdb3", ValidateData, null, true, "", EnumInputType.Straight);
            m_bH = new Dictionary<EnumLoadingCondition, double>();
            m_bIB = new Dictionary<EnumLoadingCondition, double>();
            m_hHPL = new Dictionary<EnumLoadingCondition, double>();
            // Gives the double-bottom height a default of 0.0 in metres; because it is not
            // registered, ValidateData is not attached to it here.
            m_hdb = new DataAttribute<double>(0.0, "Height of double bottom at centerline, hDB", "m");
            m_select = RegisterNewProperty<bool>("ReportSectionSelect", ValidateData, null, true, "", EnumInputType.Straight);
            // Assigned through the property, which just stores the new empty map in
            // m_stiffIDListForPanelID.
            StiffIDListForPanelID = new Dictionary<int, List<int>>();
        }

        /// <summary>
        /// Gets or sets the longitudinal shear flow model.
        /// </summary>
        /// <value>The longitudinal shear flow model.</value>
        [Newtonsoft.Json.JsonIgnoreAttribute]
        public ShearFlowModel LongShearFlowModel
        {
            get
            {
                // Newtonsoft skips this property because of JsonIgnoreAttribute, so the shear flow
                // model set in the constructor is not written out with the section.
                return m_longShearFlowModel;
            }
            set
            {
                m_longShearFlowModel = value;
            }
        }

        /// <summary>
        /// Gets or sets the report section select.
        /// </summary>
        /// <value>The report section select.</value>
        [CompareIgnore]
        public DataAttribute<bool> ReportSectionSelect
        {
            get
            {
                return m_select;
            }
            set
            {
                m_select = value;
            }
        }

        /// <summary>
        /// added to remove duplicates in Actdatatable
        /// </summary>
        [CompareIgnore]
        public List<int> UpdatedDataTab
        {
            // Starts as an empty list from the constructor; the setter replaces the reference, so
            // callers holding the old list no longer see updates.
            get { return m_updatedDataTab; }
            set { m_updatedDataTab = value; }
        }

        public bool RegionFlag
        {
            get { return m_regionFlag; }
            set { m_regionFlag = value; }
        }

        /// <summary>
        /// A plain flag set to false in the constructor; nothing in this class reads it.
        /// </summary>
        public bool ParentRegen { get => m_parentRegen; set => m_parentRegen = value; }

        [CompareIgnore]
        public Dictionary<int, List<int>> StiffenerListForSpaceID
        {
            // Getters of these lookup maps return the live dictionary, so changes made through
            // them change the section's own map.
            get { return m_stiffenerListForSpaceID; }
            set { m_stiffenerListForSpaceID = value; }
        }

        [CompareIgnore]
        public Dictionary<int, int> CompartmentIDForSpaceID
        {
            get { return m_CompartmentIDForSpaceID; }
            set { m_CompartmentIDForSpaceID = value; }
        }

        [CompareIgnore]
        public Dictionary<int, List<int>> StiffenerIDListForStrakeID
        {
            get { return m_stiffenerIDListForStrakeID; }
            set { m_stiffenerIDListForStrakeID = value; }
        }

        [CompareIgnore]
        public Dictionary<int, List<int>> EppIDlistForStrakeID
        {
            get { return m_eppIDlistForStrakeID; }
            set { m_eppIDlistForStrakeID = value; }
        }

        [CompareIgnore]
        public Dictionary<int, List<int>> StrakeIDListForSpaceID
        {
            get { return m_strakeIDListForSpaceID; }
            set { m_strakeIDListForSpaceID = value; }
        }

        [CompareIgnore]
        public Dictionary<int, List<int>> CompartmentIDListForAttachedCompartmentID
        {
            get { return m_CompartmentIDListForAttachedCompartmentID; }
            set { m_CompartmentIDListForAttachedCompartmentID = value; }
        }

        [CompareIgnore]
        public Dictionary<int, List<int>> EppListForStiffenerID
        {
            // The property is named EppListForStiffenerID but backs m_stiffEppList, mapping a
            // stiffener id to a list of EPP ids.
            get { return m_stiffEppList; }
            set { m_stiffEppList = value; }
        }

        [CompareIgnore]
        public Dictionary<int, double[]> LCPForEPPID
        {
            // Each entry maps an EPP id to an array of doubles; the map is null until a caller
            // assigns it.
            get { return m_lCPForEPPID; }
            set { m_lCPForEPPID = value; }
        }

        [CompareIgnore]
        public Dictionary<int, List<int>> SpaceIdListForEppId
        {
            get { return m_spaceIdListForEppId; }
            set { m_spaceIdListForEppId = value; }
        }

        [CompareIgnore]
        public Dictionary<int, Dictionary<Point3D, ELineType>> StrakeListToSplit
        {
            get { return m_strakeListToSplit; }
            set { m_strakeListToSplit = value; }
        }

        #endregion Declarations

        #region Properties

        /// <summary>
        /// Property to give number of each strakes such as Top and Bottom and Both
        /// </summary>
        [CompareIgnore]
        public Dictionary<string, int> StrakeNameCountBasedonMemberType
        {
            // Null until assigned, since the constructor does not create this map.
            get { return m_strakeNameCount; }
            set { m_strakeNameCount = value; }
        }

        /// <summary>
        /// Gets or sets the section ID.
        /// </summary>
        /// <value>
        /// The section ID.
        /// </value>
        [CompareIgnore]
        public DataAttribute<int> SectionID
        {
            get
            {
                return m_sectionID;
            }
            set
            {
                m_sectionID = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the section.
        /// </summary>
        /// <value>
        /// The name of the section.
        /// </value>
        public DataAttribute<string> SectionName
        {
            get
            {
                return m_sectionName;
            }
            set
            {
                // Copies only value.Value into the existing registered attribute instead of
                // replacing it, so the registered instance is kept; a null value throws
                // NullReferenceException.
                m_sectionName.Value = value.Value;
            }
        }

        /// <summary>
        /// Gets or sets the frame no.
        /// </summary>
        /// <value>
        /// The frame no.
        /// </value>
        /// <summary>The section's frame, as the compartment screen names it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> Frame => FrameNo;

        /// <summary>
        /// FrameNo is the attribute that FrameNoValidation, ValidateOffset and ValidateObject read
        /// as the section's frame number; the Frame property above returns this same instance.
        /// </summary>
        public NDataAttribute<int> FrameNo
        {
            get
            {
                return m_frameNo;
            }
            set
            {
                m_frameNo = value;
            }
        }

        /// <summary>
        /// Gets or sets the offset.
        /// </summary>
        /// <value>
        /// The offset.
        /// </value>
        public DataAttribute<Nullable<int>> Offset
        {
            get
            {
                // The value is int?, so Offset.Value can be null, and ValidateOffset treats null
                // differently in its two offset checks.
                return m_offset;
            }
            set
            {
                m_offset = value;
            }
        }

        /// <summary>
        /// Gets or sets the sec comment.
        /// </summary>
        /// <value>
        /// The sec comment.
        /// </value>
        [CompareIgnore]
        public DataAttribute<string> SecComment
        {
            get
            {
                return m_secComment;
            }
            set
            {
                m_secComment = value;
            }
        }

        /// <summary>
        /// Gets or sets the material zone.
        /// </summary>
        /// <value>
        /// The material zone.
        /// </value>
        public ObservableCollectionExtention<MaterialZone> MaterialZone
        {
            get
            {
                return m_materialZone;
            }
            set
            {
                m_materialZone = value;
                // Stores the collection first and then hands the same collection to
                // SetSectionModelDirtyInfo.
                SetSectionModelDirtyInfo(value);
            }
        }

        /// <summary>
        /// Gets or sets the geometry list.
        /// </summary>
        /// <value>
        /// The geometry list.
        /// </value>
        public ObservableCollectionExtention<GeometryModel> GeometryList
        {
            get
            {
                return m_geometryList;
            }
            set
            {
                m_geometryList = value;
                // The geometries (and their node checks) find their section through their parent.
                SetParent(value);
                // Runs after SetParent, so the geometries already point at this section when the
                // dirty info is set.
                SetSectionModelDirtyInfo(value);
            }
        }

        /// <summary>
        /// Gets or sets the gobal node list.
        /// </summary>
        /// <value>
        /// The gobal node list.
        /// </value>
        public List<Node> GlobalNodeList
        {
            get
            {
                return m_gobalNodeList;
            }
            set
            {
                m_gobalNodeList = value;
                // Setting the node list also replaces what GetNode indexes into.
                SetSectionModelDirtyInfo(value);
            }
        }

        /// <summary>
        /// Gets or sets the global edge list.
        /// </summary>
        /// <value>
        /// The global edge list.
        /// </value>
        public List<Edge> GlobalEdgeList
        {
            get
            {
                return m_globalEdgeList;
            }
            set
            {
                m_globalEdgeList = value;
                SetSectionModelDirtyInfo(value);
            }
        }

        /// <summary>
        /// Gets or sets the strake list.
        /// </summary>
        /// <value>
        /// The strake list.
        /// </value>
        // Members the modeler's corrosion split reads: the sub-strakes the section's strakes are
        // split into, the ids of each split strake's sub-strakes (by the strake's id), and the
        // outer bulkhead point of the section's profile (none unless a profile gives one).
        [JsonIgnore]
        public List<StrakeModel> SubStrakeList { get; } = new List<StrakeModel>();
        [JsonIgnore]
        public Dictionary<int, List<int>> ChildListUnderStrake { get; } = new Dictionary<int, List<int>>();
        [JsonIgnore]
        public SectionProfileDims ProfileDims { get; set; }
        // The end-point positions braced together, by brace id (picking one selects the group),
        // as the modeler's selection manager reads them.
        [JsonIgnore]
        public Dictionary<int, List<int>> EPPBraceMapper { get; } = new Dictionary<int, List<int>>();

        /// <summary>
        /// Sub-strakes, their ids by strake id and the profile dims above are JsonIgnore, so
        /// Newtonsoft leaves them out when the section is serialized.
        /// </summary>
        public List<StrakeModel> StrakeList
        {
            get
            {
                return m_strakeList;
            }
            set
            {
                m_strakeList = value;
                // The strake list itself is passed to SetSectionModelDirtyInfo before the
                // per-strake EPP lists.
                SetSectionModelDirtyInfo(value);

                // Runs ForEach on the list just stored, so the value must not be null; each
                // strake's EppList is then passed to SetSectionModelDirtyInfo in list order.
                StrakeList.ForEach(p =>
                {
                    SetSectionModelDirtyInfo(p.EppList);
                });
            }
        }

        /// <summary>
        /// Gets or sets the stiffener group list.
        /// </summary>
        /// <value>
        /// The stiffener group list.
        /// </value>
        public List<StiffenerModel> StiffenerGroupList
        {
            get
            {
                return m_stiffenerGroupList;
            }
            set
            {
                m_stiffenerGroupList = value;
                SetSectionModelDirtyInfo(value);
            }
        }

        /// <summary>
        /// List of StiffenerMaster Data
        /// </summary>
        public List<StiffenerProperty> StiffenersList
        {
            get
            {
                return m_stiffenersList;
            }
            set
            {
                m_stiffenersList = value;
                SetSectionModelDirtyInfo(value);
            }
        }

        /// <summary>
        /// List of Compartment Data
        /// </summary>
        public List<CompartmentModel> CompartmentList
        {
            get
            {
                return m_compartmentModel;
            }
            set
            {
                m_compartmentModel = value;
                SetSectionModelDirtyInfo(value);
            }
        }

        /// <summary>
        /// Gets or sets the current geometry model.
        /// </summary>
        /// <value>
        /// The current geometry model.
        /// </value>
        public GeometryModel CurrentGeometryModel
        {
            get
            {
                return m_currentGeometryModel;
            }
            set
            {
                m_currentGeometryModel = value;
                // The null-conditional passes null to SetSelectedGeometry when the current
                // geometry is cleared, instead of throwing on GeometryName.
                SetSelectedGeometry(value?.GeometryName.Value);
            }
        }

        /// <summary>
        /// Gets or sets the reflected.
        /// </summary>
        /// <value>
        /// The reflected.
        /// </value>
        public DataAttribute<bool> Reflected
        {
            get
            {
                return m_bReflected;
            }
            set
            {
                m_bReflected = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<double> XL
        {
            get
            {
                return m_xl;
            }
            set
            {
                m_xl = value;
            }
        }

        public bool bContainsSpaceBoundary
        {
            // Read and written by other code; nothing in this class reads it.
            get => m_bContainsSpaceBoundary;
            set => m_bContainsSpaceBoundary = value;
        }

        /// <summary>
        /// Gets or sets whether Section Model is Midship section
        /// </summary>
        public DataAttribute<bool> IsMidShipSection
        {
            get
            {
                return m_isMidShipSection;
            }
            set
            {
                m_isMidShipSection = value;
            }
        }

        public bool IsSpaceCompletedDefined
        {
            // FrameNoValidation and ValidateOffset require this to be true for a midship section,
            // and otherwise report G00087.
            get => m_isSpaceCompletedDefined;
            set => m_isSpaceCompletedDefined = value;
        }

        public bool EppRegen { get => m_eppRegen; set => m_eppRegen = value; }

        public bool CompartmentRegen { get => m_compRegen; set => m_compRegen = value; }

        [CompareIgnore]
        public Dictionary<int, int> NumberOfLoadPoints
        {
            get { return m_numberOfLoadPoints; }
            set { m_numberOfLoadPoints = value; }
        }

        [CompareIgnore]
        public Dictionary<int, double> Llp
        {
            get { return m_llp; }
            set { m_llp = value; }
        }

        public DataAttribute<double> DistanceBetweenFloors
        {
            get { return m_distanceBetweenFloors; }
            set { m_distanceBetweenFloors = value; }
        }

        /// <summary>
        /// Gets or sets _Intersect Point Between Deck And Side Panel
        /// </summary>
        public Point3D IntersectPtDeckAndSide
        {
            get
            {
                return m_intersectPtDeckAndSide;
            }
            set
            {
                m_intersectPtDeckAndSide = value;
            }
        }

        /// <summary>
        /// Gets or sets the order of the section.
        /// </summary>
        public int SectionOrder
        {
            get { return m_iOrder; }
            set { m_iOrder = value; }
        }

        /// <summary>
        /// Gets or sets the dirty flags of the section.
        /// </summary>
        public Dictionary<LongModelingDirtyFlags, bool> SectionDirtyFlags
        {
            get { return m_dicSectionDirtyFlagSet; }
            set { m_dicSectionDirtyFlagSet = value; }
        }

        /// <summary>
        /// Gets or sets the EPP list.
        /// </summary>
        public List<EPPModel> EppList
        {
            // This list has no dirty-info call in its setter, unlike the structural lists above
            // it.
            get { return m_eppList; }
            set { m_eppList = value; }
        }

        [CompareIgnore]
        public DataAttribute<EnumCompartmentRegion> CurrentSectionRegion
        {
            get { return m_currentSectRegion; }
            set { m_currentSectRegion = value; }
        }

        [CompareIgnore]
        public List<EnumCompartmentRegion> CurrentSectionRegionList
        {
            // Assigning a non-empty list here is what lets FrameNoValidation get past its region
            // checks.
            get { return m_currentSectRegionList; }
            set { m_currentSectRegionList = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Bx
        {
            get { return m_bx; }
            set { m_bx = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> X
        {
            get { return m_x; }
            set { m_x = value; }
        }

        [CompareIgnore]
        public Dictionary<EnumLoadingCondition, double> BH
        {
            get { return m_bH; }
            set { m_bH = value; }
        }

        [CompareIgnore]
        public Dictionary<EnumLoadingCondition, double> BIB
        {
            get { return m_bIB; }
            set { m_bIB = value; }
        }

        [CompareIgnore]
        public Dictionary<EnumLoadingCondition, double> HHPL
        {
            get { return m_hHPL; }
            set { m_hHPL = value; }
        }

        [CompareIgnore]
        public Dictionary<int, List<int>> StiffIDListForPanelID
        {
            get { return m_stiffIDListForPanelID; }
            set { m_stiffIDListForPanelID = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Zna
        {
            get { return m_zna; }
            set { m_zna = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Iyn50
        {
            get { return m_iyn50; }
            set { m_iyn50 = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Zn50
        {
            get { return m_zn50; }
            set { m_zn50 = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> IGross
        {
            get { return m_iGross; }
            set { m_iGross = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> ZGross
        {
            get { return m_zGross; }
            set { m_zGross = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Hdb
        {
            get { return m_hdb; }
            set { m_hdb = value; }
        }

        /// <summary>
        /// Auto-property left null by the constructor.
        /// </summary>
        [CompareIgnore]
        public ConcurrentDecisionTable<EnumDesignLoadScenario, BendingMomentProp> BendingMomentLoadScenario { get; set; }

        [CompareIgnore]
        public DataAttribute<StrengthMemberType> CurrentStrengthMember
        {
            get { return m_currentStrengthMember; }
            set { m_currentStrengthMember = value; }
        }

        [CompareIgnore]
        public DataAttribute<StiffenerPlatingTypes> StiffPlatingType
        {
            get { return m_stiffPlatingType; }
            set { m_stiffPlatingType = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Zh
        {
            get { return m_zh; }
            set { m_zh = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Zbd
        {
            get { return m_zbd; }
            set { m_zbd = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Zf
        {
            get { return m_zf; }
            set { m_zf = value; }
        }

        [CompareIgnore]
        public SectionalProperties SectProp_Grs
        {
            get { return m_sectProp_Grs; }
            set { m_sectProp_Grs = value; }
        }

        [CompareIgnore]
        public SectionalProperties SectProp_Net
        {
            get { return m_sectProp_Net; }
            set { m_sectProp_Net = value; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Sets the section ID.
        /// </summary>
        public void SetSectionID()
        {
            // m_id is static, so the counter is shared by every SectionModel in the process: the
            // first call anywhere gives id 1, a second call on any section gives 2, and the
            // chained assignment stores the same number in both m_id and SectionID.
            m_sectionID.Value = m_id = m_id + 1;
            // Zh, Zbd and Zf are reset to 0 on each call, before the compartment breadth setup
            // runs.
            m_zh.Value = 0;
            m_zbd.Value = 0;
            m_zf.Value = 0;
            CreateInitCompartmentBredth();
        }

        private void SetSectionModelDirtyInfo()
        {
            // Seeds the five section flags, all false, only when the dictionary exists and is
            // empty; a second call finds Count 5 and adds nothing, so Dictionary.Add never meets a
            // duplicate key.
            if (m_dicSectionDirtyFlagSet != null && m_dicSectionDirtyFlagSet.Count() == 0)
            {
                m_dicSectionDirtyFlagSet.Add(LongModelingDirtyFlags.eSectionBasicDataChanged, false);
                m_dicSectionDirtyFlagSet.Add(LongModelingDirtyFlags.eSectionGeomDataChanged, false);
                m_dicSectionDirtyFlagSet.Add(LongModelingDirtyFlags.eSectionSplitStrakeDataChanged, false);
                m_dicSectionDirtyFlagSet.Add(LongModelingDirtyFlags.eChildSpaceDataChanged, false);
                m_dicSectionDirtyFlagSet.Add(LongModelingDirtyFlags.eSectionDataAffected, false);
            }
        }

        protected override void OnParentSet()
        {
            // Calculation rules are registered once the parent is set, not in the constructor.
            RegisterCalculationRules();
        }

        public void SetSelectedGeometry(string _geomName)
        {
        }

        public Node GetNode(int nodeId)
        {
            // Indexes GlobalNodeList by position, so nodeId must be a valid index into the list; a
            // value outside 0..Count-1 throws ArgumentOutOfRangeException and a null list throws
            // NullReferenceException.
            return GlobalNodeList[nodeId];
        }

        #region Member Rules

        /// <summary>
        /// Creates the rules.
        /// </summary>
        /// <returns>List of Rules</returns>
        protected override List<Rule> CreateRules()
        {
            // Returns the base class rules unchanged; this class adds none of its own here.
            List<Rule> rules = base.CreateRules();
            return rules;
        }

        /// <summary>
        /// Validates this instance.
        /// <param name="key">Property Name</param>
        /// <returns> True /False </returns>
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The stored error string for key can carry a property key after a comma, as
            // "msg,FrameNo", or a severity after a percent sign, as "msg%Warning"; the splits
            // below take these parts apart.
            string errorList = GetGlobalErrorvalue(key);

            string[] strerrorList = errorList.Split(',');
            string extraInfo = string.Empty;
            string strKey = string.Empty;

            // With exactly one comma the part after it names the property the error is reported
            // against; for "msg,FrameNo" strKey becomes "FrameNo", and any other string keeps the
            // incoming key.
            if (strerrorList.Length == 2)
            {
                strKey = strerrorList[1];
            }
            else
            {
                strKey = key;
            }

            // From here errorList holds only the text before the comma, such as "msg" for
            // "msg,FrameNo".
            errorList = strerrorList.Length == 0 ? errorList : strerrorList[0];

            // The percent split runs only when there was no single comma, so "msg%Warning" becomes
            // ["msg", "Warning"], while for "msg,FrameNo" strerrorList stays the comma split.
            if (strerrorList.Length != 2)
            {
                strerrorList = errorList.Split('%');
            }

            // Empty text, or "N0000" compared without regard to case, builds no error, and
            // ErrorInfo goes on to the base as it came in.
            if (!string.IsNullOrEmpty(errorList) && string.Compare(errorList, "N0000", true) != 0)
            {
                // extraInfo is the frame number followed by ",0,0"; for frame 42 it reads
                // "42,0,0".
                extraInfo = Convert.ToDouble(FrameNo.Value).ToString() + ",0,0";

                // Only a percent suffix of exactly "Warning" gives a warning, filed under
                // DataValidation with the text before the percent sign.
                if (strerrorList.Length == 2 && strerrorList[1] == "Warning")
                {
                    ErrorInfo = new CsrsValidationError(strKey, "", strerrorList[0], this.GetType().Name, "Longitudinal Modeling - " + m_sectionName.Value, false, EnumErrorType.Warning, EnumErrorCategory.DataValidation, null, extraInfo);
                }
                else
                {
                    // Other text is filed under InputContent: text containing "DataMissing"
                    // becomes a DataMissing error with that marker removed, so "DataMissingmsg"
                    // gives "msg", and text without it becomes Information.
                    bool isDataMissing = strerrorList[0].Contains("DataMissing");
                    EnumErrorType errType = isDataMissing ? EnumErrorType.DataMissing : EnumErrorType.Information;
                    errorList = strerrorList[0].Contains("DataMissing") ? strerrorList[0].Replace("DataMissing", "") : strerrorList[0];
                    ErrorInfo = new CsrsValidationError(strKey, "", errorList, this.GetType().Name, "Longitudinal Modeling - " + m_sectionName.Value, false, errType, EnumErrorCategory.InputContent, null, extraInfo);
                }
            }
            // ErrorInfo is a by-value parameter, so the built error reaches the base only through
            // this call, keyed by strKey rather than the original key.
            return base.ValidateObject(strKey, ErrorInfo);
        }

        private void AddValidationRules()
        {
            AddRule(m_frameNo.PropertyName, GenericFieldValidators.PositiveOrZero, true);
            AddRule(m_offset.PropertyName, GenericFieldValidators.PositiveOrZero, true);
        }

        protected override void AddDependentValidations()
        {
            // GetType().Name gives the runtime class name, so for a SectionModel the keys read
            // "SectionModel-FrameNo" and "SectionModel-Offset", tied to FrameTableModel's
            // StartFrame and Spacing respectively.
            AddDependentValidation(GetType().Name + "-FrameNo",
                                        typeof(FrameTableModel).Name + "-StartFrame");
            AddRule(GetType().Name + "-FrameNo",
                                            DependentPropertyValidator.Validate, true);
            AddDependentValidation(GetType().Name + "-Offset",
                                        typeof(FrameTableModel).Name + "-Spacing");
            AddRule(GetType().Name + "-Offset",
                                            DependentPropertyValidator.Validate, true);
            // FrameNo and Offset are registered as one group of dependents, after each has its own
            // DependentPropertyValidator rule.
            AddGroupOfDependents(new string[] { "FrameNo", "Offset" });
        }

        /// <summary>
        /// Method For Calculate and Deriving Values Of SecItem Frame
        /// </summary>
        public bool FrameNoValidation(double dFrameNo, out string _Errmsg)
        {
            // Checks run in a fixed order: frame spacing, midship space definition, region list,
            // web frame collection, then web frame coverage; the first failure sets _Errmsg and
            // returns false.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            _Errmsg = string.Empty;
            bool bRtnFlag = true;

            // Finds the frame spacing whose range holds the section's frame, with StartFrame
            // included and EndFrame excluded: for a spacing from 10 to 20, frames 10 to 19 match
            // and frame 20 does not. A missing root, frame table or collection gives null.
            var fs = root?.FrameTableModel?.FSCollection?.FirstOrDefault(p => Convert.ToDouble(p.StartFrame) <= Convert.ToDouble(this.FrameNo) && Convert.ToDouble(p.EndFrame) > Convert.ToDouble(this.FrameNo));

            // No spacing covers the frame, so the method returns false with G00056 before any
            // region or web frame check.
            if (fs == null)
            {
                _Errmsg = ApplicationHelper.GetResourceString("G00056");
                GetFrameType(FrameNo);
                bRtnFlag = false;
                return bRtnFlag;
            }

            GetFrameType(FrameNo);

            // A midship section passes only once IsSpaceCompletedDefined is true; when it does,
            // GetValueForLLP also runs with the current Offset.
            if (IsMidShipSection.Value)
            {
                if (!IsSpaceCompletedDefined)
                {
                    _Errmsg = ApplicationHelper.GetResourceString("G00087");
                    GetFrameType(FrameNo);
                    bRtnFlag = false;
                    return bRtnFlag;
                }
                else
                {
                    GetFrameType(FrameNo);
                    GetValueForLLP(Offset);
                }
            }

            // A null list and an empty list both fail with GB00060, since the region cannot be
            // reduced without entries.
            if (m_currentSectRegionList == null)
            {
                _Errmsg = ApplicationHelper.GetResourceString("GB00060");
                GetFrameType(FrameNo);
                bRtnFlag = false;
                return bRtnFlag;
            }
            if (m_currentSectRegionList != null && m_currentSectRegionList.Count() == 0)
            {
                _Errmsg = ApplicationHelper.GetResourceString("GB00060");
                GetFrameType(FrameNo);
                bRtnFlag = false;
                return bRtnFlag;
            }

            GetFrameType(FrameNo);

            // An absent or empty web frame collection fails with GW00059 before any frame type is
            // checked.
            if (root.WebFrameTableModel.WebFSCollection == null || root.WebFrameTableModel.WebFSCollection.Count == 0)
            {
                _Errmsg = ApplicationHelper.GetResourceString("GW00059");
                GetFrameType(FrameNo);
                bRtnFlag = false;
                return bRtnFlag;
            }

            // The region list is reduced to one value first, so the switch below can pick which
            // web frame types must cover this frame.
            EnumCompartmentRegion currRegion = GetFinalCompartmentRegionForSection();
            // Inside the switch, break leaves only the switch and goes on to the coverage check
            // for _ft, while continue skips _ft and moves to the next key. Center and Wing
            // therefore check only Z0 and FF.
            foreach (FrameType _ft in root.WebFrameTableModel.WebFSCollection.Keys)
            {
                switch (currRegion)
                {
                    case EnumCompartmentRegion.Center:
                        if ((_ft == FrameType.Z0) || (_ft == FrameType.FF))
                        {
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    case EnumCompartmentRegion.Wing:
                        if ((_ft == FrameType.Z0) || (_ft == FrameType.FF))
                        {
                            break;
                        }
                        else
                        {
                            continue;
                        }
                    case EnumCompartmentRegion.Peak:
                        {
                            // For a Peak section the checked types depend on ship type: DHOT
                            // checks R2, R3, R4, U1 and U2, BulkCarrier checks R2 and R3, and any
                            // other ship type checks R2, R3, R4 and U3.
                            if (root.PrincipleParticularsModel.ShipType() == ShipType.DHOT)
                            {
                                if ((_ft == FrameType.R2) || (_ft == FrameType.R3) || (_ft == FrameType.R4) || (_ft == FrameType.U1) || (_ft == FrameType.U2))
                                {
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (root.PrincipleParticularsModel.ShipType() == ShipType.BulkCarrier)
                            {
                                if ((_ft == FrameType.R2) || (_ft == FrameType.R3))
                                {
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                if ((_ft == FrameType.R2) || (_ft == FrameType.R3) || (_ft == FrameType.R4) || (_ft == FrameType.U3))
                                {
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                        }
                    case EnumCompartmentRegion.Side:
                        {
                            // For a Side section DHOT and CCarrier check R2, R3 and R4, and
                            // BulkCarrier checks R2 and R3.
                            if (root.PrincipleParticularsModel.ShipType() == ShipType.DHOT || root.PrincipleParticularsModel.ShipType() == ShipType.CCarrier)
                            {
                                if ((_ft == FrameType.R2) || (_ft == FrameType.R3) || (_ft == FrameType.R4))
                                {
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else if (root.PrincipleParticularsModel.ShipType() == ShipType.BulkCarrier)
                            {
                                if ((_ft == FrameType.R2) || (_ft == FrameType.R3))
                                {
                                    break;
                                }
                                else
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // For any other ship type a Side section checks every web frame
                                // type in the collection.
                                break;
                            }
                        }
                }
                // Coverage here includes the end frame, unlike the spacing lookup: a web frame
                // range from 10 to 20 accepts frames 10 through 20. The first checked type with no
                // covering range fails with GW00059, and types skipped by continue never fail.
                if (!root.WebFrameTableModel.WebFSCollection[_ft].Any(p => (Convert.ToDouble(p.StartFrame) <= Convert.ToDouble(this.FrameNo)) && !(Convert.ToDouble(p.EndFrame) < Convert.ToDouble(this.FrameNo))))
                {
                    _Errmsg = ApplicationHelper.GetResourceString("GW00059");
                    GetFrameType(FrameNo);
                    bRtnFlag = false;
                    return bRtnFlag;
                }
                GetFrameType(FrameNo);
            }
            // True means every check above passed, and _Errmsg then stays empty.
            return bRtnFlag;
        }

        /// <summary>
        /// Gets the final compartemnt region for sections from region list.
        /// </summary>
        /// <returns>Region as center,wing or peak region</returns>
        public EnumCompartmentRegion GetFinalCompartmentRegionForSection()
        {
            // Order decides the result: Side without Peak gives Side, then Center without Side
            // gives Center, then any Wing gives Wing, and everything else, including a null or
            // empty list, gives Peak. So [Side, Peak] gives Peak, [Center, Wing] gives Center and
            // [Side, Wing] gives Side; None is never returned.
            EnumCompartmentRegion eFinalRegion = EnumCompartmentRegion.None;

            if (m_currentSectRegionList != null && m_currentSectRegionList.Contains(EnumCompartmentRegion.Side) && !m_currentSectRegionList.Contains(EnumCompartmentRegion.Peak))
            {
                eFinalRegion = EnumCompartmentRegion.Side;
            }
            else if (m_currentSectRegionList != null && m_currentSectRegionList.Contains(EnumCompartmentRegion.Center) && !m_currentSectRegionList.Contains(EnumCompartmentRegion.Side))
            {
                eFinalRegion = EnumCompartmentRegion.Center;
            }
            else if (m_currentSectRegionList != null && m_currentSectRegionList.Contains(EnumCompartmentRegion.Wing))
            {
                eFinalRegion = EnumCompartmentRegion.Wing;
            }
            else
            {
                eFinalRegion = EnumCompartmentRegion.Peak;
            }

            return eFinalRegion;
        }

        /// <summary>
        /// Offsets validation.
        /// </summary>
        /// <param name="_Errmsg">The _ errmsg.</param>
        /// <returns></returns>
        public bool ValidateOffset(out string _Errmsg)
        {
            // Returns false with a resource message on the first failed offset check;
            // GetValueForLLP runs with the offset along the passing paths.
            bool bRtnFlag = true;
            _Errmsg = string.Empty;
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            FrameSpacing frameSpacing = null;
            if (root?.FrameTableModel?.FSCollection != null)
            {
                // Uses the same lookup as FrameNoValidation, with StartFrame included and EndFrame
                // excluded, but here a missing root or collection only leaves frameSpacing null,
                // which skips the spacing check.
                frameSpacing = root.FrameTableModel.FSCollection.FirstOrDefault(p => Convert.ToDouble(p.StartFrame) <= Convert.ToDouble(this.FrameNo) && Convert.ToDouble(p.EndFrame) > Convert.ToDouble(this.FrameNo));
            }

            if (frameSpacing != null)
            {
                double dSpacingVal = Convert.ToDouble(frameSpacing.Spacing.Value);

                // The offset must be below the spacing: with a spacing of 800, an offset of 799
                // passes and 800 fails with G00057. A null Offset compares false under lifted
                // comparison and passes this check.
                if (dSpacingVal <= Offset.Value)
                {
                    _Errmsg = ApplicationHelper.GetResourceString("G00057");
                    bRtnFlag = false;
                    return bRtnFlag;
                }
            }

            GetValueForLLP(Offset);

            // When the frame equals the last spacing's EndFrame, only an offset of 0 is accepted;
            // because dOffsetVal is int?, a null offset also counts as not 0 and fails with
            // G00057.
            if (root.FrameTableModel.FSCollection != null
                && root.FrameTableModel.FSCollection.Count() > 0
                && Convert.ToDouble(root.FrameTableModel.FSCollection.Last().EndFrame) == Convert.ToDouble(this.FrameNo))
            {
                int? dOffsetVal = Offset.Value;
                if (dOffsetVal != 0)
                {
                    _Errmsg = ApplicationHelper.GetResourceString("G00057");
                    bRtnFlag = false;
                    return bRtnFlag;
                }
            }
            else
            {
                GetValueForLLP(Offset);
            }

            // Applies only to a midship section without a frame number, which then also needs
            // IsSpaceCompletedDefined or fails with G00087.
            if (IsMidShipSection.Value && !FrameNo.HasValue)
            {
                if (!IsSpaceCompletedDefined)
                {
                    _Errmsg = ApplicationHelper.GetResourceString("G00087");
                    GetValueForLLP(Offset);
                    bRtnFlag = false;
                    return bRtnFlag;
                }
                GetFrameType(FrameNo);
                GetValueForLLP(Offset);
            }
            return bRtnFlag;
        }

        private bool ValidateMidshipSection()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            FrameTableModel frames = root.FrameTableModel;
            PrincipleParticularsModel pp = root.PrincipleParticularsModel;
            bool isMidShipSection = false;
            double xl = 0;
            if (frames.FLCollection != null)
            {
                foreach (FrameLocation frame in frames.FLCollection)
                {
                    if (Convert.ToDouble(frame.FrameNumber.Value) == Convert.ToDouble(this.FrameNo))
                    {
                        xl = Convert.ToDouble(frame.DistanceFromAP.Value) + (Convert.ToDouble(this.Offset.Value) / 1000);
                        break;
                    }
                }

                if (xl >= 0.3 * Convert.ToDouble(pp.LengthBetweenPerpendiculars.Value) && xl <= 0.7 * Convert.ToDouble(pp.LengthBetweenPerpendiculars.Value))
                {
                    isMidShipSection = true;
                }
            }
            return isMidShipSection;
        }
        #endregion Member Rules

        #region Other Methods

        [CompareIgnore]
        public DataAttribute<double> Aftb2
        {
            get { return m_aftb2; }
            set { m_aftb2 = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Aftb3
        {
            get { return m_aftb3; }
            set { m_aftb3 = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Fwdb2
        {
            get { return m_fwdb2; }
            set { m_fwdb2 = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Fwdb3
        {
            get { return m_fwdb3; }
            set { m_fwdb3 = value; }
        }

        /// <summary>
        /// Added HullGirderResults to show on UI
        /// </summary>
        [CompareIgnore]
        public HullGirderResultsModel HGmodel
        {
            get
            {
                // Holds hull girder results for display; the constructor leaves it null.
                return _HGmodel;
            }
            set
            {
                _HGmodel = value;
            }
        }

        public LCBModel LCBModel
        {
            get
            {
                return _lcbModel;
            }
            set
            {
                _lcbModel = value;
            }
        }

        /// <summary>
        /// pressure calculation method which calls Visitor pattern method
        /// </summary>
        /// <param name="calculator"></param>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            // Hands this section to the calculator's Execute, so any calculation work is done
            // inside the calculator, not in this class.
            calculator.Execute(this);
        }

        /// <summary>
        ///Sets the dirty flag.
        /// </summary>
        public void SetDirtyFlag(LongModelingDirtyFlags eDirtyFlag)
        {
            // Only flags already seeded by SetSectionModelDirtyInfo can be raised; an unknown flag
            // is silently ignored rather than added.
            if (m_dicSectionDirtyFlagSet.ContainsKey(eDirtyFlag))
                m_dicSectionDirtyFlagSet[eDirtyFlag] = true;
        }

        /// <summary>
        ///ResetDirty Flag
        /// </summary>
        public void ResetDirtyFlag(LongModelingDirtyFlags eDirtyFlag)
        {
            // Like SetDirtyFlag, clears only a seeded flag and ignores any other.
            if (m_dicSectionDirtyFlagSet.ContainsKey(eDirtyFlag))
                m_dicSectionDirtyFlagSet[eDirtyFlag] = false;
        }

        /// <summary>
        /// Gets the dirty flag status.
        /// </summary>
        /// <returns></returns>
        public bool? GetDirtyFlagStatus(LongModelingDirtyFlags eDirtyFlag)
        {
            // The nullable result tells three cases apart: null when the flag was never seeded,
            // otherwise its stored true or false.
            bool? _status = null;
            if (m_dicSectionDirtyFlagSet.ContainsKey(eDirtyFlag))
                _status = m_dicSectionDirtyFlagSet[eDirtyFlag];

            return _status;
        }

        #endregion Other Methods

        #endregion Methods

        // What the modeler works out on the section: the breadth at the scantling draught and
        // the end-point positions of each space.
        public double ScantilingDraughtBreadth { get; set; }
        /// <summary>
        /// Starts as an empty map, so callers can add space entries without first checking for
        /// null.
        /// </summary>
        public Dictionary<int, List<int>> SpaceAndEPPObjects { get; set; } = new Dictionary<int, List<int>>();
        // Members the modeler reads.
        public NDataAttribute<double> HorizontalFrameSpacingPC { get; } = new NDataAttribute<double>();
        public bool IsGridGeometryChanged { get; set; }
        private bool m_isSectionHull;
        /// <summary>
        /// The hull flag is read and set through two overloads of one method name, with no argument
        /// for reading and with a bool for setting; it starts false.
        /// </summary>
        public bool IsSectionHull() => m_isSectionHull;
        public void IsSectionHull(bool isHull) => m_isSectionHull = isHull;
        /// <summary>
        /// False both when CompartmentList is null and when it is empty, so callers need no
        /// separate null check.
        /// </summary>
        public bool HasSpaces => CompartmentList != null && CompartmentList.Count > 0;
        /// <summary>
        /// Read-only and created empty; callers add to or clear the list but cannot replace it.
        /// </summary>
        public List<int> StrakeIntersections { get; } = new List<int>();
    }

    /// <summary>
    /// Dimensions of a section's profile the modeler reads: the outer longitudinal bulkhead's
    /// port point, as text (mm).
    /// </summary>
    public class SectionProfileDims
    {
        /// <summary>
        /// Each coordinate is stored as text, so callers must parse it before using it as a number.
        /// </summary>
        public string nOuterBhdPortX { get; set; }
        public string nOuterBhdPortY { get; set; }
        public string nOuterBhdPortZ { get; set; }
    }
}
