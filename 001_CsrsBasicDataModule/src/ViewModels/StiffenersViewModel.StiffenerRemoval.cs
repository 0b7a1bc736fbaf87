/*
 * Removes selected stiffener rows from the stiffener list and moves the selection to a
 * neighbouring row. It also adds newly entered flat-bar and tee-bar rows to that list and builds
 * read-only descriptions from profile dimensions. Removal works on SelectedStiffenerItems and
 * StiffenerList, then rebuilds SelectedStiffener and reassigns SelectedStiffenerPanel. Adding
 * reads the pending rows in StiffenerBeingAdded and adds complete rows of a type not yet listed,
 * each with a new StiffProfID. It reports incomplete or duplicate rows through ErrorMessage and
 * clears the pending collections only when it runs to its end.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Microsoft.Practices.ServiceLocation;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Private Methods

        /// <summary>
        /// Remove stiffener
        /// </summary>
        public void RemoveStiffeners()
        {
            // Holds the index the last removed item had just before its removal; each later item
            // overwrites it, so the new selection follows the last item in SelectedStiffenerItems.
            int immediateelement = 0;
            if (SelectedStiffenerItems.Count > 0)
            {
                IsDataSyncReq = false;
                stiffenersList.Clear();
                RefreshStiffenerList();
                foreach (StiffenersModel item in SelectedStiffenerItems)
                {
                    // For large-angle rows, collects the StiffProfID of every listed stiffener
                    // whose Description equals the PanelBracket of some entry in
                    // m_MultiStiffenerModel.stiffenerModelMS; the result does not depend on the
                    // current item and is recomputed for each such row.
                    if (item.ProfileType.Value == StiffenerProfileType.LargeAngle)
                    {
                        _tempPMAList = StiffenerList.Where(_stiffeners => m_MultiStiffenerModel.stiffenerModelMS.Select(_Multistiff => _Multistiff.PanelBracket.Value).Contains(_stiffeners.Description.Value)).Select(_stiffeners => _stiffeners.StiffProfID).ToList();
                    }

                    // DataSynchronizeReq is off only while the item leaves StiffenerList and is
                    // set back right after.
                    item.DataSynchronizeReq = false;
                    immediateelement = StiffenerList.IndexOf(item);
                    StiffenerList.Remove(item);
                    item.DataSynchronizeReq = true;
                }
                // After removal, the row that followed the removed one now sits at the same index,
                // so it becomes the selection. Example: removing index 2 from five rows leaves
                // four and selects index 2, the former fourth row.
                if (immediateelement != 0 && immediateelement < StiffenerList.Count())
                {
                    // Setting SelectedStiffenerPanel to null first means the later assignment of
                    // the same SelectedStiffener object changes the property from null instead of
                    // re-setting its current value.
                    SelectedStiffenerPanel = null;
                    if (SelectedStiffener.Count > 0)
                    {
                        SelectedStiffener.Clear();
                    }
                    SelectedStiffener.Add(immediateelement);
                    SelectedStiffenerPanel = SelectedStiffener;
                }
                else if (immediateelement == 0)
                {
                    // A removed first row selects index 0 again, whichever row now occupies it.
                    SelectedStiffenerPanel = null;
                    if (SelectedStiffener.Count > 0)
                    {
                        SelectedStiffener.Clear();
                    }
                    SelectedStiffener.Add(0);
                    SelectedStiffenerPanel = SelectedStiffener;
                }
                else if (immediateelement == StiffenerList.Count())
                {
                    if (SelectedStiffener.Count > 0)
                    {
                        SelectedStiffener.Clear();
                    }
                    SelectedStiffenerPanel = null;
                    SelectedStiffener.Add(immediateelement - 1);
                    SelectedStiffenerPanel = SelectedStiffener;
                }
            }
        }

        #region Button Edit Flat Bar Stiffenerand Tee Bar Stiffener
        /// <summary>
        /// Evaluate flat bar and tee bar duplicate elements
        /// </summary>
        private void RemoveDuplicateFLATorBTEE()
        {
            ObservableCollectionExtention<StiffenersModel> templist = null;
            List<object> tempDuplicateItem = new List<object>();
            // tempDuplicateItem starts as every pending row with complete dimensions for the
            // selected type: height and thickness above zero for FLAT, plus web height and web
            // thickness for BTEE. Added rows are taken out of it, so whatever remains at the end
            // is reported and dropped as a duplicate.
            if (SelectedStiffenerType == StiffenerProfileType.FLAT)
            {
                tempDuplicateItem = StiffenerBeingAdded.Where(e => (e as StiffenersModel).ProfileHeight.Value > 0 && (e as StiffenersModel).ProfileThickness.Value > 0).ToList();
            }

            if (SelectedStiffenerType == StiffenerProfileType.BTEE)
            {
                tempDuplicateItem = StiffenerBeingAdded.Where(e => (e as StiffenersModel).ProfileHeight.Value > 0 && (e as StiffenersModel).ProfileThickness.Value > 0 && (e as StiffenersModel).WebHeight.Value > 0 && (e as StiffenersModel).WebThickness.Value > 0).ToList();
            }
            foreach (StiffenersModel item in StiffenerBeingAdded)
            {
                // Here completeness is judged by each row's own ProfileType, while
                // tempDuplicateItem was built using SelectedStiffenerType.
                bool isTBar = item.ProfileType.Value == StiffenerProfileType.BTEE && item.ProfileThickness.Value > 0 && item.ProfileHeight.Value > 0 && item.WebHeight.Value > 0 && item.WebThickness.Value > 0;
                bool isFlatBar = item.ProfileType.Value == StiffenerProfileType.FLAT && item.ProfileThickness.Value > 0 && item.ProfileHeight.Value > 0;

                if (isTBar || isFlatBar)
                {
                    templist = null;
                    templist = new ObservableCollectionExtention<StiffenersModel>();
                    // A row is added only when StiffenerList holds no entry with the same
                    // StiffenerProfileType. Once one complete row of a type is added, later rows
                    // of that type in this batch find it and stay in tempDuplicateItem.
                    templist.AddRange(StiffenerList.Where(p => p.StiffenerProfileType == item.StiffenerProfileType));

                    if (templist.Count == 0)
                    {
                        item.EnumCountry.Value = EnumCountry.UserDefined;
                        item.ProfileType.Value = SelectedStiffenerType;
                        item.PanelBracket.Value = SelectedPanelBracket.Value.ToString();
                        item.ResourceType.Value = ResourceType.UserDefined;
                        if (item.Description.Value == null)
                        {
                            // A row with no description yet becomes CurrentStiffener.
                            CurrentStiffener = item;
                        }
                        if (StiffenerList.Count == 0)
                        {
                            item.StiffProfID.Value = 1;
                        }
                        else
                        {
                            // New IDs continue from the largest existing ID, not from the count.
                            // With IDs 1, 3 and 4, the new row gets 5; an empty list starts at 1.
                            item.StiffProfID.Value = StiffenerList.Max(p => p.StiffProfID.Value) + 1;//This is for temp purpose
                        }

                        StiffenerList.Add(item);
                        // The added row is taken out of ManagedFrames only while that collection
                        // holds more than one item.
                        if (ManagedFrames.Count > 1)
                        {
                            ManagedFrames.Remove(item);
                        }
                        tempDuplicateItem.Remove(item);
                    }
                }
                else
                {
                    // Both error branches set ErrorMessage and return before StiffenerBeingAdded
                    // and AddedStiffenerRows are cleared. The pending rows stay, and rows already
                    // added earlier in this loop remain in StiffenerList.
                    if ((item.ProfileType.Value == StiffenerProfileType.FLAT && item.ProfileHeight.Value > 0) || item.ProfileThickness.Value > 0 ||
                        (item.ProfileType.Value == StiffenerProfileType.BTEE && item.ProfileHeight.Value > 0)
                        || item.ProfileThickness.Value > 0 || item.WebHeight.Value > 0 || item.WebThickness.Value > 0)
                    {
                        ErrorMessage = "Bitmaps";
                        return;
                    }
                    else if (item.ProfileHeight.Value == 0 || item.ProfileThickness.Value == 0 || item.WebHeight.Value == 0 || item.WebThickness.Value == 0)
                    {
                        ErrorMessage = "Bitmaps";
                        return;
                    }

                }
                // Runs once for each pending row that did not reach an error return, whether or
                // not it was added.
                OnFrameCreateOption(SelectedStiffenerType, "Input");
            }
            if (tempDuplicateItem.Count > 0)
            {
                ErrorMessage = "DuplicateStiffener";
            }
            foreach (StiffenersModel item in tempDuplicateItem)
            {
                // Leftover duplicates are removed from ManagedFrames; an earlier error return
                // skips this step.
                ManagedFrames.Remove(item);
            }
            StiffenerBeingAdded.Clear();
            AddedStiffenerRows.Clear();
        }
        #endregion

        /// <summary>
        /// Set the Description For Profile
        /// </summary>
        private void SetDescriptionForProfile(StiffenersModel item)
        {
            // The country is set to UserDefined on every call, even when no description is
            // written.
            item.EnumCountry.Value = EnumCountry.UserDefined;
            // The format follows SelectedStiffenerType rather than the item's own type, and a
            // description is written only when its field is read-only, so user-editable
            // descriptions are left alone. Example: height 200 and thickness 12 give "200x12 FB".
            if (SelectedStiffenerType == StiffenerProfileType.FLAT && item.Description.InputType == EnumInputType.ReadOnly)
            {
                item.Description.Value = Convert.ToString(item.ProfileHeight.Value) + "x" + Convert.ToString(item.ProfileThickness.Value) + " FB";
            }

            if (SelectedStiffenerType == StiffenerProfileType.BTEE && item.Description.InputType == EnumInputType.ReadOnly)
            {
                // Example: height 300, thickness 12, web height 100 and web thickness 15 give
                // "300x12+100x15 T".
                item.Description.Value = Convert.ToString(item.ProfileHeight.Value) + "x" + Convert.ToString(item.ProfileThickness.Value) + ("+") + Convert.ToString(item.WebHeight.Value) + "x" + Convert.ToString(item.WebThickness.Value) + " T";
            }
        }

        #endregion
    }
}
