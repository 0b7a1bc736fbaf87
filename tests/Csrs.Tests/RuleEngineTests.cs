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
    }
}
