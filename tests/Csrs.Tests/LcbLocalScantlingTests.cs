using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>The local scantling of longitudinal corrugated bulkheads (LCBLocalScantling).</summary>
    public class LcbLocalScantlingTests
    {
        /// <summary>
        /// A design load set of a corrugated longitudinal bulkhead (scg 1000 mm, dcg 800 mm, lcg
        /// 20 m, ReH 315, Tau_eH 180): its load cases give the pressures at the load calculation
        /// point and the bulkhead ends, and the load set the required section modulus and web
        /// thickness over the governing ones.
        /// </summary>
        [Fact]
        public void LoadSetGivesTheRequiredSectionModulusAndShearThicknessOverItsLoadCases()
        {
            Csrs.Tests.Common.CommonSetup.Container();
            var lcb = new StrakeMemberTypeModel();
            lcb.Scg.Value = 1000;
            lcb.DimensionD.Value = 800;
            var bulkhead = new LCBModel();
            bulkhead.Lcg.Value = 20;
            var material = new MaterialModel();
            material.YieldStrength.Value = 315;
            material.TaueH.Value = 180;
            var scantling = new LCBLocalScantling { CurrentLCB = lcb, LcbMdl = bulkhead, Material = material };
            var loadSet = new LCBIntermLoadSet { Loadset = new LoadSet { LoadType = LoadType.Static } };
            // Pressures at the load calculation point, aft lower and upper, fore upper and lower.
            foreach (var pressures in new[] { new[] { 100.0, 200, 50, 60, 180 }, new[] { 120.0, 150, 40, 90, 210 } })
            {
                var loadCase = new LCBIntermLoadCase();
                var points = new List<Point3D>();
                foreach (double p in pressures)
                {
                    var point = new Point3D();
                    var result = new LongCorrBHDIntermediate();
                    result.P_Intm.Value = p;
                    loadCase.LongCorrBHDIntermediate.Add(point, result);
                    points.Add(point);
                }
                scantling.UpdateLoadCaseSpecific(loadCase, points);
                loadSet.LcbIntermLoadCase.Add(loadCase);
            }

            scantling.PreLoadSetCalculation(loadSet.Loadset, loadSet);
            scantling.LoadSetSpecificCalc(loadSet);

            // R = max Pi / Ccb = 120 / 0.75; Pavg 150 (fore end of the second case), 3 Pl + Pu 720.
            Assert.Equal(160.0, loadSet.Ri.Value, 9);
            // Mcg-m = 150 * 1000 * 20² / 24 * 10^-3 = 2500 kNm, Mcg-u = 0.75 of it, Zcg-u = 1000 Mcg-u / (0.75 * 315).
            Assert.Equal(5000.0, loadSet.Mcg_l.Value, 9);
            Assert.Equal(1000.0 * 1875.0 / (0.75 * 315.0), loadSet.Zcg_u.Value, 9);
            // Qcg = 1000 * 20 * 720 / 8 * 10^-3 = 1800 kN; tw-shr = 1000 * 1800 / (800 * 0.75 * 180) = 16.67 mm.
            Assert.Equal(1800.0, loadSet.Qcg.Value, 9);
            Assert.Equal(1000.0 * 1800.0 / (800.0 * 0.75 * 180.0), loadSet.Tw_shr.Value, 9);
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
    }
}
