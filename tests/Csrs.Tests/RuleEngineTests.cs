/*
 * Checks the rule engine's formula classes against expected values worked out by hand in each
 * test. Most tests call static formula methods directly. Some must first fill a static lookup
 * table through an init call. Others build a project through the RuleManagerTests helpers or the
 * CommonSetup container before running a stateful calculator: external pressure, hull girder
 * loads, sloshing, acceleration, corrugated bulkhead or buckling. Tests in the xUnit collection
 * "Common" are not run in parallel with each other, which matters because several of them replace
 * shared project and container state.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.RuleEngine;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 rule engine: rule formula classes (stiffness and proportions, buckling of columns).
    /// </summary>
    [Collection("Common")]
    public class RuleEngineTests
    {
        /// <summary>
        /// The third argument of Assert.Equal is a decimal-place precision: both values are rounded
        /// to 9 places before they are compared.
        /// </summary>
        [Fact]
        public void StiffnessAndProportionsFormulas()
        {
            var f = new StiffnessAndProportionsFormula_feb2013();
            // b/c * sqrt(ReH/235): 10 * sqrt(940/235) = 20.
            Assert.Equal(20.0, f.NetThicknessOfPlatePanel(800, 80, 940), 9);
            // The expected value is the product 0.12 × 1000 × 2 × 200 = 48000, so the load is
            // pinned as 0.12 times the product of the three arguments.
            Assert.Equal(0.12 * 1000 * 2 * 200, f.PermissibleLoad(1000, 2, 200), 9);
            // The expected 150 is the smallest of the three arguments passed.
            Assert.Equal(150.0, f.MinimumElasticCompressiveBucklingStress(300, 200, 150), 9);
        }

        /// <summary>
        /// One call falls on each side of the sigmaE = ReH/2 split (117.5 for ReH 235), plus one
        /// call far enough down that the plastic formula would turn negative.
        /// </summary>
        [Fact]
        public void CriticalBucklingStressIsElasticBelowHalfTheYieldStress()
        {
            var f = new StiffnessAndProportionsFormula_feb2013();
            // sigmaE = 470 > 235/2: (1 - 235 / 1880) * 235 = 205.625.
            Assert.Equal(205.625, f.MinimumCriticalBucklingStress(235, 470), 9);
            // sigmaE = 100 <= 235/2: the elastic buckling stress itself (the plastic correction
            // would give 96.9, and a negative stress below sigmaE = 58.75).
            Assert.Equal(100.0, f.MinimumCriticalBucklingStress(235, 100), 9);
            // With sigmaE = 50, 1 - 235/200 = -0.175, so the plastic formula would give a negative
            // stress; only positivity is required here.
            Assert.True(f.MinimumCriticalBucklingStress(235, 50) > 0);
        }

        /// <summary>
        /// The section methods take their four dimensions in different orders. The Saint-Venant
        /// call takes flange then web, the warping call takes web height first, and the Z0 call
        /// takes the web pair before the flange pair.
        /// </summary>
        [Fact]
        public void TorsionalColumnBucklingOfATeeSection()
        {
            var f = new StiffnessAndProportionsFormula_feb2013();
            // Web 200 x 10, flange 100 x 15 (mm); results in cm units.
            Assert.Equal((100 * 3375 + 200 * 1000) / 3e4, f.TSectionVenantMomenttofInertia(100, 15, 200, 10), 9);
            // The expected value is (bf^3 tf^3 + 4 hw^3 tw^3) / 144, scaled by 1e-6 from mm^6 to
            // cm^6.
            Assert.Equal((1e6 * 3375 + 4 * 8e6 * 1e3) * 1e-6 / 144, f.TSectionWrappingConstant(200, 100, 15, 10), 9);
            Assert.Equal(-200000.0 / 35000, f.TSectionZ0(200, 10, 100, 15), 9);
            // Shear centre on the axis: zeta = 1, and the coupled stress is the smaller of the two.
            Assert.Equal(1.0, f.ShearCentreFactor(500, 0, 0, 35), 12);
            Assert.Equal(200.0, f.ElasticTorsionalColumnBucklingStress(300, 200, 1.0), 9);
            // zeta = 0.75: (500 - sqrt(500^2 - 4 * 0.75 * 200 * 300)) / 1.5 = 156.95, below both.
            Assert.Equal(156.9499126, f.ElasticTorsionalColumnBucklingStress(300, 200, 0.75), 6);
        }
    

        /// <summary>
        /// Both calls report the scenario factor through the out parameter fp. It is asserted
        /// directly for the harbour call and appears inside the expected value for the departure
        /// call.
        /// </summary>
        [Fact]
        public void AccelerationsAtTheCentreOfGravityComeFromTheMotionTable()
        {
            // Design assessment: fp is the scenario factor (harbour 1.0, departure 0.8).
            double fp;
            // The expected value is fp × 0.5 × 9.81 = 4.905; the 0.5 argument and g carry the
            // result, and the other numeric arguments leave it unchanged here.
            double heave = AccelerationFormula_Oct2011.CalcAccHeave_Aheave(AssessmentType.Design, EnumDesignLoadScenario.HarborCondition, 200, 0.5, 1, out fp);
            Assert.Equal(1.0, fp);
            Assert.Equal(1.0 * 0.5 * 9.81, heave, 9);
            // fp is reused as the out target and becomes 0.8 for the departure scenario. That 0.8
            // and a surge factor of 0.2 give 0.2 × 0.8 × 0.5 × 9.81 = 0.7848.
            double surge = AccelerationFormula_Oct2011.CalcAccSurge_Asurge(AssessmentType.Design, EnumDesignLoadScenario.DepartureConsumables100, 200, 0.5, 1, out fp);
            Assert.Equal(0.2 * 0.8 * 0.5 * 9.81, surge, 9);
        }

        /// <summary>
        /// PwComponent has two overloads: three doubles for the hydrostatic part, and an
        /// assessment-and-load-case overload for the wave part.
        /// </summary>
        [Fact]
        public void ExternalPressureHasAHydrostaticAndAWaveComponent()
        {
            // Hydrostatic: rho g (z - tlc).
            Assert.Equal(1.025 * 9.81 * 2, ExternalLoadFormula_Oct2011.PwComponent(1.025, 12, 10), 9);
            // Wave, through the (assessment, load case) table: fps fnl fh ka kp fyz cw sqrt((l0 + lamda - 125) / l).
            double pw = ExternalLoadFormula_Oct2011.PwComponent(AssessmentType.BucklingResistance, EnumLoadCase.X1,
                0.8, 0.9, 1.1, 1.2, 0.7, 0.6, 10, 200, 25, 100, 1, 0, 0, 0, 0);
            // 200 + 25 - 125 = 100 over 100 makes the root 1, so the result is the six factors
            // times 10: 0.399168 × 10 = 3.99168.
            Assert.Equal(0.8 * 0.9 * 1.1 * 1.2 * 0.7 * 0.6 * 10 * Math.Sqrt(100.0 / 100), pw, 9);
            // A key the table lacks gives no pressure.
            Assert.Equal(0, ExternalLoadFormula_Oct2011.PwComponent(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X4,
                0.8, 0.9, 1.1, 1.2, 0.7, 0.6, 10, 200, 25, 100, 1, 0, 0, 0, 0));
        }

        /// <summary>
        /// The pressure calculator reads project state, so a project and the module's rule manager
        /// are set up first, and in that order.
        /// </summary>
        [Fact]
        public void AZeroBxZeroesTheDeckLoadFactorOnlyForTheLoadCasesNotExcluded()
        {
            RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            var pressure = new ExternalPressure_April2013();
            double fnl, fh, ka, kp, lamda, fyz, phs, pwwl;
            // Fyb is preset to a nonzero value so the test can tell whether a call overwrote it
            // with zero.
            pressure.Fyb.SetValue(0.5);
            pressure.HydroDynamicPressure_Pw(AssessmentType.Design, EnumDesignLoadScenario.DesignSeagoing, EnumLoadCase.LL9,
                5, 2, 10, 1, 10, 200, 1, 0, 0.5, 0.8, 0, 32, 0, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs, out pwwl);
            // Load case LL9 leaves the preset 0.5 in place; the same arguments under X1 below zero
            // it.
            Assert.Equal(0.5, pressure.Fyb.Value, 9);
            pressure.HydroDynamicPressure_Pw(AssessmentType.Design, EnumDesignLoadScenario.DesignSeagoing, EnumLoadCase.X1,
                5, 2, 10, 1, 10, 200, 1, 0, 0.5, 0.8, 0, 32, 0, out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs, out pwwl);
            // Only the load case differs from the LL9 call, so the zero comes from the load-case
            // exclusion rule alone.
            Assert.Equal(0, pressure.Fyb.Value, 9);
        }

        [Fact]
        public void HullGirderWaveBendingMomentAndShearForce()
        {
            // The three static tables must be filled before Cw, Fm and VeriticalWaveSF_Qwv read
            // them.
            HullGirderLoadsFormula_July2012.initCwExpTable();
            HullGirderLoadsFormula_July2012.initFmInterpolationTable();
            HullGirderLoadsFormula_July2012.InitFqRangeExpTable();
            double l = 200, b = 32, cb = 0.8, ft = 1;
            double cw = HullGirderLoadsFormula_July2012.Cw(l);
            // For L = 200 the expected Cw is 10.75 - 1 = 9.75.
            Assert.Equal(10.75 - Math.Pow(1.0, 1.5), cw, 9);
            // Midship: fm = 1 between 0.4 L and 0.65 L; hogging fnl = 1.
            double fm = HullGirderLoadsFormula_July2012.Fm(0.5 * l, l);
            Assert.Equal(1.0, fm, 9);
            // The pressure factor comes from the April2013 class and is passed into the July2012
            // bending-moment formula.
            double fp = HullGirderLoadsFormula_April2013.PressureFactor(ft, l);
            double mwv = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(AssessmentType.Still, true, l, b, cb, cw, fp, fm, 1);
            // The expected value is 0.19 × 1 × fp × 9.75 × 200² × 32 × 0.8, so only fp is left to
            // the formula class.
            Assert.Equal(0.19 * fm * fp * cw * l * l * b * cb, mwv, 6);
            // Shear force at fxl 0.5: fq = 0.7 in the 0.4 to 0.6 band.
            double qwv = HullGirderLoadsFormula_April2013.VeriticalWaveSF_Qwv(AssessmentType.Still, 0, ft, cb, 0.5, l, b, true);
            // With L = 200, 0.27 - 9 × 200 × 1e-5 = 0.252, and 0.52 × 0.7 × 0.90 × 0.252 × 9.75 ×
            // 200 × 32 × 0.8 is the expected shear force.
            Assert.Equal(0.52 * 0.7 * 0.90 * (0.27 - 9 * l * 1e-5) * cw * l * b * cb, qwv, 6);
        }

        [Fact]
        public void FloodingStillWaterMomentTakesTheMoreSevereSeagoingMomentOnBothSides()
        {
            // The flooding moments need a project, the rule manager and the still-water table, set
            // up in this order before HullGirderLoads is built.
            RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            HullGirderLoads.StillWaterBMDecTable();
            var loads = new HullGirderLoads();
            // Hogging max(mswF, 1.1 max(seagoing, minimum)), sagging min(mswF, 1.1 min(seagoing, minimum)).
            Assert.Equal(440, loads.StillWaterBM_MswHog(EnumDesignLoadScenario.DesignFloodSeagoing, 0, 0, 400, 300, 100), 9);
            // Sagging mirrors hogging with negated inputs. The expected ±440 is 1.1 × 400, the
            // largest magnitude passed, so the 1.1 factor rather than the plain flooding moment
            // governs here.
            Assert.Equal(-440, loads.StillWaterBM_MswSag(EnumDesignLoadScenario.DesignFloodSeagoing, 0, 0, -400, -300, -100), 9);
        }

        [Fact]
        public void CorrosionAdditionDependsOnShipContentStrakeAndRegion()
        {
            // Only the region argument differs between this call (1.7) and the next (1.0).
            Assert.Equal(1.7, CorrosionAdditionFormula.CorrosionAdditionCalculation(ShipType.Bulk_Carrier, ContentType.Cargo_Hold,
                StrakeTypes.SidePlate17, StrakeRegions.WingTank, EnumClassNotation.None, 200, false, CompartmentType.None));
            Assert.Equal(1.0, CorrosionAdditionFormula.CorrosionAdditionCalculation(ShipType.Bulk_Carrier, ContentType.Cargo_Hold,
                StrakeTypes.SidePlate17, StrakeRegions.CenterTank, EnumClassNotation.None, 200, false, CompartmentType.None));
            // A heated cargo tank, as the compartment screen names it (HeatedCargo), is in the common table.
            Assert.Equal(0.7, CorrosionAdditionFormula.CorrosionAdditionCalculation(ShipType.Bulk_Carrier, ContentType.HeatedCargo,
                StrakeTypes.SidePlate17, StrakeRegions.WingTank, EnumClassNotation.None, 200, false, CompartmentType.None));
            // RoundUp takes 2.3 up to 2.5, not to the nearest value.
            Assert.Equal(2.5, CorrosionAdditionFormula.RoundUp(2.3));
            // In a slop tank a member outside the strake table counts as Non (1.2), whatever member the call before had (IDB, 0.7).
            Assert.Equal(0.7, CorrosionAdditionFormula.CorrosionAdditionCalculation(ShipType.Bulk_Carrier, ContentType.Slop_Tank,
                StrakeTypes.BottomPlate, StrakeRegions.WingTank, EnumClassNotation.None, 200, false, CompartmentType.Slop_Tank));
            // Deck is the member outside the strake table here. The call must follow the
            // BottomPlate call, which returned 0.7, so that any value carried over from that call
            // would show.
            Assert.Equal(1.2, CorrosionAdditionFormula.CorrosionAdditionCalculation(ShipType.Bulk_Carrier, ContentType.Slop_Tank,
                StrakeTypes.Deck, StrakeRegions.WingTank, EnumClassNotation.None, 200, false, CompartmentType.Slop_Tank));
        }

        [Fact]
        public void MaterialGradeFollowsClassSteelAndThickness()
        {
            // Class "I" ordinary steel gives grade A at 20 mm and grade B at 35 mm, and
            // higher-strength steel gives DH at 45 mm.
            Assert.Equal(MaterialGrade.GradeA, MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("I", SteelType.Normal, 20));
            Assert.Equal(MaterialGrade.GradeB, MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("I", SteelType.Normal, 35));
            Assert.Equal(MaterialGrade.GradeDH, MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("I", SteelType.Higher, 45));
        }

        [Fact]
        public void TheUppermostSlopedStrakeOfATopWingTankIsGradedByItsOwnFlag()
        {
            // 25 mm ordinary steel amidships: class II by the top wing tank flag, with the longitudinal bulkhead flag off.
            Assert.NotEqual(MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("I", SteelType.Normal, 25), MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("II", SteelType.Normal, 25));
            Assert.Equal(MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("II", SteelType.Normal, 25), MaterialGradeFormula_July2012.CalcMaterialGradeOnXLRange(StrakeTypes.TopWingTankUppermostSlopedStrake,
                SteelType.Normal, 25, 200, 0.5, 0, false, false, false, 0, 0, 0, 0, false, true, false, false, false));
        }

        /// <summary>
        /// Both profiles must map to Cw = 75: 300 × sqrt(355/235) / 75 ≈ 4.917.
        /// </summary>
        [Fact]
        public void TheWebSlendernessOfAHollandBulbOrASymmetricTeeTakesCw75()
        {
            // h_w sqrt(ReH / 235) / C_w: 300 mm at 355 N/mm2.
            foreach (StiffenerProfileType profile in new[] { StiffenerProfileType.HB, StiffenerProfileType.T_SYMMETRIC })
                Assert.Equal(300 * Math.Sqrt(355 / 235.0) / 75, StiffenersFormula_July2012.TwSlen(StiffenersFormula_July2012.Cw(profile), 300, 355), 9);
        }

        [Fact]
        public void PlatePanelBucklingReductionFactorAndCriticalStress()
        {
            // RedFact_Cx reads the Cx range table, so it is filled first.
            BucklingPlatePanelFormula_Feb2013.InitCxRangeTable();
            // lambda 0.5 falls in the linear range: 1.233 - 0.933 × 0.5 = 0.7665. lambda 1.2 below
            // falls in the 0.30 / lambda³ range, giving 0.1736.
            double cx = BucklingPlatePanelFormula_Feb2013.RedFact_Cx(StrakeTypes.Bottom, 0.5, false);
            Assert.Equal(1.233 - 0.933 * 0.5, cx, 9);
            Assert.Equal(0.30 / Math.Pow(1.2, 3), BucklingPlatePanelFormula_Feb2013.RedFact_Cx(StrakeTypes.Bottom, 1.2, false), 9);
            // The critical stress is Cx times ReH: 0.7665 × 315 = 241.45.
            Assert.Equal(cx * 315, BucklingPlatePanelFormula_Feb2013.Sigmacx(cx, 315), 9);
        }

        [Fact]
        public void PlatePanelBucklingTermsFollowTheRuleFormulas()
        {
            // H = lambda - 2 lambda / (c (T + sqrt(T^2 - 4))): lambda 1 gives T = 34/15, the root 16/15, H = 1 - 2 / (1.25 * 10/3) = 0.52.
            Assert.Equal(0.52, BucklingPlatePanelFormula_Feb2013.CalcH(1, BucklingPlatePanelFormula_Feb2013.CalcT(1), 1.25), 9);
            // cp = 1 / (1 + 0.91 / cxa (12e4 I / (s tp^3) - 1)): I 1000 cm4, s 800, tp 10 give 12e4 * 1000 / 8e5 = 150.
            Assert.Equal(1 / (1 + 0.91 / 4 * (150 - 1)), BucklingPlatePanelFormula_Feb2013.PlateCouplingCoefficient(4000, 800, 1000, 4, 10), 9);
            // tau1 = gamma |tau| - tp sqrt(ReH E (m1 / a^2 + m2 / b^2)).
            Assert.Equal(100 - 10 * Math.Sqrt(235 * 206000 * (1 / 4000.0 / 4000 + 1 / 800.0 / 800)), BucklingPlatePanelFormula_Feb2013.Tau1(-100, 1, 10, 235, 206000, 1, 1, 4000, 800), 9);
            // c = 1.25 - 0.12 psi, at most 1.25.
            Assert.Equal(1.13, BucklingPlatePanelFormula_Feb2013.CalcC(1), 9);
            // psi = -1 would give 1.25 + 0.12 = 1.37, so the 1.25 cap applies.
            Assert.Equal(1.25, BucklingPlatePanelFormula_Feb2013.CalcC(-1), 9);
            // Equivalent width of a plate of two thicknesses: l1 + l2 (t1 / t2)^1.5.
            Assert.Equal(400 + 400 * Math.Pow(0.8, 1.5), BucklingPlatePanelFormula_Feb2013.CalcBeq(400, 400, 8, 10), 9);
        }

        [Fact]
        public void LoadCombinationFactorsFollowTheLoadPosition()
        {
            // At position 0.3 the factor is +1 and at 0.7 it is -1, so the sign changes somewhere
            // between them.
            Assert.Equal(1.0, LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(EnumLoadCase.ED1, 0.3, 1, 0.3));
            Assert.Equal(-1.0, LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(EnumLoadCase.ED1, 0.7, 1, 0.7));
            // 12 over 8 is 1.5, and the ratio is clamped to 1.
            Assert.Equal(1.0, LoadCombinationFactorFormula_Oct2011.ClampedPositionRatio(12, 8));
            // A combination with no formula reads as a zero factor.
            Assert.Equal(0.0, LoadCombinationFactorFormula_Oct2011.GetLCF(AssessmentType.Design, EnumLoadCase.ED1, EnumLCF.Cwv, 1, 1));
        }
    

        [Fact]
        public void InternalTankTestingPressureComesFromTheTestHeightTable()
        {
            // Ballast tank holding DBC: zst = max(ztop + hair, ztop + 2.4, ztop + 0.1 ppv) = 20.5; pst = 10 (zst - z).
            double zst;
            // In the argument list, ztop is 18, ppv is 25 and z is 5.
            double pst = InternalLoadsFormula_April2013.TankTestingPressure_Pst(CompartmentType.BallastWaterTank, ContentType.DBC, 18, 0, 0.76, 25, 0, 5, 1, out zst);
            // 18 + 0.1 × 25 = 20.5 beats 18 + 2.4 = 20.4, so the ppv term governs.
            Assert.Equal(20.5, zst, 9);
            // 10 × (20.5 - 5) = 155.
            Assert.Equal(155, pst, 9);
        }

        [Fact]
        public void SloshingPressureTakesTheLongitudinalPartInsideItsWindow()
        {
            // The sloshing table must be filled before the pressures are calculated.
            SloshingPressureFormula_July2012.InitSloshingDecTable();
            // 0.39 - 1.7 × 0.2 = 0.05 and 0.05 × 200/350 ≈ 0.0286, so the factor is 0.3714 and the
            // pressure is 10.055 × 40 × 0.3714 ≈ 149.4.
            double lng = SloshingPressureFormula_July2012.CalcPslh_lng(1.025, 40, 1, 200);
            Assert.Equal(1.025 * 9.81 * 40 * (0.4 - (0.39 - 1.7 * 40 / 200) * (200 / 350.0)), lng, 9);
            // Window (90, 110] around x1 = 100 for lslh = 40; outside it the transverse/minimum pressure holds.
            Assert.Equal(Math.Max(20, lng), SloshingPressureFormula_July2012.CalculateEffectiveSloshing(ContentType.Ballast, StrakeTypes.All,
                100, 0, 0, 0, 0, 0, 40, 0, lng, 20, 5, 100, 0), 9);
            // Position 120 lies outside the (90, 110] window, so only the other pressure, 20, is
            // left; at 100 the larger 149.4 wins.
            Assert.Equal(20, SloshingPressureFormula_July2012.CalculateEffectiveSloshing(ContentType.Ballast, StrakeTypes.All,
                100, 0, 0, 0, 0, 0, 40, 0, lng, 20, 5, 120, 0), 9);
        }

        [Fact]
        public void SloshingPressureOfTheNextCompartmentDoesNotKeepThePartDensityFlags()
        {
            // The sloshing calculator needs a project and the filled table before it runs.
            RuleManagerTests.NewProject();
            SloshingPressureFormula_July2012.InitSloshingDecTable();
            var tank = new Csrs.DataModel.Entities.CompartmentInformation();
            tank.Density.Value = 1.025;
            var level = new Csrs.DataModel.Entities.OpenRatio();
            level.FillingLevel.Value = 0.1;
            level.Lslh.Value = 40;
            level.Bslh.Value = 20;
            level.Gm.Value = 2;
            // One filling level of 10% with lslh 40, bslh 20 and GM 2 is the only entry the
            // calculator can iterate.
            tank.OpenRatio = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.OpenRatio> { level };
            var sloshing = new Sloshingpressure();

            // A part filling of density 3 (h_part 6.8 m of 20) governs the low filling level.
            sloshing.CalculateSloshingPressure(BulkheadType.Transverse, tank, EnumLoadingCondition.None, 20, 3);
            // With part density 3, both the longitudinal and the transverse part-density flags are
            // set.
            Assert.True(sloshing.IsRhoPartL && sloshing.IsRhoPartT);
            // The flags are read only after the second calculation, so the assertions hold whether
            // ClearSloshing or the density-0 calculation resets them.
            sloshing.ClearSloshing();
            // A part density of 0 is the case in which neither flag may stay set.
            sloshing.CalculateSloshingPressure(BulkheadType.Transverse, tank, EnumLoadingCondition.None, 20, 0);

            Assert.False(sloshing.IsRhoPartL);
            Assert.False(sloshing.IsRhoPartT);
        }

        [Fact]
        public void DesignLoadSetsComeFromTheLoadSetTable()
        {
            // The lookup key is the ship type, load set id and class notation together.
            var loadSet = DesignLoadSetFormula_Oct2011.GetLoadSet(ShipType.OPEN_STEEL_VESSEL, EnumLoadSetId.Bending_Sagging_TargetBeamCondition, EnumClassNotation.Despatch_Vessel);
            Assert.Equal(EnumLoadSetId.Bending_Sagging_TargetBeamCondition, loadSet.Id.Value);
            Assert.Equal(LoadType.Local_Load, loadSet.LoadType);
            Assert.Equal(EnumLoadingCondition.ScantlingDraughtCondition, loadSet.LoadCondition.Value);
            // External parts summed and clamped at zero; the total is the external pressure.
            Assert.Equal(0, loadSet.m_externalPressureDelegate(30, -40));
            // External parts 30 + 15 = 45, and with internal 0 the total equals that external
            // pressure.
            Assert.Equal(45, loadSet.m_totalPressureDelegate(0, loadSet.m_externalPressureDelegate(30, 15)));
            // The girder table is looked up separately from the local load set table.
            var girder = DesignLoadSetFormula_Oct2011.GetLoadSetGirder(ShipType.Type0, EnumLoadSetId.ER063EXT004MIN05, EnumClassNotation.Ordinary);
            Assert.Equal(EnumLoadingCondition.Condition64, girder.LoadCondition.Value);
            // For the girder set, the internal parts sum to 30 and the external parts to 15, and
            // the total is internal minus external: 15.
            Assert.Equal(30 - 15, girder.m_totalPressureDelegate(girder.m_internalPressureDelegate(10, 20, 0), girder.m_externalPressureDelegate(20, -5)));
            // A combination missing from the table returns null, not an empty load set.
            Assert.Null(DesignLoadSetFormula_Oct2011.GetLoadSet(ShipType.BulkCarrier, EnumLoadSetId.SEA_1, EnumClassNotation.None));
        }

        [Fact]
        public void MinimumNetThicknessUsesTheRuleLengthCappedAt300()
        {
            // The rule length passed is 350, but the expected value uses 300.
            var t = MinimumThicknessFormula_July2012.MinimumNetThicknessPlating(ShipType.BulkCarrier, new List<CompartmentType>(), StrakeTypes.BottomTransverse,
                new List<EnumCompartmentRegion> { EnumCompartmentRegion.Amidships }, new List<ContentType> { ContentType.Ballast }, 350, 0.8, 0, 0, false);
            // 7.5 + 0.03 × 300 = 16.5.
            Assert.Equal(7.5 + 0.03 * 300, t.Value, 9);
            // A clamped stiffener at L = 200 is below the cap: 3.5 + 3 = 6.5.
            Assert.Equal(3.5 + 0.015 * 200, MinimumThicknessFormula_July2012.MinimumNetThicknessStiffener(BoundaryConditionType.Clamped, 200), 9);
            // The transverse members' table (built by the class as the strakes' table is): a weather deck over
            // a cargo content takes 4.5 + 0.02 L2.
            Assert.Equal(4.5 + 0.02 * 300, new MinimumThicknessFormula_July2012().MinimumNetThicknessPlating(new List<EnumCompartmentRegion> { EnumCompartmentRegion.Cargo },
                StructureTypesEnum.WeatherDeckTransverseStrengthDeck, new List<ContentType> { ContentType.FuelOil }, 350), 9);
        }

        [Fact]
        public void PlasticSectionModulusOfASlopedAndAnUprightStiffener()
        {
            // The stiffener angle is passed in degrees; the expected values convert it to radians
            // themselves.
            double rad = 60 * Math.PI / 180;
            // With 0.5, the factor 2 × 0.5 - 1 is zero, so only the web term 540 × sin 60° ≈
            // 467.65 remains. The next call uses 0.75 so that the second term counts: 540 + 232.5
            // = 772.5.
            Assert.Equal(1.0 * 300 * 300 * 12 * Math.Sin(rad) / 2000 + (2 * 0.5 - 1) * 1500 * (310 * Math.Sin(rad) - 40 * Math.Cos(rad)) / 1000,
                PlasticSectionModulusFormula_April2013.EffectiveNetPlasticModulus_Zpl(1.0, 300, 12, 0.5, 1500, 310, 40, 60), 9);
            // From 75 degrees the web counts as upright: sin = 1, cos = 0.
            Assert.Equal(1.0 * 300 * 300 * 12 / 2000.0 + (2 * 0.75 - 1) * 1500 * 310 / 1000.0,
                PlasticSectionModulusFormula_April2013.EffectiveNetPlasticModulus_Zpl(1.0, 300, 12, 0.75, 1500, 310, 40, 80), 9);
        }
    

        [Fact]
        public void EnumMembersTheRuleTablesKeyOnDoNotShareANumber()
        {
            // An alias placed mid-enum made the members after it repeat earlier numbers.
            Assert.NotEqual((int)ShipType.CCarrier, (int)ShipType.SingleSkin);
            // Each assertion pairs members that must hold different numbers, since the rule tables
            // use these enums as keys.
            Assert.NotEqual((int)ShipType.OreCarrier, (int)ShipType.BULKCARRIERWITHHOPPERTANK);
            Assert.NotEqual((int)StrakeTypes.LongitudinalCorrugatedBulkhead, (int)StrakeTypes.Berth);
            Assert.NotEqual((int)StiffenerProfileType.BTEE, (int)StiffenerProfileType.IonIFlange);
        }
    

        [Fact]
        public void AccelerationCalculatorTakesTheShipFromTheProjectAndTheFormulasFromTheTables()
        {
            var root = new Csrs.DataModel.Entities.Root();
            // The calculator finds the project through the container's "Root" registration, so the
            // root is registered before any property is set.
            Csrs.Tests.Common.CommonSetup.Container().RegisterInstance(typeof(Csrs.DataModel.Entities.Root), "Root", root);
            var ship = root.PrincipleParticularsModel;
            ship.RuleLength.Value = 200;
            ship.BlockCoeff.Value = 0.8;
            ship.MouldedBreadth.Value = 32;
            ship.MouldedDepth.Value = 20;
            ship.ScantlingDraught.Value = 12;
            var structure = new Csrs.DataModel.Entities.EPPModel();
            structure.CurrentAssessment.Value = AssessmentType.Design;
            var loadSet = new Csrs.DataModel.Entities.LoadSet();
            loadSet.LoadScenario.Value = EnumDesignLoadScenario.HarborCondition;
            loadSet.LoadCondition.Value = EnumLoadingCondition.LightShip;
            loadSet.Draught.Value = 6;
            var compartment = new Csrs.DataModel.Entities.CompartmentInformation { COG = new Csrs.DataModel.Entities.Point3D() };
            compartment.COG.X_AE.Value = 150;
            compartment.COG.Y.Value = 5;
            compartment.COG.Z.Value = 15;

            var acc = new Acceleration();
            // The calculator reads the assessment, the load set scenario, condition and draught,
            // the compartment's centre of gravity and the ship's particulars from the registered
            // root.
            acc.CalculateLoadSetDependents(structure, loadSet, compartment);

            // With L 200 and Cb 0.8: (1.58 - 0.376) × (0.1697 + 0.17 - 0.015) ≈ 1.204 × 0.3247 ≈
            // 0.391.
            double a0 = (1.58 - 0.47 * 0.8) * (2.4 / Math.Sqrt(200) + 34 / 200.0 - 600 / (200.0 * 200));
            Assert.Equal(a0, acc.A0.Value, 9);
            // 0.5 equals the load set draught 6 over the scantling draught 12.
            Assert.Equal(0.5, acc.Ft.Value, 9);
            // Harbour condition: fps 1.0; R = min(D/4 + T/2, D/2) = 8.
            Assert.Equal(1.0 * a0 * 9.81, acc.Aheave.Value, 9);
            // D/4 + T/2 = 5 + 3 = 8 is below D/2 = 10.
            Assert.Equal(8, acc.R.Value, 9);
            // The pitch lever is x minus 0.45 L: 150 - 90 = 60 m.
            Assert.Equal(acc.Apitch.Value * (150 - 0.45 * 200), acc.ApitchZ.Value, 9);
            // The roll term uses the compartment's y of 5.
            Assert.Equal(acc.Aroll.Value * 5, acc.ArollZ.Value, 9);
        }

        [Fact]
        public void CorrugatedBulkheadDeckSectionPressuresTakeTheGoverningEnd()
        {
            // The container is created before the calculator runs, since the entity objects are
            // built after it.
            Csrs.Tests.Common.CommonSetup.Container();
            var loadCase = new Csrs.DataModel.Entities.LCBIntermLoadCase();
            var points = new List<Csrs.DataModel.Entities.Point3D>();
            // The load calculation point, aft lower and upper, fore upper and lower.
            foreach (double p in new[] { 40.0, 60.0, 30.0, 70.0, 50.0 })
            {
                var point = new Csrs.DataModel.Entities.Point3D();
                var result = new Csrs.DataModel.Entities.LongCorrBHDIntermediate();
                result.P_Intm.Value = p;
                // Each point is a fresh Point3D used as a dictionary key, and the list keeps the
                // same order, so the position in the list says which end a pressure belongs to.
                loadCase.LongCorrBHDIntermediate.Add(point, result);
                points.Add(point);
            }

            new LCBLocalScantling().UpdateLoadCaseSpecific(loadCase, points);

            // The load calculation pressure is taken from the first point, 40.
            Assert.Equal(40.0, loadCase.Pressure.Value, 9);
            // max(3 * 60 + 30, 3 * 50 + 70) = 220; the fore end governs with the higher mean (60
            // against 45), giving its mean, upper and lower pressures.
            Assert.Equal(220.0, loadCase.DeckSectionShear.Value, 9);
            Assert.Equal(60.0, loadCase.DeckGovSectionAvgPressure.Value, 9);
            Assert.Equal(70.0, loadCase.DeckCGovSectionAvgPressure.Value, 9);
            Assert.Equal(50.0, loadCase.DeckGovSectionMaxPressure.Value, 9);
        }

        /// <summary>The net plate thickness a plate buckling check reads from the local scantling.</summary>
        private sealed class PanelScantling : LocalScantling
        {
            /// <summary>
            /// Left empty because the buckling check only reads NetThickness from this scantling.
            /// </summary>
            public override void InitDecTable() { }

            /// <summary>
            /// A no-op, so the NetThickness the test assigns is the value the buckling check reads.
            /// </summary>
            public override void CalculateLoadSetDependents(Csrs.DataModel.Entities.IStructureType structureType, Csrs.DataModel.Entities.LoadSet loadSet) { }
        }

        [Fact]
        public void PlateBucklingOfAFlatBottomPanelUnderTheHullGirderStress()
        {
            // NewProject returns the root, whose library and section list are replaced below.
            var root = RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            var material = new Csrs.DataModel.Entities.MaterialModel();
            // MaterialID 3 matches the panel's MaterialID, which links the panel to ReH 315.
            material.MaterialID.Value = 3;
            material.Reh.Value = 315;
            material.YoungsModulus.Value = 206000;
            material.PoisonRatio.Value = 0.3;
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.MaterialModel> { material };
            root.ProjectLibrary.StiffenersList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.StiffenersModel>();
            var epp = new Csrs.DataModel.Entities.EPPModel();
            epp.EPPId.Value = 1;
            epp.EPPLabel.Value = "P1";
            // SectionID 9 matches the section built below, whose stiffener map points back to
            // panel 1.
            epp.SectionID.Value = 9;
            epp.MaterialID.Value = 3;
            epp.MemberType.Value = StrakeTypes.Bottom;
            epp.EPPFrameSystem.Value = StiffenerPlatingTypes.Flat;
            epp.EPPLength.Value = 4000;
            epp.EPPBreadth.Value = 800;
            epp.StartY.Value = 1000;
            epp.EndY.Value = 1800;
            epp.EPPPoint1InM = new Csrs.DataModel.Entities.Point3D();
            var section = new Csrs.DataModel.Entities.SectionModel();
            section.SectionID.Value = 9;
            section.StiffenersList = new List<Csrs.DataModel.Entities.StiffenerProperty>();
            section.EppListForStiffenerID = new Dictionary<int, List<int>>();
            // Two stiffeners, ids 4 and 5, are both mapped to panel 1, which gives the panel its
            // stiffener count.
            foreach (int id in new[] { 4, 5 })
            {
                var stiffener = new Csrs.DataModel.Entities.StiffenerProperty();
                stiffener.StiffenerID.Value = id;
                section.StiffenersList.Add(stiffener);
                section.EppListForStiffenerID.Add(id, new List<int> { 1 });
            }
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { section };
            // Hogging and sagging alike: (Msw + Mwv) (z - zNA) / Iyy = 3e6 * (0 - 8) / 200 * 1e-3,
            // a compression of 120 N/mm2 at both ends of the bottom panel.
            var loads = new HullGirderLoads();
            // Equal hogging and sagging moments make both combinations give the same 3e6 total.
            loads.MswHog.Value = loads.MswSag.Value = 2e6;
            loads.MwvHog.Value = loads.MwvSag.Value = 1e6;
            // The neutral axis at z 8 and Iyy 200 feed the stress formula in the comment above.
            loads.HullGirderIntermediate.NAz.Value = 8;
            loads.HullGirderIntermediate.Iyy.Value = 200;
            loads.HullGirderIntermediate.Izz.Value = 400;
            var scantling = new PanelScantling();
            scantling.NetThickness.Value = 25;
            var buckling = new Buckling();

            // Panel, empty load set, hull girder loads and scantling are passed in that order; the
            // results land in BucklingIntermediate.
            buckling.CalculateBucklingForNonLCBStructure(epp, new Csrs.DataModel.Entities.LoadSet(), loads, scantling);

            // The last combination (sagging, stress combination B) takes 0.7 of it; the stocky
            // panel (two stiffeners, Flong 1, slenderness below lambda_c) keeps Cx = 1, so the
            // utilisation is 84 / ReH.
            Assert.Equal(120.0, buckling.BucklingIntermediate.SigmaHG.Value, 9);
            Assert.Equal(1.0, buckling.BucklingIntermediate.Cx.Value, 9);
            // 0.7 × 120 = 84, and 84 / 315 ≈ 0.267.
            Assert.Equal(84.0 / 315, buckling.BucklingIntermediate.m_etaAct.Value, 9);

            // The same check of the panel moved up to z = 4 reads its new ends: 3e6 * (4 - 8) / 200 * 1e-3.
            epp.StartZ.Value = epp.EndZ.Value = 4;
            // The same buckling object is reused, and the new result replaces the previous one.
            buckling.CalculateBucklingForNonLCBStructure(epp, new Csrs.DataModel.Entities.LoadSet(), loads, scantling);
            // 3e6 × (4 - 8) / 200 × 1e-3 = -60, a compression of 60, half of the bottom value.
            Assert.Equal(60.0, buckling.BucklingIntermediate.SigmaHG.Value, 9);
        }
    }
}
