/*
 * Holds a set of coefficient functions. Each one takes two doubles and returns one double: a fixed
 * number, a straight line in the first argument, or one of those times the second argument. No
 * method reads or writes a field, so each result depends only on its arguments, and the calls can
 * come in any order. All of them have the shape double(double, double), so any of them can be
 * bound to either of the two delegate types declared at the end. Because they are instance
 * methods, binding one needs a DelegateCache instance.
 */
namespace Csrs.RuleEngine
{
    public partial class LoadCombinationFactorFormula_Oct2011
    {
        private partial class DelegateCache
        {
            /// <summary>
            /// Linear in ft and ignores the second argument: ft = 1 gives 0.4 - 0.7 = -0.3, and ft
            /// = 0 gives -0.7.
            /// </summary>
            internal double FtSlope40Minus70(double ft, double flp) { return 0.4 * ft - 0.7; }
            internal double ConstantOne01(double ft, double flp) { return 1.0; }
            internal double ConstantZero01(double ft, double flp) { return 0.0; }
            /// <summary>
            /// ft = 0.5 gives 0.3 - 0.4 = -0.1. The Flp variant on the next line multiplies that by
            /// the second argument, so flp = 2 gives -0.2, and flp = 0 gives 0 whatever ft is.
            /// </summary>
            internal double FtSlopeMinus80Plus30(double ft, double flp) { return 0.3 - 0.8 * ft; }
            internal double FtSlopeMinus80Plus30Flp(double ft, double flp) { return (0.3 - 0.8 * ft) * flp; }
            /// <summary>
            /// Falls from 0.6 at ft = 0 to 0 at ft = 1.
            /// </summary>
            internal double FtSlopeMinus60Plus60(double ft, double flp) { return 0.6 - 0.6 * ft; }
            internal double ConstantZero02(double ft, double flp) { return 0.0; }
            internal double ConstantZero03(double ft, double flp) { return 0.0; }
            internal double ConstantZero04(double ft, double flp) { return 0.0; }
            internal double ConstantZero05(double ft, double flp) { return 0.0; }
            /// <summary>
            /// These five constants (-0.95, 0.3, -0.2, 1.0, 0.3) appear again with every sign
            /// flipped in the five entries starting at ConstantPos95.
            /// </summary>
            internal double ConstantMinus95(double ft, double flp) { return -0.95; }
            internal double ConstantPos30(double ft, double flp) { return 0.3; }
            internal double ConstantMinus20(double ft, double flp) { return -0.2; }
            internal double ConstantOne02(double ft, double flp) { return 1.0; }
            internal double ConstantPos30Alt(double ft, double flp) { return 0.3; }
            internal double ConstantZero06(double ft, double flp) { return 0.0; }
            /// <summary>
            /// Negation of FtSlopeMinus80Plus30, so ft = 0.5 gives 0.1 instead of -0.1. The next
            /// two entries likewise negate the Flp variant and FtSlopeMinus60Plus60, so
            /// FtSlope60Minus60 runs from -0.6 at ft = 0 up to 0 at ft = 1.
            /// </summary>
            internal double FtSlope80Minus30(double ft, double flp) { return 0.8 * ft - 0.3; }
            internal double FtSlope80Minus30Flp(double ft, double flp) { return (0.8 * ft - 0.3) * flp; }
            internal double FtSlope60Minus60(double ft, double flp) { return 0.6 * ft - 0.6; }
            internal double ConstantZero07(double ft, double flp) { return 0.0; }
            internal double ConstantZero08(double ft, double flp) { return 0.0; }
            internal double ConstantZero09(double ft, double flp) { return 0.0; }
            internal double ConstantZero10(double ft, double flp) { return 0.0; }
            internal double ConstantPos95(double ft, double flp) { return 0.95; }
            internal double ConstantMinus30(double ft, double flp) { return -0.3; }
            internal double ConstantPos20(double ft, double flp) { return 0.2; }
            internal double ConstantMinusOne01(double ft, double flp) { return -1.0; }
            internal double ConstantMinus30Alt(double ft, double flp) { return -0.3; }
            internal double ConstantZero11(double ft, double flp) { return 0.0; }
            /// <summary>
            /// Same body as FtSlopeMinus80Plus30. The third entry of this run, FtSlope60Minus60Alt,
            /// rises as 0.6 * ft - 0.6 rather than falling from 0.6.
            /// </summary>
            internal double FtSlopeMinus80Plus30Alt(double ft, double flp) { return 0.3 - 0.8 * ft; }
            internal double FtSlopeMinus80Plus30FlpAlt(double ft, double flp) { return (0.3 - 0.8 * ft) * flp; }
            internal double FtSlope60Minus60Alt(double ft, double flp) { return 0.6 * ft - 0.6; }
            internal double ConstantZero12(double ft, double flp) { return 0.0; }
            internal double ConstantZero13(double ft, double flp) { return 0.0; }
            internal double ConstantZero14(double ft, double flp) { return 0.0; }
            internal double ConstantZero15(double ft, double flp) { return 0.0; }
            internal double ConstantPos95Alt(double ft, double flp) { return 0.95; }
            internal double ConstantMinus30Beta(double ft, double flp) { return -0.3; }
            internal double ConstantPos20Alt(double ft, double flp) { return 0.2; }
            internal double ConstantOne03(double ft, double flp) { return 1.0; }
            internal double ConstantMinus30Gamma(double ft, double flp) { return -0.3; }
            internal double ConstantZero16(double ft, double flp) { return 0.0; }
            /// <summary>
            /// Same bodies as FtSlope80Minus30 and its Flp variant. FtSlopeMinus60Plus60Alt then
            /// falls from 0.6 to 0 as ft goes from 0 to 1.
            /// </summary>
            internal double FtSlope80Minus30Alt(double ft, double flp) { return 0.8 * ft - 0.3; }
            internal double FtSlope80Minus30FlpAlt(double ft, double flp) { return (0.8 * ft - 0.3) * flp; }
            internal double FtSlopeMinus60Plus60Alt(double ft, double flp) { return 0.6 - 0.6 * ft; }
            internal double ConstantZero17(double ft, double flp) { return 0.0; }
            internal double ConstantZero18(double ft, double flp) { return 0.0; }
            internal double ConstantZero19(double ft, double flp) { return 0.0; }
            internal double ConstantZero20(double ft, double flp) { return 0.0; }
            internal double ConstantMinus95Alt(double ft, double flp) { return -0.95; }
            internal double ConstantPos30Gamma(double ft, double flp) { return 0.3; }
            internal double ConstantMinus20Alt(double ft, double flp) { return -0.2; }
            internal double ConstantMinusOne02(double ft, double flp) { return -1.0; }
            internal double ConstantPos30Delta(double ft, double flp) { return 0.3; }

