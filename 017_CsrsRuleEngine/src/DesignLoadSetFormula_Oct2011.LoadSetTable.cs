/*
 * Builds, once, a shared decision table that maps a (load set id, ship type, class notation) key
 * to a LoadSet. Each LoadSet holds descriptive fields and three pressure delegates: one reduces
 * two internal parts and a d0 value, one reduces two external parts, and one combines an internal
 * and an external value into a total. Rows fall into two groups: one keyed for OPEN_STEEL_VESSEL
 * and SSC with Despatch_Vessel only, and one keyed for BULKCARRIER with some or all of BC, BC_A,
 * BC_B and BC_C. Each row builds one instance and adds it under every key that row names, so the
 * keys of one row share an object and different rows never do. The same id can carry different
 * conditions or formulas in each group, because ship type and notation are part of the key.
 */
using Csrs.DataModel.Entities;
using System;
using System.Collections.Concurrent;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This is to create the LoadSet initial table
    /// </summary>
    public partial class DesignLoadSetFormula_Oct2011
    {
        /// <summary>
        /// Builds the shared lookup table of load sets on the first call only. A later call sees a
        /// non-null table and returns without adding, replacing or rechecking any entry. Callers
        /// must call this before they read sm_loadSetDecTable, or a lookup will find no table.
        /// </summary>
        public static void initLoadSetDecTable()
        {
            // Only this null check decides whether any row is added, so the rows are built only on
            // the call that finds no table. There is no else branch and no return value, so a
            // caller cannot tell whether this call built the table or found it already built.
            if (sm_loadSetDecTable == null)
            {
                // Keys are Tuple<EnumLoadSetId, ShipType, EnumClassNotation>. Tuple compares by
                // component value, so a lookup built with Tuple.Create and the same three enum
                // values finds the entry added here. A key that differs in any one component
                // misses.
                sm_loadSetDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<EnumLoadSetId, ShipType, EnumClassNotation>, LoadSet>();
                // One variable is reused for every row. Each row must start with new LoadSet(). If
                // a row only reassigned fields on the previous instance, it would also change
                // every key already pointing at that instance.
                LoadSet TMP_LOADSET;
                #region TableB-2.1_Row#0
                // Every row in this method follows the same order: a new instance, its descriptive
                // fields, its three delegates, then one TryAdd per key. None of the delegates
                // reads the descriptive fields. Changing a flag such as IntPressureFlag leaves the
                // row's formulas unchanged, and changing a formula leaves the flags as they were,
                // so the two have to be kept in step by hand.
                TMP_LOADSET = new LoadSet();
                // The id set on the instance matches the first key component used in the TryAdd
                // calls below. Lookup is done by the key, so a mismatch would go unnoticed.
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_TargetBeamCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // LoadCondition, LoadScenario and Id are assigned through .Value, so new LoadSet()
                // must already supply non-null holder objects for them. This method never creates
                // those holders, and a null one would throw here before any key for the row is
                // added.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.ScantlingDraughtCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                // The external delegate below matches this flag by adding both external parts
                // before the clamp, so one negative part lowers the result instead of being
                // dropped: 30 and -10 give 20.
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_CARGO_STATIC_SEASPRAY;
                // Internal pressure type is NONE, so this delegate always returns 0 whatever the
                // inputs, including d0.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // The two external parts are summed first and then clamped at zero. For example,
                // 30 and -40 give Max(0, -10) = 0, and 30 and 15 give 45.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, (PEDCal1 + PEDCal2)); };
                // Total pressure for this row is the external result alone; the internal argument
                // has no effect.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                // TryAdd keeps the first value stored under a key and returns false for a repeat
                // key; the result is not checked. Both keys in this row point at the same LoadSet
                // instance, so a change made through either lookup shows through the other.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_TargetBeamCondition, ShipType.OPEN_STEEL_VESSEL,
EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                // The SSC key reuses the same instance as the open steel vessel key above.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_TargetBeamCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#0
                #region TableB-2.1_Row#1
                // Rows after Row 0 repeat its pattern with other field values and delegate bodies.
                // A formula change made in one row reaches only the keys that row adds, even where
                // another row in either group has the same formula text.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_EmptyLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.BallastCondition;
                // This row pairs loading condition BallastCondition with scenario EmptyCondition;
                // the two come from separate enums and are set independently on every row.
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                // DRAFT_TARGETBEAMCONDITION is set on Row 1 of each group and on no other row, and
                // in both places it is paired with an external delegate that clamps a single part.
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.DRAFT_TARGETBEAMCONDITION;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // Only the first external argument is used; it is clamped at zero, and the second
                // argument has no effect.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1); };
                // Internal is fixed at 0 and external is clamped, so the total for this row is
                // never negative: PEDCal1 = -6 gives 0 and PEDCal1 = 14 gives 14, whatever PEDCal2
                // is.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                // Every key in this first group uses Despatch_Vessel, so a lookup for
                // OPEN_STEEL_VESSEL or SSC with any other class notation finds no entry added by
                // this method.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#1
                #region TableB-2.1_Row#2
                TMP_LOADSET = new LoadSet();
                // Bending_Sagging_FullLoadCondition is keyed in both groups, with
                // FullLoadCondition as the loading condition here and SeagoingFullLoadCondition in
                // the bulk carrier row.
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_FullLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // FullLoadCondition is set here as both the loading condition and the scenario.
                // The two members belong to different enums that share the name, so they are
                // distinct values.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                // Every internal delegate receives d0, but only Row 25 and Row 26 of each group
                // read it; on this row d0 has no effect on any result.
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                // Sum first, then clamp. For example, 12 and -20 give 0, not 12.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                // The same sum-then-clamp rule applies on the external side: 18 and -5 give 13,
                // while -18 and 5 give 0.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // Total is internal minus external with no clamp, so it goes negative when
                // external dominates. For example, 50 and 20 give 30; 10 and 25 give -15. Both
                // inputs are already clamped at zero by the two delegates above.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FullLoadCondition, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FullLoadCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#2
                #region TableB-2.1_Row#3
                // Row 3 carries the same three formulas and pressure flags as Row 2. It differs in
                // id and in scenario, which is TargetBeamCondition here and FullLoadCondition
                // there.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_FullLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.TargetBeamCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                // Tracing the whole row: internal parts 40 and 5 give 45, external parts 10 and
                // -30 give Max(0, -20) = 0, and the total is 45 - 0 = 45.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // External is never negative here, so the total is never above the internal
                // result. It drops below zero only when external exceeds internal.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#3
                #region TableB-2.1_Row#4
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_EmptyLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                // EmptyCondition is used for both the loading condition and the scenario; as with
                // FullLoadCondition, the two members come from different enums.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.EmptyCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.MAX_STATICSLOSH_INTERNALSELFWEIGHT;
                // HYDRODYNAMIC_SPECIALCONSIDERATION is set on Row 4 and Row 24 of each group, and
                // every one of those rows reads a single clamped external part.
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.HYDRODYNAMIC_SPECIALCONSIDERATION;
                // Takes the larger of the two internal parts, then clamps at zero. For example, -3
                // and -8 give 0, and 7 and 4 give 7.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, Math.Max(PIDCal1, PIDCal2)); };
                // Only the first external argument is used; the second has no effect on this row.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1); };
                // Internal is at least zero and external is at least zero, so the total ranges
                // from minus the external value up to the internal value. For example, 7 and 10
                // give -3.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                // The bulk carrier group later adds its own instance for this id, keyed with
                // BULKCARRIER. Since ship type is part of the key, neither TryAdd sees the other
                // as a repeat.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#4
                #region TableB-2.1_Row#8
                // The ids that the bulk carrier group keys in its Rows 5, 6 and 7 are not keyed
                // for OPEN_STEEL_VESSEL or SSC anywhere in this method, so lookups for those ship
                // types with those ids find nothing.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_IElemPlateAndLongl;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.ScantlingDraughtCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                // Throughout this method, an external flag of NONE always comes with an external
                // delegate that returns 0 and a total delegate that returns the internal value
                // unchanged.
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // For example, internal parts 22 and 9 give 31, and -22 and 9 give 0; with
                // external fixed at 0, that value is also the total.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                // External pressure type is NONE here, so the external delegate returns 0 and the
                // total below equals the internal value.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // The total equals the internal result; the external argument is ignored, which
                // agrees with an external type of NONE.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_IElemPlateAndLongl, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_IElemPlateAndLongl, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#8
                #region TableB-2.1_Row#9
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_TargetBeamCondition_AElemPlateAndLongl;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // MinimumDraughtCondition is set on this row and nowhere else in the method.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.MinimumDraughtCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Rows 8 and 9 have identical delegates and flags; only the id and loading
                // condition differ, so a formula change intended for both has to be written in
                // both rows.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // The total equals the internal result; the external argument is ignored.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_TargetBeamCondition_AElemPlateAndLongl, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_TargetBeamCondition_AElemPlateAndLongl, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#9
                #region TableB-2.1_Row#10
                // Row 10 has no external pressure and clamps its single internal part, so its
                // total is never negative: PIDCal1 = -7 gives 0 and PIDCal1 = 12 gives 12,
                // whatever PIDCal2 holds.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_AElemPlateAndLongl;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.EmptyCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                // Among the rows flagged MAX_STATICSLOSH_INTERNALSELFWEIGHT, those with an
                // external flag of HYDRODYNAMIC_SPECIALCONSIDERATION take the larger of two
                // internal parts. Those with an external flag of NONE, such as this one, read only
                // the first part.
                TMP_LOADSET.IntPressureFlag = InternalPressureType.MAX_STATICSLOSH_INTERNALSELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Only the first internal argument is read, even though the type names a maximum
                // of two components. The second argument does not change the result for this row.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // The total equals the internal result; the external argument is ignored.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_AElemPlateAndLongl, ShipType.OPEN_STEEL_VESSEL,
 EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_AElemPlateAndLongl, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#10
                #region TableB-2.1_Row#23
                // From here, Rows 23 to 28 use the same ids as the bulk carrier Rows 23 to 28.
                // Loading conditions differ in Rows 23 and 27, and the internal formula differs in
                // Row 25; all other fields and formulas match.
                TMP_LOADSET = new LoadSet();
                // Bending_Sagging_FulLoadCondition is a different enum member from
                // Bending_Sagging_FullLoadCondition used earlier. The two are separate keys, and
                // each needs its own lookup.
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_FulLoadCondition;
                // Apart from the id, Row 23 is the same as Row 2 field for field and formula for
                // formula, so both ids give the same totals for the same inputs.
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // For example, internal parts 20 and 6 give 26, external parts 9 and 4 give 13,
                // and the total is 26 - 13 = 13.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FulLoadCondition, ShipType.OPEN_STEEL_VESSEL,
 EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FulLoadCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#23
                #region TableB-2.1_Row#24
                TMP_LOADSET = new LoadSet();
                // Keyed under the member name exactly as the enum declares it; a lookup must use
                // the same member.
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa;
                // Apart from the id, Row 24 matches Row 4 in every field and in all three
                // formulas.
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.EmptyCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.MAX_STATICSLOSH_INTERNALSELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.HYDRODYNAMIC_SPECIALCONSIDERATION;
                // For example, internal parts 3 and 11 give 11; with an external PEDCal1 of 4, the
                // total is 11 - 4 = 7.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, Math.Max(PIDCal1, PIDCal2)); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1); };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                // Both keys here share one instance, and the bulk carrier group adds another
                // instance for this id with the same fields and formulas.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#24
                #region TableB-2.1_Row#25
                // Row 25 is the first row whose internal delegate reads d0, so its result depends
                // on the caller's d0 even when both pressure parts are zero. Parts 0 and 0 give
                // exactly the floor term CGD.sm_seaDensity * CGD.sm_g * d0, or 0 if that term is
                // negative.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_TargetBeamCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // FloodedCondition is used for both the loading condition and the scenario on this
                // row, while Row 26 keeps it only as the loading condition.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FloodedCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FloodedCondition;
                // SUM_STATIC_DYNAMICSLOSH_SELFWEIGHT is set on Row 25 of each group and on no
                // other row.
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_STATIC_DYNAMICSLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // The result is never below the floor term CGD.sm_seaDensity * CGD.sm_g * d0. Each
                // internal part is clamped at zero before the sum, so a negative part cannot
                // cancel a positive one. For example, with a floor of 40, parts -5 and 20 give
                // Max(40, 0 + 20) = 40. With a floor of 10, the same parts give 20, not 15.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(CGD.sm_seaDensity * CGD.sm_g * d0, Math.Max(0, PIDCal1) + Math.Max(0, PIDCal2)); };
                // If the floor term in the internal delegate above is negative, the clamped sum,
                // which is never below 0, always wins. The result then reduces to Math.Max(0,
                // PIDCal1) + Math.Max(0, PIDCal2).
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // The total passes the floored internal value through unchanged, so it is never
                // below the floor term.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_TargetBeamCondition, ShipType.OPEN_STEEL_VESSEL,
 EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_TargetBeamCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#25
                #region TableB-2.1_Row#26
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_HogingCondition;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                // Row 26 keeps FloodedCondition as the loading condition but sets EmptyCondition
                // as the scenario, unlike Row 25.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FloodedCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                // STATIC_FLOODED is set on Row 26 of each group and on no other row.
                TMP_LOADSET.IntPressureFlag = InternalPressureType.STATIC_FLOODED;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Only the first internal argument counts; it is clamped at zero and then compared
                // against the same floor term. For example, a floor of 25 and PIDCal1 = 30 give
                // 30, while PIDCal1 = -4 gives 25.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(CGD.sm_seaDensity * CGD.sm_g * d0, Math.Max(0, PIDCal1)); };
                // With d0 = 0 the floor term in the internal delegate above is 0, so the row
                // reduces to a plain clamp of the first part: PIDCal1 = -4 gives 0 and PIDCal1 = 6
                // gives 6.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // The total passes the floored internal value through unchanged.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_HogingCondition, ShipType.OPEN_STEEL_VESSEL, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_HogingCondition, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#26
                #region TableB-2.1_Row#27
                // Rows 27 and 28 are the only rows of this first group that set ForceFlag. Both
                // fix internal pressure at 0 and hand the external result straight to the total.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // FullLoadCondition is the loading condition here; the bulk carrier Row 27 with
                // the same id uses SeagoingFullLoadCondition instead, with the same formulas.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                // SUM_EXTPRESSURE_AXIAL_THRUST_IMPLOSION is set only on Row 27 of each group, and
                // both of those rows sum the two external parts without a clamp.
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_EXTPRESSURE_AXIAL_THRUST_IMPLOSION;
                // Force type is set only on the rows that call setForceType. The other rows leave
                // it at whatever LoadSet holds by default.
                TMP_LOADSET.ForceFlag = ForceType.THRUST_COMPRESSION_IMPLOSION;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // Unlike the other external delegates, this sum is not clamped, so a negative
                // total passes through to the total pressure unchanged. For example, 5 and -9 give
                // -4.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return ((PEDCal1 + PEDCal2)); };
                // The total equals the external value, which may be negative for this row.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks, ShipType.OPEN_STEEL_VESSEL,
 EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#27
                #region TableB-2.1_Row#28
                // Row 28 differs from Row 27 in load type, loading condition, scenario, external
                // and force flags, and in reading only one external part instead of two.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.BallastCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                // EXTPRESSURE_DUE_AXIAL_THRUST is set only on Row 28 of each group, each time with
                // a single external part that is not clamped.
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.EXTPRESSURE_DUE_AXIAL_THRUST;
                TMP_LOADSET.ForceFlag = ForceType.THRUST_COMPRESSION;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // Only the first external argument is used, and it is not clamped; a negative
                // value is returned as is.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return ((PEDCal1)); };
                // The total equals the external value, unclamped.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                // For example, PEDCal1 = -3 gives an external value and a total of -3, and 8 gives
                // 8; neither PEDCal2 nor the internal side ever changes the result.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks, ShipType.OPEN_STEEL_VESSEL,
 EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks, ShipType.SSC, EnumClassNotation.Despatch_Vessel)
                    , TMP_LOADSET);
                #endregion TableB-2.1_Row#28
                #region TableB-2.1_BulkCarrier_Row#0
                // Same load set id as the row at the top, but keyed under BULKCARRIER. It is a
                // separate entry with a separate instance, and here the loading condition is
                // PartialLoadCondition. It is added for BC and BC_A only; BC_B gets its own entry
                // below.
                TMP_LOADSET = new LoadSet();
                // The id is set to the same member as in the first group's Row 0, so reading Id
                // cannot tell the two instances apart. The ship type in the key, or LoadCondition
                // on the object, can.
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_TargetBeamCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.PartialLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_CARGO_STATIC_SEASPRAY;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // The two external parts are summed and then clamped at zero, as in the first row.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, (PEDCal1 + PEDCal2)); };
                // The total equals the clamped external sum, so it is never negative: 12 and -4
                // give 8, and 4 and -12 give 0.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_TargetBeamCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_TargetBeamCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#0
                #region TableB-2.1_BulkCarrier_Row#0_BC_B
                // The BC_B entry for this id is a separate instance whose loading condition is
                // ExtremeCondition. The key differs from the BC and BC_A keys above only in class
                // notation, so neither TryAdd overwrites the other.
                TMP_LOADSET = new LoadSet();
                // All three instances for this id, the first group's and the two bulk carrier
                // ones, compute the same totals from the same inputs; only their loading
                // conditions differ.
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_TargetBeamCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.ExtremeCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_CARGO_STATIC_SEASPRAY;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // Same formulas as the BC and BC_A entry; only the loading condition differs.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, (PEDCal1 + PEDCal2)); };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                // No BC_C key is added for this id, so a lookup with BC_C and this id finds
                // nothing.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_TargetBeamCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#0_BC_B
                #region TableB-2.1_BulkCarrier_Row#1
                // Bulk Row 1 copies the first group's Row 1 in every field and formula.
                // OPEN_STEEL_VESSEL, SSC and all four bulk notations therefore get the same result
                // for this id, though from two separate instances.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_EmptyLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.BallastCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.DRAFT_TARGETBEAMCONDITION;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // Only the first external argument is used, clamped at zero.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1); };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                // From this row on, most bulk carrier rows share one instance across all four
                // notations BC, BC_A, BC_B and BC_C.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                // Each notation is a separate key added by its own call. A row that leaves a
                // notation out, as some rows below do, makes lookups with that notation miss for
                // its id.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#1
                #region TableB-2.1_BulkCarrier_Row#2
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_FullLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // SeagoingFullLoadCondition is the only field that sets this row apart from the
                // first group's Row 2; the flags, scenario and all three formulas match.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.SeagoingFullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // Internal minus external, unclamped.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#2
                #region TableB-2.1_BulkCarrier_Row#3
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_FullLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // In the same way, SeagoingFullLoadCondition replaces FullLoadCondition from the
                // first group's Row 3, and everything else matches.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.SeagoingFullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.TargetBeamCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // Internal minus external, unclamped.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#3
                #region TableB-2.1_BulkCarrier_Row#4
                // Bulk Row 4 matches the first group's Row 4 in every field and formula, so this
                // id gives the same totals for all keyed ship types.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_EmptyLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.EmptyCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.MAX_STATICSLOSH_INTERNALSELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.HYDRODYNAMIC_SPECIALCONSIDERATION;
                // For example, internal parts -3 and 5 give 5; with an external PEDCal1 of 2, the
                // total is 5 - 2 = 3.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, Math.Max(PIDCal1, PIDCal2)); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1); };
                // Internal minus external, unclamped.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#4
                #region TableB-2.1_BulkCarrier_Row#5
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_InBallastCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // SlackLoadCondition is set only on bulk Rows 5 and 6.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.SlackLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                // Tracing the row: internal parts 35 and -5 give 30, external parts 12 and 3 give
                // 15, and the total is 30 - 15 = 15.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // Internal minus external, unclamped.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_InBallastCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_InBallastCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_InBallastCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_InBallastCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#5
                #region TableB-2.1_BulkCarrier_Row#6
                // Rows 5 and 6 share their flags, loading condition and all three formulas. They
                // differ only in id and in scenario, which is FullLoadCondition for Row 5 and
                // TargetBeamCondition for Row 6.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_AllLoadingConditions;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.SlackLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.TargetBeamCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // Internal minus external, unclamped.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_AllLoadingConditions, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_AllLoadingConditions, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_AllLoadingConditions, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_AllLoadingConditions, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#6
                #region TableB-2.1_BulkCarrier_Row#7
                // Apart from the id, bulk Row 7 matches the first group's Row 10 in every field
                // and formula: one clamped internal part and no external pressure.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_FullLoadCondition_IElemPlateAndLongl;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.EmptyCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.MAX_STATICSLOSH_INTERNALSELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Only the first internal argument is used, clamped at zero, even though the type
                // names a maximum of two components.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition_IElemPlateAndLongl, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition_IElemPlateAndLongl, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition_IElemPlateAndLongl, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FullLoadCondition_IElemPlateAndLongl, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#7
                #region TableB-2.1_BulkCarrier_Row#13
                // Rows 13 to 20 come in pairs that share a loading condition. The first of each
                // pair is Local_Load with scenario FullLoadCondition and sums two internal parts.
                // The second is Hull_Girder_Load with scenario EmptyCondition and clamps only the
                // first part. The pairs use ExtremeCondition, PartialLoadCondition,
                // AlternateLoadCondition and HomogeneousLoadCondition, in that order.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Shear_EmptyLoad_DoubleSide_HoldWtrTightDivisions;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.ExtremeCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                // SUM_STATIC_DYNAMIC_INTERNAL is set on bulk Rows 13, 15, 17 and 19, and each of
                // them uses this same Math.Max(PIDCal1 + PIDCal2, 0) form.
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_STATIC_DYNAMIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Same result as Math.Max(0, PIDCal1 + PIDCal2): the sum is clamped at zero. For
                // example, 6 and -10 give 0.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(PIDCal1 + PIDCal2, 0); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_EmptyLoad_DoubleSide_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_EmptyLoad_DoubleSide_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_EmptyLoad_DoubleSide_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                // Rows 13 and 14 are keyed for all four notations. The pairs after them narrow to
                // BC and BC_A, then to BC alone.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_EmptyLoad_DoubleSide_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#13
                #region TableB-2.1_BulkCarrier_Row#14
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Shear_Empty_HoldWtrTightDivisions;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.ExtremeCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                // STATIC_INTERNAL is set on bulk Rows 14, 16, 18 and 20. Each of those rows reads
                // only PIDCal1 and clamps it, so PIDCal2 never affects them.
                TMP_LOADSET.IntPressureFlag = InternalPressureType.STATIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Only the first internal argument is used, clamped at zero; the type is
                // STATIC_INTERNAL.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_Empty_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_Empty_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_Empty_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_Empty_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#14
                #region TableB-2.1_BulkCarrier_Row#15
                TMP_LOADSET = new LoadSet();
                // Shear_PartialLoad_HoldWtrTightDivisions is keyed only for BULKCARRIER, and only
                // with BC and BC_A.
                TMP_LOADSET.Id.Value = EnumLoadSetId.Shear_PartialLoad_HoldWtrTightDivisions;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.PartialLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_STATIC_DYNAMIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // For example, internal parts 14 and 3 give 17, which is also the total; 14 and
                // -20 give 0.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(PIDCal1 + PIDCal2, 0); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                // This row is added for BC and BC_A only. BC_B and BC_C lookups for this id miss.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_PartialLoad_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_PartialLoad_HoldWtrTightDivisions, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#15
                #region TableB-2.1_BulkCarrier_Row#16
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Shear_FullLoad_DoubleSide_Holds_Englargement;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                // Bulk Row 16 shares PartialLoadCondition with Row 15, and the two rows are keyed
                // for the same notations.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.PartialLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.STATIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Only the first internal argument is used, clamped at zero.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                // This row is added for BC and BC_A only.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_FullLoad_DoubleSide_Holds_Englargement, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_FullLoad_DoubleSide_Holds_Englargement, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#16
                #region TableB-2.1_BulkCarrier_Row#17
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Shear_EmptyLoad_DoubleSide_Holds_Englargement;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // AlternateLoadCondition is set only on bulk Rows 17 and 18.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.AlternateLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_STATIC_DYNAMIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(PIDCal1 + PIDCal2, 0); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                // This row is added for BC only. The other three notations have no entry for this
                // id.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_EmptyLoad_DoubleSide_Holds_Englargement, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#17
                #region TableB-2.1_BulkCarrier_Row#18
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Shear_Ballast_AftofPeakBulkHead;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.AlternateLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.STATIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Only the first internal argument is used, clamped at zero.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // For example, PIDCal1 = 9 gives a total of 9 and PIDCal1 = -9 gives 0, whatever
                // PIDCal2 holds.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                // This row is added for BC only.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Shear_Ballast_AftofPeakBulkHead, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#18
                #region TableB-2.1_BulkCarrier_Row#19
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Up_Torsion;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // HomogeneousLoadCondition is set only on bulk Rows 19 and 20, and both are keyed
                // for BC alone.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.HomogeneousLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_STATIC_DYNAMIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // For example, internal parts 5 and 7 give 12, and the total is 12.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(PIDCal1 + PIDCal2, 0); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                // This row is added for BC only.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Up_Torsion, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#19
                #region TableB-2.1_BulkCarrier_Row#20
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Down_Torsion;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.HomogeneousLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.STATIC_INTERNAL;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Only the first internal argument is used, clamped at zero.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                // This row is added for BC only.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Down_Torsion, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#20
                #region TableB-2.1_BulkCarrier_Row#21
                // Rows 21 and 22 set both pressure flags to NONE and each sets a force flag. They
                // share the loading condition HeavyBallastCondition, which no other row uses, and
                // both are keyed for all four notations.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_FulLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.HeavyBallastCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                // Vertical shear force type is set on this row. Internal and external types are
                // both NONE, so the force type and the raw first internal argument carry the row.
                TMP_LOADSET.ForceFlag = ForceType.VERTICAL_SHEAR;
                // The two pressure flags are assigned in the reverse order from the other rows.
                // Each is a separate field, so the order has no effect on the stored values.
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                // Internal pressure type is NONE, yet this delegate returns the first internal
                // argument unclamped. A negative input comes straight through to the total. The
                // second argument and d0 have no effect.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return PIDCal1; };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // So PIDCal1 = -5 gives a total of -5 on this row, while Row 22 below turns the
                // same input into 0.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#21
                #region TableB-2.1_BulkCarrier_Row#22
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_TMP_LOADSETawa;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // Row 22 shares HeavyBallastCondition with Row 21, but its scenario is
                // FullLoadCondition instead of EmptyCondition and its load type is Local_Load.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.HeavyBallastCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                // VERTICAL_BENDING is set on this row only; Row 21 above uses VERTICAL_SHEAR.
                TMP_LOADSET.ForceFlag = ForceType.VERTICAL_BENDING;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                // Internal pressure type is NONE here too, but the first internal argument is
                // clamped at zero. For example, -2 gives 0 and 9 gives 9.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#22
                #region TableB-2.1_BulkCarrier_Row#23
                // Apart from the id, bulk Row 23 matches bulk Row 2 in every field and formula,
                // just as the first group's Row 23 matches its Row 2.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_FulLoadCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.SeagoingFullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_SLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_LIGHTSHIP_SEASPRAY;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, PIDCal1 + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1 + PEDCal2); };
                // Internal minus external, unclamped; for example, 8 and 11 give -3.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_FulLoadCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#23
                #region TableB-2.1_BulkCarrier_Row#24
                // Bulk Row 24 matches the first group's Row 24 in every field and formula. Apart
                // from the id, it also matches bulk Row 4.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.EmptyCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.MAX_STATICSLOSH_INTERNALSELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.HYDRODYNAMIC_SPECIALCONSIDERATION;
                // Takes the larger internal part, clamped at zero, as in the matching row for the
                // other ship types.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(0, Math.Max(PIDCal1, PIDCal2)); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return Math.Max(0, PEDCal1); };
                // Internal minus external, unclamped; the result can be negative.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PIDCalForP - PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_EmptyLoadCondition_TMP_LOADSETawa, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#24
                #region TableB-2.1_BulkCarrier_Row#25
                // Every field of bulk Row 25 matches the first group's Row 25; the internal
                // formula, described below, is the one difference.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Hogging_TargetBeamCondition;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FloodedCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FloodedCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.SUM_STATIC_DYNAMICSLOSH_SELFWEIGHT;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Unlike the matching row for the other ship types, the second internal part is
                // not clamped before the sum. A negative PIDCal2 can therefore lower the sum, and
                // only the floor term limits the drop. For example, with a floor of 15, parts 10
                // and -30 give Max(15, -20) = 15.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(CGD.sm_seaDensity * CGD.sm_g * d0, Math.Max(0, PIDCal1) + PIDCal2); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                // The total is the floored internal value, so even a strongly negative PIDCal2
                // cannot take it below the floor term: with a floor of 0, parts 10 and -30 give 0.
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_TargetBeamCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_TargetBeamCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_TargetBeamCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Hogging_TargetBeamCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#25
                #region TableB-2.1_BulkCarrier_Row#26
                // Bulk Row 26 matches the first group's Row 26 in every field and formula,
                // including the d0 floor.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Bending_Sagging_HogingCondition;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.FloodedCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.STATIC_FLOODED;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.NONE;
                // Same floor rule as the matching row above: the clamped first internal part is
                // compared with CGD.sm_seaDensity * CGD.sm_g * d0, and the larger value wins.
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return Math.Max(CGD.sm_seaDensity * CGD.sm_g * d0, Math.Max(0, PIDCal1)); };
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return 0; };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return PIDCalForP; };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_HogingCondition, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_HogingCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_HogingCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Bending_Sagging_HogingCondition, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#26
                #region TableB-2.1_BulkCarrier_Row#27
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks;
                TMP_LOADSET.LoadType = LoadType.Local_Load;
                // SeagoingFullLoadCondition here replaces the FullLoadCondition of the first
                // group's Row 27; the flags, force type and formulas match.
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.SeagoingFullLoadCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.FullLoadCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.SUM_EXTPRESSURE_AXIAL_THRUST_IMPLOSION;
                TMP_LOADSET.ForceFlag = ForceType.THRUST_COMPRESSION_IMPLOSION;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // Not clamped: a negative sum of the two external parts passes through to the
                // total, as in the matching row for the other ship types.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return ((PEDCal1 + PEDCal2)); };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.ThrustImplosion_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#27
                #region TableB-2.1_BulkCarrier_Row#28
                // Bulk Row 28 matches the first group's Row 28 in every field and formula, so this
                // id gives the same signed external total for every ship type keyed for it.
                TMP_LOADSET = new LoadSet();
                TMP_LOADSET.Id.Value = EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks;
                TMP_LOADSET.LoadType = LoadType.Hull_Girder_Load;
                TMP_LOADSET.LoadCondition.Value = EnumLoadingCondition.BallastCondition;
                TMP_LOADSET.LoadScenario.Value = EnumDesignLoadScenario.EmptyCondition;
                TMP_LOADSET.IntPressureFlag = InternalPressureType.NONE;
                TMP_LOADSET.ExtPressureFlag = ExternalPressureType.EXTPRESSURE_DUE_AXIAL_THRUST;
                TMP_LOADSET.ForceFlag = ForceType.THRUST_COMPRESSION;
                TMP_LOADSET.m_internalPressureDelegate = (PIDCal1, PIDCal2, d0) => { return 0; };
                // Only the first external argument is used, and it is not clamped.
                TMP_LOADSET.m_externalPressureDelegate = (PEDCal1, PEDCal2) => { return ((PEDCal1)); };
                TMP_LOADSET.m_totalPressureDelegate = (PIDCalForP, PEDCalForP) => { return (PEDCalForP); };
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC_A)
                    , TMP_LOADSET);
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC_B)
                    , TMP_LOADSET);
                // This is the last key added. After it the method returns, and any later call
                // finds sm_loadSetDecTable non-null and adds nothing.
                sm_loadSetDecTable.TryAdd(Tuple.Create(EnumLoadSetId.Compress_Thrust_EmptyLoad_AftThrustDecks, ShipType.BULKCARRIER, EnumClassNotation.BC_C)
                    , TMP_LOADSET);
                #endregion TableB-2.1_BulkCarrier_Row#28
            }
        }
    }
}
