/*
 * Builds chart point series of bending moments along the ship for several load scenarios, each as
 * a sag or hog curve. Each series method first returns an empty collection when there is no total
 * bending-moment output for the input type. It does the same when no permissible entry holds a
 * value for that curve, or when every entry has an error. Otherwise it walks the output stations
 * and passes each scenario value through ConvertFromkNmToMNm. It then keeps only points on the
 * curve's sign side: sag points at or below zero, hog points at or above zero. A recursive helper
 * removes a group node from a folder tree.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Common;
using System.Data.Entity;
using Csrs.DataModel;
using Csrs.Common.Base;

namespace Csrs.DataModelModule
{
	public partial class ModelManager
	{
		/// <summary>
		/// Gets permissable BM (Msw-s-Seagoing_Sag) x,y points
		/// </summary>
		public static ObservableCollection<CsrsChartModel> MswSeagoingSagPoints(BMInputType _inputType)
		{
			// Returned unchanged on every early exit, so callers get an empty series rather than
			// null.
			ObservableCollection<CsrsChartModel> mswSeagoingSag = new ObservableCollection<CsrsChartModel>();
			CsrsChartModel tempPoints = null;

			// A null first element means there are no stations to plot.
			if (GetTotalBMOutput(_inputType).FirstOrDefault() == null)
			{
				return mswSeagoingSag;
			}

			// The permissible list is queried three times. The series is skipped when no entry has
			// a sag value, or when the error count equals the total count. For example, 4 errors
			// out of 4 entries exits, but 3 out of 4 continues.
			if ((GetPermissibleBM(_inputType)
				.Count(p => p.MswSag.Nvalue.HasValue)
				== 0) ||
				(GetPermissibleBM(_inputType)
				.Count(p => p.MswSag.HasError)
				== GetPermissibleBM(_inputType).Count()))
			{
				return mswSeagoingSag;
			}

			foreach (var totalBMOutput in GetTotalBMOutput(_inputType)
				.Where(p => p.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswSag.Nvalue.HasValue))
			{
				// X.Value throws if a station has no position; the third argument is the legend
				// key for this curve.
				tempPoints = new CsrsChartModel(totalBMOutput.X.Value, 
					ConvertFromkNmToMNm(totalBMOutput.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswSag.Nvalue),
					"Legend_Msw-s-Seagoing_Sag");
				// The negated comparison keeps zero and negative moments and drops positive ones.
				// For example, -120 and 0 are plotted and 35 is not; any value for which the
				// comparison is false is also kept.
				if (!(tempPoints.YValue > 0))
				{
					mswSeagoingSag.Add(tempPoints);
				}
			}
			return mswSeagoingSag;
		}

		/// <summary>
		/// Gets permissable BM (Msw-p-h Harbour_Testing_Hog) x,y points
		/// </summary>
		public static ObservableCollection<CsrsChartModel> MswPHogPoints(BMInputType _inputType)
		{
			ObservableCollection<CsrsChartModel> mswPHog = new ObservableCollection<CsrsChartModel>();
			CsrsChartModel tempPoints = null;

			if (GetTotalBMOutput(_inputType).FirstOrDefault() == null)
			{
				return mswPHog;
			}

			// Same guard as the seagoing sag series, but on the hog entries.
			if ((GetPermissibleBM(_inputType)
				.Count(p => p.MswPHog.Nvalue.HasValue)
				== 0) ||
				(GetPermissibleBM(_inputType)
				.Count(p => p.MswPHog.HasError)
				== GetPermissibleBM(_inputType).Count()))
			{
				return mswPHog;
			}

			foreach (var totalBMOutput in GetTotalBMOutput(_inputType)
				.Where(p => p.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswSag.Nvalue.HasValue))
			{
				// The plotted value comes from the harbour and testing scenario's hog moment.
				tempPoints = new CsrsChartModel(totalBMOutput.X.Value,
					ConvertFromkNmToMNm(totalBMOutput.BMItem[EnumDesignLoadScenario.HarbourAndTesting].MswHog.Nvalue),
					"Legend_Msw-p-h_Harbour_Testing_Hog");

				// Hog curves keep zero and positive values: 80 and 0 are plotted, -15 is dropped.
				if (!(tempPoints.YValue < 0))
				{
					mswPHog.Add(tempPoints);
				}
			}
			return mswPHog;
		}

		/// <summary>
		/// Gets permissable BM (Msw-p-s) x,y points
		/// </summary>
		public static ObservableCollection<CsrsChartModel> MswPSagPoints(BMInputType _inputType)
		{
			ObservableCollection<CsrsChartModel> mswPSag = new ObservableCollection<CsrsChartModel>();
			CsrsChartModel tempPoints = null;

			if (GetTotalBMOutput(_inputType).FirstOrDefault() == null)
			{
				return mswPSag;
			}

			if ((GetPermissibleBM(_inputType)
				.Count(p => p.MswPSag.Nvalue.HasValue)
				== 0) ||
				(GetPermissibleBM(_inputType)
				.Count(p => p.MswPSag.HasError)
				== GetPermissibleBM(_inputType).Count()))
			{
				return mswPSag;
			}

			foreach (var totalBMOutput in GetTotalBMOutput(_inputType)
				.Where(p => p.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswSag.Nvalue.HasValue))
			{
				// Uses the harbour and testing scenario's sag moment.
				tempPoints = new CsrsChartModel(totalBMOutput.X.Value,
					ConvertFromkNmToMNm(totalBMOutput.BMItem[EnumDesignLoadScenario.HarbourAndTesting].MswSag.Nvalue),
					"Legend_Msw-p-s_Harbour _Testing_Sag");

				// Positive values are dropped, as in the other sag series.
				if (!(tempPoints.YValue > 0))
				{
					mswPSag.Add(tempPoints);
				}
			}
			return mswPSag;
		}

		/// <summary>
		/// Gets permissable BM (Msw-f-h) x,y points
		/// </summary>
		public static ObservableCollection<CsrsChartModel> MswFHogPoints(BMInputType _inputType)
		{
			ObservableCollection<CsrsChartModel> mswFHog = new ObservableCollection<CsrsChartModel>();
			CsrsChartModel tempPoints = null;

			if (GetTotalBMOutput(_inputType).FirstOrDefault() == null)
			{
				return mswFHog;
			}

			if ((GetPermissibleBM(_inputType)
				.Count(p => p.MswFHog.Nvalue.HasValue)
				== 0) ||
				(GetPermissibleBM(_inputType)
				.Count(p => p.MswFHog.HasError)
				== GetPermissibleBM(_inputType).Count()))
			{
				return mswFHog;
			}

			foreach (var totalBMOutput in GetTotalBMOutput(_inputType)
				.Where(p => p.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswSag.Nvalue.HasValue))
			{
				// Uses the flooded-at-sea scenario's hog moment.
				tempPoints = new CsrsChartModel(totalBMOutput.X.Value,
					ConvertFromkNmToMNm(totalBMOutput.BMItem[EnumDesignLoadScenario.AccFloodedAtSea].MswHog.Nvalue),
					"Legend_Msw-f-h_Flooded_at_Sea_Hog");

				if (!(tempPoints.YValue < 0))
				{
					mswFHog.Add(tempPoints);
				}
			}
			return mswFHog;
		}

		/// <summary>
		/// Gets permissable BM (Msw-f-s) x,y points
		/// </summary>
		public static ObservableCollection<CsrsChartModel> MswFSagPoints(BMInputType _inputType)
		{
			ObservableCollection<CsrsChartModel> mswFSag = new ObservableCollection<CsrsChartModel>();
			CsrsChartModel tempPoints = null;

			if (GetTotalBMOutput(_inputType).FirstOrDefault() == null)
			{
				return mswFSag;
			}

			if ((GetPermissibleBM(_inputType)
				.Count(p => p.MswFSag.Nvalue.HasValue)
				== 0) ||
				(GetPermissibleBM(_inputType)
				.Count(p => p.MswFSag.HasError)
				== GetPermissibleBM(_inputType).Count()))
			{
				return mswFSag;
			}

			foreach (var totalBMOutput in GetTotalBMOutput(_inputType)
				.Where(p => p.BMItem[EnumDesignLoadScenario.ExtremeSeaLoad].MswSag.Nvalue.HasValue))
			{
				// Uses the flooded-at-sea scenario's sag moment.
				tempPoints = new CsrsChartModel(totalBMOutput.X.Value,
					ConvertFromkNmToMNm(totalBMOutput.BMItem[EnumDesignLoadScenario.AccFloodedAtSea].MswSag.Nvalue),
					"Legend_Msw-f-s_Flooded_at_Sea_Sag");

				if (!(tempPoints.YValue > 0))
				{
					mswFSag.Add(tempPoints);
				}
			}
			return mswFSag;
		}

		/// <summary>
		/// Searches depth-first, checking each folder's direct children before recursing into them,
		/// and stops at the first folder that holds the group. Matches in later folders are left in
		/// place.
		/// </summary>
		private static bool DeleteGroupFromFolders(ObservableCollection<GroupNodeModel> folders, GroupNodeModel group)
		{
			foreach (var fold in folders)
			{
				if (fold.GroupTreeItems.Contains(group))
				{
					// The result of Remove is returned directly, so success ends the search for
					// all recursion levels.
					return fold.GroupTreeItems.Remove(group);
				}
				else if (DeleteGroupFromFolders(fold.GroupTreeItems, group))
				{
					return true;
				}
			}
			// Reached when the list is empty or no folder in this subtree holds the group.
			return false;
		}
	}
}
