/*
 * Turns one strake's shear nodes into a chain of shear elements by repeatedly linking the current
 * node to its nearest remaining node. Each element gets a running number, its length and an
 * effective thickness, and is appended to m_shearElements. The passed list is consumed, so the
 * caller's list ends holding only the last node.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class ShearFlowProcedure
    {
        /// <summary>
        /// The loop runs until one node remains, so an empty or single-node list adds no elements.
        /// </summary>
        public void IdentifyShearElements(List<ShearNodes> shearNodeList, StrakeModel currentStrk)
        {
            ShearNodes startNode = shearNodeList.FirstOrDefault();
            while (shearNodeList.Count > 1)
            {
                // Any other node seeds the search; the scan below replaces it only with a strictly
                // nearer node, so ties keep the earlier one. Example: B at 5 and C at 3 from the
                // start gives C.
                ShearNodes endNode = shearNodeList.FirstOrDefault(s => s != startNode);
                double distance = m_shearFlowFormula.CalcLengthofElement(startNode.NodeY.Value, startNode.NodeZ.Value, endNode.NodeY.Value, endNode.NodeZ.Value);
                // Removing the start first keeps it from matching itself and from being revisited.
                shearNodeList.Remove(startNode);
                foreach (ShearNodes node in shearNodeList)
                {
                    double cur_distance = m_shearFlowFormula.CalcLengthofElement(startNode.NodeY.Value, startNode.NodeZ.Value, node.NodeY.Value, node.NodeZ.Value);
                    if (cur_distance < distance)
                    {
                        distance = cur_distance;
                        endNode = node;
                    }
                }
                ShearElement shearElement = new ShearElement();
                // Numbering continues from elements added by earlier calls.
                shearElement.ElementNo = m_shearElements.Count + 1;
                shearElement.Strake = currentStrk;
                shearElement.StartNode = startNode;
                shearElement.EndNode = endNode;
                shearElement.Distance = distance;
                if (startNode.IsArcNodes && endNode.IsArcNodes)
                {
                    double angle = 0;
                    var kernel = m_eyeshotKernel;
                    Point3D center = m_center;
                    Point3D pt1 = new Point3D();
                    pt1.Y.Value = startNode.NodeY.Value;
                    pt1.Z.Value = startNode.NodeZ.Value;
                    Point3D pt2 = new Point3D();
                    pt2.Y.Value = endNode.NodeY.Value;
                    pt2.Z.Value = endNode.NodeZ.Value;
                    var w = kernel.GetAngleOfArc(center, pt1, pt2, out angle);
                    // By operator precedence only the scaled corrosion term is subtracted:
                    // thickness 12, corrosion 2 and capacity 50 give 12 - 2/2*50/100 = 11.5.
                    var shellThickness = currentStrk.Thickness.Value == null ? 0.0 : (double)currentStrk.Thickness.Value - currentStrk.CorrosionAddition.Value / 2.0 * currentStrk.StrakeShearCapacity.Value / 100.0;
                    // For arc segments, Angle receives the equivalence thickness built from chord
                    // length, the arc call's result, the angle and the shell thickness.
                    shearElement.Angle = m_shearFlowFormula.CalcEquivalenceThickness(distance, w, angle, shellThickness);
                    Log.Write(string.Format("ElementId : {0} \n Angle : {1}", shearElement.ElementNo, angle), EnumCategory.General, EnumPriority.Info);
                }
                else
                {
                    shearElement.Angle = currentStrk.Thickness.Value == null ? 0.0 : (double)currentStrk.Thickness.Value - currentStrk.CorrosionAddition.Value / 2.0 * currentStrk.StrakeShearCapacity.Value / 100.0;
                }
                // A zero shear capacity on any strake sets the merge flag for the whole procedure.
                if (currentStrk.StrakeShearCapacity.Value == 0)
                    m_isCompartmentMerged = true;

                shearElement.ShearEfficiency.Value = currentStrk.StrakeShearCapacity.Value;
                m_shearElements.Add(shearElement);
                // The end node becomes the next start, so the elements form one connected path.
                startNode = endNode;
            }
        }
    }
}
