using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The unit corrugation section of LCBLocalScantling.Calculation's Calculate: the corrugation's
    /// dimensions as the modeler holds them (a1, a2, c, d of the member, mm) and the section
    /// they make with the offered web thickness.
    /// </summary>
    public partial class LCBLocalScantling
    {
        /// <summary>The corrugation's dimensions: flange breadths a1, a2, projected web c, depth d.</summary>
        private CorrugationElement Elem => new CorrugationElement(m_currentLCB);

        /// <summary>The unit corrugation section built from Elem.</summary>
        public CorrugationSection Scantling { get; } = new CorrugationSection();

        /// <summary>The thickness the section takes: the member's offered web thickness, mm.</summary>
        private double EffectiveTW => m_currentLCB.WebThickness.Value ?? 0;

        private static void CSRReport(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);

        /// <summary>
        /// Elastic section of the unit corrugation about its own neutral axis: flange 1 at z = 0,
        /// flange 2 at z = d, the sloped web (breadth b_w, vertical projection d) between them,
        /// all of thickness t; net section modulus Z = I / max(z_na, d - z_na), in cm3 (mm input).
        /// </summary>
        private void CalculateSection()
        {
            double t = Scantling.Thickness.Value, d = Elem.CorrugationDepth.Dimension.Value ?? 0;
            double a1 = (Scantling.Flange1.Breadth.Value ?? 0) * t, a2 = (Scantling.Flange2.Breadth.Value ?? 0) * t, aw = (Scantling.Web.Breadth.Value ?? 0) * t;
            double area = a1 + a2 + aw;
            double zna = area > 0 ? (a2 * d + aw * d / 2) / area : d / 2;
            double inertia = a1 * zna * zna + a2 * (d - zna) * (d - zna) + aw * (d / 2 - zna) * (d / 2 - zna) + aw * d * d / 12;
            double lever = System.Math.Max(zna, d - zna);
            Scantling.SectionModulus.Value = lever > 0 ? inertia / lever / 1000.0 : 0;
        }
    }

    /// <summary>The corrugation's dimensions under the names LCBLocalScantling.Calculation reads.</summary>
    public class CorrugationElement
    {
        public CorrugationElement(StrakeMemberTypeModel member)
        {
            Flange1 = new CorrugationDimension(member.DimensionA1);
            Flange2 = new CorrugationDimension(member.DimensionA2);
            ProjectedWeb = new CorrugationDimension(member.DimensionC);
            CorrugationDepth = new CorrugationDimension(member.DimensionD);
        }

        public CorrugationDimension Flange1 { get; }
        public CorrugationDimension Flange2 { get; }
        public CorrugationDimension ProjectedWeb { get; }
        public CorrugationDimension CorrugationDepth { get; }
    }

    public class CorrugationDimension
    {
        public CorrugationDimension(DataAttribute<double?> dimension) { Dimension = dimension; }

        public DataAttribute<double?> Dimension { get; }
    }

    /// <summary>A unit corrugation: its flanges' and web's breadths (mm), thickness (mm) and section modulus (cm3).</summary>
    public class CorrugationSection
    {
        public CorrugationPart Flange1 { get; } = new CorrugationPart("Flange 1 breadth, bf1");
        public CorrugationPart Flange2 { get; } = new CorrugationPart("Flange 2 breadth, bf2");
        public CorrugationPart Web { get; } = new CorrugationPart("Breadth of web, bw");
        public DataAttribute<double> Thickness { get; } = new DataAttribute<double>(0.0, "Thickness of corrugation, t", "mm");
        public DataAttribute<double> SectionModulus { get; } = new DataAttribute<double>(0.0, "Net section modulus of the unit corrugation, Z", "cm3");
    }

    public class CorrugationPart
    {
        public CorrugationPart(string description) { Breadth = new DataAttribute<double?>(0.0, description, "mm"); }

        public DataAttribute<double?> Breadth { get; }
    }

    internal static class CorrugationReport
    {
        /// <summary>A dimension as a labelled input of an intermediate calculation.</summary>
        internal static DataAttribute<double> CSRIntermediateCalc(this double? value, string description, string unit) => new DataAttribute<double>(value ?? 0, description, unit);
    }
}
