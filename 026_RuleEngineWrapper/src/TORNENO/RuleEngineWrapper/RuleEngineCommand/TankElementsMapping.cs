using System.Collections.Generic;
using System.Linq;
using CSRS.DAC;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// Maps the tanks detected in a global FE model onto a local model cut from it: the local
    /// model's elements are those of the FE data the modeller wrote for the model's file (by its
    /// name); a tank's boundary elements are its element ids (IntactExtent) with their modes.
    /// </summary>
    public class TankElementsMapping
    {
        /// <summary>The mode of a boundary element that bounds one searched tank, and of one that bounds two (a double panel).</summary>
        public const int SinglePanel = 1, DoublePanel = 2;

        /// <summary>Adds the id of each tank that has a boundary element in the local model.</summary>
        public void tankMapping(List<TankDefinition> tanks, string modelFile, List<int> detectedTankIds)
        {
            HashSet<int> elements = Elements(modelFile);
            foreach (TankDefinition tank in tanks.Where(t => t.BoundaryElementsList.Any(b => elements.Contains(b.IntactExtent.Value))))
            {
                detectedTankIds.Add(tank.CompId);
            }
        }

        /// <summary>
        /// For each tank (by id) with boundary elements in the local model, those elements with
        /// their mode: a double panel where the element bounds two of the searched tanks, else a
        /// single panel.
        /// </summary>
        public void searchTank(string modelFile, Dictionary<int, Dictionary<int, int>> tankElements, Dictionary<int, List<BoundaryElements>> boundaryElements)
        {
            HashSet<int> elements = Elements(modelFile);
            Dictionary<int, int> tanksBounded = boundaryElements.Values
                .SelectMany(list => list.Select(b => b.IntactExtent.Value).Distinct())
                .GroupBy(id => id).ToDictionary(g => g.Key, g => g.Count());
            foreach (KeyValuePair<int, List<BoundaryElements>> tank in boundaryElements)
            {
                Dictionary<int, int> modes = new Dictionary<int, int>();
                foreach (int id in tank.Value.Select(b => b.IntactExtent.Value).Where(elements.Contains))
                {
                    modes[id] = tanksBounded[id] > 1 ? DoublePanel : SinglePanel;
                }
                if (modes.Count > 0)
                {
                    tankElements[tank.Key] = modes;
                }
            }
        }

        private static HashSet<int> Elements(string modelFile)
        {
            FeData data;
            return SharedMemory.FeBlocks.TryGetValue(modelFile, out data) ? new HashSet<int>(data.ElementTypes.Keys) : new HashSet<int>();
        }
    }
}
