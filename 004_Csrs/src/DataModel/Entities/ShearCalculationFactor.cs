using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The report tree of a section's hull girder shear assessment (HullGirderResultsModel.CalculationFactor, as
    /// the shear flow calculator builds it): the shear force nodes, the factors of the permissible shear force
    /// (CSR Pt 1 Ch 5 Sec 1 [3.4]), the shear capacity per design load scenario and the panels' shear flows.
    /// </summary>
    public class ShearCalculationFactor : DataAttribute<string>
    {
        private readonly HullGirderResultsModel m_results;

        public ShearCalculationFactor(HullGirderResultsModel results) : base(string.Empty, "Hull girder shear strength", string.Empty)
        {
            m_results = results;
        }

        /// <summary>The panels' shear flows by distribution (the results the shear flow procedure fills).</summary>
        public Dictionary<ShearDistributionType, ObservableCollectionExtention<ShearInformation>> AttributesResultMap => m_results.ShearForceBendingMomentResult;

        public ShearFactors ShearFactors { get; } = new ShearFactors();

        /// <summary>The node the still water and wave shear forces of each scenario hang under.</summary>
        public DataAttribute<string> ShearForce { get; } = new DataAttribute<string>(string.Empty, "Vertical shear force", string.Empty);

        /// <summary>The shear capacity of the section per design load scenario; null until the first is stored.</summary>
        public TotalSF TotalSF { get; set; }
    }

    /// <summary>The shear capacity of a section per design load scenario.</summary>
    public class TotalSF : ObservableDictionary<EnumDesignLoadScenario, ShearCapacityModel>
    {
        public void Item(EnumDesignLoadScenario scenario, ShearCapacityModel capacity) => this[scenario] = capacity;
    }

    /// <summary>The factors of the permissible vertical shear force and its correction (CSR Pt 1 Ch 5 Sec 1 [3.4]).</summary>
    public class ShearFactors
    {
        private static NDataAttribute<double> Factor(string label, string unit) => new NDataAttribute<double> { Description = label, Units = unit };

        public NDataAttribute<double> PermissibleShearForce { get; } = Factor("Permissible vertical shear force, Qr", "kN");
        public NDataAttribute<double> ShearResistance { get; } = Factor("Shear resistance", "kN");
        public NDataAttribute<double> ShearArea { get; } = Factor("Shear area", "mm2");
        public NDataAttribute<double> PermissibleStress { get; } = Factor("Permissible shear stress, tau-perm", "N/mm2");
        public NDataAttribute<double> NetThickness { get; } = Factor("Net thickness, t-n50", "mm");
        public NDataAttribute<double> WebHeight { get; } = Factor("Web height", "mm");
        public NDataAttribute<double> YieldFactor { get; } = Factor("Yield factor", "-");
        public NDataAttribute<double> DistributionFactor { get; } = Factor("Shear force distribution factor, f3", "-");
        public NDataAttribute<double> StillWaterShearForce { get; } = Factor("Still water shear force, Qsw", "kN");
        public NDataAttribute<double> WaveShearForce { get; } = Factor("Vertical wave shear force, Qwv", "kN");
        public NDataAttribute<double> CorrectionFactor { get; } = Factor("Correction factor", "-");
        public NDataAttribute<double> HarbourShearForce { get; } = Factor("Harbour permissible shear force", "kN");
        public NDataAttribute<double> HarbourStillWaterShearForce { get; } = Factor("Harbour still water shear force", "kN");
        public NDataAttribute<double> HarbourResistance { get; } = Factor("Harbour shear resistance", "kN");
        public NDataAttribute<double> HarbourShearArea { get; } = Factor("Harbour shear area", "mm2");
        public NDataAttribute<double> HarbourNetThickness { get; } = Factor("Harbour net thickness", "mm");
        public NDataAttribute<double> HarbourWebHeight { get; } = Factor("Harbour web height", "mm");
        public NDataAttribute<double> HarbourFactor { get; } = Factor("Harbour factor", "-");
        public NDataAttribute<double> HarbourPermissibleStress { get; } = Factor("Harbour permissible shear stress", "N/mm2");
        public NDataAttribute<double> ShearForceCorrection { get; } = Factor("Shear force correction, delta-Q", "kN");
        public NDataAttribute<double> MaxShearForceCorrection { get; } = Factor("Shear force correction, maximum", "kN");
        public NDataAttribute<double> MinShearForceCorrection { get; } = Factor("Shear force correction, minimum", "kN");
        public NDataAttribute<double> CargoWeight { get; } = Factor("Weight of cargo, WCT", "kN");
        public NDataAttribute<double> BallastWeight { get; } = Factor("Weight of ballast, WCWBT", "kN");
        public NDataAttribute<double> HoldLength { get; } = Factor("Length of the tank, ltk", "m");
        public NDataAttribute<double> Wsmax { get; } = Factor("Maximum displacement at sea, Ws-max", "t");
        public NDataAttribute<double> Rho { get; } = Factor("Cargo density, rho", "t/m3");
        public NDataAttribute<double> RhoSwG { get; } = Factor("Sea water density times g, rho-sw g", "kN/m3");
    }
}
