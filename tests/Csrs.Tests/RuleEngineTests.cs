using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 rule engine: rule formula classes (stiffness and proportions, buckling of columns).
    /// </summary>
    public class RuleEngineTests
    {
        [Fact]
        public void StiffnessAndProportionsFormulas()
        {
            var f = new StiffnessAndProportionsFormula_feb2013();
            // b/c * sqrt(ReH/235): 10 * sqrt(940/235) = 20.
            Assert.Equal(20.0, f.NetThicknessOfPlatePanel(800, 80, 940), 9);
            Assert.Equal(0.12 * 1000 * 2 * 200, f.PermissibleLoad(1000, 2, 200), 9);
            Assert.Equal(150.0, f.MinimumElasticCompressiveBucklingStress(300, 200, 150), 9);
        }

        [Fact]
        public void CriticalBucklingStressIsElasticBelowHalfTheYieldStress()
        {
            var f = new StiffnessAndProportionsFormula_feb2013();
            // sigmaE = 470 > 235/2: (1 - 235 / 1880) * 235 = 205.625.
            Assert.Equal(205.625, f.MinimumCriticalBucklingStress(235, 470), 9);
            // sigmaE = 100 <= 235/2: the elastic buckling stress itself (the plastic correction
            // would give 96.9, and a negative stress below sigmaE = 58.75).
            Assert.Equal(100.0, f.MinimumCriticalBucklingStress(235, 100), 9);
            Assert.True(f.MinimumCriticalBucklingStress(235, 50) > 0);
        }

        [Fact]
        public void TorsionalColumnBucklingOfATeeSection()
        {
            var f = new StiffnessAndProportionsFormula_feb2013();
            // Web 200 x 10, flange 100 x 15 (mm); results in cm units.
            Assert.Equal((100 * 3375 + 200 * 1000) / 3e4, f.TSectionVenantMomenttofInertia(100, 15, 200, 10), 9);
            Assert.Equal((1e6 * 3375 + 4 * 8e6 * 1e3) * 1e-6 / 144, f.TSectionWrappingConstant(200, 100, 15, 10), 9);
            Assert.Equal(-200000.0 / 35000, f.TSectionZ0(200, 10, 100, 15), 9);
            // Shear centre on the axis: zeta = 1, and the coupled stress is the smaller of the two.
            Assert.Equal(1.0, f.ShearCentreFactor(500, 0, 0, 35), 12);
            Assert.Equal(200.0, f.ElasticTorsionalColumnBucklingStress(300, 200, 1.0), 9);
            // zeta = 0.75: (500 - sqrt(500^2 - 4 * 0.75 * 200 * 300)) / 1.5 = 156.95, below both.
            Assert.Equal(156.9499126, f.ElasticTorsionalColumnBucklingStress(300, 200, 0.75), 6);
        }
    

        [Fact]
        public void AccelerationsAtTheCentreOfGravityComeFromTheMotionTable()
        {
            // Design assessment: fp is the scenario factor (harbour 1.0, departure 0.8).
            double fp;
            double heave = AccelerationFormula_Oct2011.CalcAccHeave_Aheave(AssessmentType.Design, EnumDesignLoadScenario.HarborCondition, 200, 0.5, 1, out fp);
            Assert.Equal(1.0, fp);
            Assert.Equal(1.0 * 0.5 * 9.81, heave, 9);
            double surge = AccelerationFormula_Oct2011.CalcAccSurge_Asurge(AssessmentType.Design, EnumDesignLoadScenario.DepartureConsumables100, 200, 0.5, 1, out fp);
            Assert.Equal(0.2 * 0.8 * 0.5 * 9.81, surge, 9);
        }

        [Fact]
        public void ExternalPressureHasAHydrostaticAndAWaveComponent()
        {
            // Hydrostatic: rho g (z - tlc).
            Assert.Equal(1.025 * 9.81 * 2, ExternalLoadFormula_Oct2011.PwComponent(1.025, 12, 10), 9);
            // Wave, through the (assessment, load case) table: fps fnl fh ka kp fyz cw sqrt((l0 + lamda - 125) / l).
            double pw = ExternalLoadFormula_Oct2011.PwComponent(AssessmentType.BucklingResistance, EnumLoadCase.X1,
                0.8, 0.9, 1.1, 1.2, 0.7, 0.6, 10, 200, 25, 100, 1, 0, 0, 0, 0);
            Assert.Equal(0.8 * 0.9 * 1.1 * 1.2 * 0.7 * 0.6 * 10 * Math.Sqrt(100.0 / 100), pw, 9);
            // A key the table lacks gives no pressure.
            Assert.Equal(0, ExternalLoadFormula_Oct2011.PwComponent(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X4,
                0.8, 0.9, 1.1, 1.2, 0.7, 0.6, 10, 200, 25, 100, 1, 0, 0, 0, 0));
        }

        [Fact]
        public void HullGirderWaveBendingMomentAndShearForce()
        {
            HullGirderLoadsFormula_July2012.initCwExpTable();
            HullGirderLoadsFormula_July2012.initFmInterpolationTable();
            HullGirderLoadsFormula_July2012.InitFqRangeExpTable();
            double l = 200, b = 32, cb = 0.8, ft = 1;
            double cw = HullGirderLoadsFormula_July2012.Cw(l);
            Assert.Equal(10.75 - Math.Pow(1.0, 1.5), cw, 9);
            // Midship: fm = 1 between 0.4 L and 0.65 L; hogging fnl = 1.
            double fm = HullGirderLoadsFormula_July2012.Fm(0.5 * l, l);
            Assert.Equal(1.0, fm, 9);
            double fp = HullGirderLoadsFormula_April2013.PressureFactor(ft, l);
            double mwv = HullGirderLoadsFormula_July2012.VerticalWaveBM_Mwv(AssessmentType.Still, true, l, b, cb, cw, fp, fm, 1);
            Assert.Equal(0.19 * fm * fp * cw * l * l * b * cb, mwv, 6);
            // Shear force at fxl 0.5: fq = 0.7 in the 0.4 to 0.6 band.
            double qwv = HullGirderLoadsFormula_April2013.VeriticalWaveSF_Qwv(AssessmentType.Still, 0, ft, cb, 0.5, l, b, true);
            Assert.Equal(0.52 * 0.7 * 0.90 * (0.27 - 9 * l * 1e-5) * cw * l * b * cb, qwv, 6);
        }

        [Fact]
        public void CorrosionAdditionDependsOnShipContentStrakeAndRegion()
        {
            Assert.Equal(1.7, CorrosionAdditionFormula.CorrosionAdditionCalculation(ShipType.Bulk_Carrier, ContentType.Cargo_Hold,
                StrakeTypes.SidePlate17, StrakeRegions.WingTank, EnumClassNotation.None, 200, false, CompartmentType.None));
            Assert.Equal(1.0, CorrosionAdditionFormula.CorrosionAdditionCalculation(ShipType.Bulk_Carrier, ContentType.Cargo_Hold,
                StrakeTypes.SidePlate17, StrakeRegions.CenterTank, EnumClassNotation.None, 200, false, CompartmentType.None));
            Assert.Equal(2.5, CorrosionAdditionFormula.RoundUp(2.3));
        }

        [Fact]
        public void MaterialGradeFollowsClassSteelAndThickness()
        {
            Assert.Equal(MaterialGrade.GradeA, MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("I", SteelType.Normal, 20));
            Assert.Equal(MaterialGrade.GradeB, MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("I", SteelType.Normal, 35));
            Assert.Equal(MaterialGrade.GradeDH, MaterialGradeFormula_July2012.CalcMaterialGradeOnThickness("I", SteelType.Higher, 45));
        }

        [Fact]
        public void PlatePanelBucklingReductionFactorAndCriticalStress()
        {
            BucklingPlatePanelFormula_Feb2013.InitCxRangeTable();
            double cx = BucklingPlatePanelFormula_Feb2013.RedFact_Cx(StrakeTypes.Bottom, 0.5, false);
            Assert.Equal(1.233 - 0.933 * 0.5, cx, 9);
            Assert.Equal(0.30 / Math.Pow(1.2, 3), BucklingPlatePanelFormula_Feb2013.RedFact_Cx(StrakeTypes.Bottom, 1.2, false), 9);
            Assert.Equal(cx * 315, BucklingPlatePanelFormula_Feb2013.Sigmacx(cx, 315), 9);
        }

        [Fact]
        public void LoadCombinationFactorsFollowTheLoadPosition()
        {
            LoadCombinationFactorFormula_Oct2011.InitflpDecTable();
            Assert.Equal(1.0, LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(EnumLoadCase.ED1, 0.3, 1, 0.3));
            Assert.Equal(-1.0, LoadCombinationFactorFormula_Oct2011.ComputeLoadPositionFactor(EnumLoadCase.ED1, 0.7, 1, 0.7));
            Assert.Equal(1.0, LoadCombinationFactorFormula_Oct2011.ClampedPositionRatio(12, 8));
            // A combination with no formula reads as a zero factor.
            Assert.Equal(0.0, LoadCombinationFactorFormula_Oct2011.GetLCF(AssessmentType.Design, EnumLoadCase.ED1, EnumLCF.Cwv, 1, 1));
        }
    }
}
