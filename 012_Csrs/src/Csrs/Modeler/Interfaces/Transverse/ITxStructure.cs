using Csrs.Modeler.Interfaces.ILongitudinal;
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// Root of one transverse structure. It holds the nodes and segments, keyed by ID, and the CAD
    /// models for geometry, strakes, stiffeners and end plate portions.
    /// </summary>
    public interface ITxStructure
    {
        /// <summary>
        /// Structure ID
        /// </summary>
        int StructureID { get; set; }
        /// <summary>
        /// Transvrse Section Node List
        /// </summary>
        Dictionary<int, ITxNode> NodeList { get; }
        /// <summary>
        /// Dictionary of Longitudinal Stiffeners
        /// </summary>
        Dictionary<int, ILongStiffener> RefLongStiffeners { get; }
        /// <summary>
        /// Dictionary of Segments
        /// </summary>
        Dictionary<int, ITxSegment> SegmentsList { get; }
        /// <summary>
        /// Get or Set Geometry CAD Model
        /// </summary>
        ITxGeometryCADModel Geometry { get; set; }
        /// <summary>
        /// Get or Set Strakes CAD Model
        /// </summary>
        ITxStrakeCADModel Strakes { get; set; }
        /// <summary>
        /// Get or Set Stiffeners CAD Model
        /// </summary>
        ITxStiffenerCADModel Stiffeners { get; set; }
        /// <summary>
        /// Get or Set EPPs CAD Model
        /// </summary>
        ITxEppCADModel Epps { get; set; }
    }
}
