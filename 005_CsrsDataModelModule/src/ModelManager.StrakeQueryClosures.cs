/*
 * Declares small holder classes nested in ModelManager, each exposing public fields such as a
 * strake id, a strake type, a strake model, depth values or point and coordinate lists. The fields
 * start at their defaults, so a reference-typed field stays null until it is set. One instance
 * carries a related set of values between the code that fills it and the code that reads it. Only
 * CompartmentPointCollector has behaviour of its own.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
	{
		internal sealed partial class NextStrakeFilter
		{
		}

		internal sealed partial class AdjacentMemberTypeQuery
		{
			public int currentStrakeId;
			public StrakeTypes adjacentStrakeType;
		}

		internal sealed partial class MaxThicknessByStrakeQuery
		{
			public int strakeId;
		}

		internal sealed partial class StrakeNeighbourFilter
		{
			public StrakeModel _strake;
		}

		internal sealed partial class MaxThicknessByMemberTypeQuery
		{
			public int currentStrakeId;
			public StrakeModel _strakeofgivenId;
			public StrakeTypes adjacentStrakeType;
		}

		internal sealed partial class ZRangeContext
		{
			public double _z3Meter;
			public double _zMax;
			public int strakeId;
		}

		internal sealed partial class ScantlingBallastContext
		{
			public double _scantlingD;
			public double _ballastD;
		}

		internal sealed partial class CoamingContext
		{
			public int strakeId;
		}

		internal sealed partial class LongBulkheadContext
		{
			public List<StrakeModel> _longitudinalBulkheadstrakelist;
			public int strakeId;
		}

		internal sealed partial class StrakeIdProbe
		{
			public int strakeId;
		}

		internal sealed partial class RadiusQuery
		{
			public int strakeId;
		}

		internal sealed partial class ExposedDeckQuery
		{
			public int strakeId;
		}

		internal sealed partial class OuterShellQuery
		{
			public int strakeId;
		}

		internal sealed partial class DeckSettings
		{
			public StrakeTypes _deck;
		}

		internal sealed partial class ConnectionPointFilter
		{
			public double[] _gunwldckconnectdcoor;
			public double[] _gunwlsideshlconnectdcoor;
			/// <summary>
			/// Links this holder to a DeckSettings instance, so code reading the connection
			/// coordinates can also reach the deck type through this field.
			/// </summary>
			public DeckSettings DeckFilter;
		}

		internal sealed partial class StrakeIdContext
		{
			public int strakeId;
		}

		internal sealed partial class BulkheadStrakeContext
		{
			public int strakeId;
		}

		internal sealed partial class HatchCoamingTopContext
		{
			public double _result;
		}

		internal sealed partial class CompartmentFilter
		{
			public CompartmentInformation _compinfo;
		}

		internal sealed partial class SpaceIdFilter
		{
			public List<int> _spaceId;
		}

		internal sealed class CompartmentPointCollector
		{
			/// <summary>
			/// Starts as null, so it must be given a list before AddBoundedPoints is called, or
			/// that call throws a NullReferenceException.
			/// </summary>
			public List<Point3D> Points;

			/// <summary>
			/// Appends every point of the compartment's BoundedPointList to Points in order,
			/// keeping duplicates. Two compartments with 4 and 3 bounded points leave 7 points
			/// after two calls. AddRange throws ArgumentNullException if BoundedPointList is null.
			/// </summary>
			internal void AddBoundedPoints(CompartmentModel p)
			{
				Points.AddRange(p.BoundedPointList);
			}
		}

		internal sealed partial class StrakeIdChecker
		{
			public int strakeId;
		}

		internal sealed partial class LbhDeckRangeFilter
		{
			public double lbhDistance;
			public List<double> _deckPoints;
		}

		internal sealed partial class DeckRangeFilter
		{
			public double lbhDistance;
			public List<double> _deckPoints;
		}
	}
}
