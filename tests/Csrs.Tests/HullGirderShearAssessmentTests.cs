using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Csrs.Tests.Common;
using Csrs.Tests.Modeler;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 hull girder shear assessment: the permissible shear stress, the net thickness and shear
    /// capacity of a panel, and the stringer loads of a longitudinal bulkhead.
    /// </summary>
    [Collection("Common")]
    public class HullGirderShearAssessmentTests
    {
        /// <summary>
        /// A double hull tanker section (double bottom 2 m high) with a side shell strake and a
        /// longitudinal bulkhead at Y 5000 from the inner bottom up to Z 12000 (mm).
        /// </summary>
        private static SectionModel Section()
        {
            ModelerSectionTests.RegisterServices();
            BasicDataScreenTests.RegisterStiffenerCalculators();
            if (!CommonSetup.Container().IsRegistered<Csrs.DataModelModule.IDataQueryAPI>("DataQueryAPI"))
                CommonSetup.Container().RegisterType<Csrs.DataModelModule.IDataQueryAPI, Csrs.DataModelModule.ModelManager>("DataQueryAPI");
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value = ShipType.DHOTWithoutCorr;
            var section = new SectionModel();
            section.Hdb.Value = 2;
            section.StrakeList = new List<StrakeModel>();
            foreach (var (type, y) in new[] { (StrakeTypes.SideShell, 20000.0), (StrakeTypes.LongitudinalBulkhead, 5000.0) })
            {
                var strake = new StrakeModel();
                strake.MemberType.Value = type;
                strake.StartY.Value = y; strake.StartZ.Value = type == StrakeTypes.SideShell ? 0 : 2000;
                strake.EndY.Value = y; strake.EndZ.Value = 12000;
                section.StrakeList.Add(strake);
            }
            return section;
        }

        private static EPPModel Panel(StrakeTypes type, double fromZ, double toZ)
        {
            var epp = new EPPModel();
            epp.MemberType.Value = type;
            epp.StartZ.Value = fromZ;
            epp.EndZ.Value = toZ;
            return epp;
        }

        private static MaterialModel Steel(double k)
        {
            var material = new MaterialModel();
            material.MaterialFactor.Value = k;
            return material;
        }

        [Fact]
        public void SideShellPanel_KeepsItsOfferedNetThicknessAndCarriesThePermissibleStressOverItsShearFlow()
        {
            var assessment = new HullGirderShearAssessment(Section());
            assessment.CenterCompartment = new CompartmentInformation();

            assessment.CalcPermissibleShearStress(EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(0.78));
            assessment.CalcNetThicknessOfPanel(Panel(StrakeTypes.SideShell, 4000, 5000), EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(0.78), 15);
            assessment.CalcHullGirderShearCapacity(0.02);

            // tau = 120 / k (N/mm2); a side shell panel is on no longitudinal bulkhead: t = t-offered;
            // Q = tau t / qv (kN, qv per m).
            Assert.Equal(120 / 0.78, assessment.TauhPermissible, 6);
            Assert.Equal(15, assessment.NetThickness, 6);
            Assert.Equal(120 / 0.78 * 1e-3 * 15 / 0.02, assessment.ShearCapacity, 6);
        }

        [Fact]
        public void ShearForceCorrection_TakesTheCentreTanksLoadRatioOfSwashToLongitudinalBulkheads()
        {
            var assessment = new HullGirderShearAssessment(Section());
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.MaxDensity.Value = 1.025;
            assessment.A1AtN50 = 0.6; assessment.A2AtN50 = 0.4; assessment.A3AtN50 = 0.5;
            assessment.NumberOfSupports = 10;
            assessment.StiffenerLength = 40;
            var tank = new TankInformation();
            tank.B80.Value = 20; tank.Aq.Value = 2; tank.Ipsm.Value = 50000; tank.Ns.Value = 1; tank.At.Value = 3;
            tank.CargoWt.Value = 10000; tank.BallastWt.Value = 500; tank.Breadth.Value = 20; tank.VCT.Value = 12000;

            assessment.CalcShearForceCorrection(tank, false, 0.9);

            // gamma = 1 + 300 B80^2 Aq / Ipsm, R = ((n - ns) / 2 - 1) Aq / gamma,
            // r = 1 / (A3 / (A1 + A2) + 0.02 B80 (ns + 1) A3 / (ltk (ns At + R))),
            // K3 = 0.5 n / (1 + n) / (r + 1) - f3, f3 = 0.353 - 0.049 A1 / A2 - 0.095 A2 / A3.
            double gamma = 1 + 300 * 400 * 2 / 50000.0, big = (4.5 - 1) * 2 / gamma;
            double r = 1 / (0.5 / 1.0 + 0.02 * 20 * 2 * 0.5 / (40 * (3 + big)));
            double k3 = 0.5 * 10 / 11.0 / (r + 1) - (0.353 - 0.049 * 1.5 - 0.095 * 0.8);
            var formula = new HullGirderShearAssessmentFormula_July2012();
            double fdb = System.Math.Max(formula.CalcFdbPositive(10000, 500, Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, 20, 40, 0.9 * 1.025, 1.025),
                formula.CalcFdbNegative(10000, 500, Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, 20, 40, 0.6 * 1.025, 1.025, 12000, 0.9));
            Assert.Equal(gamma, assessment.Gamma, 9);
            Assert.Equal(r, assessment.RatioR, 9);
            Assert.Equal(k3, assessment.ShearFactorK3, 9);
            Assert.Equal(0.5 * k3 * fdb, assessment.ShearForceCorrection, 6);
        }

        /// <summary>
        /// Two transverse bulkheads, each with stringers at Z 5000 and 9000 (load breadth 4 m,
        /// connection length 2000 mm), the longitudinal bulkhead 10 m high above the double bottom.
        /// </summary>
        private static HullGirderShearAssessment WithStringers(out List<Stringer> lowest)
        {
            var assessment = new HullGirderShearAssessment(Section());
            assessment.HBlk = 10000;
            var bulkheads = new ObservableCollectionExtention<BHDInformationDHOT>();
            lowest = new List<Stringer>();
            for (int b = 0; b < 2; b++)
            {
                var bulkhead = new BHDInformationDHOT { IsSelected = true, Stringer = new ObservableCollectionExtention<Stringer>() };
                foreach (double z in new[] { 9000.0, 5000.0 })
                {
                    var stringer = new Stringer();
                    stringer.HeightAboveBase.Value = z;
                    stringer.LoadBreadth.Value = 4000;
                    stringer.ConnLength.Value = 2000;
                    bulkhead.Stringer.Add(stringer);
                }
                lowest.Add(bulkhead.Stringer[1]);
                bulkheads.Add(bulkhead);
            }
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BhdDHOTInfoColl = bulkheads;
            assessment.CalcShearForceOnLBD(1.025);
            return assessment;
        }

        [Fact]
        public void Stringers_CarryThePressureOfTheirLoadHeightAndPassTheShearLoadToTheBulkhead()
        {
            WithStringers(out List<Stringer> lowest);

            // The lowest stringer: hk = 0.8 (5000 - 2000) = 2400, hk-1 = 9000 - 5000 = 4000 (mm);
            // load height 2000 + 10000 - (5000 - 1200 + 5000 + 2000) / 2 = 6600 mm; p = g rho h;
            // F = p b (hk + hk-1) / 2; Q = 0.8 F (1 - (5000 - 2000) / 10000).
            Stringer s = lowest[0];
            double p = 9.81 * 1.025 * 6.6, f = p * 4 * (2.4 + 4.0) / 2;
            Assert.Equal(2400, s.Hk.Value, 6);
            Assert.Equal(4000, s.Hk1.Value, 6);
            Assert.Equal(6600, s.Httk.Value, 6);
            Assert.Equal(p, s.Pstk.Value, 6);
            Assert.Equal(f, s.Fstk.Value, 6);
            Assert.Equal(0.8 * f * 0.7, s.Qstk.Value, 6);
        }

        [Fact]
        public void BulkheadPanelBelowAStringer_LosesTheStringersShearStressShareOfItsThickness()
        {
            var assessment = WithStringers(out List<Stringer> lowest);
            assessment.CenterCompartment = new CompartmentInformation();
            assessment.ShearForceCorrection = 5000;
            assessment.StiffenerLength = 40;
            assessment.XBlk = 10;
            assessment.CalcPermissibleShearStress(EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1));

            assessment.CalcNetThicknessOfPanel(Panel(StrakeTypes.LongitudinalBulkhead, 4000, 5000), EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1), 14);

            // The shear force correction 5000 kN takes off dt = dQ 1000 / (hblk tau) (1 - xblk / (ltk / 2))
            // (2 - 2 (zp - hdb) / hblk) = 4.1667 x 0.5 x 1.6 mm (panel from Z 4000, tank 40 m long, 10 m
            // from its bulkhead); the stringer above the panel takes tau-stk = Q 1000 / (l t-sfi) of it:
            // t = t-sfi (1 - tau-stk / 120).
            double tsfi = 14 - 5000.0 * 1000 / (10000 * 120) * 0.5 * 1.6;
            double tau = lowest[0].Qstk.Value * 1000 / (2000 * tsfi);
            Assert.Equal(tsfi, assessment.Tsfi, 6);
            Assert.True(assessment.IsStringerEffect);
            Assert.Equal(tau, assessment.TauhStik, 6);
            Assert.Equal(tsfi * (1 - tau / 120), assessment.NetThickness, 6);
        }

        [Fact]
        public void BulkheadPanelWithASingleBulkheadWithoutStringers_KeepsTheThicknessAfterTheDeduction()
        {
            var assessment = new HullGirderShearAssessment(Section());
            assessment.HBlk = 10000;
            var bulkhead = new BHDInformationDHOT { IsSelected = true };
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BhdDHOTInfoColl = new ObservableCollectionExtention<BHDInformationDHOT> { bulkhead };
            assessment.CalcShearForceOnLBD(1.025);
            assessment.CenterCompartment = new CompartmentInformation();
            assessment.StiffenerLength = 40;
            assessment.XBlk = 10;
            assessment.CalcPermissibleShearStress(EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1));

            assessment.CalcNetThicknessOfPanel(Panel(StrakeTypes.LongitudinalBulkhead, 4000, 5000), EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1), 14);

            // Fewer than two bulkheads (and none with stringers): no stringer effect.
            Assert.False(assessment.IsStringerEffect);
            Assert.Equal(14, assessment.NetThickness, 6);
        }

        private static StrakeModel Strake(StrakeTypes type, double y1, double z1, double y2, double z2, double t, double tc)
        {
            var strake = new StrakeModel();
            strake.MemberType.Value = type;
            strake.StartY.Value = y1; strake.StartZ.Value = z1;
            strake.EndY.Value = y2; strake.EndZ.Value = z2;
            strake.Thickness.Value = t;
            strake.CorrosionAddition.Value = tc;
            return strake;
        }

        [Fact]
        public void ShearAreas_TakeTheBilgeAndGunwaleTheHighestInnerHullTheHopperAndTheCentreGirderUnderTheInnerBottomAtTheirNetThickness()
        {
            SectionModel section = Section();
            section.StrakeList = new List<StrakeModel>
            {
                Strake(StrakeTypes.InnerHull, 18000, 5000, 18000, 20000, 14, 3),
                Strake(StrakeTypes.InnerHull, 18000, 2000, 18000, 4000, 14, 3),
                Strake(StrakeTypes.Hopper, 15000, 2000, 18000, 5000, 15, 3),
                Strake(StrakeTypes.InnerBottom, 0, 2000, 15000, 2000, 12, 2),
                Strake(StrakeTypes.Bottom, 0, 0, 20000, 0, 16, 2),
                Strake(StrakeTypes.WatertightBottomGirder, 0, 0, 0, 2000, 10, 2),
            };
            section.StrakeList.Add(Strake(StrakeTypes.Bilge, 18000, 0, 20000, 2000, 16, 3));
            section.StrakeList.Add(Strake(StrakeTypes.Gunwale, 20000, 20000, 19000, 21000, 18, 2));
            var assessment = new HullGirderShearAssessment(section);

            assessment.AreaOfSideShell();
            assessment.AreaOfInnerHull();
            assessment.AreaOfCentrelineBulkHead();

            // A2: the highest inner hull strake (its mean Z by its net thickness t - tc / 2) and the
            // hopper's height by its net thickness; A3: the inner bottom and the girder below it
            // (mean Z by net thickness), not the hopper, which is no girder.
            // A1: the bilge's and the gunwale's heights by their net thicknesses.
            Assert.Equal(2000 * 14.5 + 1000 * 17, assessment.A1AtN50, 6);
            Assert.Equal(12500 * 12.5 + 3000 * 13.5, assessment.A2AtN50, 6);
            Assert.Equal(2000 * 11 + 1000 * 9, assessment.A3AtN50, 6);
        }
    }
}
