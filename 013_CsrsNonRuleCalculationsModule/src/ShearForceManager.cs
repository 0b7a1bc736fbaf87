using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// The transverse bulkheads bounding a position, as the hull girder shear assessment asks
    /// for them to place the minimum still water shear force.
    /// </summary>
    public class ShearForceManager
    {
        private readonly FrameSpaceCalculationInfo m_frameSpaceInfo;

        public ShearForceManager(FrameSpaceCalculationInfo frameSpaceInfo)
        {
            m_frameSpaceInfo = frameSpaceInfo;
        }

        /// <summary>
        /// The frame of the nearest transverse bulkhead aft of or at (or, with aft false, forward of) the
        /// frame, as FrameSpaceCalculationInfo.GetNearestBulkheadFrameNumber counts them, from the centre
        /// tanks' table where there is one (else the frame table); the frame itself when none lies on that side.
        /// </summary>
        public DataAttribute<int> GetSFQwvResult(int frameNumber, bool aft, bool isShear)
        {
            BulkheadFrameTableModel table = BulkheadFrameTableModel.Instance;
            IEnumerable<Bulkhead> bulkheads = table?.TankerFrameTable?.BHCollection ?? table?.BHDInfo?.BHCollection ?? Enumerable.Empty<Bulkhead>();
            List<int> frames = bulkheads.Select(p => p.FrameNumber.Value).ToList();
            List<int> side = aft ? frames.Where(p => p <= frameNumber).ToList() : frames.Where(p => p > frameNumber).ToList();
            return new DataAttribute<int>(side.Count == 0 ? frameNumber : aft ? side.Max() : side.Min());
        }

        /// <summary>The x-coordinate (m from AE) of a bulkhead's frame at the offset, where its minimum still water shear force is given.</summary>
        public DataAttribute<double> GetQswMinPos(DataAttribute<int> frameNumber, DataAttribute<double> offset)
        {
            return m_frameSpaceInfo.GetXDistanceFromAE(frameNumber, offset) ?? new DataAttribute<double>(0.0);
        }
    }
}
