/*
 * Holds one strake member's dimensions, thicknesses, materials and classification flags as
 * registered data attributes, and validates them. The constructor registers each private field
 * with the base class under a string key, and each one shares the ValidateData callback; the
 * properties hand out those wrapper objects. During validation, ValidateObject asks the parent for
 * an error code per key. For a real error it builds a "Longitudinal Modeling" location path and a
 * JSON task ID from the owning strake, section and geometry. Calculators reach the model through
 * Accept, and CheckLCBStrakeMandatoryFields reports whether the LCB inputs are complete and
 * consistent.
 */
using Csrs.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities;

namespace Csrs.DataModel.Entities
{
    public partial class StrakeMemberTypeModel : BaseItem, IStructureType
    {
        /// <summary>
        /// Initilize must run here because it is the only place the private wrapper fields are
        /// assigned. The property setters swap the whole wrapper object, not its value, so a
        /// replaced wrapper is not the one registered here.
        /// </summary>
        public StrakeMemberTypeModel() { Initilize(); }
        #region Private Declaration

        private DataAttribute<int> m_parentStrID;
        private DataAttribute<int> m_InteranalID;
        private DataAttribute<double?> m_a1;
        private DataAttribute<double?> m_a2;
        private DataAttribute<double?> m_e1;
        private DataAttribute<double?> m_e2;
        private DataAttribute<double?> m_c;
        private DataAttribute<double?> m_d;
        private DataAttribute<double?> m_webthickness;
        private DataAttribute<int> m_webmaterial;
        private DataAttribute<double?> m_flgSthickness;
        private DataAttribute<int> m_flgSmaterial;
        private DataAttribute<double?> m_flgPthickness;
        private DataAttribute<int> m_flgPmaterial;
        /// <summary>
        /// Radius, FlangeBuildUp and BendingCapacity are NDataAttribute wrappers created by
        /// RegisterNewNullProperty. CheckLCBStrakeMandatoryFields reads Radius through Nvalue and
        /// counts a missing value as 0.
        /// </summary>
        private NDataAttribute<double> m_radius;
        private NDataAttribute<double> m_flangeBuildp;
        private DataAttribute<bool> m_IsFirstLCBStrake;
        private DataAttribute<int> m_materialID;
        private DataAttribute<int> m_sectionID;
        private DataAttribute<AssessmentType> m_currentAssessment;
        private DataAttribute<StrakeTypes> m_memberType;
        private DataAttribute<bool> m_isOuterShell;
        private DataAttribute<bool> m_isStiffener;
        private NDataAttribute<double> m_bendingCapacity;
        /// <summary>
        /// Registered under the key "Scg". CheckLCBStrakeMandatoryFields requires it to be above 0
        /// when C or D is 0, and exactly 0 when both C and D are above 0.
        /// </summary>
        private DataAttribute<double> m_scg;
        #endregion
        #region Public Declaration

        public DataAttribute<int> MaterialID
        {
            get
            {
                return m_materialID;
            }

            set
            {
                m_materialID = value;
            }
        }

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

        public DataAttribute<AssessmentType> CurrentAssessment
        {
            get
            {
                return m_currentAssessment;
            }

            set
            {
                m_currentAssessment = value;
            }
        }

        public DataAttribute<StrakeTypes> MemberType
        {
            get
            {
                return m_memberType;
            }

            set
            {
                m_memberType = value;
            }
        }
        public DataAttribute<bool> IsOuterShell
        {
            get
            {
                return m_isOuterShell;
            }

            set
            {
                m_isOuterShell = value;
            }
        }
        public DataAttribute<bool> IsStiffener
        {
            get
            {
                return m_isStiffener;
            }

            set
            {
                m_isStiffener = value;
            }
        }

        public NDataAttribute<double> BendingCapacity
        {
            get
            {
                return m_bendingCapacity;
            }

            set
            {
                m_bendingCapacity = value;
            }
        }
        /// <summary>
        /// These four auto-properties are not registered in Initilize, so they get no ValidateData
        /// callback and keep their default until a caller assigns them.
        /// </summary>
        public Point3D Lcp { get; set; }
        public int[] AttachedComparetments { get; set; }
        public DataAttribute<EnumExposedDeckLocation> DeckLocation { get; set; }

        public List<IntermediateLoadSet> IntermediateLoadSetList { get; set; }

