/*
 * Handles the fine mesh screening tree and its commands: evaluating, deleting and checking
 * substructures, picking load cases, and setting each node's status. Tree nodes are linked to
 * `StrengthFMSubStructure` records through the `ModelID` of the node's `Tag`, and `m_StrFMModel`
 * holds the records. Deleting a node adds an undo step, updates the tree, sends a socket message
 * and deletes the model objects. Load case selection is kept as integer IDs in
 * `m_SelectedLoadCase` and copied as strings into `m_LoadCaseList` for display.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Infragistics.Windows.Controls;
using TORNENO.RuleEngineWrapper.DAC;
using Csrs.Common.CommonEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using SubstructureModel = Csrs.DataModel.Entities.StrengthFMSubStructure;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class FineMeshScreeningViewModel : BaseViewModel, IFineMeshGroupTreeInteractions
    {
        #region Import Opening

        private void ImportOpening(object param)
        {

        }

        #endregion


        #region Node Operations

        /// <summary>
        /// Evaluate batch re-run
        /// </summary>
        /// <param name="node"></param>
        public void Evaluate_BatchReRun(GroupNodeModel node)
        {
            // Group names of the category folders; a node with one of these names stands for all
            // substructures below it rather than a single substructure.
            List<string> fmEvalList = new List<string>(new string[]{"Fine Mesh Screening", "Small Opening",
            "Bracket Toe","Hatch Corner","H. Stringer Heel","Other Details"});

            //Check the loadcases to perform calculation
            if (!GetProject().LoadCases.Any())
            {
                // With no load cases in the project the batch re-run stops silently, unlike
                // Evaluate, which warns the user.
                return;
            }

            List<StrengthFMSubStructure> subStructures = new List<StrengthFMSubStructure>();
            if (fmEvalList.Contains(node.GroupName))
            {
                // If the node is a folder evaluate its sub structures
                List<int> strIDs = node.GetAllChildGroups().Select(n => ((SubstructureModel)n.Tag).ModelID).ToList();
                // Only substructures whose ID matches a child group's ModelID are kept, so child
                // groups without a matching record are dropped without error.
                subStructures = m_StrFMModel.StrengthFMSubStructures.Where(s => strIDs.Contains(s.ID)).ToList();
            }
            else
            {
                // First throws if no substructure has the node's ModelID, so a leaf node must
                // always be backed by a record in the model.
                StrengthFMSubStructure fineMeshSubStr = m_StrFMModel.StrengthFMSubStructures.First(s => s.ID.Equals(((SubstructureModel)node.Tag).ModelID));
                subStructures.Add(fineMeshSubStr);
            }

            EvaluateBatch(subStructures, node);
        }

        /// <summary>
        /// Evaluate each node
        /// </summary>
        /// <param name="node"></param>
        public void Evaluate(GroupNodeModel node)
        {
            List<string> fmEvalList = new List<string>(new string[]{"Fine Mesh Screening", "Small Opening",
            "Bracket Toe","Hatch Corner","H. Stringer Heel","Other Details"});

            //Check loadcases is not empty
            if (!GetProject().LoadCases.Any())
            {
                // Warns the user that load cases are needed before any evaluation starts.
                m_dialogService.ShowMessageBox("FM Screening", Csrs.Common.StringResourceHelper.GetString("GFM0006"), MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                return;
            }

            List<StrengthFMSubStructure> subStructures = new List<StrengthFMSubStructure>();
            if (fmEvalList.Contains(node.GroupName))
            {
                // If the node is a folder evaluate its sub structures
                List<int> strIDs = node.GetAllChildGroups().Select(n => ((SubstructureModel)n.Tag).ModelID).ToList();
                subStructures = m_StrFMModel.StrengthFMSubStructures.Where(s => strIDs.Contains(s.ID)).ToList();
            }
            else
            {
                StrengthFMSubStructure fineMeshSubStr = m_StrFMModel.StrengthFMSubStructures.First(s => s.ID.Equals(((SubstructureModel)node.Tag).ModelID));
                subStructures.Add(fineMeshSubStr);
            }

            // The same selection that the batch re-run builds is passed to the single evaluation
            // path here, with the clicked node.
            EvaluateSingle(subStructures, node);
        }

        /// <summary>
        /// Delete each node
        /// </summary>
        /// <param name="node"></param>
        public void Delete(GroupNodeModel node)
        {
            StrengthFMSubStructure subStructure = m_StrFMModel.StrengthFMSubStructures.First(s => s.ID.Equals(((SubstructureModel)node.Tag).ModelID));

            // The substructure's StructureType chooses the category folder that holds its tree
            // node.
            string folderName = GetFolderNameForNode((ScreeningStructureType)(short)subStructure.StructureType);
            // The undo step is recorded before any part of the model or tree changes.
            UndoCommand.AddCommand();
            ScreeningFolderModel fineMeshFolder = (ScreeningFolderModel)m_FineMeshFolder.Children.First(n => ((GroupNodeModel)n).GroupName.Equals(folderName));
            DeleteSubStructure(subStructure);

            // The tree node is found by comparing its Tag with the substructure object itself, not
            // by ID.
            GroupNodeModel nodeToDelete = fineMeshFolder.Children.First(a => a.Tag.Equals((SubstructureModel)subStructure));
            fineMeshFolder.Children.Remove(nodeToDelete);
            //Socket---------
            StringBuilder sb = new StringBuilder("csrs_group.delete");
            // The message sent to the socket has the form csrs_group.delete|ids|, where the IDs
            // come from the removed node and all of its sub-nodes.
            sb.AppendFormat("|{0}|", GroupNodeUtility.GetAllSubNodesStringIDs(nodeToDelete));
            m_SocketServices.SendMessage(sb.ToString());

            subStructure.Delete();

            // ToList takes a copy of the element collection first, so deleting elements does not
            // change the sequence while it is being walked.
            subStructure.StrengthFMElements.ToList().ForEach(elm => elm.Delete());
           
            // The exclusion rule validator is switched off only while the substructure is removed
            // from the collection, then switched on again.
            m_StrFMModel.SuppressExclusionRuleValidator = false;
            m_StrFMModel.StrengthFMSubStructures.Remove(subStructure);
            m_StrFMModel.SuppressExclusionRuleValidator = true;

            // The detail table and the boundary condition plots are refreshed to drop the deleted
            // substructure.
            UpdateComponentDetailTable();
            BoundaryConditionMMPlots();
        }

        private void DeleteGroupfromDB(StrengthFMSubStructure subStr)
        {
            // Deletes the group with the substructure's ID through DataAccess; any exception is
            // caught and discarded, so the caller carries on whatever the result.
            try
            {
                DataAccess dac = new DataAccess();
                dac.DeleteGroup(Convert.ToInt32(subStr.ID));
            }
            catch
            {
                //do nothing
            }
        }

        #endregion


        #region Delete SubStructure

        private void DeleteSubStructureCommand_Execute(object param)
        {
            string warningMsgCaption = "Delete Structure Warning";
            string warningMessage = String.Format(Csrs.Common.StringResourceHelper.GetString("S20001"), m_SelectedSubStructure.SubStructureLocation);
            MessageBoxResult result = m_dialogService.ShowMessageBox(warningMsgCaption, warningMessage, MessageBoxButton.YesNo, MessageBoxImage.Question, null);
            // Any answer other than No goes on to select the tree node.
            if (result.Equals(MessageBoxResult.No)) return;
                
            // The tree node is found by matching its ModelID against the selected substructure's
            // ID. The command then navigates to that node rather than deleting it here.
            GroupNodeModel nodeToDelete = m_FineMeshFolder.GetAllChildGroups().First(n => ((SubstructureModel)n.Tag).ModelID.Equals(Convert.ToInt32(m_SelectedSubStructure.ID)));
            NavigateToNode(nodeToDelete);
        }

        private bool DeleteSubStructureCommand_CanExecute(object param)
        {
            // The delete command is always enabled.
            return true;
        }


        #endregion


        #region Load Case Operations

        private void OnOpenLoadCaseDetails(object parameter)
        {
            ILoadCaseView view = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            // When nothing is selected yet, every non-null load case is preselected, and the
            // Contains check stops an ID from being added twice. When a selection already exists,
            // the LoadCases collection is cleared instead.
            if (m_SelectedLoadCase.Count == 0 && LoadCases.Count > 0)
            {
                foreach (var loadCase in LoadCases)
                {
                    if (loadCase != null)
                    {
                        if (!m_SelectedLoadCase.Contains(Convert.ToInt32(((LoadCase)loadCase).ID)))
                        {
                            m_SelectedLoadCase.Add(Convert.ToInt32(((LoadCase)loadCase).ID));
                        }
                    }
                }
            }
            else
            {
                LoadCases.Clear();
            }
            // The current selection is handed to the details view together with the callback that
            // receives the user's choice.
            view.ShowLoadCaseDetails(m_SelectedLoadCase, true, false, m_loadCaseDetailsCallBack, false, true); 
            RefreshReEvaluateEnabled();
        }

        private void GetSelectedLoadCaseIDs(object param)
        {
            if (param != null)
            {
                // The `as` cast sets the selection to null when param is not a List<int>, and
                // InitLoadCaseDetails checks for that null.
                m_SelectedLoadCase = param as List<int>;
            }
        }

        private void PopulateSelectedLoadCases()
        {
            // Rebuilds the display list from the selected IDs; for example, IDs {4, 7} become "4"
            // and "7", and "4" becomes the selected load case and the grid's load case number.
            m_LoadCaseList.Clear();
            foreach (var id in m_SelectedLoadCase)
            {
                m_LoadCaseList.Add(id.ToString());
            }

            if (!m_LoadCaseList.Any())
            {
                // With no selection, the selected load case is set to an empty string.
                SelectedLoadCase = string.Empty;
            }
            else
            {
                LoadGridModel.LoadCaseNumber = m_LoadCaseList.First();

                SelectedLoadCase = m_LoadCaseList.First();
            }

            // Item1 of the tuple is the maximum L value and Item2 is the ID of the structure it
            // came from.
            Tuple<double, int> detailsMxL = GetDetailsMaximumL();
            MaximumL = detailsMxL.Item1;
            StructureIDForMaximumL = detailsMxL.Item2;
        }

        private void InitLoadCaseDetails()
        {
            if (m_SelectedLoadCase == null) return;
            
            StrengthAssessmentProject proj = GetProject();
            List<LoadCase> loadCases = proj.LoadCases.ToList();
            // A non-empty selection keeps the project's order and skips stale IDs. For example,
            // project cases 1, 2 and 3 with selection {3, 9} give a list of only "3".
            if (m_SelectedLoadCase != null && m_SelectedLoadCase.Count > 0)
            {
                m_LoadCaseList.Clear();
                foreach (var loadCase in loadCases)
                {
                    if (m_SelectedLoadCase.Contains(Convert.ToInt32(((LoadCase)loadCase).ID)))
                    {
                        m_LoadCaseList.Add(Convert.ToInt32(((LoadCase)loadCase).ID).ToString());
                    }
                }
            }
            else
            {
                // With an empty selection, every project load case is listed, selected and marked
                // as checked.
                m_LoadCaseList.Clear();
                foreach (var loadCase in proj.LoadCases)
                {
                    m_LoadCaseList.Add(Convert.ToInt32(((LoadCase)loadCase).ID).ToString());
                    m_SelectedLoadCase.Add(Convert.ToInt32(((LoadCase)loadCase).ID));
                    loadCase.IsChecked = true;
                }
            }
        }

        #endregion

        private void UpdateGroupNodeStatus(StrengthFMSubStructure subStr)
        {
            // The node is found by comparing its Tag with the substructure object itself.
            GroupNodeModel affectedGroupNode = m_FineMeshFolder.GetAllChildGroups().First(n => ((SubstructureModel)n.Tag).Equals(subStr));
            bool hasAllCalculation;
            if (subStr.FMScreeningAllowableRatio.HasValue)
            {
                // A stored allowable ratio decides pass or fail and skips the other checks: 0.8
                // gives Failed, while 1.0 or more gives Passed.
                affectedGroupNode.LeafGroupTreeNodeStatus = subStr.FMScreeningAllowableRatio.Value < 1 ? GroupTreeNodeStatus.Failed : GroupTreeNodeStatus.Passed;
                return;
            }

            // Without a ratio, the node is InProgress only if the results its structure type needs
            // are present: both totals for fine mesh, the fine mesh total for bracket toes, and at
            // least one element for the other types. Otherwise it is Empty.
            switch ((ScreeningStructureType)(short)subStr.StructureType)
            {
                case ScreeningStructureType.FineMesh:
                    hasAllCalculation = subStr.TotalFineMeshMM.HasValue && subStr.TotalSubstructureMM.HasValue;
                    break;
                case ScreeningStructureType.BracketToe:
                    hasAllCalculation = subStr.TotalFineMeshMM.HasValue;
                    break;
                default:
                    hasAllCalculation = subStr.StrengthFMElements.Any();
                    break;
            }

            affectedGroupNode.LeafGroupTreeNodeStatus = hasAllCalculation ? GroupTreeNodeStatus.InProgress : GroupTreeNodeStatus.Empty;
        }

        #region AssessFatigueStrength

        private void OnCalculateFineMeshScreening(object args)
        {
            if (!GetProject().LoadCases.Any())
            {
                m_dialogService.ShowMessageBox("FM Screening", Csrs.Common.StringResourceHelper.GetString("GFM0006"), MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
                return;
            }
            List<StrengthFMSubStructure> subStructures = new List<StrengthFMSubStructure>() { m_SelectedSubStructure };
            // Only the selected substructure is evaluated, and no tree node is passed.
            EvaluateSingle(subStructures, null);
        }

        #endregion

    }
}
