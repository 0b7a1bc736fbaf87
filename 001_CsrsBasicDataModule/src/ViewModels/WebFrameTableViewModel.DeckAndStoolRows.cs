/*
 * Handles row insert, default-row and delete actions for four web frame spacing tables: deck
 * transverse, upper stool, lower stool and aft-fore deck. Each table is a collection of
 * WebFrameSpacing rows owned by this view model, and every row is attached to m_webFrameTableModel
 * through SetParentEntity. Insert handlers finish rows the grid has already created, Add methods
 * seed an empty table with one row, and delete handlers unsubscribe a row's loop members before
 * handing the index to CopyAndEditDataOnDelete. In three tables, each new row's loop count option
 * number comes from a neighbouring row's maximum iteration count.
 */
using System.ComponentModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class WebFrameTableViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Methods

        #region Deck Transverse

        /// <summary>
        /// Completes a row the grid has just created for the deck transverse table; p_objParameter
        /// is expected to be a CsrsRowInsertingEventArgs whose DataItem is the new WebFrameSpacing.
        /// </summary>
        private void ExecuteInsertDeckTransverse(object p_objParameter)
        {
            // Nothing is done while pasting, or when the table is missing or empty, because there
            // is then no neighbouring row to read the iteration count from.
            if (CellEditValidationMode != "Paste" && DeckTransverse != null && DeckTransverse.Count != 0)
            {
                int intModelIndex;
                CsrsRowInsertingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowInsertingEventArgs;
                intModelIndex = objCsrsRowInsertingEventArgs.AssociatedIndex;
                // For an After insert the neighbour is the associated row itself, e.g. inserting
                // after index 2 reads DeckTransverse[2].
                if (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.After)
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                    // The new row's loop count option number is the neighbour's
                    // WebLoopReguiredDWT.CalculateMaximumIterationAllowed() result, and the count
                    // is then marked as numeric input.
                    objSpacing.WebSpacingLoopCount.WebLoopOptionNumber =
                        DeckTransverse[intModelIndex].WebLoopReguiredDWT.CalculateMaximumIterationAllowed();
                    objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                }

                // For a Before insert the neighbour is the row preceding the associated one, e.g.
                // inserting before index 2 reads DeckTransverse[1]. At index 0 there is no
                // preceding row, so neither branch runs and the item is left as the grid made it.
                if ((intModelIndex > 0) && (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.Before))
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                    objSpacing.WebSpacingLoopCount.WebLoopOptionNumber =
                        DeckTransverse[intModelIndex - 1].WebLoopReguiredDWT.CalculateMaximumIterationAllowed();
                    objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                }
            }
        }

        /// <summary>
        /// Seeds the deck transverse table with a single starting row; it runs only when the
        /// collection exists and is empty, so repeated calls never add a second row.
        /// </summary>
        public void AddDefualtDeckTransverse()
        {
            if (DeckTransverse != null && DeckTransverse.Count == 0)
            {
                WebFrameSpacing objSpacing = new WebFrameSpacing();
                objSpacing.SetParentEntity(m_webFrameTableModel);
                // Both option numbers start at 0 because no neighbouring row exists to copy an
                // iteration count from.
                objSpacing.WebLoopOptionVessel.WebLoopOptionNumber = 0;
                objSpacing.WebLoopReguiredDWT.WebLoopOptionNumber = 0;
                objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                DeckTransverse.Add(objSpacing);
            }
        }

        /// <summary>
        /// Removes a deck transverse row; p_objParameter is expected to be a
        /// CsrsRowDeletingEventArgs carrying the row and its model index.
        /// </summary>
        private void ExecuteDeleteDeckTransverse(object p_objParameter)
        {
            int intModelIndex;
            CsrsRowDeletingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowDeletingEventArgs;
            intModelIndex = objCsrsRowInsertingEventArgs.ModelIndex;
            WebFrameSpacing frame = objCsrsRowInsertingEventArgs.DataRow as WebFrameSpacing;
            // The subscriptions of all three loop members of the deleted row are removed before
            // the collection is edited.
            frame.WebSpacingLoopCount.RemoveSubscription();
            frame.WebLoopReguiredDWT.RemoveSubscription();
            frame.WebLoopOptionVessel.RemoveSubscription();
            // The table, the deleted row's index and the frame type are passed on, and
            // CopyAndEditDataOnDelete performs the remaining update for this table.
            CopyAndEditDataOnDelete(DeckTransverse, intModelIndex, FrameType.DeckTransverseFrame);
        }

        #endregion

        #region Upper Stool

        /// <summary>
        /// Same completion as for deck transverse, but neighbours are read from UpperStool: After
        /// uses UpperStool[index], Before uses UpperStool[index - 1] and does nothing at index 0.
        /// </summary>
        private void ExecuteInsertUpperStool(object p_objParameter)
        {
            // Skipped during paste and for a missing or empty table.
            if (CellEditValidationMode != "Paste" && UpperStool != null && UpperStool.Count != 0)
            {
                int intModelIndex;
                CsrsRowInsertingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowInsertingEventArgs;
                intModelIndex = objCsrsRowInsertingEventArgs.AssociatedIndex;
                if (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.After)
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                    objSpacing.WebSpacingLoopCount.WebLoopOptionNumber =
                        UpperStool[intModelIndex].WebLoopReguiredDWT.CalculateMaximumIterationAllowed();
                    objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                }

                if ((intModelIndex > 0) && (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.Before))
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                    objSpacing.WebSpacingLoopCount.WebLoopOptionNumber =
                        UpperStool[intModelIndex - 1].WebLoopReguiredDWT.CalculateMaximumIterationAllowed();
                    objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                }
            }
        }

        /// <summary>
        /// Adds one starting upper stool row only when the collection exists and is empty; option
        /// numbers start at 0 and the loop count is numeric.
        /// </summary>
        public void AddDefualtUpperStool()
        {
            if (UpperStool != null && UpperStool.Count == 0)
            {
                WebFrameSpacing objSpacing = new WebFrameSpacing();
                objSpacing.SetParentEntity(m_webFrameTableModel);
                objSpacing.WebLoopOptionVessel.WebLoopOptionNumber = 0;
                objSpacing.WebLoopReguiredDWT.WebLoopOptionNumber = 0;
                objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                UpperStool.Add(objSpacing);
            }
        }

        /// <summary>
        /// Deletes an upper stool row the same way as a deck transverse row, with a web frame rule
        /// check added.
        /// </summary>
        private void ExecuteDeleteUpperStool(object p_objParameter)
        {
            int intModelIndex;
            CsrsRowDeletingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowDeletingEventArgs;
            intModelIndex = objCsrsRowInsertingEventArgs.ModelIndex;
            WebFrameSpacing frame = objCsrsRowInsertingEventArgs.DataRow as WebFrameSpacing;
            frame.WebSpacingLoopCount.RemoveSubscription();
            frame.WebLoopReguiredDWT.RemoveSubscription();
            frame.WebLoopOptionVessel.RemoveSubscription();
            // The rule check runs after the row's subscriptions are removed and before
            // CopyAndEditDataOnDelete edits the table.
            new RuleHandler().CheckWebFrames();
            CopyAndEditDataOnDelete(UpperStool, intModelIndex, FrameType.UpperStoolFrame);
        }

        #endregion

        #region Lower Stool

        /// <summary>
        /// Completes a new lower stool row from LowerStool[index] for After, or LowerStool[index -
        /// 1] for Before when the index is above 0.
        /// </summary>
        private void ExecuteInsertLowerStool(object p_objParameter)
        {
            // Skipped during paste and for a missing or empty table.
            if (CellEditValidationMode != "Paste" && LowerStool != null && LowerStool.Count != 0)
            {
                int intModelIndex;
                CsrsRowInsertingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowInsertingEventArgs;
                intModelIndex = objCsrsRowInsertingEventArgs.AssociatedIndex;
                if (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.After)
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                    objSpacing.WebSpacingLoopCount.WebLoopOptionNumber =
                        LowerStool[intModelIndex].WebLoopReguiredDWT.CalculateMaximumIterationAllowed();
                    objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                }

                if ((intModelIndex > 0) && (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.Before))
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                    objSpacing.WebSpacingLoopCount.WebLoopOptionNumber =
                        LowerStool[intModelIndex - 1].WebLoopReguiredDWT.CalculateMaximumIterationAllowed();
                    objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                }
            }
        }

        /// <summary>
        /// Seeds an empty lower stool table with one row whose option numbers are 0 and whose loop
        /// count is numeric.
        /// </summary>
        public void AddDefualtLowerStool()
        {
            if (LowerStool != null && LowerStool.Count == 0)
            {
                WebFrameSpacing objSpacing = new WebFrameSpacing();
                objSpacing.SetParentEntity(m_webFrameTableModel);
                objSpacing.WebLoopOptionVessel.WebLoopOptionNumber = 0;
                objSpacing.WebLoopReguiredDWT.WebLoopOptionNumber = 0;
                objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                LowerStool.Add(objSpacing);
            }
        }

        /// <summary>
        /// Deletes a lower stool row: it unsubscribes the three loop members, runs the rule check,
        /// then passes the index on with FrameType.LowerStoolFrame.
        /// </summary>
        private void ExecuteDeleteLowerStool(object p_objParameter)
        {
            int intModelIndex;
            CsrsRowDeletingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowDeletingEventArgs;
            intModelIndex = objCsrsRowInsertingEventArgs.ModelIndex;
            WebFrameSpacing frame = objCsrsRowInsertingEventArgs.DataRow as WebFrameSpacing;
            frame.WebSpacingLoopCount.RemoveSubscription();
            frame.WebLoopReguiredDWT.RemoveSubscription();
            frame.WebLoopOptionVessel.RemoveSubscription();
            // Called before CopyAndEditDataOnDelete, so the check runs while the collection is
            // unchanged.
            new RuleHandler().CheckWebFrames();
            CopyAndEditDataOnDelete(LowerStool, intModelIndex, FrameType.LowerStoolFrame);
        }

        #endregion

        #region Aft- Fore deck

        /// <summary>
        /// Aft-fore deck rows only get their parent entity on insert; no neighbour's iteration
        /// count is copied and the loop count input type is not set.
        /// </summary>
        private void ExecuteInsertAftForeDeck(object p_objParameter)
        {
            // Skipped during paste and for a missing or empty table, like the other three
            // sections.
            if (CellEditValidationMode != "Paste" && AftForeDeck != null && AftForeDeck.Count != 0)
            {
                int intModelIndex;
                CsrsRowInsertingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowInsertingEventArgs;
                intModelIndex = objCsrsRowInsertingEventArgs.AssociatedIndex;
                if (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.After)
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                }

                // A Before insert at index 0 leaves the new row without a parent entity, since
                // neither branch matches.
                if ((intModelIndex > 0) && (objCsrsRowInsertingEventArgs.EnumInsert == EnumInsert.Before))
                {
                    WebFrameSpacing objSpacing = objCsrsRowInsertingEventArgs.DataItem as WebFrameSpacing;
                    objSpacing.SetParentEntity(m_webFrameTableModel);
                }
            }
        }

        /// <summary>
        /// Seeds an empty aft-fore deck table with one row; here, unlike on insert, the loop count
        /// is marked numeric.
        /// </summary>
        public void AddDefualtAftForeDeck()
        {
            if (AftForeDeck != null && AftForeDeck.Count == 0)
            {
                WebFrameSpacing objSpacing = new WebFrameSpacing();
                objSpacing.SetParentEntity(m_webFrameTableModel);
                objSpacing.WebLoopOptionVessel.WebLoopOptionNumber = 0;
                objSpacing.WebLoopReguiredDWT.WebLoopOptionNumber = 0;
                objSpacing.WebSpacingLoopCount.NaMeta = EnumInputType.Numeric;
                AftForeDeck.Add(objSpacing);
            }
        }

        /// <summary>
        /// Deletes an aft-fore deck row with the same unsubscribe, rule check and copy-and-edit
        /// order as the stool tables.
        /// </summary>
        private void ExecuteDeleteAftForeDeck(object p_objParameter)
        {
            int intModelIndex;
            CsrsRowDeletingEventArgs objCsrsRowInsertingEventArgs = p_objParameter as CsrsRowDeletingEventArgs;
            intModelIndex = objCsrsRowInsertingEventArgs.ModelIndex;
            WebFrameSpacing frame = objCsrsRowInsertingEventArgs.DataRow as WebFrameSpacing;
            frame.WebSpacingLoopCount.RemoveSubscription();
            frame.WebLoopReguiredDWT.RemoveSubscription();
            frame.WebLoopOptionVessel.RemoveSubscription();
            // The rule check runs before CopyAndEditDataOnDelete receives the row's index and
            // FrameType.AftForeDeckFrame.
            new RuleHandler().CheckWebFrames();
            CopyAndEditDataOnDelete(AftForeDeck, intModelIndex, FrameType.AftForeDeckFrame);
        }

        #endregion

        #endregion
    }
}
