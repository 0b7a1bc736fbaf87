using TORNENO.RuleEngineWrapper.DAC;
using Csrs.Common.Interfaces;

namespace Csrs.StrengthAssessmentModule.Utilities
{
    /// <summary>
    /// Used for validation of node and element
    /// </summary>
    public class FEValidator : IFEValidator
    {
        // Constructor
        public FEValidator() { }

        // Checks whether given node is valid or not using rule engine:
        public bool IsValidNode(int NodeID)
        {
            // A new DataAccess is created per call; a result of zero means the node is valid.
            DataAccess DAC = new DataAccess();
            return DAC.ValidateNode(NodeID) == 0 ? true : false;
        }

        // Checks whether given element is valid or not using rule engine:
        public bool IsValidElement(int ElementID)
        {
            DataAccess DAC = new DataAccess();
            // Element type codes above zero count as valid elements.
            return DAC.elemType(ElementID) > 0 ? true : false;
        }

        // Checks whether a give element is a Plate element or not
        public bool IsValidPlate(int ElementID)
        {
            DataAccess DAC = new DataAccess();
            // Plates are type codes of 2 and above, so type 1 is never a plate.
            return DAC.elemType(ElementID) > 1 ? true : false;
        }
        // Checks whether a give element is a Stiffener element or not
        public bool IsValidStiffener(int ElementID)
        {
            DataAccess DAC = new DataAccess();
            // Only type code 1 counts as a stiffener, disjoint from the plate range.
            return DAC.elemType(ElementID) == 1 ? true : false;
        }
        // Checks whether three given nodes or adjacent nodes are in a straight line
        public bool AreNodesInStLine(int hsnode, int xnode, int ynode)
        {
            // The straight-line test is passed to the rule engine utilities with the nodes in the
            // given order.
            TORNENO.RuleEngineWrapper.Utils.Utilities utilities = new TORNENO.RuleEngineWrapper.Utils.Utilities();
            return utilities.IsStraightLine(hsnode, xnode, ynode);
        }
    }
}
