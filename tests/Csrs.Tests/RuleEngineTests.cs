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
    }
}
