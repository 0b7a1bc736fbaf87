using System.Linq;
using Csrs.DataModel.Entities;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Matches the global nodes of a section to its strakes before the rule engine assesses it.
    /// </summary>
    public class Section2NodesManager
    {
        /// <summary>
        /// Adds to the section's node list a node at each end of its strakes that has none yet.
        /// </summary>
        public void MatchNodes2Section(int sectionId)
        {
            SectionModel section = LongModelinglModel.Instance.GetSection(sectionId);
            if (section == null)
            {
                return;
            }
            foreach (StrakeModel strake in section.StrakeList)
            {
                AddNode(section, strake.StartY.Value, strake.StartZ.Value);
                AddNode(section, strake.EndY.Value, strake.EndZ.Value);
            }
        }

        /// <summary>
        /// Places the section's nodes at its longitudinal position.
        /// </summary>
        public void UpdateNodes(int sectionId)
        {
            SectionModel section = LongModelinglModel.Instance.GetSection(sectionId);
            if (section == null)
            {
                return;
            }
            foreach (Node node in section.GlobalNodeList)
            {
                node.X.Value = section.X.Value;
            }
        }

        private static void AddNode(SectionModel section, double y, double z)
        {
            if (!section.GlobalNodeList.Any(p => p.Y.Value == y && p.Z.Value == z))
            {
                int id = section.GlobalNodeList.Count == 0 ? 1 : section.GlobalNodeList.Max(p => p.NodeID.Value) + 1;
                section.GlobalNodeList.Add(new Node(id, null, y, z));
            }
        }
    }

    /// <summary>
    /// The moulded lines of the section at a frame: the outermost y of its strakes on each side.
    /// </summary>
    public class MProofFactorCalculator
    {
        public void CalculateMLines(ref double mLineRightY, ref double mLineLeftY, int frameNumber, double x)
        {
            SectionModel section = LongModelinglModel.Instance.SectionList?.FirstOrDefault(p => p.FrameNo.Value == frameNumber && p.X.Value == x)
                ?? LongModelinglModel.Instance.SectionList?.FirstOrDefault(p => p.FrameNo.Value == frameNumber);
            if (section == null || section.StrakeList.Count == 0)
            {
                return;
            }
            mLineRightY = section.StrakeList.Max(p => System.Math.Max(p.StartY.Value, p.EndY.Value));
            mLineLeftY = section.StrakeList.Min(p => System.Math.Min(p.StartY.Value, p.EndY.Value));
        }
    }
}
