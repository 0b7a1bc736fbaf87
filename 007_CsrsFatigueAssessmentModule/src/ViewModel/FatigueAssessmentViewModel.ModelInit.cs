/*
 * Builds the fatigue-assessment part of the shared FE data model and the view-model lists bound to
 * it, then routes folder and hot-spot selections to the matching views. InitModel makes sure the
 * shared entity tree holds a root folder named "Fatigue Assessment" and fills the folder list with
 * two fixed entries followed by the root's folder children. OnFolderChanged acts on the selected
 * folder's group name, and PopulateFatigueHotSpots lists the root's hot-spot children behind an
 * "Add New" entry. PopulateFatigueHotSpots uses First on the tree, so it expects the root node
 * that InitModel creates.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Private Functions

        private void InitModel()
        {           
            m_FolderCollection.Clear();
            FEDataModel m_FEDataModel = FEDataModel.Instance;
           

            // The first tree node with this group name is removed if it is a
            // FatigueAssessmentFolderDefinition, so that the check below can put a root-folder
            // node in its place.
            GroupNodeModel tempVMNode = m_FEDataModel.EntityTree.FirstOrDefault(x => x.GroupName.Equals("Fatigue Assessment"));

            if (tempVMNode is FatigueAssessmentFolderDefinition)
            {
                m_FEDataModel.EntityTree.Remove(tempVMNode);
            }
            // The tree is searched again after the removal, and a new root is added only when no
            // node with this name remains.
            if ((m_FEDataModel.EntityTree.FirstOrDefault(x => x.GroupName.Equals("Fatigue Assessment"))) == null)
            {
                
                FatigueAssessmentRootFolderDefinition fatigueAssessment = new FatigueAssessmentRootFolderDefinition();
                fatigueAssessment.GroupName = "Fatigue Assessment";
                fatigueAssessment.FaReady = true;
                fatigueAssessment.IsExpanded = false;
                fatigueAssessment.ChildNodesList = new ObservableCollection<GroupNodeModel>();
                m_FEDataModel.EntityTree.Add(fatigueAssessment);
            }
            var vmNode = (FatigueAssessmentRootFolderDefinition)m_FEDataModel.EntityTree.FirstOrDefault(x => x.GroupName.Equals("Fatigue Assessment"));

            // The two fixed entries always take indices 0 and 1 of the folder list.
            // OnFolderChanged matches their names, "Add New" and "Fatigue Assessment", to choose
            // what to do.
            FatigueAssessmentFolderDefinition emptyNode = new FatigueAssessmentFolderDefinition();
            emptyNode.GroupName = "Add New";
            m_FolderCollection.Add(emptyNode);

            FatigueAssessmentFolderDefinition node = new FatigueAssessmentFolderDefinition();
            node.GroupName = "Fatigue Assessment";
            m_FolderCollection.Add(node);

            // A null child list is replaced with an empty one, so the loop below and later
            // additions have a collection to work on.
            if (vmNode.ChildNodesList == null)
            {
                vmNode.ChildNodesList = new ObservableCollection<GroupNodeModel>();
            }
          
            // Only folder children are copied into the folder list. Hot-spot children of the same
            // root are listed by PopulateFatigueHotSpots.
            foreach (var item in vmNode.ChildNodesList)
            {
                if (item is FatigueAssessmentFolderDefinition)
                {
                    m_FolderCollection.Add(item as FatigueAssessmentFolderDefinition);
                }
            }
            
            IsHomoGeneousLoadingEnabled = m_FEDataModel.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.HOMOGENEOUS;

            // IsScantlingVisible is set only on the homogeneous path. On the full-load path it
            // keeps whatever value it already had.
            if (IsHomoGeneousLoadingEnabled)
            {
                SelectedLoadingMethod = "Homogeneous";
                IsScantlingVisible = FEDataModel.Instance.ClassNotation == Csrs.Common.CommonEntities.Enumeration.EnumClassNotation.ESP;
            }
            else
            {
                SelectedLoadingMethod = "Full Load";
            }
        }

        private void OnFolderChanged(object param)
        {
            if (SelectedFolder != null)
            {
                if (!string.IsNullOrEmpty(SelectedFolder.GroupName))
                {
                    if (SelectedFolder.GroupName.Equals("Add New"))
                    {
                        this.m_isAddGroup = false;
                        // The popup opens only when it is not already open, so reselecting "Add
                        // New" while it is showing does not open a second one.
                        if (!m_isPopupOpen)
                        {
                            OpenAddFolderPopup();
                        }
                    }
                    else if (SelectedFolder.GroupName.Equals("Fatigue Assessment"))
                    {
                        LoadFatigueCalculationView();
                    }
                    else
                    {
                        LoadFatigueAssessmentView();
                    }
                    // Controls are shown for any selected folder that has a non-empty name,
                    // whichever branch above ran.
                    AreControlsVisible = true;
                }
            }
            else
            {
                // With no folder selected, the hot-spot selection, its list and both enable flags
                // are reset.
                if (SelectedFatigueHotSpot != null)
                {
                    IsFatiqueCalculationEnabled = false;
                    IsFatigueAssessmentEnabled = false;
                    SelectedFatigueHotSpot = null;
                    FatigueHotSpots.Clear();
                }

                // After the reset above, the selection is normally null, so the controls are
                // hidden. They stay visible only if a hot spot is still selected.
                if (SelectedFatigueHotSpot == null)
                {
                    AreControlsVisible = false;
                }
            }
        }

        private void PopulateFatigueHotSpots()
        {
            FatigueHotSpots.Clear();

            var defaultHotSpot = new FatigueHotSpotDefinition();
            defaultHotSpot.Name = "Add New";
            FatigueHotSpots.Add(defaultHotSpot);

            foreach (var item in (FEDataModel.Instance.EntityTree.First(x => x.GroupName.Equals("Fatigue Assessment")) as FatigueAssessmentRootFolderDefinition).ChildNodesList)
            {
                if (item is FatigueHotSpotDefinition)
                {
                    FatigueHotSpots.Add(item as FatigueHotSpotDefinition);
                }
            }
            // Index 0 is always the "Add New" entry, so a count above 1 means there is at least
            // one real hot spot. For example, two hot spots give a count of 3, and index 1 (the
            // first real one) is selected.
            if (FatigueHotSpots.Count > 1)
            {
                SelectedFatigueHotSpot = FatigueHotSpots[1];
                IsFatiqueCalculationEnabled = true;
                IsFatigueAssessmentEnabled = true;
            }
            else
            {
                IsFatigueAssessmentEnabled = false;
                SelectedFatigueHotSpot = null;
                IsFatiqueCalculationEnabled = false;
            }
        }

        /// <summary>
        /// This always returns true, so the command it guards is never disabled.
        /// </summary>
        private bool CanCaluculateFatigue(object param)
        {
            return true;
        }

        #endregion Private Functions

        #region IFatigueAssessmentGT Members 
        public bool isFromFatigueCalc { get; set; }

        #endregion IFatigueAssessmentGT Members
    }
}
