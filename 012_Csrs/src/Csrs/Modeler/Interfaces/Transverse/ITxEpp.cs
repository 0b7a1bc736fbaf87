/*
 * An EPP entity with an ID, a name and a read-only list of sub-EPPs of the same type, so EPPs can
 * nest.
 */
using System.Collections.Generic;

namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxEpp : IEntity
    {
        int EppID { get; set; }
        string EppName { get; set; }
        List<ITxEpp> SubEpps { get; }
    }
}
