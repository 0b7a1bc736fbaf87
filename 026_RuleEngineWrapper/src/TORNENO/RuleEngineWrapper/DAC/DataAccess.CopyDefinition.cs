using System.Collections.Generic;
using System.Linq;
using CSRS.DAC;
using Csrs.DataModel.Entities;

namespace TORNENO.RuleEngineWrapper.DAC
{
    /// <summary>
    /// The shared memory of the opening copy dialog: the nodes the copies go to, written for the
    /// modeller and read back with their coordinates.
    /// </summary>
    public partial class DataAccess
    {
        private string m_CopyDefShm;

        public bool WriteNodesForCopyDef(string shmName, List<int> nodes)
        {
            SharedMemory.ElementLists[shmName] = new List<int>(nodes);
            return true;
        }

        /// <summary>The nodes of the named block as copy rows, with the coordinates the FE data holds for them.</summary>
        public bool ReadNodesForCopyDef(string shmName, List<CopyItem> items)
        {
            if (!SharedMemory.ElementLists.TryGetValue(shmName, out List<int> nodes))
                return false;
            m_CopyDefShm = shmName;
            foreach (int node in nodes)
            {
                c2cs.bzwv().NodeCoordinates.TryGetValue(node, out double[] xyz);
                items.Add(new CopyItem { NodeId = node, X = xyz?[0], Y = xyz?[1], Z = xyz?[2] });
            }
            return true;
        }

        public void CloseCopyDefShMem()
        {
            if (m_CopyDefShm != null)
                SharedMemory.ElementLists.Remove(m_CopyDefShm);
            m_CopyDefShm = null;
        }
    }
}
