/*
 * Supplies a numbered set of factor formulas as instance methods that all take two doubles and
 * return a double, so any of them fits the Func<double, double, double> shape and can be bound
 * against the one shared instance in Default. The instance is built once by the static
 * constructor, and the class has no instance fields, so calls share no state and can run in any
 * order or in parallel. Each formula is one of four kinds: a constant that ignores both arguments,
 * a multiple of the second argument, a linear function of the first argument, or such a linear
 * function multiplied by the second argument. No method branches or validates its input, so which
 * formula applies depends only on which method is bound.
 */
using Csrs.DataModelEntities;
using Csrs.Common;

namespace Csrs.RuleEngine
{
    public partial class LoadCombinationFactorFormula_Oct2011 {
        private sealed partial class DelegateCache
        {
            /// <summary>
            /// Read-only, so the reference set by the static constructor cannot be replaced later.
            /// Every delegate bound to a method here can target this same instance, which works
            /// because no method reads or writes instance data.
            /// </summary>
            internal static readonly DelegateCache Default;
            /// <summary>
            /// Because this static constructor is written out, the runtime runs it exactly once, on
            /// first use of the type, and finishes it before another thread can read Default. Code
            /// outside the initializer therefore never sees Default as null.
            /// </summary>
            static DelegateCache()
            {
                // Nothing else is set up here. The instance carries no data, so a second instance
                // made with new would return the same results for the same arguments.
                Default = new DelegateCache();
            }

