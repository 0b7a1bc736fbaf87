using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// View model of the fatigue assessment view.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Called when the implementer has been navigated to.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Reset workflow validation result.
            int iWorkFlow = this.m_workflows["FatigueAssessmentView"].Value;
            // Only errors of this view's workflow are removed, and errors of other workflows stay.
            IEnumerable<CsrsValidationError> errors = GetValidationErrors().Where(x => x.WorkflowID == iWorkFlow);
            if (errors != null)
                RemoveValidationErrors(errors);
            
            this.SetFTGHotspotSource(null);
            this.SetResults(false);
            this.InitializeFatigueAssessmentSection();
            // -1 marks no selected row or column in each grid.
            this.SelectedOutputRow = -1;
            this.SelectedOutputColumn = -1;
            this.SelectedParamRow = -1;
            this.SelectedParamCol = -1;
            this.SelectedConditionRow = -1;
            this.SelectedConditionCol = -1;
            this.SelectedMemberRow = -1;
            this.IsFTGReportGenerationAllowed = true;
            this.IsResultStale = false;
            this.IsRerunRequired = false;
            this.m_isAddGroup = true;
            this.SelectedFolderIndex = -1;
            this.SetNavigationContext(navigationContext);
            this.setRegionFromSource();
            // Sent after all state is reset, so the graphics side is built against cleared
            // selections.
            string sCommand = "csrs_fatassess.construct|";
            this.m_socketService.SendData(sCommand);
        }

        #region Call from Grid Context menu

        /// <summary>
        /// Method to Create Fatigue assessment folder and hotspot definitions
        /// from the context menu tree view of Fatigue assessment structure.
        /// </summary>
        /// <param name="folder">Node model of the tree from contect menu</param>
        public void Refresh(FatigueAssessmentFolderDefinition folder)
        {
            this.FatigueFolders.Add(folder);
            this.SetFTGFoldersSource(folder);
        }

        /// <summary>
        /// Method to Create Fatigue assessment folder and hotspot definitions
        /// from the context menu tree view of Fatigue assessment structure.
        /// </summary>
        /// <param name="group">Node model of the tree from contect menu</param>
        public void Refresh(FatigueHotSpotDefinition group)
        {
            this.FatigueHotspotLocations.Add(group);
            // The new hot spot is always kept in the list but is shown only while a folder is
            // current.
            if (this.CurrentFolder != null)
                this.SetFTGHotspotSource(group);
        }

        /// <summary>
        /// Sets the FTG current hotspot based on the tree context menu
        /// batch run and delete methods.
        /// </summary>
        /// <param name="group"></param>
        public void SetCurrentHotspot(FatigueHotSpotDefinition group)
        {
            // BatchRerun is set even when the hot spot is unchanged. The source is reloaded only
            // when a different hot spot is given.
            BatchRerun = true;
            if (this.CurrentHotspot == null || this.CurrentHotspot != group)
                this.SetFTGHotspotSource(group);
        }

        #endregion

        #region private methods

        public void RefreshAfterDelete()
        {
            this.SetExcelFTGFolders();
        }

        /// <summary>
        /// Method to display the Add/Edit/Delete context menu for 
        /// Fatigue assessment DataGrids.
        /// </summary>
        /// <param name="obj"></param>
        private void DisplayContextMenu(object obj)
        {
            // obj must be RoutedEventArgs whose source is a CsrsXamDataGrid.
            var datagrid = (obj as RoutedEventArgs).Source as CsrsXamDataGrid;
            // The stress readout grid always gets the elements menu, even when the beam is valid.
            if (IsFatigueBeamValid && datagrid.Name != "ElemStressReadOut")
                datagrid.DisplayGridContextMenu(GridContextMenu.FTGHotspotsTree);
            else
                datagrid.DisplayGridContextMenu(GridContextMenu.ElementsTree);
        }

        /// <summary>
        /// Method to display the Add/Edit/Delete context menu for
        /// Multibeam grid.
        /// </summary>
        /// <param name="obj"></param>
        private void DisplayMultiBeamContextMenu(object obj)
        {
            var datagrid = (obj as RoutedEventArgs).Source as CsrsXamDataGrid;
            if (IsFatigueBeamValid)
                datagrid.DisplayGridContextMenu(GridContextMenu.EditSFMember);
            else
                datagrid.DisplayGridContextMenu(GridContextMenu.ElementsTree);
        }

        /// <summary>
        /// Enables the element pick action from the element entry form.
        /// </summary>
        /// <param name="obj">The string source.</param>
        private void ElementEditStart(object obj)
        {
            m_isElemPick = true;
            m_elemSource = obj.ToString();

            StringBuilder sbCommand = new StringBuilder("csrs_select.picking");
            // bool.ToString gives "True", so it is lowered, e.g.
            // "csrs_select.picking|true|PLATE|".
            sbCommand.AppendFormat("|{0}", true.ToString().ToLower());
            // Contains is case-sensitive: only a source containing "Beam" picks stiffeners, and
            // any other source picks plates.
            if (m_elemSource.Contains("Beam"))
                sbCommand.AppendFormat("|{0}|", "STIFF");
            else
                sbCommand.AppendFormat("|{0}|", "PLATE");

            m_socketService.SendData(sbCommand.ToString());
        }

        /// <summary>
        /// Method to load the members in Fatigue assessment Grid.
        /// </summary>
        public void UpdateResults()
        {
            this.SetFatigueAssessmentMemberSource();
        }

        /// <summary>
        /// Gets or sets the weld joint category of the hot spot.
        /// </summary>
        public System.Nullable<WeldJointCategory> HSWeldJointCat { get; set; }
        #endregion

        #region Properties

        #endregion

        #region Popup Methods

        /// <summary>
        /// Method to create the Popup to input folder name
        /// </summary>
        private void TriggerAddNew()
        {
            m_isPopupOpen = true;
            // Deferred to ContextIdle so the dialog opens only after pending input and layout
            // work. m_isPopupOpen is already true while the call waits and is cleared only after
            // the dialog result is handled. Without an application there is nothing to wait for.
            if (System.Windows.Application.Current == null)
            {
                AddNew();
                return;
            }
            System.Windows.Application.Current.Dispatcher.BeginInvoke(
        System.Windows.Threading.DispatcherPriority.ContextIdle,
        new Action(AddNew));
        }

        /// <summary>
        /// Method to pop up Dialog to add New Folder.
        /// </summary>
        private void AddNew()
        {
            // Each character of the name must be a letter, digit, hyphen, underscore or
            // whitespace.
            string pattern = "[a-zA-Z0-9-_\\s]";
            string name = string.Empty;
            string caption = string.Empty;
            // m_isAddGroup selects hot spot (true) or folder (false). OnNavigatedTo sets it to
            // true, so hot spot is the default.
            name = m_isAddGroup ? "Hot Spot Name" : "Folder Name";
            caption = m_isAddGroup ? m_IsHotSpotRenaming ? "Rename Hot Spot" : "Add New Hot Spot" :
                                     m_IsFolderRenaming ? "Rename Folder" : "Add New Folder";

            // Names are checked against the "Fatigue Assessment" group of the filter tree. If no
            // group has that name, null is passed.
            ValidationRule validgroupnames = GetGroupNameValidationRule(
                    FatigueAssessmentsDefinitionP
                        .FirstOrDefault(p => p.Name.Equals("Fatigue Assessment")));

            IAddGroupView groupView = CsrsFrameworkHelper.ResolveContainerObject<IAddGroupView>
                                                 ("AddGroupTreeNodeView");
            // A rename needs CurrentHotspot or CurrentFolder to be set, because its name is read
            // here as the starting text.
            string oldname = m_isAddGroup ? m_IsHotSpotRenaming ? this.CurrentHotspot.Name : string.Empty
                            : m_IsFolderRenaming ? this.CurrentFolder.Name : string.Empty;
            
            groupView.ShowAdd(oldname, caption, name,
                pattern, validgroupnames);

            if (m_isAddGroup)
            {
                this.NewName = groupView.AddGroupedResult();
                // Adding needs a non-empty name. Renaming needs a name that differs from the
                // current one ignoring case, so a change of case alone goes to the cancel path.
                if ((!string.IsNullOrEmpty(this.NewName) && !m_IsHotSpotRenaming) ||
                    (m_IsHotSpotRenaming && !string.IsNullOrEmpty(this.NewName) && this.CurrentHotspot.Name.ToLower() != this.NewName.ToLower()))
                {
                    OnPopupCreated(null);
                }
                else
                {
                    OnPopupCancelled(null);
                }
            }
            else
            {
                this.FolderName = groupView.AddGroupedResult();
                // Same rule as for hot spots: a non-empty new folder name, or a rename that
                // differs ignoring case.
                if ((!string.IsNullOrEmpty(this.FolderName) && !m_IsFolderRenaming) ||
                    (m_IsFolderRenaming && !string.IsNullOrEmpty(this.FolderName) && this.CurrentFolder.Name.ToLower() != this.FolderName.ToLower()))
                {
                    OnFolderPopupCreated(null);
                }
                else
                {
                    OnFolderPopupCancelled(null);
                }
            }

            m_isPopupOpen = false;
        }
        #endregion

        /// <summary>
        /// Explicit values pin each member to 0–7, so reordering members does not change them.
        /// </summary>
        private enum ExcelFTG
        {
            HotSpotName = 0,
            FileName = 1,
            TabPage = 2,
            OutputRow = 3,
            OutputCol = 4,
            ParamRow = 5,
            ParamCol = 6,
            FatigueLife = 7,
        };
    }
}
