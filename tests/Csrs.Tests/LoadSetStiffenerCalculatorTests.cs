using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// A stiffener under one load set through LoadSetStiffenerCalculator (017): a bottom longitudinal (T 400 x 20,
    /// spacing 800 mm, span 4 m) in a ballast tank from z 2 to 15 m, its load point at z 5 m.
    /// </summary>
    [Collection("Common")]
    public class LoadSetStiffenerCalculatorTests
    {
        /// <summary>The static liquid pressure at the load point: P_ls = 1.025 g (15 + 0.76 - z).</summary>
        private const double Pls = 1.025 * 9.81 * (15 + 0.76 - 5);

        /// <summary>Runs a pressure load set (static P_ls, dynamic P_ld) of the given type, as setUp leaves it; the stiffener's results.</summary>
        private static StiffenerIntermediate Calculate(LoadType loadType, Action<LoadSet> setUp = null)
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
            tank.COG = new Point3D();
            tank.COG.X.Value = 105; tank.COG.Y.Value = 8; tank.COG.Z.Value = 8.5;
            var pressure = new Pressure();
            pressure.IntPressure.SetupInternalPressure(stiffener.Lcp, tank);
            var loadSet = new LoadSet { LoadType = loadType };
            loadSet.Id.Value = EnumLoadSetId.Loadcase1;
            loadSet.LoadScenario.Value = EnumDesignLoadScenario.OperationalConditionForStiffeners;
            loadSet.LoadCondition.Value = EnumLoadingCondition.LightShip;
            loadSet.ForceFlag = ForceType.None;
            loadSet.IntPressureFlag1.Value = InternalStaticPressureType.Pls;
            loadSet.IntPressureFlag2.Value = InternalDynamicPressureType.Pld;
            loadSet.m_internalPressureDelegate = (pStatic, pDynamic, d0) => Math.Max(0, pStatic + pDynamic);
            loadSet.m_externalPressureDelegate = (pStatic, pDynamic) => pStatic + pDynamic;
            loadSet.m_totalPressureDelegate = (pIn, pEx) => pIn - pEx;
            setUp?.Invoke(loadSet);
            var scantling = Unity.UnityContainerExtensions.Resolve<StiffenerLocalScantling>(ContainerConfiguration.Container, EnumRuleVersions.BV_Common.ToString());
            var results = new StiffenerIntermediate();
            scantling.InitializeIntermediate(results);
            string version = Csrs.Common.AppContext.Instance.RuleVersion.ToString();
            var hullGirder = UnityInitializer.Resolver.Resolve<HullGirderLoads>(version);
            // No design bending moments: the hull girder stresses are nil.
            hullGirder.DesignBM = new System.Collections.Generic.Dictionary<EnumDesignLoadScenario, TotalBMItem>();
            hullGirder.HullGirderIntermediate.NAz.Value = 8;
            hullGirder.HullGirderIntermediate.Iyy.Value = 100;
            hullGirder.HullGirderIntermediate.Izz.Value = 200;
            var calculator = new LoadSetStiffenerCalculator(UnityInitializer.Resolver.Resolve<LoadCombinationFactor>(version), hullGirder,
                UnityInitializer.Resolver.Resolve<Acceleration>(version), scantling, stiffener, pressure, tank, new LoadSetApplicability(), results);

            loadSet.Accept(calculator);
            return results;
        }

        [Fact]
        public void AStaticLoadSetOnABallastTankStiffenerGivesItsRequiredSectionModulus()
        {
            StiffenerIntermediate results = Calculate(LoadType.Static);

            IntermediateLoadSet result = Assert.Single(results.LoadSets);
            Assert.Equal(Pls, result.CurrentLoadSet.TotalPressure.Value, 9);
            // Z = P s l^2 / (fbdg Chi Cs ReH), fbdg 12 (horizontal), Chi 1, Cs = Cs-max 0.9 without hull girder stress;
            // the T profile is symmetric, so f_u is 1.
            Assert.Equal(Pls * 800 * 4 * 4 / (12 * 0.9 * 315), result.CurrentLocalScantling.SectionModulus.Value, 6);
            Assert.Equal(result.CurrentLocalScantling.SectionModulus.Value, results.ZNet.Value, 9);
        }

        [Fact]
        public void ADynamicLoadSetRunsOncePerDynamicLoadCase()
        {
            StiffenerIntermediate results = Calculate(LoadType.Dynamic);

            // One intermediate load set per equivalent design wave (EnumLoadCase also names the formulas' and
            // entities' cases, which are no load cases), each with the static plus the dynamic pressure.
            Assert.Equal(DynamicLoadCases.All.Select(c => c.ToString()), results.LoadSets.Select(r => r.LoadCase.Value.ToString()));
            Assert.All(results.LoadSets, r =>
            {
                Assert.Equal(Pls + r.CurrentLoadSet.IntPressure2.Value, r.CurrentLoadSet.TotalPressure.Value, 9);
                Assert.Equal(r.CurrentLoadSet.TotalPressure.Value * 800 * 4 * 4 / (12 * 0.9 * 315), r.CurrentLocalScantling.SectionModulus.Value, 6);
            });
        }

        [Fact]
        public void ADynamicConcentratedLoadSetTakesItsStaticForceFromTheDeckLoad()
        {
            LoadSet loadSet = null;
            Calculate(LoadType.Dynamic, l =>
            {
                // A locally distributed deck load of 50.4 on the stiffener's section (4).
                var deckLoad = new DeckLoad();
                deckLoad.LoadType.Value = DeckLoadType.LocallyDistributed;
                deckLoad.LoadValue.Value = 50.4;
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DeckLoadingModel.DeckLoadColl =
                    new DeckLoadListCollection { { 4, new Csrs.Common.StructuralObjects.ObservableCollectionExtention<DeckLoad> { deckLoad } } };
                l.ForceFlag = ForceType.ConcentratedLoadStatic | ForceType.ConcentratedLoadDynamic;
                loadSet = l;
            });

            // The static force is the deck load rounded (Fu-s = 50). The accelerations are nil here, so the dynamic force
            // scaled from it is nil and the total is the static force.
            Assert.Equal(50, loadSet.Force1.Value, 9);
            Assert.Equal(0, loadSet.Force2.Value, 9);
            Assert.Equal(50, loadSet.TotalForce.Value, 9);
        }
    }
}
