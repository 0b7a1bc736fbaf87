/*
 * Computes a flange thickness for a cold-formed corrugation by fixed-point iteration inside the
 * partial class LCBLocalScantling. It first derives a starting value from the offered section
 * moduli. It then averages the current guess with each new result, feeds that thickness to the
 * eyeshot kernel for an actual section modulus, and recomputes the stresses and result until two
 * successive thicknesses agree. Intermediate values live in shared slots reached through
 * InstanceHolder0283.Resolve2(this) and Slot118.GetStep, so each write must come before the reads
 * that depend on it.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using System;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Singletons;

namespace Csrs.RuleEngine {
    public partial class LCBLocalScantling {
        /// <summary>
        /// Returns the converged lastMaxTn. The parameters z and lcg are not read, and bw is used
        /// only for the Cf product, the log and the recorded values.
        /// </summary>
        public double CalculateFlangeThicknessWithinTwoThirdColdForm(DataAttribute<double> bw, double z, double lcg) {
            // lcg_z stays 0 for the whole method and is passed unchanged to every kernel call.
            double lastMaxTn = 0, lcg_z = 0, zcgAct = 0;
            // The starting guess for the iteration is the thickness held for this object.
            double maxTn = InstanceHolder1234.GetThickness(InstanceHolder0283.Resolve2(this)).Value;
            // lcb_dd_z is the net thickness plus half of a second value. For example, with a net
            // thickness of 10 and a value of 8 it is 10 + 4 = 14.
            double lcb_dd_z = SharedHolder133.GetNetThickness(m_currentLCB).Value + Holder032.GetValue(SingletonHolder0274.Get(m_currentLCB)).Value / 2; 

            SRCL_Log.Current.WriteLine($"\r\nCalculation for flange thickness within 2/3 corrugation starts (Flow 4)");
            // Cf is stored as the result of Holder122.Multiply on bw and Bf. It must be written
            // before Sentinel143.Calculate and the log lines read it.
            SingletonHolder1034.Assign(InstanceHolder0933.GetCf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))),
                Holder122.Multiply(bw.Value, SingletonHolder0895.GetBf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value));

            // Each moment is the maximum over the items returned by InstanceHolder0673.GetItems.
            // Max throws InvalidOperationException if that sequence is empty.
            SingletonHolder1034.Assign(Sentinel085.GetLowerMoment(InstanceHolder0283.Resolve2(this)),
                InstanceHolder0673.GetItems(InstanceHolder0283.Resolve2(this)).Max(p => SingletonHolder0962.Read(p).Value));
            SingletonHolder1034.Assign(InstanceHolder0064.GetMidMoment(InstanceHolder0283.Resolve2(this)),
                InstanceHolder0673.GetItems(InstanceHolder0283.Resolve2(this)).Max(p => InstanceHolder0574.Read(p).Value));

            // The first pass divides each moment by its own offered section modulus. Inside the
            // loop both divisions use the single computed zcgAct instead.
            SingletonHolder1034.Assign(SingletonHolder009.GetLowerStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))),
                StaticHolder01.Divide(Sentinel085.GetLowerMoment(InstanceHolder0283.Resolve2(this)).Value, StaticHolder098.GetLowerSectionModulus(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value));
            SingletonHolder1034.Assign(Viper.GetMidStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))),
                StaticHolder01.Divide(InstanceHolder0064.GetMidMoment(InstanceHolder0283.Resolve2(this)).Value, InstanceHolder0206.GetMidSectionModulus(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value));
            // The larger of the lower and middle stresses is written to the slot reached through
            // StaticHolder1413.GetThickness. That slot is the second argument to
            // Sentinel143.Calculate.
            SingletonHolder1034.Assign(StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))),
                Math.Max(SingletonHolder009.GetLowerStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value, Viper.GetMidStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value));

            // This gives the first result to compare against the starting maxTn. If the two are
            // already within 0.01, the loop never runs and this value is returned.
            lastMaxTn = Sentinel143.Calculate(SingletonHolder0895.GetBf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value,
                StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value,
                InstanceHolder0933.GetCf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value);

            SRCL_Log.Current.WriteLine($"\r\nBw : {bw.Value}, Bf : {SingletonHolder0895.GetBf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}, Cf : {InstanceHolder0933.GetCf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}, Tn : {maxTn} ");
            SRCL_Log.Current.WriteLine($"\r\nOffered section modulus - Zcg_l_off : {StaticHolder098.GetLowerSectionModulus(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}, Zcg_m_off : {InstanceHolder0206.GetMidSectionModulus(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}");
            SRCL_Log.Current.WriteLine($"\r\nVertical Bending Moment - Mcg_l_max : {Sentinel085.GetLowerMoment(InstanceHolder0283.Resolve2(this)).Value}, " +
                $"Mcg_m_max : {InstanceHolder0064.GetMidMoment(InstanceHolder0283.Resolve2(this)).Value}");
            SRCL_Log.Current.WriteLine($"\r\nVertical bending stress at lower end (Sigma_bdg_l) : {SingletonHolder009.GetLowerStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}");
            SRCL_Log.Current.WriteLine($"\r\nVertical bending stress at middle end (Sigma_bdg_m) : {Viper.GetMidStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}");

            SRCL_Log.Current.WriteLine($"\r\nIntermmediate Tf_bk : {lastMaxTn}");
            SRCL_Log.Current.WriteLine($"Iterations using eyeshot starts");
            // For iterations within eyeshot
            while (Math.Abs(lastMaxTn-maxTn) > 0.01) {
                // The next guess is the midpoint of the old guess and the latest result. For
                // example, 10 and 14 give 12. The loop exits once a new result lands within 0.01
                // of the guess that produced it.
                maxTn = (maxTn + lastMaxTn) / 2;

                // zcgAct is recomputed from the geometry and the current maxTn. It replaces both
                // offered section moduli for the rest of this pass.
                zcgAct = m_eyeshotKernel.CalcTHRQuadSurfZ(Holder032.GetValue(SharedValueHolder020.GetWidth(m_currentLCB)).Value, Holder032.GetValue(Slot75.GetHeight(m_currentLCB)).Value,
                                                        Holder032.GetValue(SingletonHolder0653.GetDepth(m_currentLCB)).Value, Holder032.GetValue(Holder040.GetOffset(m_currentLCB)).Value, maxTn, lcb_dd_z, lcg_z);
                // The moments are not recomputed inside the loop; only the divisor changes. A
                // thinner trial thickness that yields a smaller zcgAct therefore gives higher
                // stresses.
                SingletonHolder1034.Assign(SingletonHolder009.GetLowerStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))),
                    StaticHolder01.Divide(Sentinel085.GetLowerMoment(InstanceHolder0283.Resolve2(this)).Value, zcgAct));

                SingletonHolder1034.Assign(Viper.GetMidStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))),
                    StaticHolder01.Divide(InstanceHolder0064.GetMidMoment(InstanceHolder0283.Resolve2(this)).Value, zcgAct));
                // Both stress slots must be updated before this Math.Max reads them, or it would
                // combine values from different passes.
                SingletonHolder1034.Assign(StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))),
                    Math.Max(SingletonHolder009.GetLowerStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value, Viper.GetMidStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value));
                // lastMaxTn is overwritten here and then compared with maxTn in the loop
                // condition.
                lastMaxTn = Sentinel143.Calculate(SingletonHolder0895.GetBf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value,
                    StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value,
                    InstanceHolder0933.GetCf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value);
                
                SRCL_Log.Current.WriteLine($"\r\nTn : {maxTn}, Zcg_act : {zcgAct}, Sigma_bdg_l : {SingletonHolder009.GetLowerStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}, Sigma_bdg_m : {Viper.GetMidStress(Slot118.GetStep(InstanceHolder0283.Resolve2(this))).Value}, Tf_bk : {lastMaxTn} ");
            }
            // Recording only runs when Composite.IntermediateCalc is set. It stores the values
            // left after the last pass, with zcgAct-based stresses whenever the loop ran at least
            // once.
            if (Composite.IntermediateCalc) {
                SingletonHolder1075.Record(InstanceHolder0933.GetCf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), bw, "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(InstanceHolder0933.GetCf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), SingletonHolder0895.GetBf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), StaticHolder098.GetLowerSectionModulus(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), Sentinel085.GetLowerMoment(InstanceHolder0283.Resolve2(this)), "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), InstanceHolder0206.GetMidSectionModulus(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), InstanceHolder0064.GetMidMoment(InstanceHolder0283.Resolve2(this)), "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(FlangeThicknessConverter.GetResult(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), SingletonHolder0895.GetBf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(FlangeThicknessConverter.GetResult(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), InstanceHolder0933.GetCf(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(FlangeThicknessConverter.GetResult(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), StaticHolder1413.GetThickness(Slot118.GetStep(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.3", "");
            }
            SRCL_Log.Current.WriteLine("Iterations using eyeshot ends");
            SRCL_Log.Current.WriteLine($"\r\nFinal Thickness within 2/3rd corrugation (Tf_bk): {lastMaxTn}");
            SRCL_Log.Current.WriteLine($"\r\nCalculation for flange thickness within 2/3 corrugation ends (Flow 4)");
            // The method returns the last computed result rather than the averaged guess maxTn;
            // the two differ by at most 0.01.
            return lastMaxTn;
        }
    }
}
