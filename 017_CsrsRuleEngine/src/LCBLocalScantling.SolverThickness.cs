using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Thin wrapper over the solver that adds logging of built-up flange inputs and results; it
    /// keeps no state of its own.
    /// </summary>
    public partial class LCBLocalScantling
    {
        #region Methods

        /// <summary>
        /// Calculates the Thickness of the Cold formed body T
        /// </summary>
        /// <param name="b">Breadth of flange</param>
        /// <param name="R">Desired radius</param>
        /// <param name="reh">Minimum Strength of material</param>
        /// <returns></returns>
        public double CalculateThicknessTnColdFormed(double b, double R, double reh)
        {
            // The cold-formed result comes straight from the solver and is not logged, unlike the
            // built-up case.
            double t = SolverService.CalculateThicknessTnColdFormed(b, R, reh);

            return t;
        }

        /// <summary>
        /// Calculates the Thickness t1 for Built up forms
        /// </summary>
        /// <param name="b">Breadth of flange</param>
        /// <param name="R">Ratio</param>
        /// <param name="reh">Minimum Strength of material</param>
        /// <param name="t2">Minimim net thickness for t2</param>
        /// <returns></returns>
        public double CalculateThicknessT1BuiltUp(double b, double R, double reh, double t2)
        {
            // Computed before logging so the logged T1 is exactly the value returned.
            double t = SolverService.CalculateThicknessT1BuiltUp(b, R, reh, t2);

            // Only b, t2 and the result are logged; R and reh are passed to the solver but not
            // recorded.
            CsrsFrameworkHelper.Log(string.Format("\r\nBreadth of Flange for built up form : {0}", b), EnumCategory.RuleCalculation, EnumPriority.Normal);
            CsrsFrameworkHelper.Log(string.Format("\r\nT2 Thickness for built up form : {0}", t2), EnumCategory.RuleCalculation, EnumPriority.Normal);
            CsrsFrameworkHelper.Log(string.Format("\r\nT1 Thickness for built up form : {0}", t), EnumCategory.RuleCalculation, EnumPriority.Normal);
            return t;
        }

        #endregion //methods
    }
}
