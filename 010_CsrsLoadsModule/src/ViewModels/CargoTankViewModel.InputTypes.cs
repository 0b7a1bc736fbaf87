/*
 * Keeps the input-origin flags of midship hold and cargo tank entries in step with user edits, and
 * sets which cargo tank inputs are enabled for the current frame type and ship type. When a field
 * is edited, the two InputType methods either mark the entry as user input or, if its value was
 * cleared, refill it from a value held on this view model and mark it as copied. These methods
 * read and write entries in the shared CargoTankModel collections, and refill values from fields
 * such as m_bh, m_lfs and m_btopside. SetShipFrameType and LoadCargoTankValues both branch on
 * BHFModel.BHDFrameType and the application-wide rule engine ship type, but in different orders.
 */
namespace Csrs.LoadsModule.ViewModels
{
    using System;
    using System.Windows;
    using System.Windows.Input;
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.LoadsModule.Views;
    using Microsoft.Practices.Unity;

    public partial class CargoTankViewModel : BaseViewModel
    {
        /// <summary>
        /// Function to set midship InputType value based on userModifiedPropertName
        /// </summary>
        /// <param name="index">index of Midship collection</param>
        /// <param name="field">Property name which was Edited by User</param>
        /// <param name="type">Type of View - Loads Window/Cargo Tank Window</param>
        private void SetMidHoldInputType(int index, string field, string type = null)
        {
            // Set Inputtype property here
            // If there is no midship data then don't go further
            if (this.CargoTankModel.CTBCColl == null ||
                this.CargoTankModel.CTBCColl.CHRuleDefineColl == null)
            {
                // If the midship collections are missing, nothing is changed and the entry's flags
                // keep their previous values.
                return;
            }

            // Get Current Entity to Update Its Required Properties
            var currentMidship = this.CargoTankModel.CTBCColl.CHRuleDefineColl[index];

            // Field names are compared ordinally, so case matters: "vts" matches no branch and the
            // call changes nothing.
            if (string.CompareOrdinal(field, "VTS") == 0)
            {
                // When the flag differs from the calculated one, it is replaced with UserInput;
                // when they are equal it is left alone. No value check is made here, so a cleared
                // VTS first becomes UserInput and is then overwritten with Copied below.
                if (currentMidship.VTS.InputType != currentMidship.VTS.CalculatedInputType)
                {
                    currentMidship.VTS.InputType = EnumInputType.UserInput;
                }

                // A cleared value is treated as a request to fall back to the view model's value.
                // For example, clearing VTS ends with InputType Copied, whatever it was before.
                if (!currentMidship.VTS.Nvalue.HasValue)
                {
                    // The view model's VTS is copied only when it has a value and the hold name
                    // passes IsUniqueVtsApplicable. Otherwise Nvalue stays empty, but InputType is
                    // still set to Copied.
                    if (this.VTS.HasValue &&
                        this.IsUniqueVtsApplicable(Convert.ToString(currentMidship.HoldName)))
                    {
                        currentMidship.VTS.Nvalue = this.VTS;
                    }

                    currentMidship.VTS.InputType = EnumInputType.Copied;
                }
            }
            else if (string.CompareOrdinal(field, "BH") == 0)
            {
                if (currentMidship.BH.InputType != currentMidship.BH.CalculatedInputType)
                {
                    currentMidship.BH.InputType = EnumInputType.UserInput;
                }

                if (!currentMidship.BH.Nvalue.HasValue)
                {
                    // Unlike VTS, m_bh is assigned without a HasValue check, so an empty m_bh
                    // leaves Nvalue empty while the entry is marked Copied. BIB and HHPL below
                    // follow the same pattern.
                    currentMidship.BH.Nvalue = this.m_bh;
                    currentMidship.BH.InputType = EnumInputType.Copied;
                }
            }
            else if (string.CompareOrdinal(field, "BIB") == 0)
            {
                if (currentMidship.BIB.InputType != currentMidship.BIB.CalculatedInputType)
                {
                    currentMidship.BIB.InputType = EnumInputType.UserInput;
                }

                if (!currentMidship.BIB.Nvalue.HasValue)
                {
                    currentMidship.BIB.Nvalue = this.m_bib;
                    currentMidship.BIB.InputType = EnumInputType.Copied;
                }
            }
            else if (string.CompareOrdinal(field, "HHPL") == 0)
            {
                if (currentMidship.HHPL.InputType != currentMidship.HHPL.CalculatedInputType)
                {
                    currentMidship.HHPL.InputType = EnumInputType.UserInput;
                }

                if (!currentMidship.HHPL.Nvalue.HasValue)
                {
                    currentMidship.HHPL.Nvalue = this.m_hhpl;
                    currentMidship.HHPL.InputType = EnumInputType.Copied;
                }
            }
        }

