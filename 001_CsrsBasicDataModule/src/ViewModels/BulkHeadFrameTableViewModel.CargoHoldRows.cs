/*
 * Builds the cargo hold row lists behind the bulkhead frame table from count settings in the data
 * model. LoadCargoCollection fills the main list with an engine room row followed by one row per
 * hold, numbered downward. It rebuilds that list only when the list is empty or the hold count
 * differs from its previous value. LoadCargoCollectionDHOT does the same for double hull list B,
 * sizing it from the fore and aft double hull lengths of B and C and adding 15 to each row index.
 * Every row is made by CreateChildBHT from a display name and an index.
 */
using Csrs.BasicDataModule.Views;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using System;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class BulkHeadFrameTableViewModel : BaseViewModel
    {
        /// <summary>
        /// Does nothing when the list already has rows and the count equals its previous value, so
        /// existing rows are kept across repeated calls.
        /// </summary>
        public void LoadCargoCollection()
        {
            if (GetDataModel()._cargoHoldsCollection._cargoHolds.Count == 0)
            {
                CargoHold a = new CargoHold();
                a.Frame.BHDFrameNumber = this.GetLocalizedString("EngineRoom").ToString();
                // The engine room row also goes into double hull list B, but only on this first
                // fill; the rebuild branch below leaves B alone. On the same model,
                // LoadCargoCollectionDHOT then finds B non-empty and skips its own first-fill
                // branch.
                GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Add(CreateChildBHT(this.GetLocalizedString("EngineRoom").ToString(), 0));

                GetDataModel()._cargoHoldsCollection._cargoHolds.Add(CreateChildBHT(this.GetLocalizedString("EngineRoom").ToString(), 0));

                // Rows are appended from the highest hold number down to 1. With NoOfItems 3 the
                // list reads engine room (index 0), then holds 3, 2 and 1 with matching indexes.
                for (int i = GetDataModel()._cargoHoldsCollection.Settings.NoOfItems; i > 0; i--)
                {
                    CargoHold b;
                    // Tankers get the bare name and number. Other ship types get the m_PSC suffix
                    // when the double hull frame type is PandSPartitionBHD, and m_PandS otherwise.
                    if (CommonModuleData.GetInstance().ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.Tanker)
                    {
                        b = CreateChildBHT(m_NameforCargoType + i.ToString(), i);
                    }
                    else if (GetDataModel().UiData.DHFrameType == Csrs.Common.CommonEntities.Enumeration.BHDFrameType.PandSPartitionBHD)
                    {
                        b = CreateChildBHT(m_NameforCargoType + i.ToString() + m_PSC, i);

                    }
                    else
                    {
                        b = CreateChildBHT(m_NameforCargoType + i.ToString() + m_PandS, i);
                    }
                    GetDataModel()._cargoHoldsCollection._cargoHolds.Add(b);
                }
            }
            else if (GetDataModel()._cargoHoldsCollection.Settings.PreviousNoOfItems > GetDataModel()._cargoHoldsCollection.Settings.NoOfItems || GetDataModel()._cargoHoldsCollection.Settings.PreviousNoOfItems < GetDataModel()._cargoHoldsCollection.Settings.NoOfItems)
            {
                // Reached when the count has changed in either direction. The list is cleared and
                // rebuilt with the same naming as the first fill.
                GetDataModel()._cargoHoldsCollection._cargoHolds.Clear();
                GetDataModel()._cargoHoldsCollection._cargoHolds.Add(CreateChildBHT(this.GetLocalizedString("EngineRoom").ToString(), 0));
                for (int i = GetDataModel()._cargoHoldsCollection.Settings.NoOfItems; i > 0; i--)
                {
                    CargoHold CHT;
                    if (CommonModuleData.GetInstance().ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.Tanker)
                    {
                        CHT = CreateChildBHT(m_NameforCargoType + i.ToString(), i);
                    }
                    else if (GetDataModel().UiData.DHFrameType == Csrs.Common.CommonEntities.Enumeration.BHDFrameType.PandSPartitionBHD)
                    {
                        CHT = CreateChildBHT(m_NameforCargoType + i.ToString() + m_PSC, i);

                    }
                    else
                    {
                        CHT = CreateChildBHT(m_NameforCargoType + i.ToString() + m_PandS, i);
                    }
                    GetDataModel()._cargoHoldsCollection._cargoHolds.Add(CHT);
                }
            }

        }

        public void LoadCargoCollectionDHOT()
        {
            // Nothing is built unless B or C has a positive count.
            if (GetDataModel().DoubleHull._cargoHoldsCollectionB.Settings.NoOfItems > 0 || GetDataModel().DoubleHull._cargoHoldsCollectionC.Settings.NoOfItems > 0)
            {
                // The first fill only happens for an empty B whose count is at most 15.
                if (GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Count == 0 && GetDataModel().DoubleHull._cargoHoldsCollectionB.Settings.NoOfItems <= 15)
                {
                    // The row count is the sum of the two fore and aft lengths after integer
                    // conversion. For lengths 4 and 2, rows 6 down to 1 get indexes 21 down to 16.
                    // A total of 0 still adds one row, numbered 0.
                    int topNumber = System.Convert.ToInt32(GetForeAftDoubleHullofBLength()) + System.Convert.ToInt32(GetForeAftDoubleHullofCLength());
                    GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Add(CreateChildBHT(m_NameforCargoType + topNumber.ToString() + m_PandS, topNumber + 15));
                    for (int i = topNumber - 1; i > 0; i--)
                    {
                        CargoHold a = new CargoHold();
                        a.Frame.BHDFrameNumber = m_NameforCargoType + i.ToString() + m_PandS;
                        GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Add(CreateChildBHT(m_NameforCargoType + i.ToString() + m_PandS, i + 15));
                    }
                    // Returning keeps the rebuild check below from running right after the first
                    // fill.
                    return;
                }

                // Because && binds tighter than ||, the limit of 12 only applies to a change in
                // C's count. Any change in B's count rebuilds B whatever its size.
                if ((GetDataModel().DoubleHull._cargoHoldsCollectionB.Settings.PreviousNoOfItems != GetDataModel().DoubleHull._cargoHoldsCollectionB.Settings.NoOfItems) || (GetDataModel().DoubleHull._cargoHoldsCollectionC.Settings.PreviousNoOfItems != GetDataModel().DoubleHull._cargoHoldsCollectionC.Settings.NoOfItems)
                    && GetDataModel().DoubleHull._cargoHoldsCollectionB.Settings.NoOfItems <= 12)
                {
                    int topNumber = System.Convert.ToInt32(GetForeAftDoubleHullofBLength()) + System.Convert.ToInt32(GetForeAftDoubleHullofCLength());
                    GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Clear();
                    CargoHold a = new CargoHold();
                    a.Frame.BHDFrameNumber = m_NameforCargoType + topNumber.ToString();
                    GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Add(CreateChildBHT(m_NameforCargoType + topNumber.ToString() + m_PandS, topNumber + 15));
                    for (int i = topNumber - 1; i > 0; i--)
                    {
                        CargoHold b = new CargoHold();
                        b.Frame.BHDFrameNumber = m_NameforCargoType + i.ToString() + m_PandS;
                        GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Add(CreateChildBHT(m_NameforCargoType + i.ToString() + m_PandS, i + 15));
                    }
                    return;
                }
            }
            else if (GetDataModel().DoubleHull._cargoHoldsCollectionB.Settings.NoOfItems <= 0)
            {
                // Reached only when neither B nor C has a positive count, so B's rows are dropped.
                GetDataModel().DoubleHull._cargoHoldsCollectionB._cargoHolds.Clear();
            }
        }

    }
}
