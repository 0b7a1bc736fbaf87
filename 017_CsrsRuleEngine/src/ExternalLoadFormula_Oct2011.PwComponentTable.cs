/*
 * Builds a shared lookup that maps each pair of assessment type and load case to a formula
 * delegate taking fifteen positional inputs. The table lives in a static field and is filled once,
 * by InitPwComponentDECTable, only while that field is null. Every formula includes the factor
 * Math.Sqrt((l0 + lamda - 125) / l). Each parameter slot holds the same input in every entry, so a
 * lambda names only the slots it reads and calls the rest dummy.
 */
using System;
using System.Collections.Concurrent;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class ExternalLoadFormula_Oct2011
    {
        /// <summary>
        /// Fills the table with 38 entries: 22 under BucklingResistance and 16 under
        /// AsBuiltAdequacy. The slot order shared by all lambdas is fps, fnl, fh, ka, kp, fyz, cw,
        /// l0, lamda, l, ft, y, theta, fybl, fp. Formulas read inputs by position, not by name, so
        /// every caller must pass values in exactly this order.
        /// </summary>
        private static void InitPwComponentDECTable()
        {
            // The null check makes this a one-time initializer. Once the field is set, later calls
            // return without rebuilding the table or changing its entries.
            if (sm_pwComponentDecTable == null)
            {
                // The key is a Tuple, which compares by its components, so any equal
                // (AssessmentType, EnumLoadCase) pair built elsewhere matches the entry added
                // here.
                sm_pwComponentDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, PwComponentDelegate>();
                // The result is seven input factors times the square-root term; slots 11 to 15 are
                // ignored. Example: l0 = 200, lamda = 25, l = 25 gives (200 + 25 - 125) / 25 = 4,
                // whose root is 2, so the result is 2 * fps * fnl * fh * ka * kp * fyz * cw. If l0
                // + lamda falls below 125, the argument is negative and Math.Sqrt returns NaN.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X1),
                                              (fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, dummy1, dummy2, dummy3, dummy4, dummy5) => fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // X2 repeats the X1 formula exactly. X1, X2, X4, X5, X8 and X12 each hold their
                // own copy, so changing this formula means editing every one of those entries.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X2),
                                              (fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, dummy1, dummy2, dummy3, dummy4, dummy5) => fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // X4 and X5 exist only under BucklingResistance. The AsBuiltAdequacy group has no
                // entry for either load case.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X4),
                                              (fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, dummy1, dummy2, dummy3, dummy4, dummy5) => fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X5),
                                              (fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, dummy1, dummy2, dummy3, dummy4, dummy5) => fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // X8 uses the same plain product formula as X1.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X8),
                                              (fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, dummy1, dummy2, dummy3, dummy4, dummy5) => fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // X12 is the last load case that uses the plain product formula.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X12),
                                              (fps, fnl, fh, ka, kp, fyz, cw, l0, lamda, l, dummy1, dummy2, dummy3, dummy4, dummy5) => fps * fnl * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // Reads y, theta and fybl from slots 12 to 14 and ignores fh, ka, kp and fyz. fnl
                // multiplies the whole sum, so it also scales the y term. Math.Sin takes theta in
                // radians. Example: theta = 0 removes the first term; with a root of 2 and fybl =
                // 0, the result is 0.88 * 2 * fps * cw * fnl = 1.76 * fps * cw * fnl.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XA),
                                              (fps, fnl, dummy1, dummy2, dummy3, dummy4, cw, l0, lamda, l, dummy5, y, theta, fybl, dummy6) => fnl * (10 * y * Math.Sin(theta) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1)));
                // XA0 uses the XA formula unchanged, with the y term added.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XA0),
                                              (fps, fnl, dummy1, dummy2, dummy3, dummy4, cw, l0, lamda, l, dummy5, y, theta, fybl, dummy6) => fnl * (10 * y * Math.Sin(theta) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1)));
                // XC flips the sign of the y term. With y = 1 and theta = π/2, XA adds 10 inside
                // the bracket while XC subtracts 10; the 0.88 term is the same in both.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XC),
                                              (fps, fnl, dummy1, dummy2, dummy3, dummy4, cw, l0, lamda, l, dummy5, y, theta, fybl, dummy6) => fnl * (-10 * y * Math.Sin(theta) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1)));
                // XD0 shares the subtracting formula of XC, not the adding formula of XA0.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XD0 ),
                                              (fps, fnl, dummy1, dummy2, dummy3, dummy4, cw, l0, lamda, l, dummy5, y, theta, fybl, dummy6) => fnl * (-10 * y * Math.Sin(theta) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1)));
                // Uses the constant 4.5 and, of the slot 3 to 6 factors, reads only fyz; fh, ka,
                // kp and the y group are ignored. With a root of 2, the result is 9 * fps * fnl *
                // fyz * cw.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XE),
                                              (fps, fnl, dummy1, dummy2, dummy3, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, dummy8) => 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // XE0, XF and XF0 repeat the XE formula.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XE0),
                                              (fps, fnl, dummy1, dummy2, dummy3, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, dummy8) => 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XF),
                                              (fps, fnl, dummy1, dummy2, dummy3, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, dummy8) => 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XF0),
                                              (fps, fnl, dummy1, dummy2, dummy3, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, dummy8) => 4.5 * fps * fnl * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // Uses the constant 1.38 with ka, kp and fyz but leaves out fh, which is the
                // difference from the X1 group apart from the constant.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X90),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, dummy2, dummy3, dummy4, dummy5, dummy6) => 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // X90R, XC0 and XC0R repeat the X90 formula.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.X90R),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, dummy2, dummy3, dummy4, dummy5, dummy6) => 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XC0),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, dummy2, dummy3, dummy4, dummy5, dummy6) => 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XC0R),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, dummy2, dummy3, dummy4, dummy5, dummy6) => 1.38 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // Adds slot 11, ft, through the factor (1 + 0.5 * ft) on top of the 0.81 product.
                // For example, ft = 0 leaves 0.81, and ft = 2 doubles it to an overall 1.62.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XG),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, ft, dummy2, dummy3, dummy4, dummy5) => 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l) * (1 + 0.5 * ft));
                // XG0, XH and XH0 repeat the XG formula.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XG0),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, ft, dummy2, dummy3, dummy4, dummy5) => 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l) * (1 + 0.5 * ft));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XH),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, ft, dummy2, dummy3, dummy4, dummy5) => 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l) * (1 + 0.5 * ft));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.BucklingResistance, EnumLoadCase.XH0),
                                              (fps, fnl, dummy1, ka, kp, fyz, cw, l0, lamda, l, ft, dummy2, dummy3, dummy4, dummy5) => 0.81 * fps * fnl * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l) * (1 + 0.5 * ft));
                // AsBuiltAdequacy entries ignore slots 1 and 2 and instead read fp from slot 15,
                // which stands where fps * fnl stood. With a root of 2, the result is 2 * fp * fh
                // * ka * kp * fyz * cw.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X1),
                                              (dummy1, dummy2, fh, ka, kp, fyz, cw, l0, lamda, l, dummy3, dummy4, dummy5, dummy6, fp) => fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // X2, X8 and X12 repeat this formula; X4 and X5 have no AsBuiltAdequacy entry.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X2),
                                              (dummy1, dummy2, fh, ka, kp, fyz, cw, l0, lamda, l, dummy3, dummy4, dummy5, dummy6, fp) => fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X8),
                                              (dummy1, dummy2, fh, ka, kp, fyz, cw, l0, lamda, l, dummy3, dummy4, dummy5, dummy6, fp) => fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X12),
                                              (dummy1, dummy2, fh, ka, kp, fyz, cw, l0, lamda, l, dummy3, dummy4, dummy5, dummy6, fp) => fp * fh * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // Unlike the BucklingResistance XA entry, nothing multiplies the whole sum, so the
                // y term is unscaled, and fp takes the place of fps in the 0.88 term. Example:
                // theta = 0, a root of 2 and fybl = 1 give 0.88 * fp * cw * 2 * 2 = 3.52 * fp *
                // cw.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XA),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, dummy6, cw, l0, lamda, l, dummy7, y, theta, fybl, fp) => 10 * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1));
                // XA0 repeats the adding formula of XA in this group.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XA0),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, dummy6, cw, l0, lamda, l, dummy7, y, theta, fybl, fp) => 10 * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1));
                // Subtracts the y term, matching the sign choice made for the BucklingResistance
                // XC entry.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XC),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, dummy6, cw, l0, lamda, l, dummy7, y, theta, fybl, fp) => -10 * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1));
                // XD0 again follows the XC formula within this group.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XD0),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, dummy6, cw, l0, lamda, l, dummy7, y, theta, fybl, fp) => -10 * y * Math.Sin(theta) + 0.88 * fp * cw * Math.Sqrt((l0 + lamda - 125) / l) * (fybl + 1));
                // Computes 4.5 * fp * fyz * cw times the root, ignoring fh, ka and kp as the
                // BucklingResistance XE entry does.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XE),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, fyz, cw, l0, lamda, l, dummy6, dummy7, dummy8, dummy9, fp) => 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // XE0, XF and XF0 repeat the 4.5 formula for this group.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XE0),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, fyz, cw, l0, lamda, l, dummy6, dummy7, dummy8, dummy9, fp) => 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XF),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, fyz, cw, l0, lamda, l, dummy6, dummy7, dummy8, dummy9, fp) => 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XF0),
                                              (dummy1, dummy2, dummy3, dummy4, dummy5, fyz, cw, l0, lamda, l, dummy6, dummy7, dummy8, dummy9, fp) => 4.5 * fp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // Computes 1.38 * fp * ka * kp * fyz * cw times the root; fh is left out here too.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X90),
                                              (dummy1, dummy2, dummy3, ka, kp, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, fp) => 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // X90R and XC0 repeat the X90 formula.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.X90R),
                                              (dummy1, dummy2, dummy3, ka, kp, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, fp) => 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XC0),
                                              (dummy1, dummy2, dummy3, ka, kp, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, fp) => 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
                // This is the last entry. The AsBuiltAdequacy group has no XG, XG0, XH or XH0
                // keys, so those pairs have no formula in the table.
                sm_pwComponentDecTable.TryAdd(Tuple.Create<AssessmentType, EnumLoadCase>(AssessmentType.AsBuiltAdequacy, EnumLoadCase.XC0R),
                                              (dummy1, dummy2, dummy3, ka, kp, fyz, cw, l0, lamda, l, dummy4, dummy5, dummy6, dummy7, fp) => 1.38 * fp * ka * kp * fyz * cw * Math.Sqrt((l0 + lamda - 125) / l));
            }
        }		
    }
}
