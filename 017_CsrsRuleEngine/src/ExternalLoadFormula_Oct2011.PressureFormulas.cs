/*
 * Computes the external pressures on a hull: wave pressure and its factors, dynamic deck pressure,
 * bottom slamming pressure and bow impact pressure, plus a floor for distributed loads. Most
 * factors come from static tables keyed by the assessment type and load case. Those tables hold
 * delegates or lookup objects, and a key that is not in the table yields 0 rather than an error.
 * PwZLessEqualTLC computes the wave factors in sequence and feeds them into PwComponent and then
 * into a final scaling delegate. DynamicDeckPressure_Pd instead calls
 * ExternalLoadFormula_April2013.HydroDynamicPressure_Pw and picks a port or starboard value.
 * Intermediate factors are returned through out parameters so callers can report them, and the
 * slamming and bow paths also write them to the debug log.
 */
namespace Csrs.RuleEngine
{
    using Csrs.Common;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModelEntities;
    using Csrs.DataModelModule;
    using Csrs.NonRuleCalculationsModule;
    using System;
    using System.Collections.Concurrent;
    using System.Linq;
    public partial class ExternalLoadFormula_Oct2011
    {
        #region Pw.20201001

        /// <summary>
        /// Builds the wave pressure in three stages. First it computes fnl, fh, ka, kp, lamda and
        /// fyz, and fp for the Ultimate assessment only. It then combines them into phs through the
        /// component table. Finally it scales phs together with the supplied pwComponent through
        /// sm_pwDecTable. Each factor is exposed through an out parameter, and loadScenario affects
        /// only fnl.
        /// </summary>
        public static double PwZLessEqualTLC(AssessmentType assessment,
                                            EnumDesignLoadScenario loadScenario,
                                            EnumLoadCase loadCase,
                                            double pwComponent, 
                                            double z, 
                                            double tlc, 
                                            double fps,
                                            double cw,
                                            double l0, 
                                            double l,
                                            double ft,
                                            double y, 
                                            double theta, 
                                            double fybl, 
                                            double fyb, 
                                            double fxl,
                                            double cb,
                                            double tTheta,
                                            double b,
                                            out double fnl, out double fh, out double ka,out double kp, out double lamda, out double fyz,out double phs)
        {

            double Pw = 0;
            fnl= PwFnl(loadCase, loadScenario); 
            fh= PwFh(assessment, loadCase, ft); 
            ka= PwKa(assessment, loadCase, y, ft, fyb, fxl, cb);
            kp = PwKp(assessment, loadCase, ft, fyb, y, fxl);
            lamda = PwLamda(loadCase, ft, l, tTheta);

            // fp has a table entry only for the Ultimate assessment. Every other assessment passes
            // 0 into the component delegate.
            double fp = assessment == AssessmentType.Ultimate ? GetFp(assessment, loadCase, ft, l, b) : 0;

            // z and tlc are used only here, through the fyz delegate, so they reach the final
            // pressure only by way of fyz.
            fyz= PwFyz(assessment, loadCase,  z,  tlc,  fyb,  fybl,  y);
            // This step must run after all the factor lookups above, because the component
            // delegate consumes every one of them.
            phs = PwComponent(assessment, loadCase, fps, fnl, fh, ka, kp, fyz,
                                       cw, l0, lamda, l, ft, y, theta, fybl, fp);
            //From Rules for the C&O of GO Ships HarBour Services DNVGL-RU-SHIP : 3.3.6.2 Ultimate strength assessment wave load
            if (sm_pwDecTable.ContainsKey(Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)))
            {
                //Ultimate Scaling
                Pw = sm_pwDecTable[Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)](phs, pwComponent);
            }

