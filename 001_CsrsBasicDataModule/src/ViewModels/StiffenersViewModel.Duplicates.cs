/*
 * Moves stiffener entries out of the Original collection and appends them to the Stiffeners list.
 * An entry is accepted only when Stiffeners is empty or every stiffener already in it starts with
 * the same name prefix. The prefix is the part before the first '-' plus the dash. An accepted
 * entry gets the next PID and has IsSelected and RibSpacing reset. Entries that fail stay in
 * PendingItems, which triggers the DuplicateStiffener validation message once the pass ends.
 * FilterDuplicateAndAppend handles the selected rows and then moves the grid selection to a
 * neighbouring Original record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Csrs.BasicDataModule.Views;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Infragistics.Windows.DataPresenter;
using Csrs.DataModelEntities.Model.Resources;

using Csrs.StiffenerLibrary;
using Microsoft.Practices.Prism.Commands;
using Infragistics.Windows.Editors.Events;
using Csrs.CustomControls;
using System.ComponentModel;
using Csrs.Modeler.Views;
using System.Windows.Media.Media3D;
using Infragistics.Windows.Editors;
using Csrs.DataModel.Entities;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Modularity;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {

        #region Remove Stiffeners If Duplication exist
        /// <summary>
        /// Runs the acceptance pass over every Original entry that has a non-empty name.
        /// </summary>
        private void RemoveDuplicateStiff()
        {
            if (this.Stiffeners.Count > 0)
            {
                IEnumerable<StiffenersModel> element = null;
                foreach (StiffenersModel item in this.Stiffeners)
                {
                    element = this.Original.Where(e => e.Name.ToString().StartsWith(item.Name.ToString().Split('-').GetValue(0) + "-"));
                }
                List<StiffenersModel> lists = element.ToList(); 
            }

            List<StiffenersModel> objectsss = this.Original.Where(e => !string.IsNullOrEmpty(e.Name.ToString())).ToList();
            if (objectsss != null)
            {
                // Every candidate is marked pending first. Each accepted one is taken out again
                // inside the loop, so whatever is left counts as rejected.
                this.PendingItems.AddRange(objectsss);
            }

            #region 
            // The loop walks the separate objectsss list rather than Original itself, so removing
            // accepted entries from Original does not disturb the enumeration.
            foreach (StiffenersModel item in objectsss)
            {
                 ObservableCollectionExtention<StiffenersModel> tmpCollection = new ObservableCollectionExtention<StiffenersModel>();
                // This collects the stiffeners that do not share the entry's prefix. For "T-100"
                // the prefix is "T-", and a name with no dash such as "FB" gives "FB-". With
                // Stiffeners {"T-90", "T-120"} the count is 0 and the entry is accepted. One
                // "L-50" in the list makes the count 1 and the entry stays pending.
                tmpCollection.AddRange(this.Stiffeners.Where(x => !x.Name.ToString().StartsWith(item.Name.ToString().Split('-').GetValue(0) + "-")));
                if (tmpCollection.Count == 0)
                {
                    // The reference step runs before the entry is added, so the PMA being moved is
                    // not among the same-named stiffeners it searches.
                    if (item.ProfileType.Value == StiffenerProfileType.PMA)
                    { 
                        PMA tmpPMA = item as PMA;
                        if (tmpPMA.StiffenerModelPMA.Count > 0)
                        {
                            this.SetWebStiffenerReference(tmpPMA);
                        }
                    }
                    // The PID is computed before Add, so the entry's own old PID never counts.
                    // Existing PIDs 1, 2 and 5 give 6, and an empty list starts at 1.
                    if (this.Stiffeners.Count != 0)
                        item.PID.Value = this.Stiffeners.Max(p => p.PID.Value) + 1;
                    else
                        item.PID.Value = 1;
                    item.IsSelected = false;
                    item.RibSpacing = 0;
                    this.Stiffeners.Add(item);
                    this.PendingItems.Remove(item);
                    this.Original.Remove(item);
                }
            }
            #endregion
            // The DuplicateStiffener message is raised when at least one entry was not added. The
            // pending list is then emptied for the next run.
            if (this.PendingItems.Count > 0)
            {
                this.NotifyModelValidationError("DuplicateStiffener");
                this.PendingItems.Clear();
            }
        }

        /// <summary>
        /// Runs the same acceptance pass over the grid's selected rows, then picks a new active
        /// record in Original.
        /// </summary>
        private void FilterDuplicateAndAppend()
        {
            int index = 0;
            // Each selected object is cast with as, so the pending list holds the raw selected
            // objects.
            List<object> elements = this.SelectedItems.Where(e => !string.IsNullOrEmpty((e as StiffenersModel).Name.ToString())).ToList();
            if (elements != null)
            {
                this.PendingItems.AddRange(elements);
            }
            foreach (StiffenersModel item in this.SelectedItems)
            {
                ObservableCollectionExtention<StiffenersModel> tmpCollection = new ObservableCollectionExtention<StiffenersModel>();
                tmpCollection.AddRange(this.Stiffeners.Where(x => !x.Name.ToString().StartsWith(item.Name.ToString().Split('-').GetValue(0) + "-")));
                if (tmpCollection.Count == 0)
                {
                    if (item.ProfileType.Value == StiffenerProfileType.PMA)
                    {
                        PMA tmpPMA = item as PMA;
                        if (tmpPMA.StiffenerModelPMA.Count > 0)
                        {
                            // PMA entries with web stiffeners first go through
                            // RemovedFromStiffenerList and then get their references queued.
                            this.RemovedFromStiffenerList(tmpPMA);
                            this.SetWebStiffenerReference(tmpPMA);
                        }
                    }
                    if (this.Stiffeners.Count != 0)
                        item.PID.Value = this.Stiffeners.Max(p => p.PID.Value) + 1;
                    else
                        item.PID.Value = 1;
                    item.IsSelected = false;
                    item.RibSpacing = 0;
                    this.Stiffeners.Add(item);
                    // The index is taken before Remove, so it is the slot the moved entry
                    // occupied. The record that followed it now sits in that slot. Only the last
                    // accepted entry's index is kept.
                    index = this.Original.IndexOf(item);
                    this.PendingItems.Remove(item);
                    this.Original.Remove(item);
                }
            }
            if (this.PendingItems.Count > 0)
            {
                this.NotifyModelValidationError("DuplicateStiffener");
                this.PendingItems.Clear();
            }

            List<object> tmpOBJ = new List<object>();
            // With Original [A, B, C], moving B leaves index 1 with a count of 2, so C, now at
            // index 1, becomes active.
            if (index != 0 && index < this.Original.Count())
            {
                this.ActiveRecords = null;
                if (tmpOBJ.Count > 0)
                {
                    tmpOBJ.Clear();
                }
                tmpOBJ.Add(index);
                this.ActiveRecords = tmpOBJ;
                this.SelectedItems.Clear();
                this.SelectedItems.Add(this.Original[index]);
               
            }
            else if (index == 0)
            {
                // Index 0 also covers the case where nothing was accepted, so the first record
                // becomes active when one exists.
                this.ActiveRecords = null;

                if (tmpOBJ.Count > 0)
                {
                    tmpOBJ.Clear();
                }
                tmpOBJ.Add(0);
                this.ActiveRecords = tmpOBJ;
                this.SelectedItems.Clear();
                if(this.Original.Count()>=1)
                    this.SelectedItems.Add(this.Original[index]);
                // When Original is now empty, a new grid row is started instead of selecting one.
                if (this.Original.Count == 0)
                {
                    gridRoot.AddNew();
                    return;
                }
            }
            else if(index == this.Original.Count())
            {
                // The moved entry was the last record. With [A, B, C], moving C gives index 2,
                // which equals the new count, so B at index 1 is selected.
                this.ActiveRecords = null;

                if (tmpOBJ.Count > 0)
                {
                    tmpOBJ.Clear();
                }
                tmpOBJ.Add(index - 1);
                this.ActiveRecords = tmpOBJ;
                this.SelectedItems.Clear(); 
                this.SelectedItems.Add(this.Original[index-1]);
            }
        }
        #endregion

        /// <summary>
        /// Queues the PID of each stiffener whose Name equals the PMA's and whose StiffenerName is
        /// empty.
        /// </summary>
        private void SetWebStiffenerReference(PMA _pma)
        {
            var avlItems = this.Stiffeners.Where(e => e.Name.Equals(_pma.Name) 
                                                  && string.IsNullOrEmpty(e.StiffenerName)).ToList();
            var stiffeners = avlItems.ToList();
            foreach (var item in stiffeners)
            {
                this.Queue(item.PID);
            }
        }
        private void AddWebStiffenersOfPMA(PMA _pma)
        {
            IEnumerable<StiffenerModelPMA> stiffenerModelPMA = null;
            stiffenerModelPMA = _pma.StiffenerModelPMA;
            // Pairs Original entries with the PMA's components by matching the entry's name text
            // to the component's StiffenerType text. The result is the Original entries.
            var joinResult = this.Original.Join(_pma.StiffenerModelPMA, tmp => tmp.Name.ToString(), tmp1 => tmp1.StiffenerType.ToString(), (tmp, tmp1) => tmp);
            // Distinct drops an entry matched by several components. ToList materialises the lazy
            // join, so removing from Original inside the loop is possible.
            foreach (var item in joinResult.Distinct().ToList())
            {
                ObservableCollectionExtention<StiffenersModel> tmpCollection = null; 
                tmpCollection = new ObservableCollectionExtention<StiffenersModel>();
                // Unlike the prefix check above, this requires an exact Name match with every
                // existing stiffener, or an empty list. Rejected entries are not tracked as
                // pending.
                tmpCollection.AddRange(this.Stiffeners.Where(x => !x.Name.Equals(item.Name)));
                if (tmpCollection.Count == 0)
                {
                    item.IsSelected = false;
                    item.RibSpacing = 0;
                    if (this.Stiffeners.Count == 0)
                    {
                        item.PID.Value = 1;
                    }
                    else
                    {
                        item.PID.Value = this.Stiffeners.Max(p => p.PID.Value) + 1;
                    }
                    this.Stiffeners.Add(item);
                    this.Original.Remove(item);
                }
            }
        }
    }
}
