using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// NodeDisplay as the built parts use it (a row of a geometry's node table). (NodeDisplay.cs belongs to another version
    /// of the program: it rests on GeometryModel.GeometryId, TaskIDDeserializer, ModelManagerUtility, IModelingTask,
    /// GlobalErrorManager known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class NodeDisplay : BaseItem
    {
        public NodeDisplay()
        {
            NodeID = RegisterNewProperty<int>("NodeID", ValidateData, "");
            EdgeId = RegisterNewProperty<int>("EdgeId", ValidateData, "");
            X = RegisterNewProperty<double?>("X", ValidateData, "X(mm)");
            Y = RegisterNewProperty<double?>("Y", ValidateData, "Y(mm)");
            Z = RegisterNewProperty<double?>("Z", ValidateData, "Z(mm)");
            ConnectionType = RegisterNewProperty<ConnectionType>("ConnectionType", ValidateData, "");
            RefNodeID = RegisterNewProperty<int?>("RefNodeID", ValidateData, "");
            NodeType = RegisterNewProperty<NodeType>("NodeType", ValidateData, "");
            Radius = RegisterNewProperty<double?>("Radius", ValidateData, "Radius(mm)");
            IsSelected = RegisterNewProperty<bool>("IsSelected", ValidateData, "");
            GroupID = RegisterNewProperty<int>("GroupID", ValidateData, "");
            ParentID = RegisterNewProperty<int>("ParentID", ValidateData, "");
            Direction = RegisterNewProperty<DirectionType?>("Direction", ValidateData, "");
        }

        public DataAttribute<int> NodeID { get; set; }
        public DataAttribute<int> EdgeId { get; set; }
        public DataAttribute<double?> X { get; set; }
        public DataAttribute<double?> Y { get; set; }
        public DataAttribute<double?> Z { get; set; }
        public DataAttribute<ConnectionType> ConnectionType { get; set; }
        public DataAttribute<int?> RefNodeID { get; set; }
        public DataAttribute<NodeType> NodeType { get; set; }
        public DataAttribute<double?> Radius { get; set; }
        public DataAttribute<bool> IsSelected { get; set; }

        // What the ModelManager pieces read of a node: its group, its geometry, its arc direction, the
        // stiffener on it.
        public DataAttribute<int> GroupID { get; set; }
        public DataAttribute<int> ParentID { get; set; }
        public DataAttribute<DirectionType?> Direction { get; set; }
        public bool IsClockwise { get; set; }
        public int StiffenerNo { get; set; }
    }
}
