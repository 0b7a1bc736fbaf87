/*
 * Handles the row commands and collection events of the compartment grid, plus the content-type
 * lists its combo boxes offer. All of them work on the shared
 * m_compartmentInformationModel.CompartmentInformationCollection. After a row is inserted or
 * deleted, the rows numbered after it copy CompartmentGroup into their StagedTankGroupDataModel,
 * drop the sloshing-check flag and are passed to RefreshCompartmentGroup. Deletion reports the
 * removed compartment and its 3D points through OnCompartmentRemoved and OnPoint3DRemoved. The
 * collection-changed handler attaches each newly indexed row's staged model to
 * COG_PropertyChanged, then fills and validates that row.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Csrs.DataModel.Entities;
using System.Collections.ObjectModel;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Command Delegates
        /// <summary>
        /// Updates the compartments that follow a row inserted in the <see cref="CompartmentInformation"/> grid.
        /// </summary>
        /// <param name="p_objParameter">The parameter object that is passed to this command- This holds the details of the row that is being inserted.</param>
        private void ExecuteInserted(object p_objParameter)
        {
            CsrsRowInsertingEventArgs e = p_objParameter as CsrsRowInsertingEventArgs;
            int index = e.ItemIndex;
            // Keeps the rows that have a frame table name, whose content is not Void, or whose
            // compartment type is not Other; only these are considered for renumbering.
            List<CompartmentInformation> rest = ((IEnumerable<CompartmentInformation>)m_compartmentInformationModel.CompartmentInformationCollection)
                .Where<CompartmentInformation>(p => p.FrameTableEntry.Name != null || p.FrameTableEntry.Name == string.Empty
                    || p.Content.ContentType != ContentType.Void || !(p.Compartment.CompartmentType == CompartmentType.Other))
                .ToList();

            // Skips the pass when the new row sits at the last index, since no rows follow it.
            // Example: with 5 rows and an insert at index 2, only rows with CompartmentValue 3 and
            // 4 are refreshed.
            if (index != ((Collection<CompartmentInformation>)m_compartmentInformationModel.CompartmentInformationCollection).Count - 1)
            {
                foreach (CompartmentInformation compartmentInfo in rest)
                {
                    // CompartmentValue is compared with the grid index, so rows numbered after the
                    // insert point are the ones whose group data may need refreshing.
                    if (compartmentInfo.CompartmentValue.Value > index)
                    {
                        compartmentInfo.StagedTankGroupDataModel.CompartmentGroup = compartmentInfo.CompartmentGroup;
                        compartmentInfo.IsSloshingCheckRequired = false;
                        this.RefreshCompartmentGroup(compartmentInfo);
                    }
                }
            }
        }
        /// <summary>
        /// Refreshes the rows numbered from the deleted index onward, except those in the deleted
        /// row's group, then restores group names and defaults.
        /// </summary>
        private void ExecuteDeleted(object p_objParameter)
        {
            CsrsRowDeletingEventArgs e = p_objParameter as CsrsRowDeletingEventArgs;            
            List<int> modifiedGroup = new List<int>();
            // Holds only the deleted row's group value, so rows in that same group are left out of
            // the refresh below.
            modifiedGroup.Add((e.RowData as CompartmentInformation).Group.GroupValue);
            // The refresh pass is skipped when ItemIndex equals the current row count. Example:
            // with 4 rows left and ItemIndex 4, nothing is refreshed.
            if (e.ItemIndex != ((Collection<CompartmentInformation>)m_compartmentInformationModel.CompartmentInformationCollection).Count)
            {
                foreach (CompartmentInformation item in (Collection<CompartmentInformation>)m_compartmentInformationModel.CompartmentInformationCollection)
                {
                    if (item.CompartmentValue.Value >= e.ItemIndex && !(modifiedGroup.Contains(item.Group.GroupValue)))
                    {
                        item.StagedTankGroupDataModel.CompartmentGroup = item.CompartmentGroup;
                        item.IsSloshingCheckRequired = false;
                        this.RefreshCompartmentGroup(item);
                    }
                    
                }
            }

            foreach (CompartmentInformation compartmentInfo in (Collection<CompartmentInformation>)m_compartmentInformationModel.CompartmentInformationCollection)
            {
                // Rows tied to a configurable frame table always take their group name from the
                // frame table entry, whatever group the refresh set.
                if (compartmentInfo.FrameTableEntry.IsConfigurableFrameTableFlag)
                {
                    compartmentInfo.CompartmentGroup = compartmentInfo.FrameTableEntry.GroupName;
                }
            }
            // With no rows left, the selection, description and group text fall back to their
            // start values.
            if (((Collection<CompartmentInformation>)m_compartmentInformationModel.CompartmentInformationCollection).Count == 0)
            {
                this.SelectedIndex = 0;
                this.CompartmentDescription = "Tank top table";
                this.CompGroup = "Sloshing Data";
            }

        }
        private void ExecuteDelete(object p_objParameter)
        {
            CsrsRowDeletingEventArgs e = p_objParameter as CsrsRowDeletingEventArgs;
            CompartmentInformation compInfo = e.RowData as CompartmentInformation;
            // A compartment with a positive RecomputeBaseLightShipLCG is used in modeling, so it
            // stays in place: a message is shown and neither removal notice is raised.
            if (compInfo.RecomputeBaseLightShipLCG > 0)
            {
                e.Cancel = false;
                m_dialogService.ShowMessage("Compartment Information", "Compartment(s) used in Modeling cannot be deleted",
                 MessageBoxButton.OK, MessageBoxImage.Information, null);
                return;
            }
            this.OnCompartmentRemoved(compInfo);
            // Each 3D point of the removed compartment is reported on its own, after the
            // compartment itself.
            foreach (Point3D point3D in (Collection<Point3D>)compInfo.Points3D)
            {
                this.OnPoint3DRemoved(point3D);
            }
        }

        private void CanExecuteDelete(object p_objParameter)
        {
        }

        private void CanExecuteDeleteThreeDPoints(object p_objParameter)
        {
            CsrsRowDeletingEventArgs e = p_objParameter as CsrsRowDeletingEventArgs;
            // Rows at index 0 to 3 only get Cancel set to false here.
            if (e.ItemIndex <= 3)
            {
                e.Cancel = false;
            }

        }

        private void ExecuteDeleteThreeDPoints(object p_objParameter)
        {
            CsrsRowDeletingEventArgs e = p_objParameter as CsrsRowDeletingEventArgs;
            // Rows at index 0 to 3 raise no removal notice; only rows from index 4 on are reported
            // through OnPoint3DRemoved with their Point3D.
            if (e.ItemIndex <= 3)
            {
                e.Cancel = false;
            }
            else
            {
                Point3D threeDPoints = e.RowData as Point3D;
                this.OnPoint3DRemoved(threeDPoints);
            }
        }
        #endregion
        private void ExecuteReturnCommand(object param)
        {
            // Event subscriptions are dropped before leaving the view, so no handlers stay
            // attached while the navigation happens.
            UnSubscribe();
            ClearEvents();
            // In upgrade mode no cargo hold data is written back, and no navigation or close
            // happens below.
            if (!m_compartmentInformationModel.IsUpgrade)
            {
                UpdateCargoHoldInformation();
            }
            if (m_currentNavContext != null)
            {
                if (!m_compartmentInformationModel.IsUpgrade)
                {
                    if (m_currentNavContext.Parameters.ContainsKey("CompartmentValue"))
                    {
                        List<object> selectedContext =
                                                      m_currentNavContext.Parameters["CompartmentValue"]
                                                      as List<object>;
                        // The stored list of compartment values is reduced to its last entry
                        // before it goes back into the URL parameters. The list must be non-empty,
                        // because Last throws on an empty sequence.
                        m_currentNavContext.Parameters["CompartmentValue"] = selectedContext.Last();
                    }
                    m_navMediator.Navigate(m_currentNavContext.Source, m_currentNavContext.Target, CsrsNavigationContext.GetNavigateUrl("BasicDataModule", "CompartmentInformationView", m_currentNavContext.Parameters));
                    CloseCommandExecute();
                }
                
            }
        }
        #region Private functions
        /// <summary>
        /// To Prepare Content types for Combo box.
        /// </summary>
        private void PrepareContentType()
        {
            // This empty list is replaced on the next line by the helper's result.
            this.ContentTypes = new List<KeyValuePair<CompartmentType, string>>(); 
            ContentTypes = Helper.GetContenetTypes(this);
            // Containers, general cargo ships and non-legacy bulk carriers drop the first content
            // type when the bulkhead model has no cargo holds.
            if (m_bulkheadFrameTableModel != null && (ModelManager.GetShipParameter().TypeOfShip == ShipType.Container
                || ModelManager.GetShipParameter().TypeOfShip == ShipType.GeneralCargo ||
                (ModelManager.GetShipParameter().TypeOfShip == ShipType.BulkCarrier && m_bulkheadFrameTableModel.BHDFT.BHDFrameType != BHDFrameType.LegacyIACS2003_1998)))
            {
                if (((Collection<CargoHold>)m_bulkheadFrameTableModel.CargoHolds.Items).Count == 0)
                {
                    this.ContentTypes.RemoveAt(0);
                }
            }
            else if (m_bulkheadFrameTableModel != null && ModelManager.GetShipParameter().TypeOfShip == ShipType.BulkCarrier && m_bulkheadFrameTableModel.BHDFT.BHDFrameType == BHDFrameType.LegacyIACS2003_1998 &&
                ((Collection<CargoHold>)m_bulkheadFrameTableModel.BulkheadData.CargoHolds.Items).Count == 0 &&
                ((Collection<CargoHold>)m_bulkheadFrameTableModel.BulkheadData.BulkheadPtCollection.Items).Count == 0)
            {
                this.ContentTypes.RemoveAt(0);
            }

            // The three lists below are cut from ContentTypeList, not from ContentTypes, so
            // ContentTypeList needs at least 9 entries.
            CHContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>();
            for (int i = 0; i <= 1; i++)
            {
                CHContentTypeList.Add(this.ContentTypeList[i]);
            }
            CTContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>();
            // Takes entries 0 to 3, and the RemoveAt(1) below leaves entries 0, 2 and 3.
            for (int i = 0; i <= 3; i++)
            {
                CTContentTypeList.Add(this.ContentTypeList[i]);
            }
            CTContentTypeList.RemoveAt(1);
            OtherContentTypeList = new ObservableCollection<KeyValuePair<ContentType, string>>();
            // The Other list holds entries 3 to 8; entry 3 is shared with the CT list.
            for (int i = 3; i < 9; i++)
            {
                OtherContentTypeList.Add(this.ContentTypeList[i]);
            }
        }

        #endregion

        #region Event Handlers

        #region CompartmentInformation Collection Changed Event
        /// <summary>
        /// CompartmentInformation Collection Changed Event.
        /// </summary>
        void CompInfoColl_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Collection<CompartmentInformation> compartments = (Collection<CompartmentInformation>)m_compartmentInformationModel.CompartmentInformationCollection;

            // A non-negative NewStartingIndex means the change placed an item at a known index, so
            // that row's staged group model is prepared there.
            if (e.NewStartingIndex >= 0)
            {
                if ((compartments[e.NewStartingIndex]).StagedTankGroupDataModel == null)
                {
                    compartments[e.NewStartingIndex].StagedTankGroupDataModel = new StagedTankGroupDataModel();
                }
                (compartments[e.NewStartingIndex]).StagedTankGroupDataModel.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(COG_PropertyChanged);
                (compartments[e.NewStartingIndex]).StagedTankGroupDataModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(COG_PropertyChanged);
                (compartments[e.NewStartingIndex]).StagedTankGroupDataModel.ParentCompartment = compartments[e.NewStartingIndex];
                (compartments[e.NewStartingIndex]).StagedTankGroupDataModel.CompartmentGroup = compartments[e.NewStartingIndex].CompartmentGroup;
                // FillData and ValidateData run only after the staged model has its parent and
                // group, since both work from the row at that index.
                this.FillData(e.NewStartingIndex);
                ValidateData(e.NewStartingIndex);
            }
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                this.CompartmentInformationCollection_CollectionChanged(compartments[e.NewStartingIndex], e.Action);
            }
            // A removal is passed on only when its old index equals the new count, which means the
            // last row was removed; the first removed item is read from OldItems.
            if (e.Action == NotifyCollectionChangedAction.Remove && e.OldStartingIndex == compartments.Count)
            {
                this.CompartmentInformationCollection_CollectionChanged((e.OldItems.SyncRoot as object[])[0], e.Action);
            }

            #endregion
        }
        #endregion
    }
}
