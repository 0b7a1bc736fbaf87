/*
 * Rebuilds the bulkhead and cargo hold lists from CargoHoldCount. The bulkhead list holds an aft
 * peak entry followed by numbered bulkheads counting down. It is built when empty and rebuilt when
 * the count differs from m_previousCargoHoldCount. The cargo hold list is filled, cleared or
 * reloaded through separate ship type checks, each with its own hold limit.
 */
using System.ComponentModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
  public partial class BulkHeadFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
  {
    public void LoadBulkHeadDHOTCTCollection()
    {
      // Counts above 15 leave the bulkhead list untouched.
      if (CargoHoldCount > 0 && CargoHoldCount <= 15)
      {
        if (BulkheadCollection.Count == 0)
        {
          Bulkhead aftPeakBulkhead = new Bulkhead();
          aftPeakBulkhead.BulkheadName.Value = GetLocalizedText("AftPeakBHD").ToString();
          BulkheadCollection.Add(aftPeakBulkhead);
          // For CargoHoldCount 3 this adds BHD4, BHD3, BHD2 and BHD1 after the aft peak entry,
          // giving count+2 entries in all.
          for (int index = CargoHoldCount + 1; index > 0; index--)
          {
            Bulkhead bulkhead = new Bulkhead();
            bulkhead.BulkheadName.Value = GetLocalizedText("BHD") + index.ToString();
            BulkheadCollection.Add(bulkhead);
          }
        }
        else if (m_previousCargoHoldCount > CargoHoldCount || m_previousCargoHoldCount < CargoHoldCount)
        {
          BulkheadCollection.Clear();
          Bulkhead aftPeakBulkhead = new Bulkhead();
          aftPeakBulkhead.BulkheadName.Value = GetLocalizedText("AftPeakBHD").ToString();
          BulkheadCollection.Add(aftPeakBulkhead);
          for (int index = CargoHoldCount + 1; index > 0; index--)
          {
            Bulkhead bulkhead = new Bulkhead();
            bulkhead.BulkheadName.Value = GetLocalizedText("BHD") + index.ToString();
            BulkheadCollection.Add(bulkhead);
          }
        }
      }
      else if (CargoHoldCount <= 0)
      {
        BulkheadCollection.Clear();
      }
    }

    public void LoadCargoCollShiptypes()
    {
      // The DHOT check reads RuleEngineShipType, while the checks below read ShipType. Because
      // these are independent ifs, more than one branch can run.
      if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
      {
        if (CargoHoldCount > 0 && CargoHoldCount <= 11)
        {
          FillCargoHolds();
        }
        else if (CargoHoldCount <= 0)
        {
          CargoHoldCollection.Clear();
        }
        else
        {
          // Only DHOT reloads when the count exceeds its limit of 11. For ore and bulk carriers,
          // counts above 15 change nothing.
          ReloadCargoHolds();
        }
      }
      if (Csrs.Common.AppContext.Current.ShipType == ShipType.OreCarrier)
      {
        if (CargoHoldCount > 0 && CargoHoldCount <= 15)
        {
          FillCargoHolds();
        }
        else if (CargoHoldCount <= 0)
        {
          CargoHoldCollection.Clear();
        }
      }
      if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
      {
        if (CargoHoldCount > 0 && CargoHoldCount <= 15)
        {
          FillCargoHolds();
        }
        else if (CargoHoldCount <= 0)
        {
          CargoHoldCollection.Clear();
        }
      }
    }
  }
}
