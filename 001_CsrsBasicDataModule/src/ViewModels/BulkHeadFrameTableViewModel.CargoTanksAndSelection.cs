/*
 * Builds the cargo hold list for the bulkhead frame table and reloads the frame grids when the
 * user selects a cargo hold or a bulkhead. LoadCargoCollectionDHOTCT fills
 * BasicDataHelper.ObservableCargoCollection from the cached cargo tank collection. The two
 * selection handlers read the first selected item, pick a grid loader by the cached ship type and
 * refill the shared BHDCollection in ApplicationDataCache. After a grid load the basic data
 * service rechecks validation on that collection, and each handler logs its elapsed time.
 * RemoveValidation drops validation errors that belong to the basic data module.
 */
#pragma warning disable CA1416

using Csrs.BasicDataModule.Views;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.ViewModels
{
	public partial class BulkHeadFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
	{
		/// <summary>
		/// Rebuilds the hold list only when the cache holds 1 to 15 cargo tanks; with more than 15
		/// tanks nothing in the list changes. The engine room comes first, numbered 0, and the
		/// tanks follow counting down. For example, 3 tanks give engine room, then tanks 3, 2 and
		/// 1, each named from m_NameforCargoType, the number and m_CentreTank.
		/// </summary>
		public void LoadCargoCollectionDHOTCT()
		{
			if (Csrs.Common.Application.ApplicationDataCache.Instance.CargoTankCollection.Count() > 0 && Csrs.Common.Application.ApplicationDataCache.Instance.CargoTankCollection.Count() <= 15)
			{
				BasicDataHelper.ObservableCargoCollection.Clear();
				if (BasicDataHelper.ObservableCargoCollection.Count == 0)
				{
					CargoHold cargoHold = IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.CreateCargoHold();
					cargoHold.FormattedCargoHoldName = Csrs.Common.Application.ApplicationDataCache.Instance.Get("EngineRoom").ToString();
					BasicDataHelper.ObservableCargoCollection.Add(new CargoHold(Csrs.Common.Application.ApplicationDataCache.Instance.Get("EngineRoom").ToString(), 0));
					for (int num = Csrs.Common.Application.ApplicationDataCache.Instance.CargoTankCollection.Count(); num > 0; num--)
					{
						CargoHold cargoHold2 = IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.CreateCargoHold();
						cargoHold2.FormattedCargoHoldName = m_NameforCargoType + num + m_CentreTank;
						BasicDataHelper.ObservableCargoCollection.Add(new CargoHold(m_NameforCargoType + num + m_CentreTank, num));
					}
				}
				else if (BasicDataHelper.ObservableCargoCollection.Count() > Csrs.Common.Application.ApplicationDataCache.Instance.CargoTankCollection.Count() + 1 || BasicDataHelper.ObservableCargoCollection.Count() < Csrs.Common.Application.ApplicationDataCache.Instance.CargoTankCollection.Count() + 1)
				{
					BasicDataHelper.ObservableCargoCollection.Clear();
					CargoHold cargoHold3 = IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.CreateCargoHold();
					cargoHold3.FormattedCargoHoldName = Csrs.Common.Application.ApplicationDataCache.Instance.Get("EngineRoom").ToString();
					BasicDataHelper.ObservableCargoCollection.Add(new CargoHold(Csrs.Common.Application.ApplicationDataCache.Instance.Get("EngineRoom").ToString(), 0));
					for (int num2 = Csrs.Common.Application.ApplicationDataCache.Instance.CargoTankCollection.Count(); num2 > 0; num2--)
					{
						CargoHold cargoHold4 = IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.CreateCargoHold();
						cargoHold4.FormattedCargoHoldName = m_NameforCargoType + num2 + m_CentreTank;
						BasicDataHelper.ObservableCargoCollection.Add(new CargoHold(m_NameforCargoType + num2 + m_CentreTank, num2));
					}
				}
				// Widths are recomputed from the rebuilt list, and the return keeps the empty-tank
				// branch below from running.
				ElementHelper.CalculateWidthForCargoCollection();
				return;
			}
			// With no cargo tanks both the bulkhead and hold lists are emptied.
			// ElementHelper.GetCenterTank is then called only when the cached BDCollection is not
			// empty.
			if (Csrs.Common.Application.ApplicationDataCache.Instance.CargoTankCollection.Count() <= 0)
			{
				BasicDataHelper.BHDCollection.Clear();
				BasicDataHelper.ObservableCargoCollection.Clear();
				if (Csrs.Common.Application.ApplicationDataCache.Instance.BDCollection.Count() <= 0)
				{
					BasicDataHelper.ObservableCargoCollection.Clear();
					return;
				}
				BasicDataHelper.ObservableCargoCollection.Clear();
				ElementHelper.GetCenterTank();
			}
		}

		/// <summary>
		/// Removes every validation error whose module name matches the cached BasicDataTitle entry
		/// and leaves errors from other modules in place.
		/// </summary>
		private void RemoveValidation()
		{
			IEnumerable<CsrsValidationError> source = ((IEnumerable<CsrsValidationError>)ValidationHelper.Instance.ValidationList).Where((CsrsValidationError Err) => Err.ModuleName == Csrs.Common.Application.ApplicationDataCache.Instance.Get("BasicDataTitle"));
			// The matches are copied to a list first, because removing items from ValidationList
			// while the lazy query is still enumerating it would change the collection under the
			// enumerator.
			foreach (CsrsValidationError item in source.ToList())
			{
				ValidationHelper.Instance.ValidationList.Remove(item);
			}
		}

		/// <summary>
		/// Expects a List&lt;object&gt; whose first item is the grid's selected items. For OBO
		/// ships with five frames, the second item is the text Center or Side. Only the first
		/// selected item is read, and its LCG, FWD and AFT values drive the grid load into the
		/// shared BHDCollection.
		/// </summary>
		private void TrigerSelectionChanged(object p_objParam)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			List<object> list = (List<object>)p_objParam;
			ObservableCollection<object> observableCollection = list[0] as ObservableCollection<object>;
			if (observableCollection != null && observableCollection.Count > 0 && observableCollection[0] != null)
			{
				int? lcg = CargoHoldExtension.GetLCG((CargoHold)observableCollection[0]);
				// A selected hold with no AFT value skips the grid load below. An AFT of 12 gives a
				// start frame of 13.
				int? aft = CargoHoldExtension.GetAFT((CargoHold)observableCollection[0]);
				int startFrame = aft.GetValueOrDefault() + 1;
				int? fwd = CargoHoldExtension.GetFWD((CargoHold)observableCollection[0]);
				// Grids are loaded only when LCG, FWD and AFT are known; otherwise the frame table
				// keeps its previous contents.
				if (lcg.HasValue && fwd.HasValue && aft.HasValue)
				{
					// DHOT uses the tanker loader, while BulkCarrier and OBO with three frames
					// share the bulk carrier loader. Other ship types and frame types load
					// nothing. Every load is followed by the same validation refresh on
					// BHDCollection.
					if (Csrs.Common.Application.ApplicationDataCache.Instance.ShipType == ShipType.DHOT)
					{
						LoadBulkHeadFrameTable.LoadTankerGrids(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection, lcg, fwd, startFrame, observableCollection);
						IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.UpdateValidationForTankerGrid(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
					}
					else if (Csrs.Common.Application.ApplicationDataCache.Instance.ShipType == ShipType.BulkCarrier)
					{
						LoadBulkHeadFrameTable.LoadBulkCarrierGrids(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection, lcg, fwd, startFrame, observableCollection);
						IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.UpdateValidationForTankerGrid(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
					}
					else if (Csrs.Common.Application.ApplicationDataCache.Instance.ShipType == ShipType.OBO && BasicDataHelper.SelectedBHDFrameType == BHDFrameType.THREE_FRAMES)
					{
						LoadBulkHeadFrameTable.LoadBulkCarrierGrids(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection, lcg, fwd, startFrame, observableCollection);
						IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.UpdateValidationForTankerGrid(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
					}
					else if (Csrs.Common.Application.ApplicationDataCache.Instance.ShipType == ShipType.OBO && BasicDataHelper.SelectedBHDFrameType == BHDFrameType.FIVE_FRAMES)
					{
						// A second item other than Center or Side leaves the grids unchanged.
						if (list[1].ToString() == "Center")
						{
							LoadBulkHeadFrameTable.LoadBulkCarrierCenterFrameGrids(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection, lcg, fwd, startFrame, observableCollection);
							IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.UpdateValidationForTankerGrid(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
						}
						else if (list[1].ToString() == "Side")
						{
							LoadBulkHeadFrameTable.LoadBulkCarrierSideFrameGrids(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection, lcg, fwd, startFrame, observableCollection);
							IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.UpdateValidationForTankerGrid(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
						}
					}
				}
			}
			else
			{
				// A missing or empty selection, or a null first item, clears both the collection
				// and the drawn bulkhead graphics.
				Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection.Clear();
				LoadBulkHeadFrameTable.ClearBulkHeadGraphics(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
			}
			// Timing covers every branch, including the ones that load nothing.
			stopwatch.Stop();
			new StagingLogService().LogPerformance($"{"Basic Data BHD Frame Table Grid to Graphics Loading"} time - {stopwatch.Elapsed}", EnumCategory.APPLICATION_START_UP, EnumPriority.HIGH);
		}

		/// <summary>
		/// Takes the same parameter shape as TrigerSelectionChanged, but the first selected item is
		/// a Bulkhead and the grids are loaded from it directly. Its distance from the aft
		/// perpendicular decides whether there is anything to load.
		/// </summary>
		private void TrigerSelectionChangedBHD(object p_objParam)
		{
			Stopwatch stopwatch = new Stopwatch();
			stopwatch.Start();
			List<object> list = (List<object>)p_objParam;
			ObservableCollection<object> observableCollection = list[0] as ObservableCollection<object>;
			if (observableCollection != null && observableCollection.Count() > 0)
			{
				Bulkhead bulkhead = observableCollection[0] as Bulkhead;
				if (bulkhead.GetDistFromAftPerp().HasValue)
				{
					// All three ship types use one bulkhead loader here, with no split by frame
					// type.
					if (Csrs.Common.Application.ApplicationDataCache.Instance.ShipType == ShipType.DHOT || Csrs.Common.Application.ApplicationDataCache.Instance.ShipType == ShipType.BulkCarrier || Csrs.Common.Application.ApplicationDataCache.Instance.ShipType == ShipType.OBO)
					{
						LoadBulkHeadFrameTable.LoadBulkHeadGrids(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection, observableCollection);
						IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.UpdateValidationForTankerGrid(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
					}
				}
				else
				{
					// Without a distance the collection is cleared and validation is rechecked,
					// but ClearBulkHeadGraphics is not called in this branch.
					Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection.Clear();
					IoCSingletonList<BasicDataModuleService>.Instance.BasicDataService.UpdateValidationForTankerGrid(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
				}
			}
			else
			{
				// An empty selection also clears the graphics but skips the validation refresh.
				Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection.Clear();
				LoadBulkHeadFrameTable.ClearBulkHeadGraphics(Csrs.Common.Application.ApplicationDataCache.Instance.BHDCollection);
			}
			stopwatch.Stop();
			new StagingLogService().LogPerformance($"{"Basic Data BHD Frame Table Grid to graphics change Loading"} time - {stopwatch.Elapsed}", EnumCategory.APPLICATION_START_UP, EnumPriority.HIGH);
		}
	}
}

#pragma warning restore CA1416
