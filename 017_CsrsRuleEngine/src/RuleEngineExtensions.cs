using Csrs.NonRuleCalculationsModule;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The conversions and the value logging the rule formulas call on a double.
    /// </summary>
    public static class RuleEngineExtensions
    {
        public static double DegToRad(this double degrees) => CGD.ToRadians(degrees);

        public static double ToDeg(this double radians) => CGD.ToDegree(radians);

        /// <summary>
        /// Logs the value under its name (debugging output of the calculation) and returns it.
        /// </summary>
        public static double LogInQbFormat(this double value, string name)
        {
            CsrsFrameworkHelper.Log(string.Format("{0} : {1}", name, value), EnumCategory.CalculationDebugging, EnumPriority.Low);
            return value;
        }
    }
}
