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

        /// <summary>
        /// A design load set (static pressures, intact) on a corrugated longitudinal bulkhead of a
        /// ballast tank (z 2 to 15 m), through the load set calculator: the static liquid pressure
        /// at each of the five load points gives the load case, and the load set the bending and
        /// shear requirements.
        /// </summary>
        [Fact]
        public void DesignLoadSetOfABulkheadOfABallastTankGivesItsRequiredSectionModulusAndShearThickness()
        {
            RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            CompartmentInformation tank = InternalPressureTests.BallastTank();
            tank.COG = new Point3D();
            tank.COG.X.Value = 105; tank.COG.Y.Value = 8; tank.COG.Z.Value = 8.5;
            var lcb = new StrakeMemberTypeModel();
            lcb.Scg.Value = 1000;
            lcb.DimensionD.Value = 800;
            var bulkhead = new LCBModel();
            bulkhead.Lcg.Value = 13;
            var material = new MaterialModel();
            material.YieldStrength.Value = 315;
            material.TaueH.Value = 180;
            material.YoungsModulus.Value = 206000;
            var scantling = new LCBLocalScantling { CurrentLCB = lcb, LcbMdl = bulkhead, Material = material };
            var bulkheadResults = new LongCorrBHDIntermediate();
            // The load calculation point, aft lower and upper, fore upper and lower.
            foreach (double z in new[] { 5.0, 3.0, 13.0, 12.0, 4.0 })
            {
                var point = new Point3D();
                point.X.Value = 105; point.Y.Value = 4; point.Z.Value = z;
                bulkheadResults.LCPPoints.Add(point);
            }
            var loadSet = new LoadSet { LoadType = LoadType.Design };
            loadSet.IntPressureFlag1.Value = InternalStaticPressureType.Pls;
            loadSet.m_internalPressureDelegate = (pStatic, pDynamic, d0) => System.Math.Max(0, pStatic + pDynamic);
            loadSet.m_externalPressureDelegate = (pStatic, pDynamic) => pStatic + pDynamic;
            loadSet.m_totalPressureDelegate = (pIn, pEx) => pIn - pEx;
            var acceleration = new Acceleration();
            var calculator = new LoadSetLCBCalculator(acceleration, new BulkheadScantling(), lcb, new Pressure(), tank, null, bulkheadResults, scantling);

            loadSet.Accept(calculator);

            // P_ls = 1.025 g (15 + 0.76 - z); R = P(LCP) / Ccb with AC-S 0.75.
            System.Func<double, double> pls = z => 1.025 * 9.81 * (15.76 - z);
            LCBIntermLoadSet result = Assert.Single(bulkheadResults.LcbIntermLoadsets);
            Assert.Equal(pls(5) / 0.75, result.Ri.Value, 9);
            // Qcg = scg lcg (3 Pl + Pu) / 8 10^-3 over the ends: aft 3 P(3) + P(13) governs fore 3 P(4) + P(12).
            double qcg = 1000 * 13 * (3 * pls(3) + pls(13)) / 8 * 1e-3;
            Assert.Equal(qcg, result.Qcg.Value, 9);
            Assert.Equal(1000 * qcg / (800 * 0.75 * 180), result.Tw_shr.Value, 9);
            // Mcg-m = Pavg scg lcg² / 24 10^-3 with the aft end's mean pressure; Zcg-u = 1000 (0.75 Mcg-m) / (0.75 ReH).
            double mcgMiddle = (pls(3) + pls(13)) / 2 * 1000 * 13 * 13 / 24 * 1e-3;
            Assert.Equal(1000 * 0.75 * mcgMiddle / (0.75 * 315), result.Zcg_u.Value, 9);

            // The flange (bf 600 mm, tf 15 mm): beta = 40 sqrt(315 / 206000), Ce = 2.25 / beta - 1.25 / beta²;
            // the section modulus at mid-length takes Cs-cg = 0.75 Ce.
            scantling.LngCorrBhdInterm = bulkheadResults;
            var flange = new LCBFlangeParameters();
            flange.Bf.Value = 600;
            scantling.CalculateSectionModulus(flange, 15);
            double beta = 40 * System.Math.Sqrt(315.0 / 206000.0);
            double ce = 2.25 / beta - 1.25 / (beta * beta);
            Assert.Equal(1000 * mcgMiddle / (0.75 * ce * 315), result.Zcg_m.Value, 9);
            Assert.Same(result, flange.GoverningLoadSet_m);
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
