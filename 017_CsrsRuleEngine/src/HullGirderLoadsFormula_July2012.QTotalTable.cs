/*
 * Builds a shared lookup table that maps each pair of design load scenario and load case to a
 * small formula, which combines three values (qswPos, qswNeg and qwvlc) into one total.
 * InitQTotalDecTable fills the static field sm_QTotalDecTable on its first run, and later calls
 * find the field non-null and leave it untouched. Under HoggingStillWater, SaggingStillWater and
 * DryDocking, each formula adds qwvlc to either qswPos or qswNeg, and the load case alone decides
 * which one, with the same choice in all three scenarios. Under BunkerHoldingTest, every load case
 * returns the larger of qswPos and qswNeg and ignores qwvlc. The table ends up with 88 entries:
 * four scenarios times the same 22 load cases.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class HullGirderLoadsFormula_July2012
    {
        /// <summary>
        /// Lazily populates sm_QTotalDecTable, which is static and therefore shared by every
        /// instance and thread of this class. The method takes no arguments and returns nothing;
        /// its only effect is the filled table. Code that fetches a QTotalDelagate by scenario and
        /// load case depends on this having run, because the field stays null until something
        /// assigns it. A scenario or load case not listed below gets no entry at all, so a lookup
        /// for that combination has nothing to return from this table.
        /// </summary>
        public static void InitQTotalDecTable()
        {
            // Null is the not-yet-built marker. Once the field is assigned, repeated calls skip
            // the whole block, so entries are added a single time and never replaced or cleared
            // here. If other code set the field back to null, the next call would rebuild all 88
            // entries from scratch.
            if (sm_QTotalDecTable == null)
            {
                // Keys are Tuple instances of scenario and load case. Tuple equality compares
                // components by value, so a lookup that builds a new Tuple with the same two enum
                // values matches an entry added below. Every QTotalDelagate here takes its
                // arguments in the order qswPos, qswNeg, qwvlc. A caller that passes them in
                // another order silently swaps which quantity each formula uses, with no error.
                sm_QTotalDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, EnumLoadCase>, QTotalDelagate>();

                // HoggingStillWater block: every entry returns qwvlc plus exactly one of qswPos or
                // qswNeg. Worked example with qswPos = 120, qswNeg = -80, qwvlc = 50: Dry picks
                // qswNeg, giving -80 + 50 = -30. None of these lambdas capture outside variables,
                // so each result depends only on its three arguments.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.Dry), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // Ballast picks qswPos, so the same inputs give 120 + 50 = 170. Dry and Ballast
                // therefore differ by exactly qswPos - qswNeg, 200 in the example.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.Ballast), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // TankingTestBallastCondition follows Dry and uses qswNeg. In the example that
                // gives -30, while the cargo tanking test further down uses qswPos.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.TankingTestBallastCondition), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.LegacySecondaryLiquidInCargoTankNotBallast), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // FormerBallastInCargoTank uses qswNeg, keeping the strict neg/pos alternation of
                // the first five load cases.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.FormerBallastInCargoTank), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // PrimaryCargoPortTank and the next entry both use qswPos. This breaks the
                // alternation, so the choice cannot be inferred from position in the list; each
                // line has to be read on its own.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.PrimaryCargoPortTank), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.PrimaryPhaseDryCargoWaterInterface), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // SecondaryGeneral goes back to qswNeg. From here to PrimaryDryCargoCargo the
                // choices alternate neg, pos, neg, pos without a break.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.SecondaryGeneral), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.SecondaryCargoInCargoTank), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // The transfer conditions on this line, the line after next and a few lines below
                // all use qswNeg. With the example inputs each gives -30.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.TransferConditionBetweenAnyTwoArrivalLoadConditions), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.SecondaryPhaseCargoLiquidInterface), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.TransferConditionBetweenArrivalAndReducedInternalTankPressures), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // LiquidLoadingCondition uses qswPos (170 in the example) while
                // LiquidUnloadingCondition on the next line uses qswNeg (-30). The paired cases
                // sit on opposite sides.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.LiquidLoadingCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.LiquidUnloadingCondition), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // TankingTestCargoCondition uses qswPos, the opposite of
                // TankingTestBallastCondition above. The two tanking tests give 170 and -30 from
                // the same inputs.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.TankingTestCargoCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.TransferConditionBetweenArrivalLoadConditionAndDryCargoInAllCargoHolds), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // HoldingAtSeaCondition uses qswPos and is the last entry of the uninterrupted
                // alternation that began at SecondaryGeneral.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.HoldingAtSeaCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // PrimaryDryCargoCargo and PrimaryCargoCargo on the next line both use qswNeg, the
                // second place where two neighbouring load cases share a choice.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.PrimaryDryCargoCargo), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.PrimaryCargoCargo), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // The last three load cases alternate qswPos, qswNeg, qswPos. In the example
                // VehicleFire gives 170, ContainerLashingFailure -30 and SystemFailure 170.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.VehicleFire), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.ContainerLashingFailure), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // SystemFailure ends the hogging block. Across its 22 entries, 11 use qswPos and
                // 11 use qswNeg.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.HoggingStillWater, EnumLoadCase.SystemFailure), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // SaggingStillWater repeats the hogging choice load case by load case. For equal
                // qswPos, qswNeg and qwvlc, a sagging entry returns the same total as the hogging
                // entry with the same load case. Editing one load case's formula in a single block
                // makes the scenarios disagree for that case only, so the three summing blocks
                // need to be changed together to keep them aligned.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.Dry), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // Ballast again uses qswPos, 170 with the example inputs, exactly as under
                // hogging.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.Ballast), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.TankingTestBallastCondition), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.LegacySecondaryLiquidInCargoTankNotBallast), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.FormerBallastInCargoTank), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.PrimaryCargoPortTank), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // As under hogging, PrimaryCargoPortTank and PrimaryPhaseDryCargoWaterInterface
                // both take qswPos, one after the other.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.PrimaryPhaseDryCargoWaterInterface), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.SecondaryGeneral), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.SecondaryCargoInCargoTank), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.TransferConditionBetweenAnyTwoArrivalLoadConditions), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.SecondaryPhaseCargoLiquidInterface), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.TransferConditionBetweenArrivalAndReducedInternalTankPressures), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.LiquidLoadingCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.LiquidUnloadingCondition), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.TankingTestCargoCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.TransferConditionBetweenArrivalLoadConditionAndDryCargoInAllCargoHolds), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.HoldingAtSeaCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // PrimaryDryCargoCargo and PrimaryCargoCargo again share qswNeg, so both return
                // -30 with the example inputs.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.PrimaryDryCargoCargo), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.PrimaryCargoCargo), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.VehicleFire), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.ContainerLashingFailure), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // End of the sagging block, with the same 11-and-11 split between qswPos and
                // qswNeg as the hogging block.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.SaggingStillWater, EnumLoadCase.SystemFailure), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // BunkerHoldingTest uses one formula for every load case: Math.Max(qswPos,
                // qswNeg), with qwvlc accepted but never read. With qswPos = 120 and qswNeg = -80
                // the result is 120 whatever qwvlc holds. With qswPos = -10 and qswNeg = -30 it is
                // -10, because Math.Max picks the greater signed value, not the one of larger
                // magnitude.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.Dry), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                // Ballast gets the same Math.Max rule as Dry, so the bunker totals do not show the
                // Dry/Ballast split seen in the summing scenarios.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.Ballast), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.TankingTestBallastCondition), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.LegacySecondaryLiquidInCargoTankNotBallast), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.FormerBallastInCargoTank), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.PrimaryCargoPortTank), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.PrimaryPhaseDryCargoWaterInterface), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.SecondaryGeneral), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.SecondaryCargoInCargoTank), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.TransferConditionBetweenAnyTwoArrivalLoadConditions), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                // The rule is repeated line by line rather than chosen per case, so each of the 22
                // bunker entries is its own lambda instance even though all compute the same
                // thing.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.SecondaryPhaseCargoLiquidInterface), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.TransferConditionBetweenArrivalAndReducedInternalTankPressures), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.LiquidLoadingCondition), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.LiquidUnloadingCondition), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.TankingTestCargoCondition), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.TransferConditionBetweenArrivalLoadConditionAndDryCargoInAllCargoHolds), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.HoldingAtSeaCondition), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.PrimaryDryCargoCargo), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.PrimaryCargoCargo), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.VehicleFire), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.ContainerLashingFailure), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                // SystemFailure closes the bunker block. All 22 entries give identical results, so
                // in this scenario the load case has no effect on the total.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.BunkerHoldingTest, EnumLoadCase.SystemFailure), (qswPos, qswNeg, qwvlc) => { return Math.Max(qswPos, qswNeg); });
                // DryDocking returns to the summing formulas and copies the hogging and sagging
                // choices exactly. Dry uses qswNeg, giving -30 with qswPos = 120, qswNeg = -80,
                // qwvlc = 50.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.Dry), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // Ballast uses qswPos, giving 170, in line with the other two summing scenarios.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.Ballast), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.TankingTestBallastCondition), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.LegacySecondaryLiquidInCargoTankNotBallast), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.FormerBallastInCargoTank), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.PrimaryCargoPortTank), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // PrimaryPhaseDryCargoWaterInterface shares qswPos with PrimaryCargoPortTank
                // above, the same adjacent pair as in the other blocks.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.PrimaryPhaseDryCargoWaterInterface), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.SecondaryGeneral), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.SecondaryCargoInCargoTank), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.TransferConditionBetweenAnyTwoArrivalLoadConditions), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.SecondaryPhaseCargoLiquidInterface), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.TransferConditionBetweenArrivalAndReducedInternalTankPressures), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // LiquidLoadingCondition takes qswPos and LiquidUnloadingCondition takes qswNeg,
                // matching the loading/unloading pairs under hogging and sagging.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.LiquidLoadingCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.LiquidUnloadingCondition), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.TankingTestCargoCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.TransferConditionBetweenArrivalLoadConditionAndDryCargoInAllCargoHolds), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.HoldingAtSeaCondition), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                // PrimaryDryCargoCargo and PrimaryCargoCargo both use qswNeg here too, keeping the
                // three summing blocks identical in every load case.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.PrimaryDryCargoCargo), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.PrimaryCargoCargo), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.VehicleFire), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.ContainerLashingFailure), (qswPos, qswNeg, qwvlc) => { return qswNeg + qwvlc; });
                // SystemFailure is the 88th and last entry. A new EnumLoadCase value needs a line
                // in each of the four scenario blocks. Otherwise that combination has no formula
                // in the table, and only lookups for it are affected.
                sm_QTotalDecTable.TryAdd(Tuple.Create<EnumDesignLoadScenario, EnumLoadCase>(EnumDesignLoadScenario.DryDocking, EnumLoadCase.SystemFailure), (qswPos, qswNeg, qwvlc) => { return qswPos + qwvlc; });
            }
        }
    }
}
