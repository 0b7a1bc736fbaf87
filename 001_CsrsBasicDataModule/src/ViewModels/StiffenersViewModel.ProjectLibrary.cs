/*
 * Manages the project library list of stiffeners in this view model: removing selected entries,
 * resetting the view once the library is empty, adding the current user-defined stiffener, and
 * clearing undo and redo history. Removal works by matching items in SelectedStiffenerCollection
 * to ProjectStiffenerCollection on Stiffener.ID. Grouped entries are then removed through their
 * shared PMA or MS ID. Adding branches on m_btnSelected and m_StiffenerProfileType, and some
 * branches return before the final FEsmModel.RemoveAll. Both paths call
 * ConfirmSelectedStiffnerDialog, DisableLocalModel and the Add*ToProjLib helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.Stage2.Common;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Editors;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using Point = System.Windows.Point;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Removes every project entry that belongs to the same PMA or MS group as a selected
        /// stiffener, so a whole group goes even when only one of its members is selected.
        /// </summary>
        private void RemoveSelectedPMAAndMS()
        {
            List<Csrs.DataModel.Entities.StiffenersModel> temp = new List<StiffenersModel>();
            // Only entries whose PMA is set are considered, split by the PMA's selected type, so
            // the two removal passes below never look at the same entry.
            IEnumerable<Csrs.DataModel.Entities.StiffenersModel> pmaProjLib = ProjectStiffenerCollection
                .Where<StiffenersModel>(p => (p.PMA != null) && (p.PMA.SelectedStiffenerType) == StiffenerProfileType.PMA);
            IEnumerable<Csrs.DataModel.Entities.StiffenersModel> msProjLib = ProjectStiffenerCollection
                .Where<StiffenersModel>(p => (p.PMA != null) && (p.PMA.SelectedStiffenerType) == StiffenerProfileType.MSTF);
            // Each join yields the project-library entry, not the selected one, because the later
            // passes need its PMA or MS ID.
            IEnumerable<object> pmaJoin = from tmp in SelectedStiffenerCollection.Cast<object>()
                                          join tmp1 in pmaProjLib
                                          on ((tmp as Csrs.DataModel.Entities.StiffenersModel).Stiffener.ID) equals (tmp1.Stiffener.ID)
                                          select tmp1;
            IEnumerable<object> msJoin = from tmpMSTF in SelectedStiffenerCollection.Cast<object>()
                                         join tmp1 in msProjLib
                                         on ((tmpMSTF as Csrs.DataModel.Entities.StiffenersModel).Stiffener.ID) equals (tmp1.Stiffener.ID)
                                         select tmp1;
            // Each joined item is the matching project library StiffenersModel, whose PMA is set.
            foreach (StiffenersModel item in pmaJoin)
            {
                // The matches are gathered first and removed afterwards, because pmaJoin reads
                // ProjectStiffenerCollection lazily and should not be read while the collection
                // changes.
                temp.AddRange(ProjectStiffenerCollection.Where<StiffenersModel>(x => (x.PMA != null) && (x.PMA.ID == item.PMA.ID)).ToList<StiffenersModel>());
            }
            if (temp != null)
            {
                foreach (StiffenersModel item in temp)
                {
                    ProjectStiffenerCollection.Remove(item);
                }

                temp = new List<StiffenersModel>();
            }

            // msJoin is also lazy, so it runs only now, against the collection as it stands after
            // the PMA group removal above.
            foreach (StiffenersModel item in msJoin)
            {
                temp.AddRange(ProjectStiffenerCollection.Where<StiffenersModel>(x => (x.MS != null) && (x.MS.ID == item.MS.ID)).ToList<StiffenersModel>());
            }
            if (temp != null)
            {
                foreach (StiffenersModel item in temp)
                {
                    ProjectStiffenerCollection.Remove(item);
                }

                temp = new List<StiffenersModel>();
            }
        }

        /// <summary>
        /// Only runs when something is selected and the view is not already "RemoveStiffeners".
        /// </summary>
        private void RemoveStiffenersFromProjlib()
        {
            if (this.SelectedStiffenerCollection.Count > 0 && this.m_ViewName != "RemoveStiffeners")
            {
                this.ConfirmSelectedStiffnerDialog();
                IEnumerable<Csrs.DataModel.Entities.StiffenersModel> selectedStiffenerJoin = null;

                // Entries with no PMA, or with a COR stiffener whose ID is positive, are the ones
                // this method reports with a warning. This query is lazy, so it is evaluated after
                // the confirm dialog has run.
                selectedStiffenerJoin = ProjectStiffenerCollection
                .Where<Csrs.DataModel.Entities.StiffenersModel>(p => (p.PMA == null) || (p.COR_Stiffener != null && p.COR_Stiffener.ID > 0)
                );
                // Inner join on Stiffener.ID that keeps the selected item. A selected item
                // matching two project entries appears twice.
                List<object> selectedJoin = this.SelectedStiffenerCollection.Cast<object>()
                    .Join(selectedStiffenerJoin, tmp => ((tmp as Csrs.DataModel.Entities.StiffenersModel).Stiffener.ID),
                        tmp1 => tmp1.Stiffener.ID, (tmp, tmp1) => tmp).ToList();

                List<object> selectStiffJoin = selectedJoin;
                if (selectStiffJoin != null && selectStiffJoin.Count > 0)
                {
                    CommonMethods.DisplayMessageOnMessageBox(
                        m_warning, CommonMethods.ResourceString("GE00245"), m_DialogService);
                }
                // For example, with 3 selected and 1 matched, the matched item is dropped from the
                // selection and 2 go on to DisableLocalModel. If all 3 match, the counts are equal
                // and nothing more is removed.
                if (selectStiffJoin.Count < SelectedStiffenerCollection.Count)
                {
                    IEnumerable<object> selectJoinUniqueIDs = selectStiffJoin.Cast<StiffenersModel>();

                    foreach (StiffenersModel stiff in selectJoinUniqueIDs)
                    {
                        SelectedStiffenerCollection.Remove(stiff);
                    }

                    this.DisableLocalModel();

                    if (ProjectStiffenerCollection.Count == 0 && SelectedStiffenerCollection.Count > 0)
                    {
                        this.SelectedStiffenerCollection.Clear();
                    }
                }
                // When the library ends up empty, the view is reset to the Master source and the
                // buttons and flange/web option are set back.
                if (ProjectStiffenerCollection.Count == 0)
                {
                    FEsmModel.RemoveAll();
                    RaisePropertyChanged("Initialize");
                    m_btnSelected = "Master";
                    HandleStiffenerTypeChanged();
                    BtnEnableDisableDissable(true);
                    dgBtnEnableDisableDissable(false);
                    chkTreatFlangesandWeb(false);
                }
                // The handler is detached while s2StiffenersModel is rebuilt from a clone of the
                // root project library's first stiffener, and then reattached.
                ProjectStiffenerCollection.CollectionChanged -= ProjectStiffenerCollection_CollectionChanged;
                s2StiffenersModel = new StiffenersModel();
                Root mr = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                s2StiffenersModel = CommonMethods.ClonePMAStiffeners(mr.ProjectLibrary.StiffenersList.FirstOrDefault());
                ProjectStiffenerCollection.CollectionChanged += ProjectStiffenerCollection_CollectionChanged;
            }
        }

        /// <summary>
        /// Acts only when nothing is selected. The UsrDefined branches that return early skip the
        /// FEsmModel.RemoveAll at the end.
        /// </summary>
        private void AddAllStiffenersToProjlib()
        {
            if (SelectedStiffenerCollection.Count == 0)
            {
                CommonMethods.RefreshStage2TabPage = false;
                CommonMethods.heyToolModelFlag = true;
                UpdateEffectiveSectionStatus(m_StiffenerProfileType, "Input");

                if (m_btnSelected == "UsrDefined")
                {
                    if (m_StiffenerProfileType == StiffenerProfileType.MSTF)
                    {
                        // A multi-stiffener needs at least 3 parts across PMA and HS types. For
                        // example, 2 PMA plus 1 HS is 3 and gets added, while 2 in total switches
                        // the view to "Bitmaps" and returns.
                        if (m_MultiStiffenerModel.PMATypes().Count() + m_MultiStiffenerModel.HSTypes().Count() >= 3)
                        {
                            AddMSStiffenersToProjLib();
                            CommonMethods.ShowHideSimilarStiffenerMessage(false);
                        }
                        else
                        {
                            m_ViewName = "Bitmaps";
                            return;
                        }
                    }

                    else if (m_StiffenerProfileType == StiffenerProfileType.ExtrudedHatSection || m_StiffenerProfileType == StiffenerProfileType.Inverted_Jula_Hat)
                    {
                        AddCORToProjLib();
                        CommonMethods.ShowHideSimilarStiffenerMessage(false);
                        return;
                    }
                    else if (m_DiaplayMessageDialog)
                    {
                        // Unlike the MSTF shortfall above, this branch does not return, so
                        // FEsmModel.RemoveAll still runs.
                        m_ViewName = "Bitmaps";
                    }
                    else
                    {
                        AddPMATOProjLib();
                        CommonMethods.ShowHideSimilarStiffenerMessage(false);
                    }
                }
                else if (m_btnSelected == "Master" || m_btnSelected == "Import")
                {
                    // For Master or Import nothing is added here; FEsmModel's elements are
                    // reinitialised and its own project collection is emptied.
                    FEsmModel.InitializeElements(false);
                    FEsmModel.ProjectStiffenerCollection.Clear();
                }

                FEsmModel.RemoveAll();
            }
        }

        /// <summary>
        /// Clears both histories together so neither can replay a change that no longer matches the
        /// other.
        /// </summary>
        private void ClearUndoRedoList()
        {
            ProjectStiffenerCollection.Undo_Cache.Clear();
            ProjectStiffenerCollection.Redo_Cache.Clear();
        }
    }
}
