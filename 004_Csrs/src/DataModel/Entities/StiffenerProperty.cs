/*
 * Holds one stiffener of a section model: its position, profile, material, spans, efficiencies,
 * orientation and related settings. Most of these are DataAttribute or NDataAttribute wrappers
 * that Initilize registers, each with ValidateData as its check; the rest are plain reference
 * fields. Every constructor runs Initilize first. SetDefaultValues then assigns a sequential ID
 * from a static counter shared by all instances, along with the display ID and the y, z position.
 * Once a parent is set, a dependency group ties the profile, material and PSM attributes together.
 * ValidateObject builds error context from the parent SectionModel, its geometry and its stiffener
 * group. The read-only members at the end expose the same attribute instances under the names
 * other calculators read.
 */
namespace Csrs.DataModel.Entities
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.Validation;
    using Csrs.Common.ValidationRules;
    using Csrs.DataModelEntities;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    /// <summary>
    /// concrete entity for Stiffener traits.
    /// This will contain all properties that have fixed set of requirements
    /// </summary>
    public class StiffenerProperty : BaseItem, IStructureType
    {
        /// <summary>
        /// Creates Unique Stiffener ID for Structure objects
        /// </summary>
        static int m_stiffID;

        #region Member fields

        /// <summary>
        /// Members Starts with m_
        /// </summary>
        private DataAttribute<int> m_instiffID;
        /// <summary>
        /// Each DataAttribute field from here down is created in Initilize by RegisterNewProperty,
        /// and each NDataAttribute field by RegisterNewNullProperty. Until Initilize runs, all of
        /// them are null and every property that returns them yields null.
        /// </summary>
        private DataAttribute<int> m_stiffGroupID;
        private DataAttribute<string> m_stiffDisplayID;
        private DataAttribute<int> m_geomID;
        private DataAttribute<string> m_userID;
        private DataAttribute<Node> m_stiffNode;
        private DataAttribute<double> m_stiffY;
        private DataAttribute<double> m_stiffZ;
        private DataAttribute<int> m_stiffProfile;
        private DataAttribute<string> m_stiffMaterial;
        private DataAttribute<int?> m_stiffEndConPSM;
        private DataAttribute<int?> m_stiffPrevPSM;
        private DataAttribute<int?> m_stiffNextPSM;
        private NDataAttribute<EndConnectionType> m_stiffEndConnType;
        private NDataAttribute<double> m_stiffBendingCapacity;
        private NDataAttribute<double> m_stiffShearCapacity;
        private NDataAttribute<double> m_stiffTotalSpan;
        private DataAttribute<double> m_stiffAngle;
        private NDataAttribute<double> m_displayAngle;
        private NDataAttribute<double> m_stiffAPAngle;
        private DataAttribute<bool> m_isSelected;
        private DataAttribute<OrientationType> m_stiffOrientation;
        private DataAttribute<EnumFlangeDirection> m_stiffFlangeDirection;
        private DataAttribute<AssessmentType> m_currentAssessment;
        /// <summary>
        /// Plain fields such as this point, the compartment array, the load set list and the root
        /// node are not registered. They stay null until a setter or a constructor assigns them.
        /// </summary>
        private Point3D m_hullGirderLcp;
        /// <summary>
        /// Only the SectionModel/MaterialModel constructor allocates this array, and it gives it
        /// two slots. The other constructors leave it null.
        /// </summary>
        private int[] m_attachedCompartments;
        private DataAttribute<StrakeTypes> m_memberType;
        private DataAttribute<bool> m_isOuterShell;
        private DataAttribute<EnumExposedDeckLocation> m_deckLocation;
        private NDataAttribute<double> m_secondaryStiffSpacing;
        private DataAttribute<double> m_lepp;
        private DataAttribute<bool> m_isStiffener;
        /// <summary>
        /// This list is never allocated here, so callers must assign it before adding load sets.
        /// </summary>
        private List<IntermediateLoadSet> m_lstIntermediateLoadSetList;
        private IntermediateNode m_stiffenerRoot;
        private DataAttribute<StiffenerOrientationType> m_currentStiffenerOrientation;
        private DataAttribute<Common.CommonEntities.Enumeration.BoundaryConditionType> m_currentBoundaryCondition;
        private Point3D m_stiffenerTopPosition;
        private DataAttribute<double> m_lbdg;
        private DataAttribute<double> m_lshr;
        private DataAttribute<double> m_webThickness;
        private DataAttribute<double> m_flangeThickness;
        private DataAttribute<double> m_minThickness;
        private DataAttribute<int> m_sectionID;
        private DataAttribute<int> m_materialID;
        private DataAttribute<FrameType> m_StiffenerWebFrameType;
        private NDataAttribute<double> m_corrosionAddition;
        private NDataAttribute<double> m_tc1;

        #endregion Member fields

        #region Constructor
        /// <summary>
        /// Constructor that sets object to default values.
        /// Used in Unity depenedency builder to create object
        /// </summary>

        public StiffenerProperty()
        {
            // Registration has to come first, because every property returns a field that is only
            // created by Initilize.
            Initilize();
        }

        public StiffenerProperty(string stiffID, double y, double z)
        {
            Initilize();
        }

        /// <summary>
        /// Builds a stiffener for a given section and material. The Initial assessment, Side member
        /// type, a group ID of -1, baseplate orientation and simply supported boundary condition
        /// are set here as starting values.
        /// </summary>
        public StiffenerProperty(SectionModel section,MaterialModel material):base()
        {           
            Initilize();
            // XML element values
            this.SectionID.Value = section.SectionID.Value;
            // This assigns the material's MaterialID attribute object itself, whereas the section
            // line above copies only the Value into this stiffener's own attribute.
            this.MaterialID = material.MaterialID;
            this.CurrentAssessment.Value = AssessmentType.Initial;
            // Setp2:// Not in XML
            // Initialy these details will be assigned with null values.
            this.AttachedPlateAngle = null;
            // DisplayAngle has a protected setter, so only this class or a subclass can reset it
            // like this.
            this.DisplayAngle = null;
            // Allocate Compartments
            this.AttachedComparetments = new int[2];           
            this.MemberType.Value = StrakeTypes.Side;
            // In ValidateObject, a group ID that matches no group in the parent section's
            // StiffenerGroupList leaves the group part of the error's entity name empty.
            this.StiffGroupID.Value = -1;
            //mstruture data based on secondary stiffner. Types initialise with default value
            this.CurrentStiffenerOrientation.Value = StiffenerOrientationType.BaseplateOrientation;        
            this.CurrentBoundaryCondition.Value = BoundaryConditionType.SimplySupported;
            this.StiffenerTopPosition = null;
            // Elsewhere in this class this flag is documented as telling primary and secondary
            // stiffeners apart. This constructor marks the object as a stiffener.
            this.IsStiffener.Value = true;
            this.IsOuterShell.Value = false;
            Int32 paraValue = 0;
            // The enum values are compared as ints. MemberType was set to Side just above, and
            // Side is not among the six listed types, so paraValue stays 0 and IsOuterShell ends
            // false.
            if ((int)this.MemberType.Value == (int)StrakeTypes.Stealer ||
                (int)this.MemberType.Value == (int)StrakeTypes.Fender ||
                (int)this.MemberType.Value == (int)StrakeTypes.Deck ||
                (int)this.MemberType.Value == (int)StrakeTypes.Other ||
                (int)this.MemberType.Value == (int)StrakeTypes.Berth ||
                (int)this.MemberType.Value == (int)StrakeTypes.HeavyDuty)
            {
                paraValue = 1;
            }
            this.IsOuterShell.Value = paraValue != 0;
        }

        #endregion Constructor

        #region Public Properties

        /// <summary>
        /// StiffenerID is filled by SetDefaultValues from the shared counter. UniqueID, GetTaskID
        /// (as the parent ID argument) and the alias members at the end of the class all read it.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> StiffenerID
        {
            get
            {
                return this.m_instiffID ;
            }
            set
            {
                this.m_instiffID = value;
            }
        }

        /// <summary>
        /// ValidateObject matches this value against StiffenerGroupID in the parent section's group
        /// list to find the display ID for error messages.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> StiffGroupID
        {
            get
            {
                return this.m_stiffGroupID;
            }
            set
            {
                this.m_stiffGroupID = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<string> StiffDisplayID
        {
            get
            {
                return this.m_stiffDisplayID;
            }
            set
            {
                this.m_stiffDisplayID = value;
            }
        }

        /// <summary>
        /// ValidateObject uses this ID to pick the matching GeometryModel from the parent section's
        /// GeometryList.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> GeometryID
        {
            get
            {
                return this.m_geomID;
            }
            set
            {
                this.m_geomID = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<string> UserID
        {
            get
            {
                return this.m_userID;
            }
            set
            {
                this.m_userID = value;
            }
        }

        public DataAttribute<double> StiffenerY
        {
            get
            {
                return this.m_stiffY;
            }
            set
            {
                this.m_stiffY = value;
            }
        }

        public DataAttribute<double> StiffenerZ
        {
            get
            {
                return this.m_stiffZ;
            }
            set
            {
                this.m_stiffZ = value;
            }
        }

        public DataAttribute<int> StiffProfile
        {
            get
            {
                return this.m_stiffProfile;
            }
            set
            {
                this.m_stiffProfile = value;
            }
        }

        public DataAttribute<string> Material
        {
            get
            {
                return this.m_stiffMaterial;
            }
            set
            {
                this.m_stiffMaterial = value;
            }
        }

        /// <summary>
        /// Registered under the key "PSM" with the label "End Connection PSM". This key belongs to
        /// the dependency group set up in AddDependentValidations, and ExtentTypeBottomOfStiffener
        /// returns the same attribute.
        /// </summary>
        public DataAttribute<int?> PSM
        {
            get
            {
                return this.m_stiffEndConPSM;
            }
            set
            {
                this.m_stiffEndConPSM = value;
            }
        }

        /// <summary>
        /// Registered under the key "PSM1". Unlike PSM and PSM2, this key is not part of the
        /// dependency group.
        /// </summary>
        public DataAttribute<int?> PSM1
        {
            get
            {
                return this.m_stiffPrevPSM;
            }
            set
            {
                this.m_stiffPrevPSM = value;
            }
        }

        /// <summary>
        /// Registered with the label "End Connection PSM+1". ExtentTypeTopOfStiffener returns this
        /// same attribute.
        /// </summary>
        public DataAttribute<int?> PSM2
        {
            get
            {
                return this.m_stiffNextPSM;
            }
            set
            {
                this.m_stiffNextPSM = value;
            }
        }

        public NDataAttribute<EndConnectionType> EndConnectionType
        {
            get
            {
                return this.m_stiffEndConnType;
            }
            set
            {
                this.m_stiffEndConnType = value;
            }
        }

        /// <summary>
        /// The label gives this as a bending efficiency in percent, and SetDefaultValues starts it
        /// at 100.0. ShearCapacity below follows the same pattern.
        /// </summary>
        public NDataAttribute<double> BendingCapacity
        {
            get
            {
                return this.m_stiffBendingCapacity;
            }
            set
            {
                this.m_stiffBendingCapacity = value;
            }
        }

        public NDataAttribute<double> ShearCapacity
        {
            get
            {
                return this.m_stiffShearCapacity;
            }
            set
            {
                this.m_stiffShearCapacity = value;
            }
        }

        /// <summary>
        /// The unit is metres. StiffenerLength returns this attribute's Value.
        /// </summary>
        public NDataAttribute<double> TotalSpan
        {
            get
            {
                return this.m_stiffTotalSpan;
            }
            set
            {
                this.m_stiffTotalSpan = value;
            }
        }

        /// <summary>
        /// The unit is degrees. PlateInclination, AngleofAttachment and StiffenerAngle all return
        /// this same attribute instance, so a change through any of them shows under every name.
        /// </summary>
        public DataAttribute<double> Angle
        {
            get
            {
                return this.m_stiffAngle;
            }
            set
            {
                this.m_stiffAngle = value;
            }
        }

        public NDataAttribute<double> AttachedPlateAngle
        {
            get
            {
                return this.m_stiffAPAngle;
            }
            set
            {
                this.m_stiffAPAngle = value;
            }
        }

        /// <summary>
        /// Registered in degrees with a protected setter. The SectionModel/MaterialModel
        /// constructor clears it to null.
        /// </summary>
        public NDataAttribute<double> DisplayAngle
        {
            get
            {
                return m_displayAngle;
            }

            protected set
            {
                m_displayAngle = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<bool> IsSelected
        {
            get
            {
                return this.m_isSelected;
            }
            set
            {
                this.m_isSelected = value;
            }
        }

        public DataAttribute<OrientationType> StiffenerOrientation
        {
            get
            {
                return this.m_stiffOrientation;
            }
            set
            {
                this.m_stiffOrientation = value;
            }
        }

        public DataAttribute<EnumFlangeDirection> StiffenerFlangeDir
        {
            get
            {
                return this.m_stiffFlangeDirection;
            }
            set
            {
                this.m_stiffFlangeDirection = value;
            }
        }

        public DataAttribute<double> WebThickness
        {
            get
            {
                return this.m_webThickness;
            }
            set
            {
                this.m_webThickness = value;
            }
        }

        public DataAttribute<double> FlangeThickness
        {
            get
            {
                return this.m_flangeThickness;
            }
            set
            {
                this.m_flangeThickness = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<FrameType> StiffenerFrameType
        {
            get
            {
                return this.m_StiffenerWebFrameType;
            }
            set
            {
                this.m_StiffenerWebFrameType = value;
            }
        }

        /// <summary>
        /// Requires Parent to be a SectionModel and ID to be assigned; otherwise the member access
        /// throws. For example, section 3, stiffener 12 and ID 5 give "3STM12STPM5".
        /// </summary>
        [JsonIgnore]
        public override string UniqueID { get { return ((this.Parent as SectionModel).SectionID.Value + "STM" + this.StiffenerID.Value + "STPM" + this.ID.Value); } }

        /// <summary>
        /// Registered under the key "ShearSpan" in metres. Lbdg below is registered under
        /// "BendingSpan".
        /// </summary>
        [CompareIgnore]
        public DataAttribute<double> Lshr
        {
            get
            {
                return this.m_lshr;
            }
            set
            {
                this.m_lshr = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<double> Lbdg
        {
            get
            {
                return this.m_lbdg;
            }
            set
            {
                this.m_lbdg = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<AssessmentType> CurrentAssessment
        {
            get
            {
                return this.m_currentAssessment;
            }
            set
            {
                this.m_currentAssessment = value;
            }
        }

        [CompareIgnore]
        public Point3D HullGirderLcp
        {
            get
            {
                return this.m_hullGirderLcp;
            }
            set
            {
                this.m_hullGirderLcp = value;
            }
        }
        /// <summary>
        /// This auto-property has no backing attribute. LoadCalculationPoint returns the same
        /// point.
        /// </summary>
        [CompareIgnore]
        public Point3D Lcp
        {
            get;set;
        }
        [CompareIgnore]
        public int[] AttachedComparetments
        {
            get
            {
                return this.m_attachedCompartments;
            }
            set
            {
                this.m_attachedCompartments = value;
            }
        }

        [CompareIgnore]
        /// <summary>The load calculation point, yield stress, web angle and content type node as the stiffener calculator's output tree names them.</summary>
        [Newtonsoft.Json.JsonIgnore] public Point3D LoadCalculationPoint => Lcp;
        /// <summary>
        /// Both stresses start at 0 and are given in N/mm2. Each instance gets its own attribute
        /// from the initializer.
        /// </summary>
        public DataAttribute<double> YieldStress { get; set; } = new DataAttribute<double>(0, "Specified minimum yield stress, ReH", "N/mm2");
        public DataAttribute<double> Sigma_1 { get; set; } = new DataAttribute<double>(0, "Hull girder bending stress, sigma_1", "N/mm2");
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> PlateInclination => Angle;
        /// <summary>
        /// Starts as an empty string, with "Content type" as its label.
        /// </summary>
        public DataAttribute<string> Degree { get; set; } = new DataAttribute<string>("", "Content type", "");
        /// <summary>The compartments of the primary supporting members the stiffener spans (sloshing).</summary>
        public List<IntermediateCompartmentInformation> PSMCompartmentInformation { get; set; }

        /// <summary>The member type, as the stiffener calculator names it.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<StrakeTypes> StrakeType => MemberType;

        /// <summary>
        /// StrakeType and StiffenerMemberType read this attribute. The constructor's outer-shell
        /// check reads it too.
        /// </summary>
        public DataAttribute<StrakeTypes> MemberType
        {
            get
            {
                return this.m_memberType;
            }
            set
            {
                this.m_memberType = value;
            }
        }

        /// <summary>
        /// Not registered through Initilize and has no initializer, so it stays null until
        /// assigned. UniqueID and GetTaskID both read its Value.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> ID
        {
            get;set;
        }

        [CompareIgnore]
        public DataAttribute<bool> IsOuterShell
        {
            get
            {
                return this.m_isOuterShell;
            }
            set
            {
                this.m_isOuterShell = value;
            }
        }
        public DataAttribute<EnumExposedDeckLocation> DeckLocation
        {
            get
            {
                return this.m_deckLocation;
            }
            set
            {
                this.m_deckLocation = value;
            }
        }

        [CompareIgnore]
        public NDataAttribute<double> SecondaryStiffSpacing
        {
            get
            {
                return this.m_secondaryStiffSpacing;
            }
            set
            {
                this.m_secondaryStiffSpacing = value;
            }
        }

        /// <summary>
        /// This auto-property is null until assigned.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<double> Lepp
        {
            get;set;
        }

        /// <summary>
        /// IsStiffener property differentiate primary and secondary stiffener in same structure
        /// When it is set to false structure else secondary Strucutre
        /// </summary>
        [CompareIgnore]
        public DataAttribute<bool> IsStiffener
        {
            get
            {
                return this.m_isStiffener;
            }
            set
            {
                this.m_isStiffener = value;
            }
        }

        [CompareIgnore]
        public List<IntermediateLoadSet> IntermediateLoadSetList
        {
            get
            {
                return this.m_lstIntermediateLoadSetList;
            }
            set
            {
                this.m_lstIntermediateLoadSetList = value;
            }
        }

        /// <summary>
        /// The root node of this stiffener's intermediate tree, held as a plain reference that
        /// nothing here creates.
        /// </summary>
        [CompareIgnore]
        public IntermediateNode StiffenerRoot
        {
            get
            {
                return this.m_stiffenerRoot;
            }
            set
            {
                this.m_stiffenerRoot = value;
            }
        }

        [CompareIgnore]
        public DataAttribute<StiffenerOrientationType> CurrentStiffenerOrientation
        {
            get
            {
                return this.m_currentStiffenerOrientation;
            }
            set
            {
                this.m_currentStiffenerOrientation = value;
            }
        }

        /// <summary>
        /// The constructor starts this at SimplySupported.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<Common.CommonEntities.Enumeration.BoundaryConditionType> CurrentBoundaryCondition
        {
            get
            {
                return this.m_currentBoundaryCondition;
            }
            set
            {
                this.m_currentBoundaryCondition = value;
            }
        }

        /// <summary>
        /// The constructor sets this to null. SetDefaultValues replaces it with a new Point3D.
        /// </summary>
        [CompareIgnore]
        public Point3D StiffenerTopPosition
        {
            get
            {
                return this.m_stiffenerTopPosition;
            }
            set
            {
                this.m_stiffenerTopPosition = value;
            }
        }

        /// <summary>
        /// The longitudinal corrugated bulkhead whose plate the stiffener is attached to.
        /// </summary>
        [CompareIgnore]
        public StrakeMemberTypeModel LcbPlateAttached { get; set; }

        [CompareIgnore]
        public DataAttribute<double> MinThickness
        {
            get 
            {
                return this.m_minThickness; 
            } 
            set 
            { 
                this.m_minThickness = value; 
            } 
        }

        /// <summary>
        /// Registered under the key "SectionId". The section constructor copies the section's
        /// SectionID value into it, and SectionId at the end of the class returns this same
        /// attribute.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> SectionID
        {
            get 
            { 
                return this.m_sectionID; 
            }
            set 
            { 
                this.m_sectionID = value; 
            }
        }

        /// <summary>
        /// MaterialID belongs to the dependency group in AddDependentValidations. MaterialId at the
        /// end of the class reads its Value.
        /// </summary>
        public DataAttribute<int> MaterialID
        {
            get 
            { 
                return this.m_materialID; 
            }
            set 
            { 
                this.m_materialID = value; 
            }
        }

        [CompareIgnore]
        public NDataAttribute<double> CorrosionAddition { get { return this.m_corrosionAddition; }set { this.m_corrosionAddition = value; } }

        /// <summary>Shear efficiency (%) of the shear element the stiffener stands on (shear flow procedure).</summary>
        [CompareIgnore]
        public DataAttribute<double> ShearEfficiencyFactor { get; private set; } = new DataAttribute<double>(100);

        /// <summary>
        /// The private setter makes this method the only way to change the factor from outside the
        /// class. It replaces the whole attribute, which starts at 100, with the one passed in.
        /// </summary>
        public void SetStiffenerShearEfficiencyParameterForSingleElement(DataAttribute<double> shearEfficiency)
        {
            ShearEfficiencyFactor = shearEfficiency;
        }

        [CompareIgnore]
        public NDataAttribute<double> TC1 { get { return this.m_tc1; } set { this.m_tc1 = value; } }

        #endregion Public Properties

        #region Public methods


        /// <summary>
        /// Register properties
        /// </summary>
        private void Initilize()
        {
            // Each call creates an attribute under a key, which can differ from the property name,
            // for example "StiffDisplayGroupID", "AssessmentType", "LEpp", "MinimumThickness",
            // "BendingSpan" and "ShearSpan". Each attribute gets ValidateData as its check. These
            // keys are what AddGroupOfDependents and the key passed to ValidateObject refer to.
            m_instiffID = RegisterNewProperty<int>("StiffenerID", ValidateData);
            m_stiffGroupID = RegisterNewProperty<int>("StiffGroupID", ValidateData);
            m_stiffDisplayID = RegisterNewProperty<string>("StiffDisplayGroupID", ValidateData);
            m_geomID = RegisterNewProperty<int>("GeometryID", ValidateData);
            m_userID = RegisterNewProperty<string>("UserID", ValidateData);
            // The trailing arguments give a label, a flag and a unit. Here the unit is "mm".
            m_stiffY = RegisterNewProperty<double>("StiffenerY", ValidateData, "", true, "mm");
            m_stiffZ = RegisterNewProperty<double>("StiffenerZ", ValidateData, "", true, "mm");
            m_stiffProfile = RegisterNewProperty<int>("StiffProfile", ValidateData, "Profile", true);
            m_stiffMaterial = RegisterNewProperty<string>("Material", ValidateData, "", true);
            m_stiffEndConPSM = RegisterNewProperty<int?>("PSM", ValidateData, "End Connection PSM");
            m_stiffPrevPSM = RegisterNewProperty<int?>("PSM1", ValidateData);
            m_stiffNextPSM = RegisterNewProperty<int?>("PSM2", ValidateData, "End Connection PSM+1");
            m_stiffEndConnType = RegisterNewNullProperty<EndConnectionType>("EndConnectionType", ValidateData);
            m_stiffBendingCapacity = RegisterNewNullProperty<double>("BendingCapacity", ValidateData, "Bending Efficiency(%)", true);
            m_stiffShearCapacity = RegisterNewNullProperty<double>("ShearCapacity", ValidateData, "Shear Efficiency(%)", true);
            m_stiffTotalSpan = RegisterNewNullProperty<double>("TotalSpan", ValidateData, "", true, "m");
            m_stiffAngle = RegisterNewProperty<double>("Angle", ValidateData, "", true, "deg");
            m_stiffAPAngle = RegisterNewNullProperty<double>("AttachedPlateAngle", ValidateData, "", true, "deg");
            m_displayAngle = RegisterNewNullProperty<double>("DisplayAngle", ValidateData, "", true, "deg");
            m_isSelected = RegisterNewProperty<bool>("IsSelected", ValidateData);
            m_stiffNode = RegisterNewProperty<Node>("StiffenerNode", ValidateData, "StiffenerNode");
            m_stiffOrientation = RegisterNewProperty<OrientationType>("StiffenerOrientation", ValidateData, "StiffenerOrientation");
            m_stiffFlangeDirection = RegisterNewProperty<EnumFlangeDirection>("StiffenerFlangeDirection", ValidateData, "StiffenerFlangeDirection");
            m_currentAssessment = RegisterNewProperty<AssessmentType>("AssessmentType", ValidateData, "AssessmentType");
            m_memberType = RegisterNewProperty<StrakeTypes>("MemberType", ValidateData, "MemberType");
            m_isOuterShell= RegisterNewProperty<bool>("IsOuterShell", ValidateData, "IsOuterShell");
            m_deckLocation = RegisterNewProperty<EnumExposedDeckLocation>("DeckLocation", ValidateData, "DeckLocation");
            // This overload takes a label and a unit with no flag. The label is "Stiffener
            // spacing, s" and the unit is "mm".
            m_secondaryStiffSpacing=RegisterNewNullProperty<double>("SecondaryStiffenerSpacing", ValidateData, "Stiffener spacing, s", "mm");
            m_lepp = RegisterNewProperty<double>("LEpp", ValidateData,"LEpp");
            m_isStiffener = RegisterNewProperty<bool>("IsStiffener", ValidateData, "IsStiffener");
            m_currentStiffenerOrientation = RegisterNewProperty<StiffenerOrientationType>("CurrentStiffenerOrientation", ValidateData, "CurrentStiffenerOrientation");
            m_currentBoundaryCondition= RegisterNewProperty<Common.CommonEntities.Enumeration.BoundaryConditionType>("CurrentBoundaryCondition", ValidateData, "CurrentBoundaryCondition");
            m_minThickness = RegisterNewProperty<double>("MinimumThickness", ValidateData, "MinimumThickness");
            m_sectionID = RegisterNewProperty<int>("SectionId", ValidateData, "SectionId");
            m_materialID= RegisterNewProperty<int>("MaterialID", ValidateData, "Material");
            m_webThickness = RegisterNewProperty<double>("WebThickness", ValidateData, "WebThickness");
            m_flangeThickness = RegisterNewProperty<double>("FlangeThickness", ValidateData, "FlangeThickness");
            m_StiffenerWebFrameType = RegisterNewProperty<FrameType>("StiffenerFrameType", ValidateData, "StiffenerFrameType");
            m_corrosionAddition = RegisterNewNullProperty<double>("CorrosionAddition", ValidateData, "Corrosion Addition", "mm");
            m_tc1 = RegisterNewNullProperty<double>("TC1", ValidateData, "Corrosion addition, tc1 ", "mm");
            
            m_lbdg = RegisterNewProperty<double>("BendingSpan", ValidateData, "Effective bending span, lbdg", "m");
            m_lshr = RegisterNewProperty<double>("ShearSpan", ValidateData, "Effective shear span, lshr", "m");




        }

        /// <summary>
        /// Initalizes the data related to stiffener. Obtains the unique ID.
        /// </summary>
        public void SetDefaultValues(string stiffID, double y, double z)
        {
            // The counter is static, so every instance shares it. The first call in a run gives ID
            // 1 and the next gives 2, whichever stiffener is asking. Calling the method twice on
            // one stiffener gives it a new ID.
            m_stiffID = (m_stiffID + 1);
            m_instiffID.Value = m_stiffID;
            m_stiffDisplayID.Value = stiffID;
            m_stiffBendingCapacity.Value = 100.0;
            m_stiffShearCapacity.Value = 100.0;
            m_stiffY.Value = y;
            // Marking y and z as user input records that these coordinates came from the caller
            // and were not derived.
            m_stiffY.InputType = EnumInputType.UserInput;
            m_stiffZ.Value = z;
            m_stiffZ.InputType = EnumInputType.UserInput;
            m_stiffenerTopPosition = new Point3D();
        }

        /// <summary>
        /// The project's Root, the system that owns the stiffener.
        /// </summary>
        private BaseItem OwnerSystem => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        /// <summary>
        /// The dependency group is registered once a parent exists. ValidateObject relies on that
        /// parent to find the section.
        /// </summary>
        protected override void OnParentSet()
        {
            AddDependentValidations();
        }

        /// <summary>
        /// Hands this stiffener to the calculator, which carries out its own rule calculations on
        /// it.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.ApplyCalculations(this);
        }

        #endregion Public methods

        #region private properties

        /// <summary>
        /// Builds the task name from a fixed prefix, then the section name and then the geometry
        /// name, each followed by " - ". For example, section "Mid" and geometry "G1" give
        /// "Longitudinal Modeling - Mid - G1 - ". A null geometry returns only the prefix.
        /// </summary>
        private string GetTaskName(GeometryModel _geomModel)
        {
            String tskName = "Longitudinal Modeling - ";
            if (_geomModel == null) return tskName;
            if (_geomModel.SectionID.Value != 0)
            {
                // The section name is added only when the resolved Root is a LongModelinglModel
                // and the geometry has a non-zero SectionID. If no section in SectionList matches,
                // SectionName is read on null and throws; duplicate matches make SingleOrDefault
                // throw.
                if (this.OwnerSystem is LongModelinglModel)
                {
                    tskName = tskName + (this.OwnerSystem as LongModelinglModel).SectionList.SingleOrDefault(p => p.SectionID.Value == _geomModel.SectionID.Value).SectionName.Value + " - ";
                }
            }

            tskName = tskName + ((GeometryModel)_geomModel).GeometryName.Value + " - ";

            return tskName;
        }

        /// <summary>
        /// constructs the task ID in the format as specified in WEB PRD.
        /// </summary>
        private String GetTaskID(int iSecId, int iGeomId, int iImParentID = 0)
        {
            // Unused parts of the task ID are passed as null. The ID property supplies the
            // stiffener's own object ID, so ID must be assigned first. The result is the object
            // serialized to a JSON string.
            CsrsModelingTaskID taskID = new CsrsModelingTaskID(iSecId, iGeomId, null, null, null, iImParentID, this.ID.Value, null);

            return JObject.FromObject(taskID).ToString();
        }

        /// <summary>
        /// Add validations which are required for this object to ensure the dependency with other 
        /// object properties are checked.
        /// </summary>
        override protected void AddDependentValidations()
        {
            // These names match registration keys from Initilize, which ties the profile, material
            // and both end connection PSMs together for dependent validation.
            AddGroupOfDependents(new[] { "StiffProfile", "MaterialID", "PSM", "PSM2" });
        }

        /// <summary>
        /// Validates data based on public requirement.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // Uses the parent's validator when this object has none. If both are missing, the call
            // below throws.
            Validator = Validator ?? Parent?.Validator;
            var _taskname = Validator.GetErrorMessage(key, this);
          
            // Split always returns at least one element, so the task becomes the text before the
            // first comma. The field is the text after it only when there are exactly two parts;
            // otherwise it falls back to key. For example, "T12,Profile" gives task "T12" and
            // field "Profile".
            var taskEntities=_taskname.Split(',');
            var objectName=string.Empty;
            var _field = (taskEntities.Count() == 2) ? taskEntities[1] : key;
            _taskname = (taskEntities.Count()==0)?_taskname:taskEntities[0];
            // An empty task, or one equal to "N0000" ignoring case, skips building new error
            // context. In that case the ErrorInfo passed in goes to the base unchanged.
            if (!string.IsNullOrEmpty(_taskname) && string.Compare(_taskname, "N0000", true) != 0)
            {
                string _entityName = "Longitudinal Modeling - ";

                SectionModel _sectionModel = null;
                GeometryModel _geomModel = null;
                
                // Everything below reads members of the section, so Parent must be a SectionModel.
                _sectionModel = this.Parent as SectionModel;
                // SingleOrDefault throws if two geometries share the GeometryID; if none matches,
                // GetTaskName returns only the prefix and GetTaskID below uses this stiffener's
                // GeometryID.
                _geomModel = (_sectionModel.GeometryList.AsEnumerable<GeometryModel>()).SingleOrDefault(p => p.GeometryID.Value == this.GeometryID.Value);
                _entityName = GetTaskName(_geomModel);

                // The stiffener's StiffenerID is passed as the parent ID argument of the task ID.
                objectName = GetTaskID(_sectionModel.SectionID.Value, this.GeometryID.Value, StiffenerID.Value);                 
                if (_sectionModel != null)
                {

                    // If a group in the section has this StiffGroupID, its display ID and " - "
                    // are added after "Stiffener GID : ". For example, display ID 4 gives
                    // "Stiffener GID : 4 - ".
                    _entityName = _entityName + "Stiffener GID : " + (((_sectionModel.StiffenerGroupList.AsEnumerable<StiffenerModel>()).Any(p => p.StiffenerGroupID.Value == this.StiffGroupID.Value)) ? (_sectionModel.StiffenerGroupList.AsEnumerable<StiffenerModel>()).FirstOrDefault(p => p.StiffenerGroupID.Value == this.StiffGroupID.Value).StiffenerGroupDisplayID.Value.ToString() + " - " : "");
                }
                // GetType returns the runtime type, so a subclass adds its own class name here.
                _entityName += GetType().Name;

                // ErrorInfo is a by-value parameter, so replacing it changes only what is passed
                // to the base, not the caller's object.
                ErrorInfo = new CsrsValidationError(_field, "", _taskname, this.OwnerSystem.GetType().Name, _entityName, false, default(EnumErrorType), default(EnumErrorCategory), null, objectName, null, 0, 0);
            }

            // The field taken from the error message replaces the original key when the base
            // validates.
            return base.ValidateObject(_field, ErrorInfo);
        }
        #endregion private properties

        /// <summary>The profile of the stiffener as the modeler places it (class and root offsets).</summary>
        public StiffenerProfile StiffenerProfile { get; set; } = new StiffenerProfile();
        // Members the modeler reads.
        public double Web_Height { get; set; }
        /// <summary>
        /// Web_Height and Flange_Length are plain doubles that default to 0, so StiffenerArea stays
        /// 0 until they are set.
        /// </summary>
        public double Flange_Length { get; set; }

        // The names the hull girder ultimate strength pieces (017) read a stiffener under: its id,
        // its position (Cn, Cl = y, z; a stiffener is a point, so its start and end are that point),
        // its member type and its profile's span, spacing, angle and area.
        [Newtonsoft.Json.JsonIgnore] public int BaseId => StiffenerID.Value;
        /// <summary>
        /// ObjectID, IdGlobal, Name, code, Identifier and StiffenerPropertyId all read StiffenerID.
        /// They follow its value and are never stored on their own.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int ObjectID => StiffenerID.Value;
        [Newtonsoft.Json.JsonIgnore] public int IdGlobal => StiffenerID.Value;
        [Newtonsoft.Json.JsonIgnore] public string DisplayId => StiffDisplayID.Value;
        /// <summary>
        /// Cn and StartY/EndY read y; Cl and StartZ/EndZ read z. Because a stiffener is a point
        /// here, its start and end are the same.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double Cn => StiffenerY.Value;
        [Newtonsoft.Json.JsonIgnore] public double Cl => StiffenerZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double StartY => StiffenerY.Value;
        [Newtonsoft.Json.JsonIgnore] public double StartZ => StiffenerZ.Value;
        [Newtonsoft.Json.JsonIgnore] public double EndY => StiffenerY.Value;
        [Newtonsoft.Json.JsonIgnore] public double EndZ => StiffenerZ.Value;
        [Newtonsoft.Json.JsonIgnore] public StrakeTypes StiffenerMemberType => MemberType.Value;
        [Newtonsoft.Json.JsonIgnore] public int GlobalGeomStiffeners => GeometryID.Value;
        [Newtonsoft.Json.JsonIgnore] public double StiffenerLength => TotalSpan.Value;
        [Newtonsoft.Json.JsonIgnore] public double StiffenerSpacing => SecondaryStiffSpacing.Value;
        /// <summary>
        /// Multiplies web height by web thickness and adds flange length times flange thickness.
        /// For example, 300 × 12 + 100 × 15 = 3600 + 1500 = 5100, in the square of the length unit
        /// used.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double StiffenerArea => Web_Height * WebThickness.Value + Flange_Length * FlangeThickness.Value;
        /// <summary>
        /// Both this and PropName give the profile's integer ID as text, not a profile name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public string StiffenerPropertyName => StiffProfile.Value.ToString();
        [Newtonsoft.Json.JsonIgnore] public string Name => StiffenerID.Value.ToString();
        [Newtonsoft.Json.JsonIgnore] public string StiffenerPropertyId => StiffenerID.Value.ToString();
        [Newtonsoft.Json.JsonIgnore] public int MaterialId => MaterialID.Value;
        [Newtonsoft.Json.JsonIgnore] public string code => StiffenerID.Value.ToString();
        [Newtonsoft.Json.JsonIgnore] public string Identifier => StiffenerID.Value.ToString();
        [Newtonsoft.Json.JsonIgnore] public string PropName => StiffProfile.Value.ToString();
        [Newtonsoft.Json.JsonIgnore] public double web_thick => WebThickness.Value;
        /// <summary>The extrusion markers of a profile's web at its top (-1: the web is not extruded there); none by default.</summary>
        public DataAttribute<double> toweb_lefttop { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until set, like the left-top marker above.
        /// </summary>
        public DataAttribute<double> toweb_righttop { get; set; }
        #region Names the stiffener local scantling reads
        /// <summary>
        /// These aliases return the same attribute instances as the properties they name, so a
        /// write through either name changes the one shared attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> SectionId => SectionID;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> LibraryStiffenerId => StiffProfile;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double> AngleofAttachment => Angle;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double> StiffenerAngle => Angle;
        /// <summary>
        /// The bottom extent reads PSM and the top extent reads PSM2. PSM1 is not exposed under
        /// either name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int?> ExtentTypeBottomOfStiffener => PSM;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int?> ExtentTypeTopOfStiffener => PSM2;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Spacing => SecondaryStiffSpacing;
        #endregion
    }
}
