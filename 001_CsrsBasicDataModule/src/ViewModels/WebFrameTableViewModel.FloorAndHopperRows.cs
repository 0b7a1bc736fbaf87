/*
 * Keeps the web frame spacing grids of the view model consistent as rows are added, inserted,
 * pasted and deleted. Each of the four collection-changed handlers (aft/fore side, side shell,
 * hopper and floor) re-links a row to the shared table model, renumbers rows, restores a default
 * row and hands the updated collection and its frame type to FrameSpaceCalculateCommand. The floor
 * and hopper grids also get right-click insert and delete handlers and an AddDefualt method that
 * seeds an empty grid. All of these share m_webFrameTableModel, m_executeCommName and
 * FrameSpaceCalculateCommand with the rest of the partial class.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using System.ComponentModel;
using Microsoft.Win32;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using System.Data;
using Csrs.NonRuleCalculationsModule;


namespace Csrs.BasicDataModule.ViewModels
{
    // Common names the basic data module's shared steps here (Common.Common.EnableButtons).
    using Common = Csrs.BasicDataModule.Helpers;
    public partial class WebFrameTableViewModel : BaseViewModel,INotifyPropertyChanged
    {
        #region Private Variables


        #endregion

        #region Public Variables
        
        #endregion

        #region Listview Events

        /// <summary>
        /// Runs after any change to the aft/fore side grid; the renumbering and calculation setup
        /// below run on every change, while the first block only runs for some.
        /// </summary>
        private void FrameSpacingAftForeSideCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            
            // OldStartingIndex is -1 when items are only added, so this block runs only when an
            // old position exists, is past the first row and is still inside the list. For
            // example, removing row 3 of 6 leaves 5 rows, so index 3 passes the check.
            if (e.OldStartingIndex < FrameSpacingAftForeSideCollection.Count() && e.OldStartingIndex > 0)
            {
                // The row that now sits at the old position is re-linked to the shared table
                // model.
                FrameSpace.SetWebFrameSpace(FrameSpacingAftForeSideCollection[e.OldStartingIndex], m_webFrameTableModel);
                FrameSpaceCalculation objcalc = new FrameSpaceCalculation();
                if (FrameSpacingAftForeSideCollection.Count != e.OldStartingIndex)
                {
                    // For each row whose RowIndex is above the old position, SetWebFrameSpace is
                    // called on the calculation object with the aft/fore side frame type.
                    foreach (WebFrameSpacing objFrameSpacing in FrameSpacingAftForeSideCollection.Where(x => x.RowIndex > e.OldStartingIndex))
                    {
                        objcalc.SetWebFrameSpace(FrameType.AftForeSide);
                    }
                }
            }
            // Renumbering comes before SetDefualtRow and the calculation setup, so both see
            // contiguous row indexes.
            ReArrangeRowIndex(FrameSpacingAftForeSideCollection);
            SetDefualtRow(FrameSpacingAftForeSideCollection.Count);
            // The calculation command is pointed at this grid and frame type before its attributes
            // are set.
            FrameSpaceCalculateCommand.SetFrameTypeForCalculation(FrameSpacingAftForeSideCollection, FrameType.AftForeSide);
            FrameSpaceCalculateCommand.SetAttributesForCalculation();

        }

        /// <summary>
        /// Same sequence as the aft/fore side handler, applied to the side shell grid with
        /// FrameType.SideShell.
        /// </summary>
        private void FrameSpacingSideShellCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            
            // Skips pure additions (old index -1), the first row and positions past the current
            // end of the list.
            if (e.OldStartingIndex < FrameSpacingSideShellCollection.Count() && e.OldStartingIndex > 0)
            {
                FrameSpace.SetWebFrameSpace(FrameSpacingSideShellCollection[e.OldStartingIndex], m_webFrameTableModel);
                FrameSpaceCalculation objcalc = new FrameSpaceCalculation();
                if (FrameSpacingSideShellCollection.Count != e.OldStartingIndex)
                {
                    foreach (WebFrameSpacing objFrameSpacing in FrameSpacingSideShellCollection.Where(x => x.RowIndex > e.OldStartingIndex))
                    {
                        objcalc.SetWebFrameSpace(FrameType.SideShell);
                    }
                }
            }
            ReArrangeRowIndex(FrameSpacingSideShellCollection);
            // This overload takes the collection itself, while the aft/fore side handler passes
            // only its count.
            SetDefualtRow(FrameSpacingSideShellCollection);
            FrameSpaceCalculateCommand.SetFrameTypeForCalculation(FrameSpacingSideShellCollection, FrameType.SideShell);
            FrameSpaceCalculateCommand.SetAttributesForCalculation();

        }

        /// <summary>
        /// Same sequence as the other grid handlers, for the hopper grid with FrameType.Hopper.
        /// </summary>
        private void FrameSpacingHopperCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            
            if (e.OldStartingIndex < FrameSpacingHopperCollection.Count() && e.OldStartingIndex > 0)
            {
                FrameSpace.SetWebFrameSpace(FrameSpacingHopperCollection[e.OldStartingIndex], m_webFrameTableModel);
                FrameSpaceCalculation objcalc = new FrameSpaceCalculation();
                if (FrameSpacingHopperCollection.Count != e.OldStartingIndex)
                {
                    foreach (WebFrameSpacing objFrameSpacing in FrameSpacingHopperCollection.Where(x => x.RowIndex > e.OldStartingIndex))
                    {
                        objcalc.SetWebFrameSpace(FrameType.Hopper);
                    }
                }
            }
            ReArrangeRowIndex(FrameSpacingHopperCollection);
            SetDefualtRow(FrameSpacingHopperCollection);
            FrameSpaceCalculateCommand.SetFrameTypeForCalculation(FrameSpacingHopperCollection, FrameType.Hopper);
            FrameSpaceCalculateCommand.SetAttributesForCalculation();

        }

        /// <summary>
        /// Same sequence as the other grid handlers, for the floor grid with FrameType.Floor.
        /// </summary>
        private void FrameSpacingFloorCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            
            if (e.OldStartingIndex < FrameSpacingFloorCollection.Count() && e.OldStartingIndex > 0)
            {
                FrameSpace.SetWebFrameSpace(FrameSpacingFloorCollection[e.OldStartingIndex], m_webFrameTableModel);
                FrameSpaceCalculation objcalc = new FrameSpaceCalculation();
                if (FrameSpacingFloorCollection.Count != e.OldStartingIndex)
                {
                    foreach (WebFrameSpacing objFrameSpacing in FrameSpacingFloorCollection.Where(x => x.RowIndex > e.OldStartingIndex))
                    {
                        objcalc.SetWebFrameSpace(FrameType.Floor);
                    }
                }
            }
            ReArrangeRowIndex(FrameSpacingFloorCollection);
            SetDefualtRow(FrameSpacingFloorCollection);
            FrameSpaceCalculateCommand.SetFrameTypeForCalculation(FrameSpacingFloorCollection, FrameType.Floor);
            FrameSpaceCalculateCommand.SetAttributesForCalculation();
        }

        #endregion

        /// <summary>
        /// Right Click - Insert Command - Floor 
        /// </summary>
        /// <param name="p_objParameter"></param>
        private void ExecuteInsertFloor(object p_objParameter)
        {
            // Nothing is done while a paste is running, or when the floor grid is missing or
            // empty, so pasted rows keep the values they already have.
            if ((m_executeCommName != "Paste") && (FrameSpacingFloorCollection != null) && (FrameSpacingFloorCollection.Count != 0))
            {
                int rowindex;
                CsrsRowInsertingEventArgs kk = p_objParameter as CsrsRowInsertingEventArgs;
                // DataItemIndex is the grid position the insert was started from.
                rowindex = kk.DataItemIndex;
                // For an insert below, the new row copies the RowIndex of the row at DataItemIndex
                // into its profile check value. For example, inserting below position 2 takes the
                // RowIndex of position 2.
                if (kk.InsertType == EnumInsert.InsertBelow)
                {
                    WebFrameSpacing objWebFrameSpacing = kk.EntityModelBase as WebFrameSpacing;
                    FrameSpace.SetWebFrameSpace(objWebFrameSpacing, m_webFrameTableModel);
                    objWebFrameSpacing.ProfileCheckCommand.IntegerValue = FrameSpacingFloorCollection[rowindex].RowIndex.IntegerValue;
                    // Marks the profile check value as grid input, the same marking
                    // AddDefualtFloor uses.
                    objWebFrameSpacing.ProfileCheckCommand.EnumInputType = EnumInputType.Grid;
                }
                // For an insert above, the row before DataItemIndex supplies the value, so
                // position 0 is excluded. For example, inserting above position 3 takes the
                // RowIndex of position 2.
                if ((rowindex > 0) && (kk.InsertType == EnumInsert.InsertAbove))
                {
                    WebFrameSpacing objWebFrameSpacing = kk.EntityModelBase as WebFrameSpacing;
                    FrameSpace.SetWebFrameSpace(objWebFrameSpacing, m_webFrameTableModel);
                    objWebFrameSpacing.ProfileCheckCommand.IntegerValue = FrameSpacingFloorCollection[rowindex - 1].RowIndex.IntegerValue;
                    objWebFrameSpacing.ProfileCheckCommand.EnumInputType = EnumInputType.Grid;
                }
            }
        }

        /// <summary>
        /// Seeds the floor grid with one row only when the collection exists and has no rows, so
        /// calling it again does not add duplicates.
        /// </summary>
        public void AddDefualtFloor()
        {
            if (FrameSpacingFloorCollection != null && FrameSpacingFloorCollection.Count == 0)
            {
                WebFrameSpacing WFS = new WebFrameSpacing();
                FrameSpace.SetWebFrameSpace(WFS, m_webFrameTableModel);
                // The seeded row starts with both its start and end range set to 0.
                Space.SetInteger(WFS.StartRange, 0);
                Space.SetInteger(WFS.EndRange, 0);
                WFS.ProfileCheckCommand.EnumInputType = EnumInputType.Grid;
                // Adding the row raises the floor collection-changed handler, which renumbers rows
                // and refreshes the calculation setup.
                FrameSpacingFloorCollection.Add(WFS);
            }


        }

        /// <summary>
        /// Right Click - Delete Command - Floor 
        /// </summary>
        /// <param name="p_objParameter"></param>
        private void ExecuteDeleteFloor(object p_objParameter)
        {
            // The deleted row comes from the event arguments, not from the collection.
            int rowindex;
            CsrsRowDeletingEventArgs kk = p_objParameter as CsrsRowDeletingEventArgs;
            rowindex = kk.DataItemIndex;
            WebFrameSpacing objSpace = kk.EntityModelBase as WebFrameSpacing;

            // The handlers and range rule attached to the deleted row's fields are detached before
            // DefaultItem runs for the floor grid.
            WebFrameSpacing.RemoveEventForProfileFlag(objSpace.ProfileCheckCommand);
            WebFrameSpacing.RemoveEventForProfileFlag(objSpace.RowIndex);
            WebFrameSpacing.RemoveRuleForStartandEndRange(objSpace.StartRange);
            // The calculate command's buttons are enabled again because the grid content has
            // changed.
            Common.Common.EnableButtons(FrameSpaceCalculateCommand);
            // DefaultItem receives the deleted position and frame type so it can deal with the
            // floor grid at that position.
            DefaultItem(FrameSpacingFloorCollection, rowindex, FrameType.Floor);
        }


        /// <summary>
        /// Right Click - Insert Command - Hopper 
        /// </summary>
        /// <param name="p_objParameter"></param>
        private void ExecuteInsertHopper(object p_objParameter)
        {
            // Mirrors ExecuteInsertFloor for the hopper grid: paste operations and a missing or
            // empty grid are skipped.
            if ((m_executeCommName != "Paste") && (FrameSpacingHopperCollection != null) && (FrameSpacingHopperCollection.Count != 0))
            {
                int rowindex;
                CsrsRowInsertingEventArgs kk = p_objParameter as CsrsRowInsertingEventArgs;
                rowindex = kk.DataItemIndex;
                if (kk.InsertType == EnumInsert.InsertBelow)
                {
                    WebFrameSpacing objWebFrameSpacing = kk.EntityModelBase as WebFrameSpacing;
                    FrameSpace.SetWebFrameSpace(objWebFrameSpacing, m_webFrameTableModel);
                    // For an insert below, the RowIndex of the hopper row at DataItemIndex becomes
                    // the new row's profile check value.
                    objWebFrameSpacing.ProfileCheckCommand.IntegerValue = FrameSpacingHopperCollection[rowindex].RowIndex.IntegerValue;
                    objWebFrameSpacing.ProfileCheckCommand.EnumInputType = EnumInputType.Grid;
                }
                // For an insert above, the value comes from the preceding hopper row, so an insert
                // above position 0 leaves the new row unset.
                if ((rowindex > 0) && (kk.InsertType == EnumInsert.InsertAbove))
                {

                    WebFrameSpacing objWebFrameSpacing = kk.EntityModelBase as WebFrameSpacing;
                    FrameSpace.SetWebFrameSpace(objWebFrameSpacing, m_webFrameTableModel);
                    objWebFrameSpacing.ProfileCheckCommand.IntegerValue = FrameSpacingHopperCollection[rowindex - 1].RowIndex.IntegerValue;
                    objWebFrameSpacing.ProfileCheckCommand.EnumInputType = EnumInputType.Grid;
                }
            }


        }

        /// <summary>
        /// Adds a single hopper row with ranges 0 to 0, only when the hopper collection exists and
        /// is empty.
        /// </summary>
        public void AddDefualtHopper()
        {
            if (FrameSpacingHopperCollection != null && FrameSpacingHopperCollection.Count == 0)
            {
                WebFrameSpacing WFS = new WebFrameSpacing();
                FrameSpace.SetWebFrameSpace(WFS, m_webFrameTableModel);
                Space.SetInteger(WFS.StartRange, 0);
                Space.SetInteger(WFS.EndRange, 0);
                WFS.ProfileCheckCommand.EnumInputType = EnumInputType.Grid;
                // Adding the row raises the hopper collection-changed handler, which renumbers
                // rows and refreshes the calculation setup.
                FrameSpacingHopperCollection.Add(WFS);
            }

        }

        /// <summary>
        /// Right Click - Delete Command - Hopper
        /// </summary>
        /// <param name="p_objParameter"></param>
        private void ExecuteDeleteHopper(object p_objParameter)
        {
            // Mirrors ExecuteDeleteFloor for the hopper grid.
            int rowindex;
            CsrsRowDeletingEventArgs kk = p_objParameter as CsrsRowDeletingEventArgs;
            rowindex = kk.DataItemIndex;
            WebFrameSpacing objSpace = kk.EntityModelBase as WebFrameSpacing;

            // The deleted row's profile flag, row index handlers and start range rule are detached
            // before DefaultItem handles the hopper grid.
            WebFrameSpacing.RemoveEventForProfileFlag(objSpace.ProfileCheckCommand);
            WebFrameSpacing.RemoveEventForProfileFlag(objSpace.RowIndex);
            WebFrameSpacing.RemoveRuleForStartandEndRange(objSpace.StartRange);
            Common.Common.EnableButtons(FrameSpaceCalculateCommand);
            // DefaultItem receives the deleted position and FrameType.Hopper.
            DefaultItem(FrameSpacingHopperCollection, rowindex, FrameType.Hopper);
        }
    }
}
