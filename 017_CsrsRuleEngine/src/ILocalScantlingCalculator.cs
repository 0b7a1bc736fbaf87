/*
 * Property-only contract holding read-write hull girder loads and the current load set, with no
 * calculation method.
 */
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public interface ILocalScantlingCalculator
    {
        HullGirderLoads HGLoads { get; set; }

        LoadSet CurrentLoadSet { get; set; }
    }
}
