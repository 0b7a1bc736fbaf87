using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>The local scantling of longitudinal corrugated bulkheads (LCBLocalScantling).</summary>
    [Collection("Common")]
    public class LcbLocalScantlingTests
    {
        /// <summary>The local scantling the pressure calculators take their load point from.</summary>
        internal sealed class BulkheadScantling : LocalScantling
        {
            public override void InitDecTable() { }

            public override void CalculateLoadSetDependents(IStructureType structureType, LoadSet loadSet) { }
        }

        [Fact]
        public void PermissibleStressCoefficientsFollowTheLoadSetsAcceptanceCriteria()
        {
            Csrs.Tests.Common.CommonSetup.Container();
            var scantling = new LCBLocalScantling();
            var staticSet = new LCBIntermLoadSet();
            var dynamicSet = new LCBIntermLoadSet();

            scantling.PreLoadSetCalculation(new LoadSet { LoadType = LoadType.Static }, staticSet);
            scantling.PreLoadSetCalculation(new LoadSet { LoadType = LoadType.StaticPlusDynamic }, dynamicSet);

            // AC-S: 0.75 each; AC-SD: 0.90 each; the lower and upper bending coefficients match.
            Assert.Equal(new[] { 0.75, 0.75, 0.75, 0.75 }, new[] { staticSet.Ccb.Value, staticSet.Cs_cg_l.Value, staticSet.Cs_cg_u.Value, staticSet.Ct_cg.Value });
            Assert.Equal(new[] { 0.90, 0.90, 0.90, 0.90 }, new[] { dynamicSet.Ccb.Value, dynamicSet.Cs_cg_l.Value, dynamicSet.Cs_cg_u.Value, dynamicSet.Ct_cg.Value });
        }
            [Fact]
        public void UnitCorrugationSectionTakesTheSlopedWebBreadthAndTheOfferedWebThickness()
        {
            Csrs.Tests.Common.CommonSetup.Container();
            // Flanges a1 = a2 = 600 mm, projected web c = 300 mm, depth d = 400 mm, web thickness 15 mm.
            var lcb = new StrakeMemberTypeModel();
            lcb.DimensionA1.Value = 600; lcb.DimensionA2.Value = 600; lcb.DimensionC.Value = 300; lcb.DimensionD.Value = 400;
            lcb.WebThickness.Value = 15;
            var scantling = new LCBLocalScantling { CurrentLCB = lcb };

            scantling.Calculate();

            Assert.Equal(500, scantling.Scantling.Web.Breadth.Value.Value, 9);
            // Symmetric section: I = 2 (600 15) 200² + 500 15 400² / 12, Z = I / 200 mm, in cm3.
            Assert.Equal((2 * 600 * 15 * 200.0 * 200 + 500 * 15 * 400.0 * 400 / 12) / 200 / 1000, scantling.Scantling.SectionModulus.Value, 9);
        }
    }
}