            /// <summary>
            /// The entries from here use ±0.4, ±0.9, the second argument itself, and slopes in ft
            /// with coefficients 0.2, 0.3 and 0.6.
            /// </summary>
            internal double ConstantZero21(double ft, double flp) { return 0.0; }
            internal double ConstantMinus40(double ft, double flp) { return -0.4; }
            /// <summary>
            /// Scaled by the second argument: flp = 0.5 gives -0.2.
            /// </summary>
            internal double ConstantMinus40Flp(double ft, double flp) { return -0.4 * flp; }
            internal double ConstantMinus90(double ft, double flp) { return -0.9; }
            /// <summary>
            /// Ignores ft and returns the second argument negated. Naming that parameter flpOST
            /// changes nothing for callers or for delegate binding, since only the parameter types
            /// count.
            /// </summary>
            internal double NegatedFlpOst(double ft, double flpOST) { return -flpOST; }
            /// <summary>
            /// ft = 1 gives -0.05, the value ConstantMinus05 returns as a constant, and ft = 0
            /// gives -0.25.
            /// </summary>
            internal double FtSlope20Minus25(double ft, double flp) { return -0.25 + 0.2 * ft; }
            internal double FtSlopeMinus20Plus40(double ft, double flp) { return 0.4 - 0.2 * ft; }
            internal double FtSlope20Minus40(double ft, double flp) { return -0.4 + 0.2 * ft; }
            internal double ConstantZero22(double ft, double flp) { return 0.0; }
            /// <summary>
            /// ft = 0 gives -0.4 and ft = 1 gives 0.2. FtSlopeMinus30Plus20 below gives 0.2 at ft =
            /// 0 and -0.1 at ft = 1.
            /// </summary>
            internal double FtSlope60Minus40(double ft, double flp) { return -0.4 + 0.6 * ft; }
            internal double FtSlopeMinus30Plus20(double ft, double flp) { return 0.2 - 0.3 * ft; }
            internal double ConstantMinus05(double ft, double flp) { return -0.05; }
            internal double FtSlope60Minus40Alt(double ft, double flp) { return -0.4 + 0.6 * ft; }
            internal double FtSlopeMinus20Plus40Alt(double ft, double flp) { return 0.4 - 0.2 * ft; }
            internal double ConstantPos40(double ft, double flp) { return 0.4; }
            internal double ConstantPos40Flp(double ft, double flp) { return 0.4 * flp; }
            internal double ConstantPos90(double ft, double flp) { return 0.9; }
            internal double FlpOst(double ft, double flpOST) { return flpOST; }
            /// <summary>
            /// ft = 1 gives 0.25 - 0.2 = 0.05, the value ConstantPos05 holds fixed.
            /// </summary>
            internal double FtSlopeMinus20Plus25(double ft, double flp) { return 0.25 - 0.2 * ft; }
            internal double FtSlope20Minus40Alt(double ft, double flp) { return -0.4 + 0.2 * ft; }
            internal double FtSlopeMinus20Plus40Beta(double ft, double flp) { return 0.4 - 0.2 * ft; }
            internal double ConstantZero23(double ft, double flp) { return 0.0; }
            internal double FtSlopeMinus60Plus40(double ft, double flp) { return 0.4 - 0.6 * ft; }
            /// <summary>
            /// Rises with ft: ft = 0 gives -0.2 and ft = 1 gives 0.1.
            /// </summary>
            internal double FtSlope30Minus20(double ft, double flp) { return -0.2 + 0.3 * ft; }
            internal double ConstantPos05(double ft, double flp) { return 0.05; }
            internal double FtSlopeMinus60Plus40Alt(double ft, double flp) { return 0.4 - 0.6 * ft; }
            internal double FtSlope20Minus40Beta(double ft, double flp) { return -0.4 + 0.2 * ft; }
            internal double ConstantMinus40Alt(double ft, double flp) { return -0.4; }
            internal double ConstantMinus40FlpAlt(double ft, double flp) { return -0.4 * flp; }
            internal double ConstantPos90Alt(double ft, double flp) { return 0.9; }
            internal double FlpOstAlt(double ft, double flpOST) { return flpOST; }
            /// <summary>
            /// The body is -0.25 + 0.2 * ft, the same as FtSlope20Minus25, so ft = 0 gives -0.25.
            /// </summary>
            internal double FtSlopeMinus20Plus25Alt(double ft, double flp) { return -0.25 + 0.2 * ft; }
            internal double FtSlopeMinus20Plus40Gamma(double ft, double flp) { return 0.4 - 0.2 * ft; }
            internal double FtSlope20Minus40Gamma(double ft, double flp) { return -0.4 + 0.2 * ft; }
            internal double ConstantZero24(double ft, double flp) { return 0.0; }
            internal double FtSlopeMinus60Plus40Beta(double ft, double flp) { return 0.4 - 0.6 * ft; }
            internal double FtSlope30Minus20Alt(double ft, double flp) { return -0.2 + 0.3 * ft; }
            internal double ConstantMinus05Alt(double ft, double flp) { return -0.05; }
            internal double FtSlopeMinus60Plus40Gamma(double ft, double flp) { return 0.4 - 0.6 * ft; }
            internal double FtSlopeMinus20Plus40Delta(double ft, double flp) { return 0.4 - 0.2 * ft; }
            internal double ConstantPos40Alt(double ft, double flp) { return 0.4; }
            internal double ConstantPos40FlpAlt(double ft, double flp) { return 0.4 * flp; }
            internal double ConstantMinus90Alt(double ft, double flp) { return -0.9; }
            internal double NegatedFlpOstAlt(double ft, double flpOST) { return -flpOST; }
            internal double FtSlopeMinus20Plus25Beta(double ft, double flp) { return 0.25 - 0.2 * ft; }
            internal double FtSlope20Minus40Delta(double ft, double flp) { return -0.4 + 0.2 * ft; }
            internal double FtSlopeMinus20Plus40Epsilon(double ft, double flp) { return 0.4 - 0.2 * ft; }
            internal double ConstantZero25(double ft, double flp) { return 0.0; }
            internal double FtSlope60Minus40Beta(double ft, double flp) { return -0.4 + 0.6 * ft; }
            /// <summary>
            /// The body is 0.2 - 0.3 * ft, the same as FtSlopeMinus30Plus20 and not
            /// FtSlope30Minus20, so ft = 1 gives -0.1.
            /// </summary>
            internal double FtSlope30Minus20Beta(double ft, double flp) { return 0.2 - 0.3 * ft; }
            internal double ConstantPos05Alt(double ft, double flp) { return 0.05; }
            internal double FtSlope60Minus40Gamma(double ft, double flp) { return -0.4 + 0.6 * ft; }
            internal double FtSlope20Minus40Epsilon(double ft, double flp) { return -0.4 + 0.2 * ft; }
            /// <summary>
            /// From here the second parameter is named fxl; it sits in the same position that the
            /// earlier entries call flp.
            /// </summary>
            internal double ConstantOne04(double ft, double fxl) { return 1.0; }
            internal double ConstantMinusOne03(double ft, double fxl) { return -1.0; }
            /// <summary>
            /// fxl = 0.2 gives 1.0.
            /// </summary>
            internal double FxlScale5(double ft, double fxl) { return 5.0 * fxl; }
            internal double ConstantOne05(double ft, double fxl) { return 1.0; }
            /// <summary>
            /// fxl = 0.5 gives -3.8 + 4.04 = 0.24. The result crosses zero near fxl = 0.53.
            /// </summary>
            internal double FxlSlopeMinus76Plus404(double ft, double fxl) { return -7.6 * fxl + 4.04; }
            internal double ConstantMinus90Beta(double ft, double fxl) { return -0.9; }
            /// <summary>
            /// Zero at fxl = 1 and -6 at fxl = 0.
            /// </summary>
            internal double FxlSlope6Minus6(double ft, double fxl) { return 6.0 * fxl - 6.0; }
            /// <summary>
            /// ft = 1 gives -(0.2 + 0.3) = -0.5.
            /// </summary>
            internal double NegatedFtSlope20Plus30(double ft, double fxl) { return -(0.2 + 0.3 * ft); }
            /// <summary>
            /// A product of two linear factors: ft = 1 and fxl = 0.5 give -(0.5) * (5.6 - 5.75) =
            /// -0.5 * -0.15 = 0.075. The sign flips as fxl passes 5.6 / 11.5, about 0.487.
            /// </summary>
            internal double NegatedFtSlope20Plus30TimesFxl(double ft, double fxl) { return -(0.2 + 0.3 * ft) * (5.6 - 11.5 * fxl); }
            /// <summary>
            /// 1.3 times the bracket that NegatedFtSlope20Plus30 negates: ft = 1 gives 0.65 and ft
            /// = 0 gives 0.26.
            /// </summary>
            internal double FtSlope20Plus30Scaled13(double ft, double fxl) { return 1.3 * (0.2 + 0.3 * ft); }
        }

        /// <summary>
        /// Declares its second parameter as fxl, but parameter names do not limit which methods
        /// bind, so every DelegateCache method fits this type.
        /// </summary>
        private delegate double FlpDelegate(double ft, double fxl);

        /// <summary>
        /// Has the same signature as FlpDelegate, so both types accept the same methods. Still, a
        /// value of one type cannot be assigned to the other without creating a new delegate.
        /// </summary>
        private delegate double LcfDelegate(double ft, double flp);
    }
}
