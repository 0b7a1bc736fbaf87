/*
 * Builds a lookup table that maps a ship type, cargo content type and class notation triple to the
 * list of load set ids that apply to that combination, and does so only while the static field
 * sm_loadSetApplicabilityDecTable is still null. The table is filled group by group: a new id list
 * is made, its ids are added, and then that same list object is registered under every key of the
 * group. Container and ro-ro ships get entries only under AMHull, and bulk carriers only under the
 * four AMHull_BC_A, AMHull_BC_B, AMHull_BC_C and AMHull_HightenSide notations. Any other
 * combination of ship type, content and notation gets no entry from this code.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.RuleEngine
{
    public partial class DesignLoadSetFormula_Oct2011
    {
        /// <summary>
        /// Takes no input and returns nothing; its only effect is to assign and fill
        /// sm_loadSetApplicabilityDecTable. Calling it again after a run changes nothing, because
        /// the whole body sits inside the null check, so repeated calls are cheap and leave the
        /// existing table and its lists as they are.
        /// </summary>
        public static void initLoadSetApplicabilityDecTable()
        {
            /************Start: loadSetApplicabilityDecTable Information*************/

            if (sm_loadSetApplicabilityDecTable == null)
            {
                // Keys are Tuple<ShipType, ContentType, EnumClassNotation>. Tuple overrides Equals
                // and GetHashCode to compare its items by value, so a tuple later built with
                // Tuple.Create from the same three enum values equals a stored key even though it
                // is a different object. Each value is a List<EnumLoadSetId>, which keeps its ids
                // in the order they are added below.
                sm_loadSetApplicabilityDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<ShipType, ContentType, EnumClassNotation>, List<EnumLoadSetId>>();
                // One variable is reused for every group, and each group begins by assigning it a
                // fresh list. That reassignment keeps the groups apart: without it, the next
                // group's Add calls would append to the list already stored under the previous
                // group's keys.
                List<EnumLoadSetId> tmpLstEnumLoadSetId = null;

                //<Container|Ro_ro, Coal|Grain|Cement, +HULL>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // Coal, grain and cement for both container and ro-ro ships get these two ids.
                // Bulk carriers get the same two ids for these contents further down, but in a
                // separate list object.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42F2A);
                // Every TryAdd of a group passes the same list reference, so all six keys here
                // point at one List object. Adding an id to the list found under (Container, Coal,
                // AMHull) would therefore also show up under the other five keys.
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Coal, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Grain, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Cement, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Coal, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Grain, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Cement, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);

                //<Container|Ro_ro, General Cargo, +HULL>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // General cargo under AMHull gets three hull hatch ids. The bulk carrier general
                // cargo list further down holds these same three ids first, then two more.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1A_F2A);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.General__Cargo, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.General__Cargo, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);

                //<Container|Ro_ro, Open__Top|Container, +HULL>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // Open-top and container content share one list of three ids for container and
                // ro-ro ships. Bulk carriers have no Open__Top key in this table, and their
                // container content uses separate lists per notation instead of this one.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v2_44v2_SBASEF2C);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v2A_44v2A_SBASEF2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v2C_44v2C_SBASEF2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Open__Top, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Container, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Open__Top, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Container, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);

                //<Container|Ro_ro, Timber|Logs|Steel__Products, +HULL>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // Timber, logs and steel products share these two ids here. Bulk carriers get the
                // same pair for these contents under every bulk notation.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Timber, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Logs, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Steel__Products, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Timber, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Logs, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Steel__Products, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);

                //<Container|Ro_ro, Refrigerated|Tanks, +HULL>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // Refrigerated and tank content get these two ids. Bulk carriers reuse this pair
                // for the same contents, and it also closes each bulk carrier container list.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C_F2C);
                // All 22 container and ro-ro keys use EnumClassNotation.AMHull. A container or
                // ro-ro key with a bulk notation, or with Ore content, is never added by this
                // method.
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Refrigerated, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Container, ContentType.Tanks, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Refrigerated, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Ro_ro, ContentType.Tanks, EnumClassNotation.AMHull), tmpLstEnumLoadSetId);

                //<Bulk carrier, Coal|Grain|Cement, all notations>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // From here on every key uses ShipType.Bulk__Carrier with one of four notations:
                // AMHull_BC_A, AMHull_BC_B, AMHull_BC_C or AMHull_HightenSide. No bulk carrier key
                // uses plain AMHull, so a bulk carrier looked up with AMHull has no entry.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42F2A);
                // Twelve keys, three contents times four notations, share this one list. Because
                // it does not vary by notation, these contents get the same two ids under every
                // bulk notation.
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Coal, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Coal, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Coal, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Coal, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Grain, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Grain, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Grain, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Grain, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Cement, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Cement, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Cement, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Cement, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);

                //<Bulk carrier, General Cargo, all notations>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1A_F2A);
                // These last two ids turn the three-id container and ro-ro general cargo list into
                // a five-id list. All four bulk notations share it, so unlike ore and container
                // content, bulk general cargo does not vary by notation.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F1A_F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1B);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.General__Cargo, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.General__Cargo, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.General__Cargo, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.General__Cargo, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);

                //<Bulk carrier, Ore, BC-A>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // Ore is the first content whose ids depend on the notation. BC-A gets the longest
                // list, ten ids; BC-B keeps six of them and BC-C and HightenSide keep four. Each
                // shorter list is a subset of the one before it, with the ids in the same relative
                // order.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5A_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0_F0A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1B);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5C_44V5_HULLOUTERBOTTOM_DETAILSF1C);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A_F1C);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1B_F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F1A_F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v4_44v4_HULLOUTERBOTTOM_DETAILSA);
                // Only the BC-A notation maps to this ten-id list; no other key shares it.
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Ore, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);

                //<Bulk carrier, Ore, BC-B>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // For example, the list under (Bulk__Carrier, Ore, AMHull_BC_B) holds six ids. It
                // is the BC-A list without its DETAILSF1B, DETAILSF1C, DETAILSF1A_F1C and
                // HULLIHATCHF1B_F2A entries; the remaining ids keep their BC-A order.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5A_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0_F0A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F1A_F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v4_44v4_HULLOUTERBOTTOM_DETAILSA);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Ore, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);

                //<Bulk carrier, Ore, BC-C|HightenSide>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // This four-id list drops DETAILSF1A and IDUNIT_DETAILSF0_F0A from the BC-B list.
                // It keeps the two unit detail ids at the front and the two trailing ids at the
                // end.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5A_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F1A_F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v4_44v4_HULLOUTERBOTTOM_DETAILSA);
                // BC-C and HightenSide get the same list reference for ore. A change made through
                // either key therefore affects both.
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Ore, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Ore, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);

                //<Bulk carrier, Container, BC-A>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // Container content on bulk carriers follows the ore pattern. The first eight ids
                // match the ore BC-A list, but the last two are id_47v1_42v2F2A and
                // id_47v3_44v3_HULLIHATCHF1C_F2C, the pair used for refrigerated and tank content,
                // instead of ore's id_47v1_42v2F1A_F2A and id_47v4_44v4_HULLOUTERBOTTOM_DETAILSA.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5A_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0_F0A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1B);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5C_44V5_HULLOUTERBOTTOM_DETAILSF1C);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A_F1C);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1B_F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C_F2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Container, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);

                //<Bulk carrier, Container, BC-B>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // BC-B makes the same cut as ore BC-B. It keeps the two unit detail ids,
                // DETAILSF1A and IDUNIT_DETAILSF0_F0A, then the two trailing ids, six in all.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5A_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44v5_HULLOUTERBOTTOM_DETAILSF1A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0_F0A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C_F2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Container, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);

                //<Bulk carrier, Container, BC-C>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // BC-C keeps only the two unit detail ids and the two trailing ids, mirroring ore
                // BC-C.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5A_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C_F2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Container, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);

                //<Bulk carrier, Container, HightenSide>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // HightenSide holds the same four ids as BC-C, in the same order, but as its own
                // List object. For ore, BC-C and HightenSide share one list; here an edit to one
                // of these two lists does not reach the other.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v5A_44_IDUNIT_DETAILSF0);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C_F2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Container, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);

                //<Bulk carrier, Timber|Logs|Steel__Products, all notations>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // Twelve keys share this pair. Together with the container and ro-ro group above,
                // every key in the table for timber, logs or steel products maps to these same two
                // ids, whatever its ship type or notation.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Timber, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Timber, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Timber, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Timber, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Logs, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Logs, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Logs, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Logs, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Steel__Products, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Steel__Products, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Steel__Products, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Steel__Products, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);

                //<Bulk carrier, Refrigerated|Tanks, all notations>
                tmpLstEnumLoadSetId = new List<EnumLoadSetId>();
                // In the last group, eight keys, two contents times four notations, share one
                // list. Across the whole method 66 keys are added, spread over 16 distinct list
                // objects. No key is passed to TryAdd twice, so each stored key is written only
                // once.
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v1_42v2F2A);
                tmpLstEnumLoadSetId.Add(EnumLoadSetId.id_47v3_44v3_HULLIHATCHF1C_F2C);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Refrigerated, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Refrigerated, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Refrigerated, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Refrigerated, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Tanks, EnumClassNotation.AMHull_BC_A), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Tanks, EnumClassNotation.AMHull_BC_B), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Tanks, EnumClassNotation.AMHull_BC_C), tmpLstEnumLoadSetId);
                sm_loadSetApplicabilityDecTable.TryAdd(Tuple.Create<ShipType, ContentType, EnumClassNotation>(ShipType.Bulk__Carrier, ContentType.Tanks, EnumClassNotation.AMHull_HightenSide), tmpLstEnumLoadSetId);

                /************End: loadSetApplicabilityDecTable Information*************/
            }
        }
    }
}
