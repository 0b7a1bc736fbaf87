using System.ComponentModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
  public partial class BulkHeadFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
  {
    /// <summary>
    /// Keeps the bulkhead list as the aft peak plus one bulkhead per hold boundary.
    /// </summary>
    public void LoadBulkHeadDHOTCTCollection()
    {
      // Above 15 holds nothing changes: the existing bulkheads are kept as they are.
      if (Model.CurrentProject.Vessel.CargoCollection.Count > 0 && Model.CurrentProject.Vessel.CargoCollection.Count <= 15)
      {
        // An empty bulkhead list is built fresh; a non-empty one is rebuilt only when the hold
        // count differs from PreviousCount, so an unchanged count keeps the existing bulkheads.
        if (Model.CurrentProject.Vessel.OutBulkHeads.Count == 0)
        {
          Bulkhead aftPeakBulkhead = new Bulkhead();
          aftPeakBulkhead.ParentVessel = Model.CurrentProject.Vessel;
          aftPeakBulkhead.Info.Name = GetLocalizedText("AftPeakBHD").ToString();
          Model.CurrentProject.Vessel.OutBulkHeads.Add(aftPeakBulkhead);
          // Adds Count + 1 bulkheads, numbered downward, so the list after the aft peak runs from
          // the highest number to BHD1. Example: 3 holds give AftPeakBHD, BHD4, BHD3, BHD2, BHD1.
          for (int index = Model.CurrentProject.Vessel.CargoCollection.Count + 1; index > 0; index--)
          {
            Bulkhead bulkhead = new Bulkhead();
            bulkhead.ParentVessel = Model.CurrentProject.Vessel;
            bulkhead.Info.Name = GetLocalizedText("BHD") + index.ToString();
            Model.CurrentProject.Vessel.OutBulkHeads.Add(bulkhead);
          }
        }
        else if (Model.CurrentProject.Vessel.CargoCollection.PreviousCount > Model.CurrentProject.Vessel.CargoCollection.Count || Model.CurrentProject.Vessel.CargoCollection.PreviousCount < Model.CurrentProject.Vessel.CargoCollection.Count)
        {
          // Clears before rebuilding so that old bulkheads from the previous count do not remain
          // beside the new ones.
          Model.CurrentProject.Vessel.OutBulkHeads.Clear();
          Bulkhead aftPeakBulkhead = new Bulkhead();
          aftPeakBulkhead.ParentVessel = Model.CurrentProject.Vessel;
          aftPeakBulkhead.Info.Name = GetLocalizedText("AftPeakBHD").ToString();
          Model.CurrentProject.Vessel.OutBulkHeads.Add(aftPeakBulkhead);
          for (int index = Model.CurrentProject.Vessel.CargoCollection.Count + 1; index > 0; index--)
          {
            Bulkhead bulkhead = new Bulkhead();
            bulkhead.ParentVessel = Model.CurrentProject.Vessel;
            bulkhead.Info.Name = GetLocalizedText("BHD") + index.ToString();
            Model.CurrentProject.Vessel.OutBulkHeads.Add(bulkhead);
          }
        }
      }
      else if (Model.CurrentProject.Vessel.CargoCollection.Count <= 0)
      {
        Model.CurrentProject.Vessel.OutBulkHeads.Clear();
      }
    }

    public void LoadCargoCollShiptypes()
    {
      // Each ship type has its own hold limit: 11 for tankers, 15 for ore and bulk carriers.
      if (AppModel.Instance.CurrentShipType == ShipType.Tanker)
      {
        if (Model.CurrentVessel.CargoCollection.Count > 0 && Model.CurrentVessel.CargoCollection.Count <= 11)
        {
          FillCargoHolds();
        }
        else if (Model.CurrentVessel.CargoCollection.Count <= 0)
        {
          Model.CurrentVessel.CargoHolds.Clear();
        }
        else
        {
          // Only tankers reload when the count is above their limit; ore and bulk carriers above
          // 15 keep their cargo holds unchanged.
          ReloadCargoHolds();
        }
      }
      if (AppModel.Instance.CurrentShipType == ShipType.OreCarrier)
      {
        if (Model.CurrentVessel.CargoCollection.Count > 0 && Model.CurrentVessel.CargoCollection.Count <= 15)
        {
          FillCargoHolds();
        }
        else if (Model.CurrentVessel.CargoCollection.Count <= 0)
        {
          Model.CurrentVessel.CargoHolds.Clear();
        }
      }
      if (AppModel.Instance.CurrentShipType == ShipType.BulkCarrier)
      {
        if (Model.CurrentVessel.CargoCollection.Count > 0 && Model.CurrentVessel.CargoCollection.Count <= 15)
        {
          FillCargoHolds();
        }
        else if (Model.CurrentVessel.CargoCollection.Count <= 0)
        {
          Model.CurrentVessel.CargoHolds.Clear();
        }
      }
    }
  }
}
