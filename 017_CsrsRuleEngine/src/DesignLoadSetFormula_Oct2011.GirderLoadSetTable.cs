/*
 * Fills a static decision table that maps a key of (load set id, ship type, class notation) to a
 * LoadSet for girders. initLoadSetDecTableGirder builds ten LoadSet definitions and then registers
 * them under their keys. Each definition has a load type, a loading condition, a scenario and
 * pressure flags. It also has three delegates that turn raw internal and external pressure parts
 * into internal, external and total pressures. Type0 keys cover four class notations, while Type1
 * and Type2 keys use PolarClass only. The table lives in sm_loadSetDecTableGirder and is filled
 * only while that field is null.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class DesignLoadSetFormula_Oct2011
    {
        /// <summary>
        /// Builds the girder table on first use; later calls see a non-null field and return
        /// without changing anything.
        /// </summary>
        public static void initLoadSetDecTableGirder()
        {
            // The null check is the only guard, so the table is created and filled at most once
            // per null state of the field.
            if (sm_loadSetDecTableGirder == null)
            {
                // Keys are ordered as (load set id, ship type, class notation); each TryAdd below
                // uses a distinct key.
                sm_loadSetDecTableGirder = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<EnumLoadSetId, ShipType, EnumClassNotation>, LoadSet>();

                // 00
                LoadSet lsMin05 = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.ER063EXT004MIN05 },
                    LoadType = LoadType.StaticPlusDynamic,
                    LoadCondition = { Value = EnumLoadingCondition.Condition64 },
                    LoadScenario = { Value = EnumDesignLoadScenario.SeaGoing },
                    IntPressureFlag = InternalPressureType.StaticAndDynamic,
                    ExtPressureFlag = ExternalPressureType.StaticAndDynamic
                };
                // Internal pressure adds both components and clamps a negative sum to zero, for
                // example 30 + (-40) gives 0. The third argument d0 is ignored here and in every
                // internal delegate in this method.
                lsMin05.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1 + PInt2); };
                // External pressure uses the same clamp, for example 12 + 5 gives 17, and -8 + 3
                // gives 0.
                lsMin05.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1 + PExt2); };
                // Total pressure is internal minus external and is not clamped, so 5 - 12 gives
                // -7.
                lsMin05.m_totalPressureDelegate = (PInt, PExt) => { return PInt - PExt; };

                // 01
                LoadSet lsEmpty = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.EmptyDisplacement },
                    LoadType = LoadType.Static,
                    LoadCondition = { Value = EnumLoadingCondition.Condition128 },
                    LoadScenario = { Value = EnumDesignLoadScenario.HarbourAndTankTesting },
                    IntPressureFlag = InternalPressureType.Static,
                    ExtPressureFlag = ExternalPressureType.None
                };
                // Static-only load set: only the first internal component is used, and PInt2 is
                // ignored.
                lsEmpty.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1); };
                // ExtPressureFlag is None, so external pressure is fixed at 0 whatever arguments
                // are passed.
                lsEmpty.m_externalPressureDelegate = (PExt1, PExt2) => { return 0.0; };
                // Total equals the internal pressure, which matches PInt - 0 given the zero
                // external delegate.
                lsEmpty.m_totalPressureDelegate = (PInt, PExt) => { return PInt; };

                // 02
                LoadSet lsFdW02Cond1 = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.ER103FD_W02 },
                    LoadType = LoadType.StaticPlusDynamic,
                    LoadCondition = { Value = EnumLoadingCondition.Condition1 },
                    LoadScenario = { Value = EnumDesignLoadScenario.SeaGoing },
                    IntPressureFlag = InternalPressureType.SecondaryStaticAndDynamic,
                    ExtPressureFlag = ExternalPressureType.StaticAndDynamic
                };
                // Uses the same delegates as the Condition2 variant; the two definitions differ
                // only in LoadCondition.
                lsFdW02Cond1.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1 + PInt2); };
                lsFdW02Cond1.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1 + PExt2); };
                lsFdW02Cond1.m_totalPressureDelegate = (PInt, PExt) => { return PInt - PExt; };

                // 03
                LoadSet lsWddCond1 = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.ER102WDD },
                    LoadType = LoadType.Static,
                    LoadCondition = { Value = EnumLoadingCondition.Condition1 },
                    LoadScenario = { Value = EnumDesignLoadScenario.HarbourAndTankTesting },
                    IntPressureFlag = InternalPressureType.SecondaryStatic,
                    ExtPressureFlag = ExternalPressureType.Static
                };
                // Static variant of the WDD load set: both internal and external use only their
                // first component, clamped at zero.
                lsWddCond1.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1); };
                lsWddCond1.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1); };
                lsWddCond1.m_totalPressureDelegate = (PInt, PExt) => { return PInt - PExt; };

                // 04
                LoadSet lsFdW02Cond2 = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.ER103FD_W02 },
                    LoadType = LoadType.StaticPlusDynamic,
                    LoadCondition = { Value = EnumLoadingCondition.Condition2 },
                    LoadScenario = { Value = EnumDesignLoadScenario.SeaGoing },
                    IntPressureFlag = InternalPressureType.SecondaryStaticAndDynamic,
                    ExtPressureFlag = ExternalPressureType.StaticAndDynamic
                };
                // Same Id as lsFdW02Cond1 but with Condition2; which of the two a lookup returns
                // depends on the class notation in the key.
                lsFdW02Cond2.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1 + PInt2); };
                lsFdW02Cond2.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1 + PExt2); };
                lsFdW02Cond2.m_totalPressureDelegate = (PInt, PExt) => { return PInt - PExt; };

                // 05
                LoadSet lsWddCond2 = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.ER102WDD },
                    LoadType = LoadType.Static,
                    LoadCondition = { Value = EnumLoadingCondition.Condition2 },
                    LoadScenario = { Value = EnumDesignLoadScenario.HarbourAndTankTesting },
                    IntPressureFlag = InternalPressureType.SecondaryStatic,
                    ExtPressureFlag = ExternalPressureType.Static
                };
                // Identical to lsWddCond1 except for LoadCondition, so the notation-based choice
                // below selects only the loading condition.
                lsWddCond2.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1); };
                lsWddCond2.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1); };
                lsWddCond2.m_totalPressureDelegate = (PInt, PExt) => { return PInt - PExt; };

                // 06
                LoadSet lsFreeFloating = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.SolidShipFreeFloating },
                    LoadType = LoadType.StaticPlusDynamic,
                    LoadCondition = { Value = EnumLoadingCondition.Condition256 },
                    LoadScenario = { Value = EnumDesignLoadScenario.SeaGoing },
                    IntPressureFlag = InternalPressureType.None,
                    ExtPressureFlag = ExternalPressureType.StaticAndDynamic
                };
                // InternalPressureType is None, so internal pressure is always 0.
                lsFreeFloating.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return 0.0; };
                lsFreeFloating.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1 + PExt2); };
                // Total is the external pressure itself with a positive sign, unlike the PInt -
                // PExt used by most other sets here. For example, PExt 20 gives a total of 20, not
                // -20.
                lsFreeFloating.m_totalPressureDelegate = (PInt, PExt) => { return PExt; };

                // 07
                LoadSet lsGrounding = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.SolidShipGrounding },
                    LoadType = LoadType.Static,
                    LoadCondition = { Value = EnumLoadingCondition.Condition256 },
                    LoadScenario = { Value = EnumDesignLoadScenario.SeaGoing },
                    IntPressureFlag = InternalPressureType.None,
                    ExtPressureFlag = ExternalPressureType.Static
                };
                // Static case: only PExt1 is used, clamped at zero, and PExt2 is ignored.
                lsGrounding.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return 0.0; };
                lsGrounding.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1); };
                lsGrounding.m_totalPressureDelegate = (PInt, PExt) => { return PExt; };

                // 08
                LoadSet lsMax15 = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.ER063EXT004MAX15 },
                    LoadType = LoadType.StaticPlusDynamic,
                    LoadCondition = { Value = EnumLoadingCondition.Condition512 },
                    LoadScenario = { Value = EnumDesignLoadScenario.SeaGoing },
                    IntPressureFlag = InternalPressureType.StaticAndDynamic,
                    ExtPressureFlag = ExternalPressureType.StaticAndDynamic
                };
                // Same delegates as lsMin05 but with Condition512; it is registered only for the
                // PolarClass keys.
                lsMax15.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1 + PInt2); };
                lsMax15.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1 + PExt2); };
                lsMax15.m_totalPressureDelegate = (PInt, PExt) => { return PInt - PExt; };

                // 09
                LoadSet lsLiveLoad = new LoadSet()
                {
                    Id = { Value = EnumLoadSetId.LiveLoadDisplacement },
                    LoadType = LoadType.Static,
                    LoadCondition = { Value = EnumLoadingCondition.Condition128 },
                    LoadScenario = { Value = EnumDesignLoadScenario.HarbourAndTankTesting },
                    IntPressureFlag = InternalPressureType.Static,
                    ExtPressureFlag = ExternalPressureType.Static
                };
                // Static internal and external pressures each use only their first component. The
                // total can go negative, for example 4 - 9 gives -5.
                lsLiveLoad.m_internalPressureDelegate = (PInt1, PInt2, d0) => { return Math.Max(0.0, PInt1); };
                lsLiveLoad.m_externalPressureDelegate = (PExt1, PExt2) => { return Math.Max(0.0, PExt1); };
                lsLiveLoad.m_totalPressureDelegate = (PInt, PExt) => { return PInt - PExt; };

                // The value stored under all four Type0 notations comes from the single lsMin05
                // definition, so notation does not change the result for this id.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER063EXT004MIN05, ShipType.Type0, EnumClassNotation.Ordinary), lsMin05);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER063EXT004MIN05, ShipType.Type0, EnumClassNotation.Ice1A), lsMin05);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER063EXT004MIN05, ShipType.Type0, EnumClassNotation.Ice1A_Super), lsMin05);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER063EXT004MIN05, ShipType.Type0, EnumClassNotation.LL), lsMin05);

                // EmptyDisplacement is registered for the same four Type0 notations, all using
                // lsEmpty.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.EmptyDisplacement, ShipType.Type0, EnumClassNotation.Ordinary), lsEmpty);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.EmptyDisplacement, ShipType.Type0, EnumClassNotation.Ice1A), lsEmpty);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.EmptyDisplacement, ShipType.Type0, EnumClassNotation.Ice1A_Super), lsEmpty);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.EmptyDisplacement, ShipType.Type0, EnumClassNotation.LL), lsEmpty);

                // For ER103FD_W02, Ordinary and Ice1A keys get the Condition2 definition.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER103FD_W02, ShipType.Type0, EnumClassNotation.Ordinary), lsFdW02Cond2);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER103FD_W02, ShipType.Type0, EnumClassNotation.Ice1A), lsFdW02Cond2);
                // Ice1A_Super and LL keys get the Condition1 definition for the same id.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER103FD_W02, ShipType.Type0, EnumClassNotation.Ice1A_Super), lsFdW02Cond1);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER103FD_W02, ShipType.Type0, EnumClassNotation.LL), lsFdW02Cond1);

                // ER102WDD follows the same split: Ordinary and Ice1A keys get the Condition2
                // definition.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER102WDD, ShipType.Type0, EnumClassNotation.Ordinary), lsWddCond2);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER102WDD, ShipType.Type0, EnumClassNotation.Ice1A), lsWddCond2);
                // Ice1A_Super and LL keys get the Condition1 definition of ER102WDD.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER102WDD, ShipType.Type0, EnumClassNotation.Ice1A_Super), lsWddCond1);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER102WDD, ShipType.Type0, EnumClassNotation.LL), lsWddCond1);

                // Type1 with PolarClass gets four load sets: free floating, grounding, MAX15 and
                // live load. None of the Type0 ids appear under these keys.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.SolidShipFreeFloating, ShipType.Type1, EnumClassNotation.PolarClass), lsFreeFloating);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.SolidShipGrounding, ShipType.Type1, EnumClassNotation.PolarClass), lsGrounding);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER063EXT004MAX15, ShipType.Type1, EnumClassNotation.PolarClass), lsMax15);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.LiveLoadDisplacement, ShipType.Type1, EnumClassNotation.PolarClass), lsLiveLoad);

                // Type2 with PolarClass repeats the Type1 entries with the same four definitions,
                // so a lookup gives the same LoadSet data for either ship type.
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.SolidShipFreeFloating, ShipType.Type2, EnumClassNotation.PolarClass), lsFreeFloating);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.SolidShipGrounding, ShipType.Type2, EnumClassNotation.PolarClass), lsGrounding);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.ER063EXT004MAX15, ShipType.Type2, EnumClassNotation.PolarClass), lsMax15);
                sm_loadSetDecTableGirder.TryAdd(Tuple.Create(EnumLoadSetId.LiveLoadDisplacement, ShipType.Type2, EnumClassNotation.PolarClass), lsLiveLoad);
            }
        }
    }
}
