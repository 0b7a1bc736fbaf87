/*
 * Fills two static decision tables keyed by pairs of ContentType values, storing true for each
 * listed pair. Pairs left out of a table get no entry at all rather than a false value.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System;
using System.Collections.Concurrent;
namespace Csrs.RuleEngine
{
	public partial class DesignLoadSetFormula_Oct2011
	{
		public static void initFD1FD2ApplicabilityDecTable()
		{
			// Each table is built only while its field is null, so calling this again leaves an
			// existing table unchanged.
			if (sm_BCFD1FD2CheckTable == null)
			{
				sm_BCFD1FD2CheckTable = new ConcurrentDecisionTable<Tuple<ContentType, ContentType>, bool>();
				// Eight of the nine pairs formed from Complete, Partial and None are added here;
				// only (None, None) is omitted.
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Complete, ContentType.Complete), true);
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Complete, ContentType.Partial), true);
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Complete, ContentType.None), true);
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Partial, ContentType.Complete), true);
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Partial, ContentType.Partial), true);
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Partial, ContentType.None), true);
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.None, ContentType.Complete), true);
				sm_BCFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.None, ContentType.Partial), true);
			}
			if (sm_DHOTFD1FD2CheckTable == null)
			{
				sm_DHOTFD1FD2CheckTable = new ConcurrentDecisionTable<Tuple<ContentType, ContentType>, bool>();
				// Only pairs made from Complete and Partial are added, so any pair containing None
				// has no entry in this table.
				sm_DHOTFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Complete, ContentType.Complete), true);
				sm_DHOTFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Complete, ContentType.Partial), true);
				sm_DHOTFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Partial, ContentType.Complete), true);
				sm_DHOTFD1FD2CheckTable.TryAdd(Tuple.Create(ContentType.Partial, ContentType.Partial), true);
			}
		}
	}
}
