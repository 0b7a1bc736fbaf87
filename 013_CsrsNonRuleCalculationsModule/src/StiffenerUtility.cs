using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// The section modulus calculations of a section's stiffeners, as StiffenerSectionModulus
    /// starts them: each call runs the matching step of the section's StiffenerSectionModulusInfo.
    /// </summary>
    public static class StiffenerUtility
    {
        public static StiffenerSectionModulusInfo GetStiffenerSectionModulusInfo(int sectionId, bool hullGirder, IInternalApplicationInterface calculator)
        {
            return new StiffenerSectionModulusInfo(sectionId, hullGirder, calculator);
        }

        /// <summary>
        /// Gross and net hull girder sectional properties of the section at the given X.
        /// </summary>
        public static void CalcStiffenerLcbModulus(StiffenerSectionModulusInfo info, double xLocation)
        {
            info.CalculateSectionalProperties(xLocation);
        }

        public static double CalcStiffenerLcbModulus(StiffenerSectionModulusInfo info, StrakeMemberTypeModel lcb, double corrosion)
        {
            return info.CalculateLCBSectionModulus(lcb, corrosion);
        }

        public static double[] GetStiffenerLocalScantlingProperties(StiffenerSectionModulusInfo info, StiffenerProperty stiffener,
            double plateThickness, StrakeModel attachedStrake, double plateReh, out DataAttribute<double> reh)
        {
            return info.CalcStifnrLocScantling(stiffener, plateThickness, attachedStrake, plateReh, out reh);
        }

        public static double[] GetStiffenerLocalScantlingProperties(StiffenerSectionModulusInfo info, StiffenerProperty stiffener)
        {
            return info.CalcStifnrLocScantling(stiffener);
        }

        public static void GetLCBSectionalModulus(StiffenerSectionModulusInfo info)
        {
            info.CalculateLCBSectionModulusForLowerAndMid();
        }
    }
}
