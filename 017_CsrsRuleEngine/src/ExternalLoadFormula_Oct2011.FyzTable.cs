/*
 * Builds, once per process, a static lookup from an assessment type and load case pair to the
 * formula that gives the fyz value. Each entry is a lambda over five inputs: z and tlc always
 * enter as the ratio z / tlc, and the others are fyb, fyb1 and a signed y. Unspliced cases use fyb
 * and ignore y. Spliced cases use fyb1 and pick a branch by the sign of y, and fatigue cases use
 * fyb and the sign of y. The table must be built before any lookup, and pairs not added here have
 * no formula.
 */
using System;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class ExternalLoadFormula_Oct2011
    {
        #region Decision table

        #region //Initialise decision table

        /// <summary>
        /// Fills sm_fyzDecTable with every formula on its first call; later calls find the table
        /// built and return without changes.
        /// </summary>
        private static void InitFyzDecTable()
        {
            // The null test makes the build run once, so repeated calls keep the same table and
            // delegates.
            if (sm_fyzDecTable == null)
            {
                // The key is a tuple of assessment type and load case, so a formula is found only
                // when both values match an entry added below.
                sm_fyzDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>, FyzDelegate>();

                //ULS unspliced
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.Sagging), (z, tlc, fyb, fyb1, dummy) => { return z / tlc + fyb + 1; });
                // All six Permissible unspliced entries share one formula and ignore the last two
                // inputs; with z = 3, tlc = 2, fyb = 0.5 the result is 1.5 + 0.5 + 1 = 3.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.SaggingOffRack), (z, tlc, fyb, fyb1, dummy) => { return z / tlc + fyb + 1; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.Hogging), (z, tlc, fyb, fyb1, dummy) => { return z / tlc + fyb + 1; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.HoggingOffRack), (z, tlc, fyb, fyb1, dummy) => { return z / tlc + fyb + 1; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.Hogging25), (z, tlc, fyb, fyb1, dummy) => { return z / tlc + fyb + 1; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.Hogging25OffRack), (z, tlc, fyb, fyb1, dummy) => { return z / tlc + fyb + 1; });

                //ULS spliced
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.SheerSplice), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.66666666666666663 * (z / tlc) + 0.5 * fyb1 + 0.5; });
                // Sign of y chooses the branch, and y = 0 takes the first branch; with z / tlc =
                // 1.5, fyb1 = 0.4 the result is 4.5 for y = 1 and 1.7 for y = -1.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.SheerSpliceOffRack), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.66666666666666663 * (z / tlc) + 0.5 * fyb1 + 0.5; });
                // Midship splice swaps the two branches of sheer splice, so the same inputs give
                // 1.7 for y = 1 and 4.5 for y = -1.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.MidshipSplice), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.MidshipSpliceOffRack), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5; });

                //Fatigue combined unspliced
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueMidshipLQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 5.0 * (z / tlc) + 3.5 * fyb + 1.5 : 1.5 * (z / tlc) + 1.5; });
                // The fourth input is ignored here; with z / tlc = 1.5, fyb = 0.5 the result is
                // 10.75 for y >= 0, and 3.75 for y < 0, where fyb does not enter.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueMidshipHQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 5.0 * (z / tlc) + 3.5 * fyb + 1.5 : 1.5 * (z / tlc) + 1.5; });
                // Quarter cases mirror the midship pair, so the branch with fyb applies when y is
                // negative.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueQuarterLQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 1.5 * (z / tlc) + 1.5 : 5.0 * (z / tlc) + 3.5 * fyb + 1.5; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueQuarterHQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 1.5 * (z / tlc) + 1.5 : 5.0 * (z / tlc) + 3.5 * fyb + 1.5; });
                // With z / tlc = 1.5, fyb = 0.5 the result is 13.1 for y >= 0 and 3.75 for y < 0.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueEndLQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 5.5 * (z / tlc) + 5.3 * fyb + 2.2 : 0.9 * (z / tlc) + 0.4 * fyb + 2.2; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueEndHQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 5.5 * (z / tlc) + 5.3 * fyb + 2.2 : 0.9 * (z / tlc) + 0.4 * fyb + 2.2; });
                // Amidships cases swap the two end branches, so the larger coefficients apply when
                // y is negative.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueAmidshipsLQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 0.9 * (z / tlc) + 0.4 * fyb + 2.2 : 5.5 * (z / tlc) + 5.3 * fyb + 2.2; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Permissible, EnumLoadCase.FatigueAmidshipsHQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 0.9 * (z / tlc) + 0.4 * fyb + 2.2 : 5.5 * (z / tlc) + 5.3 * fyb + 2.2; });

                #region Tanker

                //ULS unspliced
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.Sagging), (z, tlc, fyb, dummy, y) => z / tlc + fyb + 1);
                // Tanker unspliced entries cover only sagging and hogging25 with their off-rack
                // forms; Tanker with Hogging or HoggingOffRack has no entry.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.SaggingOffRack), (z, tlc, fyb, dummy, y) => z / tlc + fyb + 1);
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.Hogging25), (z, tlc, fyb, dummy, y) => z / tlc + fyb + 1);
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.Hogging25OffRack), (z, tlc, fyb, dummy, y) => z / tlc + fyb + 1);

                //ULS spliced
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.SheerSplice), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.66666666666666663 * (z / tlc) + 0.5 * fyb1 + 0.5; });
                // Tanker spliced formulas are the same as the Permissible ones, so the earlier
                // worked values hold here too.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.SheerSpliceOffRack), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5 : 0.66666666666666663 * (z / tlc) + 0.5 * fyb1 + 0.5; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.MidshipSplice), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.MidshipSpliceOffRack), (z, tlc, fyb, fyb1, y) => { return y >= 0 ? 0.6666666666666666 * (z / tlc) + 0.5 * fyb1 + 0.5 : 2.0 * (z / tlc) + 2.5 * fyb1 + 0.5; });

                //Fatigue combined unspliced
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.FatigueMidshipLQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 5.0 * (z / tlc) + 3.3 * fyb + 1.7 : z / tlc + 0.3 * fyb + 1.7; });
                // Tanker fatigue uses its own coefficients; with z / tlc = 1.5, fyb = 0.5 the
                // result is 10.85 for y >= 0 and 3.35 for y < 0.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.FatigueMidshipHQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? 5.0 * (z / tlc) + 3.3 * fyb + 1.7 : z / tlc + 0.3 * fyb + 1.7; });
                // Quarter cases swap the midship branches, and Tanker has no end or amidships
                // fatigue entries.
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.FatigueQuarterLQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? z / tlc + 0.3 * fyb + 1.7 : 5.0 * (z / tlc) + 3.3 * fyb + 1.7; });
                sm_fyzDecTable.TryAdd(Tuple.Create(AssessmentType.Tanker, EnumLoadCase.FatigueQuarterHQ), (z, tlc, fyb, dummy, y) => { return y >= 0 ? z / tlc + 0.3 * fyb + 1.7 : 5.0 * (z / tlc) + 3.3 * fyb + 1.7; });
                #endregion
            }
        }
        #endregion


        #endregion
    }
}
