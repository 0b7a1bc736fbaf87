/*
 * Sets up the stiffener view model's collections, commands and default screen state, and handles
 * the grid's row insert and delete events. Initialize must run first: it creates the collections
 * and the model the handlers read, and it attaches the project stiffener collection held by the
 * resolved root object. The delete handlers get a row-deleting argument. The "can" variants only
 * ever clear its Cancel flag, and only when the one remaining row of the active profile type is
 * blank. The execute variants send a notification when every row of that type is selected. Both
 * insert handlers set Cancel on the inserting argument.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;

#endregion

namespace Csrs.BasicDataModule.ViewModels {
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged {
        private void Initialize() {
            m_WebStiffenrsUsageInfo = new Dictionary<int, int>();
            m_insertingStiff = new BaseCommand(ExecuteInsert);
            m_canInsertStiff = new BaseCommand(CanExecuteInsert);
            m_deletingStiff = new BaseCommand(ExecuteDelete);
            m_deletingStiffPlate = new BaseCommand(ExecuteDeleteMS);
            m_canDeletingStiff = new BaseCommand(CanExecuteDelete);
            m_canDeletingStiffPlate = new BaseCommand(CanExecuteDeleteMS);
            // The root object is resolved by the registered name "Root", and its file info
            // supplies the collection bound further down.
            var p_objParameter = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The null-coalescing assignments keep any instance that already exists, while the
            // lists assigned without it are rebuilt on every call.
            m_pMA = m_pMA ?? new PMA();
            StiffenerDesignDataModeList =
                StiffenerDesignDataModeList ?? new ObservableCollection<ComboValues>();
            StiffenerTypeDataList = CopyStiffenerTypeDataList();
            StiffenerMaterialList = StiffenerMaterialList ?? new ObservableCollection<ComboValues>();
            InternalApplication = m_unityContainer.Resolve<IInternalApplicationInterface>("StiffenerCalculatorAPI");

            IsFlag = true;
            ItemsMove = new DelegateCommand<object>(ExecuteItemsMoveCommand, CanExecuteItemsMoveCommand);
            ItemsLostFocus = new DelegateCommand<object>(ExecuteItemsLostFocus, CanExecuteItemsLostFocus);
            ButtonSelection = new DelegateCommand<object>(ExecuteButtonSelection, CanExecuteButtonSelection);
            RadioButtonSelection =
                new DelegateCommand<object>(ExecuteRadioButtonSelection, CanExecuteRadioButtonSelection);
            CurrentSelectedFlat = new ObservableCollection<object>();
            SelectedList = new ObservableCollection<string>();
            // These are separate collections, and only the first gets the ItemChanged handler, so
            // edits to the temp or backup copies raise nothing here.
            projectStiffenerCollection = CreateStiffener();
            projectStiffenerCollectionTemp = CreateStiffener();
            projectStiffenerCollection.ItemChanged += dummyTablePropertiesDescription_ItemChanged;
            projectStiffenerCollectionBackup = CreateStiffener();
            projectStiffenerMSCollection = CreateStiffenerMS();
            m_SelectedmultiStiffenersFlat = new ObservableCollection<object>();
            m_SelectedmultiStiffenersWeb = new ObservableCollection<object>();
            // The multi-stiffener model must have non-null flat and web lists, because the delete
            // handlers call Count() and enumerate them without null checks.
            m_MultiStiffenerModel = m_MultiStiffenerModel ?? new MultiStiffenerModel();
            m_MultiStiffenerModel.StiffenersFlat = m_MultiStiffenerModel.StiffenersFlat ?? CreateStiffener();
            m_MultiStiffenerModel.StiffenersWeb = m_MultiStiffenerModel.StiffenersWeb ?? CreateStiffenerMS();
            StiffenerDesignDataModeList1 = new ObservableCollection<object>();
            StiffenerDesignDataModeList2 = new ObservableCollection<object>();
            StiffenerTypeDataList1 = new ObservableCollection<object>();
            StiffenerTypeDataList2 = new ObservableCollection<object>();
            projectStiffenerCollectionLocalFlat = CreateStiffener();
            projectStiffenerCollectionLocalWeb = CreateStiffener();
            ProjectStiffenerCollection = CreateStiffener();
            this.PropertyChanged += StiffenersViewModel_PropertyChanged;
            m_SqlDbManager = SqliteDBManager.Instance;
            // This guarantees the current file info always holds a stiffener collection, creating
            // an empty one if it has none.
            if (CsrsFrameworkHelper.CurrentFileInfo.StiffenersModel == null) {
                CsrsFrameworkHelper.CurrentFileInfo.StiffenersModel = CreateStiffener();
            }

            ProjectStiffenerCollection = p_objParameter.PrFileInfo.StiffenersModel;
            // The handler is attached after the assignment above, so it listens to the root's
            // collection rather than the placeholder created earlier.
            ProjectStiffenerCollection.CollectionChanged += ProjectStiffenerCollection_CollectionChanged;

            NotifyPropertyChanged("Initialize");
            // The current and previous button selections both start at "Master", so the first
            // switch compares against a known value.
            m_btnSelected = "Master";
            m_PrevButton = "Master";
            m_StiffGraphicsVisibility = true;
            m_StiffMode = true;
            m_actual = false;
            RemarksTitle = "Edit";

            CheckSource = GetDefaultCheckSource();

            // A return command and the remarks box exist only when a navigation context is present
            // and allows returning. That context is stored for later use.
            if (m_navMediator.Context != null && m_navMediator.Context.CanReturn) {
                ReturnCommand = new DelegateCommand<object>(ExecuteReturnCommand);
                RemarksTextBoxVisibility = true;
                m_currentNavContext = m_navMediator.Context;
            }

            m_mandatoryFields = GetResourceString("MandatoryFields");
            StiffenerMaterialCatalog = CreateStiffenerMaterialCatalog();
            SelectedValuesList = new List<object>();
            SelectedValuesListTemp = new List<object>();
            mIsInsertJustPerformed = false;
        }

        private void ExecuteDeleteMS(object p_objParameter) {
            var deletingRow = p_objParameter as CsrsRowDeletingEventArgs;
            StiffenersModel lastSelectedStiffenerObject = null;
            if (CurrentSelectedFlat.Count() > 0) {
                // The cast assumes the last selected item is a StiffenersModel; any other element
                // type throws InvalidCastException.
                lastSelectedStiffenerObject = (StiffenersModel)CurrentSelectedFlat.Last();
                // The check fires when the last selected row is longitudinal and the web selection
                // count equals the web list count. For example, 3 selected of 3 web stiffeners
                // means all of them are selected.
                if (lastSelectedStiffenerObject.StiffenerProfileType ==
                    StiffenerProfileType.LongitudinalStiffener
                    && SelectedMultiStiffenersWeb.Count() == m_MultiStiffenerModel.StiffenersWeb.Count()) {
                    NotifyInsertSuccess();
                }
            }

            // This check is independent of the one above. If both the last selected row and the
            // view model's own profile type are longitudinal with all web rows selected,
            // NotifyInsertSuccess is called twice.
            if (StiffenerProfileType == StiffenerProfileType.LongitudinalStiffener
                && SelectedMultiStiffenersWeb.Count() == m_MultiStiffenerModel.StiffenersWeb.Count()) {
                NotifyInsertSuccess();
            }
        }

        private void CanExecuteDeleteMS(object p_objParameter) {
            var deletingRow = p_objParameter as CsrsRowDeletingEventArgs;
            // The deletion is allowed only when a single web stiffener remains and its design data
            // is "No Stiffener". In every other case the Cancel value set by the grid is left
            // unchanged. The parameter must be a CsrsRowDeletingEventArgs, or the assignment
            // throws.
            if (StiffenerProfileType == StiffenerProfileType.LongitudinalStiffener
                && m_MultiStiffenerModel.StiffenersWeb.Count() == 1) {
                var arStiffWeb = m_MultiStiffenerModel.StiffenersWeb;
                foreach (var stiffenersWeb in arStiffWeb) {
                    if (stiffenersWeb.StiffenerDesignData == "No Stiffener") {
                        deletingRow.Cancel = false;
                    }
                }
            }
        }

        private void ExecuteDelete(object p_objParameter) {
            StiffenersModel lastSelectedStiffenerObject = null;
            var deletingRow = p_objParameter as CsrsRowDeletingEventArgs;
            // The whole grid counts as deleted when the number of selected values equals the
            // number of rows, for example 4 of 4. Matching rows are not compared one by one.
            if (SelectedValuesList.Count() == StiffenerDesignDataCollection.Count()) {
                // Clear all flag sets which were used to show/hide sample module and multi-stiffener information as all the rows in grid are deleted
                ClearAllFlagsForSampleModuleAndMultiStiffenersInfo();
            }

            // The PMA case uses the PMA selection and collection counts and notifies through
            // NotifyInsertSuccess1. It may fire from both the last-selected check and the
            // profile-type check.
            if (CurrentSelectedFlat.Count() > 0) {
                lastSelectedStiffenerObject = (StiffenersModel)CurrentSelectedFlat.Last();
                if (lastSelectedStiffenerObject.StiffenerProfileType == StiffenerProfileType.PMAStiffener
                    &&
                    SelectedStiffenersPMA.Count() == StiffenerModelPMACollection.Count()) {
                    NotifyInsertSuccess1();
                }
            }

            if (StiffenerProfileType == StiffenerProfileType.PMAStiffener
                && SelectedStiffenersPMA.Count() == StiffenerModelPMACollection.Count()) {
                NotifyInsertSuccess1();
            }

            // The longitudinal flat case repeats the same two-check pattern against the flat
            // stiffener lists and notifies through NotifyInsertSuccess2.
            if (CurrentSelectedFlat.Count() > 0) {
                lastSelectedStiffenerObject = (StiffenersModel)CurrentSelectedFlat.Last();
                if (lastSelectedStiffenerObject.StiffenerProfileType == StiffenerProfileType.LongitudinalStiffener
                    && SelectedMultiStiffenersFlat.Count() ==
                    m_MultiStiffenerModel.StiffenersFlat.Count()) {
                    NotifyInsertSuccess2();
                }
            }

            if (StiffenerProfileType == StiffenerProfileType.LongitudinalStiffener &&
                SelectedMultiStiffenersFlat.Count() ==
                m_MultiStiffenerModel.StiffenersFlat.Count()) {
                NotifyInsertSuccess2();
            }
        }

        private void CanExecuteDelete(object p_objParameter) {
            var deletingRow = p_objParameter as CsrsRowDeletingEventArgs;
            if (StiffenerProfileType == StiffenerProfileType.MultiStiffenerTypeOne ||
                StiffenerProfileType == StiffenerProfileType.MultiStiffenerTypeTwo) {
                // For the multi-stiffener types, the row may be removed only when exactly one row
                // exists and nothing is selected in the flat selection.
                if ((StiffenerDesignDataCollection).Count == 1 &&
                    CurrentSelectedFlat.Count == 0) {
                    var tempSource = StiffenerDesignDataCollection;
                    foreach (var objModel in tempSource) {
                        // The stored profile type is cast to the enum before comparing. Type two
                        // counts as blank only with top flange width, top flange thickness, web
                        // height and web thickness all zero. Type one needs only the two top
                        // flange values at zero. So a type one row with WebHeight 120 and zero top
                        // flange still qualifies.
                        var isValid = (((StiffenerProfileType)objModel.StiffenerProfileType ==
                                        StiffenerProfileType.MultiStiffenerTypeTwo
                                        && objModel.TopFlangeWidth == 0
                                        && objModel.TopFlangeThickness == 0
                                        && objModel.WebHeight == 0
                                        && objModel.WebThickness == 0)
                                       || ((StiffenerProfileType)objModel.StiffenerProfileType ==
                                           StiffenerProfileType.MultiStiffenerTypeOne
                                           && objModel.TopFlangeWidth == 0
                                           && objModel.TopFlangeThickness == 0));
                        if (isValid) {
                            deletingRow.Cancel = false;
                        }
                    }
                }
            } else if (StiffenerProfileType == StiffenerProfileType.PMAStiffener &&
                       StiffenerModelPMACollection.Count() == 1) {
                foreach (var objModel in StiffenerModelPMACollection) {
                    var isValid = objModel.WebThickness == 0 && objModel.StiffenerDesignData == "No Stiffener";
                    if (isValid) {
                        deletingRow.Cancel = false;
                    }
                }
            } else if (StiffenerProfileType == StiffenerProfileType.LongitudinalStiffener &&
                       m_MultiStiffenerModel.StiffenersFlat.Count() == 1) {
                foreach (var objModel in m_MultiStiffenerModel.StiffenersFlat) {
                    if (objModel.BottomFlangeWidth == 0
                        && objModel.BottomFlangeThickness == 0
                        && objModel.StiffenerSpacing == 0
                        && objModel.TopFlangeWidth == 0
                        && objModel.TopFlangeThickness == 0) {
                        deletingRow.Cancel = false;
                    }
                }
            }
        }

        /// <summary>
        /// The grid's own insertion is always cancelled, and m_insertAtLast is raised for the rest
        /// of the view model to read. The row index is read, but nothing uses it.
        /// </summary>
        private void ExecuteInsert(object p_objParameter) {
            int i;
            var insertingRow = p_objParameter as CsrsRowInsertingEventArgs;
            i = insertingRow.RowIndex;
            m_insertAtLast = true;
            insertingRow.Cancel = true;
        }

        /// <summary>
        /// Unlike ExecuteInsert, this handler cancels the insertion without changing
        /// m_insertAtLast.
        /// </summary>
        private void CanExecuteInsert(object p_objParameter) {
            int i;
            var insertingRow = p_objParameter as CsrsRowInsertingEventArgs;
            i = insertingRow.RowIndex;
            insertingRow.Cancel = true;
        }
    }
}
