using System.Collections.Generic;

namespace Csrs.Modeler
{
    /// <summary>Members of the strake its callers use that its file lacks (written from those callers).</summary>
    internal partial class LongStrake
    {
        /// <summary>The junctions the strake runs through.</summary>
        internal List<StrakeNode> GetVertices() => StrakePoints;

        /// <summary>The id of the geometry the strake lies on (the key of the section's geometries).</summary>
        internal int GetFullName() => GeometryId;

        /// <summary>A frame (transverse) strake; only the other strakes get the starboard end marks.</summary>
        internal bool Frame { get; set; }

        /// <summary>True unless the strake lies on the centreline.</summary>
        internal bool IsOutboard() => !(StartPoint.Y == 0 && EndPoint.Y == 0);

        /// <summary>The ids of the geometries the strake is joined to.</summary>
        internal List<int> ConnectStrakes { get; } = new List<int>();

        /// <summary>The strake runs against the direction of its geometry.</summary>
        internal bool IsReversed { get; set; }

        /// <summary>The strake ends where its geometry ends (the strakes cover the whole geometry).</summary>
        internal bool IsValid { get; set; }
    }
}
