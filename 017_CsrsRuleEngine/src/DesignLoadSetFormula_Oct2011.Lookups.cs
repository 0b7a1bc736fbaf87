/*
 * Static lookup helpers map a ship type, content and class notation to the load set ids that
 * apply, and map a load set id, ship type and class notation to a LoadSet.
 * initLoadSetApplicabilityDecTableGirder builds the girder applicability table once.
 * GetApplicableLoadSetIdsGirder reads that table, so the init must run before it. Each lookup
 * tests ContainsKey before indexing, so a missing key gives null or an empty list and the indexer
 * is never reached for it.
 */
namespace Csrs.RuleEngine
{
    using Common.CommonEntities.Enumeration;
    using Common.StructuralObjects;
    using DataModel.Entities;
    using NonRuleCalculationsModule;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    public partial class DesignLoadSetFormula_Oct2011
    {
        /// <summary>
        /// Fills the table of applicable load set ids for the girder checks,
        /// keyed by shiptype, content, and class notation
        /// </summary>
        public static void initLoadSetApplicabilityDecTableGirder()
        {
            // The null test makes this a one-time build: later calls leave the table and its lists
            // as they are.
            if (sm_loadSetApplicabilityDecTableGirder == null)
            {
                // The key order (ShipType, ContentType, EnumClassNotation) must match the
                // Tuple.Create in GetApplicableLoadSetIdsGirder; Tuple compares by value, so a
                // freshly created tuple there finds the entry.
                sm_loadSetApplicabilityDecTableGirder = new ConcurrentDecisionTable<Tuple<ShipType, ContentType, EnumClassNotation>, List<EnumLoadSetId>>();

                List<EnumLoadSetId> loadSetIds = null;

                //BC
                //BC/DR
                //BC/LiqUndefined
                loadSetIds = new List<EnumLoadSetId>();
                // The four keys below all point at this one list instance; a new list is created
                // before the next group so that the groups do not share entries.
                loadSetIds.Add((EnumLoadSetId)5);
                loadSetIds.Add((EnumLoadSetId)7);
                // Only the class notation varies across these four keys, so any of the four
                // notations for a bulk carrier with this content returns the same ids.
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)1, EnumClassNotation.DSIL), loadSetIds);
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)1, EnumClassNotation.DSIL_C), loadSetIds);
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)1, (EnumClassNotation)2), loadSetIds);
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)1, (EnumClassNotation)3), loadSetIds);

                //FD1
                //FD1/FD2
                loadSetIds = new List<EnumLoadSetId>();
                loadSetIds.Add((EnumLoadSetId)21);
                loadSetIds.Add((EnumLoadSetId)22);

                // Same four notations as above but with the other content value, giving the second
                // list instead of the first.
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)0, EnumClassNotation.DSIL), loadSetIds);
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)0, EnumClassNotation.DSIL_C), loadSetIds);
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)0, (EnumClassNotation)2), loadSetIds);
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create(ShipType.BULK_CARRIER, (ContentType)0, (EnumClassNotation)3), loadSetIds);

                //DHOT/GO
                loadSetIds = new List<EnumLoadSetId>();
                loadSetIds.Add((EnumLoadSetId)0);
                loadSetIds.Add((EnumLoadSetId)1);
                loadSetIds.Add((EnumLoadSetId)11);
                loadSetIds.Add((EnumLoadSetId)12);

                // Two ship types share one list here, both with the same content and notation.
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create((ShipType)1, (ContentType)11, (EnumClassNotation)4), loadSetIds);
                sm_loadSetApplicabilityDecTableGirder.TryAdd(Tuple.Create((ShipType)2, (ContentType)11, (EnumClassNotation)4), loadSetIds);
            }
        }

        /// <summary>
        /// THis function is called to determine if FD1FD2 checks are applicable.
        /// </summary>
        public static bool IsFD1FD2Applicable(ShipType shipType, ContentType contentType1, ContentType contentType2)
        {
            // Only ShipType.BulkCarrier selects the BC table; every other ship type value falls
            // through to the DHOT table. The key keeps argument order, so (a, b) and (b, a) are
            // different keys.
            if (shipType == ShipType.BulkCarrier)
                return (sm_BCFD1FD2CheckTable.ContainsKey(Tuple.Create(contentType1, contentType2)));
            else
                return (sm_DHOTFD1FD2CheckTable.ContainsKey(Tuple.Create(contentType1, contentType2)));

        }

        /// <summary>
        /// The key here puts the load set id first, unlike the applicability tables; the result is
        /// null when the combination is not in the table.
        /// </summary>
        public static LoadSet GetLoadSet(ShipType shipType, EnumLoadSetId loadSetId, EnumClassNotation classNotation)
        {
            LoadSet loadSet = null;

            if (sm_loadSetDecTable.ContainsKey(Tuple.Create<EnumLoadSetId, ShipType, EnumClassNotation>(loadSetId, shipType, classNotation)))
            {
                loadSet = sm_loadSetDecTable[Tuple.Create(loadSetId, shipType, classNotation)];
            }

            return loadSet;
        }

        public static List<EnumLoadSetId> GetApplicableLoadSetIds(ShipType shipType, ContentType content, EnumClassNotation classNotation)
        {
            // A new list is filled with AddRange, so the caller gets a copy and can change it
            // without altering the list shared by several keys in the table; an unknown key gives
            // an empty list, never null.
            List<EnumLoadSetId> loadSetIds = new List<EnumLoadSetId>();

            if (sm_loadSetApplicabilityDecTable.ContainsKey(Tuple.Create(shipType, content, classNotation)))
            {
                loadSetIds.AddRange(sm_loadSetApplicabilityDecTable[Tuple.Create(shipType, content, classNotation)]);
            }

            return loadSetIds;
        }

        /// <summary>
        /// Girder counterpart of GetLoadSet, with the same key order and the same null result for
        /// an unknown combination.
        /// </summary>
        public static LoadSet GetLoadSetGirder(ShipType shipType, EnumLoadSetId loadSetId, EnumClassNotation classNotation)
        {
            LoadSet loadSet = null;

            if (sm_loadSetDecTableGirder.ContainsKey(Tuple.Create<EnumLoadSetId, ShipType, EnumClassNotation>(loadSetId, shipType, classNotation)))
            {
                loadSet = sm_loadSetDecTableGirder[Tuple.Create(loadSetId, shipType, classNotation)];
            }

            return loadSet;
        }

        public static List<EnumLoadSetId> GetApplicableLoadSetIdsGirder(ShipType shipType, ContentType content, EnumClassNotation classNotation)
        {
            // Same copy-out rule as GetApplicableLoadSetIds, reading the girder table: a bulk
            // carrier with (ContentType)1 and DSIL gets a new list holding (EnumLoadSetId)5 and
            // (EnumLoadSetId)7.
            List<EnumLoadSetId> loadSetIds = new List<EnumLoadSetId>();

            if (sm_loadSetApplicabilityDecTableGirder.ContainsKey(Tuple.Create(shipType, content, classNotation)))
            {
                loadSetIds.AddRange(sm_loadSetApplicabilityDecTableGirder[Tuple.Create(shipType, content, classNotation)]);
            }

            return loadSetIds;
        }
    }
}
