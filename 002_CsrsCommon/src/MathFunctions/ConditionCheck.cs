using System;

namespace Csrs.Common.MathFunctions
{
    /// <summary>
    /// The ratio checks the external pressure calls beside the breadth ratios.
    /// </summary>
    public static class ConditionCheck
    {
        /// <summary>
        /// The ratio of the value to its limit, at most 1 (the form of the breadth ratios fyb and
        /// fyb1 it stands beside).
        /// </summary>
        public static double IsInSecondOrderInterval(double value, double limit)
        {
            return Math.Min(Math.Abs(value) / limit, 1.0);
        }
    }
}