        #endregion
        #region Public Methods
        /// <summary>
        /// Double dispatch: the calculator's Visit overload for this type decides what is computed,
        /// and this method itself changes nothing on the model.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Visit(this);
        }
        #endregion
        #region public Properties
        public DataAttribute<int> ParentStrakeID
        {
            get
            {
                return m_parentStrID;
            }

            set
            {
                m_parentStrID = value;
            }
        }
        /// <summary>
        /// This is the member's own number and the last segment of UniqueID. GetTaskID also passes
        /// it as the child ID.
        /// </summary>
        public DataAttribute<int> ID
        {
            get
            {
                return m_InteranalID;
            }

            set
            {
                m_InteranalID = value;
            }
        }
        public DataAttribute<double?> DimensionA1
        {
            get
            {
                return m_a1;
            }

            set
            {
                m_a1 = value;
            }
        }
        public DataAttribute<double?> DimensionA2
        {
            get
            {
                return m_a2;
            }

            set
            {
                m_a2 = value;
            }
        }
        public DataAttribute<double?> DimensionE1
        {
            get
            {
                return m_e1;
            }

            set
            {
                m_e1 = value;
            }
        }

        public DataAttribute<double?> DimensionE2
        {
            get
            {
                return m_e2;
            }

            set
            {
                m_e2 = value;
            }
        }
        public DataAttribute<double?> DimensionC
        {
            get
            {
                return m_c;
            }

            set
            {
                m_c = value;
            }
        }
        public DataAttribute<double?> DimensionD
        {
            get
            {
                return m_d;
            }

            set
            {
                m_d = value;
            }
        }
        public DataAttribute<double?> WebThickness
        {
            get
            {
                return m_webthickness;
            }

            set
            {
                m_webthickness = value;
            }
        }
        public DataAttribute<int> WebMaterial
        {
            get
            {
                return m_webmaterial;
            }

            set
            {
                m_webmaterial = value;
            }
        }
        public DataAttribute<double?> FlgSThickness
        {
            get
            {
                return m_flgSthickness;
            }

            set
            {
                m_flgSthickness = value;
            }
        }
        public DataAttribute<int> FlgSMaterial
        {
            get
            {
                return m_flgSmaterial;
            }

            set
            {
                m_flgSmaterial = value;
            }
        }
        public DataAttribute<double?> FlgPThickness
        {
            get
            {
                return m_flgPthickness;
            }

            set
            {
                m_flgPthickness = value;
            }
        }
        public DataAttribute<int> FlgPMaterial
        {
            get
            {
                return m_flgPmaterial;
            }

            set
            {
                m_flgPmaterial = value;
            }
        }

        public NDataAttribute<double> Radius
        {
            get
            {
                return m_radius;
            }

            set
            {
                m_radius = value;
            }
        }
        public NDataAttribute<double> FlangeBuildUp
        {
            get
            {
                return m_flangeBuildp;
            }

            set
            {
                m_flangeBuildp = value;
            }
        }
        public DataAttribute<bool> IsFirstLCBStrake
        {
            get
            {
                return m_IsFirstLCBStrake;
            }

            set
            {
                m_IsFirstLCBStrake = value;
            }
        }

        public DataAttribute<double> Scg
        {
            get
            {
                return this.m_scg;
            }
            set
            {
                this.m_scg = value;
            }
        }

