/*
 * Structure properties plus the structure's EPPs, keyed by integer ID.
 */
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxEppCADModel : ITxStructureProperties
    {
        Dictionary<int, ITxEpp> Epps { get; }
    }
}
