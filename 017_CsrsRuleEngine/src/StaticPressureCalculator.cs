/*
 * Computes the static pressure for each intermediate pressure entry by handing it, together with
 * the load set and compartment, to a Pressure object.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public class StaticPressureCalculator : ADataModelRuleCalculator
    {
        private LoadSet m_currentLoadSet;
        private CompartmentInformation m_currentCompartment;
        private Pressure m_currentPressure;

        public StaticPressureCalculator(LoadSet loadSet, CompartmentInformation compartment, Pressure pressure)
        {
            // Assigned through the properties, which only store the values, so the fields and the
            // properties always hold the same objects.
            CurrentLoadSet = loadSet;
            CurrentCompartment = compartment;
            CurrentPressure = pressure;
        }

        public LoadSet CurrentLoadSet
        {
            get { return m_currentLoadSet; }
            set { m_currentLoadSet = value; }
        }
        public CompartmentInformation CurrentCompartment
        {
            get { return m_currentCompartment; }
            set { m_currentCompartment = value; }
        }
        public Pressure CurrentPressure
        {
            get { return m_currentPressure; }
            set { m_currentPressure = value; }
        }

        public override void Calculate(IntermediatePressure intermediatePressure)
        {
            // The pressure object is used through its field while the load set and compartment
            // come through the properties; a value changed after construction takes effect on the
            // next call.
            m_currentPressure.CalculateIntermediateStaticPressure(CurrentLoadSet, CurrentCompartment, intermediatePressure);
        }


    }
}
