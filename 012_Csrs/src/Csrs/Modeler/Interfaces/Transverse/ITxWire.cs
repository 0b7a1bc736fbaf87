using System.Collections.Generic;
using devDept.Geometry;

namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// A chain of segments that forms one drawn shape. It can be open or closed. Boundaries,
    /// strakes, brackets and tripping brackets are all built on it.
    /// </summary>
    public interface ITxWire : IEntity
    {
        /// <summary>
        /// Get the List of Segment
        /// </summary>
        List<ITxSegment> SegmentsList { get; }

        /// <summary>
        /// Get a flag indictating if the wire is a closed wire or not
        /// </summary>
        bool IsClosedWire { get; }

        /// <summary>
        /// Render Points List of point
        /// </summary>
        List<ITxNode> RenderPoints { get; }

        /// <summary>
        /// Update the wire.
        /// </summary>
        void UpdateWire();

        /// <summary>
        /// Get Start Point
        /// </summary>
        ITxNode StartPt { get; }

        /// <summary>
        /// Get End Point
        /// </summary>
        ITxNode EndPt { get; }
    }
}