            // If sm_pwDecTable has no entry for the assessment and load case pair, this returns 0
            // even though every out factor has already been filled.
            return Pw;
        }


        /// <summary>
        /// Combines the precomputed factors by dispatching to the delegate that is stored for the
        /// (assessment, loadCase) pair. Pairs without an entry give 0.
        /// </summary>
        public static double PwComponent(AssessmentType assessment,
                                        EnumLoadCase loadCase,
                                        double fps,
                                        double fnl, 
                                        double fh,
                                        double ka,
                                        double kp,
                                        double fyz,
                                        double cw, 
                                        double l0, 
                                        double lamda,
                                        double l,
                                        double ft, 
                                        double y,
                                        double theta,
                                        double fybl,
                                        double fp)
        {
            double comp = 0;
            // The tuple key is created twice, once for the check and once for the indexer. Both
            // use the same (assessment, loadCase) order that the table was keyed with.
            if (sm_pwComponentDecTable.ContainsKey(Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)))
            {
                comp = sm_pwComponentDecTable[Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)](fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, ft, y, theta, fybl, fp);
            }
            return comp;
        }

        //The external hydrostatic pressure component Pwc, in kN/m2, shall be taken as follows
        //Pwc = ρg(z -tLC) for z > t Ref DNV-GL-OS-C103 : 3.3.6.2 Wave pressure (load) Pwc.
        public static double PwComponent(double density, double z, double tlc)
        {
            double Pwc = 0;
            // The result is hydrostatic head times density times g, for example 1.025 × 9.81 × (12
            // − 10) ≈ 20.1 if sm_g is 9.81. Nothing clamps it, so z below tlc gives a negative
            // value.
            Pwc = density * CGD.sm_g * (z - tlc);
            return Pwc;
        }

        /// <summary>
        /// It is assumed that the ship hull cross-section primarily experiences vertical 
        /// hull girder like behaviour about its horizontal neutral axis i.e. net sagging/hogging 
        /// environmental local pressures modified by the effect of ship speed.
        /// Using the default Design Load Scenario(Load Case A), the ultimate strength factor, 
        /// fnl, is the maximum hogging/sagging overpressure which produces the maximum design 
        /// sagging/hogging external load at the bottom of the hull girder along midships, which 
        /// is the same as the static sagging/hogging hydrostatic pressure design environmental 
        /// load.In order to derive the ultimate strength factors, fnl, for Load Case B 
        /// (operating condition), Load Case C (ballast condition) and Load Case D(intact ballast w/wt) n
        /// etsea conditions, the maximum hogging/sagging overpressures producing the maximum
        /// sagging/hogging external pressure at the bottom of the hull girder along midships
        /// was assessed considering the static sagging/hogging hydrostatic pressure environ
        /// mental load and the hogging/sagging wave pressure environmental loads, which 
        /// are assessed by modifying the hogging/sagging overpressures derived for Load Case A
        /// and B by the ratio of under water lengths( draft x block coefficient) for 
        /// ALL LOAD CASES.
        /// </summary>
        public static double PwFnl(EnumLoadCase loadCase,EnumDesignLoadScenario loadScenario)
        {
            // The default stays 0 for any (loadCase, loadScenario) combination without an entry in
            // the table.
            var fnl = 0.0;

            // Unlike the other factor tables, this key puts the load case first and the design
            // load scenario second. The stored delegate takes no arguments and returns fnl
            // directly.
            if (sm_fnlDecTable.ContainsKey(Tuple.Create<EnumLoadCase, EnumDesignLoadScenario>(loadCase, loadScenario)))
            {
                fnl = sm_fnlDecTable[Tuple.Create<EnumLoadCase, EnumDesignLoadScenario>(loadCase, loadScenario)]();
            }
            return fnl;
        }

        public static double PwFyz(AssessmentType assessment, EnumLoadCase loadCase, double z,double tlc,double fyb, double fyb1,double y)
        {
            // Returns 0 when the (assessment, loadCase) pair has no delegate in sm_fyzDecTable.
            double fyz = 0;
            if (sm_fyzDecTable.ContainsKey(Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)))
            {
                fyz = sm_fyzDecTable[Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)](z, tlc, fyb, fyb1, y);
            }
            return fyz;
        }
        public static double PwFh(AssessmentType assessment, EnumLoadCase loadCase, double ft)
        {
            // Returns 0 for pairs that are not in sm_fhDecTable. In that case the component
            // delegate receives fh = 0.
            double fh = 0;

            if (sm_fhDecTable.ContainsKey(Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)))
            {
                fh = sm_fhDecTable[Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)](ft);
            }
            return fh;
        }
        public static double PwLamda(EnumLoadCase loadCase, double ft, double l, double tTheta)
        {
            // This table is keyed by load case alone, so lamda does not depend on the assessment
            // type.
            double lamda = 0;

            if (sm_lamdaDecTable.ContainsKey(loadCase))
            {
                lamda = sm_lamdaDecTable[loadCase](ft, l, tTheta);
            }
            return lamda;
        }
        public static double PwKp(AssessmentType assessment, EnumLoadCase loadCase, double ft, double fyb, double y, double fxl)
        {
            double kp = 0;

            // The kp entry is a range lookup object rather than a delegate. Its LookUp call
            // returns kp directly from the supplied values.
            if (sm_kpDecTable.ContainsKey(Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)))
            {
                kp = sm_kpDecTable[Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)].LookUp(fxl, ft,ft, fyb, y);
            }
            return kp;
        }

        /// <summary>
        /// Shortened ka expression. For example, ft = 1 and fxl = 0.8 give 22 − 15 + 3 × (0 − 0.25
        /// × 1) = 6.25.
        /// </summary>
        public static double AkaOSA(double ft, double fxl)
        {
            //Shortened Formula
            //Ka is to be taken as follows:
            double aKa = 22 - 15 * ft + 3 * (22 * (fxl - 0.8) - 0.25 * (2 - ft));

            return aKa;
        }

        public static double PwKa(AssessmentType assessment, EnumLoadCase loadCase, double y, double ft,double fyb, double fxl,double cb)
        {
            double ka = 0;

            // A two-level lookup: the (assessment, loadCase) pair selects an inner table, that
            // table's fxl indexer selects a delegate, and the delegate then receives y, ft, fyb,
            // fxl and cb.
            if (sm_kaDecTable.ContainsKey(Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)))
            {
                ka = sm_kaDecTable[Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)][fxl](y, ft, fyb, fxl, cb);
            }

            return ka;
        }
        #endregion

        #region ExternalLoad_Pdls
        /// <summary>
        /// Formula : 3.3.10.9 - Load(pressure) on Wet decks [Pdls,Pdws]
        /// </summary>
        public static double GetXll(double x, double lLL, double dLL, double l)
        {
            var xLL = 0.0;
            // Shifts x by the difference between the load-line length, dLL and l. For example, x =
            // 50, lLL = 205, dLL = 3 and l = 200 give xLL = 52.
            xLL = x + (lLL - dLL - l);

            return xLL;
        }

        public static double GetDeckPressureCoefficient(EnumExposedDeckLocation exposedDeckLocation)
        {
            // An exposed deck location without an entry gives a coefficient of 0, which makes the
            // flagged-case result of DynamicDeckPressure_Pd 0.
            double deckPressureCoefficient = 0;

            if (sm_deckPressureCoefficientDecTable.ContainsKey(exposedDeckLocation))
            {
                deckPressureCoefficient = sm_deckPressureCoefficientDecTable[exposedDeckLocation];
            }
            return deckPressureCoefficient;
        }

        public static double GetPdminCoefficient_a(FreeboardType freeBoardType)
        {
            // A freeboard type without an entry gives a = 0. That removes the a × (lLL − 100) term
            // from the long-ship branch of PdMin.
            double pdminCoefficient_a =0;

            if (sm_pdMinCoefficientDecTable.ContainsKey(freeBoardType))
            {
                pdminCoefficient_a = sm_pdMinCoefficientDecTable[freeBoardType];
            }
            return pdminCoefficient_a;
        }

        //Formula : 3.3.10.9.3	Extent of application
        public static double PdMin(double xLL, double lLL, double a)
        {
            //get the range up to 0.75
            double pdMin = 0;
            // The ratio of position to load-line length selects the branch. Only positions beyond
            // 0.75 of lLL use the increasing formulas.
            var result=  xLL / lLL;
            // Beyond 0.75, a ship with lLL ≥ 100 grows linearly from 34.3 at the 0.75 boundary. A
            // shorter ship uses the second expression: for example, lLL = 80 and ratio 0.9 give
            // 12.2 + 8.889 × 2.5 + 3.24 ≈ 37.66.
            if (result <= 0.75)
            {
                // Up to 0.75 the minimum is flat. For example, lLL = 120 gives 34.3, and lLL = 80
                // gives 14.9 + 15.6 = 30.5.
                pdMin = lLL >= 100 ? 34.3 : (14.9 + (0.195 * lLL));
            }
            else
            {
                //a is based on the free board type
                pdMin = lLL >= 100 ? 34.3 + ((14.8 + (a * (lLL - 100))) * ((4 * result) - 3)) : 12.2 + ((lLL / 9) * ((5 * result) - 2)) + 3.6 * (result);
            }
            return pdMin;
        }
        public static double StaticDeckPressure()
        {
            // Always returns 0.0. No input affects it.
            var pS = 0.0;
            return pS;
        }

        /// <summary>
        /// If original, we need to calculate it in the port and stboard side
        /// else take as it is.
        /// </summary>
        public static double DynamicDeckPressure_Pd(
                          double pdMin,
                          double deckPressureCoefficient,
                          double b,
                          double bx, 
                          AssessmentType assessment,
                          EnumDesignLoadScenario loadScenario,
                          EnumLoadCase loadCase,
                          double pwComponent,
                          double lcpZ,
                          double tlc, 
                          double density,
                          double fps,
                          double cw,
                          double l0,
                          double l, 
                          double ft, 
                          double lcpY,
                          double theta,
                          double fybl,
                          double fyb,
                          double fxl,
                          double cb,
                          double tTheta,
                          double yb,
                          out double fnl, out double fh, out double ka,out double kp, out double lamda, out double fyz,out double phs,out double pwwl,out double pwdPort,out double pwdStarBoard, out double pw)
        {
            // fwd is the returned deck pressure. pw, pwdPort and pwdStarBoard are reported
            // separately through out parameters.
            double fwd = 0;
            pw = 0;
            fnl = 0;
            // Every out parameter is set before branching, so whichever path runs, each one has a
            // defined value on return.
            fh = 0;ka = 0;kp = 0;lamda = 0;fyz = 0;phs = 0;pwwl = 0;
            pwdPort = 0;
            pwdStarBoard = 0;
            // Any of the three position flags on the flagged load-case enum selects the single
            // evaluation at the actual point. Any other load case takes the port and starboard
            // path.
            if(loadCase.HasFlag(EnumLoadCase.PdFwd) || loadCase.HasFlag(EnumLoadCase.PdAft) || loadCase.HasFlag(EnumLoadCase.PdMid))
            {
               // This call uses the point's own lcpY, fybl and fyb. Its out factors are passed
               // straight back to the caller.
               pw= ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(
                                                    assessment,
                                                    loadScenario,
                                                    loadCase,
                                                    pwComponent,
                                                    lcpZ,
                                                    tlc,
                                                    density,
                                                    fps,
                                                    cw,
                                                    l0,
                                                    l,
                                                    ft,
                                                    lcpY,
                                                    theta,
                                                    fybl,
                                                    fyb,
                                                    fxl,
                                                    cb,
                                                    tTheta, 
                                                    b,
                                                    bx,
                                                    out fnl, out fh, out ka,out kp,
                                                    out lamda, out fyz, out phs,out pwwl);
                // Floors the wave pressure at pdMin. For example, pw = 25 with pdMin = 34.3
                // becomes 34.3 before the coefficient is applied.
                pw = pw > pdMin ? pw : pdMin;

                // The deck coefficient scales the floored value, so the out pw is the floored
                // pressure without the coefficient.
                fwd = deckPressureCoefficient * pw;
                // The value is reported under the name "Pw" and returned unchanged.
                pw = InitExcelFloatValue(pw, "Pw");
            }
            else
            {
                // At the port edge, y = b/2 feeds the capped breadth ratio and Fybl. These values
                // take the place of the fyb and fybl inputs in the call below.
                var bLocalx_2 = CappedBreadthRatio(b / 2, bx);
                var kl_2 = Fybl(b / 2, b);
                // This path sets neither pw nor the pdMin floor, and the deck coefficient is not
                // applied here.
                pwdPort = ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(
                                                   assessment,
                                                   loadScenario,
                                                   loadCase,
                                                   pwComponent,
                                                   lcpZ,
                                                   tlc,
                                                   density,
                                                   fps,
                                                   cw,
                                                   l0,
                                                   l,
                                                   ft,
                                                   bx / 2,
                                                   theta,
                                                   kl_2,
                                                   bLocalx_2,
                                                   fxl,
                                                   cb,
                                                   tTheta,
                                                   b,
                                                   bx,
                                                   out fnl, out fh, out ka,out kp,
                                                   out lamda, out fyz, out phs,out pwwl);
                //Calculating from Opposite port/starboard end => for -ve value
                bLocalx_2 = CappedBreadthRatio(-b / 2, bx);
                // The starboard evaluation mirrors the port one with negated y, b and bx.
                kl_2 = Fybl(-b / 2, b);
                // This call also writes fnl through pwwl, so after this branch those out factors
                // describe the starboard evaluation, not the port one.
                pwdStarBoard = ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(
                                                   assessment,
                                                   loadScenario,
                                                   loadCase,
                                                   pwComponent,
                                                   lcpZ,
                                                   tlc,
                                                   density,
                                                   fps,
                                                   cw,
                                                   l0,
                                                   l,
                                                   ft,
                                                   -bx / 2,
                                                   theta,
                                                   kl_2,
                                                   bLocalx_2,
                                                   fxl,
                                                   cb,
                                                   tTheta,
                                                   -b,
                                                   -bx,
                                                   out fnl, out fh, out ka,out kp,
                                                   out lamda, out fyz, out phs,out pwwl);



                 // A point at or beyond yb to port takes the port pressure, and one at or beyond
                 // −yb takes the starboard pressure. Any point with |lcpY| < yb gets 0. If both
                 // tests could hold, port wins because it is checked first.
                 fwd = lcpY >= yb ? pwdPort : (lcpY <= -yb ? pwdStarBoard : 0);
            }
            // Reported as "Pd" and passed through unchanged.
            fwd = InitExcelFloatValue(fwd, "Pd");
            return fwd;
        }

        /// <summary>
        /// Return output values as per LRFD rules based on localization, co-ordinate value and assessment type
        /// </summary>
        public static double GetFp(AssessmentType assessment, EnumLoadCase loadCase, double ft, double l, double b)
        {
            // Called from PwZLessEqualTLC only for the Ultimate assessment. Pairs without an entry
            // in sm_fpDecTable give fp = 0.
            double fp = 0;
            if (sm_fpDecTable.ContainsKey(Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)))
            {
                fp = sm_fpDecTable[Tuple.Create<AssessmentType, EnumLoadCase>(assessment, loadCase)](ft, l, b);
            }

            return fp;
        }
        #endregion
        #region ExternalLoad_BottomSlammingPressure_Psl
        public static double BtmSlammingPressure_Psl(double l,
                                                         double xl,
                                                         double fxl, 
                                                         double cb, 
                                                         double tfe,
                                                         double tff,
                                                         ContentType contentType, 
                                                         double d,
                                                         double ztop,
                                                         out double fsl,out double c1,out double c2,out double csl_ft,out double csl_et)
        {
            // The out values are zeroed first, so a draft that fails its threshold below leaves
            // its Csl at 0.
            fsl = 0;c1 = 0;c2 = 0;csl_ft = 0;csl_et = 0;
            double psl = 0;
            // c1 and c2 depend only on ship length and block coefficient. fsl uses c2, so c2 must
            // be computed before fsl.
            c1 = GetC1(l);
            c2 = GetC2(l, cb);
            fsl = GetFsl(xl, fxl, c2);

            // Csl is evaluated only for a draft below 4.5% of l. For example, with l = 200 the
            // limit is 9, so tff = 5 gets a value and tff = 10 keeps 0.
            if (tff < 0.045 * l)
            {
                csl_ft = GetCsl(l, tff);
            }

            if (tfe < 0.045 * l)
            {
                csl_et = GetCsl(l, tfe);
            }

            // The content type chooses which pressure delegate combines the factors with d and
            // ztop. A content type that is not in the table gives psl = 0.
            psl = GetPsl(contentType, l, fsl, csl_ft, csl_et, c1, d,ztop);

            {
                // The block only groups the debug log of the intermediate factors. It does not
                // affect the returned value.
                CsrsFrameworkHelper.Log(string.Format("\r\nC1 : {0}, C2 : {1}, Csl_Et : {2}, Csl_Ft : {3}, Psl : {4}, Ztop : {5}",
                    c1, c2, csl_et, csl_ft, psl,ztop),
                                            EnumCategory.CalculationDebugging,
                                            EnumPriority.Low);

            }

            return psl;
        }

        public static double GetC1(double l)
        {
            double c1 = 0;

            // c1 is 0 up to 180. Above that it becomes negative: for example, l = 200 gives
            // −0.0125 × 20^0.705 ≈ −0.103.
            if (l > 180)
            {
                c1 = -0.0125 * Math.Pow((l - 180), 0.705);
            }

            return c1;
        }

        public static double GetC2(double l, double cb)
        {
            // The result is capped at 0.35. For example, cb = 0.6 and l = 200 give 0.278, while cb
            // = 0.8 and l = 250 give 0.364, which is capped to 0.35.
            var c2 = Math.Min(0.33 * cb + (l / 2500), 0.35);

            return c2;
        }

        public static double GetFsl(double xl, double fxl, double c2)
        {
            double fsl = 0;
            // The range table returns a delegate chosen by xl and c2. That delegate is then
            // evaluated with the same xl and c2.
            FslDelegate interPolDecBottomSlamming = sm_fslRangeExpTable.LookUp(xl, c2, c2);

            fsl = interPolDecBottomSlamming(xl, c2);

            return fsl;
        }

        public static double GetCsl(double l, double t)
        {
            // Csl_FT (or Csl_Et) =	5.95-10.5(tFT/l)^0.2

            double csl_FT_Or_EF = 0.0;

            // For example, t = 5 and l = 200 give 5.95 − 10.5 × 0.025^0.2 ≈ 5.95 − 5.02 = 0.93.
            // The value falls as the draft-to-length ratio grows.
            csl_FT_Or_EF = 5.95 - 10.5 * Math.Pow((t / l), 0.2);

            return csl_FT_Or_EF;
        }

        public static double GetPsl(ContentType contentType, double l, double fsl, double csl_ft, double csl_fe, double c1, double d, double ztop)
        {
            double psl = 0;

            if(sm_pslDecTable.ContainsKey(contentType))
            {
                psl = sm_pslDecTable[contentType](l, fsl, csl_ft, csl_fe, c1, d,ztop);
            }

            return psl;
        }
        #endregion

        #region BowImpactPressure
        /// <summary>
        /// Bow impact pressure at height z. Angles arrive in degrees, are raised to at least 35
        /// degrees, converted to radians for the velocity and gamma steps, and the product is
        /// formed in GetPfb.
        /// </summary>
        public static double BowImpactPressure_Pfb(double l, double xl, double v, double tsc, double tbal, double _zCoorDeck, double z, double alphawl, double betapl)
        {
            double pfb = 0.0;
            double ffb = GetFfb(xl);
            // ho is the absolute distance from tsc, so points above and below that draft are
            // treated alike in the cfb formula.
            double ho = Math.Abs(z - tsc);
            // hfb is the deck height above tsc. It divides inside GetCfb, so a deck at tsc gives a
            // division by zero there.
            double hfb = _zCoorDeck - tsc;
            double cfb = GetCfb(tsc, tbal, z, hfb, ho);

            // Both angles are clamped to at least 35 degrees before conversion. For example, an
            // input of 20 becomes 35 degrees, and alphawl holds radians from here on.
            alphawl = CGD.ToRadians(Math.Max(alphawl, 35));
            betapl =  CGD.ToRadians(Math.Max(betapl, 35));

            double vim = GetVim(l, v, alphawl);
            // gammawl comes back in degrees, and GetPfb converts it again before taking its sine.
            double gammawl = GetGammaWL(alphawl, betapl);
            pfb = GetPfb(ffb, cfb, vim, gammawl);

            {
                CsrsFrameworkHelper.Log(string.Format("\r\nAlphawl : {0}, Betapl : {1}, Ffb : {2}, Ho : {3}, Hfb : {4}, Cfb : {5}, Gammawl : {6}, Vim : {7}, Pfb : {8}",
            alphawl,
            betapl,
            ffb,
            ho,
            hfb,
            cfb,
            CGD.ToRadians(gammawl),
            vim,
            pfb),
            EnumCategory.CalculationDebugging,
            EnumPriority.Low);
            }
            return pfb;
        }

        public static double BowImpactPressure_Pfb_Strakes(double l, double xl, double v, double tsc, double tbal, double _zCoorDeck, double z, double alphawl, double betapl,
                                                    out double ffb, out double cfb, out double hfb, out double ho, out double vim, out double vref, out double alpha_wl, out double gammawl, out double beta_pl)
        {
            // Each out value is initialised first so that all of them are assigned before the
            // calculation proceeds.
            double pfb = 0.0; cfb = 0; ffb = 0; ho = 0; hfb = 0; vim = 0;vref = 0;
            alpha_wl = 0;gammawl = 0; beta_pl = 0;
            ffb = GetFfb(xl);
            ho = Math.Abs(z - tsc);
            hfb = _zCoorDeck - tsc;
            vref = 0.0;
            cfb = GetCfb(tsc, tbal, z, hfb, ho);
            // The same clamping as BowImpactPressure_Pfb is applied, but into the out variables,
            // which leaves the input parameters untouched.
            alpha_wl = CGD.ToRadians(Math.Max(alphawl, 35));
            beta_pl = CGD.ToRadians(Math.Max(betapl, 35));


            // This variant also returns vref, the speed after its floor of 10.
            vim = GetVim_Strakes(l, v, alpha_wl,out vref);
            gammawl = GetGammaWL(alpha_wl, beta_pl);
            // The angles are converted back to degrees only after gamma and vim have used the
            // radian values. The outs therefore report the clamped angles in degrees.
            alpha_wl = CGD.ToDegree(alpha_wl);
            beta_pl = CGD.ToDegree(beta_pl);

            pfb = GetPfb(ffb, cfb, vim, gammawl);

            {
                CsrsFrameworkHelper.Log(string.Format("\r\nAlphawl : {0}, Betapl : {1}, Ffb : {2}, Ho : {3}, Hfb : {4}, Cfb : {5}, Gammawl : {6}, Vim : {7}, Pfb : {8}",
            alpha_wl,
            beta_pl,
            ffb,
            ho,
            hfb,
            cfb,
            CGD.ToRadians(gammawl),
            vim,
            pfb),
            EnumCategory.CalculationDebugging,
            EnumPriority.Low);
            }
            return pfb;
        }
        public static double GetGammaWL(double alphawl, double betapl)
        {
            // In degrees, max of (arctan (tan (βPL)/cos (αWL)), 50 degrees)
            double gamma = 0.0;

            // The inputs are in radians. For example, 35° and 35° give atan(0.700 / 0.819) ≈
            // 40.5°.
            gamma = Math.Atan(Math.Tan(betapl) / Math.Cos(alphawl));
            // The result is returned in degrees and floored at 50, so the 40.5° example yields 50.
            gamma = Math.Max(CGD.ToDegree(gamma), 50);

            return gamma;
        }

        public static double GetFfb(double xl)
        {
            // The range table's xl indexer picks a delegate, which is then evaluated at the same
            // xl.
            double Ffb = sm_ffbRangeExpTable[xl](xl);

            return Ffb;
        }

        /// <summary>
        /// Calculate Vim based on mean velocity in ALL load cases
        /// </summary>
        public static double GetVim(double l, double v, double alphawl)
        {
            double vim = 0.0;
            double vref = 0.0;
            // Speed is taken as 75% of v with a floor of 10. For example, v = 12 gives 9, which
            // becomes 10. With alphawl = 35° and l = 144, vim ≈ 0.514 × 10 × 0.574 + 12 ≈ 14.95.
            vref=Math.Max(0.75 * v, 10);
            vim = 0.514 * vref * Math.Sin(alphawl) + Math.Sqrt(l);//1 knot=0.514m/s

            return vim;
        }

        public static double GetVim_Strakes(double l, double v, double alphawl,out double vref)
        {
            double vim = 0.0;
            // Same formula as GetVim, but vref is exposed to the caller.
            vref = Math.Max(0.75 * v, 10);
            vim = 0.514 * vref * Math.Sin(alphawl) + Math.Sqrt(l);//1 knot=0.514m/s

            return vim;
        }


        public static double GetCfb(double tsc, double tbal, double z, double hfb, double ho)
        {
            // For all load cases, depending on z, cfb may be computed as follows:
            double cfb;
            // Between the ballast draft and tsc, the coefficient is exactly 1.
            if (tbal <= z && z <= tsc)
                cfb = 1;
            else
            {
                // Elsewhere the value lies between 1 and √2. z = tsc + hfb/2 gives ho = hfb/2, an
                // angle of 0 and √2 ≈ 1.414, while z at the deck gives −90°, cos 0 and 1.
                cfb = Math.Sqrt(1+Math.Pow(Math.Cos(CGD.ToRadians(90 * ((hfb - (2 * ho)) / hfb))), 2));
            }

            return cfb;
        }

        public static double GetPfb(double ffb, double cfb, double vim, double gammawl)
        {
            double pfb = 0;
          // gammawl is converted from degrees because GetGammaWL returns degrees. The result grows
          // with the square of vim.
          pfb = CGD.sm_seaDensity * ffb * cfb * Math.Pow(vim, 2) * Math.Sin(CGD.ToRadians(gammawl));
            return pfb;
        }

        #endregion

        #region DistributedLoads
        public static double DistributedLoads_Pdls(double loadValue)
        {
            // Floors the load at 10. For example, 6 becomes 10 and 12 stays 12.
            return Math.Max(loadValue, 10);
        }
        #endregion

        #region Reported pressures
        /// <summary>
        /// The pressure reported under its name ("Pw", "Pd"). No limit for either stands in the
        /// program, so the value is kept as it is.
        /// </summary>
        public static double InitExcelFloatValue(double value, string name)
        {
            // Returns the value unchanged. The name is not used in the calculation.
            return value;
        }
        #endregion
    }
}
