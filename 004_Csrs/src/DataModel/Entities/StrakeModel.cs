/*
 * Models one strake of a ship section as a set of registered data attributes: start and end
 * coordinates (mm), width, thickness, material, member type, bending and shear efficiencies, and
 * corrosion values. It also offers derived views that rule calculators read under their own names.
 * Every constructor calls Initilize first, which assigns every attribute field; the section
 * constructor then applies defaults and copies the section's ID and EPP list. ValidateObject turns
 * a validator message into a CsrsValidationError that carries a task name and a JSON task ID, and
 * CheckMandatoryFields decides whether the required inputs are filled. The parent SectionModel
 * supplies UniqueID, GetSectionID and the geometry lookups, and the static StrakeIdCounter is
 * shared by all instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Derives from BaseItem; RegisterNewProperty, RegisterNewNullProperty, Parent, Validator and
    /// the validation hooks overridden below come from the base classes.
    /// </summary>
    public class StrakeModel : BaseItem
    {
        /// <summary>
        /// Shared by every StrakeModel in the process and starting at 0; within this class only
        /// CreateStrakeID advances it, and nothing here resets it.
        /// </summary>
        public static int StrakeIdCounter; 

        DataAttribute<string> m_StrakeName;
         
        /// <summary>
        /// The NDataAttribute fields are created by RegisterNewNullProperty and expose an Nvalue
        /// that CheckMandatoryFields tests against null; the DataAttribute fields come from
        /// RegisterNewProperty.
        /// </summary>
        NDataAttribute<double> m_strakeBMCapacity;
        NDataAttribute<double> m_strakeShearCapacity;

        DataAttribute<string> m_material;
        DataAttribute<int> m_materialID;

        DataAttribute<int> m_strakeID;
        DataAttribute<int> m_intStrakeID;
        DataAttribute<EnumInputMethod>    m_inputMethod;

        NDataAttribute<double> m_strakeWidth;
        DataAttribute<StrakeTypes?> m_strakeMemberType;
        DataAttribute<double?> m_thickness;

        /// <summary>
        /// The end coordinates are nullable attributes while the start ones are plain, so
        /// CheckMandatoryFields can report only the ends as missing; SetDefaultValues also marks
        /// both ends as data input.
        /// </summary>
        NDataAttribute<double> m_endZ;
        NDataAttribute<double> m_endY;
        DataAttribute<double> m_startZ;
        DataAttribute<double> m_startY;

        DataAttribute<int> m_geomID;
             
        DataAttribute<bool> m_isStrakeSelected;
        /// <summary>
        /// Not a registered attribute; it is filled only by the section constructor or the EppList
        /// setter, so it stays null after the other constructors.
        /// </summary>
        private List<EPPModel> m_eppList;
        DataAttribute<double> m_minThickness;
        DataAttribute<int> m_sectionID;
        /// <summary>
        /// Plain reference kept outside the attribute registry, set and read only through
        /// DominentLoadSet.
        /// </summary>
        IntermediateLoadSet m_dominentLoadSet;
        DataAttribute<double[]> m_StrakePts;
        private DataAttribute<double> m_radius;
        private DataAttribute<StrakeRegions> m_strakeRegion;

        private NDataAttribute<double> m_corrosionAddition;
        private NDataAttribute<double> m_tc1;
        private NDataAttribute<double> m_tc2;
        private NDataAttribute<ContentType> m_tc1ContentType;
        private NDataAttribute<ContentType> m_tc2ContentType;
        private DataAttribute<double[]> m_strakeCurvePts;

        #region Constructor
        /// <summary>
        /// Registers the attributes but applies no defaults, so every value stays as registration
        /// leaves it; call SetDefaultValues afterwards for the standard width and bending
        /// efficiency.
        /// </summary>
        public StrakeModel()
            : base()
       {
            Initilize();


        }

        public StrakeModel(string _strakeName,
         Csrs.DataModel.Entities.Node _start, Csrs.DataModel.Entities.Node _end, double _strakeBMCapacity
            , double   _strakeShearCapacity): base() 
        {
            Initilize();
        
        }

        /// <summary>
        /// Registration must come before SetDefaultValues because the defaults are written into the
        /// registered attributes, and both must precede the section ID copy for the same reason.
        /// </summary>
        public StrakeModel(SectionModel section,List<EPPModel> eppList)
            : base()
        {
            Initilize();
            SetDefaultValues();
            // Copies the section's ID value once, so section must not be null, and a later change
            // to the section's ID is not reflected here, unlike GetSectionID, which reads the
            // parent.
            this.m_sectionID.Value = section.SectionID.Value;
            // A new list holding the same EPPModel objects, so adding or removing EPPs on the
            // caller's list afterwards does not change this strake's list; a null eppList throws
            // ArgumentNullException.
            this.m_eppList = new List<EPPModel>(eppList);
        }
        #endregion

       
        [CompareIgnore]
        public DataAttribute<int> StrakeID
        {
            get { return m_strakeID; }
            set { m_strakeID = value; }
        }

        public DataAttribute<EnumInputMethod> InputMethod
        {
            get { return m_inputMethod; }
            set { m_inputMethod = value; }
        }


        public NDataAttribute<double> StrakeWidth
        {
            get { return m_strakeWidth; }
            set { m_strakeWidth = value; }
        }


        public DataAttribute<StrakeTypes?> MemberType
        {
            get { return m_strakeMemberType; }
            set { m_strakeMemberType = value; }
        }



        public DataAttribute<double?> Thickness
        {
            get { return m_thickness; }
            set { m_thickness = value; }
        }


        public DataAttribute<string> Material
        {
            get { return m_material; }
            set { m_material = value; }
        }

     

        public NDataAttribute<double> StrakeBMCapacity
        {
            get { return m_strakeBMCapacity; }
            set { m_strakeBMCapacity = value; }
        }

       

        /// <summary>Equivalent net thickness of a corrugated bulkhead strake (mm), as the shear flow procedure computes it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> EquivalentNetThickness { get; set; } = new NDataAttribute<double>();

        public NDataAttribute<double> StrakeShearCapacity
        {
            get { return m_strakeShearCapacity; }
            set { m_strakeShearCapacity = value; }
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
 
        public DataAttribute<double> StartY
        {
            get { return m_startY; }
            set { m_startY = value; }
        }

        public DataAttribute<double> StartZ
        {
            get { return m_startZ; }
            set { m_startZ = value; }
        }

      
        public DataAttribute<string> StrakeName
        {
            get { return m_StrakeName; }
            set { m_StrakeName = value; }
        }

 
        [CompareIgnore]
        public DataAttribute<int> InternalStrakeID
        {
            get { return m_intStrakeID; }
            set { m_intStrakeID = value; }
        }


        [CompareIgnore]
        /// <summary>The geometry of the strake, as the deck loading screen names it (null without one).</summary>
        [Newtonsoft.Json.JsonIgnore] public int? Geom => GeometryID.HasValue ? GeometryID.Value : (int?)null;
        public DataAttribute<int> GeometryID
        {
            get { return m_geomID; }
            set { m_geomID = value; }
        }
        [CompareIgnore]
        public DataAttribute<bool> IsSelected
        {
            get { return m_isStrakeSelected; }
            set { m_isStrakeSelected = value; }
        }
        public DataAttribute<int> MaterialID
        {
            get { return m_materialID; }
            set { m_materialID = value; }
        }


        [CompareIgnore]
        public List<EPPModel> EppList
        {
            get { return m_eppList; }
            set { m_eppList = value; }
        }

        [CompareIgnore]
        public DataAttribute<int> SectionID
        {
            get { return m_sectionID; }
            set { m_sectionID = value; }
        }

        public DataAttribute<double> MinThickness
        {
            get { return m_minThickness; }
            set { m_minThickness = value; }
        }
        [CompareIgnore]
        public DataAttribute<double[]> StrakePts
        {
            get { return m_StrakePts; }
            set { m_StrakePts = value; }
        }

        [CompareIgnore]
        public DataAttribute<double> Radius
        {
            get { return m_radius; }
            set { m_radius = value; }
        }

        [CompareIgnore]
        public DataAttribute<StrakeRegions> StrakeRegion
        {
            get { return m_strakeRegion; }
            set { m_strakeRegion = value; }
        }

        List<StrakeModel> m_subStrakeList;
        [CompareIgnore]
        public List<StrakeModel> SubStrake
        {
            get { return m_subStrakeList; }
            set { m_subStrakeList = value; }
        }

        ObservableCollectionExtention<StrakeMemberTypeModel> m_strkeMemType;
        /// <summary>
        /// Besides storing the collection, the setter hands it to SetParent, so replace the
        /// collection through this property rather than the field to keep that link.
        /// </summary>
        public ObservableCollectionExtention<StrakeMemberTypeModel> LongCorrBulkHeadModel
        {
            get { return m_strkeMemType; }
            set
            {

                m_strkeMemType = value;
                this.SetParent(value);

            }

        }

        DataAttribute<bool> m_CanExpand;
        [JsonIgnore]
        public DataAttribute<bool> CanExpand
        {
            get { return m_CanExpand; }
            set { m_CanExpand = value; }

        }

        [CompareIgnore]
        public DataAttribute<double[]> StrakeCurvePts
        {
            get { return m_strakeCurvePts; }
            set { m_strakeCurvePts = value; }
        }

        [CompareIgnore]
        public NDataAttribute<ContentType> Tc1ContentType
        {
            get { return m_tc1ContentType; }
            set { m_tc1ContentType = value; }
        }

        [CompareIgnore]
        public NDataAttribute<ContentType> TC2ContentType
        {
            get { return m_tc2ContentType; }
            set { m_tc2ContentType = value; }
        }

        [CompareIgnore]
        public IntermediateLoadSet DominentLoadSet
        {
            get { return m_dominentLoadSet; }
            set { m_dominentLoadSet = value; }
        }

        [CompareIgnore]
        public NDataAttribute<double> CorrosionAddition
        {
            get { return m_corrosionAddition; }
            set { m_corrosionAddition = value; }
        }

        [CompareIgnore]
        public NDataAttribute<double> Tc1
        {
            get { return m_tc1; }
            set { m_tc1 = value; }
        }

        [CompareIgnore]
        public NDataAttribute<double> Tc2
        {
            get { return m_tc2; }
            set { m_tc2 = value; }
        }

        #region private_Methods
       

        /// <summary>
        /// Creates each attribute under a key, with ValidateData as its validation callback and an
        /// optional display label; name-based references such as AddDependentValidations must match
        /// these keys, not the property names.
        /// </summary>
        private void Initilize()
        {
            
            m_strakeID = RegisterNewProperty<int>("StrakeID", ValidateData, null, true);
            m_intStrakeID = RegisterNewProperty<int>("InternalStrakeID", ValidateData);
            m_geomID = RegisterNewProperty<int>("GeometryID", ValidateData);

            m_strakeWidth = RegisterNewNullProperty<double>("StrakeWidth", ValidateData, "Width(mm)");
            m_thickness = RegisterNewProperty<double?>("Thickness", ValidateData, "Thickness(mm)");
            
            m_startY = RegisterNewProperty<double>("StartY", ValidateData);
            m_startZ = RegisterNewProperty<double>("StartZ", ValidateData);

            m_endY = RegisterNewNullProperty<double>("EndY", ValidateData, "EndY(mm)");
            m_endZ = RegisterNewNullProperty<double>("EndZ", ValidateData, "EndZ(mm)");
            // Registered under BendingCapacity and ShearCapacity, which differ from the property
            // names StrakeBMCapacity and StrakeShearCapacity, so name-based references must use
            // these keys; the labels give both values in percent.
            m_strakeBMCapacity = RegisterNewNullProperty<double>("BendingCapacity", ValidateData, "Bending Efficiency(%)");
            m_strakeShearCapacity = RegisterNewNullProperty<double>("ShearCapacity", ValidateData, "Shear Efficiency(%)");

            m_isStrakeSelected = RegisterNewProperty<bool>("IsSelected", ValidateData);
            
            m_inputMethod = RegisterNewProperty<EnumInputMethod>("InputMethod", ValidateData);

            m_strakeMemberType = RegisterNewProperty<StrakeTypes?>("MemberType", ValidateData, "MemberType");
           
            m_material = RegisterNewProperty<string>("Material", ValidateData, "Material");
            m_StrakeName = RegisterNewProperty<string>("StrakeName", ValidateData, "StrakeName");

            m_minThickness = RegisterNewProperty<double>("MinThickness", ValidateData);
            m_StrakePts = RegisterNewProperty<double[]>("StrakePts", ValidateData);
            m_sectionID = RegisterNewProperty<int>("SectionID", ValidateData, "");
            m_materialID = RegisterNewProperty<int>("MaterialID", ValidateData, "Material");
            m_radius = RegisterNewProperty<double>("Radius", ValidateData);
            m_strakeRegion = RegisterNewProperty<StrakeRegions>("StrakeRegion", ValidateData, "");
            m_CanExpand = RegisterNewProperty<bool>("CanExpand", ValidateData, "");
            // The frame, side and top/bottom attributes are declared near the end of the class but
            // must be registered here, since their getter-only properties return these fields
            // directly.
            m_frameNumber = RegisterNewProperty<int>("FrameNumber", ValidateData, "");
            m_side = RegisterNewProperty<string>("Side", ValidateData, "");
            m_topBottom = RegisterNewProperty<string>("TopBottom", ValidateData, "");


            //Additional Data
            this.CorrosionAddition = RegisterNewNullProperty<double>("Corrosion", ValidateData, "");
            // Corrosion, Tc1 and Tc2 are assigned through their properties rather than their
            // fields; the setters store into the same fields, so the effect is the same.
            this.Tc1 = RegisterNewNullProperty<double>("Tc1", ValidateData, "");
            this.Tc2 = RegisterNewNullProperty<double>("Tc2", ValidateData, "");

            this.m_tc1ContentType = RegisterNewNullProperty<ContentType>("Tc1ContentType", ValidateData, "Content type", "-");
            this.m_tc2ContentType = RegisterNewNullProperty<ContentType>("Tc2ContentType", ValidateData, "Content type", "-");
            this.m_strakeCurvePts = RegisterNewProperty<double[]>("StrakeCurvePts", ValidateData);
        }

        /// <summary>
        /// Sets the standard starting values: width 100 mm, bending efficiency 100 %, user input as
        /// the input method, and both end coordinates flagged as data input; shear efficiency and
        /// all other attributes stay as registered.
        /// </summary>
        public void SetDefaultValues()
        {
            m_strakeWidth.Value = 100;
            m_inputMethod.Value = Csrs.Common.CommonEntities.Enumeration.EnumInputMethod.UserInput;
            EndY.InputType = Csrs.Common.CommonEntities.Enumeration.EnumInputType.Data;
            EndZ.InputType = Csrs.Common.CommonEntities.Enumeration.EnumInputType.Data;
            m_strakeBMCapacity.Value = 100;
        }

        /// <summary>
        /// Pre-increments the shared counter and stores the result: with the counter at 4, this
        /// strake gets ID 5 and the counter is left at 5, so the first strake numbered in a process
        /// gets 1.
        /// </summary>
        public void CreateStrakeID()
        {
            m_strakeID.Value = ++StrakeIdCounter;
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        /// <summary>
        /// Joins the parent section's ID, SM and the strake ID: section 3 and strake 7 give 3SM7;
        /// without a SectionModel parent the null section ID concatenates as empty text, giving
        /// SM7.
        /// </summary>
        public override string UniqueID
        {
            get { return (Parent as SectionModel)?.SectionID.Value + "SM" + m_strakeID.Value; }
        }

        public void SetStrakeMemberType(StrakeTypes _eType)
        {
            m_strakeMemberType.Value = _eType;
        }

        /// <summary>
        /// Hands this strake to the calculator, which runs its computations on it; the calculator
        /// decides what is read or written.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.DoComputations(this);
        }

        /// <summary>
        /// Reads the ID from the parent rather than from the SectionID attribute, so the parent
        /// must be a SectionModel when this is called.
        /// </summary>
        public int GetSectionID()
        {
            SectionModel sectionModel = this.Parent as SectionModel;

            return sectionModel.SectionID.Value;


        }

      

        #endregion
        #region validation
        /// <summary>
        /// Adds no strake-specific rules; the list is exactly the base class's.
        /// </summary>
        protected override List<Rule> CreateRules()
        {
            List<Rule> rules = base.CreateRules();
            return rules;

        }
        /// <summary>
        /// Asks the validator for the message on key and splits it into a message and an optional
        /// replacement key. When the message is a real error, it builds a fresh CsrsValidationError
        /// for it. The result of the base ValidateObject is returned either way.
        /// </summary>
        protected override bool ValidateObject(string key, Csrs.Common.Validation.CsrsValidationError ErrorInfo)
        {

            // Uses the instance's own validator when one is set and otherwise takes the base
            // class's, storing it so later calls reuse it.
            this.Validator = this.Validator ?? base.Validator;
            string result = this.Validator.GetErrorMessage(key, this);

            // A message of the form text,key is split at the comma: Width required,StrakeWidth
            // gives the message Width required and the key StrakeWidth. A message with no comma,
            // or with more than two parts, keeps the incoming key, and the message becomes the
            // text before the first comma.
            string[] sKeyArray = result.Split(new char[] { ',' });
            key = (sKeyArray.Count() == 2) ? sKeyArray[1] : key;

            result = (sKeyArray.Count() == 0) ? result : sKeyArray[0];
            // N0000, compared without regard to case, counts as no error, as does an empty
            // message; in those cases the incoming ErrorInfo passes to the base unchanged.
            if (!string.IsNullOrEmpty(result) && string.Compare(result, "N0000", true) != 0)
            {
                string taskName = "Longitudinal Modeling - ";
                GeometryModel gModel = null;
                // This path requires the parent to be a SectionModel; a GeometryID that matches
                // no geometry leaves gModel null, which GetTaskName tolerates and GetTaskID below
                // does not read.
                SectionModel sModel = this.Parent as SectionModel;
                // SingleOrDefault yields null when no geometry of the parent section has this
                // GeometryID and throws when more than one does.
                gModel = sModel.GeometryList.SingleOrDefault(p => p.GeometryID.Value == this.GeometryID.Value);
                taskName = this.GetTaskName(gModel);
                // Appends the runtime type name, so for a geometry named Deck with section ID 0
                // the full task name reads Longitudinal Modeling - Deck - StrakeModel.
                taskName += this.GetType().Name;
                string sTaskID = this.GetTaskID(sModel.SectionID.Value, this.GeometryID.Value);
                // The error carries the resolved key, the message text, the parent's type name,
                // the task name and the JSON task ID, and is marked as a general error.
                ErrorInfo = new CsrsValidationError(key, "", (result), this.Parent.GetType().Name, taskName, false, EnumErrorType.Error, EnumErrorCategory.General, null, sTaskID);
            }
            return base.ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// With no geometry the prefix is only Longitudinal Modeling - ; otherwise the geometry
        /// name follows. The section name comes before it when the geometry has a nonzero section
        /// ID and the parent is a LongModelinglModel.
        /// </summary>
        private string GetTaskName(GeometryModel _geomModel)
        {
            string taskName = "Longitudinal Modeling - ";
            if (_geomModel == null) return taskName;
            if (_geomModel.SectionID.Value != 0)
            {
                if ( this.Parent is LongModelinglModel)
                {
                    // Looks up the section whose ID equals the geometry's section ID;
                    // SingleOrDefault throws if several sections share that ID.
                    taskName += (this.Parent as LongModelinglModel).SectionList.SingleOrDefault(p => p.SectionID.Value == _geomModel.SectionID.Value).SectionName.Value + " - ";
                }
            }
            taskName += _geomModel.GeometryName.Value + " - ";

            return taskName;
        }

        /// <summary>
        /// Packs the section ID, the geometry ID, a null third value and this strake's ID into a
        /// CsrsModelingTaskID, and serializes it with Json.NET into a JSON object string that
        /// travels inside the validation error.
        /// </summary>
        private string GetTaskID(int iSecId,int iGeomId, int iImParentID =0)
        {
            CsrsModelingTaskID taskId = null;
            taskId = new CsrsModelingTaskID(iSecId, iGeomId, null, this.StrakeID.Value);
            return Newtonsoft.Json.Linq.JObject.FromObject(taskId).ToString();
        }
        /// <summary>
        /// Registers the seven listed attributes as one group of dependents; each string must match
        /// a registration key in Initilize, as all seven do here.
        /// </summary>
        protected override void  AddDependentValidations()
        {
            this.AddGroupOfDependents(new string[] { "StrakeWidth", "EndY", "EndZ", "MemberType", "Thickness", "MaterialID", "StrakeName" });
        }


        /// <summary>
        /// With a property name, only that one of width, EndY or EndZ is checked first, and any
        /// other name leaves the result false. With no name, width and both ends must all be
        /// present. After that, the member type and material must be set, plus either the
        /// member-type rows for a stiffener or thickness and material ID for any other type.
        /// </summary>
        public bool CheckMandatoryFields(string strProp ="")
        {
            StrakeModel l_strkeEntity = this;
            bool x_result = false;
            if (!string.IsNullOrEmpty(strProp))
            {
                // Width needs both a nonzero Value and a non-null Nvalue, so a width cleared to 0
                // fails even while Nvalue is set.
                if (strProp == l_strkeEntity.StrakeWidth.Name)
                    x_result = (l_strkeEntity.StrakeWidth.Value != 0 && l_strkeEntity.StrakeWidth.Nvalue != null);
                if (strProp == l_strkeEntity.EndY.Name)
                    x_result = (l_strkeEntity.EndY.Nvalue != null);
                if (strProp == l_strkeEntity.EndZ.Name)
                    x_result = (l_strkeEntity.EndZ.Nvalue != null);

            }
            else
            {
                // Any missing width or end coordinate returns false at once, before the member
                // type and material are looked at.
                if ((l_strkeEntity.StrakeWidth.Value == 0 || l_strkeEntity.StrakeWidth.Nvalue == null)
                    || (l_strkeEntity.EndY.Nvalue == null || l_strkeEntity.EndZ.Nvalue == null))
                    return false;
                x_result = true;
            }

            // The property-specific result is combined with the common checks, so a passing EndY
            // with no material still gives false.
            x_result = x_result && l_strkeEntity.MemberType.Value != null && !string.IsNullOrEmpty(l_strkeEntity.Material.Value);
            // A stiffener needs no thickness or material ID of its own; instead each row of the
            // member-type collection must pass its own check, and a null or empty collection adds
            // no requirement.
            if (l_strkeEntity.MemberType.Value == StrakeTypes.Stiffener)
            {
                if (l_strkeEntity.LongCorrBulkHeadModel != null && l_strkeEntity.LongCorrBulkHeadModel.Count > 0)
                {
                    foreach (StrakeMemberTypeModel objStrakeProp in l_strkeEntity.LongCorrBulkHeadModel)
                    {
                        // Once the result is false, && stops CheckLCBStrakeMandatoryFields from
                        // being called for the remaining rows.
                        x_result = x_result && objStrakeProp.CheckLCBStrakeMandatoryFields();
                    }
                }
            }
            else
            {
                // For a non-stiffener or an unset member type, thickness must be set and the
                // material ID positive, so an ID of 0 counts as missing.
                x_result = x_result && l_strkeEntity.Thickness.Value != null && l_strkeEntity.MaterialID.Value > 0;
            }        
            return x_result;
        }
        #endregion

        /// <summary>Depth (mm) of the openings in a girder strake.</summary>
        public double DepthOfOpeningsInMillimeters { get; set; }

        // Heights of the strake's ends as the geometry queries read them (mm): top and bottom, and the
        // end and start Z.
        public double? ZOffset => Math.Max(StartZ.Value, EndZ.Value);
        /// <summary>
        /// With StartZ 1200 and EndZ 800, ZOffset is 1200 and BottomOffset is 800, while
        /// OuterOffset and InnerOffset keep the end and start values whatever their order; none of
        /// these is null despite the nullable type.
        /// </summary>
        public double? BottomOffset => Math.Min(StartZ.Value, EndZ.Value);
        public double? OuterOffset => EndZ.Value;
        public double? InnerOffset => StartZ.Value;
        // Members the modeler reads.
        public List<StrakeModel> StartStrakeConnectionID { get; } = new List<StrakeModel>();
        /// <summary>
        /// Both lists are created empty with each strake and never replaced; the start list holds
        /// strakes while the end list holds integer IDs.
        /// </summary>
        public List<int> EndStrakeConnectionID { get; } = new List<int>();
        /// <summary>
        /// Changed only through IsInline.
        /// </summary>
        public bool Inline { get; private set; }
        public void IsInline(bool inline) => Inline = inline;

        /// <summary>
        /// The load calculation point of the strake that its EPPs take over.
        /// </summary>
        public double LCP { get; set; }

        /// <summary>
        /// The strength group of the strake's steel: its material grade, and the second moment
        /// and area the material grade procedure reads (0 where the model holds none).
        /// </summary>
        public string StrengthGroup => Material.Value;
        public double Y12ndM { get; set; }
        public double A60 { get; set; }

        /// <summary>
        /// The strake's member type, its heights (from and to, mm) and its net thickness under the
        /// names the rule engine reads them by.
        /// </summary>
        public StrakeTypes? StrakeType => MemberType.Value;
        /// <summary>
        /// HFromStrake and HtoStrake return the StartZ and EndZ attributes themselves, so writing
        /// through them changes the strake's coordinates.
        /// </summary>
        public DataAttribute<double> HFromStrake => StartZ;
        public NDataAttribute<double> HtoStrake => EndZ;
        /// <summary>
        /// A separate attribute created by its initializer and not registered in Initilize, so it
        /// is independent of Thickness and stays 0 until set.
        /// </summary>
        public DataAttribute<double> NetThickness { get; set; } = new DataAttribute<double>(0.0, "Net thickness", "mm");

        /// <summary>
        /// The strake's extent across the section (y) and in height (z), in metres, under the names
        /// the member type identification reads, and Pall, the value that marks a side or deck strake
        /// as an ER strake when it is positive (0 where the model holds none).
        /// </summary>
        public DataAttribute<double> CofxMax => new DataAttribute<double>(Math.Max(StartY.Value, EndY.AsDouble()) / 1000);
        /// <summary>
        /// Millimetres are divided by 1000: StartY 2500 and EndY 4000 give CofxMax 4.0 and CofxMin
        /// 2.5. Each read builds a new attribute, so setting a value on the result does not reach
        /// the strake.
        /// </summary>
        public DataAttribute<double> CofxMin => new DataAttribute<double>(Math.Min(StartY.Value, EndY.AsDouble()) / 1000);
        public DataAttribute<double> CofyMax => new DataAttribute<double>(Math.Max(StartZ.Value, EndZ.AsDouble()) / 1000);
        public DataAttribute<double> CofyMin => new DataAttribute<double>(Math.Min(StartZ.Value, EndZ.AsDouble()) / 1000);
        /// <summary>
        /// A settable attribute created by its initializer and not registered in Initilize.
        /// </summary>
        public DataAttribute<double> Pall { get; set; } = new DataAttribute<double>(0.0);

        /// <summary>The outer and inner y and the upper z of the strake (mm), as the plate buckling check reads them.</summary>
        public DataAttribute<double> TopY => new DataAttribute<double>(Math.Max(StartY.Value, EndY.AsDouble()));
        /// <summary>
        /// The same bounds as the Cof members but kept in millimetres; each read also returns a
        /// fresh attribute.
        /// </summary>
        public DataAttribute<double> BottomY => new DataAttribute<double>(Math.Min(StartY.Value, EndY.AsDouble()));
        public DataAttribute<double> TopZ => new DataAttribute<double>(Math.Max(StartZ.Value, EndZ.AsDouble()));

        // Members the modeler's corrosion split reads: the section a sub-strake belongs to, the
        // frame, side and top/bottom a sub-strake takes from its parent strake, and the box
        // around the strake (mm; the section lies in the plane X = 0).
        private DataAttribute<int> m_frameNumber;
        private DataAttribute<string> m_side;
        private DataAttribute<string> m_topBottom;
        [JsonIgnore]
        public SectionModel Section { get; set; }
        /// <summary>
        /// Getter-only, returning the attributes registered in Initilize; their values are changed
        /// through Value.
        /// </summary>
        public DataAttribute<int> FrameNumber => m_frameNumber;
        public DataAttribute<string> Side => m_side;
        public DataAttribute<string> TopBottom => m_topBottom;
        /// <summary>
        /// Both X bounds are fixed at 0.
        /// </summary>
        public double MinX => 0;
        public double MaxX => 0;
        /// <summary>
        /// With StartY 2500 and EndY 4000, MinY is 2500 and MaxY is 4000; the Z bounds follow the
        /// same rule and feed ZMin and ZMax below.
        /// </summary>
        public double MinY => Math.Min(StartY.Value, EndY.Value);
        public double MaxY => Math.Max(StartY.Value, EndY.Value);
        public double MinZ => Math.Min(StartZ.Value, EndZ.Value);
        public double MaxZ => Math.Max(StartZ.Value, EndZ.Value);

        // The names the hull girder ultimate strength pieces (017) read a strake under.
        [Newtonsoft.Json.JsonIgnore] public int ID => StrakeID.Value;
        [Newtonsoft.Json.JsonIgnore] public int EID => StrakeID.Value;
        [Newtonsoft.Json.JsonIgnore] public int PlateNumber => StrakeID.Value;
        /// <summary>The curved (bilge, gunwale) strake's radius: none (0) for a flat strake.</summary>
        [Newtonsoft.Json.JsonIgnore] public double LowerSigma => Radius.Value;
        /// <summary>The strake's horizontal position (its start y).</summary>
        [Newtonsoft.Json.JsonIgnore] public double PositionX => StartY.Value;
        /// <summary>
        /// Returns the SubStrake list reference itself, so it is null until that list is assigned.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public List<StrakeModel> SubStrakes => SubStrake;
        /// <summary>
        /// Returns the whole EPP list, the same reference that EppList holds.
        /// </summary>
        public List<EPPModel> GetHardCornerEPPs() => EppList;
        /// <summary>The calculators hung on the strake (AddChild), which the hull girder shear assessment runs over its panels.</summary>
        [Newtonsoft.Json.JsonIgnore] public List<ADataModelRuleCalculator> Calculators { get; } = new List<ADataModelRuleCalculator>();
        /// <summary>Hangs a calculator on the strake; one of the same kind hung before gives way to it.</summary>
        public void AddChild(ADataModelRuleCalculator calculator) { Calculators.RemoveAll(c => c.GetType() == calculator.GetType()); Calculators.Add(calculator); }
        /// <summary>
        /// Maps an unset member type to StrakeTypes.None, so callers get a non-nullable value.
        /// </summary>
        public StrakeTypes GetStrakeType() => MemberType.Value ?? StrakeTypes.None;
        /// <summary>The points of the strake's curve (its reference path, along which the ultimate strength cuts its plates' net sections).</summary>
        [Newtonsoft.Json.JsonIgnore] public double[] IncreaseNetThicknessByStatuatoryReq => StrakeCurvePts.Value;
        /// <summary>
        /// Returns the strake itself.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public StrakeModel StrakeAssessmentInformation => this;
        /// <summary>The distance (m) from the neutral axis to the deck the hull girder shear assessment gives the section's strakes.</summary>
        [JsonIgnore]
        public DataAttribute<double> DistanceFromNeutralAxisToDeck { get; } = new DataAttribute<double>(0.0, "Distance from neutral axis to deck", "m");
        // The strake's heights, its geometry and end points as the dry bulk cargo rules (017
        // InternalPressure.HatchwayArea) read them: ZMin/ZMax of the strake, GeometryZMin/ZMax of its geometry.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> ZMax => new DataAttribute<double>(MaxZ);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> ZMin => new DataAttribute<double>(MinZ);
        /// <summary>
        /// On every read, searches the parent section's geometry list for the first geometry with
        /// this GeometryID; a parent that is not a SectionModel, a null list or no match gives
        /// null.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public GeometryModel Geometry => (Parent as SectionModel)?.GeometryList?.FirstOrDefault(g => g.GeometryID.Value == GeometryID.Value);
        /// <summary>
        /// Holds zero or one geometry and builds a new list on each read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public List<GeometryModel> Geometries => Geometry == null ? new List<GeometryModel>() : new List<GeometryModel> { Geometry };
        /// <summary>
        /// Falls back to the strake's own bounds when no geometry is found, so a strake without
        /// geometry reports its own MaxZ and MinZ.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> GeometryZMax => new DataAttribute<double>(Geometry?.ZMax ?? MaxZ);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> GeometryZMin => new DataAttribute<double>(Geometry?.ZMin ?? MinZ);
        /// <summary>
        /// With no geometry, each read returns a new empty list, so nodes added to it are not kept.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public List<Node> Nodes => Geometry?.Nodes ?? new List<Node>();
        [Newtonsoft.Json.JsonIgnore] public int Strake => StrakeID.Value;
        /// <summary>The strake's id, material, member types, gross thickness and corrosion addition, as the hull girder shear assessment's panel calculator reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> Id => StrakeID;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> MaterialId => MaterialID;
        [Newtonsoft.Json.JsonIgnore] public ObservableCollectionExtention<StrakeMemberTypeModel> StrakeMemberTypes => LongCorrBulkHeadModel;
        /// <summary>
        /// Returns the Thickness attribute itself, so reads and writes go to the strake's
        /// thickness.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double?> YNA => Thickness;
        /// <summary>
        /// Returns the CorrosionAddition attribute itself, so writes change the strake's corrosion
        /// value.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Datum => CorrosionAddition;
    }


}
