/*
 * Handles a stiffener picked from the project library: it resets the editor state and sets
 * visibility and enablement flags from the last library entry's profile type and country. For
 * multi-stiffener (MS) entries, and for a PMA record passed to PMASelected, it reads the stored
 * bytes through m_SqlDbManager and decodes them into the matching model. It then rebuilds the
 * tables and combo lists that the property grids show. ProjectLibraryItemSelected calls
 * MultistiffenerSelected for MS entries; PMASelected is not called from here. Event handlers are
 * removed before they are added, so repeated selections do not stack subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.Interfaces;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Csrs.BasicDataModule.Views;
using Csrs.Stage2.Common;
using Csrs.Modeler;
using Infragistics.Windows.Ribbon;
using Button = System.Windows.Controls.Button;
using Csrs.DataModelEntities.Model;
using Csrs.StiffenerLibrary;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;

using Csrs.DataModelModule;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Class for StiffenersViewModel.
    /// </summary>
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// This method executes when an item is selected from project library.
        /// </summary>
        private void ProjectLibraryItemSelected()
        {
            // These four flags change even when the library is empty; everything after the count
            // check needs at least one entry.
            m_isStiffenerSelected = true;
            IsPMAIntermitentEnabled = false;
            SaveButtonIsEnabled = true;
            RemoveButtonIsEnabled = false;
            if (StiffenersLibrary.Count > 0)
            {
                ClearStiffenerBrowserDescription();
                PMA pmaSelected = null;
                // The most recently added library entry is the selection; the Count check above
                // ensures Last() has an element.
                var stiffenerModel = (StiffenersModel)StiffenersLibrary.Last();
                // PMA and MS profiles get NaN instead of a number, and every other profile type
                // starts at 530.
                if (stiffenerModel.ProfileType.Value == StiffenerProfileType.PMA || stiffenerModel.ProfileType.Value == StiffenerProfileType.MS)
                {
                    PMA_Intermittent = Double.NaN;
                }
                else
                {
                    PMA_Intermittent = 530;
                }

                if (stiffenerModel.ProfileType.Value == StiffenerProfileType.PMA)
                {
                    // The cast assumes an entry with the PMA profile type is a PMA instance; any
                    // other runtime type throws InvalidCastException.
                    pmaSelected = (PMA)StiffenersLibrary.Last();
                }

                CurrentStiffener = new StiffenersModel();

                m_btnSelected = "";
                btn_Stiffener = (bool)stiffenerModel.StiffnerPlacementSide;
                radBtnContent = "StiffSelected";
                isBtnCKChecked = false;
                isBtnLChecked = false;
                isBtnRChecked = false;

                // PMA entries hide the intermittent inputs and show the PMA picker loaded with
                // pmaSelected; all other types do the reverse.
                if (stiffenerModel.ProfileType.Value == StiffenerProfileType.PMA)
                {
                    PMArbInchVisibility = false;
                    PMA_IntermittentVisibility = false;
                    PMA_btn_Stiffener_PMAVisibility = true;
                    PMA_btn_Stiffener_MS = pmaSelected;
                }
                else
                {
                    PMArbInchVisibility = true;
                    PMA_IntermittentVisibility = true;
                    PMA_btn_Stiffener_PMAVisibility = false;
                }

                // Only Canada entries re-enable the intermittent field; for every other country it
                // stays false, as set at the start of the method.
                if ((EnumCountry)stiffenerModel.Country == EnumCountry.Canada)
                {
                    PMArbInchIsEnabled = true;
                    IsPMAIntermitentEnabled = true;
                }
                else
                {
                    PMArbInchIsEnabled = false;
                }

                // Only the Edit and Actual actions coming from the Project sender change anything
                // here; other combinations leave navigation and graphics untouched.
                if (action == "Edit" && m_sender == "Project")
                {
                    SaveButtonIsEnabled = true;
                    SetGlobalNavigation(stiffenerModel.ProfileType.Value, "Edit");
                }
                else if (action == "Actual" && m_sender == "Project")
                {
                    SaveButtonIsEnabled = true;
                    m_StiffGraphicsVisibility = true;
                    StiffenersGraphicsContent = m_unityContainer.Resolve<StiffenerGraphicsView>();
                }

                // MultistiffenerSelected then sets SaveButtonIsEnabled to false and
                // RemoveButtonIsEnabled to true, overriding the values set above for MS entries.
                if (stiffenerModel.ProfileType.Value == StiffenerProfileType.MS)
                {
                    MultistiffenerSelected();
                }

                // Removing a handler that was never added has no effect, so remove-then-add always
                // leaves exactly one subscription.
                StiffenerTablePropertiesDescription.ItemChanged -= dummyTablePropertiesDescription_ItemChanged;
                StiffenerTablePropertiesDescription.ItemChanged += dummyTablePropertiesDescription_ItemChanged;
                IsStiffnerSelectionChanged = true;
                // The table is disabled while its source is replaced and enabled again right
                // afterwards.
                PropertiesTemplateTable.IsEnabled = false;
                PropertiesTemplateTablePropertiesDescription = stiffenerModel;
                PropertiesTemplateTable.IsEnabled = true;

                ApplicationOne_StiffnerSelectionChanged();
                // The second selection-changed step runs for every profile type except PMA.
                if (stiffenerModel.ProfileType.Value != StiffenerProfileType.PMA)
                {
                    ApplicationTwo_StiffnerSelectionChanged();
                }
            }

        }

        /// <summary>
        /// Loads the saved PMA record from the database and rebuilds its stiffener table, its label
        /// choice list and the properties table from it. Each handler is removed before it is added,
        /// so repeated selections leave one of each on the collections.
        /// </summary>
        public void PMASelected(PMA _pMA)
        {
            m_pmaCheckForDistance = true;
            var stiff = m_SqlDbManager.GetStiffenerData(_pMA);
            // The decoded object is read with the as operator, so a result that is not a PMA gives
            // null at the AddRange and final Add lines and throws there.
            object decodedPma = m_SqlDbManager.DecodeStiffMSData(stiff, typeof(PMA));

            if (PMA_btn_Stiffener_MS_Table.Count > 0)
            {
                PMA_btn_Stiffener_MS_Table.Clear();
            }
            // Only rows with a positive distance and a real label are kept; for example, rows at
            // distances 0, 250 and 400, where the 400 row is labelled "No Stiffener", leave only
            // the 250 row.
            PMA_btn_Stiffener_MS_Table.AddRange((decodedPma as PMA).StiffenerModelPMA.Where(p => p.Distance.Value > 0 && p.Label.Value != "No Stiffener"));

            var pmaStiffenerNoStiff = new StiffenerModelPMA();
            // The placeholder is always created, but it is added only when filtering left nothing,
            // so the table never ends up empty.
            if (PMA_btn_Stiffener_MS_Table.Count == 0)
            {
                pmaStiffenerNoStiff.Label.Value = "No Stiffener";
                PMA_btn_Stiffener_MS_Table.Add(pmaStiffenerNoStiff);
            }

            // On the first call the fill above runs with no CollectionChanged handler attached; on
            // later calls the handler from the previous call is still attached during Clear and
            // AddRange.
            PMA_btn_Stiffener_MS_Table.CollectionChanged -= PMAStiffCollection_CollectionChanged;
            PMA_btn_Stiffener_MS_Table.CollectionChanged += PMAStiffCollection_CollectionChanged;
            StiffenerTablePropertiesDescription.ItemChanged -= dummyTablePropertiesDescription_ItemChanged;
            StiffenerTablePropertiesDescription.ItemChanged += dummyTablePropertiesDescription_ItemChanged;
            PMA_btn_Stiffener_MS_Table.ItemChanged -= PMACollection_ItemChanged;
            PMA_btn_Stiffener_MS_Table.ItemChanged += PMACollection_ItemChanged;
            //pma comboBox

            IDXProperties_itemsSource.Clear();
            // The combo starts with a keyless "No Stiffener" entry, followed by one entry per
            // non-MS, non-PMA dropdown item keyed by its Id; for example, Id 12 gives Key "12".
            var xlI = IDXProperties_itemsSource;
            var xl = new ComboValues();
            xl.Value = "No Stiffener";
            xlI.Add(xl);

            foreach (StiffenersModel listItem in DropDownDataCollection)
            {
                if (listItem.ProfileType.Value != StiffenerProfileType.MS && listItem.ProfileType.Value != StiffenerProfileType.PMA)
                {
                    var pmaI = IDXProperties_itemsSource;
                    var combo = new ComboValues();
                    combo.Value = listItem.Label.Value;
                    combo.Key = ((int)listItem.Id).ToString();
                    pmaI.Add(combo);
                }
            }

            //End PMA Combo

            StiffenerTablePropertiesDescription.Clear();
            // After this line the properties table holds exactly one item, the decoded PMA viewed
            // as a StiffenersModel.
            StiffenerTablePropertiesDescription.Add((StiffenersModel)(decodedPma as PMA));
        }

        /// <summary>
        /// This method executes when Multi stiffener is selected from project library.
        /// </summary>
        public void MultistiffenerSelected()
        {
            Height1DescriptionsCollection.ItemChanged -= descriptionTable_ItemChanged;
            Height1DescriptionsCollection.ItemChanged += descriptionTable_ItemChanged;
            m_MultiStiffenerModel.WebStiffenerCollection.CollectionChanged -= MultiStiffenerModel_CollectionChanged;
            m_MultiStiffenerModel.WebStiffenerCollection.CollectionChanged += MultiStiffenerModel_CollectionChanged;
            StiffenerTablePropertiesDescription.ItemChanged -= dummyTablePropertiesDescription_ItemChanged;
            StiffenerTablePropertiesDescription.ItemChanged += dummyTablePropertiesDescription_ItemChanged;
            m_MultiStiffenerModel.WebStiffenerCollection.ItemChanged -= WebStiffenerCollection_ItemChanged;
            m_MultiStiffenerModel.WebStiffenerCollection.ItemChanged += WebStiffenerCollection_ItemChanged;
            m_MultiStiffenerModel.FlatBarCollection.ItemChanged -= FlatBarCollection_ItemChanged;
            m_MultiStiffenerModel.FlatBarCollection.ItemChanged += FlatBarCollection_ItemChanged;

            SaveButtonIsEnabled = false;
            RemoveButtonIsEnabled = true;
            MultiStiffenerModel multiStiffener = new MultiStiffenerModel();
            // The last library entry is cast to MultiStiffenerModel, so this method expects
            // ProjectLibraryItemSelected to have confirmed the MS profile type.
            byte[] data = m_SqlDbManager.GetStiffenerData((MultiStiffenerModel)StiffenersLibrary.Last());
            // The static loading flag is true only while decoding runs; if DecodeStiffMSData
            // throws, nothing resets it.
            StiffenersViewModel.m_loadingMultiStiffnerData = true;
            var decodeMSData = m_SqlDbManager.DecodeStiffMSData(data, typeof(MultiStiffenerModel)) as MultiStiffenerModel;
            StiffenersViewModel.m_loadingMultiStiffnerData = false;
            // The instance created above is replaced here; a decode result that is not a
            // MultiStiffenerModel leaves null, and the loops below then throw.
            multiStiffener = decodeMSData;

            // The view is registered first so that the navigation request can resolve
            // MultiStiffenerView in PropertiesRegion.
            m_regionMgr.RegisterViewWithRegion("PropertiesRegion", typeof(MultiStiffenerView));
            RequestNavigate("PropertiesRegion", new Uri("MultiStiffenerView", UriKind.RelativeOrAbsolute));
            PropertiesViewContent = true;
            CurrentMultiStiffener.FlatBarCollection.Clear();
            CurrentMultiStiffener.StiffenerCollectionMS.Clear();
            Height1DescriptionsCollection.Clear();
            // Flat bars are copied only when both heights are nonzero; for example, Height1 100
            // with Height2 0 is dropped.
            foreach (var t in multiStiffener.FlatBarCollection.Where(p => p.Height1.Value != 0 && p.Height2.Value != 0))
            {
                CurrentMultiStiffener.FlatBarCollection.Add(t);
            }
            foreach (StiffenerModelMS ms in multiStiffener.StiffenerCollectionMS.Where(p => p.Label.Value != "No Stiffener"))
            {
                CurrentMultiStiffener.StiffenerCollectionMS.Add(ms);
            }

            // Each collection that is empty after filtering is filled with defaults: flat bars by
            // DefaultMultiStiffenerTable, stiffeners by DefaultViewTable.
            if (CurrentMultiStiffener.FlatBarCollection.Count<StiffenersModel>() < 1)
            {
                DefaultMultiStiffenerTable();
            }
            if (CurrentMultiStiffener.StiffenerCollectionMS.Count < 1)
            {
                DefaultViewTable();
            }

            // Height1DescriptionsCollection was cleared above, so First() is this new model, and
            // it carries the decoded multi-stiffener's label.
            var _stiffener = new StiffenersModel();
            Height1DescriptionsCollection.Add(_stiffener);
            Height1DescriptionsCollection.First().Label.Value = multiStiffener.Label.Value;

            // The Height1 combo is built the same way as the PMA combo: a keyless "No Stiffener"
            // entry, then one keyed entry per non-MS, non-PMA item.
            Height1Description.Clear();
            var xlItemSrc = Height1Description;
            var xl = new ComboValues();
            xl.Value = "No Stiffener";
            xlItemSrc.Add(xl);
            foreach (StiffenersModel li in DropDownDataCollection.Where(p => p.ProfileType.Value != StiffenerProfileType.MS && p.ProfileType.Value != StiffenerProfileType.PMA))
            {
                var xlItem = Height1Description;
                var xlVar = new ComboValues();
                xlVar.Value = li.Label.Value;
                xlVar.Key = ((int)li.Id).ToString();
                xlItem.Add(xlVar);
            }

        }
    }
}
