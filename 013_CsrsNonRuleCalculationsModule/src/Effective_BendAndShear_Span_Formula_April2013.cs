/*
 * Turns plating and stiffener corner coordinates into a shear span and a bending span.
 * CalculateBetaDash looks up a per-direction angle formula in a static table that the constructor
 * fills, and CalculateAlphaDash is fixed at zero. These angles feed the CalcX*Dash projections and
 * the D and F dash sums. Each CalcEq* member returns a straight line as a QuadraticEquation triple
 * of the form A·x + B·y = C, which SolveEquationPOI can intersect with another line. The
 * CalcConst*, CalcDelta, CalcX1 and CalcX2 members intersect a line with a circle of radius r
 * through a quadratic.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Csrs.StiffenerLibrary;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.DataModelEntities;
using Csrs.Common.StructuralObjects;
using Microsoft.Practices.Unity;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// This library class is used to calculate the shear span and bending span for aspect ratio and critical shear buckling coefficient
    /// Original Reference: ECSC Final Report EUR 16451 EN Axially Compressed Stiffened Cylindrical Panels
    /// Commission of the European COmmunities
    /// https://publications.europa.eu/en/publication-detail/-/publication/f92cc3a5-aca1-40b5-a7e9-313a9c515c90/language-en/format-PDF/source-80053946
    /// Deck plating - Shear & Bending SPan Equation - Appendix J
    /// Longitudinal Stiffener WebPlating - Shear Buckling Coefficient - Appendix F
    /// </summary>
    public class Effective_BendAndShear_Span_Formula_April2013
    {
        /// <summary>
        /// Shape of the beta formulas held in the table: l and s go in, and an angle in radians
        /// comes out.
        /// </summary>
        private delegate double BetaDelegate(double l, double s);

        /// <summary>
        /// Static, so all instances share it; it stays null until the first constructor call, and
        /// until then CalculateBetaDash falls back to 0.
        /// </summary>
        static ConcurrentDecisionTable<EnumDirection, BetaDelegate> sm_betaDecTable;
        public Effective_BendAndShear_Span_Formula_April2013()
        {
            initBetaDecTable();
        }

        static void initBetaDecTable()
        {
            // Lazy initialisation with no lock: two threads can both see null and each build a
            // table. The constructor calls it.
            if (sm_betaDecTable == null)
            {
                sm_betaDecTable = new ConcurrentDecisionTable<EnumDirection, BetaDelegate>();

                // Transverse is the negated longitudinal formula. For l = 3, s = 4: s/2 = 2 < 3 <
                // 4, so the result is −acos(4/6) ≈ −0.8411 rad. l equal to s matches none of the
                // ranges and gives 0.
                sm_betaDecTable.TryAdd(EnumDirection.Transverse, (l, s) =>
                {
                    return l <= s / 2 ? 0 :
                           (l > s / 2 && l < s) ? -Math.Acos(s / 2 / l) :
                           (l > s) ? -Math.Acos(s / l) : 0;

                });

                // For positive s the Acos argument stays inside (0.5, 1) for s/2 < l < s and
                // inside (0, 1) for l > s, so Math.Acos always gets a value in its domain.
                sm_betaDecTable.TryAdd(EnumDirection.Longitudinal, (l, s) =>
                {
                    return l <= s / 2 ? 0 :
                           (l > s / 2 && l < s) ? Math.Acos(s / 2 / l) :
                           (l > s) ? Math.Acos(s / l) : 0;

                });
            }
        }

        /// <summary>
        /// Math trig functions take radians; for example, 180 becomes π.
        /// </summary>
        private static double DegreesToRadians(double degrees)
        {
            return degrees * Math.PI / 180.0;
        }

        /// <summary>
        /// Dividing by cos(betaDash) leaves HS2 unchanged at betaDash 0 and scales it by 1.5 at ≈
        /// 0.8411 rad (cos ≈ 0.667). Near π/2 the result grows without bound.
        /// </summary>
        public double CalculateHS2(double HS2, double betaDash)
        {
            return HS2 / Math.Cos(betaDash);
        }

        /// <summary>
        /// Treats the chord m_slope and two sides of length r as a triangle: c_slope is its
        /// semi-perimeter, and O1D is twice Heron's area over the chord, i.e. the apex height above
        /// the chord. Gama is π minus asin(O1D/r) minus asin(x10/m_slope).
        /// </summary>
        public Coordinate ArcCentre(double d1, double d2, double f1, double f2, double r)
        {
            Coordinate coordinate10 = new Coordinate();

            double m_slope = 0.0;

            double c_slope = 0.0;
            double O1D = 0.0;

            double Alpha1 = 0.0;
            double Beta1 = 0.0;
            double Gama = 0.0;

            double x10 = d1 - f2;
            double y10 = d2 - f1;

            m_slope = Math.Sqrt(Math.Pow(x10, 2) + Math.Pow(y10, 2));
            c_slope = 0.5 * (m_slope + (2 * r));
            // c_slope − m_slope equals r − m_slope/2, so a chord longer than 2r makes the root
            // argument negative and O1D NaN. Example: x10 = 3, y10 = 4, r = 5 gives m_slope 5,
            // c_slope 7.5, O1D ≈ 4.33, Beta1 = 60°, Alpha1 ≈ 0.6435 and Gama ≈ 1.4509 rad.
            O1D = (2 * Math.Sqrt(c_slope * (c_slope - m_slope) * ((c_slope - r) * (c_slope - r)))) / m_slope;

            Alpha1 = Math.Asin(x10 / m_slope);

            Beta1 = Math.Asin(O1D / r);
            Gama = DegreesToRadians(180.0) - Beta1 - Alpha1;

            coordinate10.X = d2 + (r * Math.Cos(Gama));
            coordinate10.Y = f2 + (r * Math.Sin(Gama));

            DebugHelper.Write(string.Format("AB: {0}, slope s: {1}, O1D: {2}, Alpha1: {3}, Beta1:{4}, Gama:{5}", m_slope, c_slope, O1D, Alpha1, Beta1, Gama), EnumCategory.Generic, EnumPriority.Default);
            DebugHelper.Write(string.Format("X01: {0}, Y01: {1}", coordinate10.X, coordinate10.Y), EnumCategory.Generic, EnumPriority.Default);
            return coordinate10;
        }

        /// <summary>
        /// Takes the point-distance route only when R is non-zero and G lies strictly inside F1
        /// &lt; X &lt; D2, F2 &lt; Y &lt; D1. Otherwise the result is the smaller of 1.5·t1 and t2.
        /// </summary>
        public double CalculateShearSpan(double R, double F1, double F2, double D1, double D2,
                           Coordinate coordinateG, Coordinate coordinate5, Coordinate coordinate7, Coordinate coordinate8,
                            double t1, double t2)
        {

            double ShearSpan = 0.0;

            if (R != 0 && F1 < coordinateG.X && coordinateG.X < D2 && F2 < coordinateG.Y && coordinateG.Y < D1)
            {

                // Measures the distances from point 5 to points 8 and 7. The first test that
                // passes decides the result: ShSp1T > t1 gives 1.5·t1, ShSp1L > t2 gives t2, and
                // otherwise ShSp1L is used.
                double ShSp1T = Math.Sqrt(Math.Pow(coordinate8.X - coordinate5.X, 2) + Math.Pow(coordinate8.Y - coordinate5.Y, 2));
                double ShSp1L = Math.Sqrt(Math.Pow(coordinate7.X - coordinate5.X, 2) + Math.Pow(coordinate7.Y - coordinate5.Y, 2));

                if (ShSp1T > t1)
                {
                    ShearSpan = 1.5 * t1;
                }
                else if (ShSp1L > t2)
                {
                    ShearSpan = t2;
                }
                else
                {
                    ShearSpan = ShSp1L;
                }
            }
            else
            {
                // Example: t1 = 10 and t2 = 20 give 15, while t2 = 12 gives 12.
                if (t2 > 1.5 * t1)
                {
                    ShearSpan = 1.5 * t1;
                }
                else
                {
                    ShearSpan = t2;
                }
            }
            return ShearSpan;
        }

        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, a span is computed when both angles are
        /// non-positive or when HSpan is at most m1. In every other case the result stays 0.
        /// </summary>
        public double CalculateBendingSpan(double alpha, double beta, double HSpan, double m1,
                                           Coordinate coordinate13_18, Coordinate coordinate6_14,
                                           double D2, double F1, double F2, double Xend)
        {

            double BendingSpan = 0.0;
            if (alpha <= 0.0 && beta <= 0.0 || HSpan <= m1)
            {
                // An HSpan below F2 returns D2, and one at or past Xend returns 0; in between, the
                // span is the distance between the two points. A NaN HSpan fails all three tests
                // and yields 0.
                if (HSpan < F2)
                {
                    BendingSpan = D2;
                }
                else if (HSpan >= Xend)
                {
                    BendingSpan = 0.0;
                }
                else if (F2 <= HSpan && HSpan < Xend)
                {
                    BendingSpan = Math.Sqrt(Math.Pow(coordinate13_18.X - coordinate6_14.X, 2) + Math.Pow(coordinate13_18.Y - coordinate6_14.Y, 2));
                }
            }
            return BendingSpan;
        }

        /// <summary>
        /// Only TFlatBar and T13 add tf to dw; every other profile type returns dw alone.
        /// </summary>
        public double HeightOfStiffener_hstf(StiffenerProfileType profileType, double dw, double tf)
        {
            double indication = 0.0;

            if (StiffenerProfileType.TFlatBar == profileType || StiffenerProfileType.T13 == profileType)
            {

                indication = dw + tf;

            }
            else
            {
                indication = dw;
            }

            return indication;
        }

        /// <summary>
        /// Checks run in order: equal l and s, then the listed plating strake types, both give 0
        /// without using the table. Otherwise the direction's formula is used, with its sign
        /// flipped when xl ≤ 0.5. Example: Longitudinal with l = 3, s = 4 gives ≈ 0.8411, and xl =
        /// 0.3 makes it −0.8411.
        /// </summary>
        public double CalculateBetaDash(double xl, double l, double s, StrakeTypes strakeType, EnumDirection direction)
        {
            if (l == s)
            {
                return 0d;
            }
            else if (strakeType == StrakeTypes.DeckPlatingCalc || strakeType == StrakeTypes.DeckPlatingFatigue
              || strakeType == StrakeTypes.DeckPlatingWSPThickness
              || strakeType == StrakeTypes.ExternalBottomPlatingCalc || strakeType == StrakeTypes.ExternalBottomPlatingFatigueCalc
              || strakeType == StrakeTypes.ExternalSideShellCalcStrakeType || strakeType == StrakeTypes.ExternalSideShellFatigue)
            {
                return 0d;
            }
            else if (sm_betaDecTable != null && sm_betaDecTable.ContainsKey(direction))
            {
                var beta = sm_betaDecTable[direction](l, s);
                return (xl > 0.5) ? beta : -beta;
            }
            return 0d;
        }

        /// <summary>
        /// Because this is always 0, passing it makes CalcX1Dash and CalcX4Dash 0 and makes
        /// CalcX2Dash and CalcF1Dash equal their length inputs.
        /// </summary>
        public double CalculateAlphaDash()
        {
            //if the double is zero, it will use the horizontal line to calculate alpha'
            return 0.0;
        }

        public double CalcM1(Coordinate coordinate16, Coordinate coordinate5)
        {
            return Math.Sqrt(Math.Pow(coordinate16.X - coordinate5.X, 2) + Math.Pow(coordinate16.Y - coordinate5.Y, 2));
        }

        /// <summary>
        /// With both angles at 0 the result is −100/150 = −2/3. A zero denominator gives an
        /// infinite or NaN slope.
        /// </summary>
        public double CalcM_slope(double alphaDash, double betaDash)
        {
            return -(100 * Math.Cos(alphaDash) + 150 * Math.Sin(betaDash)) / (100 * Math.Sin(alphaDash) + 150 * Math.Cos(betaDash));
        }

        /// <summary>
        /// Gives the line through (X, Y) with slope m.
        /// </summary>
        public QuadraticEquation CalcEq6(double m, double X, double Y)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = -m;
            q.B = 1.0;
            q.C = Y - (m * X);
            return q;
        }


        /// <summary>
        /// Computes the perpendicular distance from (f1, d1) to y = −(x3/x5)·x + (x3/x5)(x4 + x5),
        /// the line CalcEq2 describes. Example: x3 = 3, x4 = 1, x5 = 4 with point (2, 1) gives
        /// slope −0.75, intercept 3.75 and distance 1.25/1.25 = 1.
        /// </summary>
        public double CalcXend(double f1, double d1, double x3Dash, double x4Dash, double x5Dash)
        {
            double XendResult = 0.0;
            double SlopeRe = 0.0;
            double ConstCRe = 0.0;
            double XF = 0.0;
            double YF = 0.0;


            SlopeRe = -x3Dash / x5Dash;
            ConstCRe = (x3Dash / x5Dash) * (x4Dash + x5Dash);
            XF = f1;
            YF = d1;
            XendResult = (Math.Abs(SlopeRe * XF - YF + ConstCRe) / Math.Sqrt(SlopeRe * SlopeRe + 1.0)).LogIfValueZeroOrLess("Bending & Shear Span - Xend");


            return XendResult;
        }

        /// <summary>
        /// Moves the Xend line by a perpendicular distance of hSpan by adding hSpan·√(k² + 1) to
        /// its intercept, where k = x3/x5, so the new line stays parallel. CoeffC returns the same
        /// C.
        /// </summary>
        public QuadraticEquation CalcEq5Eq7(double x3Dash, double x5Dash, double hSpan, double x4Dash)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = x3Dash / x5Dash;
            q.B = 1.0;
            q.C = (hSpan * Math.Sqrt((Math.Pow(x3Dash / x5Dash, 2) + 1.0))) + ((x3Dash * (x4Dash + x5Dash)) / x5Dash);
            return q;

        }

        /// <summary>
        /// Since C = d1 + A·f1, the line passes through (f1, d1) and, at x = d2, through (d2, f2).
        /// d2 equal to f1 divides by zero.
        /// </summary>
        public QuadraticEquation CalcEq8(double f1, double f2, double d1, double d2)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = (d1 - f2) / (d2 - f1);
            q.B = 1.0;
            q.C = d1 - (f1 * (f2 - d1) / (d2 - f1));
            return q;
        }

        /// <summary>
        /// For the same arguments this yields the same coefficients as CalcEq8, the line through
        /// (f1, d1) and (d2, f2).
        /// </summary>
        public QuadraticEquation CalcEq9(double f1, double f2, double d1, double d2)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = (d1 - f2) / (d2 - f1);
            q.B = 1.0;
            q.C = d1 - (f1 * (f2 - d1) / (d2 - f1));
            return q;
        }

        /// <summary>
        /// With alphaDash 0, x4Dash is 0, so the line reduces to x2·x = 0, which is x = 0 when x2
        /// is non-zero.
        /// </summary>
        public QuadraticEquation CalcEq1(double x2Dash, double x3Dash, double x4Dash)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = x2Dash;
            q.B = x4Dash;
            q.C = x4Dash * ((x2Dash + x3Dash));
            return q;
        }

        /// <summary>
        /// The same line CalcXend measures to, written without dividing by x5Dash.
        /// </summary>
        public QuadraticEquation CalcEq2(double x3Dash, double x4Dash, double x5Dash)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = x3Dash;
            q.B = x5Dash;
            q.C = x3Dash * ((x4Dash + x5Dash));
            return q;
        }

        /// <summary>
        /// A slope-m line whose intercept cDash, taken from ConstCDash, is lowered by (r −
        /// flangeThickness)·√(m² + 1). This moves it a perpendicular distance of r −
        /// flangeThickness.
        /// </summary>
        public QuadraticEquation CalcEq3(double m, double cDash, double r, double flangeThickness)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = -m;
            q.B = 1.0;
            q.C = cDash - ((r - flangeThickness) * (Math.Sqrt(m * m + 1.0)));
            return q;
        }

        public QuadraticEquation CalcEq4(double slope_mp, double cp)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = -slope_mp;
            q.B = 1.0;
            q.C = cp;
            return q;
        }

        /// <summary>
        /// Has slope x5/x3, which is perpendicular to the CalcEq2 line of slope −x3/x5 because the
        /// two slopes multiply to −1.
        /// </summary>
        public QuadraticEquation CalcEq10(double x3Dash, double x4Dash, double x5Dash)
        {
            QuadraticEquation q = new QuadraticEquation();
            q.A = -x5Dash;
            q.B = x3Dash;
            q.C = Math.Pow(x3Dash, 2) - x4Dash * x5Dash;
            return q;
        }

        /// <summary>
        /// cos(90° − a) equals sin a, so X1, X4 and X6 scale by the sine of the angle, while X2, F1
        /// and F2 scale by its cosine.
        /// </summary>
        public double CalcX1Dash(double f1, double alphaDash)
        {
            return f1 * Math.Cos(DegreesToRadians(90.0) - alphaDash);
        }

        public double CalcX2Dash(double d1, double alphaDash)
        {
            return d1 * Math.Sin(DegreesToRadians(90.0) - alphaDash);
        }

        public double CalcX3Dash(double d2, double betaDash)
        {
            return d2 * Math.Sin(betaDash);
        }

        public double CalcX4Dash(double d1, double alphaDash)
        {
            return d1 * Math.Cos(DegreesToRadians(90.0) - alphaDash);
        }

        public double CalcX5Dash(double d2, double betaDash)
        {
            return d2 * Math.Cos(betaDash);
        }

        public double CalcX6Dash(double f2, double betaDash)
        {
            return f2 * Math.Cos(DegreesToRadians(90.0) - betaDash);
        }


        /// <summary>
        /// With alphaDash 0, D1' = d1 + d2·sin β' and D2' = d2·cos β' + f2·sin β'.
        /// </summary>
        public double CalcD1Dash(double x1Dash, double x2Dash, double x3Dash)
        {
            return x1Dash + x2Dash + x3Dash;
        }

        public double CalcD2Dash(double x4Dash, double x5Dash, double x6Dash)
        {
            return x4Dash + x5Dash + x6Dash;
        }

        public double CalcF1Dash(double f1, double alphaDash)
        {
            return f1 * Math.Sin(DegreesToRadians(90.0) - alphaDash);
        }

        public double CalcF2Dash(double f2, double betaDash)
        {
            return f2 * Math.Sin(DegreesToRadians(90.0) - betaDash);
        }

        /// <summary>
        /// Intercept of the slope-m line through c01, for use as cDash in CalcEq3.
        /// </summary>
        public double ConstCDash(double m, Coordinate c01)
        {
            return c01.Y - (m * c01.X);
        }

        public double CalcYIntercept_cp(double slope_mp, double x01, double y01)
        {
            return y01 - (slope_mp * x01);
        }

        /// <summary>
        /// CalcConstA, CalcConstB and CalcConstC are the coefficients obtained by substituting y =
        /// k·x + coeffC, with k = −x3/x5, into the circle (x − X_C)² + (y − Y_C)² = r². The roots
        /// are the x values of the crossings.
        /// </summary>
        public double CalcConstA(double x3Dash, double x5Dash)
        {
            return 1 + Math.Pow(-(x3Dash / x5Dash), 2);
        }

        public double CalcConstB(double X_C, double Y_C, double coeffC, double x3Dash, double x5Dash)
        {
            return -2.0 * X_C + 2.0 * (-x3Dash / x5Dash) * (coeffC - Y_C);
        }

        /// <summary>
        /// These solve for y instead, by substituting x = (y − equ10C)/equ10M and multiplying by
        /// equ10M². An equ10M of 0 reduces the equation to (y − equ10C)² = 0.
        /// </summary>
        public double CalcConstA_POICurve_equ10(double equ10M)
        {
            return 1.0 + Math.Pow(equ10M, 2);
        }

        public double CalcConstB_POICurve_equ10(double X_C, double Y_C, double equ10C, double equ10M)
        {
            return -2 * (equ10C + equ10M * X_C) - 2 * Math.Pow(equ10M, 2) * Y_C;
        }

        public double CalcConstC_POICurve_equ10(double X_C, double Y_C, double r, double equ10C, double equ10M)
        {
            return Math.Pow(equ10C + equ10M * X_C, 2) + equ10M * equ10M * (Y_C * Y_C - r * r);
        }

        public double CalcConstC(double X_C, double Y_C, double r, double coeffC)
        {
            return Math.Pow(X_C, 2) + Math.Pow(coeffC - Y_C, 2) - Math.Pow(r, 2);
        }

        public double CoeffC(double x3Dash, double x5Dash, double hSpan, double x4Dash)
        {
            return (hSpan * Math.Sqrt(Math.Pow(x3Dash / x5Dash, 2) + 1)) + ((x3Dash * (x4Dash + x5Dash)) / x5Dash);
        }

        /// <summary>
        /// A negative delta gives no real roots: Math.Sqrt returns NaN, and so do CalcX1 and
        /// CalcX2. An A of 0 divides by zero.
        /// </summary>
        public double CalcDelta(double A, double B, double C)
        {
            return Math.Pow(B, 2) - 4 * A * C;
        }
        public double CalcX1(double B, double delta, double A)
        {
            return (-B + Math.Sqrt(delta)) / (2 * A);
        }
        public double CalcX2(double B, double delta, double A)
        {
            return (-B - Math.Sqrt(delta)) / (2 * A);
        }
        /// <summary>
        /// Uses Cramer's rule for a1·x + b1·y = c1 and a2·x + b2·y = c2. Parallel lines make a1·b2
        /// − a2·b1 zero, which gives infinite or NaN coordinates. Each value goes through
        /// LogIfValueZeroOrLess with a tag.
        /// </summary>
        public Coordinate SolveEquationPOI(double a1, double b1, double c1, double a2, double b2, double c2)
        {
            Coordinate coordinate17 = new Coordinate();
            coordinate17.X = ((-1.0 * (b1 * c2 - b2 * c1)) / (a1 * b2 - a2 * b1)).LogIfValueZeroOrLess("Bending & Shear Span - POI");
            coordinate17.Y = ((a1 * c2 - a2 * c1) / (a1 * b2 - a2 * b1)).LogIfValueZeroOrLess("Bending & Shear Span - POI");

            return coordinate17;
        }

    }
}
