/*
 * Manages fatigue hot spots and their folders: it rebuilds a hot spot's element list from stored
 * group data, refreshes element status in the background, and handles the add, rename and cancel
 * popups for hot spots and folders. Renames send a "csrs_group.rename" message through the socket
 * service with the encoded old and new names, while additions go through the group tree service
 * resolved from the container. PopulateHotSpots puts an "Add New" entry at index 0, which is why
 * the hot spot cancel path falls back to index 1. Selecting that entry resets the input selections
 * and opens the popup; selecting any other entry loads that hot spot's details.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.Generic;
using Excel = Infragistics.Documents.Excel;
using Infragistics.Documents.Excel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common.Command;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using TORNENO.RuleEngineWrapper.DAC;
using Enumerations = Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Stage2.Common.ViewInterfaces;
using FEModel = Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel , IFatigueAsmentGTinteractions
    {
        #region Private Methods

        /// <summary>
        ///  Copy Status,Count and FatigueElements for selected Group/Hotspot
        /// </summary>       
        private void CopyElementsFromSHM()
        {
            //Progess bar
            var progressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbar.ShowProgressBar("Updating elements list.....");

            // Runs UpdatingPatranElements in the background under the progress bar. That method
            // reads a copy of this hot spot's element list, taken before the next line clears it.
            var elements = this.selectedHotSpot.FatigueElements.ToList();
            CsrsFrameworkHelper.ExecuteAsync(progressbar, new Action(() => UpdatingPatranElements(elements)), null);
            // From here the list is rebuilt only from the group data. If the read returns no IDs,
            // or the limit check below returns early, the hot spot is left with no elements and
            // its GroupStatus is unchanged.
            this.selectedHotSpot.FatigueElements.Clear();

            // ReadGroup fills these three output lists, and only the first entry of pEIDValue is
            // used below.
            List<string> groupName = new List<string>();
            List<List<int>> groupStatus = new List<List<int>>();
            List<List<int>> pEIDValue = new List<List<int>>();

            DataAccess dataAccess = new DataAccess();

            // The group type is passed as the numeric value of the enum, written as a string.
            dataAccess.ReadGroup(((int)GroupTreestructureNodeType.FatigueElements).ToString(), groupName, groupStatus, pEIDValue);
            dataAccess.CloseGroup();
            if (pEIDValue.Any() && pEIDValue.First().Any())
            {
                // Restricting no of elements based on requirements.
                if (pEIDValue.First().Count > 1500)
                {
                    // The alert shows the actual count and the limit. For example, 1600 IDs gives
                    // an alert with 1600 and 1500, and the method returns with the element list
                    // already cleared.
                    m_dialogService.MessageAlertBox("Fatigue Screening", string.Format(CsrsFrameworkHelper.GetErrorMessage("GFS0006"), pEIDValue.First().Count, 1500), MessageBoxButton.OK, MessageBoxImage.Exclamation);

                    return;
                }

                var eleList = new List<int>();
                // Duplicates are removed only after the limit check, so 1600 IDs containing 200
                // repeats are still rejected. An ID that appears twice produces a single
                // FatigueElement.
                eleList.AddRange(pEIDValue.First().Distinct<int>());

                foreach (int eID in eleList)
                {
                    FatigueElement element = new FatigueElement();
                    element.Details.ElementId = eID;
                    this.selectedHotSpot.FatigueElements.Add(element);
                }

                if (this.selectedHotSpot.FatigueElements.Count > 0)
                {
                    // Call the method to store INTA and compute CSR
                    CopyPatranSHMValues();
                    UpdateCsrStatus();

                    //  Set the SHM Import to Input group
                    if (this.selectedHotSpot.InputGroup.Angle.ToString() != selectedCalculationItem)
                    {
                        // The input type depends on whether the angle's string form matches
                        // selectedCalculationItem. If they differ, the group is marked as an SHM
                        // import; if they are equal, it is marked manual.
                        this.selectedHotSpot.InputGroup.InputType = EnumInputType.SHMImport;
                    }
                    else
                    {
                        this.selectedHotSpot.InputGroup.InputType = EnumInputType.Manual;
                    }
                    //  SHM Import  to SEEQ results group
                    if (this.selectedHotSpot.SeeqFEGroup.Angle.ToString() != selectedSEEQFEItem)
                    {
                        // The same rule applies to the SEEQ results group, compared against
                        // selectedSEEQFEItem.
                        this.selectedHotSpot.SeeqFEGroup.InputType = EnumInputType.SHMImport;
                    }
                    else
                    {
                        this.selectedHotSpot.SeeqFEGroup.InputType = EnumInputType.Manual;
                    }

                    // Update status to calculation state.
                    this.selectedHotSpot.GroupStatus = GroupTreeNodeStatus.Calculation;
                }
                else
                {
                    this.selectedHotSpot.GroupStatus = GroupTreeNodeStatus.Intialization;
                }
            }
        }

        /// <summary>
        /// Updates the elements.
        /// </summary>
        private void UpdatingPatranElements(List<FatigueElement> elements)
        {
            // Status is refreshed only if at least one element carries an element ID. Otherwise
            // the background task just waits one second.
            if (elements.Any(p => p.Details.ElementId.HasValue))
            {
                foreach (FatigueElement ele in elements)
                {
                    // The key joins the element's UniqueId, the hot spot text, the fatigue ML
                    // index, the Patran separator and the element ID. The lookup below puts
                    // UniqueId in front again, so it appears twice in the final key.
                    var uniq = ele.Details.UniqueId + this.selectedHotSpot.Text + CsrUtility.GetMLIndex(CommonSettings.Instance.FatigueMLIndex).ToString() + CommonSettings.Instance.PatranSettings.PatranCsrsSeperator + ele.ElementID.ToString();
                    // A refresh happens only for elements whose resource can be found. Elements
                    // without one are skipped quietly.
                    if (CsrsFrameworkHelper.FindResource(ele.Details.UniqueId + uniq) != null)
                    {
                        CsrsFrameworkHelper.RefreshElementStatus(ele.Details.UniqueId + uniq);
                    }
                }
            }
            else
            {
                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Method to cancel
        /// </summary>
        /// <param name="param"></param>
        private void OnHotSpotCancel(object param)
        {
            this.IsHotSpotPopupOpen = false;
            this.hotspotNameText = string.Empty;

            // On cancel, selection goes back to the first real hot spot, since index 0 is "Add
            // New". If "Add New" is the only entry, selection becomes null.
            if (!m_IsHotSpotRenaming)
            {
                this.selectedHotSpot = this.fatigueHotSpots.Count > 1 ? this.fatigueHotSpots[1] : null;
            }
            if (m_IsHotSpotRenaming)
            {
                m_IsHotSpotRenaming = false;
            }
        }

        /// <summary>
        /// Method to add/update a HotSpot.
        /// </summary>
        /// <param name="param"></param>
        private void OnHotSpotAdded(object param)
        {
            // The rename path returns early, so a rename never creates a new hot spot.
            if (m_IsHotSpotRenaming)
            {
                // The text is set before encoding so that the new name is built from the edited
                // text, while the old name comes from m_prevHotSpotName.
                this.selectedHotSpot.Text = hotspotNameText;

                //Copying latest data to rename xml
                var sbldr = new System.Text.StringBuilder("csrs_group.rename");
                var reqName = GetEncodedName(this.selectedHotSpot.Uid, this.m_prevHotSpotName);
                var encode = GetEncodedName(this.selectedHotSpot.Uid, this.selectedHotSpot.Text);
                // The message has the form "csrs_group.rename|old|new".
                sbldr.AppendFormat("|{0}|{1}", reqName, encode);
                m_socketService.ServiceSend(sbldr.ToString());
                m_IsHotSpotRenaming = false;
                hotspotNameText = string.Empty;
                this.IsHotSpotPopupOpen = false;
                return;
            }

            var fatigueHotSpotService = CsrsFrameworkHelper.ResolveContainerObject<IGTFatigueAssessmentServices>("GroupTreeFtAssessmentservices");
            // A new hot spot goes under the selected folder, unless no folder is selected or the
            // selected one is the "Fatigue Assessment" root. In those cases it goes under the
            // top-level node with that text.
            if (this.selectedFolder != null && !this.selectedFolder.Text.Equals("Fatigue Assessment"))
            {
                fatigueHotSpotService.CreateFatigueHotSpot(this.selectedFolder, hotspotNameText);
            }
            else
            {
                // If no top-level node has that text, FirstOrDefault returns null and null is
                // passed to the service.
                var foldernode = FEModel.FEModelRepository.Instance.GroupTree.Nodes.FirstOrDefault(p => p.Text.Equals("Fatigue Assessment"));
                fatigueHotSpotService.CreateFatigueHotSpot(foldernode as FEModel.FolderModel, hotspotNameText);
            }
            this.IsHotSpotPopupOpen = false;
            hotspotNameText = string.Empty;
        }

        /// <summary>
        /// Handles the selection of a hot spot location.
        /// </summary>
        /// <param name="param"></param>
        private void OnSelectedHotSpotLocation(object param)
        {
            if (this.selectedHotSpot != null)
            {
                if (!string.IsNullOrEmpty(this.selectedHotSpot.Text))
                {
                    // "Add New" is the placeholder entry that PopulateHotSpots puts at index 0.
                    if (this.selectedHotSpot.Text.Equals("Add New"))
                    {
                        this.IsHotSpotComboBoxEditable = false;
                        ClearResults();
                        hotSpotChanged = false;
                        Jtype = false;
                        // An index of -1 clears each selection, so the new hot spot starts with no
                        // structure, detail, location, loading, material, weld, SCF or environment
                        // chosen.
                        this.SelectedStructureIndex = -1;
                        this.SelectedDetailIndex = -1;
                        this.SelectedLocationIndex = -1;
                        this.SelectedLoadingIndex = -1;
                        this.SelectedMaterialIndex = -1;
                        this.SelectedWeldIndex = -1;
                        this.SelectedScfIndex = -1;
                        this.IsEnvironmentSelected = true;
                        this.IsBusy = false;
                        this.IsCalculateEnabled = false;
                        m_isAddGroup = true;
                        this.SelectedEnvironmentIndex = -1;
                        // The popup is opened only if one is not already open.
                        if (!m_isPopupOpen)
                        {
                            OpenHotSpotPopup();
                        }
                    }
                    else
                    {
                        if (this.selectedHotSpot != null)
                        {
                            // hotSpotChanged becomes true only when both the structure detail and
                            // the hot spot location have an Nvalue. Otherwise it keeps its
                            // previous value.
                            if (this.selectedHotSpot.StructureDetail.Nvalue.HasValue)
                            {
                                if (this.selectedHotSpot.HotSpotLocation.Nvalue.HasValue)
                                {
                                    hotSpotChanged = true;
                                }
                            }
                        }
                        this.IsHotSpotEditable = true;
                        this.IsHotSpotDeleteEnabled = true;
                        ClearResults();
                        LoadHotSpotDetails();
                    }

                    // If the view has no workflow, 0 is used. Errors tagged with that workflow are
                    // cleared on every hot spot switch.
                    int iWorkFlow = (CsrsManageDependency.GetWorkflowByView("FatigueAssessmentView") ?? 0);
                    // ToList takes a copy, so the query is not enumerated while RemoveError
                    // changes ErrorList.
                    IEnumerable<CsrsValidationError> errors = ValidationManager.ErrorList.Where(p => p.WorkFlowID == iWorkFlow).ToList();
                    if (errors != null)
                    {
                        ValidationManager.RemoveError(errors);
                    }
                }
                // These are reset for every non-null selection, including one whose text is empty.
                this.SelectedElement = null;
                this.SelectedResult = null;
                this.IsResultVisible = false;
            }
        }

        /// <summary>
        /// Clears the calculated results.
        /// </summary>
        private void ClearResults()
        {
            this.ResultFirstValue = null;
            this.ResultSecondValue = null;
            this.ResultThirdValue = null;
            this.ResultFourthValue = null;
            this.ResultFifthValue = null;
            this.ResultSixthValue = null;
            this.ResultSeventhValue = null;
            this.ResultEighthValue = null;
            this.ResultNinthValue = null;
        }

        /// <summary>
        /// Method to import the Group/HotSpot list.
        /// </summary>
        private void PopulateHotSpots()
        {
            // The list is rebuilt from scratch each time, with "Add New" always first.
            this.fatigueHotSpots.Clear();
            var fatigueHotSpotAdd = new FatigueHotSpotDefinition();
            fatigueHotSpotAdd.Text = "Add New";
            this.fatigueHotSpots.Add(fatigueHotSpotAdd);
            foreach (FEModel.GroupNodeModel item in this.selectedFolder.Children)
            {
                // The as cast adds a null entry for any child that is not a
                // FatigueHotSpotDefinition.
                this.fatigueHotSpots.Add(item as FatigueHotSpotDefinition);
            }

            // A count of 1 means the folder has no hot spots, so nothing is selected and editing
            // is turned off.
            if (this.fatigueHotSpots.Count == 1)
            {
                this.selectedHotSpot = null;
                IsHotSpotEditable = false;
                IsHotSpotComboBoxEditable = false;
                return;
            }
            // When the folder has hot spots, the first real one is selected by default.
            this.selectedHotSpot = this.fatigueHotSpots[1];

            this.IsHotSpotEditable = true;
            this.IsHotSpotComboBoxEditable = true;
        }

        #region Button Commands

        /// <summary>
        /// Close button click event handler.
        /// </summary>
        /// <param name="param">The button param.</param>
        private void OnCancel(object param)
        {
            this.foldernameText = string.Empty;
            this.IsPopupOpen = false;
            if (!m_IsFolderRenaming)
            {
                // When not renaming, cancel selects the node at index 1, or null when there are
                // fewer than two nodes.
                this.selectedFolder = this.FEGroupTreeNodes.Count > 1 ? this.FEGroupTreeNodes[1] : null;
            }
            if (m_IsFolderRenaming)
            {
                m_IsFolderRenaming = false;
            }
        }

        /// <summary>
        /// Ok button event handler
        /// </summary>
        /// <param name="param">The button param.</param>
        private void OnOkFolderAdded(object param)
        {
            // The folder rename sends the same message format as a hot spot rename, built from
            // m_prevFolderName and the new text.
            if (m_IsFolderRenaming)
            {
                this.selectedFolder.Text = this.foldernameText;

                //Copying latest data to rename xml
                var sbldr = new System.Text.StringBuilder("csrs_group.rename");
                var reqName = GetEncodedName(this.selectedFolder.Uid, this.m_prevFolderName);
                var encode = GetEncodedName(this.selectedFolder.Uid, this.selectedFolder.Text);
                sbldr.AppendFormat("|{0}|{1}", reqName, encode);
                m_socketService.ServiceSend(sbldr.ToString());
                this.foldernameText = string.Empty;
                this.IsPopupOpen = false;
                m_IsFolderRenaming = false;
                return;
            }

            // New folders are always created under the "Fatigue Assessment" root node, whatever
            // folder is currently selected.
            var folderService = CsrsFrameworkHelper.ResolveContainerObject<IGTFatigueAssessmentServices>("GroupTreeFtAssessmentservices");
            var foldernode = FEModel.FEModelRepository.Instance.GroupTree.Nodes.FirstOrDefault(p => p.Text.Equals("Fatigue Assessment"));
            folderService.CreateFatigueAssessmentGroup(foldernode as FEModel.FolderModel, foldernameText);

            this.IsPopupOpen = false;
            this.foldernameText = string.Empty;
        }

        #endregion

        #endregion Private Methods
    }
}
