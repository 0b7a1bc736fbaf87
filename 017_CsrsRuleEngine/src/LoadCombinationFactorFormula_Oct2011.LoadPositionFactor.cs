using System;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    public partial class LoadCombinationFactorFormula_Oct2011
    {
        #region Init

        /// <summary>
        /// To initialize decition tables of thi class.
        /// </summary>
        public static void InitflpDecTable()
        {
            // Only the first call builds the tables; later calls keep the existing contents. The
            // null check and the assignment are not atomic, so two first calls at once could each
            // build a table.
            if (sm_flpDECTable == null)
            {
                sm_flpDECTable = new ConcurrentDecisionTable<EnumLoadCase, RangeExpressionTable<double, FlpDelegate>>();

                RangeExpressionTable<double, FlpDelegate> rangeExpTable;

                #region Decision Table Level IV

                // One table instance is shared by all Level IV load cases below, so changing a row
                // changes every one of them. Rows split at 0.5: up to 0.5 inclusive gives 1.0,
                // above 0.5 gives -1.0.
                rangeExpTable = new RangeExpressionTable<double, FlpDelegate>();

                // Due to when compression edge in plated structure 
                //and other load case
                rangeExpTable.Add(0D, 0.5000, (ft, fxl) => 1.0000);

                // Due to when tension edge in plated structure 
                rangeExpTable.Add(0.5 + CGD.sm_rangeExpTableEpsilon, 1.0000, (ft, fxl) => -1.0000);


                // ELU-A, ED1
                sm_flpDECTable.TryAdd(EnumLoadCase.ED1, rangeExpTable);

                // ELU-A, ED2
                sm_flpDECTable.TryAdd(EnumLoadCase.ED2, rangeExpTable);

                // ELU-F, UQF
                sm_flpDECTable.TryAdd(EnumLoadCase.UQF, rangeExpTable);

                // ELU-F, QF
                sm_flpDECTable.TryAdd(EnumLoadCase.QF, rangeExpTable);

                // ELS-A, LS
                sm_flpDECTable.TryAdd(EnumLoadCase.LS, rangeExpTable);

                // ELS-A, US1
                sm_flpDECTable.TryAdd(EnumLoadCase.US1, rangeExpTable);

                // ELS-A, US2
                sm_flpDECTable.TryAdd(EnumLoadCase.US2, rangeExpTable);

                // ELS-F, FG
                sm_flpDECTable.TryAdd(EnumLoadCase.FG, rangeExpTable);

                // ELS-F, RF1
                sm_flpDECTable.TryAdd(EnumLoadCase.RF1, rangeExpTable);

                // FTG, LSTG1
                sm_flpDECTable.TryAdd(EnumLoadCase.LSTG1, rangeExpTable);

                // FTG, LSTG2
                sm_flpDECTable.TryAdd(EnumLoadCase.LSTG2, rangeExpTable);

                // FTG, USTG
                sm_flpDECTable.TryAdd(EnumLoadCase.USTG, rangeExpTable);

                // FTG, QSTG1
                sm_flpDECTable.TryAdd(EnumLoadCase.QSTG1, rangeExpTable);

                // FTG, QSTG2
                sm_flpDECTable.TryAdd(EnumLoadCase.QSTG2, rangeExpTable);

                #endregion

                #region Decision Table Level V

                // Level V rows end one epsilon before the next start, so each boundary value
                // belongs to the upper row. At fxl = 0.2 the first row would give 1.0 and the
                // second gives 1.0, so the join is continuous; at 0.4 the third gives 1.0; at 0.65
                // it gives -0.9; at 0.85 the last gives -0.9.
                rangeExpTable = new RangeExpressionTable<double, FlpDelegate>();

                // Due to when compression edge
                rangeExpTable.Add(0.0000, 0.2000 - CGD.sm_rangeExpTableEpsilon, (ft, fxl) => 5.0000 * fxl);

                // Due to when compression edge
                rangeExpTable.Add(0.2000, 0.4000 - CGD.sm_rangeExpTableEpsilon, (ft, fxl) => 1.0000);

                // Due to when compression edge
                rangeExpTable.Add(0.4000, 0.6500 - CGD.sm_rangeExpTableEpsilon, (ft, fxl) => -7.6 * fxl + 4.0400);

                // Due to when compression edge
                rangeExpTable.Add(0.6500, 0.8500 - CGD.sm_rangeExpTableEpsilon, (ft, fxl) => -0.9000);

                // Due to when compression edge
                rangeExpTable.Add(0.8500, 1.0000, (ft, fxl) => 6.0000 * fxl - 6.0000);

                // FTG, ESTG
                sm_flpDECTable.TryAdd(EnumLoadCase.ESTG, rangeExpTable);

                // FTG, ESTG1
                sm_flpDECTable.TryAdd(EnumLoadCase.ESTG1, rangeExpTable);

                // FTG, ESTG2
                sm_flpDECTable.TryAdd(EnumLoadCase.ESTG2, rangeExpTable);

                // FTG, ESTG3
                sm_flpDECTable.TryAdd(EnumLoadCase.ESTG3, rangeExpTable);

                #endregion

                #region Decision Table Level II

                // Level II rows are signed by position: 0.0 to 0.4 gives -(0.2 + 0.3 ft), e.g. ft
                // = 1 gives -0.5, and 0.6 to 1.0 gives 1.3 times the positive term, 0.65 for ft =
                // 1.
                rangeExpTable = new RangeExpressionTable<double, FlpDelegate>();

                // Due to when compression edge in plated structure
                rangeExpTable.Add(0.0000, 0.4000 - CGD.sm_rangeExpTableEpsilon, (ft, fxl) => -(0.2000 + 0.3000 * ft));

                // Due to when compression edge in plated structure
                rangeExpTable.Add(0.4000, 0.6000 - CGD.sm_rangeExpTableEpsilon, (ft, fxl) => -(0.2000 + 0.3000 * ft) * (5.6000 - 11.5000 * fxl));

                // Due to when compression edge in plated structure
                rangeExpTable.Add(0.6000, 1.0000, (ft, fxl) => 1.3000 * (0.2000 + 0.3000 * ft));

                // FTG, GL2 ELU-G
                sm_flpDECTable.TryAdd(EnumLoadCase.GL2, rangeExpTable);

                // FTG, SL1 ELS-G
                sm_flpDECTable.TryAdd(EnumLoadCase.SL1, rangeExpTable);

                // FTG, SL2 ELS-G
                sm_flpDECTable.TryAdd(EnumLoadCase.SL2, rangeExpTable);

                // FTG, SL3 ELS-G
                sm_flpDECTable.TryAdd(EnumLoadCase.SL3, rangeExpTable);

                #endregion
            }
        }

        #endregion

        /// <summary>
        /// Returns 0.0 when no formula is registered for the triple, so a missing combination reads
        /// as a zero factor rather than an error.
        /// </summary>
        public static double GetLCF(AssessmentType assessment, EnumLoadCase loadCase, EnumLCF lcf, double ft, double flp)
        {
            double lcf_ = 0.0;
            // The key is a value tuple of three enums, so equal triples created separately match.
            if (sm_lcfDecTable.ContainsKey(Tuple.Create(assessment, loadCase, lcf)))
            {
                lcf_ = sm_lcfDecTable[Tuple.Create(assessment, loadCase, lcf)].Invoke(ft, flp);
            }

            return lcf_;
        }

        /// <summary>
        /// Gives x / l limited to 0..1, e.g. x = 12, l = 8 gives 1.5 clamped to 1. With l = 0 the
        /// double division gives infinity or NaN; NaN passes both checks unchanged.
        /// </summary>
        public static double ClampedPositionRatio(double lcpX, double l)
        {
            double fxl = 0;
            fxl = lcpX / l;
            if (fxl < 0)
            {
                fxl = 0;
            }
            else if (fxl > 1)
            {
                fxl = 1;
            }

            return fxl;
        }

        /// <summary>
        /// Returns 0 for a load case with no range table.
        /// </summary>
        public static double ComputeLoadPositionFactor(EnumLoadCase edw, double xlRatio, double ft, double fxl)
        {
            double flp = 0;

            if (sm_flpDECTable.ContainsKey(edw))
            {
                // The xlRatio selects the range row and fxl is passed to its formula; they can
                // differ, so the row chosen and the value evaluated are not tied together. A key
                // present but a ratio outside every row depends on the indexer of
                // RangeExpressionTable.
                flp = sm_flpDECTable[edw][xlRatio](ft, fxl);
            }

            return flp;
        }
    }
}
