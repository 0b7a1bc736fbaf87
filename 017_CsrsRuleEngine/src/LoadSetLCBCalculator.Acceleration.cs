using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>The accelerations the load set calculator sets up for its member, load set and load cases.</summary>
    public partial class LoadSetLCBCalculator
    {
        private Acceleration Acceleration => CurrentAcceleration;

        private LoadSetLCBCalculator AccelerationCalculator => this;

        /// <summary>The load set dependent accelerations of the member in the compartment.</summary>
        private void LCBInputValues(CompartmentInformation compartment, LoadSet loadSet, StrakeMemberTypeModel lcb, Acceleration acceleration)
        {
            acceleration.CalculateLoadSetDependents(lcb, loadSet, compartment);
        }

        /// <summary>The hull girder loads of the load case, with the acceleration set up with them.</summary>
        private void Calculate(CompartmentInformation compartment, LoadSet loadSet, EnumLoadCase loadCase, HullGirderLoads hullGirderLoads)
        {
            hullGirderLoads.CalculateLoadCaseDependents(CurrentLCB, loadSet, loadCase);
            hullGirderLoads.LoadCase.Value = loadCase;
            hullGirderLoads.Acceleration = CurrentAcceleration;
        }
    }
}
