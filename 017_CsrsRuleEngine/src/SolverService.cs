using System;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The thickness requirements of corrugated bulkhead plating that LCBLocalScantling hands its
    /// flanges to (CSR Pt 1, Ch 6, Sec 4, corrugated bulkheads). R is the ratio |P| / Ccb of the
    /// governing load set, b the breadth of the flange or web in mm, ReH in N/mm2, t in mm.
    /// </summary>
    public static class SolverService
    {
        /// <summary>Net thickness of the plating of a cold formed corrugation: 0.0158 b sqrt(|P| / (Ccb ReH)).</summary>
        public static double CalculateThicknessTnColdFormed(double b, double R, double reh)
        {
            return 0.0158 * b * Math.Sqrt(Math.Abs(R) / reh);
        }

        /// <summary>
        /// Net thickness of the wider plating of a built-up corrugation whose narrower plating has
        /// the net thickness t2: the greater of 0.0158 b sqrt(|P| / (Ccb ReH)) and
        /// sqrt(440 b² |P| / (10^6 Ccb ReH) - t2²).
        /// </summary>
        public static double CalculateThicknessT1BuiltUp(double b, double R, double reh, double t2)
        {
            double combined = 440.0 * b * b * Math.Abs(R) / (1.0e6 * reh) - t2 * t2;
            return Math.Max(CalculateThicknessTnColdFormed(b, R, reh), Math.Sqrt(Math.Max(0.0, combined)));
        }
    }
}
