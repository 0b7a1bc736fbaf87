using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModelEntities;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    public class NodeDisplay : BaseItem
    {
        DataAttribute<double?> m_X;
        DataAttribute<double?> m_Y;
        DataAttribute<double?> m_Z;
        DataAttribute<double?>  m_R;
        DataAttribute<ConnectionType> m_connectionType;
        DataAttribute<int> m_NodeID;
        DataAttribute<int> m_intersectionGeometryId;
        DataAttribute<string> m_intersectionGeometryName; 
        DataAttribute<bool> m_isSelected;
        DataAttribute<bool> m_isRadiusOverridden;
        DataAttribute<NodeType>  m_nodeType;
        DataAttribute<int?> m_refernceId;
        DataAttribute<int> m_edgeID;

        /// <summary>
        /// Each property is registered by name with ValidateData; the names given here are the ones
        /// used elsewhere, such as "Y", "Z" and "Radius" in AddDependentValidations.
        /// </summary>
        public NodeDisplay() : base()
        {
            //Set up the data properties and attributes
            m_NodeID = base.RegisterNewProperty<int>("NodeID", ValidateData, "");
            m_isRadiusOverridden = base.RegisterNewProperty<bool>("IsRadiusOverridden", ValidateData, "");
            m_edgeID = base.RegisterNewProperty<int>("EdgeId", ValidateData, "");
            m_X = base.RegisterNewProperty<double?>("X", ValidateData, "X(mm)");
            m_Y = base.RegisterNewProperty<double?>("Y", ValidateData, "Y(mm)");
            m_Z = base.RegisterNewProperty<double?>("Z", ValidateData, "Z(mm)");
            m_connectionType = base.RegisterNewProperty<ConnectionType>("ConnectionType", ValidateData, "");
            m_refernceId = base.RegisterNewProperty<int?>("RefNodeID", ValidateData, "");
            m_nodeType = base.RegisterNewProperty<NodeType>("NodeType", ValidateData, "");
            m_R = base.RegisterNewProperty<double?>("Radius", ValidateData, "Radius(mm)");
            m_isSelected = base.RegisterNewProperty<bool>("IsSelected", ValidateData, "");
            m_intersectionGeometryId = base.RegisterNewProperty<int>("IntersectionGeometry", ValidateData, "");
            m_intersectionGeometryName = base.RegisterNewProperty<string>("IntersectionGeometryName", ValidateData, "");
        }

        /// <summary>
        /// Gets or sets NodeId
        /// </summary>
        public DataAttribute<int> NodeID
        {
            get { return m_NodeID; }
            set { m_NodeID = value; }
        }

        /// <summary>
        /// Gets or sets IsRadiusOverridden
        /// </summary>
        public DataAttribute<bool> IsRadiusOverridden
        {
          get { return m_isRadiusOverridden; }
          set { m_isRadiusOverridden = value; }
        }


        /// <summary>
        /// Unlike the other attributes, this one is not registered in the constructor and stays
        /// null until assigned.
        /// </summary>
        public DataAttribute<bool> IsFromEyeShot { get; set; }
        /// <summary>
        /// Gets or sets EdgeId
        /// </summary>
        public DataAttribute<int> EdgeId
        {
            get { return m_edgeID; }
            set { m_edgeID = value; }
        }

        /// <summary>
        /// Gets or sets X
        /// </summary>
        public DataAttribute<Nullable<double>> X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        /// <summary>
        /// Gets or sets Y
        /// </summary>
        public DataAttribute<Nullable<double>> Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        /// <summary>
        /// Gets or sets Z
        /// </summary>
        public DataAttribute<Nullable<double>> Z
        {
            get { return m_Z; }
            set { m_Z = value; }
        }

        /// <summary>
        /// Gets or sets ConnectionType
        /// </summary>
        public DataAttribute<ConnectionType> ConnectionType
        {
            get { return m_connectionType; }
            set { m_connectionType = value; }
        }

        /// <summary>
        /// Gets or sets RefNodeID
        /// </summary>
        public DataAttribute<int?> RefNodeID
        {
            get { return m_refernceId; }
            set { m_refernceId = value; }
        }

        /// <summary>
        /// Gets or sets NodeType
        /// </summary>
        public DataAttribute<NodeType> NodeType
        {
            get { return m_nodeType; }
            set { m_nodeType = value; }
        }

        /// <summary>
        /// Gets or sets Radius
        /// </summary>
        public DataAttribute<double?> Radius
        {
            get { return m_R; }
            set
            {
                // Assigning a new attribute through this setter always marks the radius as
                // overridden; the flag is set on the current IsRadiusOverridden attribute before
                // the radius is replaced.
                IsRadiusOverridden.Value = true;
                m_R = value;
            }
        }

        /// <summary>
        /// Gets or sets IsSelected
        /// </summary>
        public DataAttribute<bool> IsSelected
        {
            get { return m_isSelected; }
            set { m_isSelected = value; }
        }

        /// <summary>
        /// Gets or sets intersectionGeometryId
        /// </summary>
        public DataAttribute<int> IntersectionGeometry
        {
            get { return m_intersectionGeometryId; }
            set { m_intersectionGeometryId = value; }
        }

        /// <summary>
        /// Gets or sets intersectionGeometryName
        /// </summary>
        public DataAttribute<string> IntersectionGeometryName
        {
            get { return m_intersectionGeometryName; }
            set { m_intersectionGeometryName = value; }
        }

        /// <summary>
        /// The geometry the node belongs to.
        /// </summary>
        public GeometryModel ParentGeometryModel()
        {
            return Parent as GeometryModel;
        }

        /// <summary>
        /// The radius of the arc at the node (Radius).
        /// </summary>
        [JsonIgnore]
        public DataAttribute<double?> ArcRadius
        {
            get { return m_R; }
        }

        public void SetDefaultValues()
        {
            // Only X gets a default; Y, Z and Radius are checked through the dependent validations
            // set up below.
            m_X.Value = 0;
        }

        /// <summary>
        /// The node's point as the section keys its nodes (Y and Z): displays of one point share
        /// one section node (ModelManager.CreateNode).
        /// </summary>
        public override string ToString()
        {
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0},{1}", Y.Value, Z.Value);
        }

        /// <summary>
        /// Gets the UniqueID that is unique among all the nodes associated with a given geometry:
        /// the geometry id, "ND" for Node, the NodeId and a suffix of "EN" for nodes other than a StartNode.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                // The id needs Parent to be a GeometryModel; with any other parent the cast yields
                // null and reading GeometryId throws. For GeometryId 12 and NodeID 3 a start node
                // gives "12ND3" and any other node type gives "12ND3EN".
                if (this.NodeType.Value == Csrs.Common.CommonEntities.Enumeration.NodeType.StartNode)
                    return (((this.Parent as GeometryModel).GeometryId.Value) + "ND" + this.NodeID.Value);
                else
                    return (((this.Parent as GeometryModel).GeometryId.Value) + "ND" + this.NodeID.Value + "EN");
            }
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The task id is rebuilt from TaskId, or from Node_Task_ID when TaskId is null, before
            // it is used to look up error info for this row.
            RegisterValidator(Validator ?? new Csrs.DataModelEntities.Model.Modeling.Validations.NodeDisplayValidator(this));
            object[] rowKeyId = { key, this };
            var ctrlValidityInfo = Validator.Validate(rowKeyId) ?? string.Empty;
            // The error info is read as "code" or "code,location"; with exactly two parts the
            // second replaces key as the error location, otherwise key is kept.
            var ctrlValidityInfoArr = ctrlValidityInfo.Split(new char[] { ',' });
            string reason = string.Empty;
            string errLocation = ctrlValidityInfoArr.Count() == 2 ? ctrlValidityInfoArr[1] : key;
            // Split always returns at least one element, so the code is always taken from the
            // first part.
            ctrlValidityInfo = ctrlValidityInfoArr.Count() == 0 ? ctrlValidityInfo : ctrlValidityInfoArr[0];
            // An empty code or "N0000", compared ignoring case, means no error and no log entry is
            // made.
            if (!string.IsNullOrEmpty(ctrlValidityInfo) && string.Compare(ctrlValidityInfo, "N0000", true) != 0)
            {
                // From here Parent is assumed to be a GeometryModel; otherwise _geomModel is null
                // and the next member access throws.
                GeometryModel _geomModel = this.Parent as GeometryModel;
                SectionModel _section = null;
                string taskName = string.Concat("Longitudinal Modeling - ");
                // The section name is added only for a saved geometry (non-zero id) under a
                // LongModelinglModel whose Section holds a SectionModel.
                if (_geomModel.GeometryId.Value != 0)
                {
                    if (_geomModel.Parent is LongModelinglModel)
                    {
                        _section = (_geomModel.Parent as LongModelinglModel).SectionList?.FirstOrDefault(s => s.SectionID.Value == _geomModel.SectionID.Value);
                        if (_section != null)
                            taskName += _section.SectionName.Value + " - ";
                    }
                }
                taskName += _geomModel.Name.Value;
                // With no section, 0 is passed as the section id; the result is the task id object
                // serialized to JSON and stored as the error's reason.
                reason = GetTaskID((_section == null) ? 0 : _section.SectionID.Value, _geomModel.GeometryId.Value);
                ErrorInfo = new CsrsValidationError(
                    errLocation,
                    string.Empty,
                    ctrlValidityInfo,
                    _geomModel.Parent.GetType().Name,
                    taskName,
                    false,
                    EnumErrorType.ErrorUserViewable,
                    EnumErrorCategory.Custom,
                    null,
                    reason,
                    null);
            }
            // The base check gets the resolved location, so an error reported with a
            // "code,location" string is placed at that location rather than at key.
            return base.ValidateObject(errLocation, ErrorInfo);
        }

        private string GetTaskName(GeometryModel _geomModel)
        {
            string taskName = string.Concat("Longitudinal Modeling - ");
            if (_geomModel == null)
                return taskName;
            if (_geomModel.GeometryId.Value != 0)
            {
                // SingleOrDefault throws if several sections share this geometry id, and reading
                // Name throws if none do.
                if (this.Parent is LongModelinglModel)
                    taskName += (((this.Parent as LongModelinglModel).SectionList.Where(p => p.SectionID.Value == _geomModel.SectionID.Value)).SingleOrDefault()).SectionName.Value + " - ";
            }
            // Unlike the name built in ValidateObject, this one ends with a trailing " - ".
            taskName += string.Concat(_geomModel.Name.Value) + " - ";
            return taskName;
        }

        private string GetTaskID(int iSecId, int iGeomId, int iImParentID = 0)
        {
            // The task id joins the section id, the geometry id and this node's id; iImParentID is
            // not used here.
            CsrsModelingTaskID taskId = new CsrsModelingTaskID(iSecId, iGeomId, this.NodeID.Value);
            return JObject.FromObject(taskId).ToString();

        }

        /// <summary>
        /// Because, X By default comes with 0, we need to add dependent validation
        /// to the rest of the other properties indirectly so that all othe properties
        /// gets validated in case when X is 0
        /// </summary>
        protected override void AddDependentValidations()
        {
            AddDependentValidation("Y", "Z", "Radius");
        }

                // What the ModelManager pieces read of a node: its group, its geometry, its arc direction, the
                // stiffener on it.
                public DataAttribute<int> GroupID { get; set; } = new DataAttribute<int>(0);
                public DataAttribute<int> ParentID { get; set; } = new DataAttribute<int>(0);
                public DataAttribute<DirectionType?> Direction { get; set; } = new DataAttribute<DirectionType?>(null);
                public bool IsClockwise { get; set; }
                public int StiffenerNo { get; set; }
        // Members the modeler reads.
        [Newtonsoft.Json.JsonIgnore] public bool IsInitializing { get; set; }
        public DataAttribute<string> Label { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Group { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Description { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Material { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Remark { get; set; } = new DataAttribute<string>();
        [Newtonsoft.Json.JsonIgnore] public object Entity { get; set; }
        // How the node's id and its Y and Z were given (typed in or picked), as the modeler's
        // selection manager records them while it completes a node.
        [Newtonsoft.Json.JsonIgnore] public EnumInputType NodeIDInputType { get; set; }
        [Newtonsoft.Json.JsonIgnore] public EnumInputType YInputType { get; set; }
        [Newtonsoft.Json.JsonIgnore] public EnumInputType ZInputType { get; set; }
    }
}