        /// <summary>
        /// UniqueID is derived from the parent and two IDs on every read, so it is left out of
        /// JSON.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                // Example: parent UniqueID "P", ParentStrakeID 5 and ID 3 give "PSM5SMM3". If the
                // parent is not a StrakeModel the first part is null, and concatenation turns it
                // into an empty string, giving "SM5SMM3".
                return (this.Parent as StrakeModel)?.UniqueID+"SM"+(this.ParentStrakeID.Value)+"SMM"+(this.ID.Value);
            }
        }
        
        #endregion
        #region Methods
        /// <summary>
        /// The first argument is the key, the same strings AddDependentValidations groups. The
        /// third is the display name, left empty for SectionID and BendingCapacity.
        /// </summary>
        private void Initilize()
        {            

            // Some keys differ from the property names ("StrakeID" for ParentStrakeID,
            // "FirstLCBStrake", "AssessmentType"), so lookups by key must use these strings.
            m_parentStrID = RegisterNewProperty<int>("StrakeID", ValidateData, "StrakeID");
            m_InteranalID = RegisterNewProperty<int>("ID", ValidateData, "ID");
            m_a1 = RegisterNewProperty<double?>("a1", ValidateData, "a1(mm)");
            m_a2 = RegisterNewProperty<double?>("a2", ValidateData, "a2(mm)");
            m_e1 = RegisterNewProperty<double?>("e1", ValidateData, "e1(mm)");
            m_e2 = RegisterNewProperty<double?>("e2", ValidateData, "e2(mm)");
            m_c = RegisterNewProperty<double?>("c", ValidateData, "c(mm)");
            m_d = RegisterNewProperty<double?>("d", ValidateData, "d(mm)");
            m_webthickness = RegisterNewProperty<double?>("WebThickness", ValidateData, "Web Thickness(mm)");
            m_webmaterial = RegisterNewProperty<int>("WebMaterial", ValidateData, "Web Material");
            m_flgPthickness = RegisterNewProperty<double?>("FlgPThickness", ValidateData, "Flange(P) Thickness(mm)");
            m_flgPmaterial = RegisterNewProperty<int>("FlgPMaterial", ValidateData, "Flange(P) Material");
            m_flgSthickness = RegisterNewProperty<double?>("FlgSThickness", ValidateData, "Flange(S) Thickness(mm)");
            m_flgSmaterial = RegisterNewProperty<int>("FlgSMaterial", ValidateData, "Flange(S) Material");
            m_flangeBuildp = RegisterNewNullProperty<double>("FlangeBuildUp", ValidateData, "Flange Build Up");
            m_radius = RegisterNewNullProperty<double>("Radius", ValidateData, displayName: "Radius(mm) ");
            m_IsFirstLCBStrake = RegisterNewProperty<bool>("FirstLCBStrake", ValidateData, "FirstLCBStrake");
            m_materialID = RegisterNewProperty<int>("MaterialID", ValidateData, displayName: "Material");
            m_sectionID = RegisterNewProperty<int>("SectionID", ValidateData, displayName: "");
            m_currentAssessment = RegisterNewProperty<AssessmentType>("AssessmentType", ValidateData, displayName: "AssessmentType");
            m_memberType = RegisterNewProperty<StrakeTypes>("MemberType", ValidateData, displayName: "MemberType");
            m_isOuterShell = RegisterNewProperty<bool>("IsOuterShell", ValidateData, displayName: "IsOuterShell");
            m_isStiffener = RegisterNewProperty<bool>("IsStiffener", ValidateData, displayName: "IsStiffener");
            m_bendingCapacity = this.RegisterNewNullProperty<double>("BendingCapacity", ValidateData, "");
            m_scg = RegisterNewProperty<double>(propName: "Scg", ValidateData, "Spacing Of corrugation");
        }

        /// <summary>
        /// Call this only after construction, since it writes through wrappers Initilize creates.
        /// It also marks the item new through the base isNew attribute.
        /// </summary>
        public void SetDefaultValues()
        {
            isNew.Value = true;
            this.MemberType.Value = StrakeTypes.Shell;
            this.IsOuterShell.Value = false;
            this.IsStiffener.Value = false;
        }
        /// <summary>
        /// Adds no rules of its own and returns the base list unchanged.
        /// </summary>
        protected override List<Rule> CreateRules()
        {
            var rules = base.CreateRules();
            return rules;
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The parent answers either a bare code or "code,key", where the second part overrides
            // the key the error is reported under.
            var resp = Parent.GetValidationErrorID(key, this);
            string[] respToken = resp.Split(',');
            string strakeName = string.Empty;
            // Example: "X,a1" splits into two tokens, so key becomes "a1" and resp becomes "X". A
            // bare "X" keeps the original key.
            key = (respToken.Count() == 2) ? respToken[1] : key;
            resp = (respToken.Count() == 0) ? resp : respToken[0]; 
            // An empty code or "N0000", compared case-insensitively, means no error here, and the
            // incoming ErrorInfo goes to the base unchanged.
            if (!string.IsNullOrEmpty(resp) && string.Compare(resp, "N0000", true) != 0)
            {
                // The path grows to "Longitudinal Modeling - <section> - <geometry> - LCB -
                // <parent type name>". The section and geometry parts are added only when the
                // parent strake sits in a SectionModel and a matching geometry is found.
                var lnp = "Longitudinal Modeling - ";
                if (this.Parent != null && this.Parent is StrakeModel)
                {
                    var strake = this.Parent as StrakeModel;
                    if (strake?.Parent is SectionModel)
                    {
                        var structure = strake?.Parent as SectionModel;
                        // SingleOrDefault throws InvalidOperationException if two geometries share
                        // the strake's GeometryID. It returns null when none match, and the
                        // geometry segment and task ID are then skipped.
                        var GeometrySection = structure.GeometryList.SingleOrDefault(p => p.GeometryID.Value == strake.GeometryID.Value);
                        lnp = lnp + structure.SectionName.Value + " - ";
                        if(GeometrySection!=null)
                            lnp += GeometrySection.GeometryName.Value + " - LCB - ";
                        // strakeName carries the JSON task ID into the error. It stays empty when
                        // no geometry matched or the parent chain is not strake-in-section.
                        strakeName = GeometrySection != null ? GetTaskID(structure.SectionID.Value, GeometrySection.GeometryID.Value, strake.StrakeID.Value) : string.Empty;
                    }
                }
                // When Parent is null, nothing is appended after the path built so far.
                lnp += this.Parent?.GetType().Name;
                // The newly built error replaces the parameter only for the call to the base
                // method below.
                ErrorInfo = new CsrsValidationError(key, "", resp, this.GetType().Name,
                                                lnp, false, EnumErrorType.Error, EnumErrorCategory.General, null, strakeName);
            }
           return base.ValidateObject(key, ErrorInfo);
        }
        /// <summary>
        /// The caller passes the strake's StrakeID as iImParentID, so the default of 0 is not used
        /// here. The member's own ID is always added as the child ID.
        /// </summary>
        private string GetTaskID(int iSecId, int iGeomId, int iImParentID = 0)
        {
            CsrsModelingTaskID iObjIds = new CsrsModelingTaskID(iSecID: iSecId, iGeomID: iGeomId, iStrakeId: iImParentID, iStraChildID: this.ID.Value);
            // JToken.ToString() produces indented JSON text of the ID object's public properties.
            return JObject.FromObject(iObjIds).ToString();
        }
        protected override void AddDependentValidations()
        {
            // These keys, matching those registered in Initilize, are handed to the base class as
            // one group of dependent properties, so they are validated in relation to one another.
            AddGroupOfDependents(new[] { "a1", "e1", "a2", "e2", "c", "d", "WebThickness", "WebMaterial", "FlangeBuildUp", "Radius" });
        }

        public bool CheckLCBStrakeMandatoryFields()
        {
            var strakeMemberTypeModel = this;
            // Comparisons on null nullable doubles are false, so a missing flange thickness makes
            // the result false.
            bool isLCBMandatary = strakeMemberTypeModel.FlgPThickness.Value > 0 && strakeMemberTypeModel.FlgSThickness.Value > 0;

            isLCBMandatary = isLCBMandatary && strakeMemberTypeModel.DimensionC.Value.HasValue && strakeMemberTypeModel.DimensionD.Value.HasValue;

            isLCBMandatary = isLCBMandatary && strakeMemberTypeModel.MaterialID.Value > 0 && strakeMemberTypeModel.DimensionA1.Value > 0;

            bool hasZeroDimension = strakeMemberTypeModel.DimensionC.Value == 0 || strakeMemberTypeModel.DimensionD.Value == 0;
            bool hasPositiveDimensions = strakeMemberTypeModel.DimensionC.Value > 0 && strakeMemberTypeModel.DimensionD.Value > 0;
            // Exactly one of two patterns must hold: C or D is 0 with Scg above 0, or both C and D
            // are above 0 with Scg equal to 0. Example: C=0, D=0, Scg=50 passes, and C=100, D=200,
            // Scg=50 fails.
            if (!(hasZeroDimension && strakeMemberTypeModel.Scg.Value > 0d) && !(hasPositiveDimensions && strakeMemberTypeModel.Scg.Value == 0d))
            {
                isLCBMandatary = false;
            }

            bool noDimensionsProvided = strakeMemberTypeModel.DimensionC.Value == 0 && strakeMemberTypeModel.DimensionD.Value == 0;
            // Unless C and D are both 0, a non-zero Radius is required. Example: C=100, D=200,
            // Scg=0 with Radius null returns false, and C=0, D=0 with Radius null still passes
            // this step.
            if (!noDimensionsProvided && (strakeMemberTypeModel.Radius.Nvalue ?? 0d) == 0d)
            {
                isLCBMandatary = false;
            }

            return isLCBMandatary;
        }
        #endregion
    }
}
