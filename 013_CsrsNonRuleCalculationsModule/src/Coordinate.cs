namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// A point in the plane of the span sketch (Effective_BendAndShear_Span_Formula_April2013).
    /// </summary>
    public class Coordinate
    {
        public double X { get; set; }

        public double Y { get; set; }
    }

    /// <summary>
    /// A line stored as A*x + B*y = C (the CalcEq* helpers of the span formulas).
    /// </summary>
    public class QuadraticEquation
    {
        public double A { get; set; }

        public double B { get; set; }

        public double C { get; set; }
    }
}
