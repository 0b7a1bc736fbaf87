/*
 * Nested value types hold a section model as plain public fields: nodes carry coordinates and an
 * id, elements join two node ids, and stiffeners point to an element and a node.
 */
namespace Csrs.RuleEngine.ShearFlow
{
    public partial class ShearFlowProc
    {
        #region Information Structures
        public struct NodeInfo
        {
            public double x, y, z;
            public int id;
        };

        public struct ElementInfo
        {
            public int id;
            public int nodeId1, nodeId2;
            public double thickness, length;
        };

        public struct StiffInfo
        {
            public int elemId;
            public int nodeId;
            public double area, yoff, zoff, sd;
        };
        #endregion
    }


}
