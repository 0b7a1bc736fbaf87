/*
 * Declares a longitudinal section: an ISection with a settable ID whose segments, geometries,
 * strakes, stiffener groups and stiffeners are each read-only dictionaries keyed by integer ID.
 */
using Csrs.Modeler.Interfaces.Transverse;
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.ILongitudinal
{
    public interface ILongSection : ISection
    {
        int SectionID { get; set; }

        Dictionary<int, ITxSegment> Segments { get; }

        Dictionary<int, ILongGeometry> Geometries { get; }

        Dictionary<int, ILongStrake> Strakes { get; }

        Dictionary<int, ILongStiffenerGroup> StiffenerGroups { get; }

        Dictionary<int, ILongStiffener> Stiffeners { get; }
    }
}
