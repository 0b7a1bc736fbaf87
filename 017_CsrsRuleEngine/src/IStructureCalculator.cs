/*
 * Contract exposing the load combination factor, hull girder loads, current acceleration and local
 * scantling as settable properties.
 */
namespace Csrs.RuleEngine
{
    public interface IStructureCalculator
    {
        LoadCombinationFactor Lcf { get; set; }
        HullGirderLoads HGLoads { get; set; }
        Acceleration CurrentAcceleration { get; set; }
        LocalScantling CurrentLocalScantling { get; set; }
    }
}
