/*
 * Holds the inputs and results of one fatigue hot spot group node in the group tree and checks
 * them before screening. The constructor registers each input as a data attribute tied to
 * ValidateData, sets defaults (both axes defined by node, cruciform weld joint, not yet screened)
 * and links a mediator resolved from the Unity container for group tree operations. ValidateObject
 * passes each registered attribute to ValidateProperty. That method checks blank inputs, node IDs
 * against the finite element model, distinct and non-collinear nodes and the x,y,z axis vectors,
 * and on an axis definition change it clears the inputs of the definition not in use. A block of
 * JsonIgnore members exposes the same attributes under the names the fatigue screening screen
 * reads, plus result and panel attributes that are not serialized.
 */
using System.Collections.ObjectModel;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.ValidationRules;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Interfaces;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using System;
using Csrs.Common;
using System.Linq;
using Csrs.Common.Validation;
using MaterialType = Csrs.Common.CommonEntities.Enumeration.MaterialType;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Fatigue Model of Group node
    /// </summary>
    public class FatigueFMSubStructure : GroupModel
    {
        #region Properties

        /// <summary>
        /// The DataAttribute and NDataAttribute fields are created by RegisterNewProperty or
        /// RegisterNewNullProperty in the default constructor. The NDataAttribute ones report an
        /// absent value through Nvalue.HasValue, which ValidateProperty relies on before comparing
        /// node IDs.
        /// </summary>
        private DataAttribute<int> m_subStructureID;

        private DataAttribute<string> m_subStructureName;
        private DataAttribute<StructureDetailType> m_strucDetailType;
        private NDataAttribute<double> m_weldLegLength;
        private NDataAttribute<bool> m_isPostWeldTreatment;
        private DataAttribute<bool> m_plateAngle;
        private NDataAttribute<int> m_hotSpotNodeID;
        /// <summary>
        /// Stays null until the Elements setter assigns a collection. The setter, not this field,
        /// keeps NodeStatus in step with whether elements exist.
        /// </summary>
        private ObservableCollection<FatigueScrnElement>
            m_elementList;
        private DataAttribute<bool> m_isScreeningExecuted;

        /// <summary>
        /// Value 1 defines the axis by a node: XAxisNode is then checked and XVector may stay
        /// blank. Value 2 defines it by a vector: XVector is checked and XAxisNode may stay blank.
        /// ValidateProperty clears the inputs of the unused definition when this changes.
        /// </summary>
        private DataAttribute<int> m_xAxisDef;
        private DataAttribute<int> m_yAxisDef;
        private NDataAttribute<double> m_t1n50;
        private NDataAttribute<double> m_t2n50;
        private NDataAttribute<int> m_xAxisNode;
        private NDataAttribute<int> m_yAxisNode;
        /// <summary>
        /// Vector text in "x,y,z" form. ValidateProperty checks it only while the matching axis
        /// definition is 2.
        /// </summary>
        private DataAttribute<string> m_xvector;
        private DataAttribute<string> m_yvector;
        /// <summary>
        /// Point forms of the axis vectors, created in the constructor. ResetToEmpty clears them
        /// when their axis is switched back to definition 1.
        /// </summary>
        private Point3D m_xAxisVector;
        private Point3D m_yAxisVector;
       

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        public FatigueFMSubStructure()
        {
            // ValidateProperty's string comparisons use the same names as the first arguments
            // here, so the two must be kept in step. All attributes are registered before any
            // default .Value is written below, because those writes go through these fields.
            m_subStructureID = RegisterNewProperty<int>("SubStrID", ValidateData, "SubStrID", true);
            m_subStructureName = RegisterNewProperty<string>("SubStrName", ValidateData, "Sub Structure Name", true);
            m_strucDetailType = RegisterNewProperty<StructureDetailType>("StrDetailType", ValidateData, "Structure Detail Type");
            m_weldLegLength = RegisterNewNullProperty<double>("WeldLegLength", ValidateData, "Weld Leg Length");
            // The Stage5 attributes declared further down are registered here too, so
            // m_WeldJointCategory exists before its default is set.
            m_WeldJointCategory = RegisterNewNullProperty<WeldJointCategory>("WeldJointCategory", ValidateData, "WeldJoint Category");
            m_ToeDistance= RegisterNewNullProperty<double>("ToeDistance", ValidateData, "Toe Distance");
            m_t1n50 = RegisterNewNullProperty<double>("t1n50", ValidateData, "t1n50");
            m_t2n50 = RegisterNewNullProperty<double>("t2n50", ValidateData, "t2n50");
            m_isPostWeldTreatment = RegisterNewNullProperty<bool>("IsPostWeldTreatment", ValidateData, "Post Weld Treatment");
            m_plateAngle = RegisterNewProperty<bool>("IsPlateAngle90", ValidateData, "Plate Angle");
            m_hotSpotNodeID = RegisterNewNullProperty<int>("HotSpotNodeID", ValidateData, "Hot Spot Node ID");
            m_xAxisDef = RegisterNewProperty<int>("XAxisDef", ValidateData, "X Axis Definition");
            m_yAxisDef = RegisterNewProperty<int>("YAxisDef", ValidateData, "Y Axis Definition");
            m_isScreeningExecuted = RegisterNewProperty<bool>("IsScreeningExecuted", ValidateData, "Is Screening Criteria Executed");
            m_xAxisNode = RegisterNewNullProperty<int>("XAxisNode", ValidateData, "X Axis Node");
            m_yAxisNode = RegisterNewNullProperty<int>("YAxisNode", ValidateData, "Y Axis Node");
            m_PltThcknessOnCrack = RegisterNewNullProperty<double>("PltThcknessOnCrack", ValidateData, "Plate Thickness on Crack");
            m_totalFatigueDamage = RegisterNewNullProperty<double>("TFD", ValidateData, "Total Fatigue Damage");
            m_fatigueLife = RegisterNewNullProperty<double>("TF", ValidateData, "Fatigue Life");
            m_designfatigueLife = RegisterNewNullProperty<double>("DTF", ValidateData, "Design Fatigue Life");
            m_cfdlc1 = RegisterNewNullProperty<double>("CFDLC1", ValidateData, "Combined Fatigue Damage Load Combination 1");
            m_cfdlc2 = RegisterNewNullProperty<double>("CFDLC2", ValidateData, "Combined Fatigue Damage Load Combination 2");
            m_cfdlc3 = RegisterNewNullProperty<double>("CFDLC3", ValidateData, "Combined Fatigue Damage Load Combination 3");
            m_cfdlc4 = RegisterNewNullProperty<double>("CFDLC4", ValidateData, "Combined Fatigue Damage Load Combination 4");
            // Both Point3D objects must exist before AddGroupOfDependents reads their ColumnName.
            // Otherwise the constructor would throw a NullReferenceException.
            this.XAxisVector = new Point3D();
            this.YAxisVector = new Point3D();
            // Unlike the fields above, these are assigned through their properties. MatType is an
            // auto-property with no backing field.
            this.XVector = RegisterNewProperty<string>("XVector", ValidateData, "X Axis Vector");
            this.YVector = RegisterNewProperty<string>("YVector", ValidateData, "Y Axis Vector");
            this.MatType = RegisterNewProperty<MaterialType>("MatType", ValidateData, "Material Type");

            // Unity resolves the named registration and injects this node as the constructor
            // parameter "groupNode" through the ParameterOverride. The mediator is therefore bound
            // to this instance.
            BusinessObjectMediator = CsrsFrameworkHelper.Container.Resolve<IGroupTreeOperationsMediator>("FatigueScrnGTOperations", new ParameterOverride("groupNode", this));
            // A new node has no elements, so it starts as an empty group. Assigning a non-empty
            // Elements collection later moves it to Normal.
            NodeStatus = GroupTreeNodeStatus.EmptyGroup;
            m_isScreeningExecuted.Value = false;
            // Both axes start at definition 1 (by node), so XVector and YVector may be left blank
            // until the user switches an axis to vector definition.
            m_xAxisDef.Value = 1 ;
            m_yAxisDef.Value = 1;
            // With Cruciform as the default, ToeDistance counts as required. ValidateProperty lets
            // it stay blank only for categories other than TJoint and Cruciform.
            m_WeldJointCategory.Value= Enums.WeldJointCategory.Cruciform;
            MatType.Value = default(MaterialType);
            // The inputs that set up the hot spot's local axes (hot spot node, both axis nodes and
            // vectors, plate angle and the t1n50/t2n50 values) are registered with GroupModel as
            // one group of dependents.
            AddGroupOfDependents(new string[]{
                YAxisVector.ColumnName,
                YAxisNode.ColumnName,
                XAxisVector.ColumnName,
                XAxisNode.ColumnName,
                HotSpotNodeID.ColumnName,
                IsPlateAngle90.ColumnName,
                T1n50.ColumnName,
                T2n50.ColumnName
             });
            IsLoaded = true;
        }

        /// <summary>
        /// Parametrized constructor
        /// </summary>
        /// <param name="group">Group node</param>
        protected FatigueFMSubStructure(FatigueFMSubStructure group)
            : base(group)
        {

        }

        #endregion

        #region Public methods

        /// <summary>
        /// The shared-memory files of the sub-structure's screening (named after it; none before it
        /// was screened); deleteFile also marks it unscreened.
        /// </summary>
        public string[] GetFiles(bool deleteFile = true)
        {
            // Only the sub-structure name is returned, and only once screening has run. For
            // example, a screened node named HS1 gives ["HS1"], while an unscreened node gives
            // null rather than an empty array, so callers must check for null.
            string[] files = IsScreeningExecuted.Value ? new[] { SubStrName.Value } : null;
            // With the default deleteFile = true the flag drops. A second call therefore returns
            // null until screening runs again. InitialMarkerStatus reads the same attribute, so it
            // drops as well.
            if (deleteFile)
                IsScreeningExecuted.Value = false;
            return files;
        }

        /// <summary>
        /// Sub Structure Id
        /// </summary>
        public DataAttribute<int> SubStrID
        {
            get { return m_subStructureID; }
            set { m_subStructureID = value; }
        }

        /// <summary>
        /// Sub Structure Name
        /// </summary>
        public DataAttribute<string> SubStrName
        {
            get { return m_subStructureName; }
            set { m_subStructureName = value; }
        }

        /// <summary>
        /// Structure Detail Type
        /// </summary>
        public DataAttribute<StructureDetailType> StrDetailType
        {
            get { return m_strucDetailType; }
            set { m_strucDetailType = value; }
        }

        /// <summary>
        /// Is Post Weld Treatment
        /// </summary>
        public NDataAttribute<bool> IsPostWeldTreatment
        {
            get { return m_isPostWeldTreatment; }
            set { m_isPostWeldTreatment = value; }
        }

        /// <summary>
        /// Weld Leg Length
        /// </summary>
        public NDataAttribute<double> WeldLegLength
        {
            get { return m_weldLegLength; }
            set { m_weldLegLength = value; }
        }

        /// <summary>
        /// IsPlateAngle90
        /// </summary>
        public DataAttribute<bool> IsPlateAngle90
        {
            get { return m_plateAngle; }
            set { m_plateAngle = value; }
        }

        /// <summary>
        /// Hot Spot Node ID
        /// </summary>
        public NDataAttribute<int> HotSpotNodeID
        {
            get { return m_hotSpotNodeID; }
            set { m_hotSpotNodeID = value; }
        }

        /// <summary>
        /// Collection of Elements
        /// </summary>
        public ObservableCollection<FatigueScrnElement> Elements
        {
            get { return m_elementList; }
            // Raises the change notice and then derives NodeStatus. A null or empty collection
            // gives EmptyGroup, and anything else gives Normal. Editing the collection in place
            // does not pass through this setter, so NodeStatus is not updated then.
            set { m_elementList = value; OnPropertyChanged("Elements"); NodeStatus = value == null || value.Count == 0 ? GroupTreeNodeStatus.EmptyGroup : GroupTreeNodeStatus.Normal; }
        }

        /// <summary>
        /// To check whether Screening Criteria is excuted
        /// </summary>
        public DataAttribute<bool> IsScreeningExecuted
        {
            get { return m_isScreeningExecuted; }
            set { m_isScreeningExecuted = value; }
        }
        /// <summary>
        /// Selector of the X axis definition, 1 for node and 2 for vector, defaulting to 1. See
        /// m_xAxisDef for how ValidateProperty uses it.
        /// </summary>
        public DataAttribute<int> XAxisDef
        {
            get { return m_xAxisDef; }
            set { m_xAxisDef = value; }
        }
        public DataAttribute<int> YAxisDef
        {
            get { return m_yAxisDef; }
            set { m_yAxisDef = value; }
        }
        public NDataAttribute<double> T1n50
        {
            get { return m_t1n50; }
            set { m_t1n50 = value; }
        }
        public NDataAttribute<double> T2n50
        {
            get { return m_t2n50; }
            set { m_t2n50 = value; }
        }
        public NDataAttribute<int> XAxisNode
        {
            get { return m_xAxisNode; }
            set { m_xAxisNode = value; }
        }
        public NDataAttribute<int> YAxisNode
        {
            get { return m_yAxisNode; }
            set { m_yAxisNode = value; }
        }
        public DataAttribute<string> XVector
        {
            get { return m_xvector; }
            set { m_xvector = value; }
        }
        public DataAttribute<string> YVector
        {
            get { return m_yvector; }
            set { m_yvector = value; }
        }
        /// <summary>
        /// Not a registered attribute, so it gets no ValidateData callback. ValidateProperty checks
        /// the XVector string instead, and only while this point has no value.
        /// </summary>
        public Point3D XAxisVector
        {
            get { return m_xAxisVector; }
            set { m_xAxisVector = value; }
        }
        public Point3D YAxisVector
        {
            get { return m_yAxisVector; }
            set { m_yAxisVector = value; }
        }
        /// <summary>
        /// Registered in the constructor and set to default(MaterialType). It is not part of any
        /// check in ValidateProperty.
        /// </summary>
        public DataAttribute<MaterialType> MatType { get; set; }

        #region Stage5
        /// <summary>
        /// Nullable weld category, Cruciform after construction. It decides whether ToeDistance may
        /// be blank.
        /// </summary>
        private NDataAttribute<WeldJointCategory> m_WeldJointCategory;
        public NDataAttribute<WeldJointCategory> WeldJointCategory
        {
            get { return m_WeldJointCategory; }
            // Replacing the attribute object raises OnPropertyChanged here, whereas most plain
            // setters above raise nothing.
            set { m_WeldJointCategory = value; OnPropertyChanged("WeldJointCategory"); }
        }

        private NDataAttribute<double> m_ToeDistance;
        public NDataAttribute<double> ToeDistance
        {
            get { return m_ToeDistance; }
            set { m_ToeDistance = value; OnPropertyChanged("ToeDistance"); }
        }
        private NDataAttribute<double> m_PltThcknessOnCrack;
        public NDataAttribute<double> PltThcknessOnCrack
        {
            get { return m_PltThcknessOnCrack; }
            set { m_PltThcknessOnCrack = value; OnPropertyChanged("PltThcknessOnCrack"); }
        }
        /// <summary>
        /// TFD, TF and DTF are registered under the column names "TFD", "TF" and "DTF". TF and DTF
        /// are also read through TotalCARValue and MaximumCARValue below.
        /// </summary>
        private NDataAttribute<double> m_totalFatigueDamage;
        /// <summary>
        /// Total Fatigue Damage
        /// </summary>
        public NDataAttribute<double> TFD
        {
            get { return m_totalFatigueDamage; }
            set { m_totalFatigueDamage = value; }
        }
        private NDataAttribute<double> m_fatigueLife;
        /// <summary>
        /// Fatigue Life
        /// </summary>
        public NDataAttribute<double> TF
        {
            get { return m_fatigueLife; }
            set { m_fatigueLife = value; }
        }
        private NDataAttribute<double> m_designfatigueLife;
        /// <summary>
        /// Design Fatigue Life
        /// </summary>
        public NDataAttribute<double> DTF
        {
            get { return m_designfatigueLife; }
            set { m_designfatigueLife = value; }
        }
        /// <summary>
        /// The four load-combination attributes are nullable and have no rules in ValidateProperty
        /// beyond the blank check.
        /// </summary>
        private NDataAttribute<double> m_cfdlc1;
        /// <summary>
        /// Combined Fatigue Damage Load Combination 1
        /// </summary>
        public NDataAttribute<double> CFDLC1 { get { return m_cfdlc1; } set { m_cfdlc1 = value; } }

        private NDataAttribute<double> m_cfdlc2;
        /// <summary>
        /// Combined Fatigue Damage Load Combination 2
        /// </summary>
        public NDataAttribute<double> CFDLC2 { get { return m_cfdlc2; } set { m_cfdlc2 = value; } }

        private NDataAttribute<double> m_cfdlc3;
        /// <summary>
        /// Combined Fatigue Damage Load Combination 3
        /// </summary>
        public NDataAttribute<double> CFDLC3 { get { return m_cfdlc3; } set { m_cfdlc3 = value; } }
        private NDataAttribute<double> m_cfdlc4;
        /// <summary>
        /// Combined Fatigue Damage Load Combination 4
        /// </summary>
        public NDataAttribute<double> CFDLC4 { get { return m_cfdlc4; } set { m_cfdlc4 = value; } }
        #endregion

        /// <summary>
        /// Business Object Mediator
        /// </summary>
        [JsonIgnore]
        public override IGroupTreeOperationsMediator BusinessObjectMediator { get; protected set; }

        /// <summary>
        /// Clone(Deep Copy) group
        /// </summary>
        /// <returns>Copy of Source Group node</returns>
        public override GroupNodeModel Clone()
        {
            // Builds the copy through the protected constructor, which hands the source node to
            // GroupModel's constructor.
            return new FatigueFMSubStructure(this);
        }

        /// <summary>
        /// Method to validate Group Node model properties
        /// </summary>
        /// <summary>
        /// The name of the hot spot group (its DisplayText).
        /// </summary>
        [JsonIgnore]
        public string Name
        {
            // Reads and writes DisplayText directly. It is the name quoted in every validation
            // message below.
            get { return DisplayText; }
            set { DisplayText = value; }
        }

        #region Members the fatigue screening screen reads

        /// <summary>The name the hot spot had before it was renamed.</summary>
        [JsonIgnore]
        public string OldName { get { return PrevDisplayText; } }

        /// <summary>The prefix of the hot spot's group name in Patran (its folder's).</summary>
        [JsonIgnore]
        public string ParentName { get; set; } = string.Empty;

        // Inputs under the names the screening screen reads them by.
        [JsonIgnore]
        public DataAttribute<StructureDetailType> Type { get { return StrDetailType; } }
        /// <summary>
        /// These aliases return the same attribute objects as the registered properties, so edits
        /// made through them reach the registered attributes and their validation.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<int> HotSpodeNodeID { get { return HotSpotNodeID; } }
        [JsonIgnore]
        public NDataAttribute<int> XAxisID { get { return XAxisNode; } }
        [JsonIgnore]
        public NDataAttribute<int> YAxisID { get { return YAxisNode; } }
        [JsonIgnore]
        public NDataAttribute<double> t1n50 { get { return T1n50; } }
        [JsonIgnore]
        public NDataAttribute<double> t2n50 { get { return T2n50; } }
        [JsonIgnore]
        public NDataAttribute<double> PlateThcknessOnCrack { get { return PltThcknessOnCrack; } }

        /// <summary>The weld joint category of the hot spot as one value.</summary>
        [JsonIgnore]
        public WeldJointValue WeldJoint { get { return new WeldJointValue(WeldJointCategory); } }

        // Results of the screening the calculation clears.
        [JsonIgnore]
        public DataAttribute<double?> MisAlignment { get; } = new DataAttribute<double?>(null);
        /// <summary>
        /// These result attributes start null, are not registered through RegisterNewProperty, and
        /// are skipped by Json.NET, so they are not written with the node's JSON.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<double?> PlhsFac { get; } = new DataAttribute<double?>(null);
        [JsonIgnore]
        public DataAttribute<double?> PlssFac { get; } = new DataAttribute<double?>(null);
        [JsonIgnore]
        public DataAttribute<double?> STFac { get; } = new DataAttribute<double?>(null);
        [JsonIgnore]
        public DataAttribute<double?> SigmaL { get; } = new DataAttribute<double?>(null);
        [JsonIgnore]
        public DataAttribute<double?> SigmaNCal { get; } = new DataAttribute<double?>(null);
        [JsonIgnore]
        public DataAttribute<double?> SigmaT { get; } = new DataAttribute<double?>(null);

        // What the batch re-run's screening check reads: the plates of the structure's two panels (type 1: a plate
        // number; type 2: the point "x,y,z" on it, kept as CGAToPoint1/2; the stiffener's plate of each as well), the
        // elements picked, and the screening's outcome (the design life it requires against the fatigue life found).
        [JsonIgnore]
        public DataAttribute<int> Panel1Type { get; } = new DataAttribute<int>(1);
        /// <summary>
        /// Both panel types default to 1, the plate-number form described above.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<int> Panel2Type { get; } = new DataAttribute<int>(1);
        /// <summary>
        /// The plate numbers start null and are set only from outside this class.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<string> Panel1PlateNumber { get; } = new DataAttribute<string>(null);
        [JsonIgnore]
        public DataAttribute<string> Panel2PlateNumber { get; } = new DataAttribute<string>(null);
        [JsonIgnore]
        public DataAttribute<string> StiffenercompPlateNumber { get; } = new DataAttribute<string>(null);
        [JsonIgnore]
        public DataAttribute<string> Stiffener2compPlateNumber { get; } = new DataAttribute<string>(null);
        /// <summary>
        /// Separate get-only points, not linked to XAxisVector or YAxisVector.
        /// </summary>
        [JsonIgnore]
        public Point3D CGAToPoint1 { get; } = new Point3D();
        [JsonIgnore]
        public Point3D CGAToPoint2 { get; } = new Point3D();
        /// <summary>
        /// Same collection as Elements, so it is null until Elements is assigned.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<FatigueScrnElement> FatigueScrnElements { get { return Elements; } }
        /// <summary>
        /// Same attribute as IsScreeningExecuted, so GetFiles with deleteFile true resets it too.
        /// </summary>
        [JsonIgnore]
        public DataAttribute<bool> InitialMarkerStatus { get { return IsScreeningExecuted; } }
        /// <summary>
        /// MaximumCARValue reads DTF and TotalCARValue reads TF. Both are the same attribute
        /// objects, not copies of their values.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<double> MaximumCARValue { get { return DTF; } }
        [JsonIgnore]
        public NDataAttribute<double> TotalCARValue { get { return TF; } }
        /// <summary>
        /// Writes NodeStatus directly, bypassing the rule in the Elements setter.
        /// </summary>
        [JsonIgnore]
        public GroupTreeNodeStatus MarkerStatus { get { return NodeStatus; } set { NodeStatus = value; } }

        /// <summary>The structure's validation messages, or null when it has none.</summary>
        public string GetValidationError(bool showMessage)
        {
            // Returns GetErrorDescription when HasModelError reports an error, and null otherwise.
            return HasModelError() ? GetErrorDescription() : null;
        }

        /// <summary>The group tree operations of the hot spot (its business object mediator).</summary>
        [JsonIgnore]
        public GroupTreeCommands GroupTree { get { return new GroupTreeCommands(BusinessObjectMediator); } }

        /// <summary>A weld joint category attribute as a plain value, with its previous value.</summary>
        public class WeldJointValue
        {
            /// <summary>
            /// Holds the attribute itself, not its value, so every read and write goes straight to
            /// the hot spot's WeldJointCategory. The WeldJoint getter builds a new wrapper on each
            /// read, and all of them share that attribute.
            /// </summary>
            private readonly NDataAttribute<WeldJointCategory> m_category;

            public WeldJointValue(NDataAttribute<WeldJointCategory> category)
            {
                m_category = category;
            }

            public WeldJointCategory WeldJoint
            {
                get { return m_category.Value; }
                // Writing here changes the hot spot's category and so can change whether
                // ToeDistance is required.
                set { m_category.Value = value; }
            }

            /// <summary>
            /// Reads the attribute's PrevValue.
            /// </summary>
            public WeldJointCategory OldValue { get { return m_category.PrevValue; } }
        }

        /// <summary>Runs group tree commands on a node through its mediator.</summary>
        public class GroupTreeCommands
        {
            private readonly IGroupTreeOperationsMediator m_mediator;

            /// <summary>
            /// The GroupTree getter builds a new instance on each read, and all of them wrap the
            /// same mediator resolved in the constructor.
            /// </summary>
            public GroupTreeCommands(IGroupTreeOperationsMediator mediator)
            {
                m_mediator = mediator;
            }

            public void ExecuteCommand(GroupTreeCommand command)
            {
                // Forwards the command unchanged, so its effect depends entirely on the mediator
                // implementation.
                m_mediator.ExecuteOperation(command);
            }
        }

        #endregion

        /// <summary>
        /// Runs this class's property checks first and then GroupModel's check with the same key
        /// and error slot.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The three excluded keys and any key with no registered attribute skip validation
            // entirely.
            if (key != "ShowContextMenu" && key != "IsSystemDefined" && key != "IsNodeEnabled" && GetItem(key) != null)
            {
                var prop = GetItem(key);
                // ErrorInfo is passed by ref, so an error created in ValidateProperty is what
                // base.ValidateObject receives.
                ValidateProperty(ref key, prop, ref ErrorInfo);
                return base.ValidateObject(key, ErrorInfo);
            }
            // Excluded or unknown keys count as valid.
            return true;
        }

        #endregion

        /// <summary>
        /// Runs four independent checks in order: blank value, node IDs, vector text, and
        /// axis-definition cleanup. Each error found reassigns ErrorInfo, so when several fail only
        /// the last one reached is passed back. Each is still created through CreateAndLogError.
        /// </summary>
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            if (prop == null)
                return;
            // No plug-in view of this program carries an ID: the errors are linked to none.
            int viewID = 0;
            // The blank check depends on the axis definitions and weld category. A missing input
            // that the current definition does not use is allowed.
            if (prop != null && !prop.HasValue)
            {
                
                // An axis defined by vector (definition 2) needs no node, so a blank axis node is
                // accepted. Return also ends all later checks for this property.
                if ((prop.ColumnName == "XAxisNode" && m_xAxisDef.Value == 2) || (prop.ColumnName == "YAxisNode" && m_yAxisDef.Value == 2))
                {
                  return;
                }
                else if ((prop.ColumnName == "XVector" && m_xAxisDef.Value == 1) || (prop.ColumnName == "YVector" && m_yAxisDef.Value == 1))
                {
                    return;
                }
                else if ((prop.ColumnName == "ToeDistance" && (WeldJointCategory.Value != Enums.WeldJointCategory.TJoint) && (this.WeldJointCategory.Value != Enums.WeldJointCategory.Cruciform)))
                {
                    return;
                }
                else if(!prop.ColumnName.Equals("PltThcknessOnCrack"))
                {
                    string Error = string.Format("{0} should not be blank for Hot Spot Name {1}", prop.NameForErrorDisplay, this.Name);
                    string Rule = "Fatigue Screening";
                    // The error ID joins the column name, HashValue.GetNextValue() and a fixed
                    // suffix. The model ID falls back to 0 when no FE model is activated, because
                    // ?. yields null and ?? supplies 0.
                    ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                    
                }

                
            }
           
            // The hot spot node is always checked. An axis node is checked only while its axis is
            // defined by node (definition 1).
            if (prop.ColumnName == "HotSpotNodeID" || ((prop.ColumnName == "XAxisNode" && m_xAxisDef.Value == 1) || (prop.ColumnName == "YAxisNode" && m_yAxisDef.Value == 1)))
            {
                if (prop.ColumnName == "HotSpotNodeID" )
                {
                    int hotSpotNode;
                    // TryParse leaves 0 when the text is not an int, so an unparsable value is
                    // checked as node 0.
                    int.TryParse(prop.Value.ToString(), out hotSpotNode);
                    // Node validity is checked only when a value is present. A blank hot spot is
                    // left to the blank check above.
                    if (HotSpotNodeID.Nvalue.HasValue && !CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator").IsValidNode(hotSpotNode))
                    {
                        string Error = string.Format("Please Enter a Valid {0} for Hot Spot Name {1}", prop.NameForErrorDisplay, this.Name);
                        string Rule = "Fatigue Screening";
                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                        
                    }
                    // && binds tighter than ||, so this reads as (X present and equal) or (Y
                    // present and equal). For example, hot spot 101 with XAxisNode 101 fails even
                    // when YAxisNode is blank.
                    if (XAxisNode.Nvalue.HasValue && XAxisNode.Value == hotSpotNode ||
                        YAxisNode.Nvalue.HasValue && YAxisNode.Value == hotSpotNode)
                    {
                        string Error = string.Format("{0} Cannot be same as {1} or {2} for Hot Spot Name {3}",
                            prop.NameForErrorDisplay, XAxisNode.ColumnName, YAxisNode.ColumnName, this.Name);
                        string Rule = "Fatigue Screening";

                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);

                    }
                }
                
                else if (prop.ColumnName == "XAxisNode")
                {
                    int intXAxisNode;
                    int.TryParse(prop.Value.ToString(), out intXAxisNode);
                    // Same pattern as the hot spot check: the node must exist in the FE model and
                    // must differ from the hot spot node and the Y axis node.
                    if (XAxisNode.Nvalue.HasValue && !CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator").IsValidNode(intXAxisNode))
                    {
                        string Error = string.Format("Please Enter a Valid {0} for Hot Spot Name {1}", prop.NameForErrorDisplay, this.Name);
                        string Rule = "Fatigue Screening";

                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                        
                    }
                    if (HotSpotNodeID.Nvalue.HasValue && HotSpotNodeID.Value == intXAxisNode ||
                        YAxisNode.Nvalue.HasValue && YAxisNode.Value == intXAxisNode)
                    {
                        string Error = string.Format("{0} Cannot be same as {1} or {2} for Hot Spot Name {3}",
                            prop.NameForErrorDisplay, HotSpotNodeID.ColumnName, YAxisNode.ColumnName, this.Name);
                        string Rule = "Fatigue Screening";

                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                        
                    }
                }
                else if (prop.ColumnName == "YAxisNode")
                {
                    int intYAxisNode;
                    int.TryParse(prop.Value.ToString(), out intYAxisNode);
                    // Mirror of the X axis check, comparing against the hot spot node and the X
                    // axis node.
                    if (YAxisNode.Nvalue.HasValue && !CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator").IsValidNode(intYAxisNode))
                    {
                        string Error = string.Format("Please Enter a Valid {0} for Hot Spot Name {1}", prop.NameForErrorDisplay, this.Name);
                        string Rule = "Fatigue Screening";

                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                    }
                    if (HotSpotNodeID.Nvalue.HasValue && HotSpotNodeID.Value == intYAxisNode ||
                        XAxisNode.Nvalue.HasValue && XAxisNode.Value == intYAxisNode)
                    {
                        string Error = string.Format("{0} Cannot be same as {1} or {2} for Hot Spot Name {3}",
                            prop.NameForErrorDisplay, HotSpotNodeID.ColumnName, XAxisNode.ColumnName, this.Name);
                        string Rule = "Fatigue Screening";

                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);

                    }
                }

                // Runs after the single-node checks for any of the three node properties. It is
                // tested only when all three nodes have values, because a line needs three points.
                if (YAxisNode.Nvalue.HasValue)
                {
                    // The three nodes must not lie on one straight line, because two in-line
                    // directions cannot span the plane of the local axes.
                    if (XAxisNode.Nvalue.HasValue && HotSpotNodeID.Nvalue.HasValue &&
                        CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator").AreNodesInStLine(m_hotSpotNodeID.Value, XAxisNode.Value, YAxisNode.Value))
                    {
                        string Error = string.Format("{0}, {1}, {2} cannot be colinear for Hot Spot Name {3}",
                            "HotSpotNodeID", "XAxisNode", "YAxisNode", this.Name);
                        string Rule = "Fatigue Screening";
                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule,"", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                    }
                }
            }
            // && binds tighter than ||, so each vector is checked only under its own axis
            // definition 2, and only while its Point3D has no value.
            if (prop.ColumnName == "XVector" && m_xAxisDef.Value == 2 && !this.XAxisVector.HasValue || prop.ColumnName == "YVector" && m_yAxisDef.Value == 2 && !this.YAxisVector.HasValue)
            {
                // Example: "1,0" splits into 2 parts and fails the format check, while "1,0,0"
                // splits into 3 and goes on to the zero check. Extra commas such as "1,0,0," give
                // 4 parts and fail.
                string[] vector = prop.Value.ToString().Split(',');
                if (vector.Count() != 3)
                {

                    string Error = string.Format("{0} should be in x,y,z format for Hot Spot Name {1}", prop.NameForErrorDisplay, this.Name);

                    string Rule = "Fatigue Screening";

                    ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                }
                else
                {
                    bool _check = true;
                    double val;
                    // TryParse sets val to 0 on failure, so text that does not parse counts as
                    // zero. "0,0,0" and "a,b,c" both fail, while "0,2,0" passes when it reaches
                    // the second part.
                    foreach (string one in vector)
                    {
                        double.TryParse(one, out val);
                        if (val != 0.0)
                        {
                            _check = false;
                            break;
                        }
                    }
                    if (_check)
                    {
                        string Error = string.Format("{0} atleast one among x,y,z should be non zero for Hot Spot Name {1}", prop.NameForErrorDisplay, this.Name);

                        string Rule = "Fatigue Screening";

                        ErrorInfo = CsrsValidationError.CreateAndLogError(prop.ColumnName + HashValue.GetNextValue().ToString() + "FatigueScreeningModel", "", Error, "FatigueScreeningModel", Rule, true, EnumErrorType.ValidationError, EnumErrorCategory.BusinessRulesValidation, "", Rule, "", (ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0), viewID);
                    }
                }
            }

            // A change to either definition clears the unused inputs of both axes. Definition 1
            // empties the vector point, and definition 2 clears the axis node, so stale values
            // cannot fail later checks.
            if (prop.ColumnName == "XAxisDef" || prop.ColumnName == "YAxisDef")
            {
                if(m_xAxisDef.Value == 1 && this.XAxisVector.HasValue)
                {
                    this.XAxisVector.ResetToEmpty();
                } 
                // Clearing the node here means the blank check later accepts it, because
                // definition 2 allows a blank node.
                if(m_xAxisDef.Value == 2 && XAxisNode.HasValue)
                {
                    this.XAxisNode.ClearValue();
                }
                if (m_yAxisDef.Value == 1 && this.YAxisVector.HasValue)
                {
                    this.YAxisVector.ResetToEmpty();
                } 
                if(m_yAxisDef.Value == 2 && YAxisNode.HasValue)
                {
                    this.YAxisNode.ClearValue();
                }

            }


        }
    }
}