            #region Load Combinations
            /// <summary>
            /// Where a parameter is named dummy1 or dummy2, its value is never read. The
            /// two-argument signature is kept so every entry has the same delegate type. This
            /// method returns -1 for any input, even NaN or infinity. Further down, methods whose
            /// unread parameters are named ft or flp behave the same way, so go by the body, not
            /// the parameter names.
            /// </summary>
            internal double FixedMinusOne_001(double dummy1, double dummy2) => -1d;
            /// <summary>
            /// Multiplying by -1d flips the sign exactly, so this equals -flp for every double: 2.5
            /// gives -2.5, 0.0 gives -0.0 (which still compares equal to zero), and NaN stays NaN.
            /// </summary>
            internal double FlpNegated_002(double dummy1, double flp) => -1d * flp;
            internal double FixedZero_003(double dummy1, double dummy2) => 0d;
            internal double FixedZero_004(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// Straight line in ft with intercept 0.3 and slope -0.2, with no clamping: ft = 0
            /// gives 0.3, ft = 1 gives about 0.1 and ft = 1.5 gives about 0, so any ft above 1.5
            /// yields a negative factor.
            /// </summary>
            internal double FtLinear_005(double ft, double dummy2) => 0.3 - 0.2 * ft;
            internal double FixedMinusPoint7_006(double dummy1, double dummy2) => -0.7;
            internal double FixedPoint6_007(double dummy1, double dummy2) => 0.6;
            internal double FixedZero_008(double dummy1, double dummy2) => 0d;
            internal double FixedZero_009(double dummy1, double dummy2) => 0d;
            internal double FixedZero_010(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// Changes sign at ft = 0.3: ft = 0 gives -0.15, ft = 0.3 gives about 0 and ft = 1
            /// gives 0.35.
            /// </summary>
            internal double FtLinear_011(double ft, double dummy2) => 0.5 * ft - 0.15;
            internal double FixedZero_012(double dummy1, double dummy2) => 0d;
            internal double FixedMinusPoint7_013(double dummy1, double dummy2) => -0.7;
            /// <summary>
            /// The methods form runs of thirteen starting at 001, 027, 053 and every 26 numbers
            /// after that. Each such run is followed by a run that returns the same values with the
            /// opposite sign, entry by entry. For example, FixedOne_014 answers FixedMinusOne_001,
            /// FlpScaled_015 answers FlpNegated_002, and FtLinear_018 (0.2 * ft - 0.3) answers
            /// FtLinear_005 (0.3 - 0.2 * ft). The pattern holds through 387, where the last run has
            /// ten entries mirroring 365 to 374. Editing one formula without its partner breaks
            /// that symmetry.
            /// </summary>
            internal double FixedOne_014(double dummy1, double dummy2) => 1d;
            /// <summary>
            /// Multiplying by 1d is exact, so this returns flp unchanged for every double, the same
            /// result as FlpIdentity_067.
            /// </summary>
            internal double FlpScaled_015(double dummy1, double flp) => 1d * flp;
            internal double FixedZero_016(double dummy1, double dummy2) => 0d;
            internal double FixedZero_017(double dummy1, double dummy2) => 0d;
            internal double FtLinear_018(double ft, double dummy2) => 0.2 * ft - 0.3;
            internal double FixedPoint7_019(double dummy1, double dummy2) => 0.7;
            internal double FixedMinusPoint6_020(double dummy1, double dummy2) => -0.6;
            internal double FixedZero_021(double dummy1, double dummy2) => 0d;
            internal double FixedZero_022(double dummy1, double dummy2) => 0d;
            internal double FixedZero_023(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// Negative of FtLinear_011: ft = 0 gives 0.15 and ft = 1 gives -0.35, and it crosses
            /// zero at the same ft = 0.3.
            /// </summary>
            internal double FtLinear_024(double ft, double dummy2) => 0.15 - 0.5 * ft;
            internal double FixedZero_025(double dummy1, double dummy2) => 0d;
            internal double FixedPoint7_026(double dummy1, double dummy2) => 0.7;
            internal double FixedMinusPoint7_027(double dummy1, double dummy2) => -0.7;
            /// <summary>
            /// The coefficient here is -0.6: flp = 2 gives about -1.2, flp = -1 gives 0.6, and flp
            /// = 0.0 gives -0.0. FlpScaled_041 in the paired run returns the opposite sign.
            /// </summary>
            internal double FlpScaled_028(double dummy1, double flp) => -0.6 * flp;
            internal double FixedZero_029(double dummy1, double dummy2) => 0d;
            internal double FixedZero_030(double dummy1, double dummy2) => 0d;
            internal double FixedPoint2_031(double dummy1, double dummy2) => 0.2;
            /// <summary>
            /// FtLinear_032 and FtLinear_033 are exact negatives of each other inside the same run.
            /// Both vanish at ft = -1, and at ft = 1 they give -0.8 and 0.8.
            /// </summary>
            internal double FtLinear_032(double ft, double dummy2) => -0.4 * ft - 0.4;
            internal double FtLinear_033(double ft, double dummy2) => 0.4 * ft + 0.4;
            internal double FixedZero_034(double dummy1, double dummy2) => 0d;
            internal double FixedZero_035(double dummy1, double dummy2) => 0d;
            internal double FixedZero_036(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// Zero at ft = 0.25. ft = 0 gives -0.1, and ft = 1 gives about 0.3.
            /// </summary>
            internal double FtLinear_037(double ft, double dummy2) => 0.4 * ft - 0.1;
            internal double FixedZero_038(double dummy1, double dummy2) => 0d;
            internal double FtLinear_039(double ft, double dummy2) => -0.4 * ft - 0.4;
            internal double FixedPoint7_040(double dummy1, double dummy2) => 0.7;
            internal double FlpScaled_041(double dummy1, double flp) => 0.6 * flp;
            internal double FixedZero_042(double dummy1, double dummy2) => 0d;
            internal double FixedZero_043(double dummy1, double dummy2) => 0d;
            internal double FixedMinusPoint2_044(double dummy1, double dummy2) => -0.2;
            internal double FtLinear_045(double ft, double dummy2) => 0.4 * ft + 0.4;
            internal double FtLinear_046(double ft, double dummy2) => -0.4 * ft - 0.4;
            internal double FixedZero_047(double dummy1, double dummy2) => 0d;
            internal double FixedZero_048(double dummy1, double dummy2) => 0d;
            internal double FixedZero_049(double dummy1, double dummy2) => 0d;
            internal double FtLinear_050(double ft, double dummy2) => 0.1 - 0.4 * ft;
            internal double FixedZero_051(double dummy1, double dummy2) => 0d;
            internal double FtLinear_052(double ft, double dummy2) => 0.4 * ft + 0.4;
            /// <summary>
            /// Slope -0.4 and intercept -0.6, so the result is negative for every ft above -1.5. ft
            /// = 1 gives -1, and FtLinear_066 returns +1 for the same input.
            /// </summary>
            internal double FtLinear_053(double ft, double dummy2) => -0.4 * ft - 0.6;
            internal double FlpNegated_054(double dummy1, double flp) => -1d * flp;
            internal double FixedZero_055(double dummy1, double dummy2) => 0d;
            internal double FixedZero_056(double dummy1, double dummy2) => 0d;
            internal double FtLinear_057(double ft, double dummy2) => 0.2 - 0.4 * ft;
            /// <summary>
            /// Like every Fixed method, the constant is a double literal, so 0.15 is held as the
            /// nearest binary value rather than exactly 0.15.
            /// </summary>
            internal double FixedPoint15_058(double dummy1, double dummy2) => 0.15;
            internal double FixedMinusPoint2_059(double dummy1, double dummy2) => -0.2;
            internal double FixedZero_060(double dummy1, double dummy2) => 0d;
            internal double FixedZero_061(double dummy1, double dummy2) => 0d;
            internal double FixedZero_062(double dummy1, double dummy2) => 0d;
            internal double FixedZero_063(double dummy1, double dummy2) => 0d;
            internal double FixedZero_064(double dummy1, double dummy2) => 0d;
            internal double FixedPoint15_065(double dummy1, double dummy2) => 0.15;
            internal double FtLinear_066(double ft, double dummy2) => 0.4 * ft + 0.6;
            /// <summary>
            /// Passes the second argument straight through, so infinities and NaN in flp reach the
            /// caller unchanged. FlpScaled_015 and FlpScaled_301 produce the same results.
            /// </summary>
            internal double FlpIdentity_067(double dummy1, double flp) => flp;
            internal double FixedZero_068(double dummy1, double dummy2) => 0d;
            internal double FixedZero_069(double dummy1, double dummy2) => 0d;
            internal double FtLinear_070(double ft, double dummy2) => 0.4 * ft - 0.2;
            internal double FixedMinusPoint15_071(double dummy1, double dummy2) => -0.15;
            internal double FixedPoint2_072(double dummy1, double dummy2) => 0.2;
            internal double FixedZero_073(double dummy1, double dummy2) => 0d;
            internal double FixedZero_074(double dummy1, double dummy2) => 0d;
            internal double FixedZero_075(double dummy1, double dummy2) => 0d;
            internal double FixedZero_076(double dummy1, double dummy2) => 0d;
            internal double FixedZero_077(double dummy1, double dummy2) => 0d;
            internal double FixedMinusPoint15_078(double dummy1, double dummy2) => -0.15;
            /// <summary>
            /// This is the same expression that FtLinearTimesFlp_080 multiplies by flp. ft = 0
            /// gives 0.1, and ft = 0.5 gives exactly 0, since 0.2 * 0.5 is exactly the double 0.1.
            /// </summary>
            internal double FtLinear_079(double ft, double dummy2) => 0.1 - 0.2 * ft;
            /// <summary>
            /// The bracket is computed first and then multiplied by flp: ft = 0 with flp = 3 gives
            /// about 0.3. ft = 0.5 makes the bracket exactly 0, which gives 0 for finite flp but
            /// NaN when flp is infinite. Double arithmetic never throws on overflow, so a very
            /// large ft or flp gives infinity rather than an exception.
            /// </summary>
            internal double FtLinearTimesFlp_080(double ft, double flp) => (0.1 - 0.2 * ft) * flp;
            /// <summary>
            /// Slope -1.1, intercept 1.2: ft = 1 gives 1.2 - 1.1, which in double arithmetic is
            /// close to, but not exactly, 0.1, so exact equality checks on results can fail.
            /// </summary>
            internal double FtLinear_081(double ft, double dummy2) => 1.2 - 1.1 * ft;
            internal double FixedZero_082(double dummy1, double dummy2) => 0d;
            internal double FixedZero_083(double dummy1, double dummy2) => 0d;
            internal double FixedZero_084(double dummy1, double dummy2) => 0d;
            internal double FixedZero_085(double dummy1, double dummy2) => 0d;
            internal double FtLinear_086(double ft, double dummy2) => 0.2 - 0.2 * ft;
            internal double FixedOne_087(double dummy1, double dummy2) => 1d;
            internal double FixedMinusOne_088(double dummy1, double dummy2) => -1d;
            internal double FtLinear_089(double ft, double dummy2) => 0.7 - 0.4 * ft;
            internal double FixedOne_090(double dummy1, double dummy2) => 1d;
            internal double FixedZero_091(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// The second parameter is named flp here but never read. This is the negative of
            /// FtLinear_079, giving -0.1 at ft = 0.
            /// </summary>
            internal double FtLinear_092(double ft, double flp) => 0.2 * ft - 0.1;
            internal double FtLinearTimesFlp_093(double ft, double flp) => (0.2 * ft - 0.1) * flp;
            /// <summary>
            /// Negative of FtLinear_081: ft = 1 gives about -0.1, and ft = 2 gives about 1.0.
            /// </summary>
            internal double FtLinear_094(double ft, double flp) => 1.1 * ft - 1.2;
            internal double FixedZero_095(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// The parameters are named ft and flp, yet the result is 0 for any input, exactly like
            /// the zero methods with dummy parameters.
            /// </summary>
            internal double FixedZero_096(double ft, double flp) => 0d;
            internal double FixedZero_097(double ft, double flp) => 0d;
            internal double FixedZero_098(double ft, double flp) => 0d;
            internal double FtLinear_099(double ft, double flp) => 0.2 * ft - 0.2;
            internal double FixedMinusOne_100(double ft, double flp) => -1d;
            internal double FixedOne_101(double ft, double flp) => 1d;
            internal double FtLinear_102(double ft, double flp) => 0.4 * ft - 0.7;
            internal double FixedMinusOne_103(double ft, double flp) => -1d;
            internal double FixedZero_104(double ft, double flp) => 0d;
            internal double FtLinear_105(double ft, double flp) => 0.1 - 0.2 * ft;
            /// <summary>
            /// Same body as FtLinearTimesFlp_080, but a separate method, so editing one leaves the
            /// other unchanged. ft = 1 with flp = 2 gives about -0.2.
            /// </summary>
            internal double FtLinearTimesFlp_106(double ft, double flp) => (0.1 - 0.2 * ft) * flp;
            internal double FtLinear_107(double ft, double flp) => 1.1 * ft - 1.2;
            internal double FixedZero_108(double dummy1, double dummy2) => 0d;
            internal double FixedZero_109(double ft, double flp) => 0d;
            internal double FixedZero_110(double ft, double flp) => 0d;
            internal double FixedZero_111(double ft, double flp) => 0d;
            internal double FtLinear_112(double ft, double flp) => 0.2 * ft - 0.2;
            internal double FixedMinusOne_113(double ft, double flp) => -1d;
            internal double FixedOne_114(double ft, double flp) => 1d;
            internal double FtLinear_115(double ft, double flp) => 0.7 - 0.4 * ft;
            internal double FixedMinusOne_116(double ft, double flp) => -1d;
            internal double FixedZero_117(double ft, double flp) => 0d;
            internal double FtLinear_118(double ft, double flp) => 0.2 * ft - 0.1;
            /// <summary>
            /// Negative of FtLinearTimesFlp_106 for the same inputs: ft = 1 with flp = 2 gives
            /// about 0.2, and ft = 0.5 gives 0 for any finite flp.
            /// </summary>
            internal double FtLinearTimesFlp_119(double ft, double flp) => (0.2 * ft - 0.1) * flp;
            internal double FtLinear_120(double ft, double flp) => 1.2 - 1.1 * ft;
            internal double FixedZero_121(double dummy1, double dummy2) => 0d;
            internal double FixedZero_122(double ft, double flp) => 0d;
            internal double FixedZero_123(double ft, double flp) => 0d;
            internal double FixedZero_124(double ft, double flp) => 0d;
            internal double FtLinear_125(double ft, double flp) => 0.2 - 0.2 * ft;
            internal double FixedOne_126(double ft, double flp) => 1d;
            internal double FixedMinusOne_127(double ft, double flp) => -1d;
            internal double FtLinear_128(double ft, double flp) => 0.4 * ft - 0.7;
            internal double FixedOne_129(double ft, double flp) => 1d;
            internal double FixedZero_130(double ft, double flp) => 0d;
            /// <summary>
            /// Slope -0.8: ft = 0 gives 0.3, ft = 0.375 gives about 0, and ft = 1 gives about -0.5.
            /// FtLinearTimesFlp_132 scales this same line by flp.
            /// </summary>
            internal double FtLinear_131(double ft, double flp) => 0.3 - 0.8 * ft;
            internal double FtLinearTimesFlp_132(double ft, double flp) => (0.3 - 0.8 * ft) * flp;
            /// <summary>
            /// Zero at ft = 1: ft = 0 gives 0.7, ft = 0.5 gives about 0.35, and any ft above 1
            /// gives a negative value.
            /// </summary>
            internal double FtLinear_133(double ft, double flp) => 0.7 - 0.7 * ft;
            internal double FixedZero_134(double dummy1, double dummy2) => 0d;
            internal double FixedZero_135(double ft, double flp) => 0d;
            /// <summary>
            /// FtLinear_136 and FtLinear_137 are negatives of each other within one run. Both are
            /// near zero at ft = 1/3, where 0.3 * ft is about 0.1.
            /// </summary>
            internal double FtLinear_136(double ft, double flp) => 0.1 - 0.3 * ft;
            internal double FtLinear_137(double ft, double flp) => 0.3 * ft - 0.1;
            internal double FixedMinusPoint9_138(double ft, double flp) => -0.9;
            internal double FixedPoint3_139(double ft, double flp) => 0.3;
            internal double FixedMinusPoint2_140(double ft, double flp) => -0.2;
            internal double FixedOne_141(double ft, double flp) => 1d;
            internal double FixedPoint3_142(double ft, double flp) => 0.3;
            internal double FtLinear_143(double ft, double flp) => 0.1 - 0.3 * ft;
            /// <summary>
            /// Negative of FtLinear_131, crossing zero near ft = 0.375. ft = 1 gives about 0.5.
            /// </summary>
            internal double FtLinear_144(double ft, double flp) => 0.8 * ft - 0.3;
            internal double FtLinearTimesFlp_145(double ft, double flp) => (0.8 * ft - 0.3) * flp;
            internal double FtLinear_146(double ft, double flp) => 0.7 * ft - 0.7;
            internal double FixedZero_147(double dummy1, double dummy2) => 0d;
            internal double FixedZero_148(double ft, double flp) => 0d;
            internal double FtLinear_149(double ft, double flp) => 0.3 * ft - 0.1;
            internal double FtLinear_150(double ft, double flp) => 0.1 - 0.3 * ft;
            internal double FixedPoint9_151(double ft, double flp) => 0.9;
            internal double FixedMinusPoint3_152(double ft, double flp) => -0.3;
            internal double FixedPoint2_153(double ft, double flp) => 0.2;
            internal double FixedMinusOne_154(double ft, double flp) => -1d;
            internal double FixedMinusPoint3_155(double ft, double flp) => -0.3;
            internal double FtLinear_156(double ft, double flp) => 0.3 * ft - 0.1;
            internal double FtLinear_157(double ft, double flp) => 0.3 - 0.8 * ft;
            internal double FtLinearTimesFlp_158(double ft, double flp) => (0.3 - 0.8 * ft) * flp;
            internal double FtLinear_159(double ft, double flp) => 0.7 * ft - 0.7;
            internal double FixedZero_160(double dummy1, double dummy2) => 0d;
            internal double FixedZero_161(double ft, double flp) => 0d;
            internal double FtLinear_162(double ft, double flp) => 0.1 - 0.3 * ft;
            internal double FtLinear_163(double ft, double flp) => 0.3 * ft - 0.1;
            internal double FixedPoint9_164(double ft, double flp) => 0.9;
            internal double FixedMinusPoint3_165(double ft, double flp) => -0.3;
            internal double FixedPoint2_166(double ft, double flp) => 0.2;
            internal double FixedOne_167(double ft, double flp) => 1d;
            internal double FixedMinusPoint3_168(double ft, double flp) => -0.3;
            internal double FtLinear_169(double ft, double flp) => 0.1 - 0.3 * ft;
            internal double FtLinear_170(double ft, double flp) => 0.8 * ft - 0.3;
            internal double FtLinearTimesFlp_171(double ft, double flp) => (0.8 * ft - 0.3) * flp;
            internal double FtLinear_172(double ft, double flp) => 0.7 - 0.7 * ft;
            internal double FixedZero_173(double dummy1, double dummy2) => 0d;
            internal double FixedZero_174(double ft, double flp) => 0d;
            internal double FtLinear_175(double ft, double flp) => 0.3 * ft - 0.1;
            internal double FtLinear_176(double ft, double flp) => 0.1 - 0.3 * ft;
            internal double FixedMinusPoint9_177(double ft, double flp) => -0.9;
            internal double FixedPoint3_178(double ft, double flp) => 0.3;
            internal double FixedMinusPoint2_179(double ft, double flp) => -0.2;
            internal double FixedMinusOne_180(double ft, double flp) => -1d;
            internal double FixedPoint3_181(double ft, double flp) => 0.3;
            internal double FtLinear_182(double ft, double flp) => 0.3 * ft - 0.1;
            internal double FtLinear_183(double ft, double flp) => -0.3 - 0.2 * ft;
            /// <summary>
            /// The bracket uses intercept -0.35 and slope -0.2: ft = 1 with flp = 2 gives about
            /// -1.1, and flp = 0.0 gives -0.0 for any finite ft.
            /// </summary>
            internal double FtLinearTimesFlp_184(double ft, double flp) => (-0.35 - 0.2 * ft) * flp;
            internal double FixedMinusPoint9_185(double ft, double flp) => -0.9;
            /// <summary>
            /// Unary minus yields the same value as multiplying by -1d in FlpNegated_002, so both
            /// negate flp identically, including NaN and signed zero.
            /// </summary>
            internal double FlpNegated_186(double ft, double flp) => -flp;
            internal double FtLinear_187(double ft, double flp) => 0.1 * ft - 0.15;
            internal double FtLinear_188(double ft, double flp) => 0.7 - 0.3 * ft;
            internal double FtLinear_189(double ft, double flp) => 0.2 * ft - 0.45;
            internal double FixedZero_190(double ft, double flp) => 0d;
            internal double FtLinear_191(double ft, double flp) => 0.4 * ft - 0.25;
            internal double FtLinear_192(double ft, double flp) => 0.1 - 0.2 * ft;
            internal double FtLinear_193(double ft, double flp) => 0.2 * ft - 0.05;
            internal double FtLinear_194(double ft, double flp) => 0.4 * ft - 0.25;
            internal double FtLinear_195(double ft, double flp) => 0.7 - 0.3 * ft;
            internal double FtLinear_196(double ft, double flp) => 0.3 + 0.2 * ft;
            /// <summary>
            /// Returns the negative of FtLinearTimesFlp_184 for the same inputs: ft = 1 with flp =
            /// 2 gives about 1.1.
            /// </summary>
            internal double FtLinearTimesFlp_197(double ft, double flp) => (0.35 + 0.2 * ft) * flp;
            internal double FixedPoint9_198(double ft, double flp) => 0.9;
            internal double FlpIdentity_199(double ft, double flp) => flp;
            internal double FtLinear_200(double ft, double flp) => 0.15 - 0.1 * ft;
            internal double FtLinear_201(double ft, double flp) => 0.3 * ft - 0.7;
            internal double FtLinear_202(double ft, double flp) => 0.45 - 0.2 * ft;
            internal double FixedZero_203(double ft, double flp) => 0d;
            /// <summary>
            /// Zero near ft = 0.625: ft = 0 gives 0.25, and ft = 1 gives about -0.15.
            /// </summary>
            internal double FtLinear_204(double ft, double flp) => 0.25 - 0.4 * ft;
            internal double FtLinear_205(double ft, double flp) => 0.2 * ft - 0.1;
            internal double FtLinear_206(double ft, double flp) => 0.05 - 0.2 * ft;
            internal double FtLinear_207(double ft, double flp) => 0.25 - 0.4 * ft;
            internal double FtLinear_208(double ft, double flp) => 0.3 * ft - 0.7;
            internal double FtLinear_209(double ft, double flp) => -0.3 - 0.2 * ft;
            internal double FtLinearTimesFlp_210(double ft, double flp) => (-0.35 - 0.2 * ft) * flp;
            internal double FixedPoint9_211(double ft, double flp) => 0.9;
            internal double FlpIdentity_212(double ft, double flp) => flp;
            internal double FtLinear_213(double ft, double flp) => 0.1 * ft - 0.15;
            internal double FtLinear_214(double ft, double flp) => 0.7 - 0.3 * ft;
            internal double FtLinear_215(double ft, double flp) => 0.2 * ft - 0.45;
            internal double FixedZero_216(double ft, double flp) => 0d;
            internal double FtLinear_217(double ft, double flp) => 0.25 - 0.4 * ft;
            internal double FtLinear_218(double ft, double flp) => 0.2 * ft - 0.1;
            internal double FtLinear_219(double ft, double flp) => 0.2 * ft - 0.05;
            internal double FtLinear_220(double ft, double flp) => 0.25 - 0.4 * ft;
            internal double FtLinear_221(double ft, double flp) => 0.7 - 0.3 * ft;
            internal double FtLinear_222(double ft, double flp) => 0.3 + 0.2 * ft;
            internal double FtLinearTimesFlp_223(double ft, double flp) => (0.35 + 0.2 * ft) * flp;
            internal double FixedMinusPoint9_224(double ft, double flp) => -0.9;
            /// <summary>
            /// The second parameter is named flpOST, but only its position matters: it receives
            /// whatever value a caller passes second, and the result is that value negated.
            /// </summary>
            internal double FlpNegated_225(double ft, double flpOST) => -flpOST;
            internal double FtLinear_226(double ft, double flp) => 0.15 - 0.1 * ft;
            internal double FtLinear_227(double ft, double flp) => 0.3 * ft - 0.7;
            internal double FtLinear_228(double ft, double flp) => 0.45 - 0.2 * ft;
            internal double FixedZero_229(double ft, double flp) => 0d;
            internal double FtLinear_230(double ft, double flp) => 0.4 * ft - 0.25;
            internal double FtLinear_231(double ft, double flp) => 0.1 - 0.2 * ft;
            internal double FtLinear_232(double ft, double flp) => 0.05 - 0.2 * ft;
            internal double FtLinear_233(double ft, double flp) => 0.4 * ft - 0.25;
            internal double FtLinear_234(double ft, double flp) => 0.3 * ft - 0.7;
            /// <summary>
            /// Exact zero at ft = 1.5, because 0.5 * 1.5 is exactly 0.75. ft = 1 gives exactly
            /// 0.25.
            /// </summary>
            internal double FtLinear_235(double ft, double flp) => 0.75 - 0.5 * ft;
            /// <summary>
            /// ft = 1 with flp = 10 gives about 2. Any NaN in either argument gives NaN.
            /// </summary>
            internal double FtLinearTimesFlp_236(double ft, double flp) => (0.6 - 0.4 * ft) * flp;
            internal double FtLinear_237(double ft, double flp) => 0.55 + 0.2 * ft;
            /// <summary>
            /// As with flpOST above, flpOSA is simply the second argument. The result is its
            /// negation, so 3 gives -3.
            /// </summary>
            internal double FlpNegated_238(double ft, double flpOSA) => -flpOSA;
            internal double FtLinear_239(double ft, double flp) => 0.1 * ft - 0.45;
            internal double FixedOne_240(double ft, double flp) => 1d;
            internal double FixedMinusOne_241(double ft, double flp) => -1d;
            internal double FtLinear_242(double ft, double flp) => -0.2 - 0.1 * ft;
            internal double FtLinear_243(double ft, double flp) => 0.3 - 0.2 * ft;
            internal double FtLinear_244(double ft, double flp) => 0.1 * ft - 0.2;
            /// <summary>
            /// With no intercept, ft = 0 gives -0.0, since -0.2 times 0.0 keeps the sign. It
            /// compares equal to zero, but dividing by it yields negative infinity. ft = 1 gives
            /// -0.2.
            /// </summary>
            internal double FtLinear_245(double ft, double flp) => -0.2 * ft;
            internal double FtLinear_246(double ft, double flp) => 0.3 - 0.2 * ft;
            internal double FixedOne_247(double ft, double flp) => 1d;
            /// <summary>
            /// Exact zero at ft = 1.5, because 0.5 * 1.5 is exactly 0.75. ft = 1 gives -0.25.
            /// </summary>
            internal double FtLinear_248(double ft, double flp) => -0.75 + 0.5 * ft;
            internal double FtLinearTimesFlp_249(double ft, double flp) => (-0.6 + 0.4 * ft) * flp;
            internal double FtLinear_250(double ft, double flp) => -0.55 - 0.2 * ft;
            internal double FlpIdentity_251(double ft, double flpOSA) => flpOSA;
            internal double FtLinear_252(double ft, double flp) => 0.45 - 0.1 * ft;
            internal double FixedMinusOne_253(double ft, double flp) => -1d;
            internal double FixedOne_254(double ft, double flp) => 1d;
            internal double FtLinear_255(double ft, double flp) => 0.2 + 0.1 * ft;
            internal double FtLinear_256(double ft, double flp) => 0.2 * ft - 0.3;
            internal double FtLinear_257(double ft, double flp) => 0.2 - 0.1 * ft;
            /// <summary>
            /// Negative of FtLinear_245: ft = 0 gives +0.0 here, and ft = 1 gives 0.2.
            /// </summary>
            internal double FtLinear_258(double ft, double flp) => 0.2 * ft;
            internal double FtLinear_259(double ft, double flp) => 0.2 * ft - 0.3;
            internal double FixedMinusOne_260(double ft, double flp) => -1d;
            internal double FtLinear_261(double ft, double flp) => 0.75 - 0.5 * ft;
            internal double FtLinearTimesFlp_262(double ft, double flp) => (0.6 - 0.4 * ft) * flp;
            internal double FtLinear_263(double ft, double flp) => -0.55 - 0.2 * ft;
            internal double FlpIdentity_264(double ft, double flpOSA) => flpOSA;
            internal double FtLinear_265(double ft, double flp) => -0.45 + 0.1 * ft;
            internal double FixedOne_266(double ft, double flp) => 1d;
            internal double FixedMinusOne_267(double ft, double flp) => -1d;
            internal double FtLinear_268(double ft, double flp) => 0.2 + 0.1 * ft;
            internal double FtLinear_269(double ft, double flp) => 0.2 * ft - 0.3;
            internal double FtLinear_270(double ft, double flp) => 0.2 - 0.1 * ft;
            internal double FtLinear_271(double ft, double flp) => -0.2 * ft;
            internal double FtLinear_272(double ft, double flp) => 0.2 * ft - 0.3;
            internal double FixedOne_273(double ft, double flp) => 1d;
            internal double FtLinear_274(double ft, double flp) => -0.75 + 0.5 * ft;
            internal double FtLinearTimesFlp_275(double ft, double flp) => (-0.6 + 0.4 * ft) * flp;
            internal double FtLinear_276(double ft, double flp) => 0.55 + 0.2 * ft;
            internal double FlpNegated_277(double ft, double flpOSA) => -flpOSA;
            internal double FtLinear_278(double ft, double flp) => 0.45 - 0.1 * ft;
            internal double FixedMinusOne_279(double ft, double flp) => -1d;
            internal double FixedOne_280(double ft, double flp) => 1d;
            internal double FtLinear_281(double ft, double flp) => -0.2 - 0.1 * ft;
            internal double FtLinear_282(double ft, double flp) => 0.3 - 0.2 * ft;
            internal double FtLinear_283(double ft, double flp) => 0.1 * ft - 0.2;
            internal double FtLinear_284(double ft, double flp) => 0.2 * ft;
            internal double FtLinear_285(double ft, double flp) => 0.3 - 0.2 * ft;
            internal double FixedMinusOne_286(double ft, double flp) => -1d;
            internal double FixedMinusOne_287(double dummy1, double dummy2) => -1d;
            internal double FlpNegated_288(double dummy1, double flp) => -1d * flp;
            internal double FixedZero_289(double dummy1, double dummy2) => 0d;
            internal double FixedZero_290(double dummy1, double dummy2) => 0d;
            internal double FtLinear_291(double ft, double dummy2) => 0.3 - 0.2 * ft;
            internal double FixedMinusPoint9_292(double dummy1, double dummy2) => -0.9;
            internal double FtLinear_293(double ft, double dummy2) => 0.4 * ft + 0.4;
            internal double FixedZero_294(double dummy1, double dummy2) => 0d;
            internal double FixedZero_295(double dummy1, double dummy2) => 0d;
            internal double FixedZero_296(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// Slope 0.8 and intercept -0.15: ft = 0 gives -0.15, ft = 0.1875 gives about 0, and ft
            /// = 1 gives about 0.65.
            /// </summary>
            internal double FtLinear_297(double ft, double dummy2) => 0.8 * ft - 0.15;
            internal double FixedZero_298(double dummy1, double dummy2) => 0d;
            internal double FixedMinusPoint9_299(double dummy1, double dummy2) => -0.9;
            internal double FixedOne_300(double dummy1, double dummy2) => 1d;
            internal double FlpScaled_301(double dummy1, double flp) => 1d * flp;
            internal double FixedZero_302(double dummy1, double dummy2) => 0d;
            internal double FixedZero_303(double dummy1, double dummy2) => 0d;
            internal double FtLinear_304(double ft, double dummy2) => 0.2 * ft - 0.3;
            internal double FixedPoint9_305(double dummy1, double dummy2) => 0.9;
            internal double FtLinear_306(double ft, double dummy2) => -0.4 * ft - 0.4;
            internal double FixedZero_307(double dummy1, double dummy2) => 0d;
            internal double FixedZero_308(double dummy1, double dummy2) => 0d;
            internal double FixedZero_309(double dummy1, double dummy2) => 0d;
            internal double FtLinear_310(double ft, double dummy2) => 0.15 - 0.8 * ft;
            internal double FixedZero_311(double dummy1, double dummy2) => 0d;
            internal double FixedPoint9_312(double dummy1, double dummy2) => 0.9;
            internal double FtLinear_313(double ft, double dummy2) => -0.75 - 0.2 * ft;
            /// <summary>
            /// Unlike the methods around it, this one reads its second argument: ft = 1 with flp =
            /// 2 gives about -1.9.
            /// </summary>
            internal double FtLinearTimesFlp_314(double ft, double flp) => (-0.75 - 0.2 * ft) * flp;
            internal double FixedZero_315(double dummy1, double dummy2) => 0d;
            internal double FixedZero_316(double dummy1, double dummy2) => 0d;
            /// <summary>
            /// Written with the ft term first, but addition order does not change the result, so it
            /// equals 0.2 - 0.4 * ft. ft = 0.5 gives exactly 0.
            /// </summary>
            internal double FtLinear_317(double ft, double dummy2) => -0.4 * ft + 0.2;
            internal double FixedPoint1_318(double dummy1, double dummy2) => 0.1;
            internal double FixedMinusPoint15_319(double dummy1, double dummy2) => -0.15;
            internal double FixedZero_320(double dummy1, double dummy2) => 0d;
            internal double FixedZero_321(double dummy1, double dummy2) => 0d;
            internal double FixedZero_322(double dummy1, double dummy2) => 0d;
            internal double FixedZero_323(double dummy1, double dummy2) => 0d;
            internal double FixedZero_324(double dummy1, double dummy2) => 0d;
            internal double FixedPoint1_325(double dummy1, double dummy2) => 0.1;
            /// <summary>
            /// At least 0.75 for every non-negative ft: ft = 0 gives 0.75, and ft = 1 gives about
            /// 0.95. FtLinearTimesFlp_327 multiplies this same bracket by flp.
            /// </summary>
            internal double FtLinear_326(double ft, double dummy2) => 0.75 + 0.2 * ft;
            internal double FtLinearTimesFlp_327(double ft, double flp) => (0.75 + 0.2 * ft) * flp;
            internal double FixedZero_328(double dummy1, double dummy2) => 0d;
            internal double FixedZero_329(double dummy1, double dummy2) => 0d;
            internal double FtLinear_330(double ft, double dummy2) => 0.4 * ft - 0.2;
            internal double FixedMinusPoint1_331(double dummy1, double dummy2) => -0.1;
            internal double FixedPoint15_332(double dummy1, double dummy2) => 0.15;
            internal double FixedZero_333(double dummy1, double dummy2) => 0d;
            internal double FixedZero_334(double dummy1, double dummy2) => 0d;
            internal double FixedZero_335(double dummy1, double dummy2) => 0d;
            internal double FixedZero_336(double dummy1, double dummy2) => 0d;
            internal double FixedZero_337(double dummy1, double dummy2) => 0d;
            internal double FixedMinusPoint1_338(double dummy1, double dummy2) => -0.1;
            internal double FtLinear_339(double ft, double dummy2) => 0.1 - 0.2 * ft;
            internal double FtLinearTimesFlp_340(double ft, double flp) => (0.1 - 0.2 * ft) * flp;
            /// <summary>
            /// Slope exactly -1: ft = 1 gives about 0.1, and ft = 1.1 gives exactly 0, since
            /// subtracting equal doubles is exact.
            /// </summary>
            internal double FtLinear_341(double ft, double dummy2) => 1.1 - ft;
            internal double FixedZero_342(double dummy1, double dummy2) => 0d;
            internal double FixedZero_343(double dummy1, double dummy2) => 0d;
            internal double FixedZero_344(double dummy1, double dummy2) => 0d;
            internal double FixedZero_345(double dummy1, double dummy2) => 0d;
            internal double FtLinear_346(double ft, double dummy2) => 0.2 - 0.2 * ft;
            internal double FixedOne_347(double dummy1, double dummy2) => 1d;
            internal double FixedMinusOne_348(double dummy1, double dummy2) => -1d;
            internal double FtLinear_349(double ft, double dummy2) => 0.7 - 0.4 * ft;
            internal double FixedOne_350(double dummy1, double dummy2) => 1d;
            internal double FixedZero_351(double dummy1, double dummy2) => 0d;
            internal double FtLinear_352(double ft, double flp) => 0.2 * ft - 0.1;
            internal double FtLinearTimesFlp_353(double ft, double flp) => (0.2 * ft - 0.1) * flp;
            /// <summary>
            /// Negative of FtLinear_341 from the paired run: ft = 2 gives about 0.9.
            /// </summary>
            internal double FtLinear_354(double ft, double flp) => ft - 1.1;
            internal double FixedZero_355(double ft, double flp) => 0d;
            internal double FixedZero_356(double ft, double flp) => 0d;
            internal double FixedZero_357(double ft, double flp) => 0d;
            internal double FixedZero_358(double ft, double flp) => 0d;
            internal double FtLinear_359(double ft, double flp) => 0.2 * ft - 0.2;
            internal double FixedMinusOne_360(double ft, double flp) => -1d;
            internal double FixedOne_361(double ft, double flp) => 1d;
            internal double FtLinear_362(double ft, double flp) => 0.4 * ft - 0.7;
            internal double FixedMinusOne_363(double ft, double flp) => -1d;
            internal double FixedZero_364(double ft, double flp) => 0d;
            internal double FtLinear_365(double ft, double flp) => 0.1 - 0.2 * ft;
            internal double FtLinearTimesFlp_366(double ft, double flp) => (0.1 - 0.2 * ft) * flp;
            internal double FtLinear_367(double ft, double flp) => ft - 1.1;
            internal double FixedZero_368(double ft, double flp) => 0d;
            internal double FixedZero_369(double ft, double flp) => 0d;
            internal double FixedZero_370(double ft, double flp) => 0d;
            internal double FixedZero_371(double ft, double flp) => 0d;
            internal double FtLinear_372(double ft, double flp) => 0.2 * ft - 0.2;
            internal double FixedMinusOne_373(double ft, double flp) => -1d;
            internal double FixedOne_374(double ft, double flp) => 1d;
            /// <summary>
            /// ft = 0 gives 0.7, ft = 1.75 gives about 0, and ft = 2 gives about -0.1. This method
            /// and the two after it have no mirror entry, because the numbering ends at 387.
            /// </summary>
            internal double FtLinear_375(double ft, double flp) => 0.7 - 0.4 * ft;
            internal double FixedMinusOne_376(double ft, double flp) => -1d;
            internal double FixedZero_377(double ft, double flp) => 0d;
            internal double FtLinear_378(double ft, double flp) => 0.2 * ft - 0.1;
            internal double FtLinearTimesFlp_379(double ft, double flp) => (0.2 * ft - 0.1) * flp;
            internal double FtLinear_380(double ft, double flp) => 1.1 - ft;
            internal double FixedZero_381(double ft, double flp) => 0d;
            internal double FixedZero_382(double ft, double flp) => 0d;
            internal double FixedZero_383(double ft, double flp) => 0d;
            internal double FixedZero_384(double ft, double flp) => 0d;
            internal double FtLinear_385(double ft, double flp) => 0.2 - 0.2 * ft;
            internal double FixedOne_386(double ft, double flp) => 1d;
            /// <summary>
            /// Final formula, the negative of FixedOne_374 thirteen numbers earlier. A new formula
            /// needs its own method with the same two-double signature to bind to the same delegate
            /// type.
            /// </summary>
            internal double FixedMinusOne_387(double ft, double flp) => -1d;
            #endregion
        }
    }
}
