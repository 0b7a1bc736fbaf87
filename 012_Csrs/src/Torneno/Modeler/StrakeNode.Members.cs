using System.Collections.Generic;

namespace Csrs.Modeler
{
    /// <summary>Members of the strake junction its callers use that its file lacks (written from those callers).</summary>
    internal partial class StrakeNode
    {
        /// <summary>Id of the section node at the junction; -1 for a point between nodes.</summary>
        internal int NodeID { get; set; } = -1;

        /// <summary>Id of the geometry the junction lies on.</summary>
        internal int GeomID { get; set; }

        /// <summary>Distance of the junction along its geometry from the geometry's start.</summary>
        internal double Position { get; set; }

        /// <summary>The entity the junction belongs to.</summary>
        internal object EntityData { get; set; }

        /// <summary>Name of the strake whose dimension the junction carries, and the dimension values at it.</summary>
        internal string DimName { get; set; }
        internal List<double> DimValue { get; } = new List<double>();

        /// <summary>Distances to the junctions this one is joined to, by their ids.</summary>
        internal Dictionary<string, double> _nodeConnectionList { get; } = new Dictionary<string, double>();
    }
}
