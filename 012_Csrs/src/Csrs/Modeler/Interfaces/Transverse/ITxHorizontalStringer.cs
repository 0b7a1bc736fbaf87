/*
 * A line segment that refers to a structure and holds transverse stiffener properties keyed by ID.
 */
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxHorizontalStringer : ITxLine, ITxSegment, IEntity
    {
        ITxStructure Structure { get; set; }

        Dictionary<int, ITxStiffenerProperty> TransverseStiffeners { get; }
    }
}
