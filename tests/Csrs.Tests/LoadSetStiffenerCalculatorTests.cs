using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// A stiffener under one load set through LoadSetStiffenerCalculator (017): a bottom longitudinal (T 400 x 20,
    /// spacing 800 mm, span 4 m) in a ballast tank from z 2 to 15 m under a static load set.
    /// </summary>
    [Collection("Common")]
    public class LoadSetStiffenerCalculatorTests
    {
        [Fact]
        public void AStaticLoadSetOnABallastTankStiffenerGivesItsRequiredSectionModulus()
        {
            StiffenerProperty stiffener = LocalScantlingStiffenerCalculatorTests.BottomLongitudinal(StiffenerProfileType.T);
            StiffenersModel profile = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectLibrary.StiffenersList[0];
            profile.DW.Value = 400;
            profile.TF.Value = 20;
            stiffener.Angle.Value = 90;
            stiffener.CurrentStiffenerOrientation.Value = StiffenerOrientationType.HorizontalStiffener;
            stiffener.BendingCapacity.Value = 100;
            stiffener.Lbdg.Value = 4;
            stiffener.Lshr.Value = 4;
            stiffener.Lcp = new Point3D();
            stiffener.Lcp.X.Value = 105; stiffener.Lcp.Y.Value = 6; stiffener.Lcp.Z.Value = 5;
            CompartmentInformation tank = InternalPressureTests.BallastTank();
            var pressure = new Pressure();
            pressure.IntPressure.SetupInternalPressure(stiffener.Lcp, tank);
            var loadSet = new LoadSet { LoadType = LoadType.Static };
            loadSet.Id.Value = EnumLoadSetId.Loadcase1;
            loadSet.LoadScenario.Value = EnumDesignLoadScenario.OperationalConditionForStiffeners;
            loadSet.ForceFlag = ForceType.None;
            loadSet.IntPressureFlag1.Value = InternalStaticPressureType.Pls;
            loadSet.m_internalPressureDelegate = (pStatic, pDynamic, d0) => Math.Max(0, pStatic + pDynamic);
            loadSet.m_externalPressureDelegate = (pStatic, pDynamic) => pStatic + pDynamic;
            loadSet.m_totalPressureDelegate = (pIn, pEx) => pIn - pEx;
            var scantling = Unity.UnityContainerExtensions.Resolve<StiffenerLocalScantling>(ContainerConfiguration.Container, EnumRuleVersions.BV_Common.ToString());
            var results = new StiffenerIntermediate();
            scantling.InitializeIntermediate(results);
            var hullGirder = new HullGirderLoads();
            // No design bending moments: the hull girder stresses are nil.
            hullGirder.DesignBM = new System.Collections.Generic.Dictionary<EnumDesignLoadScenario, TotalBMItem>();
            hullGirder.HullGirderIntermediate.NAz.Value = 8;
            hullGirder.HullGirderIntermediate.Iyy.Value = 100;
            hullGirder.HullGirderIntermediate.Izz.Value = 200;
            var calculator = new LoadSetStiffenerCalculator(null, hullGirder, new Acceleration(), scantling, stiffener, pressure, tank, new LoadSetApplicability(), results);

            loadSet.Accept(calculator);

            // The static liquid pressure at the load point (z 5 m): P_ls = 1.025 g (15 + 0.76 - z).
            IntermediateLoadSet result = Assert.Single(results.LoadSets);
            double p = 1.025 * 9.81 * (15 + 0.76 - 5);
            Assert.Equal(p, result.CurrentLoadSet.TotalPressure.Value, 9);
            // Z = P s l^2 / (fbdg Chi Cs ReH), fbdg 12 (horizontal), Chi 1, Cs = Cs-max 0.9 without hull girder stress;
            // the T profile is symmetric, so f_u is 1.
            Assert.Equal(p * 800 * 4 * 4 / (12 * 0.9 * 315), result.CurrentLocalScantling.SectionModulus.Value, 6);
            Assert.Equal(result.CurrentLocalScantling.SectionModulus.Value, results.ZNet.Value, 9);
        }
    }
}
