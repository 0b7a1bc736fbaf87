/*
 * Computes tripping bracket values by passing the caller's inputs to two formula objects, which
 * are created once in the constructor and held for the instance's lifetime. The spacing value is
 * worked out inline instead. The methods share no state other than those objects and can be called
 * in any order.
 */
using Csrs.Common;

namespace Csrs.RuleEngine
{
    public class TrippingBracketProcedure
    {
        private PlaneBulkheadFormula_feb2013 m_planeBhdFormula;
        private MinimumThicknessFormula_July2012 m_minimumThicknessFormula;

        public TrippingBracketProcedure()
        {
            m_planeBhdFormula = new PlaneBulkheadFormula_feb2013();
            m_minimumThicknessFormula = new MinimumThicknessFormula_July2012();
        }

        /// <param name="bf">Flange Breadth</param>
        /// <param name="afn50">Flange Area</param>
        /// <param name="awn50">Web Area</param>
        public double CalcDistanceBtwnTrippingBracket(double bf, 
            double afn50, double awn50, double reh)
        {
            // ka is a fixed coefficient of 0.022, passed to the formula along with the caller's
            // inputs, which go through unchanged.
            double ka = 0.022;
            double length = 0;

            length = m_planeBhdFormula.DistanceBtwnTrippingBracket(bf, ka, afn50, awn50, reh);

            return length;
        }

        /// <param name="height">Height of Bulkhead</param>
        /// <param name="spacing">Spacing of Tripping Bracket</param>
        public double CalcRequiredArmLength(double height, 
            double spacing, double webNetThickness)
        {
            double length = 0;

            length = m_planeBhdFormula.ArmLength(height,
                spacing, webNetThickness);

            return length;
        }

        public double CalcTrippingBracketSpacing(double yTrip,
            double yTripOut, double yTripIn)
        {
            double yTrippingBracketSpacing = 0;

            // This reduces to (yTripIn - yTripOut) / 2, so yTrip cancels out. For example,
            // yTripOut 1.0 and yTripIn 3.0 give 1.0 for any yTrip.
            yTrippingBracketSpacing = (yTrip - yTripOut +
                (yTripIn - yTrip)) / 2;

            return yTrippingBracketSpacing;
        }

        public double CalcReqTrippingBracketThickness(double l)
        {
            double r = 0;

            r = m_minimumThicknessFormula.MinimumNetThicknessTrippingBrackets(l);

            return r;
        }
    }
}
