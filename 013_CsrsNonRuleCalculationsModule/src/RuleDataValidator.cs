using System;
namespace Csrs.NonRuleCalculationsModule
{
    public static class RuleDataValidator
    {
        public static double ValidateResult(double value, string item = "")
        {
            // data vlaildation code
            if (double.IsInfinity(value) || value.Equals(double.NaN))
            {
                return 0.0;
            }
            return value;
        }

        /// <summary>
        /// ValidateResult as the rule formulas call it, on the value itself.
        /// </summary>
        public static double Validate(this double value, string item = "") => ValidateResult(value, item);
    }
}
