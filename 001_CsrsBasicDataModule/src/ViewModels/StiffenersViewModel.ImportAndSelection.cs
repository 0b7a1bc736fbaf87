/*
 * Runs part of the stiffener page's workflow. It builds profile description strings from the
 * current stiffener's dimensions, imports stiffener lists from .csrh2 or .csrh1 files, and
 * restores button, view and selection state. Import and retain both pass models through the SQLite
 * manager's GetByteArray and GetObjectByTypeQuery, with the static IsSeriliasingFromDBObject flag
 * raised only around the read-back call. m_importCancel marks whether an import is under way, and
 * m_PrevButton decides which view state SelectPreviousButton puts back after a cancelled or
 * rejected import.
 */
using Csrs.BasicDataModule.Views;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler.Views;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Mvvm;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// Stinffener page view model
    /// </summary>
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Methods

        /// <summary>
        /// Copies the given stiffener's tab titles and descriptions onto the first entry of
        /// Stiffeners, which must not be empty because First throws on an empty sequence. It then
        /// sends a byte-array round trip of the given model to ResetSitffenerModel.
        /// </summary>
        private void RetainDescriptionandValues(StiffenersModel _stiffener)
        {
            Stiffeners.First().TabProperties.InputTabPropertyTitleList = _stiffener.TabProperties.InputTabPropertyTitleList;
            Stiffeners.First().TabProperties.InputTabPropertyDescriptionList = _stiffener.TabProperties.InputTabPropertyDescriptionList;

            var arrayStiff = m_SqlDbManager.GetByteArray(_stiffener);

            SqliteDBManager.IsSeriliasingFromDBObject = true;
            var objStiffener = m_SqlDbManager.GetObjectByTypeQuery(arrayStiff, typeof(StiffenersModel)) as StiffenersModel;
            SqliteDBManager.IsSeriliasingFromDBObject = false;
            // The as-cast yields null if the read-back object is not a StiffenersModel, and that
            // null is passed on unchanged.
            ResetSitffenerModel(objStiffener);
        }

        /// <summary>
        /// Joins CurrentStiffener's dimension values with "x" or "+" and appends a profile suffix
        /// and extraDescription. Profile types with no case here, such as MultiStiffener, return
        /// null. For example, Flat with height 200 and thickness 12 gives "200x12 FB", and Angle
        /// with 300, 12, 100 and 15 gives "300x12+100x15 T".
        /// </summary>
        private string AddDescription(StiffenerProfileType sType, string extraDescription = "")
        {
            string description = null;
            switch (sType)
            {
                //Cee
                case StiffenerProfileType.Cee:
                    // Cee puts flange width before flange thickness, unlike the "+" formats below,
                    // which put thickness first.
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                    "x" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                    "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                    " IA" + extraDescription;
                    break;
                //ZedC
                case StiffenerProfileType.ZedC:
                // ZedC and ZedCL share one format that adds bulb height as a fourth dimension.
                case StiffenerProfileType.ZedCL:
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                    "x" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                    "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                    "x" + CurrentStiffener.InputBulbHeight.Value.ToString() +
                    " IA" + extraDescription;
                    break;
                //Flat
                case StiffenerProfileType.Flat:
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        " FB" + extraDescription;
                    break;
                //Angle
                case StiffenerProfileType.Angle:
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        "+" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                        "x" + CurrentStiffener.InputBulbHeight.Value.ToString() +
                        " T" + extraDescription;
                    break;
                //hat
                case StiffenerProfileType.Hat:
                    // Hat and CSection build the same string with " L2", so the description alone
                    // does not tell them apart.
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        "+" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                        "x" + CurrentStiffener.InputBulbHeight.Value.ToString() +
                        " L2" + extraDescription;
                    break;
                //JSection
                case StiffenerProfileType.JSection:
                    // JSection and ZSection likewise share the " L3" format.
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        "+" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                        "x" + CurrentStiffener.InputBulbHeight.Value.ToString() +
                        " L3" + extraDescription;
                    break;
                //CSection
                case StiffenerProfileType.CSection:
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        "+" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                        "x" + CurrentStiffener.InputBulbHeight.Value.ToString() +
                        " L2" + extraDescription;
                    break;
                case StiffenerProfileType.ZSection:
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        "+" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                        "x" + CurrentStiffener.InputBulbHeight.Value.ToString() +
                        " L3" + extraDescription;
                    break;
                //Bar
                case StiffenerProfileType.BulbFlat:
                    // BulbFlat uses only height and thickness, like Flat, but with the " BP"
                    // suffix.
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        " BP" + extraDescription;
                    break;
                //User-defined Z
                case StiffenerProfileType.UserDefinedZ:
                    description = CurrentStiffener.InputHeight.Value.ToString() +
                        "x" + CurrentStiffener.InputFlangeThickness.Value.ToString() +
                        "+" + CurrentStiffener.InputFlangeWidth.Value.ToString() +
                        "x" + CurrentStiffener.InputBulbHeight.Value.ToString() +
                        " PMA" + extraDescription;
                    break;
            }

            return description;
        }

        /// <summary>
        /// Opens a file dialog. On OK with a .csrh2 or .csrh1 file, it enters import mode and fills
        /// ImportedSstiffener. Any other extension shows a message and restores the previous button
        /// state, and so does cancelling the dialog, though without the message.
        /// </summary>
        private void ImportStiffeners()
        {
            var filter = new OpenFileDialog();
            // The dialog also offers all files, but any extension other than the two listed is
            // rejected below.
            filter.Filter = "csrh2 files (*.csrh2)|*.csrh2|csrh1 files (*.csrh1)|*.csrh1|All files (*.*)|*.*";
            string filePath;

            ObservableCollectionExtention < StiffenersModel > tempStiffeners = new ObservableCollectionExtention<StiffenersModel>();
            if (filter.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RefreshViewToken.Deregister();
                // The == comparison is case-sensitive, so ".CSRH2" takes the rejection branch.
                if (System.IO.Path.GetExtension(filter.FileName) == ".csrh2" || System.IO.Path.GetExtension(filter.FileName) == ".csrh1")
                {
                    filePath = filter.FileName;
                    if (String.IsNullOrEmpty(filePath))
                    {
                        DeActivateImportedMember();
                        m_importCancel = false;

                    }
                    else
                    {
                        // From here on, paths that do not reach the load leave the import state
                        // set, including a missing file or a null load result, and no message is
                        // shown.
                        m_importCancel = true;
                        m_isStiffenerSelected = false;
                        IsSaveEnabled = false;
                        IsInitialList = false;
                        PropertyVisualisation = "Import";
                        if (System.IO.File.Exists(filePath))
                        {
                            // Resets progress and clears the previous import and modification
                            // lists before loading, so a new import never mixes with old results.
                            ProgressValueImport = 0;

                            ModifiedStiffeners.Clear();
                            ImportedSstiffener.Clear();
                            NameApp = "";

                            // The loader is called once for the null test and again for the
                            // result, so the file is read twice.
                            if (CsrsRunner.LoadStiffenerResourceDB("StiffenerResource", filePath) != null)
                            {
                                var sqlitdbManager = CsrsRunner.SqlDBManager;
                                tempStiffeners = CsrsRunner.LoadStiffenerResourceDB("StiffenerResource", filePath);
                                // What goes into ImportedSstiffener is the collection read back
                                // from the byte array, not tempStiffeners itself.
                                var compressionArray = sqlitdbManager.GetByteArray(tempStiffeners);

                                SqliteDBManager.IsSeriliasingFromDBObject = true;
                                var objStiffenerResource = sqlitdbManager.GetObjectByTypeQuery(compressionArray, typeof(ObservableCollectionExtention<StiffenersModel>)) as ObservableCollectionExtention<StiffenersModel>;
                                SqliteDBManager.IsSeriliasingFromDBObject = false;

                                // Clears IsSelected so no imported item starts out selected.
                                foreach (var stiff in objStiffenerResource)
                                {
                                    stiff.IsSelected = false;
                                }
                                ImportedSstiffener.AddRange(objStiffenerResource);

                                return;
                            }

                        }
                    }


                }
                else
                {
                    DeActivateImportedMember();
                    // m_importCancel goes back to false on each path that abandons the import.
                    m_importCancel = false;

                    string message = Csrs.BasicDataModule.Properties.Resources.GE00246.ToString();
                    string caption = "CSR-H Prescritive Analysis-Confirmation Message";
                    m_DialogService.ShowDialog(caption, message, MessageBoxButton.OK, MessageBoxImage.Question);

                    SelectPreviousButton();
                    return;

                }
            }
            else
            {
                DeActivateImportedMember();
                m_importCancel = false;

                SelectPreviousButton();
            }
        }

        /// <summary>
        /// When a stiffener is selected and SelectedStiffenerIndex is not negative, SelectedIndices
        /// is reduced to that one index and handed back to SelectedItems. A negative index leaves
        /// the selection unchanged.
        /// </summary>
        private void CheckStiffenersSelection()
        {
            if (m_isStiffenerSelected)
            {
                int selectedIndex = 0;
                selectedIndex = SelectedStiffenerIndex;
                if (selectedIndex >= 0)
                {
                    SelectedItems = null;
                    if (SelectedIndices.Count > 0)
                    {
                        SelectedIndices.Clear();
                    }
                    SelectedIndices.Add(selectedIndex);
                    SelectedItems = SelectedIndices;
                }
            }
        }
        /// <summary>
        /// Restores flags and views for m_PrevButton "Master", "UsrDefined" or "". Any other value
        /// changes nothing.
        /// </summary>
        private void SelectPreviousButton()
        {
            if (m_PrevButton == "Master")
            {
                SaveVisibility = true;
                IsUserDefined = false;
                IsMaster = false;
                m_btnSelected = "Master";

                PropertyVisualisation = "Initialize";
                UpdatePropertyViews();
            }
            else if (m_PrevButton == "UsrDefined")
            {
                SaveVisibility = false;
                IsUserDefined = false;
                // In the user-defined state IsMaster is set to true, the reverse of the "Master"
                // branch.
                IsMaster = true;
                m_btnSelected = "UsrDefined";
                m_sender = "UsrDefined";

                PropertyVisualisation = "UsrDefined";
                UpdatePropertyViews();

                UpdateTabVisualisation(this.SelectedItem, "Input");
            }
            else if (m_PrevButton == "")
            {
                SaveVisibility = false;
                IsUserDefined = false;
                IsMaster = false;
                m_btnSelected = "";

                // SelectedStiffenerIndex must be a valid index into StiffenerItems here, otherwise
                // the indexer throws. Last then returns the item just added.
                SelectedItems.Add(StiffenerItems[SelectedStiffenerIndex]);
                var selectedItem = SelectedItems.Last();

                if (((StiffenersModel)selectedItem).InputStiffenerProfileType.Value == StiffenerProfileType.MultiStiffener)
                {
                    // The view is registered with PropertiesRegion before navigating, so the
                    // navigation can resolve "MultiStiffenerView".
                    m_regionMgr.RegisterViewWithRegion("PropertiesRegion", typeof(MultiStiffenerView));
                    NavigateToRegion("PropertiesRegion", new Uri("MultiStiffenerView", UriKind.RelativeOrAbsolute));
                }
                else if (((StiffenersModel)selectedItem).InputStiffenerProfileType.Value == StiffenerProfileType.UserDefinedZ)
                {
                    // For UserDefinedZ only flange height stays visible, while flange width and
                    // bulb height are hidden.
                    IsFlangeWidth = false;
                    IsBulbHeight = false;
                    IsFlangeHeight = true;
                }
                else
                {
                    PropertyVisualisation = "StiffSelected";
                }
            }
        }

        /// <summary>
        /// Clears the selection and enables both navigation buttons. When modified stiffeners
        /// exist, it removes the selected stiffener and re-adds through the method that matches the
        /// last modified stiffener's profile type.
        /// </summary>
        private void MasterLibraryItemSelected()
        {
            // Unlike ImportStiffeners, this method checks the token for null before deregistering.
            if (RefreshViewToken != null)
            {
                RefreshViewToken.Deregister();
            }
            SelectedItems.Clear();
            NextBtnEnable = true;
            BackBtnEnable = true;
            StiffenersModel lastModified = null;
            if (ModifiedStiffeners.Count() > 0)
            {
                // The cast throws if the last modified entry is not a StiffenersModel.
                lastModified = (StiffenersModel)ModifiedStiffeners.Last();
            }
            // The same Count > 0 test guards this branch, so lastModified is never null inside it.
            if (ImportedSstiffener != null && ModifiedStiffeners.Count() > 0)
            {
                RemoveSelectedStiffener();
                if (lastModified.InputStiffenerProfileType.Value == StiffenerProfileType.UserDefinedZ)
                {
                    AddMasterLibUserDefUserDefZ();
                }
                else if (lastModified.InputStiffenerProfileType.Value == StiffenerProfileType.MultiStiffener)
                {
                    AddMasterLibUserDefMultiStiff();
                }
                else
                {
                    AddMasterLibUserDef();
                }
            }
        }

        #endregion
    }
}
