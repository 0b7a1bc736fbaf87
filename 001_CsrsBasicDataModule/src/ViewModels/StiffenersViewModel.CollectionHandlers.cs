/*
 * Keeps the stiffener input grids valid while they are edited, and appends a fresh trailing row
 * when the last row is completed. Per-item handlers for the flat bar, web (MS) and PMA collections
 * check the edited row's properties, set or clear per-field error messages and flag the module or
 * task bar invalid. Whether a new row is added also depends on ErrorCollection being empty; for
 * PMA rows it also depends on m_pmaCheckForDistance, which persists between calls. The
 * collection-changed handlers share m_insertAtLast with the code that inserts rows: they fill
 * empty descriptions with "No Stiffener" once, then reset it.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <seealso cref="Csrs.Common.Base.BaseViewModel" />
    /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        private void FlatBarCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // ProfileType edits are ignored entirely: no validation and no row appending.
            if (e.PropertyName == "ProfileType")
            {
                return;
            }

            // e.Index is used directly as an index, so it must refer to an existing row of
            // StiffenerModelColl.
            if (m_MultiStiffenerModel.StiffenerModelColl.Count >= 1)
            {
                StiffenersModel pmaCollection = m_MultiStiffenerModel.StiffenerModelColl[e.Index];
                // A row counts as complete when Theta is below 360 and both TW and DW exceed
                // ZeroDot0; exactly 360 passes validation but does not count as complete.
                bool isStiffenerModelItem = (pmaCollection.Theta.Value < StiffenerConstants.ThreeHundredAndSixty && pmaCollection.TW.Value > RuleEngineConstants.ZeroDot0 && pmaCollection.DW.Value > RuleEngineConstants.ZeroDot0);

                // A new blank row is added only when the completed row is the last one and no
                // errors are pending, so the grid always ends in one empty row. This runs before
                // the property checks below, so it sees errors from earlier edits, not from this
                // one.
                if (isStiffenerModelItem && (e.Index == (m_MultiStiffenerModel.StiffenerModelColl.Count() - 1)) &&
                    ErrorCollection.Count == RuleEngineConstants.ZeroInt)
                {
                    StiffenersModel newItem = StiffenersModel.GetNewStiffenerFlat();
                    m_MultiStiffenerModel.StiffenerModelColl.Add(newItem);
                }

                if (e.PropertyName == "Theta")
                {
                    // The early returns below leave the error message set; the message is cleared
                    // only when a later edit of the same property passes.
                    if (pmaCollection.Theta.Value > StiffenerConstants.ThreeHundredAndSixty)
                    {
                        pmaCollection.Theta.SetErrorMessage("Value cannot exceed 360");
                        return;
                    }
                    pmaCollection.Theta.ClearErrorMessage();
                }

                if (e.PropertyName == "TW")
                {
                    if (pmaCollection.TW.Value == RuleEngineConstants.ZeroDot0 || pmaCollection.TW.Value == RuleEngineConstants.ZeroInt)
                    {
                        pmaCollection.TW.SetErrorMessage("Dimension TW is too small.Please enter input greater than 0.1mm");
                        return;
                    }
                    pmaCollection.TW.ClearErrorMessage();
                }

                if (e.PropertyName == "DW")
                {
                    if (pmaCollection.DW.Value == RuleEngineConstants.ZeroDot0 || pmaCollection.DW.Value == RuleEngineConstants.ZeroInt)
                    {
                        pmaCollection.DW.SetErrorMessage("Dimension DW is too small.Please enter input greater than 0 mm");
                        return;
                    }
                    pmaCollection.DW.ClearErrorMessage();
                }
            }
        }

        /// <summary>
        /// Every branch inside the loop returns, so only the first item decides the result. It is
        /// true when that item has TW or DW equal to 0, and false for an empty collection.
        /// </summary>
        private bool MultiStiffenerValidationFlat()
        {
            foreach (StiffenersModel item in m_MultiStiffenerModel.StiffenerModelColl)
            {
                if (item.TW.Value == 0 && item.DW.Value == 0)
                {
                    return true;
                }
                if ((item.TW.Value == 0))
                {
                    return true;
                }
                if ((item.DW.Value == 0))
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// As with the flat check, only the first item is examined. It is true when its Description
        /// is null or "No Stiffener", and false when the collection is empty.
        /// </summary>
        private bool MultiStiffenerValidationWeb()
        {
            foreach (StiffenerModelMS item in m_MultiStiffenerModel.StiffenerModelCollMS)
            {
                if (item.Description.Value == "No Stiffener")
                {
                    return true;
                }

                if ((item.Description.Value == null) || (item.Description.Value == "No Stiffener"))
                {
                    return true;
                }
                return false;
            }
            return false;
        }
        private void PMAStiffCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // m_insertAtLast is set elsewhere before rows are inserted. Here it turns the next
            // collection change into a one-off fill of null descriptions, and it is then reset
            // whether or not it was set.
            if (m_insertAtLast)
            {
                foreach (StiffenerModelPMA stiff in StiffenerModelColl.Where(p => p.Description.Value == null))
                {
                    stiff.Description.Value = "No Stiffener";
                }
            }
            m_insertAtLast = false;
        }

        private void MultiStiffenerModel_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (m_insertAtLast)
            {
                foreach (StiffenerModelMS stiff in MultiStiffenerModel.StiffenerModelCollMS.Where(p => p.Description.Value == null))
                {
                    stiff.Description.Value = "No Stiffener";
                }
            }
            m_insertAtLast = false;
        }

        /// <summary>
        /// Unlike the flat bar handler, validation failures do not return early, so the append and
        /// Reverse checks below still run after an error is set.
        /// </summary>
        private void WebStiffenerCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            string message = "Only non zero values can be entered";
            if (m_MultiStiffenerModel.StiffenerModelCollMS.Count >= 1)
            {
                StiffenerModelMS pmaCollection = m_MultiStiffenerModel.StiffenerModelCollMS[e.Index];
                if (e.PropertyName == "Theta")
                {
                    if (pmaCollection.Theta.Value > StiffenerConstants.ThreeHundredAndSixty)
                    {
                        pmaCollection.Theta.SetErrorMessage("Value cannot exceed 360");
                    }
                    else
                    {
                        pmaCollection.Theta.ClearErrorMessage();
                    }
                }
                if (e.PropertyName == "Description")
                {
                    if (pmaCollection.Description.Value == "No Stiffener")
                    {
                        pmaCollection.Description.SetErrorMessage(message);
                    }
                    else
                    {
                        pmaCollection.Description.ClearErrorMessage();
                    }
                }

                // "No Stiffener" marks a placeholder row. A web row is complete once it has a real
                // description and Theta below 360.
                bool isStiffenerModelItem = (pmaCollection.Theta.Value < StiffenerConstants.ThreeHundredAndSixty && pmaCollection.Description.Value != "No Stiffener");
                if (isStiffenerModelItem && (e.Index == (m_MultiStiffenerModel.StiffenerModelCollMS.Count() - 1)) &&
                    ErrorCollection.Count == RuleEngineConstants.ZeroInt)
                {
                    StiffenerModelMS newItem = StiffenerModelMS.GetNewStiffenerWeb();
                    // The appended row starts as a placeholder, so it fails the completeness test
                    // until the user picks a description.
                    newItem.Description.Value = "No Stiffener";
                    m_MultiStiffenerModel.StiffenerModelCollMS.Add(newItem);
                }

                if (e.PropertyName == "Reverse")
                {
                    // Reverse changes made after loading (DataSetLoadComplete false) mark the
                    // module task bar invalid so that the Input step is redone.
                    if (!DataSetLoadComplete)
                    {
                        SetModuleTaskBarInvalid();
                        AddTaskBarInfo(this.StructureID, "Input");
                    }
                }
            }
        }

        private void PMACollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // newItem is the current last row, not a new one. Last() throws on an empty
            // collection, so at least one row must exist.
            StiffenerModelPMA newItem = StiffenerModelColl.Last();
            StiffenerModelPMA pmaCollection = StiffenerModelColl[e.Index];

            if (e.PropertyName == "Distance" || e.PropertyName == "Description")
            {
                // When NoRulesPMAFrameNumber holds, the remaining checks are skipped and
                // m_pmaCheckForDistance is cleared, which blocks appending until a later edit
                // passes the distance checks.
                if (NoRulesPMAFrameNumber(pmaCollection))
                {
                    m_pmaCheckForDistance = false;
                    return;
                }
                if (pmaCollection.Distance.Value == RuleEngineConstants.ZeroDot0 &&
                     pmaCollection.Description.Value != "No Stiffener")
                {
                    pmaCollection.Distance.SetErrorMessage(GetApplicationResource("GE00237"));
                    SetDataSetModuleInvalid(this, GetApplicationResource("GE00237"));
                    m_pmaCheckForDistance = false;
                    return;
                }
                // The distance must be strictly less than the current stiffener's DW. For example,
                // with DW 300, a distance of 300 raises GE00238, while 250 clears the errors and
                // re-enables appending.
                if (CurrentStiffener.DW.Value <= pmaCollection.Distance.Value &&
                    pmaCollection.Description.Value != "No Stiffener")
                {
                    pmaCollection.Distance.SetErrorMessage(GetApplicationResource("GE00238"));
                    SetDataSetModuleInvalid(this, GetApplicationResource("GE00238"));
                    // This branch does not return, so Description, Orientation and Reverse
                    // handling below still run; the cleared flag alone prevents a new row.
                    m_pmaCheckForDistance = false;
                }
                else
                {
                    SetDataSetModuleInvalid(this, null);
                    pmaCollection.Distance.ClearErrorMessage();
                    CurrentStiffener.DW.ClearErrorMessage();
                    m_pmaCheckForDistance = true;
                }
            }
            if (e.PropertyName == "Description")
            {
                // Switching a row to the placeholder zeroes its distance and clears both errors,
                // so a placeholder never holds a distance error.
                if (pmaCollection.Description.Value == "No Stiffener")
                {
                    pmaCollection.Distance.Value = 0;
                    pmaCollection.Distance.ClearErrorMessage();
                    CurrentStiffener.DW.ClearErrorMessage();
                    m_pmaCheckForDistance = true;
                }
                else
                {
                    if (NoRulesPMAFrameNumber(pmaCollection))
                    {
                        m_pmaCheckForDistance = false;
                        return;
                    }
                }
            }
            if (e.PropertyName == "Orientation")
            {
                if (NoRulesPMAFrameNumber(pmaCollection))
                {
                    m_pmaCheckForDistance = false;
                    return;
                }
            }

            if (e.PropertyName == "Reverse" || e.PropertyName == "Effective")
            {
                if (!DataSetLoadComplete)
                {
                    SetModuleTaskBarInvalid();
                    AddTaskBarInfo(this.StructureID, "Input");
                }
            }
            // The append test looks at the last row rather than the edited one. It requires a
            // positive distance, a real description, IsARow false, no pending errors and a passing
            // distance check.
            bool isStiffenerModelItem = newItem.Distance.Value > RuleEngineConstants.ZeroDot0 && newItem.Description.Value != "No Stiffener" && !newItem.IsARow;
            StiffenerModelPMA addItem = new StiffenerModelPMA();
            if (isStiffenerModelItem && ErrorCollection.Count == RuleEngineConstants.ZeroInt && m_pmaCheckForDistance)
            {
                addItem.Description.Value = "No Stiffener";
                StiffenerModelColl.Add(addItem);
            }
        }

        /// <summary>
        /// The null-Orientation count does not depend on the loop item, so every pass takes the
        /// same branch. With more than one null orientation, the first qualifying row returns true
        /// after setting GE00239 on item1; otherwise the method returns false.
        /// </summary>
        private bool CheckOrientation(StiffenerModelPMA item1)
        {
            foreach (
                StiffenerModelPMA item in
                    StiffenerModelColl.Where(p => p.Distance.Value > RuleEngineConstants.ZeroDot0 && p.Description.Value != "No Stiffener"))
            {
                int count = StiffenerModelColl.Count(p => p.Orientation == null);
                if (count > 1)
                {
                    item1.Distance.SetErrorMessage(GetApplicationResource("GE00239"));
                    return true;
                }
                else
                {
                    m_pmaCheckForDistance = true;
                    // Only the GE00239 error is cleared, compared ordinally by text, so distance
                    // errors from other checks stay in place.
                    if (String.CompareOrdinal(item.Distance.ErrorMessage, GetApplicationResource("GE00239")) == 0)
                    {
                        item1.Distance.ClearErrorMessage();
                        item.Distance.ClearErrorMessage();
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Setstiffener resource info using in web stiffener.
        /// </summary>
        /// <param name="iResourceKeyID">The Resource KeyID</param>
        private void SetResourceInfoUsinginWebStiff(int iResourceKeyID)
        {
            // Only the first flat bar whose WebProfile equals the AngularIB description is
            // changed. Its ResourceKeyID is raised by one each call, so repeated calls keep
            // incrementing it.
            if (FlatBarCollection.Where(Stiff => Stiff.WebProfile == EnumDescriptionConverter.GetEnumDescription(MultiStiffenerSpecials.AngularIB)).Count() > 0)
            {
                StiffenersModel stif = FlatBarCollection.Where(Stiff => Stiff.WebProfile == EnumDescriptionConverter.GetEnumDescription(MultiStiffenerSpecials.AngularIB)).FirstOrDefault();
                int resourcestrKeyID = stif.ResourceKeyID;
                stif.ResourceKeyID = resourcestrKeyID + 1;
            }
        }
    }
}
