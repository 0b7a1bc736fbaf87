/*
 * Nested change masks in which each coarser change includes the finer bits: NodeModified (127)
 * covers all seven, while StrakeModified (11) holds EppModified and CompartmentModified but only
 * bit 2 of StiffenerModified (6).
 */
using System;

namespace Csrs.Common.CommonEntities.Enumeration
{
    [Flags]
    public enum SectionModification
    {
        None = 0,

        NodeModified = 127,

        EdgeModified = 63,

        GeomModified = 31,

        StrakeModified = 11,

        StiffenerModified = 6,

        EppModified = 2,

        CompartmentModified = 1,
        // Members the modeler reads.
        General = 128,
        Grid = 256,
        StrakePositionUpdated = 512,
        RegenerateAny = NodeModified | General | Grid | StrakePositionUpdated
    }
}
