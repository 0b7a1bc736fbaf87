using Csrs.Common.Base;

namespace Csrs.Stage2.Common
{
    /// <summary>What the load case control tells Patran of a loading pattern: the names of its tanks and the rule pattern it stands for.</summary>
    public static class Utilities
    {
        /// <summary>
        /// The name Patran knows a tank by in the load case control: the tank's own name, as the
        /// OT local screen sends it and the pattern grid names the tank's column.
        /// </summary>
        public static string GetPatranGridNameForTank(DataAttribute<string> tankName)
        {
            return tankName == null ? string.Empty : tankName.Value;
        }

        /// <summary>
        /// The rule pattern (A1 ... A8 of the LDCS pattern table) the LDCS calculation of a
        /// pattern covers, or an empty string when it names none.
        /// </summary>
        public static string LDCSCalculationCoverage(string ldcsModels)
        {
            return string.IsNullOrEmpty(ldcsModels) ? string.Empty : ldcsModels;
        }
    }
}
