/*
 * Builds, while the static field is still null, a shared lookup from an (AssessmentType,
 * EnumLoadCase) pair to a LinearInterpolation object. Each series in that object pairs a function
 * of ft with a function of ft, fyb and y. Eleven tables are built in turn in the local variable
 * table, and each is stored under two keys, so both keys of a pair refer to one object. Several
 * tables mirror a neighbour: they use the same formulas with the y >= 0 and y < 0 branches
 * swapped. The field stays null until InitKpDecTable has run, so readers of sm_kpDecTable depend
 * on that call coming first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class ExternalLoadFormula_Oct2011
    {
        /// <summary>
        /// Fills sm_kpDecTable only when it is null, so a second call returns without rebuilding or
        /// replacing any entry.
        /// </summary>
        private static void InitKpDecTable()
        {
            if (sm_kpDecTable == null)
            {
                // Tuple<T1, T2> overrides Equals and GetHashCode to compare its two components, so
                // a freshly built Tuple with the same AssessmentType and EnumLoadCase is equal to
                // these keys.
                sm_kpDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, LinearInterpolation<double, FxlDelegate, KpDelegate>>();
                // Reused for every table below; each assignment creates a fresh object, so keys
                // already added keep their earlier table.
                LinearInterpolation<double, FxlDelegate, KpDelegate> table;

                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                // For ft = 0.4 and fyb = 0.5 this gives -0.25 * 0.4 * 1.5 = -0.15, and fyb = -1
                // makes it 0 for any ft.
                table.AddSeries(ft => 0.0, (ft, fyb, y) => (-0.25 * ft * (1 + fyb)));
                // The remaining second functions in this table ignore their inputs and return a
                // fixed -1 or 1; for ft = 0.5 this first function gives 0.3 - 0.05 = 0.25.
                table.AddSeries(ft => 0.3 - 0.1 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 0.35 - 0.1 * ft, (ft, fyb, y) => 1.0F);
                // At ft = 0 the first functions of this table give 0, 0.3, 0.35, 0.8, 0.9, 1, and
                // at ft = 1 they give 0, 0.2, 0.25, 0.6, 0.7, 1, rising in the order the series
                // are added.
                table.AddSeries(ft => 0.8 - 0.2 * ft, (ft, fyb, y) => 1.0F);
                table.AddSeries(ft => 0.9 - 0.2 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 1.0F, (ft, fyb, y) => -1.0F);
                // The E and F load cases share one table object, so a change to a series here
                // affects both; the result of TryAdd is not checked.
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellBottomBearingEO_E), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellBottomBearingEO_F), table);
            
                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                // Differs from the first table in this formula and in the third series' first
                // function; at ft = 1 and fyb = 0 this gives 1.5 - 1 - 0 = 0.5.
                table.AddSeries(ft => 0.0, (ft, fyb, y) => (1.5 - ft - 0.5 * fyb));
                table.AddSeries(ft => 0.3 - 0.1 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 0.5 - 0.2*ft, (ft, fyb, y) => 1.0F);
                table.AddSeries(ft => 0.8 - 0.2 * ft, (ft, fyb, y) => 1.0F);
                table.AddSeries(ft => 0.9-0.2 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 1.0F, (ft, fyb, y) => -1.0F);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellBottomBearingHeelEO_E), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellBottomBearingHeelEO_F), table);

                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                // The first and last series of this table carry the same formula: both give -0.5
                // at fyb = -1 and -1 at fyb = 1.
                table.AddSeries(ft => 0.0, (ft, fyb, y) => -.75 - 0.25 * fyb);
                table.AddSeries(ft => 0.35-0.1*ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 0.5-0.2*ft, (ft, fyb, y) => 1.0F);
                // The fourth and fifth first functions here are the constants 0.75 and 0.8, which
                // do not depend on ft.
                table.AddSeries(ft => 0.75, (ft, fyb, y) => 1.0F);
                table.AddSeries(ft => 0.8, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 1.0F, (ft, fyb, y) => -0.75 - 0.25 * fyb);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellBottomBearingLPEO_E), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellBottomBearingLPEO_F), table);

                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                // This table and several below branch on the sign of y, and y = 0 takes the y >= 0
                // branch; in this first series both branches give 1, so y has no effect.
                table.AddSeries(ft => 0.0, (ft, fyb, y) => y >= 0 ? 1.0F : 1.0F);
                // For y < 0, ft = 0.2 and fyb = 1: 1 + (0.75 - 0.3) * 1 = 1.45.
                table.AddSeries(ft => 0.2, (ft, fyb, y) => y >= 0 ? 1.0F : 1.0F + (0.75F - 1.5F * ft) * fyb);
                // The 0.4 and 0.5 series share one formula pair, so for given ft, fyb and y they
                // return the same value.
                table.AddSeries(ft => 0.4, (ft, fyb, y) => y >= 0 ? -1 : -1 + (1.75F - 0.5F * ft) * fyb);
                table.AddSeries(ft => 0.5, (ft, fyb, y) => y >= 0 ? -1 : -1 + (1.75F - 0.5F * ft) * fyb);
                // For y >= 0, ft = 0.5 and fyb = 1: -0.1 + (0.8 - 1.5) * 1 = -0.8.
                table.AddSeries(ft => 0.7, (ft, fyb, y) => y >= 0 ? -0.1 + (1.6 * ft - 1.5) * fyb : -1 + (0.25 - 0.3 * ft) * fyb);
                table.AddSeries(ft => 0.9, (ft, fyb, y) => y >= 0 ? 0.8 + 0.2 * fyb : 0.8 - (0.9 * ft + 0.85) * fyb);
                table.AddSeries(ft => 1.0, (ft, fyb, y) => y >= 0 ? -1+fyb : -1 + (0.5F - 0.5F * ft) * fyb);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellTankSideWomen), table);
                // The VirtualMass load case reuses the same table object as its plain counterpart.
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellTankSideWomen_VirtualMass), table);

                // Mirror of the previous table: every series swaps the y >= 0 and y < 0 formulas.
                // A nonzero y here therefore gives what -y gives there, but y = 0 takes the y >= 0
                // branch in both tables.
                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                table.AddSeries(ft => 0.0, (ft, fyb, y) => y >= 0 ? 1.0F : 1.0F);
                table.AddSeries(ft => 0.2, (ft, fyb, y) => y >= 0 ? 1 + (0.75F - 1.5F * ft) * fyb : 1.0F);
                table.AddSeries(ft => 0.4, (ft, fyb, y) => y >= 0 ? -1 + (1.75F - 0.5F * ft) * fyb : -1);
                table.AddSeries(ft => 0.5, (ft, fyb, y) => y >= 0 ? -1 + (1.75F - 0.5F * ft) * fyb : -1);
                table.AddSeries(ft => 0.7, (ft, fyb, y) => y >= 0 ? -1 + (0.25 - 0.3 * ft) * fyb : -0.1 + (1.6 * ft - 1.5) * fyb);
                table.AddSeries(ft => 0.9, (ft, fyb, y) => y >= 0 ? 0.8 - (0.9 * ft + 0.85) * fyb : 0.8 + 0.2 * fyb);
                table.AddSeries(ft => 1.0, (ft, fyb, y) => y >= 0 ? -1 + (0.5F - 0.5F * ft) * fyb : -1 + fyb);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellTankSideMen), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellTankSideMen_VirtualMass), table);

                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                // At ft = 0 with y >= 0 and fyb = 1 this gives 0.25; with y < 0 it stays 0.75
                // whatever fyb is.
                table.AddSeries(ft => 0.0, (ft, fyb, y) => y >= 0 ? 0.75 - 0.5 * fyb : 0.75);
                // For y >= 0, ft = 0.2 and fyb = 1: 0.2 - 0.25 + (1.25 - 0.2) * 1 = 1.0.
                table.AddSeries(ft => 0.2, (ft, fyb, y) => y >= 0 ? ft - 0.25 + (1.25 - ft) * fyb : ft - 0.25 + (0.35 * ft - 0.47) * fyb);
                table.AddSeries(ft => 0.4, (ft, fyb, y) => y >= 0 ? 1 : 1 + (2.7 * ft - 3.2) * fyb);
                table.AddSeries(ft => 0.5, (ft, fyb, y) => y >= 0 ? 1.25 - 0.5 * ft + (0.5 * ft - 0.25) * fyb : 1.25 - 0.5 * ft + (2.7 * ft - 3.2) * fyb);
                // For y >= 0, ft = 0.6 and fyb = 1: 1.5 - 0.6 + (0.6 - 1.07) * 1 = 0.43.
                table.AddSeries(ft => 0.6, (ft, fyb, y) => y >= 0 ? 1.5 - ft + (ft - 1.07) * fyb : 1.5 - ft + (2.68 * ft - 3.19) * fyb);
                // The 0.85 and 1.0 series carry identical formulas; at ft = 1 and fyb = 0 both
                // give 0.5 - 1.25 = -0.75.
                table.AddSeries(ft => 0.85, (ft, fyb, y) => y >= 0 ? 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb : 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb);
                table.AddSeries(ft => 1.0, (ft, fyb, y) => y >= 0 ? 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb : 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellEO_NTTBEO_E_EO), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellEO_NTTBEO_E_EO_VirtualMass), table);

                // Mirror of the table above: each series swaps its y >= 0 and y < 0 branches, in
                // the same way as the Men table mirrors the Women table.
                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                table.AddSeries(ft => 0.0, (ft, fyb, y) => y >= 0 ? 0.75 : 0.75 - 0.5 * fyb);
                table.AddSeries(ft => 0.2, (ft, fyb, y) => y >= 0 ? ft - 0.25 + (0.35 * ft - 0.47) * fyb : ft - 0.25 + (1.25 - ft) * fyb);
                table.AddSeries(ft => 0.4, (ft, fyb, y) => y >= 0 ? 1 + (2.7 * ft - 3.2) * fyb : 1);
                table.AddSeries(ft => 0.5, (ft, fyb, y) => y >= 0 ? 1.25 - 0.5 * ft + (2.7 * ft - 3.2) * fyb : 1.25 - 0.5 * ft + (0.5 * ft - 0.25) * fyb);
                table.AddSeries(ft => 0.6, (ft, fyb, y) => y >= 0 ? 1.5 - ft + (2.68 * ft - 3.19) * fyb : 1.5 - ft + (ft - 1.07) * fyb);
                table.AddSeries(ft => 0.85, (ft, fyb, y) => y >= 0 ? 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb : 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb);
                table.AddSeries(ft => 1.0, (ft, fyb, y) => y >= 0 ? 0.5 * ft - 1.25 + (0.2 - 0.1 * ft) * fyb : 0.5 * ft - 1.25 + (0.25 - 0.5 * ft) * fyb);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellNTTBHeelEO_E_EO), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Transverse, EnumLoadCase.YieldTransShellNTTBHeelEO_E_EO_VirtualMass), table);

                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                // At ft = 0.5 this gives 1 - 0.5 + 0 * fyb = 0.5 for any fyb.
                table.AddSeries(ft => 0.0, (ft, fyb, y) => 1 - ft + (0.5 - ft) * fyb);
                table.AddSeries(ft => 0.3 - 0.1 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 0.5 - 0.2 * ft, (ft, fyb, y) => 1.0F);
                // At ft = 1 the first functions give 0, 0.2, 0.3, 0.5, 0.7, 1. This one and the
                // next both equal 0.9 at ft = 0, but this one falls faster as ft grows.
                table.AddSeries(ft => 0.9 - 0.4 * ft, (ft, fyb, y) => 1.0F);
                table.AddSeries(ft => 0.9 - 0.2 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 1.0F, (ft, fyb, y) => -1.0F);
                // The G and H load cases share this table object.
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldLongFrameBottomBearingEO_G), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldLongFrameBottomBearingEO_H), table);

                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                // This gives -1 at fyb = 1 and -0.5 at fyb = -1, while the last series of this
                // table gives -1 and 0 at the same fyb values.
                table.AddSeries(ft => 0.0, (ft, fyb, y) => (-0.75 - 0.25F * fyb));
                table.AddSeries(ft => 0.35 - 0.1 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 0.5 - 0.2 * ft, (ft, fyb, y) => 1.0F);
                table.AddSeries(ft => 0.75, (ft, fyb, y) => 1.0F);
                // At ft = 1 the first functions of this table give 0, 0.25, 0.3, 0.75, 0.8, 1.
                table.AddSeries(ft => 0.9 - 0.1 * ft, (ft, fyb, y) => -1.0F);
                table.AddSeries(ft => 1.0F, (ft, fyb, y) => (-0.5 - 0.5 * fyb));
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldLongFrameBottomBearingFO_G), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldLongFrameBottomBearingFO_H), table);

                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                table.AddSeries(ft => 0.0, (ft, fyb, y) => y >= 0 ? 1.0F : 1 + (0.5 - ft) * fyb);
                // For y < 0, ft = 0.2 and fyb = 1: 1 + 3 * 0.3 * 1 = 1.9.
                table.AddSeries(ft => 0.2, (ft, fyb, y) => y >= 0 ? 1.0F : 1 + 3 * (0.5F - ft) * fyb);
                table.AddSeries(ft => 0.4, (ft, fyb, y) => y >= 0 ? -1.0F : (2.7 - 2.4 * ft) * fyb - 1);
                table.AddSeries(ft => 0.5, (ft, fyb, y) => y >= 0 ? -1.0F : (2.8 - 2.6 * ft) * fyb - 1);
                table.AddSeries(ft => 0.7, (ft, fyb, y) => y >= 0 ? (ft - 0.62) * fyb - 0.38 : (2.38 - 3 * ft) * fyb - 0.38);
                // For y >= 0 and fyb = 1 this gives 0.24 + 0.76 = 1.0 for every ft, since that
                // branch does not use ft.
                table.AddSeries(ft => 0.9, (ft, fyb, y) => y >= 0 ? 0.24 + 0.76 * fyb : 0.24 - (0.24 + ft) * fyb);
                table.AddSeries(ft => 1.0, (ft, fyb, y) => y >= 0 ? -1.0F + 0.5F * fyb : -1.0F);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldTransShellFO_TTBFO_E_FO), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldTransShellFO_TTBFO_E_FO_VirtualMass), table);

                // Mirror of the preceding table, with each series exchanging its y >= 0 and y < 0
                // formulas.
                table = new LinearInterpolation<double, FxlDelegate, KpDelegate>();
                table.AddSeries(ft => 0.0, (ft, fyb, y) => y>=0? (1.0F + (0.5F - ft) * fyb) : 1.0F);
                table.AddSeries(ft => 0.2, (ft, fyb, y) => y >= 0 ? (1.0F + 3* (0.5F - ft) * fyb) :1.0F);
                table.AddSeries(ft => 0.4, (ft, fyb, y) => y >= 0 ? (2.7 - 2.4 * ft) * fyb - 1 : -1.0F);
                table.AddSeries(ft => 0.5, (ft, fyb, y) => y >= 0 ? (2.8 - 2.6 * ft) * fyb - 1 : -1.0F);
                table.AddSeries(ft => 0.7, (ft, fyb, y) => y >= 0 ? (2.38 - 3 * ft) * fyb - 0.38 : (ft - 0.62) * fyb - 0.38);
                table.AddSeries(ft => 0.9, (ft, fyb, y) => y >= 0 ? 0.24 - (0.24 + ft) * fyb : 0.24 + 0.76 * fyb);
                table.AddSeries(ft => 1.0, (ft, fyb, y) => y>=0?  -1.0F :  -1.0F + 0.5F * fyb);
                // With this pair, the method has stored 22 keys mapped to 11 distinct table
                // objects.
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldTransShellFO_NTTBFO_E_FO), table);
                sm_kpDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Longitudinal, EnumLoadCase.YieldTransShellFO_NTTBFO_E_FO_VirtualMass), table);
            
            }
        }
    }
}
