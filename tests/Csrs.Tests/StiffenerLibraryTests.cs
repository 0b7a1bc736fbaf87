using System;
using Csrs.StiffenerLibrary;
using Csrs.StiffenerLibrary.Enumerations;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 020 stiffener library: section properties of a profile alone, gross and net with its
    /// attached plate, the shear-centre inputs, and the geometry kernel queries.
    /// </summary>
    public class StiffenerLibraryTests
    {
        private static double[] Properties(double plateWidth, double plateThickness, double webCorrosion, double plateCorrosion,
            out double[] shearCentre, StiffenerProfileType type = StiffenerProfileType.FLAT, double bulb = 0)
        {
            IInternalApplicationInterface calc = new StiffenerCalculator();
            calc.ClearInputs();
            calc.SetProfileInput(type, 10, 200, bulb, 0, 0, 0, 0, 90);
            calc.SetPlateInput(plateWidth, plateThickness);
            calc.SetCorrosionValues(webCorrosion, 0, plateCorrosion);
            calc.CalculateStiffenerProperties();
            calc.GetStiffenerProperties(out double[] p);
            calc.GetStiffenerShearCenterProperties(out shearCentre);
            return p;
        }

        /// <summary>Web 200 x 10 with a flange 100 x 10 (40 of it to the right, flange angle 90), no plate.</summary>
        private static double[] FlangedProfile(StiffenerProfileType type, double webCorrosion, double flangeCorrosion, double angle,
            out double[] shearCentre)
        {
            IInternalApplicationInterface calc = new StiffenerCalculator();
            calc.ClearInputs();
            calc.SetProfileInput(type, 10, 200, 100, 10, 0, 0, 0, angle, 40, 90);
            calc.SetCorrosionValues(webCorrosion, flangeCorrosion, 0);
            calc.CalculateStiffenerProperties();
            calc.GetStiffenerProperties(out double[] p);
            calc.GetStiffenerShearCenterProperties(out shearCentre);
            return p;
        }

        [Fact]
        public void CorrodedTeeWebReachesTheFlangeCentre()
        {
            // With corrosion the web depth runs to the flange centre (200 less half of tf 10), and
            // the flange, thinned on both faces, gives half its addition back to the web: 1 mm each
            // leaves a web 9 x 195.5 and a flange 99 x 9.
            Assert.Equal((9 * 195.5 + 99 * 9) / 100, FlangedProfile(StiffenerProfileType.BTEE, 1, 1, 90, out _)[0], 6);
            // With 2 mm off the web and 1 mm off the flange the web still gains half the flange's 1 mm.
            Assert.Equal((8 * 195.5 + 99 * 9) / 100, FlangedProfile(StiffenerProfileType.BTEE, 2, 1, 90, out _)[0], 6);
        }

        [Fact]
        public void AngledProfilesTakeTheStiffenerAngleInDegrees()
        {
            // At 80 degrees the 10 degree lean enters the shear-centre web height through tan and cos.
            double tan30 = Math.Tan(Math.PI / 6), tan10 = Math.Tan(Math.PI / 18), cos10 = Math.Cos(Math.PI / 18);
            FlangedProfile(StiffenerProfileType.AOTE, 0, 0, 80, out double[] aote);
            Assert.Equal(10 + 100 * tan10 * tan30 + 50 + cos10 * tan30, aote[0], 6);
            FlangedProfile(StiffenerProfileType.AOFB, 0, 0, 80, out double[] aofb);
            Assert.Equal(200 - (40 + 5 * tan10 * tan30 + 5 + cos10 * tan30), aofb[0], 6);
        }

        [Fact]
        public void FlatBarAloneAndWithItsPlateGrossAndNet()
        {
            // The 200 x 10 bar alone (its area, inertia and centroid are the stiffener screen's test,
            // its section modulus the non-rule one's): its shear-centre inputs, the web height to the
            // flange centre (a flat bar: mid-depth) and no flange.
            Properties(0, 0, 0, 0, out double[] shearCentre);
            Assert.Equal(100, shearCentre[0], 6);
            Assert.Equal(0, shearCentre[1], 6);

            var gross = Properties(500, 12, 0, 0, out _);
            // Bar 200 x 10 on plate 500 x 12 below it: area 20 + 60 cm2.
            Assert.Equal(80, gross[0], 6);
            Assert.Equal((20 * 100 - 60 * 6) / 80.0, gross[4], 6);
            double iy = (10 * 200.0 * 200 * 200 / 12 + 2000 * 79.5 * 79.5 + 500 * 12.0 * 12 * 12 / 12 + 6000 * 26.5 * 26.5) / 1e4;
            Assert.Equal(iy, gross[6], 2);

            // Net: 1 mm off the web thickness (half off its depth), 1 mm off the plate.
            var net = Properties(500, 12, 1, 1, out _);
            Assert.Equal(9 * 199.5 / 100 + 500 * 11 / 100.0, net[0], 6);
            Assert.True(net[6] < gross[6]);
        }

        [Fact]
        public void NetPropertiesAreTheSameOnEveryRead()
        {
            IInternalApplicationInterface calc = new StiffenerCalculator();
            calc.ClearInputs();
            calc.SetProfileInput(StiffenerProfileType.FLAT, 10, 200, 0, 0, 0, 0, 0, 90);
            calc.SetPlateInput(500, 12);
            calc.SetCorrosionValues(0, 0, 1);
            calc.CalculateStiffenerProperties();
            calc.GetStiffenerProperties(out double[] first);
            calc.GetStiffenerProperties(out double[] second);
            Assert.Equal(20 + 500 * 11 / 100.0, first[0], 6);
            Assert.Equal(first, second);
        }

        [Fact]
        public void KernelFindsBreadthAndPolygonSide()
        {
            IEyeshotCalculatorKernel kernel = new StiffenerCalculator();
            kernel.ClearDictionary();
            // Side shell from the bilge (y 10000, z 0) up to the deck (y 16000, z 20000).
            kernel.GetBreadthAtTlcdraft(new double[] { 0, 10000, 0, 0, 16000, 20000 }, out double breadth, 20000, 10000);
            Assert.Equal(13000, breadth, 1);

            Assert.True(kernel.SetVDCalculationPoint(new double[] { 0, 0, 0, 0, 10000, 0 }));
            // The polygon is shared, and another calculator made meanwhile leaves it in place.
            new StiffenerCalculator();
            Assert.True(kernel.IsPointInsidePolygon(5000, 1000));
            Assert.False(kernel.SetVDCalculationPoint(new double[] { 0, 0, 0 }));
        }

        [Fact]
        public void BulbProfileIsTheWebWithItsBulbTriangle()
        {
            // Web 200 x 10 with a 30 mm bulb whose underside slopes at 30 degrees.
            double bulb = 0.5 * 30 * 30 * Math.Tan(Math.PI / 6);
            var p = Properties(0, 0, 0, 0, out _, StiffenerProfileType.HOLB, 30);
            Assert.Equal((2000 + bulb) / 100, p[0], 4);
            Assert.Equal((2000 * 100 + bulb * (200 - 30 * Math.Tan(Math.PI / 6) / 3)) / (2000 + bulb), p[4], 3);

            // With its plate, and net of 1 mm on the web and the plate.
            var gross = Properties(500, 12, 0, 0, out _, StiffenerProfileType.HOLB, 30);
            Assert.Equal((2000 + bulb + 6000) / 100, gross[0], 4);
            var net = Properties(500, 12, 1, 1, out _, StiffenerProfileType.HOLB, 30);
            Assert.Equal((1800 + bulb + 5500) / 100, net[0], 4);
        }
    }
}
