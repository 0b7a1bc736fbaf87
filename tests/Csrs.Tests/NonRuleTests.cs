using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 013 non-rule calculations: range expression tables, linear interpolation tables and the
    /// geometry helpers the rule formulas look values up in.
    /// </summary>
    public class NonRuleTests
    {
        private delegate double Formula(double x);

        [Fact]
        public void RangeTablePicksTheRangeWhoseMinimumIsBelowTheValue()
        {
            var table = new RangeExpressionTable<double, Formula>();
            table.SetRange(0, 100, x => 1.0);
            table.SetRange(100, 300, x => 2.0 * x);
            table.SetRange(300, 500, x => 3.0);

            Assert.Equal(1.0, table.LookUp(50.0)(50.0));
            Assert.Equal(2.0 * 100, table.LookUp(100.0)(100.0));
            Assert.Equal(3.0, table.LookUp(1000.0)(1000.0));
            // Below the first minimum the first range applies.
            Assert.Equal(1.0, table.LookUp(-5.0)(-5.0));
        }

        [Fact]
        public void MinMaxRangeTableUsesLowerExclusiveUpperInclusiveBounds()
        {
            var table = new RangeExpressionTable<double, double, Formula>();
            table.SetRange(c1 => 0.0, c2 => c2, x => 10.0);
            table.SetRange(c1 => c1, c2 => 1000.0, x => 20.0);

            // c1 = c2 = 50: (0, 50] gives 10, (50, 1000] gives 20.
            Assert.Equal(10.0, table.LookUp(50.0, 50.0, 50.0)(0));
            Assert.Equal(20.0, table.LookUp(50.1, 50.0, 50.0)(0));
            Assert.Null(table.LookUp(0.0, 50.0, 50.0));
        }

        [Fact]
        public void LinearInterpolationBetweenAndAtPoints()
        {
            var table = new LinearInterpolation();
            table.SetXYValue(0.0, 0.0);
            table.SetXYValue(0.4, 1.0);
            table.SetXYValue(1.0, 1.0);
            table.SetXYValue(0.1, 5.0, true);

            Assert.Equal(0.625, table.LookUp(0.25), 9);     // 0.25 * 1.0 / 0.4
            Assert.Equal(1.0, table.LookUp(0.4), 9);
            Assert.Equal(5.0, table.LookUp(0.05), 9);      // below-range value
        }

        [Fact]
        public void GenericInterpolationEvaluatesItsFormulas()
        {
            var t = new LinearInterpolation<double, double, double>();
            t.SetXYValue(l => 0.0, (a, b, c) => a);
            t.SetXYValue(l => l, (a, b, c) => a + b + c);

            // Between x = 0 (y = 2) and x = 10 (y = 2 + 3 + 5 = 10): at 2.5, 2 + 0.25 * 8 = 4.
            Assert.Equal(4.0, t.LookUp(2.5, 10.0, 2.0, 3.0, 5.0), 9);
            Assert.Equal(10.0, t.LookUp(10.0, 10.0, 2.0, 3.0, 5.0), 9);
        }

        [Fact]
        public void TablesFilledAndReadInTheRuleFormulasFormsGiveTheSameValues()
        {
            // As the material grade and buckling formulas fill their tables: rows split at 20 and 30.
            var table = new RangeExpressionTable<double, Formula>();
            table.AddRangeValueToTable(0, 20, t => 1.0);
            table.addRangeExpression(20.01, 30, t => 2.0);
            table.Add(30.01, 50, t => t / 10);

            Assert.Equal(1.0, table[15.0](15.0));
            Assert.Equal(2.0, table.GetValueForKey(25.0)(25.0));
            Assert.Equal(4.0, table.retreive(40.0)(40.0), 9);

            var points = new LinearInterpolation();
            points.AddPointsFxY(0.5, 0.0);
            points.AddPointsFxY(1.0, 1.0);
            Assert.Equal(0.5, points.LookUp(0.75), 9);   // halfway between (0.5, 0) and (1, 1)
        }

        [Fact]
        public void GeometryHelpersRoundAndConvert()
        {
            Assert.Equal(3.0, GeometryMath.RoundOff(3.2));
            Assert.Equal(3.5, GeometryMath.RoundOff(3.3));
            Assert.Equal(4.0, GeometryMath.RoundOff(3.8));
            Assert.Equal(System.Math.PI / 2, GeometryMath.ToRadian(90), 12);
            Assert.Equal(0.0, RuleDataValidator.ValidateResult(1.0 / 0.0));
            Assert.Equal(0.0, RuleDataValidator.ValidateResult(double.NaN));
            Assert.Equal(2.5, RuleDataValidator.ValidateResult(2.5));
        }

        [Fact]
        public void EffectiveShearAndBendingSpans()
        {
            var spans = new Effective_BendAndShear_Span_Formula_April2013();
            var g = new Coordinate { X = 5, Y = 5 };
            var p5 = new Coordinate { X = 0, Y = 0 };
            var p7 = new Coordinate { X = 3, Y = 4 };
            var p8 = new Coordinate { X = 0, Y = 1 };

            // G inside the bracket box: the span is |p7 - p5| = 5 (within t1 and t2).
            Assert.Equal(5.0, spans.CalculateShearSpan(2, 0, 0, 10, 10, g, p5, p7, p8, 2, 8), 9);
            // No radius: min(t2, 1.5 t1).
            Assert.Equal(3.0, spans.CalculateShearSpan(0, 0, 0, 10, 10, g, p5, p7, p8, 2, 8), 9);
            // HSpan between F2 and Xend: the distance of the two points; below F2: D2.
            Assert.Equal(5.0, spans.CalculateBendingSpan(0, 0, 4, 1, p7, p5, 9, 0, 2, 10), 9);
            Assert.Equal(9.0, spans.CalculateBendingSpan(0, 0, 1, 1, p7, p5, 9, 0, 2, 10), 9);
        }

        [Fact]
        public void BetaDashComesFromTheDirectionTableAndIsZeroForShellAndDeckPlating()
        {
            var spans = new Effective_BendAndShear_Span_Formula_April2013();

            // l = 2 beyond s = 1.5: acos(s / l), negative for transverse, sign flipped aft of mid-span.
            Assert.Equal(-Math.Acos(0.75), spans.CalculateBetaDash(0.7, 2, 1.5, StrakeTypes.None, EnumDirection.Transverse), 12);
            Assert.Equal(-Math.Acos(0.75), spans.CalculateBetaDash(0.3, 2, 1.5, StrakeTypes.None, EnumDirection.Longitudinal), 12);
            Assert.Equal(0.0, spans.CalculateBetaDash(0.7, 2, 1.5, StrakeTypes.DeckPlatingCalc, EnumDirection.Transverse));
            Assert.Equal(0.0, spans.CalculateBetaDash(0.7, 1.5, 1.5, StrakeTypes.None, EnumDirection.Transverse));
        }
    }
}
