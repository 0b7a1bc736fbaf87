/*
 * Resets the stiffener editor whenever a profile type is selected, then sets up the grids and
 * lists that type needs. LoadBitmapForType clears the profile collections, the access flags and
 * DataObject, and picks the input image from the selected type. It then branches. User-defined
 * types get one description row in StiffenerProfileCollection. Multi-section gets a numbered flat
 * bar row, a "No Stiffener" web entry and a combo list. Custom multi-section gets a PMA row and
 * its own combo list. Other types only retype EditedStiffenersData. descriptionTable_ItemChanged
 * puts back a flat bar row's original description when it is set to null.
 */
namespace Csrs.BasicDataModule.ViewModels
{
    #region Namespaces
    using Csrs.Common.StructuralObjects;
    using Csrs.Common.Base;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Common;
    using DataModel.Entities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModelEntities.Model.Resources;
    using Infragistics.Windows.WindowsControls;
    using Microsoft.Practices.Prism.Commands;
    #endregion
    /// <summary>
    /// ViewModel for Stiffeners.
    /// </summary>
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Methods

        #region Private Methods
        /// <summary>
        /// Used to Load the Bitmap Image for the stiffener,based on its type
        /// </summary>
        private void LoadBitmapForType()
        {
            ToolTipElementId = 1;

            // Clear StiffenerProfileCollection associated to Aggregator Tree Node
            StiffenerProfileCollection.Clear();
            // A fresh StiffenersModel replaces DataObject, so values from the type selected before
            // are not kept.
            DataObject = App.Model.CreateResource<StiffenersModel>();

            // Clear all Flags for Access.
            Stiff = true;
            PMADummyStiffeners = false;
            m_pmaCheckForDistance = true;

            //Clear all Profile Collection
            FlatBarCollection.Clear();
            PMAStiffenerCollection.Clear();
            AngleBarCollection.Clear();
            dummyTableProperties.Clear();
            ChannelBarCollection.Clear();

            // Single FB DescriptionTable
            SingleBarCollection.Clear();

            // Clear MultiStiffener Collection
            WebStiffenerCollection.Clear();

            // Clear MultiStiffener Model Collection
            m_MultiStiffenerModel.StiffenerCollectionMS.Clear();
            m_MultiStiffenerModel.WebStiffenerCollection.Clear();

            FlatBarAccess = false;
            AngleBarAccess = false;
            ChannelBarAccess = false;
            // The path is built from the enum name, so selecting UserDefined gives
            // "/Csrs.BasicDataModule;component/Images/UserDefinedInput.png".
            ImageName = "/Csrs.BasicDataModule;component/Images/" + SelectedStiffType + "Input.png";

            // UserDefined shows the stiffener panel without the hull part, and UserDefinedHull
            // shows both. CustomMultiSection shows the dynamic grid instead and enables flat and
            // channel bar access.
            if (SelectedStiffType == StiffenerProfileType.UserDefined)
            {
                IsStiffenerVisible = true;
                IsHullStiffenerVisible = false;
            }
            else if (SelectedStiffType == StiffenerProfileType.UserDefinedHull)
            {
                IsStiffenerVisible = true;
                IsHullStiffenerVisible = true;
            }
            else if (SelectedStiffType == StiffenerProfileType.CustomMultiSection)
            {
                IsCustomMultiSectionDynamicGridPanelVisible = true;
                IsStiffenerVisible = false;
                FlatBarAccess = true;
                ChannelBarAccess = true;
            }

            // Both user-defined types return early after adding their single row, so the
            // multi-section branches below never run for them.
            if (SelectedStiffType == StiffenerProfileType.UserDefined || SelectedStiffType == StiffenerProfileType.UserDefinedHull)
            {
                IsCustomMultiSectionDynamicGridPanelVisible = false;
                StiffenersModel descriptionTable = App.Model.CreateResource<StiffenersModel>();

                // Synchronization is turned off while the new row's fields are filled and turned
                // back on only after the row is added to the collection.
                descriptionTable.DataSynchronizeReq = false;
                descriptionTable.ResourceType.Value = ResourceType.UserDefined;
                descriptionTable.ProfileType.Value = SelectedStiffType;
                descriptionTable.StiffenerProfileTypeList.Value = "User Defined";
                descriptionTable.StiffenerProfileTypeName.Value = SelectedStiffType.ToString();
                descriptionTable.SelectedCountry.Value = EnumCountry.NoneCountry;

                // Monitor the item changed events on collection
                StiffenerProfileCollection.ItemChanged += UserDefinedCollection_ItemChanged;

                // Add stiffener to the collection.
                StiffenerProfileCollection.Add(descriptionTable);
                descriptionTable.DataSynchronizeReq = true;
                return;
            }

            // The access flag and image are set again here, which overrides the flags set before
            // for this type: angle bar access is on and flat bar access is off.
            if (SelectedStiffType == StiffenerProfileType.MultiSection)
            {
                FlatBarAccess = false;
                IsStiffenerVisible = false;
                IsHullStiffenerVisible = false;
                AngleBarAccess = true;
                ImageName = "/Csrs.BasicDataModule;component/Images/" + SelectedStiffType + "Input.png";
                this.HideSectionButton = false;

                StiffenersModel descriptionTable = App.Model.CreateResource<StiffenersModel>();

                // The new row gets the next free number among existing "MultiSection #n"
                // descriptions. Each description is split on '#', and the text after the first '#'
                // is parsed. For example, "MultiSection #1" and "MultiSection #3" give 1 and 3, so
                // the maximum is 3 and the new row is "MultiSection #4".
                int index = 0;
                List<int> list = new List<int>();
                string[] stiffenerArray = new string[4];
                char[] separator = new char[] { '#' };

                foreach (StiffenersModel stiffModel in StiffenersCollection.Where(p => p.StiffenerDescription.Value.Contains("MultiSection #")))
                {
                    stiffenerArray = stiffModel.StiffenerDescription.Value.Split(separator);

                    // Descriptions whose text after '#' is not an integer are skipped, so they do
                    // not affect the numbering.
                    bool result = Int32.TryParse(stiffenerArray[1].ToString(), out index);
                    if (result)
                    {
                        list.Add(Int32.Parse(stiffenerArray[1]));
                    }
                }

                int maxvalue = 0;
                // With no numbered multi-sections, Max is not called on the empty list. The
                // maximum stays 0 and the first row becomes "MultiSection #1".
                if (list.Count < 1)
                {
                    maxvalue = 0;
                }
                else
                {
                    maxvalue = list.Max();
                }

                descriptionTable.StiffenerDescription.Value = "MultiSection #" + (maxvalue + 1).ToString();
                // The description row itself is typed UserDefined. The MultiSection type is set on
                // m_MultiStiffenerModel below.
                descriptionTable.ProfileType.Value = StiffenerProfileType.UserDefined;

                // Monitor the item changed events on collection
                FlatBarCollection.ItemChanged += descriptionTable_ItemChanged;

                // Bind to Descriptioon Table
                FlatBarCollection.Add(descriptionTable);
                m_MultiStiffenerModel.StiffenerCollectionMS.CollectionChanged += MultiStiffenerModel_CollectionChanged;

                StiffenerModelMS webEntity = App.Model.CreateResource<StiffenerModelMS>();
                descriptionTable.StiffenerDescription.Value = FlatBarCollection[0].StiffenerDescription.Value;

                m_MultiStiffenerModel.SelectedCountry.Value = EnumCountry.NoneCountry;
                m_MultiStiffenerModel.StiffenerProfileTypeList.Value = "USERDEF";
                // The same descriptionTable object is held both in FlatBarCollection and in the
                // multi-stiffener model's WebStiffenerCollection.
                m_MultiStiffenerModel.WebStiffenerCollection.Add(descriptionTable);
                m_MultiStiffenerModel.WebStiffenerCollection.ItemChanged += FlatBarCollection_ItemChanged;

                // The first web entry starts as "No Stiffener", which matches the first combo
                // entry added below.
                webEntity.Type.Value = "No Stiffener";
                m_MultiStiffenerModel.StiffenerCollectionMS.Add(webEntity);
                m_MultiStiffenerModel.ProfileType.Value = StiffenerProfileType.MultiSection;

                m_MultiStiffenerModel.StiffenerCollectionMS.ItemChanged += WebStiffenerCollection_ItemChanged;
                // The combo list is rebuilt from scratch. "No Stiffener" comes first with no
                // Value. Then each existing stiffener that is neither MultiSection nor
                // CustomMultiSection is added, keyed by its description, with its weight as text.
                // A multi-section therefore cannot pick another multi-section as a web stiffener.
                MSStiffenerComboCollection.Clear();
                ObservableCollection<ComboValues> comboValue = MSStiffenerComboCollection;
                ComboValues values = App.Model.CreateResource<ComboValues>();
                values.Key = "No Stiffener";
                comboValue.Add(values);

                foreach (StiffenersModel stiffener in StiffenersCollection.Where(p => p.ProfileType.Value != StiffenerProfileType.MultiSection && p.ProfileType.Value != StiffenerProfileType.CustomMultiSection))
                {
                    ObservableCollection<ComboValues> comboValues = MSStiffenerComboCollection;
                    ComboValues values1 = App.Model.CreateResource<ComboValues>();
                    values1.Key = stiffener.StiffenerDescription.Value;
                    values1.Value = stiffener.Weight.Value.ToString();
                    comboValues.Add(values1);
                }
            }
            else if (SelectedStiffType == StiffenerProfileType.CustomMultiSection)
            {
                // The custom type is written straight onto EditedStiffenersData. This branch does
                // not switch synchronization off first.
                EditedStiffenersData.ProfileType.Value = StiffenerProfileType.CustomMultiSection;
                StiffenersModel customMultiSectionDescriptionTable = App.Model.CreateResource<StiffenersModel>();

                // The PMA description is always "PMA #1". It is not numbered from existing
                // stiffeners the way multi-section rows are.
                customMultiSectionDescriptionTable.StiffenerDescription.Value = "PMA #1";

                dummyTableProperties.ItemChanged += dummyTablePropertiesDescription_ItemChanged;
                dummyTableProperties.Add(customMultiSectionDescriptionTable);

                StiffenerModelPMA webEntity = App.Model.CreateResource<StiffenerModelPMA>();

                // The PMA collection's handlers are attached before the first entry is added.
                PMAStiffenerCollection.CollectionChanged += PMAStiffCollection_CollectionChanged;
                PMAStiffenerCollection.ItemChanged += PMACollection_ItemChanged;
                PMAStiffenerCollection.Add(webEntity);

                // The first PMA entry defaults to "No Stiffener", which matches the first entry of
                // the PMA combo list built next.
                PMAStiffenerCollection[0].Type.Value = "No Stiffener";

                PMAStiffenerComboCollection.Clear();
                ObservableCollection<ComboValues> comboValue = PMAStiffenerComboCollection;
                ComboValues values = App.Model.CreateResource<ComboValues>();
                values.Key = "No Stiffener";
                comboValue.Add(values);

                // This uses the same filter as the multi-section combo list, so only
                // single-profile stiffeners can be chosen as PMA web stiffeners.
                foreach (StiffenersModel stiffener in StiffenersCollection)
                {
                    if (stiffener.ProfileType.Value != StiffenerProfileType.CustomMultiSection && stiffener.ProfileType.Value != StiffenerProfileType.MultiSection)
                    {
                        ObservableCollection<ComboValues> comboValues = PMAStiffenerComboCollection;
                        ComboValues values1 = App.Model.CreateResource<ComboValues>();
                        values1.Key = stiffener.StiffenerDescription.Value;
                        values1.Value = stiffener.Weight.Value.ToString();
                        comboValues.Add(values1);
                    }
                }
            }
            else
            {
                // All remaining profile types keep no extra rows. Only EditedStiffenersData is
                // retyped and its country reset, with synchronization off during the change.
                FlatBarAccess = false;
                ChannelBarAccess = false;
                IsCustomMultiSectionDynamicGridPanelVisible = false;
                ImageName = "/Csrs.BasicDataModule;component/Images/" + SelectedStiffType + "Input.png";

                EditedStiffenersData.DataSynchronizeReq = false;
                EditedStiffenersData.ProfileType.Value = SelectedStiffType;
                EditedStiffenersData.SelectedCountry.Value = EnumCountry.NoneCountry;
                EditedStiffenersData.DataSynchronizeReq = true;
                IsStiffenerVisible = false;
            }
        }

        /// <summary>
        /// Used to Remove the Existing Stiffener Entity, which is Used to Add the New one Essentially While Loading XML
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Description has changed(Add,Delete,Update) in the collection</param>
        private void descriptionTable_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // The event index is used directly as the position in FlatBarCollection. This handler
            // is attached only to that collection.
            StiffenersModel currentEntity = FlatBarCollection[e.Index];
            // Clearing the description cell puts back its OriginalValue, so a flat bar row's
            // description is never left null.
            if (currentEntity.StiffenerDescription.Value == null)
            {
                currentEntity.StiffenerDescription.Value = currentEntity.StiffenerDescription.OriginalValue;
            }
        }
        #endregion
        #endregion
    }
}
