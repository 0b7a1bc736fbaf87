/*
 * Builds lookup tables that map a pair of design load scenario and load case to a formula, and
 * here fills sm_MTotalDecTable with one three-argument delegate for each pair. The static
 * constructor calls every table initializer once, in a fixed order, before any static member of
 * the class is used. A caller looks up a scenario and load case pair, then passes mswHog, mswSag
 * and mwvlc to the delegate it gets back. The Extreme, Fatigue and Accidental scenarios add mwvlc
 * to each of the first two values and keep the larger sum. The jetty scenario ignores mwvlc and
 * compares mswHog with the magnitude of mswSag.
 */
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Csrs.RuleEngine
{
    public partial class HullGirderLoadsFormula_July2012
    {
        /// <summary>
        /// Builds the tables before any static member is used, as the other formula classes do.
        /// </summary>
        static HullGirderLoadsFormula_July2012()
        {
            // These eight initializers run in this order, once per type, before the first access
            // to any static member. If one of them throws, the type initializer fails, and every
            // later use of the class raises TypeInitializationException instead of reaching a
            // half-built table.
            InitMTotalDecTable();
            InitQTotalDecTable();
            InitQswPerDecTable();
            InitQswMinDecTable();
            // The calls from here to the end keep the names as declared, including the lower-case
            // ones. A new table initializer has to be added to this list, or its table is not
            // built before first use.
            InitFqRangeExpTable();
            initCwExpTable();
            initFswInterpolationTable();
            initFmInterpolationTable();
        }

        /// <summary>
        /// It is public and static, so it can also be called directly. Because of the null check
        /// below, a call made after the static constructor has run leaves the existing table as it
        /// is and adds nothing.
        /// </summary>
        public static void InitMTotalDecTable()
        {
            // Entries are added only while the field is still null, so the first build is the only
            // one. To change a formula, edit its lambda below; calling this method again will not
            // replace an entry that is already in the table.
            if (null == sm_MTotalDecTable)
            {
                // The key is a Tuple of scenario and load case. Tuple compares its components by
                // value, so a lookup with a fresh Tuple.Create of the same two enum values matches
                // the entry added here. Each value is a QTotalDelagate that takes the three
                // arguments in the order named in the comment below.
                sm_MTotalDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, EnumLoadCase>, QTotalDelagate>();

                // QTotalDelagate(Mwvhog, Mwvsag, Mwvlc)
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.BottomSlammingForward), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // Every ExtremeEnvironmentalCondition entry, from the one above through
                // DockCondition, uses Math.Max(mswHog + mwvlc, mswSag + mwvlc). That equals the
                // larger of mswHog and mswSag plus mwvlc. For example, mswHog = 1200, mswSag =
                // -900 and mwvlc = 300 give Math.Max(1500, -600) = 1500.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.BottomSlammingAmidships), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.BottomSlammingAft), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // The sum keeps its sign and is not an absolute value in this scenario. For
                // example, mswHog = 100, mswSag = -50 and mwvlc = -300 give Math.Max(-200, -350) =
                // -200.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.NormalSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.BowImpact), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.SternImmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.SternEmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.SternSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // The beam, head and following sea cases, static and dynamic alike, use the same
                // lambda as the slamming cases above them. For a given scenario, the only input
                // that can make their results differ is the mwvlc value the caller passes.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.BeamSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.BeamSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.HeadSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.HeadSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.FollowingSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.FollowingSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // The scenario, not the load case, picks the formula: SpinningManoeuvring and the
                // cases after it add mwvlc exactly as the slamming cases do. These include the
                // docking, test, beaching, grounding and launching cases.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.SpinningManoeuvring), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.UnderDocking), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.TestConditionHeeled), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.TestConditionUpright), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.BeachingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.GroundingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.LaunchingSliping), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // This closes a list of 22 load cases for ExtremeEnvironmentalCondition. The same
                // 22 load cases follow, in the same order, for each of the other three scenarios,
                // so the table holds 88 keys once every add succeeds.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.ExtremeEnvironmentalCondition, EnumLoadCase.DockCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // FatigueEnvironmentalCondition repeats the extreme formula unchanged. With the
                // same three arguments, a fatigue lookup therefore returns the same number as an
                // extreme lookup. For example, mswHog = 800, mswSag = 950 and mwvlc = 200 give
                // Math.Max(1000, 1150) = 1150 in both.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.BottomSlammingForward), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.BottomSlammingAmidships), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.BottomSlammingAft), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.NormalSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.BowImpact), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.SternImmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.SternEmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.SternSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // As in the extreme block, the static and dynamic sea cases here share one lambda.
                // Fatigue results differ from extreme results only through the arguments passed.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.BeamSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.BeamSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.HeadSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.HeadSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.FollowingSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.FollowingSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.SpinningManoeuvring), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // From UnderDocking to DockCondition, the fatigue entries still include mwvlc.
                // Only the jetty scenario further down drops it.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.UnderDocking), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.TestConditionHeeled), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.TestConditionUpright), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.BeachingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.GroundingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.LaunchingSliping), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // This is the last fatigue entry. A pair whose scenario is not one of the four
                // listed in this method, or whose load case is not one of these 22, gets no entry
                // from this initializer.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.FatigueEnvironmentalCondition, EnumLoadCase.DockCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // AccidentalEnvironmentalCondition uses the same formula again, so three of the
                // four scenarios share one expression written out 66 times. If one of them changes
                // and the others should stay equal, every matching lambda has to be edited.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.BottomSlammingForward), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.BottomSlammingAmidships), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.BottomSlammingAft), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.NormalSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.BowImpact), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.SternImmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.SternEmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.SternSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // As in the other signed-sum blocks, mswSag enters here with its sign. A large
                // negative mswSag lowers its own sum rather than raising the result. For example,
                // mswHog = 0, mswSag = -2000 and mwvlc = 100 give Math.Max(100, -1900) = 100.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.BeamSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.BeamSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.HeadSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.HeadSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.FollowingSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.FollowingSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.SpinningManoeuvring), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // From here down to DockCondition, the accidental entries keep the same signed
                // sums as the extreme and fatigue blocks.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.UnderDocking), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.TestConditionHeeled), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.TestConditionUpright), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.BeachingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.GroundingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.LaunchingSliping), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // This ends the 66 entries that add mwvlc. Every entry from the next line on uses
                // the jetty formula instead.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.AccidentalEnvironmentalCondition, EnumLoadCase.DockCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog + mwvlc, mswSag + mwvlc); });
                // Every JettyLimitConditionEnvironmentalCondition entry returns Math.Max(mswHog,
                // Math.Abs(mswSag)) and never reads mwvlc. For example, mswHog = 1200 and mswSag =
                // -900 give Math.Max(1200, 900) = 1200, while mswSag = -1500 gives 1500.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.BottomSlammingForward), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                // Unlike the three blocks above, this block compares the magnitude of mswSag, so
                // mswSag = -900 counts as 900 here rather than as -900 + mwvlc. The result is
                // never negative, because it is at least Math.Abs(mswSag). When mswHog is
                // negative, the result is Math.Abs(mswSag); for example, mswHog = -200 and mswSag
                // = 100 give 100.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.BottomSlammingAmidships), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.BottomSlammingAft), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.NormalSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.BowImpact), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                // Because mwvlc is not read in this scenario, a caller can pass any value for it,
                // including 0, without changing the result.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.SternImmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.SternEmersion), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.SternSlamming), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.BeamSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.BeamSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.HeadSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                // The sea-state cases in the jetty scenario give the same result for the same
                // mswHog and mswSag, whatever load case is looked up.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.HeadSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.FollowingSeaStaticOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.FollowingSeaDynamicOperationalCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.SpinningManoeuvring), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.UnderDocking), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.TestConditionHeeled), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                // For the test, beaching, grounding, launching and dock cases, the jetty result
                // likewise depends only on mswHog and mswSag.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.TestConditionUpright), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.BeachingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.GroundingCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.LaunchingSliping), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
                // This is the final entry. After it the guard block closes and the table is
                // complete, so lookups for any pair listed above return one of the two formulas
                // described in these comments.
                sm_MTotalDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.JettyLimitConditionEnvironmentalCondition, EnumLoadCase.DockCondition), (mswHog, mswSag, mwvlc) => { return Math.Max(mswHog, Math.Abs(mswSag)); });
            }
        }
    }
}
