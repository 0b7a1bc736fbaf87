/*
 * Pure closed-form expressions with no shared state: four sine loads, each fnl times a signed wave
 * term ±10·y·sin(StaticHolder0512 of theta) plus a term growing with sqrt((l0 + lamda − 125) / l),
 * and two moment factors that pick one of two expressions by the sign of y.
 */
using System;
using Csrs.Interfaces;
using Csrs.DataModelEntities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class ExternalLoadFormula_Oct2011
    {
        private sealed partial class FormulaCache
        {
            internal double SineLoadPositiveOne(double fps, double fnl, double dummy1, double dummy2, double dummy3, double dummy4, double cw, double l0, double lamda, double l, double dummy5, double y, double theta, double fybl, double dummy6)
            {
                // Worked example of the second term: l0 = 100, lamda = 50 and l = 100 give
                // sqrt(0.25) = 0.5, and with fps = 1, cw = 10 and fybl = 0.5 it is 0.88 × 1 × 10 ×
                // 0.5 × 1.5 = 6.6. If l0 + lamda is below 125 the root, and so the result, is NaN.
                return fnl * (10d * y * Math.Sin(Singletons.StaticHolder0512.Invoke(theta)) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d));
            }

            internal double SineLoadPositiveTwo(double fps, double fnl, double dummy1, double dummy2, double dummy3, double dummy4, double cw, double l0, double lamda, double l, double dummy5, double y, double theta, double fybl, double dummy6)
            {
                return fnl * (10d * y * Math.Sin(Singletons.StaticHolder0512.Invoke(theta)) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d));
            }

            internal double SineLoadNegativeOne(double fps, double fnl, double dummy1, double dummy2, double dummy3, double dummy4, double cw, double l0, double lamda, double l, double dummy5, double y, double theta, double fybl, double dummy6)
            {
                // Same as the positive forms except that the wave term enters with a minus sign.
                return fnl * (-10d * y * Math.Sin(Singletons.StaticHolder0512.Invoke(theta)) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d));
            }

            internal double SineLoadNegativeTwo(double fps, double fnl, double dummy1, double dummy2, double dummy3, double dummy4, double cw, double l0, double lamda, double l, double dummy5, double y, double theta, double fybl, double dummy6)
            {
                return fnl * (-10d * y * Math.Sin(Singletons.StaticHolder0512.Invoke(theta)) + 0.88 * fps * cw * Math.Sqrt((l0 + lamda - 125d) / l) * (fybl + 1d));
            }

            internal double MomentFactorSixteen(double y, double ft, double fyb, double fxl, double Cb)
            {
                // Writing S for the SharedHolder001 value, both branches give 1 + (fxl − 0.8)·S at
                // fyb = 0; at fyb = 1 the y ≥ 0 branch gives 1 and the other gives 1 + 1.5(2fxl −
                // 1).
                return y >= 0d ? 1d + (fxl - 0.8) * (1d - fyb) * Singletons.SharedHolder001.Invoke(ft, fxl) : 1d + (1.5 * (2d * fxl - 1d) - (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl)) * fyb + (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl);
            }

            internal double MomentFactorTwenty(double y, double ft, double fyb, double fxl, double Cb)
            {
                // Same two expressions as MomentFactorSixteen with the branches swapped, so the y
                // ≥ 0 case here is the y < 0 case there.
                return y >= 0d ? 1d + (1.5 * (2d * fxl - 1d) - (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl)) * fyb + (fxl - 0.8) * Singletons.SharedHolder001.Invoke(ft, fxl) : 1d + (fxl - 0.8) * (1d - fyb) * Singletons.SharedHolder001.Invoke(ft, fxl);
            }
        }
    }
}
