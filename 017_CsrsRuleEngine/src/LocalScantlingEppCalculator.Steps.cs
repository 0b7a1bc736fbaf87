using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The rule steps of the plate panel (EPP) calculator: the stiffener's corrosion addition, its
    /// proportions and the minimum net thickness of deck plating. Each stores its result on the
    /// model the caller passes.
    /// </summary>
    public partial class LocalScantlingEppCalculator
    {
        /// <summary>Flange outstand coefficient C_f of T and angle profiles (CSR Pt 1 Ch 3 Sec 6, Table 4).</summary>
        private const double FlangeOutstandCoefficient = 12;

        /// <summary>
        /// The corrosion addition of the stiffener on the panel, CSR Pt 1 Ch 3 Sec 3 Table 1: both its
        /// faces lie in the compartment it stands in, t_c = 2 t_c-side + t_res (0.5 mm), rounded up to
        /// the half millimetre; the material's factor k goes with it.
        /// </summary>
        private void CallStiffenerTceTable(MaterialModel material, IntermediateLocalScantling intermediate)
        {
            StrakeModel strake = CurrentEpp.Strake;
            CompartmentInformation compartment = AttachedCompartments().FirstOrDefault();
            ContentType content = compartment?.ContentType.Value ?? ContentType.None;
            PrincipleParticularsModel particulars = PrincipleParticularsModel.Instance;
            double side = CorrosionAdditionFormula.CorrosionAdditionCalculation(GetShipType(), content, strake.MemberType.Value ?? StrakeTypes.Non,
                strake.StrakeRegion.Value, particulars.BCNotation.Value, particulars.RuleLength.Value, false, compartment?.CompartmentType.Value ?? CompartmentType.NONE);
            intermediate.CorrosionAddition.Value = CorrosionAdditionFormula.RoundUp(2 * side + 0.5);
            intermediate.MaterialFactor.Value = material.MaterialFactor.Value;
        }

        /// <summary>
        /// Stiffener proportions for the extreme scantling load sets (CSR Pt 1 Ch 3 Sec 6): the
        /// flange breadth and thickness of <see cref="CalculateMinimumStiffenerFlangeBreadth"/> for the
        /// web depth given, and the web thickness that carries the plating's effective shear area,
        /// t_w = 100 A_shr / h_w (A_shr in cm², h_w in mm).
        /// </summary>
        private void CalculateMinimumFlangeBreadth(LocalScantling localScantling, int loadSetId, MaterialModel material, SectionModel section,
            double shearArea_cm2, bool coupling, double webDepth_mm, double shellThickness_mm, double materialFactor)
        {
            SetFlangeProportions(localScantling, webDepth_mm, materialFactor);
            localScantling.MinWebThickness.Value = webDepth_mm > 0 ? 100 * shearArea_cm2 / webDepth_mm : 0;
        }

        /// <summary>
        /// Stiffener proportions of the other load sets (CSR Pt 1 Ch 3 Sec 6) for the stiffener's own
        /// web depth: total flange breadth b_f not less than 0.25 h_w, and the flange thickness its
        /// outstand needs, t_f = b_f-out sqrt(ReH / 235) / C_f with ReH = 235 / k.
        /// </summary>
        private void CalculateMinimumStiffenerFlangeBreadth(LocalScantling localScantling, SectionModel section, double materialFactor, bool coupling, double shellThickness_mm)
        {
            SetFlangeProportions(localScantling, CurrentEpp.PrecalculatedWebDepth_mm, materialFactor);
        }

        private static void SetFlangeProportions(LocalScantling localScantling, double webDepth_mm, double materialFactor)
        {
            double breadth = 0.25 * webDepth_mm;
            localScantling.NetFlangeBreadth.Value = breadth;
            localScantling.FlangeThicknessSlenderness.Value = StiffenersFormula_July2012.TfSlen(FlangeOutstandCoefficient, breadth / 2, 235 / materialFactor);
        }

        /// <summary>
        /// The minimum net thickness of deck plating (CSR Pt 1 Ch 6 Sec 2, Table 1): the weather deck
        /// entry for the panel's framing, over the contents of the compartments it bounds; the
        /// program's minimum thickness table holds it.
        /// </summary>
        private void CalculateMinimumDeckPlatingThickness(LocalScantling localScantling, SectionModel section, double materialFactor, bool coupling)
        {
            MinimumThicknessFormula_July2012.initPlateMinNetThicknessDecTable();
            List<CompartmentInformation> compartments = AttachedCompartments();
            StrakeTypes deck = CurrentEpp.EPPFrameSystem.Value == StiffenerPlatingTypes.Transverse ? StrakeTypes.SideTransverseWeatherDeck : StrakeTypes.SideLongitudinalWeatherDeck;
            localScantling.NetThickness.Value = MinimumThicknessFormula_July2012.MinimumNetThicknessPlating(GetShipType(),
                compartments.Select(c => c.CompartmentType.Value).ToList(), deck, new List<EnumCompartmentRegion> { EnumCompartmentRegion.Cargo },
                compartments.Select(c => c.ContentType.Value).ToList(), PrincipleParticularsModel.Instance.RuleLength.Value,
                CurrentEpp.EPPBreadth.Value ?? 0, CurrentEpp.StartY.Value, CurrentEpp.EndY.Value, false).Value;
        }

        /// <summary>The compartments the panel bounds (their ids on the panel).</summary>
        private List<CompartmentInformation> AttachedCompartments()
        {
            IEnumerable<CompartmentInformation> all = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel.CompInfoColl ?? Enumerable.Empty<CompartmentInformation>();
            return (CurrentEpp.AttachedComparetments ?? new int[0]).Select(id => all.FirstOrDefault(c => c.CompartmentID.Value == id)).Where(c => c != null).ToList();
        }

        private static ShipType GetShipType() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.GetShipType();
    }

    /// <summary>The model members the plate panel calculator reads under other names.</summary>
    internal static class LocalScantlingEppModelNames
    {
        extension(EPPModel epp)
        {
            /// <summary>The strake the panel lies on (the first of its strake ids, in its section).</summary>
            internal StrakeModel Strake => epp.Parent as StrakeModel
                ?? ModelManager.GetSection(epp.SectionID.Value)?.StrakeList?.FirstOrDefault(s => s.StrakeID.Value == epp.StrakeIdList.FirstOrDefault());
            internal double ShellThickness_mm => epp.PlateThkMax.Value;
            /// <summary>The plating's shear area (cm²): breadth times thickness.</summary>
            internal (double MinimumEffectiveShearAreaOfPlating_cm2, double Breadth_mm) IntermediateShearAreas => ((epp.EPPBreadth.Value ?? 0) * epp.PlateThkMax.Value / 100, epp.EPPBreadth.Value ?? 0);
        }

        extension(StrakeModel strake)
        {
            internal MaterialModel StrakeMaterial => ModelManager.GetMaterial(strake.MaterialID.Value);
        }

        extension(MaterialModel material)
        {
            internal double Sigma_material_factor => material.MaterialFactor.Value;
        }

        extension(LoadSet loadSet)
        {
            internal (int Id, EnumLoadSetId LoadSetId) Load => ((int)loadSet.Id.Value, loadSet.Id.Value);
        }
    }
}
