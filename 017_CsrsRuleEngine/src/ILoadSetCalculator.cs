/*
 * Contract for a load-set calculator that carries the same read-write properties as the
 * compartment calculator, plus an intermediate load set and the current compartment.
 */
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public interface ILoadSetCalculator
    {
        IntermediateLoadSet m_intermediateLoadsetInfo { get; set; }

        Pressure CurrentPressure { get; set; }

        LoadSetApplicability CurrentLoadSetApplicability { get; set; }

        LoadCombinationFactor Lcf { get; set; }

        HullGirderLoads HGLoads { get; set; }

        Acceleration CurrentAcceleration { get; set; }

        LocalScantling CurrentLocalScantling { get; set; }

        CompartmentInformation CurrentCompartment { get; set; }

        /// <summary>
        /// Receives only the load set as an argument; the compartment reaches the calculator
        /// through CurrentCompartment.
        /// </summary>
        void Calculate(LoadSet loadSet);
    }
}
