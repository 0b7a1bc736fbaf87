using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The helpers that the pieces of InternalPressure left after their holder splits (.4) call,
    /// handing on to the formulas that hold those steps under their own names.
    /// </summary>
    public partial class InternalPressure
    {
        private static class MathHelper
        {
            /// <summary>V_j of a boundary point (1-4-6/1.3.1): the acceleration projected on the point's offset from the centre of gravity.</summary>
            public static double CalculateDistance3D(double ax, double ay, double az, double x, double y, double z, double xG, double yG, double zG) =>
                InternalLoadsFormula_July2012.ProjectAccelerationOnOffset(ax, ay, az, x, y, z, xG, yG, zG);
        }

        private static class UbeNaHelper
        {
            /// <summary>The density of a hold's content, not less than the rule's minimum (1-4-6/Symbols).</summary>
            public static double CalculateDensity(AssessmentType assessment, ContentType content, double density) =>
                InternalLoadsFormula_July2012.ValidateDensity(assessment, content, density);
        }
    }
}
