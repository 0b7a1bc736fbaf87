/*
 * A segment entity shaped by a settable list of spline nodes.
 */
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ISpline : ITxSegment, IEntity
    {
        List<ITxNode> SplinePoints { get; set; }
    }
}
