/*
 * Models one stiffener group within a section: offset, count, spacing, orientation, naming and
 * ordering are held as validated data attributes that the constructor registers through Initilize.
 * Group IDs come from a static counter shared by every instance, and SetDefaultValues reads the
 * same counter to name the orientation, web and flange display groups. On validation the stiffener
 * asks its parent for an error ID, falling back to the project Root when it has no parent. An ID
 * that is non-empty and not N0000 becomes a CsrsValidationError, carrying a readable task name and
 * a JSON task ID built from the section, geometry and group IDs.
 */
using System;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public class StiffenerModel : BaseItem
    {
        /// <summary>
        /// Shared by all instances for the life of the process, so group IDs keep rising across
        /// every section and are never reset here.
        /// </summary>
        private static int id = 0;

        DataAttribute<bool> m_isStiffenerCreated;
        DataAttribute<int> m_stiffGroupID;
        DataAttribute<int> m_stiffGroupDisplayID;
        DataAttribute<int> m_geomID;
        DataAttribute<EnumOffset> m_stiffOffset;
        NDataAttribute<int> m_stiffOffsetNodeID;
        DataAttribute<EnumInputMethod> m_stiffInputMethod;
        NDataAttribute<double> m_stiffOffsetValue;
        NDataAttribute<int> m_stiffCount;
        NDataAttribute<double> m_stiffSpacing;
        DataAttribute<OrientationType> m_stiffOrientation;
        DataAttribute<EnumWebDirection> m_stiffWebDirection;
        DataAttribute<EnumFlangeDirection> m_stiffFlangeDirection;
        DataAttribute<string> m_stiffUserID;
        DataAttribute<EnumIDOrder> m_stiffIDOrder;
        DataAttribute<bool> m_stiffSkipFlag;
        DataAttribute<bool> m_isSelected;

        public StiffenerModel() : base()
        {
            Initilize();
        }

        public string OrientGroupNameDisplay { get; set; }

        public string WebGroupNameDisplay { get; set; }

        public string FlangeGroupNameDisplay { get; set; }

        /// <summary>
        /// The bookkeeping attributes (creation flag, group and geometry IDs, selection, bending
        /// capacity) carry CompareIgnore; the layout attributes that describe the stiffeners do
        /// not.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<bool> IsStiffenerCreated { get { return m_isStiffenerCreated; } set { m_isStiffenerCreated = value; } }

        [CompareIgnore]
        public DataAttribute<int> StiffenerGroupID { get { return m_stiffGroupID; } set { m_stiffGroupID = value; } }

        [CompareIgnore]
        public DataAttribute<int> StiffenerGroupDisplayID { get { return m_stiffGroupDisplayID; } set { m_stiffGroupDisplayID = value; } }

        [CompareIgnore]
        public DataAttribute<int> GeometryID { get { return m_geomID; } set { m_geomID = value; } }

        public DataAttribute<EnumOffset> StiffenerOffset { get { return m_stiffOffset; } set { m_stiffOffset = value; } }

        public NDataAttribute<int> StiffenerOffsetNodeID { get { return m_stiffOffsetNodeID; } set { m_stiffOffsetNodeID = value; } }

        public DataAttribute<EnumInputMethod> InputMethod { get { return m_stiffInputMethod; } set { m_stiffInputMethod = value; } }

        public NDataAttribute<double> StiffenerOffsetValue { get { return m_stiffOffsetValue; } set { m_stiffOffsetValue = value; } }

        public NDataAttribute<int> StiffenerCount { get { return m_stiffCount; } set { m_stiffCount = value; } }

        public NDataAttribute<double> StiffenerSpacing { get { return m_stiffSpacing; } set { m_stiffSpacing = value; } }

        public DataAttribute<OrientationType> StiffenerOrientation { get { return m_stiffOrientation; } set { m_stiffOrientation = value; } }        

        public DataAttribute<EnumFlangeDirection> StiffenerFlangeDir { get { return m_stiffFlangeDirection; } set { m_stiffFlangeDirection = value; } }

        public DataAttribute<EnumWebDirection> StiffenerWebDir { get { return m_stiffWebDirection; } set { m_stiffWebDirection = value; } }

        public DataAttribute<string> StiffenerUserID
        {
            get
            {
                // Every read calls the cleanup on the stored attribute, labelled "Stiffener Name",
                // before returning it; assigning a new attribute does not call it.
                m_stiffUserID.RemoveInvalidXMLCharactersInString("Stiffener Name");
                return m_stiffUserID; 
            }
            set
            {
                m_stiffUserID = value;
            }
        }

        public DataAttribute<EnumIDOrder> StiffenerOrder { get { return m_stiffIDOrder; } set { m_stiffIDOrder = value; } }

        public DataAttribute<bool> StiffenerSkipFlag { get { return m_stiffSkipFlag; } set { m_stiffSkipFlag = value; } }

        [CompareIgnore]
        public DataAttribute<bool> IsSelected { get { return m_isSelected; } set { m_isSelected = value; } }

        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                // Built from the parent section's ID and the group ID, e.g. section 3 and group 12
                // give "3STM12". If Parent is not a SectionModel, the as cast yields null and this
                // getter throws. It is left out of JSON output.
                return ((Parent as SectionModel).SectionID.Value + "STM" + StiffenerGroupID.Value);

            }
        }

        [CompareIgnore]
        DataAttribute<double> m_bendingCapacity;
        [CompareIgnore]
        public DataAttribute<double> BendingCapacity
        {
            get { return m_bendingCapacity; }
            set { m_bendingCapacity = value; }
        }

        /// <summary>
        /// Create New stiffener
        /// </summary>
        /// <param name="stiffID">Stiffener ID</param>
        /// <param name="y">Y Coordinate</param>
        /// <param name="z">Z Coordinate</param>
        public StiffenerProperty CreateStiffener(string stiffID, double y, double z)
        {
            // Returns a new StiffenerProperty and does not store it on this model, so the caller
            // must keep the reference.
            return new StiffenerProperty(stiffID, y, z);
        }

        public void CreateStiffenerGroupID()
        {
            // The compound assignment yields the incremented value, so the first call in the
            // process gives 1, the next 2, and so on.
            m_stiffGroupID.Value = id += 1;
        }

        void Initilize()
        {
            // Each attribute is registered under the same name as its public property with
            // ValidateData as the check; the names passed to AddDependentValidations refer to
            // these registrations.
            m_isStiffenerCreated = RegisterNewProperty<bool>("IsStiffenerCreated", ValidateData,"", false);
            m_stiffGroupID = RegisterNewProperty<int>("StiffenerGroupID", ValidateData);
            m_stiffGroupDisplayID = RegisterNewProperty<int>("StiffenerGroupDisplayID", ValidateData);
            m_geomID = RegisterNewProperty<int>("GeometryID", ValidateData);
            m_stiffOffset = RegisterNewProperty<EnumOffset>("StiffenerOffset", ValidateData, "Offset from");
            // The four nullable attributes (node ID, offset value, count, spacing) use
            // RegisterNewNullProperty, matching their NDataAttribute types.
            m_stiffOffsetNodeID = RegisterNewNullProperty<int>("StiffenerOffsetNodeID",ValidateData, "NodeID");
            m_stiffInputMethod = RegisterNewProperty<EnumInputMethod>("InputMethod", ValidateData);
            m_stiffOffsetValue = RegisterNewNullProperty<double>("StiffenerOffsetValue", ValidateData, "Offset Value", true, "mm");
            m_stiffCount = RegisterNewNullProperty<int>("StiffenerCount", ValidateData, "No of stiffener");
            m_stiffSpacing = RegisterNewNullProperty<double>("StiffenerSpacing", ValidateData, "Spacing(mm)", false, "mm");
            m_stiffOrientation = RegisterNewProperty<OrientationType>("StiffenerOrientation", ValidateData);
            m_stiffFlangeDirection = RegisterNewProperty<EnumFlangeDirection>("StiffenerFlangeDir", ValidateData);
            m_stiffWebDirection = RegisterNewProperty<EnumWebDirection>("StiffenerWebDir", ValidateData);
            m_stiffUserID = RegisterNewProperty<string>("StiffenerUserID", ValidateData);
            m_stiffIDOrder = RegisterNewProperty<EnumIDOrder>("StiffenerOrder", ValidateData);
            m_stiffSkipFlag = RegisterNewProperty<bool>("StiffenerSkipFlag", ValidateData);
            m_isSelected = RegisterNewProperty<bool>("IsSelected", ValidateData);

			m_bendingCapacity = RegisterNewProperty<double>("BendingCapacity", ValidateData, "BendingEfficiency");
		}

        /// <summary>
        /// To set the application default values
        /// </summary>
        public void SetDefaultValues()
        {
            // The display names use the current counter value, so calling this straight after
            // CreateStiffenerGroupID names them after that group, e.g. group 4 gives "Orient4",
            // "Web4" and "Flange4".
            StiffenerOffset.Value = EnumOffset.MIDPLATE;
            InputMethod.Value = EnumInputMethod.NONE;
            StiffenerOrientation.Value = OrientationType.OnPanel;
            StiffenerWebDir.Value = EnumWebDirection.Up;
            StiffenerFlangeDir.Value = EnumFlangeDirection.Side;
            StiffenerOrder.Value = EnumIDOrder.AftToFore;
            StiffenerOffsetNodeID.Value = 0;
            OrientGroupNameDisplay = "Orient" + id.ToString();
            WebGroupNameDisplay = "Web" + id.ToString();
            FlangeGroupNameDisplay = "Flange" + id.ToString();
        }

        /// <summary>
        /// The project's Root, which owns a stiffener that has no parent yet.
        /// </summary>
        private BaseItem Root => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        protected override void OnParentSet() => base.OnParentSet();

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The fallback is written back to Parent, so a parentless stiffener stays attached to
            // Root after its first validation.
            Parent = ((this.Parent == null) ? this.Root : this.Parent);
            string errorID = Parent.GetValidationErrorID(key, this);
            // An ID of the form "code,Property" is split into its two parts, e.g.
            // "X1,StiffenerCount" gives errorID "X1" and propName "StiffenerCount"; with no comma,
            // errorID is the whole string and propName stays as key.
            string[] results = errorID.Split(',');
            string propName = (results.Count() == 2) ? results[1] : key;
            errorID = (results.Count() == 0) ? errorID : results[0];
            // The comparison ignores case, so "n0000" is also skipped and no error is built.
            if (!string.IsNullOrEmpty(errorID) && string.Compare(errorID, "N0000", true) != 0)
            {
                string taskName = "Longitudinal Modeling - ";
                var sec = Parent as SectionModel;

                GeometryModel geomModel = null;

                // SingleOrDefault throws if the section holds two geometries with this GeometryID,
                // and yields null if it holds none.
                geomModel = sec.GeometryList.SingleOrDefault(p => p.GeometryID.Value == GeometryID.Value);
                // GetTaskName tolerates a null geometry, and the GetTaskID call below uses
                // this stiffener's GeometryID, so no match is needed.
                taskName = GetTaskName(geomModel);

                taskName += "GID : " + GeometryID.Value.ToString() + " - ";
                taskName += this.GetType().Name;
                var elementId = GetTaskID(((SectionModel)sec).SectionID.Value, GeometryID.Value);
                // ErrorInfo is a by-value parameter, so the new error reaches the base call below
                // and not the caller's variable; it is tagged with Root's type name.
                ErrorInfo = new CsrsValidationError(propName, string.Empty, errorID, this.Root.GetType().Name, taskName, false, EnumErrorType.ERROR, EnumErrorCategory.VALIDATION, null, elementId, null, 0, 0);
            }

            // propName, which can differ from key, is what the base validation receives.
            return base.ValidateObject(propName, ErrorInfo);
        }

        /// <summary>
        /// Builds "Longitudinal Modeling - ", then the matching section when the geometry has a
        /// non-zero section ID and Root is a LongModelinglModel, then the geometry name. A null
        /// geometry returns the prefix alone.
        /// </summary>
        string GetTaskName(GeometryModel _geomModel)
        {
            string taskName = "Longitudinal Modeling - ";
            if (_geomModel == null) return taskName;
            if (_geomModel.SectionID.Value != 0)
            {
                if (this.Root is LongModelinglModel)
                    taskName = taskName + (((this.Root as LongModelinglModel).SectionList.SingleOrDefault(p => p.SectionID.Value == _geomModel.SectionID.Value)).SectionID) + " - ";
            }

            taskName = taskName + ((_geomModel.GeometryName.Value)) + " - ";
            return taskName;
        }

        string GetTaskID(int iSecId, int iGeomId, int iImParentID = 0)
        {
            // Only the section, geometry and group IDs are filled in; JObject.FromObject turns the
            // task ID into a JSON object and ToString gives its text.
            CsrsModelingTaskID taskId = new CsrsModelingTaskID(iSecId, iGeomId, null, null, null, this.StiffenerGroupID.Value, null, null);
            var strTaskID = JObject.FromObject(taskId);
            return strTaskID.ToString();
        }

        protected override void AddDependentValidations()
        {
            // These seven property names are registered as one group of dependents.
            AddGroupOfDependents(new string[] { "StiffenerOffset", "StiffenerOffsetNodeID", "StiffenerOffsetValue", "StiffenerCount", "StiffenerSpacing", "StiffenerUserID", "StiffenerOrder" });
        }
        // Members the modeler reads.
        public NDataAttribute<double> DefaultStiffenerAngle { get; } = new NDataAttribute<double>();
        /// <summary>
        /// Like DefaultStiffenerAngle, it is created inline, not in Initilize, so it is not
        /// registered with ValidateData; the reference cannot be replaced, but its value can be
        /// set.
        /// </summary>
        public NDataAttribute<double> DefaultPrimaryStiffenerAngle { get; } = new NDataAttribute<double>();
    }
}
