/*
 * Holds fixed string identifiers grouped under the pick manager. All thirty-six values are
 * distinct, so none can stand in for another. Each value repeats its constant name exactly, with
 * the one exception noted below. Some values are the same strings as entries in other constant
 * classes, such as "Geometry", "SelectedGeometry" and "Direction", so a value on its own does not
 * show which class it came from.
 */
namespace Csrs.Modeler.Constants
{
    internal class PickManagerConstants
    {
        public const string GeometryModification = "GeometryModification";
        public const string Operation = "Operation";
        public const string Modification = "Modification";
        public const string Id = "Id";
        public const string Geometries = "Geometries";
        public const string Select = "Select";
        public const string Type = "Type";
        public const string Geometry = "Geometry";
        public const string SelectionCompleted = "SelectionCompleted";
        public const string FilletStart = "FilletStart";
        public const string FilletEnd = "FilletEnd";
        public const string PreviousNodeId = "PreviousNodeId";
        public const string EppFrameType = "EppFrameType";
        public const string Radius = "Radius";
        public const string OldSegmentID = "OldSegmentID";
        public const string EPP = "EPP";
        public const string FrameType = "FrameType";
        public const string SplineSegments = "SplineSegments";
        public const string GeometryMode = "GeometryMode";
        public const string SplitNode = "SplitNode";
        public const string ParentGeometry = "ParentGeometry";
        public const string ChildGeometry = "ChildGeometry";
        public const string LowerNodes = "LowerNodes";
        /// <summary>
        /// The constant name is singular, but its value is "UpperNodes", plural like LowerNodes.
        /// </summary>
        public const string UpperNode = "UpperNodes";
        public const string Direction = "Direction";
        public const string ConnectedGeometry = "ConnectedGeometry";
        public const string AttachedGeometries = "AttachedGeometries";
        public const string ConnectionOrder = "ConnectionOrder";
        public const string ReverseGeometries = "ReverseGeometries";
        public const string SelectedGeometry = "SelectedGeometry";
        public const string Edges = "Edges";
        public const string Strakes = "Strakes";
        public const string Stiffeners = "Stiffeners";
        public const string Nodes = "Nodes";
        public const string GID = "GID";
        public const string SplineID = "SplineID";
    }
}
