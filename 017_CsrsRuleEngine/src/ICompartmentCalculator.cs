/*
 * Contract for a calculator that works on a single compartment through Calculate, and that exposes
 * read-write properties holding pressure, acceleration, hull girder load, load combination factor
 * and scantling entities.
 */
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public interface ICompartmentCalculator
    {
        Pressure CurrentPressure { get; set; }

        LoadSetApplicability CurrentLoadSetApplicability { get; set; }

        LoadCombinationFactor Lcf { get; set; }

        HullGirderLoads HGLoads { get; set; }

        Acceleration CurrentAcceleration { get; set; }


        LocalScantling CurrentLocalScantling { get; set; }

        void Calculate(CompartmentInformation compartment);
    }
}
