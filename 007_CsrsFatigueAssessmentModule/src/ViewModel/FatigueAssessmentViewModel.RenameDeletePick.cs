/*
 * Validates pasted element IDs for the fatigue grid and reloads hot-spot location choices when the
 * X-axis type changes. It also handles rename, delete and add for hot spots and folders, and
 * starts node, element and stiffener picking. Picking, highlighting and deletion go out over
 * m_socketService as pipe-delimited command strings. Deletes run only after the user confirms:
 * they first remove cached DB entries for the affected element groups, then send the delete
 * command, then update the tree, the header collections and the enable flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Cell Pasting Handler
        /// <summary>
        /// Sets PastingAction only for the "ElementID" column with a non-null value; any other
        /// paste is left as it came in.
        /// </summary>
        private void OnCellValuePasting(object p_objParam)
        {
            if (p_objParam is CsrsCellValuePastingArgs l_objCellPasting)
            {
                if (l_objCellPasting.PropertyName.Equals("ElementID"))
                {
                    if (l_objCellPasting.NewValue != null)
                    {
                        int l_elementId;
                        try
                        {
                            // If the value is not numeric, the FormatException is caught and the
                            // paste is ignored without touching the grid.
                            l_elementId = Convert.ToInt32(l_objCellPasting.NewValue);
                        }
                        catch (FormatException)
                        {
                            l_objCellPasting.PastingAction = CellValuePastingEnum.IgnoreValue;
                            return;
                        }
                        // A paste is valid only if no element already has this ID in _sElementIdF
                        // and some element has it in _sElementIdL. For example, pasting 42 where
                        // one element has _sElementIdL 42 and none has _sElementIdF 42 is
                        // accepted.
                        if (!SelectedSSR.FatigueElements.Any(e => e._sElementIdF == l_elementId))
                        {
                            l_objCellPasting.PastingAction = SelectedSSR.FatigueElements.Any(e => e._sElementIdL == l_elementId) ? CellValuePastingEnum.Valid : CellValuePastingEnum.IgnoreValue;
                        }
                        else
                            l_objCellPasting.PastingAction = CellValuePastingEnum.IgnoreValue;
                    }
                }
            }
        }
        #endregion Cell Pasting Handler

        #region Property change Handler
        /// <summary>
        /// Refreshes LocationData from Dictionary using the current X-axis type, so the offered
        /// locations follow the chosen axis definition.
        /// </summary>
        private void OnDetailChanged(object obj)
        {
            if (SelectedSSR != null)
            {
                List<KeyValuePair<FatigueHotSpotLocation,string>> hotspotLoc;
                if (SelectedSSR.XAxisType.HasValue)
                {
                    Dictionary.TryGetValue(SelectedSSR.XAxisType.Value, out hotspotLoc);

                    LocationData = hotspotLoc;
                    // For a hot spot that is not yet saved, the first location row is selected,
                    // and its key and node string become the defaults.
                    if (!m_isExisting)
                    {
                        DataGridSelectedIndex = 0;
                        SelectedSSR.HotSpotLocation.Value = LocationData[0].Key;
                        SelectedSSR.NodeNo= LocationData[0].Value;
                    }
                    nodeToolTip = null;
                }
            }
        }
        #endregion

        #region Method
        /// <summary>
        /// Remembers which field started the edit in m_nodeSource, so a later node pick can be
        /// routed back to it. Sends "csrs_select.picking|true|NODE|" to turn on node picking.
        /// </summary>
        private void NodeEditStart(object param)
        {
            m_isNodePick = true;
            m_nodeSource = param.ToString();
            StringBuilder command = new StringBuilder("csrs_select.picking");
            command.AppendFormat("|{0}", "true");
            command.AppendFormat("|{0}|", "NODE");
            m_socketService.Send(command.ToString());
        }

        /// <summary>
        /// "Add New" is the placeholder entry, so it cannot be renamed or deleted.
        /// </summary>
        private bool CanRenameHotSpot(object arg) => SelectedSSR != null && !SelectedSSR.Name.Equals("Add New");

        /// <summary>
        /// Folder rename and delete also exclude the "Fatigue Assessment" root folder.
        /// </summary>
        private bool CanRenameFolder(object arg) => SelectedFolder != null && !SelectedFolder.Name.Equals("Add New") && !SelectedFolder.Name.Equals("Fatigue Assessment");

        private bool CanDeleteHotSpot(object arg) => SelectedSSR != null && !SelectedSSR.Name.Equals("Add New");
        private bool CanDeleteFolder(object arg) => SelectedFolder != null && !SelectedFolder.Name.Equals("Add New") && !SelectedFolder.Name.Equals("Fatigue Assessment");

        /// <summary>
        /// A new name must not be blank, must not be the "Add New" placeholder, and must pass
        /// ValidHotSpotName.
        /// </summary>
        private bool CanAddHotSpot(object arg) => !string.IsNullOrEmpty(NewName) && !string.IsNullOrWhiteSpace(NewName) && NewName != "Add New"
            && ValidHotSpotName(NewName);

        private bool CanOk(object arg) => !string.IsNullOrEmpty(Name) && !string.IsNullOrWhiteSpace(Name) && Name != "Add New"
            && ValidHotSpotName(Name);

        /// <summary>
        /// Returns false if the name matches, ignoring case, any top-level group under the root or
        /// any group directly inside one. For example, "hs1" clashes with an existing "HS1" child.
        /// Deeper levels are not checked.
        /// </summary>
        private bool CheckUniqueName(string name)
        {
            string Name = name;
            bool valid = true;
            foreach (var structure in FatigueAssessmentRootFolder.GroupNode)
            {
                if (!structure.Name.Equals(Name, StringComparison.OrdinalIgnoreCase))
                {
                    if (!structure.GroupNode.Any(x => x.Name.Equals(Name, StringComparison.OrdinalIgnoreCase)))
                        continue;
                }
                valid = false;
            }
            return valid;
        }

        /// <summary>
        /// Saves the old name so the popup can compare or restore it, and seeds the edit box with
        /// that name. m_isAddGroup is false for folders and true for hot spots. The popup opens
        /// only if it is not already open.
        /// </summary>
        private void OnRenameFolder(object param)
        {
            m_IsFolderRenaming = true;
            m_prevFolderName = SelectedFolder.Name;
            NewName = SelectedFolder.Name;
            m_isAddGroup = false;
            if(!m_isPopupOpen)
            PopupOpenTemplate();
        }
        private void OnRenameHotSpot(object param)
        {
            m_IsHotSpotRenaming = true;
            m_prevHotSpotName = SelectedSSR.Name;
            NewName = SelectedSSR.Name;
            m_isAddGroup = true;
            if (!m_isPopupOpen)
                PopupOpenTemplate();
        }

        private void OnDeleteHotSpot(object param)
        {
            // Nothing changes unless the user answers Yes.
            MessageBoxResult result = m_dialogService.ShowMessage("Fatigue Assessment", CsrsFrameworkHelper.GetErrorMessage("GFS0002"), MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                string[] elements = SelectedSSR.GetAllUnderlyingElementGroupsNames(false);
                if (elements != null)
                {
                    foreach (string item in elements)
                    {
                        // Cache key is group name + user ID + "FEModel". For example, group "G1"
                        // for user 7 gives "G17FEModel". The entry is deleted only if it exists.
                        string Id = item + AppManager.curUserModel.UserID.ToString() + "FEModel";
                        if (DBUtility.Instance.GetValue(Id, null) != null)
                        {
                            DBUtility.Instance.DeleteValue(Id);
                        }
                    }
                }
                // Sends "csrs_group.delete|<EdiTreeId>|" to remove the group on the other end of
                // the socket.
                StringBuilder command = new StringBuilder("csrs_group.delete");
                command.AppendFormat("|{0}|", SelectedSSR.EdiTreeId);
                m_socketService.Send(command.ToString());

                //Remove hot spot from respective folder
                if (SelectedFolder.Name.Equals("Fatigue Assessment"))
                {
                    (FatigueAssessmentRootFolder.GroupNode.First(x => x.Name.Equals("Fatigue Assessment")) as FatigueAssessmentRootFolderDefinition).GroupNode.Remove(SelectedSSR);
                }
                else
                {
                    // A hot spot in the root folder is removed from the root definition found by
                    // name; otherwise it is removed from the selected folder.
                    SelectedFolder.GroupNode.Remove(SelectedSSR);
                }
                //Header combobox
                HotSpotCollection.Remove(SelectedSSR);
                // Index 0 holds the "Add New" entry, as OnDeleteFolder rebuilds it, so the next
                // real hot spot is at index 1. With only the placeholder left, the selection is
                // cleared.
                SelectedHotspot = HotSpotCollection.Count > 1 ? HotSpotCollection[1] : null;
                // With no hot spot left selected, apply and combo controls are disabled. Picking
                // is also disabled only when no folder is selected; otherwise the method returns
                // before PopulateSSRData.
                if (SelectedSSR == null)
                {
                    IsApply = false;
                    IscComboEnable = false;
                    if (SelectedFolder == null)
                    {
                        IsSelPick = false;
                        return;
                    }
                    return;
                }
                PopulateSSRData();
            }
        }

        private void OnDeleteFolder(object param)
        {
            MessageBoxResult result = m_dialogService.ShowMessage("Fatigue Assessment", "All the hot spot groups part of this folder will also be deleted.Do you want to delete the folder?", MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result == MessageBoxResult.Yes)
            {
                // The header combo is reset so it holds only the "Add New" placeholder.
                HotSpotCollection.Clear();
                FatigueHotSpotDefinition fatigueHotSpot = new FatigueHotSpotDefinition();
                fatigueHotSpot.Name = "Add New";
                HotSpotCollection.Add(fatigueHotSpot);
                
                FatigueAssessmentRootFolderDefinition root = (FatigueAssessmentRootFolderDefinition)FatigueAssessmentRootFolder.GroupNode.First(x => x.Name.Equals("Fatigue Assessment"));

                foreach (GroupNodeModel item in SelectedFolder.GroupNode)
                {
                    // Clears cached entries for each hot spot in the folder. These keys end in
                    // "FatigueAssessmentModel", unlike the "FEModel" suffix used for single
                    // hot-spot deletion.
                    string[] elements = (item as FatigueHotSpotDefinition).GetAllUnderlyingElementGroupsNames(false);
                    if (elements != null)
                    {
                        foreach (string subitem in elements)
                        {
                            string Id = subitem + AppManager.curUserModel.UserID.ToString() +"FatigueAssessmentModel";
                            if (DBUtility.Instance.GetValue(Id, null) != null)
                            {
                                DBUtility.Instance.DeleteValue(Id);
                            }
                        }
                    }
                }

                StringBuilder command = new StringBuilder("csrs_group.delete");
                // The folder is deleted by name rather than by EdiTreeId.
                command.AppendFormat("|{0}|", SelectedFolder.Name);
                m_socketService.Send(command.ToString());

                // The folder is detached from the root and the folder list before the tree is
                // rebuilt. Selection and action flags are then cleared, since nothing stays
                // selected.
                root.GroupNode.Remove(SelectedFolder);
                FolderCollection.Remove(SelectedFolder);

                PopulateFatigueAssmentTree();
                SelectedSSR = null;
                SelectedHotspot = null;
                IsApply = false;
                IscComboEnable = false;
                IsSelPick = false;
            }
        }
        /// <summary>
        /// Sends "csrs_group.hilight|&lt;EdiTreeId&gt;" to highlight the group.
        /// </summary>
        private void HighLightStructure(GroupNodeModel structure)
        {
            StringBuilder command = new StringBuilder("csrs_group.hilight");
            command.AppendFormat("|{0}", structure.EdiTreeId);
            m_socketService.Send(command.ToString());
        }
        /// <summary>
        /// Builds "csrs_fatscreen.plot_csys|&lt;NodeId&gt;|" and adds the axis end node when the X
        /// axis is ThreeNodes, and the rolling node when the Y axis is ThreeNodes. For example,
        /// node 10 with X ThreeNodes and end node 20 gives "csrs_fatscreen.plot_csys|10|20|".
        /// </summary>
        private void HighLightNode()
        {
            // Both axis types are read through .Value, so SelectedSSR must have XAxisType and
            // YAxisType set before this is called.
            StringBuilder command = new StringBuilder("csrs_fatscreen.plot_csys|");
            command.AppendFormat("{0}|", ((FatigueHotSpotDefinition)SelectedSSR).NodeId.ToString());

            if (((FatigueHotSpotDefinition)SelectedSSR).XAxisType.Value == DefineAxisType.ThreeNodes)
            {
                command.AppendFormat("{0}|", ((FatigueHotSpotDefinition)SelectedSSR).AxisEndNodeId.ToString());
            }
            if (((FatigueHotSpotDefinition)SelectedSSR).YAxisType.Value == DefineAxisType.ThreeNodes)
            {
                command.AppendFormat("{0}|", ((FatigueHotSpotDefinition)SelectedSSR).RollingNodeId.ToString());
            }
            m_socketService.Send(command.ToString());
        }

        private void OnPickElements(object param)
        {
            // For a saved hot spot, a "FreeEdge" pick colour starts stiffener picking and sets
            // m_IsInPickMode. Any other colour goes to ViewCall(true). An unsaved hot spot is
            // saved first through SaveExistingHotSpot.
            if (SelectedSSR != null && SelectedSSR.FatigueElements != null && SelectedSSR.FatigueElements.Count > 0)
            {
                if (IsExisting)
                {
                    if (SelectedSSR.PickColor == "FreeEdge")
                    {
                        m_socketService.Send("csrs_select.picking|TRUE|STIFF|");
                        m_IsInPickMode = true;
                    }
                    else ViewCall(true);
                }
                else
                    SaveExistingHotSpot();
            }
            else
            {
                if (IsExisting)
                {
                    if (SelectedSSR.PickColor == "FreeEdge")
                    {
                        m_socketService.Send("csrs_select.picking|TRUE|STIFF|");
                        m_IsInPickMode = true;
                    }
                    else ViewCall(true);
                }
                else
                    SaveExistingHotSpot();
            }
        }
        #endregion
    }
}
