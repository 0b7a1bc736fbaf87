using System.Collections.Generic;
using System.Linq;
using CSRS.DAC;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.DAC
{
    /// <summary>
    /// The tank detection's shared memory: Patran leaves the elements that bound each detected tank
    /// in a block named after the search and the tank's compartment ("2.5" for compartment 5).
    /// </summary>
    public partial class DataAccess
    {
        /// <summary>
        /// Each detected tank's boundary elements (their ids) and number, from its block; false when a detected
        /// tank's block is missing.
        /// </summary>
        public bool ReadTankBoundaryData(string shmName, ObservableCollectionExtention<TankDefinition> tanks)
        {
            bool found = true;
            foreach (TankDefinition tank in tanks)
            {
                if (!tank.IsDetected)
                {
                    continue;
                }
                List<int> elements;
                if (SharedMemory.ElementLists.TryGetValue(shmName + "." + tank.CompId, out elements))
                {
                    tank.NoOfElements.Value = elements.Count;
                    tank.BoundaryElementsList = elements.Select(id => new BoundaryElements { IntactExtent = new Csrs.Common.Base.DataAttribute<int>(id) }).ToList();
                }
                else
                {
                    found = false;
                }
            }
            return found;
        }
    }
}