        /// <summary>
        /// Function to set CargoTank InputType value based on userModifiedPropertName
        /// </summary>
        /// <param name="index">index of CargoTank collection</param>
        /// <param name="field">Property name which was Edited by User</param>
        /// <param name="type">Type of View - Loads Window/Cargo Tank Window</param>
        private void SetCargoTankInputType(int index, string field, string type)
        {
            // The type string selects the collection. Any other value, including null, leaves
            // every entry and ModifiedCargoTank unchanged.
            if (string.CompareOrdinal(type, "TankInfoColl") == 0)
            {
                var currentCargoTank = this.CargoTankModel.CTDHOTColl.TankInfoColl[index];
                // The edited row's tank name is recorded before any flag is changed, even when
                // field matches no branch below.
                this.ModifiedCargoTank = Convert.ToString(currentCargoTank.TankName);

                if (string.CompareOrdinal(field, "Breadth") == 0)
                {
                    // Unlike the midship method, UserInput is set only when a value is present.
                    // Clearing the field skips this step and goes straight to the refill branch.
                    if (currentCargoTank.Breadth.Nvalue.HasValue
                        && currentCargoTank.Breadth.InputType != currentCargoTank.Breadth.CalculatedInputType)
                    {
                        currentCargoTank.Breadth.InputType = EnumInputType.UserInput;
                    }

                    if (!currentCargoTank.Breadth.Nvalue.HasValue)
                    {
                        if (this.m_breadth.HasValue)
                        {
                            currentCargoTank.Breadth.Nvalue = this.m_breadth;
                        }

                        // Copied is set whether or not m_breadth had a value to copy, so an empty
                        // row can still be flagged as copied.
                        currentCargoTank.Breadth.InputType = EnumInputType.Copied;
                    }
                }
                else if (string.CompareOrdinal(field, "B80") == 0)
                {
                    if (currentCargoTank.B80.Nvalue.HasValue
                        && currentCargoTank.B80.InputType != currentCargoTank.B80.CalculatedInputType)
                    {
                        currentCargoTank.B80.InputType = EnumInputType.UserInput;
                    }

                    if (!currentCargoTank.B80.Nvalue.HasValue)
                    {
                        if (this.m_b80.HasValue)
                        {
                            currentCargoTank.B80.Nvalue = this.m_b80;
                        }

                        currentCargoTank.B80.InputType = EnumInputType.Copied;
                    }
                }
                else if (string.CompareOrdinal(field, "Lfs") == 0)
                {
                    if (currentCargoTank.Lfs.Nvalue.HasValue
                        && currentCargoTank.Lfs.InputType != currentCargoTank.Lfs.CalculatedInputType)
                    {
                        currentCargoTank.Lfs.InputType = EnumInputType.UserInput;
                    }

                    if (!currentCargoTank.Lfs.Nvalue.HasValue)
                    {
                        // Copied is set both before and inside the check. The net result matches
                        // Breadth: Copied with or without a value from m_lfs.
                        currentCargoTank.Lfs.InputType = EnumInputType.Copied;
                        if (this.m_lfs.HasValue)
                        {
                            currentCargoTank.Lfs.Nvalue = this.m_lfs;
                            currentCargoTank.Lfs.InputType = EnumInputType.Copied;
                        }
                    }
                }
                else if (string.CompareOrdinal(field, "Btop") == 0)
                {
                    if (currentCargoTank.Btop.Nvalue.HasValue
                        && currentCargoTank.Btop.InputType != currentCargoTank.Btop.CalculatedInputType)
                    {
                        currentCargoTank.Btop.InputType = EnumInputType.UserInput;
                    }

                    if (!currentCargoTank.Btop.Nvalue.HasValue)
                    {
                        if (this.m_btop.HasValue)
                        {
                            currentCargoTank.Btop.Nvalue = this.m_btop;
                        }

                        currentCargoTank.Btop.InputType = EnumInputType.Copied;
                    }
                }
            }
            else if (string.CompareOrdinal(type, "CTPortSideColl") == 0)
            {
                // Port side rows handle only Lfs and Btop. Any other field name only updates
                // ModifiedCargoTank.
                var currentBulkhead = this.CargoTankModel.CTDHOTColl.CTPortSideColl[index];
                this.ModifiedCargoTank = Convert.ToString(currentBulkhead.TankName);

                if (string.CompareOrdinal(field, "Lfs") == 0)
                {
                    if (currentBulkhead.Lfs.Nvalue.HasValue
                        && currentBulkhead.Lfs.InputType != currentBulkhead.Lfs.CalculatedInputType)
                    {
                        currentBulkhead.Lfs.InputType = EnumInputType.UserInput;
                    }

                    if (!currentBulkhead.Lfs.Nvalue.HasValue)
                    {
                        currentBulkhead.Lfs.InputType = EnumInputType.Copied;
                        if (this.m_lfs.HasValue)
                        {
                            currentBulkhead.Lfs.Nvalue = this.m_lfs;
                            currentBulkhead.Lfs.InputType = EnumInputType.Copied;
                        }
                    }
                }
                else if (string.CompareOrdinal(field, "Btop") == 0)
                {
                    if (currentBulkhead.Btop.Nvalue.HasValue
                        && currentBulkhead.Btop.InputType != currentBulkhead.Btop.CalculatedInputType)
                    {
                        currentBulkhead.Btop.InputType = EnumInputType.UserInput;
                    }

                    if (!currentBulkhead.Btop.Nvalue.HasValue)
                    {
                        currentBulkhead.Btop.InputType = EnumInputType.Copied;

                        // Port side Btop is refilled from m_btopside, not from m_btop, which is
                        // used for TankInfoColl rows.
                        if (this.m_btopside.HasValue)
                        {
                            currentBulkhead.Btop.Nvalue = this.m_btopside;
                            currentBulkhead.Btop.InputType = EnumInputType.Copied;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to set Visibility for MidHold based on IsActive Property
        /// </summary>
        /// <param name="_tempCount">flag to identify which Active tab is Available</param>
        private void SetVisibilityForMidHold(ref int _tempCount)
        {
            // The loop stops at the first non-prismatic entry. So _tempCount rises by at most one
            // per call: for example, 0 becomes 1 however many entries are non-prismatic, and stays
            // 0 if none are.
            foreach (var item in this.CargoTankModel.CTBCColl.CHRuleDefineColl)
            {
                if (item.NonPrismatic.Value)
                {
                    _tempCount = _tempCount + 1;
                    return;
                }
            }
        }

        /// <summary>
        /// Function to set the enabled state of VTS, Breadth and LFS inputs and the header margin
        /// based on Loading Frame Type, Ship Type
        /// </summary>
        private void SetShipFrameType()
        {
            // Frame type is checked before ship type. A Longitudinal or Combined frame therefore
            // enables all three inputs even on a DHOT ship; the DHOT branch only applies to other
            // frame types.
            if (this.BHFModel.BHDFrameType.Value == BHDFrameType.Longitudinal)
            {
                this.IsEnabledVTS = true;
                this.IsEnabledBreadth = true;
                this.IsEnabledLfsForCargoTank = true;
                // Longitudinal is the only case whose margin string has a nonzero second value
                // (30); every other case uses "5,0,0,0".
                this.SetGridMargin = "5,30,0,0";
            }
            else if (this.BHFModel.BHDFrameType.Value == BHDFrameType.Combined)
            {
                this.IsEnabledVTS = true;
                this.IsEnabledBreadth = true;
                this.IsEnabledLfsForCargoTank = true;
                this.SetGridMargin = "5,0,0,0";
            }
            else if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                // For a DHOT ship with a frame that is neither Longitudinal nor Combined, only
                // Breadth stays editable.
                this.IsEnabledBreadth = true;
                this.IsEnabledLfsForCargoTank = false;
                this.IsEnabledVTS = false;
                this.SetGridMargin = "5,0,0,0";
            }
            else
            {
                // Any other frame and ship combination disables all three inputs.
                this.IsEnabledVTS = false;
                this.IsEnabledBreadth = false;
                this.IsEnabledLfsForCargoTank = false;
                this.SetGridMargin = "5,0,0,0";
            }
        }

        /// <summary>
        /// Function to Load the Cargo Tank Values
        /// </summary>
        private void LoadCargoTankValues()
        {
            // Here the ship type is checked together with Transverse before Longitudinal. A DHOT
            // ship with a Longitudinal frame therefore takes the transverse/double hull setup,
            // unlike in SetShipFrameType, where the frame type wins.
            if (this.BHFModel.BHDFrameType.Value == BHDFrameType.Transverse
                || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
            {
                this.SetLoadingFrameTypeTransverseOrDoubleHull();
            }
            else if (this.BHFModel.BHDFrameType.Value == BHDFrameType.Longitudinal)
            {
                // A Combined frame on a ship that is not DHOT matches neither branch, so neither
                // setup method runs.
                this.SetLoadingFrameTypeLongitudinal();
            }
        }
    }
}  // NAMESPACE: Csrs.LoadsModule.ViewModels
