using Csrs.Common.CommonEntities.Enumeration;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 rule engine, the facades the rule manager hands out (IRuleManager.BasicDataInfo ...).
    /// </summary>
    public class RuleManagerTests
    {
        private static BasicData NewBasicData()
        {
            Csrs.Tests.Common.CommonSetup.Container();
            return new BasicData();
        }

        [Fact]
        public void PrincipalParticularsFormulasOfTheBasicData()
        {
            BasicData basicData = NewBasicData();
            // With a rudder stock the rule length is the smaller of 0.97 LWL and DFP + LPP.
            Assert.Equal(194.0, basicData.RuleLength_L(200, 195, true, 2), 9);
            Assert.Equal(197.0, basicData.RuleLength_L(202, 195, false, 2), 9);
            // Cb = displacement / (1.025 L B Tsc), and the moulded displacement is its inverse.
            double cb = basicData.BlockCoefficient_Cb(200, 32, 12, 50000);
            Assert.Equal(50000 / 78720.0, cb, 12);
            Assert.Equal(50000.0, basicData.MouldedDisplacement_Delta(200, 32, 12, cb), 6);
        }

        [Fact]
        public void AWrongRuleLengthGivesItsMessage()
        {
            BasicData basicData = NewBasicData();
            Assert.Equal("L is: 30m outside the rule requirements.", basicData.RuleLength_LCheck(30, ShipType.BulkCarrier));
            Assert.Equal(string.Empty, basicData.RuleLength_LCheck(180, ShipType.BulkCarrier));
            // Mineral carriers accept rule lengths up to 400 m.
            Assert.Equal(string.Empty, basicData.RuleLength_LCheck(300, ShipType.Mineral));
            Assert.Equal("Cb is: 0.9 outside the rule requirements (0.65 to 0.87).", basicData.BlockCoefficient_CbCheck(0.9));
        }
    }
}
