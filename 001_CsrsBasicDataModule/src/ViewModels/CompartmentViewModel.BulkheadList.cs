/*
 * Builds the cargo-tank rows for the compartment view from the bulkhead frame table and then saves
 * them. The ship type and the frame type pick one of three ways to build the rows. Each CargoHold
 * becomes one Cargos row, or a port row and a starboard row. Each row carries the hold
 * description, a condition number, and the hold's density and length as whole numbers. Rows are
 * appended to the shared iDList and leading rows are removed by index. SaveDataTable runs whenever
 * any of the three hold collections has entries, and any exception is reported through SendMessage
 * instead of being thrown.
 */
using Csrs.DataModel.Entities;
using System;
using System.Linq;
using BHDFrameType = Csrs.Common.CommonEntities.Enumeration.BHDFrameType;
using ContentType = Csrs.Common.CommonEntities.Enumeration.ContentType;
using EnumCategory = Csrs.Common.CommonEntities.Enumeration.EnumCategory;
using EnumClassNotation = Csrs.Common.CommonEntities.Enumeration.EnumClassNotation;
using EnumInputType = Csrs.Common.CommonEntities.Enumeration.EnumInputType;
using EnumPriority = Csrs.Common.CommonEntities.Enumeration.EnumPriority;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;
using vesselparticularmodel = Csrs.DataModel.Entities.PrincipleParticularsModel;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentViewModel : Csrs.Common.Base.BaseViewModel
    {
        /// <summary>
        /// Fills iDList according to the vessel type and BHDFrameType. Every failure inside, such
        /// as a null Hold, an out-of-range conversion or RemoveAt on an empty list, ends in the
        /// catch block at the bottom.
        /// </summary>
        private void InitBulkHeadList()
        {
            try
            {
                vesselparticularmodel vesselparticularmodel = PrincipleViewModel.GetPrincipleParticular();
                // The ship type comes from PrincipleViewModel, but the class notation checked
                // further down comes from m_PrincipleParticularsModel, so the two values can come
                // from different sources.
                if (vesselparticularmodel.VesselShipType == ShipType.TankerCleanTanker)
                {
                    if (m_bulkheadFrameTableModel.Midship != null && m_bulkheadFrameTableModel.Midship.CargoHold != null)
                    {
                        // The holds are sorted by Location.Respective and copied with ToList
                        // before rows are built. OrderBy is stable, so holds with equal values
                        // keep their stored order.
                        foreach (CargoHold CargoHold in (from p in m_bulkheadFrameTableModel.Midship.CargoHold.OrderBy(p => p.Location.Respective) select p).ToList())
                        {
                            var cargoList = new Cargos();
                            cargoList.CargoTank = CargoHold.Hold.CargoHoldDescription;
                            // In this branch the condition number is the hold's own Respective
                            // value, not a running counter as in the other branches.
                            cargoList.Condition = CargoHold.Location.Respective;
                            // Convert.ToInt32 turns density and length into integers. A value
                            // outside the int range throws and ends in the catch block.
                            cargoList.SpecificGravity = Convert.ToInt32(CargoHold.Density.Value);
                            cargoList.DeckLength = Convert.ToInt32(CargoHold.Length.Value);

                            iDList.Add(cargoList);
                        }

                        // Drops the entry at index 0 of iDList only when at least one hold was
                        // added. This is the first new row only if iDList was empty beforehand.
                        if (m_bulkheadFrameTableModel.Midship.CargoHold.Count != 0)
                            iDList.RemoveAt(0);

                        // Only the tanker branch assigns CompartmentItemSource here.
                        CompartmentItemSource = iDList;
                    }

                    if (CompartmentModel.IsLoaded)
                    {
                        foreach (CompartmentInformation c in CompartmentModel.CompartmentInformationList)
                        {
                            // Only compartments whose cater type is Content or None get a new
                            // height and a dropdown input.
                            if (c.CaterInfo.IsCater == ContentType.Content || c.CaterInfo.IsCater == ContentType.None)
                            {
                                // Class_I and NoClass give a height of 3, and NonClass and
                                // NonClass_1 give a height of 1. Any other notation leaves
                                // NormalHeight unchanged but still switches CaterType.
                                if (m_PrincipleParticularsModel.ClassNotation.BureauVeritas == EnumClassNotation.Class_I || m_PrincipleParticularsModel.ClassNotation.BureauVeritas == EnumClassNotation.NoClass)
                                {
                                    c.Setting.NormalHeight = 3;
                                }
                                if (m_PrincipleParticularsModel.ClassNotation.BureauVeritas == EnumClassNotation.NonClass || m_PrincipleParticularsModel.ClassNotation.BureauVeritas == EnumClassNotation.NonClass_1)
                                {
                                    c.Setting.NormalHeight = 1;
                                }
                                c.Setting.CaterType = EnumInputType.Dropdown;
                            }
                        }
                    }
                }
                else if (m_bulkheadFrameTableModel.FrameSetting.BHDFrameType != BHDFrameType.LightshipMidship)
                {
                    // Non-lightship frame types that are not clean tankers split each hold into a
                    // port row and a starboard row.
                    if (m_bulkheadFrameTableModel.Midship != null && m_bulkheadFrameTableModel.Midship.CargoHold != null && m_bulkheadFrameTableModel.Midship.CargoHold.Count != 0)
                    {
                        // The counter rises by two per hold. For example, two holds produce
                        // conditions 1, 2, 3 and 4.
                        var indexValue = 1;
                        foreach (CargoHold CargoHold in (from p in m_bulkheadFrameTableModel.Midship.CargoHold.OrderBy(p => p.Location.Respective) select p).ToList())
                        {
                            var cargoList = new Cargos();
                            // "(P&S)" in the description becomes "(P)" for the port row. For
                            // example, "No.1 WBT (P&S)" becomes "No.1 WBT (P)". A description
                            // without "(P&S)" is copied unchanged into both rows.
                            cargoList.CargoTank = CargoHold.Hold.CargoHoldDescription.Contains("(P&S)") ? CargoHold.Hold.CargoHoldDescription.Replace("&S", string.Empty) : CargoHold.Hold.CargoHoldDescription;
                            cargoList.Condition = indexValue;
                            indexValue++;
                            cargoList.SpecificGravity = Convert.ToInt32(CargoHold.Density.Value);
                            cargoList.DeckLength = Convert.ToInt32(CargoHold.Length.Value);

                            iDList.Add(cargoList);

                            var cargoListStarboard = new Cargos();
                            // Removing "P&" turns "(P&S)" into "(S)" for the starboard row.
                            cargoListStarboard.CargoTank = CargoHold.Hold.CargoHoldDescription.Contains("(P&S)") ? CargoHold.Hold.CargoHoldDescription.Replace("P&", string.Empty) : CargoHold.Hold.CargoHoldDescription;
                            cargoListStarboard.Condition = indexValue;
                            indexValue++;
                            cargoListStarboard.SpecificGravity = Convert.ToInt32(CargoHold.Density.Value);
                            cargoListStarboard.DeckLength = Convert.ToInt32(CargoHold.Length.Value);

                            iDList.Add(cargoListStarboard);
                        }

                        // Two removals drop the first port/starboard pair. The Count check above
                        // keeps this from running on an empty hold list.
                        iDList.RemoveAt(0);
                        iDList.RemoveAt(0);
                    }
                }
                else
                {
                    // This counter is shared by the Lightship and Dynamic loops, so Dynamic rows
                    // continue the numbering. For example, two lightship holds then one dynamic
                    // hold give conditions 1, 2, 3 and 4.
                    var indexValue = 1;
                    if (m_bulkheadFrameTableModel.LightshipMidship != null && m_bulkheadFrameTableModel.LightshipMidship.Lightship != null && m_bulkheadFrameTableModel.LightshipMidship.Lightship.CargoHold != null && m_bulkheadFrameTableModel.LightshipMidship.Lightship.CargoHold.Count != 0)
                    {
                        foreach (CargoHold CargoHold in (from p in m_bulkheadFrameTableModel.LightshipMidship.Lightship.CargoHold.OrderBy(p => p.Location.Respective) select p).ToList())
                        {
                            var cargoList = new Cargos();
                            cargoList.CargoTank = CargoHold.Hold.CargoHoldDescription;
                            cargoList.Condition = indexValue;
                            indexValue++;
                            cargoList.SpecificGravity = Convert.ToInt32(CargoHold.Density.Value);
                            cargoList.DeckLength = Convert.ToInt32(CargoHold.Length.Value);

                            iDList.Add(cargoList);
                        }

                        // The Lightship rows lose one leading entry.
                        iDList.RemoveAt(0);
                    }

                    // Dynamic holds are split into port and starboard rows with the same text
                    // replacement as the non-lightship branch.
                    if (m_bulkheadFrameTableModel.LightshipMidship != null && m_bulkheadFrameTableModel.LightshipMidship.Dynamic != null && m_bulkheadFrameTableModel.LightshipMidship.Dynamic.CargoHold != null && m_bulkheadFrameTableModel.LightshipMidship.Dynamic.CargoHold.Count != 0)
                    {
                        foreach (CargoHold CargoHold in (from p in m_bulkheadFrameTableModel.LightshipMidship.Dynamic.CargoHold.OrderBy(p => p.Location.Respective) select p).ToList())
                        {
                            var cargoList = new Cargos();
                            cargoList.CargoTank = CargoHold.Hold.CargoHoldDescription.Contains("(P&S)") ? CargoHold.Hold.CargoHoldDescription.Replace("&S", string.Empty) : CargoHold.Hold.CargoHoldDescription;
                            cargoList.Condition = indexValue;
                            indexValue++;
                            cargoList.SpecificGravity = Convert.ToInt32(CargoHold.Density.Value);
                            cargoList.DeckLength = Convert.ToInt32(CargoHold.Length.Value);

                            iDList.Add(cargoList);

                            var cargoListStarboard = new Cargos();
                            cargoListStarboard.CargoTank = CargoHold.Hold.CargoHoldDescription.Contains("(P&S)") ? CargoHold.Hold.CargoHoldDescription.Replace("P&", string.Empty) : CargoHold.Hold.CargoHoldDescription;
                            cargoListStarboard.Condition = indexValue;
                            indexValue++;
                            cargoListStarboard.SpecificGravity = Convert.ToInt32(CargoHold.Density.Value);
                            cargoListStarboard.DeckLength = Convert.ToInt32(CargoHold.Length.Value);

                            iDList.Add(cargoListStarboard);
                        }

                        // This is the negation of the Lightship check above. Across both sections
                        // exactly one row is removed: after the Lightship rows when they exist,
                        // otherwise here.
                        if (m_bulkheadFrameTableModel.LightshipMidship == null || m_bulkheadFrameTableModel.LightshipMidship.Lightship == null || m_bulkheadFrameTableModel.LightshipMidship.Lightship.CargoHold == null || m_bulkheadFrameTableModel.LightshipMidship.Lightship.CargoHold.Count == 0)
                            iDList.RemoveAt(0);
                    }
                }

                // Saving depends on whether any of the three hold collections has entries,
                // whichever branch ran. For example, a populated Midship list still triggers a
                // save in the lightship branch.
                if (m_bulkheadFrameTableModel.LightshipMidship != null && m_bulkheadFrameTableModel.LightshipMidship.Lightship != null && m_bulkheadFrameTableModel.LightshipMidship.Lightship.CargoHold != null && m_bulkheadFrameTableModel.LightshipMidship.Lightship.CargoHold.Count != 0 || m_bulkheadFrameTableModel.LightshipMidship != null && m_bulkheadFrameTableModel.LightshipMidship.Dynamic != null && m_bulkheadFrameTableModel.LightshipMidship.Dynamic.CargoHold != null && m_bulkheadFrameTableModel.LightshipMidship.Dynamic.CargoHold.Count != 0 || m_bulkheadFrameTableModel.Midship != null && m_bulkheadFrameTableModel.Midship.CargoHold != null && m_bulkheadFrameTableModel.Midship.CargoHold.Count != 0)
                {
                    SaveDataTable();
                }
            }
            catch (Exception ex)
            {
                // The exception message is shown as a critical error, and the method returns
                // normally with whatever rows were already added.
                SendMessage(ex.Message, EnumCategory.Error, EnumPriority.Critical);
            }
        }
    }
}
