/*
 * A transverse section with its ID and its structures keyed by integer ID. It also has a read-only
 * reference to a longitudinal section and dictionaries of longitudinal segments and stiffeners.
 */
using Csrs.Modeler.Interfaces.ILongitudinal;
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxSection
    {
        int SectionID { get; set; }
        Dictionary<int, ITxStructure> StructuresList { get; }

        ILongSection RefLongSection { get; }

         Dictionary<int, ITxSegment> LongSegments { get; }

         Dictionary<int, ILongStiffener> LongStiffeners { get; }
    }
}
