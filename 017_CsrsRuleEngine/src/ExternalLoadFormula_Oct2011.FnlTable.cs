/*
 * Fills a static, lazily created decision table that maps each pairing of a load case with a
 * design load scenario to a parameterless delegate returning a constant factor. InitFnlDecTable
 * builds the table only while the static field is still null, so the first call does all the work
 * and later calls leave the existing entries as they are. The table ends up with 110 entries: 22
 * load cases, each paired with the same five scenarios. Each stored value is a delegate, so
 * reading a factor means finding the entry for a pair and invoking it.
 */
using System;

 
using System.Collections.Concurrent;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class to calculate External Load
    /// </summary>
    public partial class ExternalLoadFormula_Oct2011
    {
        /// <summary>
        /// Init FNL Dictionary
        /// </summary>
        private static void InitFnlDecTable()
        {
            // The null test is the only guard around the inserts. Once the field holds a table the
            // whole block is skipped, so changing the values below affects only a freshly built
            // table. Nothing here clears, refreshes or rebuilds one that already exists.
            if (sm_fnlDecTable == null)
            {
                // The field is assigned before any entry is added, so from here on it is non-null
                // while the table is still empty, and the rows are inserted one by one after that.
                // The key is a two-item Tuple, which compares by its component values, so a tuple
                // built elsewhere from the same load case and scenario equals the key created
                // here.
                sm_fnlDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<EnumLoadCase, EnumDesignLoadScenario>, FnlDelegate>();
                // Rows come in groups of five per load case, always in the same scenario order:
                // UnstiffenedCompression, StiffenedInitialBuckling, PlateBucklingPrebuckling,
                // PlateBucklingPostbuckling, LocalBuckling. Each lambda captures nothing and
                // returns a literal, so invoking it any number of times gives the same number. For
                // LoadCase1 the five factors read 0.9, 0.95, 0.95, 0.95 and 1.0.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase1, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase1, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase1, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase1, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.95; });
                // LocalBuckling maps to 1.0 here and for every other load case in the table. It is
                // the one scenario whose factor never varies with the load case.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase1, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // The three LoadCase2 variants (Tension, Compression, Bending) repeat LoadCase1's
                // row exactly: 0.9 for UnstiffenedCompression and 0.95 for the stiffened scenario
                // and both plate buckling scenarios. For example, looking up (LoadCase2Tension,
                // PlateBucklingPrebuckling) and invoking the delegate yields 0.95.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Tension, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Tension, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Tension, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Tension, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Tension, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // Compression uses the same five values as Tension. The variants are separate
                // keys, so each still needs its own five rows even though the numbers coincide.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Compression, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Compression, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Compression, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Compression, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Compression, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // With Bending, four load cases in a row share the 0.9/0.95/0.95/0.95/1.0 pattern.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Bending, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Bending, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Bending, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Bending, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase2Bending, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase7EModulus and LoadCase7Dmg1 still take the higher row, 0.9 and 0.95,
                // matching LoadCase1. LoadCase7Dmg2, just below, does not.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7EModulus, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7EModulus, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7EModulus, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7EModulus, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7EModulus, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase7Dmg1 is the last load case with 0.95 for the three middle scenarios. In
                // all, six load cases, from LoadCase1 through this one, use that row.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg1, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg1, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg1, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg1, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.95; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg1, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // From LoadCase7Dmg2 the factors drop one step: UnstiffenedCompression becomes 0.8
                // and the three middle scenarios become 0.9, with LocalBuckling still 1.0. Within
                // the LoadCase7 keys, only the second damage variant gets this lower row. For
                // example, (LoadCase7Dmg2, StiffenedInitialBuckling) gives 0.9, while
                // (LoadCase7Dmg1, StiffenedInitialBuckling) gives 0.95.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg2, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg2, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg2, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg2, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase7Dmg2, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // All three LoadCase8 variants, EModulus included, use the lower 0.8/0.9 row. This
                // differs from LoadCase7, where the EModulus variant keeps 0.9/0.95.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8EModulus, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8EModulus, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8EModulus, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8EModulus, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8EModulus, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase8Dmg1 matches LoadCase8EModulus value for value.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg1, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg1, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg1, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg1, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg1, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase8Dmg2 ends a run of four consecutive load cases on the 0.8/0.9 row that
                // began at LoadCase7Dmg2.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg2, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg2, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg2, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg2, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase8Dmg2, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase9 and its damage variants take the lowest row in the table: 0.65 for
                // UnstiffenedCompression and 0.81 for the three middle scenarios. For example,
                // (LoadCase9, PlateBucklingPostbuckling) yields 0.81, compared with 0.95 for the
                // same scenario under LoadCase1.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.65; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase9Dmg1 keeps exactly the LoadCase9 values. Unlike the LoadCase7 keys, the
                // damage variants here do not move to a different row.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg1, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.65; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg1, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg1, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg1, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg1, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase9Dmg2 is likewise unchanged at 0.65 and 0.81, so all three LoadCase9
                // keys return the same number for every scenario.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg2, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.65; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg2, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg2, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg2, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase9Dmg2, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase222 is the fourth and last load case on the 0.65/0.81 row, even though
                // its name sets it apart from the LoadCase9 keys that share the row.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.65; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.81; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase222Tension and LoadCase222c do not follow LoadCase222. They return 0.8
                // and 0.9, the same row as the LoadCase8 keys, so the three 222 keys are split
                // across two different rows.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222Tension, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222Tension, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222Tension, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222Tension, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222Tension, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase222c mirrors LoadCase222Tension value for value. Only the plain
                // LoadCase222 key above uses 0.65/0.81.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222c, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222c, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222c, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222c, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase222c, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // The five LoadCaseASPMCompStation keys, stations 1 through 5, all use the
                // 0.8/0.9/0.9/0.9/1.0 row. Their rows are not contiguous, because LoadCase18Uc is
                // inserted between station 1 and station 2. The order of the rows does not change
                // what any single key returns, since each pair is added only once.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation1, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation1, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation1, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation1, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation1, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // LoadCase18Uc sits among the ASPM station rows and shares their values: 0.8 for
                // UnstiffenedCompression and 0.9 for the stiffened and plate buckling scenarios.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase18Uc, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase18Uc, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase18Uc, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase18Uc, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCase18Uc, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // Station 2 repeats station 1's five values.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation2, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation2, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation2, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation2, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation2, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // Station 3 uses the same values. Twelve load cases in total share this 0.8/0.9
                // row, the largest of the three groups.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation3, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation3, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation3, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation3, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation3, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // Station 4 follows the same five values, so (LoadCaseASPMCompStation4,
                // UnstiffenedCompression) yields 0.8.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation4, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation4, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation4, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation4, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation4, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
                // Station 5 is the last load case added. Its five rows bring the table to 110
                // entries, 22 load cases times five scenarios each.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation5, EnumDesignLoadScenario.UnstiffenedCompression), () => { return 0.8; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation5, EnumDesignLoadScenario.StiffenedInitialBuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation5, EnumDesignLoadScenario.PlateBucklingPrebuckling), () => { return 0.9; });
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation5, EnumDesignLoadScenario.PlateBucklingPostbuckling), () => { return 0.9; });
                // For every load case, the three middle scenarios share one value and
                // UnstiffenedCompression is the smallest factor in the row. Each load case
                // therefore uses one of three rows, 0.9/0.95, 0.8/0.9 or 0.65/0.81, always with
                // LocalBuckling at 1.0.
                sm_fnlDecTable.TryAdd(new Tuple<EnumLoadCase, EnumDesignLoadScenario>(EnumLoadCase.LoadCaseASPMCompStation5, EnumDesignLoadScenario.LocalBuckling), () => { return 1.0; });
            }
        }
    }
}
