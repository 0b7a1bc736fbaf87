using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 internal pressures (InternalPressure, CSR Pt 1 Ch 4 Sec 6) as the load set calculators
    /// reach them: StaticPressureCalculator -> Pressure -> InternalPressure's table of pressure rules.
    /// </summary>
    [Collection("Common")]
    public class InternalPressureTests
    {
        /// <summary>A ballast tank from z = 2 m to z = 15 m, 10 m long and 8 m wide.</summary>
        internal static CompartmentInformation BallastTank()
        {
            var tank = new CompartmentInformation();
            tank.ContentType.Value = ContentType.Ballast;
            tank.Density.Value = 1.0;
            tank.ThreeDPoints = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Point3D>();
            foreach (double x in new[] { 100.0, 110.0 })
                foreach (double y in new[] { 4.0, 12.0 })
                    foreach (double z in new[] { 2.0, 15.0 })
                    {
                        var p = new Point3D();
                        p.X.Value = x; p.Y.Value = y; p.Z.Value = z;
                        tank.ThreeDPoints.Add(p);
                    }
            return tank;
        }

        [Fact]
        public void LiquidPressureOfABallastTank_TheHeadToTheAirPipeTopAndTheLoadCasesDynamicPartFromTheLoadPositionTable()
        {
            // The dynamic step sets the accelerations of the load case from the load combination
            // factors, whose load position table (LoadCombinationFactorFormula_Oct2011) nothing built.
            RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            CompartmentInformation tank = BallastTank();
            tank.COG = new Point3D();
            tank.COG.X.Value = 105; tank.COG.Y.Value = 8; tank.COG.Z.Value = 8.5;
            var intermediate = new IntermediatePressure();
            intermediate.Lcp.Z.Value = 5;
            var pressure = new Pressure();
            pressure.IntPressure.SetupInternalPressure(intermediate.Lcp, tank);
            var loadSet = new LoadSet();
            loadSet.IntPressureFlag1.Value = InternalStaticPressureType.Pls;
            loadSet.IntPressureFlag2.Value = InternalDynamicPressureType.Pld;
            loadSet.m_internalPressureDelegate = (pStatic, pDynamic, d0) => System.Math.Max(0, pStatic + pDynamic);
            loadSet.m_externalPressureDelegate = (pStatic, pDynamic) => pStatic + pDynamic;
            loadSet.m_totalPressureDelegate = (pIn, pEx) => pIn - pEx;
            string version = Csrs.Common.AppContext.Instance.RuleVersion.ToString();
            var resolver = Csrs.Common.UnityInitializer.Resolver;
            var dynamic = new DynamicPressureCalculator(tank, resolver.Resolve<LoadCombinationFactor>(version), resolver.Resolve<Acceleration>(version), pressure);
            dynamic.Update(loadSet, EnumLoadCase.HSM_1, resolver.Resolve<HullGirderLoads>(version));

            new StaticPressureCalculator(loadSet, tank, pressure).Calculate(intermediate);
            Assert.Equal("1-4-6/1.2, P_ls", loadSet.PlsCalcMethod);
            dynamic.Calculate(intermediate);

            // P_ls = rho_L g (z_top - z + h_air): rho_L not below 1.025 t/m3, h_air 0.76 m above the
            // tank top when the tank gives no air pipe.
            Assert.Equal(1.025 * 9.81 * (15 + 0.76 - 5), loadSet.IntPressure1.Value, 9);
            Assert.False(double.IsNaN(loadSet.IntPressure2.Value));
            Assert.Equal(System.Math.Max(0, loadSet.IntPressure1.Value + loadSet.IntPressure2.Value), loadSet.InternalPressure.Value, 9);
        }
    }
}
