/*
 * Each Modelling instance owns one Sloshingpressure and forwards a compartment and its section to
 * it for the sloshing coefficient calculation.
 */
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public class Modelling
    {
        private Sloshingpressure m_sloshingPressure;

        public Modelling()
        {
            m_sloshingPressure = new Sloshingpressure();
        }

        public void CalculateSloshingIntermediates(CompartmentInformation compartment, SectionModel section)
        {
            m_sloshingPressure.CalculateSloshingCoefficent(compartment, section);
        }
    }
}
