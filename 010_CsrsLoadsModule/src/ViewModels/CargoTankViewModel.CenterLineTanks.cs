/*
 * Keeps a centre-line tank list and a cargo tank list in step with HoldsWithEngineRoom, with one
 * entry of each for every hold other than the engine room. LoadCollectionForCLAndInLine either
 * refreshes the frame and computed values of the existing entries or clears and rebuilds both
 * lists. It then raises change notifications for CargoTankNumbers and TankInformationCollection.
 * CalculateCenterTankValues sets a tank's length from the frame locations and may fill the shared
 * m_breadth, m_b80 and m_btop fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Prism.Commands;
using Csrs.DataModel.Entities;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class CargoTankViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private void LoadCollectionForCLAndInLine()
        {
            // If the hold list is empty, both lists are cleared and the rebuild loop adds nothing,
            // so both lists end up empty.
            bool toAdd = this.HoldsWithEngineRoom.Count == 0;
            int bhd = 0;
            string frame = string.Empty;
            bool addnew = false;
            bool addnewtank = false;
            if (!toAdd)
            {
                // check if we have to add frames
                foreach (CargoHold bhdinfo in this.HoldsWithEngineRoom)
                {
                    CargoHold bhoInfo = bhdinfo;
                    // A hold whose name contains the localized engine-room text is ignored here.
                    // Any other hold that has no matching tank entry by name marks the lists as
                    // stale.
                    if (!bhoInfo.Name.Contains(GetResourceString("EngineRoom").Trim()) && this.TankInformationCollection.FirstOrDefault(p => p.Name == bhoInfo.Name) == null)
                    {
                        addnew = true;
                        break;
                    }
                }
                // check if we have to add tanks
                foreach (CargoHold bhdinfo in this.HoldsWithEngineRoom)
                {
                    CargoHold bhoInfo = bhdinfo;
                    if (!bhoInfo.Name.Contains(GetResourceString("EngineRoom").Trim()) && this.CargoTankCollection.FirstOrDefault(p => p.Name == bhoInfo.Name) == null)
                    {
                        addnewtank = true;
                        break;
                    }
                }
            }
            if (toAdd || addnew || addnewtank)
            {
                // Stale entries are removed from the model's TankInfoColl and CTPortSideColl as
                // well as from the local lists.
                this.TankInformationCollection.ToList().ForEach(p => this.CargoTankModel.CTDHOTColl.TankInfoColl.Remove(p));
                this.TankInformationCollection.Clear();
                this.CargoTankCollection.ToList().ForEach(p => this.CargoTankModel.CTDHOTColl.CTPortSideColl.Remove(p));
                this.CargoTankCollection.Clear();
            }
            // This is the update path, used when every hold except one already has an entry. For
            // example, 4 holds and 3 entries update BHD and the computed values in place, then
            // return without rebuilding.
            if (this.TankInformationCollection.Count == this.HoldsWithEngineRoom.Count - 1 && this.TankInformationCollection.Count != 0)
            {
                foreach (CargoHold bhdinfo in this.HoldsWithEngineRoom)
                {
                    CargoHold bhoInfo = bhdinfo;
                    TankInformation cc = this.TankInformationCollection.FirstOrDefault(p => p.Name == bhoInfo.Name);
                    CargoTank tank = this.CargoTankCollection.FirstOrDefault(p => p.Name == bhoInfo.Name);
                    if (cc != null || tank != null)
                    {
                        // Convert.ToInt16 throws if the frame number is not numeric or is outside
                        // the Int16 range. The resulting integer frame is passed as the tank id.
                        bhd = Convert.ToInt16(bhdinfo.FrameNumber);
                        frame = GetIdealFrameValue(bhdinfo.FrameNumber);
                        if (cc != null)
                        {
                            cc.BHD = frame;
                            CalculateCenterTankValues(cc, bhd);
                        }
                        if (tank != null)
                        {
                            tank.BHD = frame;
                            CalculateCargoTankValues(tank, bhd);
                        }
                    }
                }
                OnPropertyChanged("CargoTankNumbers");
                OnPropertyChanged("TankInformationCollection");
                return;
            }
            // Any other non-zero count clears both local lists so the loop below rebuilds them.
            if (this.HoldsWithEngineRoom.Count - 1 < this.TankInformationCollection.Count && this.TankInformationCollection.Count != 0 || this.HoldsWithEngineRoom.Count - 1 > this.TankInformationCollection.Count  && this.TankInformationCollection.Count != 0)
            {
                //Delete BHD collections.
                this.TankInformationCollection.Clear();
                this.CargoTankCollection.Clear();
            }
            foreach (CargoHold by in this.HoldsWithEngineRoom)
            {
                // Here engine-room holds are matched exactly on the trimmed name, against either
                // the resource text or the literal name.
                if (string.CompareOrdinal(by.Name.Trim(), GetResourceString("EngineRoom").Trim()) == 0 || string.CompareOrdinal(by.Name.Trim(), "Engine Room") == 0)
                    continue;
                bhd = Convert.ToInt16(by.FrameNumber);
                frame = GetIdealFrameValue(by.FrameNumber);
                TankInformation tank = new TankInformation();
                tank.Name = by.Name;
                tank.BHD = frame;
                CalculateCenterTankValues(tank, bhd);
                this.TankInformationCollection.Add(tank);
                CargoTank ctank = new CargoTank();
                ctank.Name = by.Name;
                ctank.BHD = frame;
                CalculateCargoTankValues(ctank, bhd);
                this.CargoTankCollection.Add(ctank);
            }
            OnPropertyChanged("CargoTankNumbers");
            OnPropertyChanged("TankInformationCollection");
        }

        private void CalculateCenterTankValues(TankInformation tank, int tankId)
        {
            // Nothing is computed once m_isCenterTankCalculated is set, and this method does not
            // set it.
            if (!m_isCenterTankCalculated)
            {
                CargoHold cargoInfo = null;
                // For midship-space frames, the chosen hold is the one whose frame range contains
                // the midship frame. For standard frames or DHOT ships, it is the first hold whose
                // name contains '#'. Any other case leaves it null.
                if (this.BHFModel.BHDFrameType.Value == BHDFrameType.MidshipSpace)
                    cargoInfo = this.BHFModel.BHDInfo.CHCollection.FirstOrDefault(bhd => bhd.StartFrame.Value <= m_midshipFrameNo && m_midshipFrameNo <= bhd.EndFrame.Value);
                else if (this.BHFModel.BHDFrameType.Value == BHDFrameType.Standard || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                    cargoInfo = this.BHFModel.BHDInfo.CHCollection.FirstOrDefault(bhd => bhd.Name.Contains("#"));
                // Length is the Before distance minus the After distance, for example 180 − 20 =
                // 160. FrameLocations needs exactly one entry of each kind, because
                // SingleOrDefault throws on duplicates.
                m_lfs = Convert.ToDouble(FrameLocations.SingleOrDefault(fl => fl.Location == EnableType.Before).Distance) - Convert.ToDouble(FrameLocations.SingleOrDefault(fl => fl.Location == EnableType.After).Distance);
                tank.Lfs.Nvalue = Convert.ToDouble(FrameLocations.SingleOrDefault(fl => fl.Location == EnableType.Before).Distance) - Convert.ToDouble(FrameLocations.SingleOrDefault(fl => fl.Location == EnableType.After).Distance);
                if (cargoInfo != null)
                {
                    // The breadth values are computed only when the midship frame lies between the
                    // hold's frame number and its longitudinal bulkhead frame, inclusive.
                    if (this.m_midshipFrameNo >= Convert.ToInt32(cargoInfo.FrameNumber) && this.m_midshipFrameNo <= Convert.ToInt32(cargoInfo.LongitudinalBHDFrame))
                    {
                        double? notUsed = null;
                        OBT80_btop_Calculation(tank.BHD, tankId, ref m_breadth, ref m_b80, ref m_btop, ref notUsed);
                    }
                }
            }
        }
    }
}
