namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// Interface for validation of finite element model entities
    /// </summary>
    public interface IFEValidator
    {
        /// <summary>
        /// Checks identifiers of the finite element model.
        /// </summary>
        bool IsValidNode(int nodeid);

        bool IsValidElement(int ElementID);

        bool IsValidPlate(int ElementID);

        bool IsValidStiffener(int ElementID);

        /// <summary>
        /// Checks whether the three nodes lie on one straight line.
        /// </summary>
        bool AreNodesInStLine(int hsnode, int xnode, int ynode);
    }
}
