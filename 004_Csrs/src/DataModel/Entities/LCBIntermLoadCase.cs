using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Intermediate results of a longitudinal corrugated bulkhead for one load case.
    /// </summary>
    [Serializable]
    public class LCBIntermLoadCase : BaseItem
    {
        /// <summary>The load case these results belong to.</summary>
        public DataAttribute<EnumLoadCase> LoadCase { get; set; } = new DataAttribute<EnumLoadCase>(EnumLoadCase.Unknown);

        /// <summary>The intermediate results (pressure P_Intm ...) at each load calculation point.</summary>
        public Dictionary<Point3D, LongCorrBHDIntermediate> LongCorrBHDIntermediate { get; set; } = new Dictionary<Point3D, LongCorrBHDIntermediate>();

        /// <summary>The load set of each load point: its pressure is the point's pressure P_Intm.</summary>
        public LCBLoadSetList LoadSetList => new LCBLoadSetList(LongCorrBHDIntermediate);
        public DataAttribute<string> MemberName { get; set; } = new DataAttribute<string>(string.Empty);
        public DataAttribute<double> InternalLoadSet { get; } = new DataAttribute<double>(0.0, "Internal pressure", "kN/m2");
        public DataAttribute<double> ExternalLoadSet { get; } = new DataAttribute<double>(0.0, "External pressure", "kN/m2");
        public DataAttribute<double> DynamicLoadSet { get; } = new DataAttribute<double>(0.0, "Dynamic pressure", "kN/m2");

        /// <summary>
        /// The pressure at the load calculation point of the load case, and the deck section
        /// pressures the bulkhead's ends give: the larger of 3 P_lower + P_upper at either end,
        /// and the mean, upper and lower pressures of the end with the higher mean.
        /// </summary>
        public DataAttribute<double> Pressure { get; set; } = new DataAttribute<double>(0.0, "Pressure at the load calculation point, P", "kN/m2");
        public DataAttribute<double> DeckSectionShear { get; set; } = new DataAttribute<double>(0.0, "Maximum pressure of the deck section, 3 Pl + Pu", "kN/m2");
        public DataAttribute<double> DeckGovSectionAvgPressure { get; set; } = new DataAttribute<double>(0.0, "Average pressure of the governing section", "kN/m2");
        public DataAttribute<double> DeckCGovSectionAvgPressure { get; set; } = new DataAttribute<double>(0.0, "Upper pressure of the governing section", "kN/m2");
        // The names the load set's scantling step reads them under: Pi, Pi-max = 3 Pl + Pu, Pavg.
        public DataAttribute<double> Pi => Pressure;
        public DataAttribute<double> Pi_max => DeckSectionShear;
        public DataAttribute<double> Pavg => DeckGovSectionAvgPressure;
        public DataAttribute<double> DeckGovSectionMaxPressure { get; set; } = new DataAttribute<double>(0.0, "Lower pressure of the governing section", "kN/m2");
    }

    /// <summary>Adds a load point's load set to a load case: the point's pressure is the load set's total pressure.</summary>
    public class LCBLoadSetList
    {
        private readonly Dictionary<Point3D, LongCorrBHDIntermediate> m_points;

        public LCBLoadSetList(Dictionary<Point3D, LongCorrBHDIntermediate> points)
        {
            m_points = points;
        }

        public void Add(Point3D point, LoadSet loadSet)
        {
            m_points[point] = new LongCorrBHDIntermediate { P_Intm = loadSet.TotalPressure };
        }
    }
}
