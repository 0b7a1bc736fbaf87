using Torneno.Modeler.Interfaces.Transverse;
using Torneno.Modeler.Transverse.IntersectionCurves;
using Torneno.Modeler.TxUtilities.Graph;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Torneno.Modeler.TxExtensions
{
    /// <summary>
    /// Holds no state and exposes only a parameterless constructor.
    /// </summary>
    class SegmentCreator
    {
        public SegmentCreator()
        { }
    }
}
