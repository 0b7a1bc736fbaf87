using System;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps the LBD shear force calculator hands to the hull girder shear assessment, under
    /// the names it calls them by.
    /// </summary>
    internal partial class LBDShearForceCalculator
    {
        private static class MathHelper
        {
            public static double Abs(double value) => Math.Abs(value);
        }

        /// <summary>ltk, n, xblk and hblk of the centre tank.</summary>
        private static void CalculateBlockParameters(HullGirderShearAssessment assessment) => assessment.CalcDependentInfo();

        /// <summary>The shear area A1 of the side shell.</summary>
        private static void CalculateA1(HullGirderShearAssessment assessment) => assessment.AreaOfSideShell();

        /// <summary>The shear area A2 of the inner hull.</summary>
        private static void CalculateA2(HullGirderShearAssessment assessment) => assessment.AreaOfInnerHull();

        /// <summary>The shear area A3 of the centre line structure.</summary>
        private static void CalculateA3(HullGirderShearAssessment assessment) => assessment.AreaOfCentrelineBulkHead();

        /// <summary>
        /// The shear force correction of the centre tank; its distribution factors take the
        /// section's centre line bulkhead (a longitudinal bulkhead at Y 0), the bulkhead side only
        /// decides which tank length is reported.
        /// </summary>
        private static void CalculateA4(HullGirderShearAssessment assessment, TankInformation centerTank, bool isAftBHD, double density)
        {
            assessment.CalcShearForceCorrection(centerTank, assessment.HasCentreLineBulkhead(), density);
        }

        /// <summary>The stringer loads on the longitudinal bulkheads for the tank's cargo density.</summary>
        private static void CalculateLBDTankDensity(HullGirderShearAssessment assessment, double density) => assessment.CalcShearForceOnLBD(density);
    }
}
