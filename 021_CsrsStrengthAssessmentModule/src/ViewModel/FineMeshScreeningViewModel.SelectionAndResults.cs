using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using TORNENO.RuleEngineWrapper.DAC;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    // Members of the fine-mesh screening view model that its pieces use and none declares,
    // written from their callers: the screen's state, the structures' selection and results, and
    // the group tree's calls (IFineMeshGroupTreeInteractions).
    public partial class FineMeshScreeningViewModel
    {
        /// <summary>The batch re-run's name of Evaluate_BatchReRun.</summary>
        public void FatScrnSolverCalc(GroupNodeModel node) => Evaluate_BatchReRun(node);

        private List<int> m_SelectedLoadCase = new List<int>();
        private int m_structureNumber;

        #region Screen state

        public string HeaderTitle { get; set; }
        public bool IsBracketToe { get; set; }
        public string LoadCaseNumber { get; set; }
        public double MaximumL { get; set; }
        public int StructureIDForMaximumL { get; set; }
        public int ActiveStructureRootID { get; set; }
        public object SelectedItem { get; set; }
        public ObservableCollection<LoadCase> LoadCases { get; } = new ObservableCollection<LoadCase>();
        public List<BulkheadInformation> BulkheadList { get; private set; } = new List<BulkheadInformation>();

        /// <summary>The grid of the selected load case (this view model holds its load case number).</summary>
        public FineMeshScreeningViewModel LoadGridModel
        {
            get { return this; }
        }

        /// <summary>The structures shown are those under the FE model's fine-mesh screening folder.</summary>
        public int StructureRootID
        {
            get { return m_FineMeshFolder != null ? m_FineMeshFolder.ID : 0; }
        }

        public StrengthFineMeshScreening StrFMModel
        {
            get { return m_StrFMModel; }
        }

        public StrengthFineMeshScreening StrengthFineMeshScreeningItem
        {
            get { return m_StrFMModel; }
        }

        public ObservableCollection<int?> AllowedOpenings
        {
            get { return m_StrFMModel.AllowedOpenings; }
        }

        /// <summary>The load cases picked (by id), under the names the results read them by.</summary>
        public ObservableCollection<string> SelectedLoadCases
        {
            get { return m_LoadCaseList; }
        }

        public ObservableCollection<string> SrLoadCases
        {
            get { return m_LoadCaseList; }
        }

        public ObservableCollection<StrFMStructureOutput> SelectedLoadCasesSrOut
        {
            get { return m_fmOuput; }
        }

        public ScreeningStructureType SelectedStructureType
        {
            get { return StrType; }
            set { StrType = value; }
        }

        /// <summary>The selected structure under the names the opening and result pieces read it by.</summary>
        public StrengthFMSubStructure SelectedOpening
        {
            get { return SelectedSubStructure; }
            set { SelectedSubStructure = value; }
        }

        public StrengthFMSubStructure FineMeshScreeningData
        {
            get { return SelectedSubStructure; }
        }

        public bool IsSubStructureSelected
        {
            get { return m_isSubStructureSelected; }
            set { m_isSubStructureSelected = value; NotifyPropertyChange("IsSubStructureSelected"); }
        }

        private string m_settingsImagePath;
        public string SettingsImagePath
        {
            get { return m_settingsImagePath; }
            set { m_settingsImagePath = value; NotifyPropertyChange("SettingsImagePath"); }
        }

        private string m_selectedLoadCase;
        public string SelectedLoadCase
        {
            get { return m_selectedLoadCase; }
            set { m_selectedLoadCase = value; NotifyPropertyChange("SelectedLoadCase"); }
        }

        private string m_strFMResultLC;
        public string StrFMResultLC
        {
            get { return m_strFMResultLC; }
            set { m_strFMResultLC = value; NotifyPropertyChange("StrFMResultLC"); }
        }

        private double? m_shellCorrosion, m_trussCorrosion;
        public double? ShellCorrosion
        {
            get { return m_shellCorrosion; }
            set { m_shellCorrosion = value; NotifyPropertyChange("ShellCorrosion"); }
        }

        public double? TrussCorrosion
        {
            get { return m_trussCorrosion; }
            set { m_trussCorrosion = value; NotifyPropertyChange("TrussCorrosion"); }
        }

        /// <summary>
        /// The selected structure's results: whether it passed, its utilisation (SrUL), the lower
        /// and upper ends of its plot (SrZmax holds the worst load case) and the load case shown.
        /// </summary>
        private bool m_srAcceptable;
        private double? m_srUL, m_srQL, m_srZmin, m_srZmax;
        private string m_srSelectedLDCS;
        public bool SrAcceptable { get { return m_srAcceptable; } set { m_srAcceptable = value; NotifyPropertyChange("SrAcceptable"); } }
        public double? SrUL { get { return m_srUL; } set { m_srUL = value; SrAcceptable = value < 1; NotifyPropertyChange("SrUL"); } }
        public double? SrQL { get { return m_srQL; } set { m_srQL = value; NotifyPropertyChange("SrQL"); } }
        public double? SrZmin { get { return m_srZmin; } set { m_srZmin = value; NotifyPropertyChange("SrZmin"); } }
        public double? SrZmax { get { return m_srZmax; } set { m_srZmax = value; NotifyPropertyChange("SrZmax"); } }
        public string SrSelectedLDCS { get { return m_srSelectedLDCS; } set { m_srSelectedLDCS = value; NotifyPropertyChange("SrSelectedLDCS"); } }

        /// <summary>The structure whose results the view shows; setting it loads them.</summary>
        private StrengthFMSubStructure m_computedStructureResult;
        public StrengthFMSubStructure ComputedStructureResult
        {
            get { return m_computedStructureResult; }
            set
            {
                m_computedStructureResult = value;
                if (value != null)
                {
                    LoadStructureOutput(value);
                }
                NotifyPropertyChange("ComputedStructureResult");
            }
        }

        /// <summary>The result rows of the screening set's validated structures in the load cases picked.</summary>
        public IEnumerable<StrFMStructureOutput> StructureResult
        {
            get
            {
                var rows = new List<StrFMStructureOutput>();
                StrengthFineMeshScreening set = SelectedItem as StrengthFineMeshScreening ?? m_StrFMModel;
                foreach (StrengthFMSubStructure structure in set.StrengthFMSubStructures.Where(s => s.SrValidated))
                {
                    new DataAccess().GetFMSResults(structure.Geometry.StructureId, LoadCaseIds(), rows);
                }
                return rows;
            }
        }

        /// <summary>Raised before the results of a screening are read, and once every structure screened has its status.</summary>
        public event Action ClearManagedResourceCacheEvent = delegate { };
        public event Action<IEnumerable<StrengthFMSubStructure>> FmScreeningCompleteEvent = delegate { };

        #endregion

        #region Notification and messages

        private void NotifyPropertyChange(string propertyName)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>Tells the view that every value may have changed.</summary>
        private void OnPropertyChanged()
        {
            OnPropertyChanged(string.Empty);
        }

        private void PropertyHasChanged(BaseItem model)
        {
            model.FireModelChanged(model, model);
        }

        /// <summary>The default screening criteria follow the structure type.</summary>
        private void NotifyDefaultCriteria()
        {
            NotifyPropertyChange("ScreeningFactor");
            NotifyPropertyChange("PermScreeningFactor");
            NotifyPropertyChange("MaxPermScreeningFactor");
        }

        private void ShowMessage(IDialogService dialogService, string caption, string message)
        {
            dialogService.ShowMessage(caption, message, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        private void ShowMessageBox(IDialogService dialogService, string caption, string message, Window owner)
        {
            dialogService.ShowMessageBox(caption, message, MessageBoxButton.OK, MessageBoxImage.Warning, owner);
        }

        private bool ShowConfirmation(IDialogService dialogService, string caption, string message, Window owner)
        {
            return dialogService.ShowMessageBox(caption, message, MessageBoxButton.YesNo, MessageBoxImage.Question, owner) == MessageBoxResult.Yes;
        }

        #endregion

        #region Screening set up

        /// <summary>The screening model of the FE model, its inputs' choices, load cases and structures.</summary>
        private void InitializeScreening()
        {
            InitilizeModel();
            Initialize();
            LoadCases.Clear();
            LoadCases.AddRange(GetProject().LoadCases);
            InitLoadCaseDetails();
            PopulateSelectedLoadCases();
            PopulateStructures();
            SetFirstSelected();
        }

        private StrengthAssessmentProject GetProject()
        {
            return StrengthAssessmentProject.Instance;
        }

        private void LoadBulkheads()
        {
            BulkheadInformationModel bulkheads = ModelManager.GetBulkheadInformation();
            BulkheadList = bulkheads?.BHDInfoColl != null ? bulkheads.BHDInfoColl.ToList() : new List<BulkheadInformation>();
        }

        /// <summary>Heel locations apply only where the stringer heel is a structure type (not for bulk carriers).</summary>
        private void DetermineHeeling()
        {
            if (!m_structureTypes.ContainsKey(ScreeningStructureType.HStringerHeel))
            {
                m_heelLocations.Clear();
            }
        }

        private bool CheckIsEditable()
        {
            return m_StrFMModel != null && !IsBusy;
        }

        private string GetFolderNameForNode(ScreeningStructureType type)
        {
            return GetStringFromType(type);
        }

        /// <summary>
        /// A name for a new structure of the type chosen (or, for a structure given, of its
        /// detail): the type's name with the next number no structure of the set has.
        /// </summary>
        private void AddUniqueStructureName()
        {
            m_AddNewName = UniqueName(GetStringFromType(m_strType));
        }

        private void AddUniqueStructureName(NDataAttribute<DetailType> detail, int start, StrengthFMSubStructure structure)
        {
            m_structureNumber = start;
            structure.DisplayText = UniqueName(detail.Value.ToString());
            structure.Geometry.SubStructure = structure.DisplayText;
        }

        private string UniqueName(string prefix)
        {
            IEnumerable<string> names = m_StrFMModel != null ? m_StrFMModel.StrengthFMSubStructures.Select(s => s.DisplayText) : Enumerable.Empty<string>();
            string name;
            do
            {
                name = prefix + " " + (++m_structureNumber);
            }
            while (names.Contains(name));
            return name;
        }

        #endregion

        #region Selection

        private void ResetSelectedSubStructure(StrengthFMSubStructure structure)
        {
            m_IsResetInProgress = true;
            try
            {
                PopulateDefinitionInputs(structure);
                LoadStructureOutput(structure);
            }
            finally
            {
                m_IsResetInProgress = false;
            }
        }

        private void ResetSelection()
        {
            SubStructure = null;
            StrFMOuput.Clear();
            ClearResultsDisplay();
        }

        private void HideEntryAssist()
        {
            IsSubStructureSelected = false;
        }

        private void UpdateSelectionState()
        {
            IsSubStructureSelected = m_SelectedSubStructure != null;
            RefreshReEvaluateEnabled();
        }

        private void RefreshReEvaluateEnabled()
        {
            EnableCalcCriteria = EnableDiableEvaluateCalcCriteria();
        }

        /// <summary>The screen's inputs show the structure's.</summary>
        private void PopulateDefinitionInputs(StrengthFMSubStructure structure)
        {
            SubStructure = structure;
            if (structure == null)
            {
                return;
            }
            OpnDefIndex = structure.OpeningDefId.Value ?? 0;
            LocalXDirIndex = (int)structure.Geometry.LocalXdirType;
            PopulateImage();
        }

        /// <summary>The structure's elements as they are now are the ones accepted, and the viewer shows them.</summary>
        private void PopulateSelectedElements(StrengthFMSubStructure structure)
        {
            structure.AcceptPanel();
            HighlightSelectedStructureElements(structure);
        }

        private void UpdateOpeningImage()
        {
            PopulateImage();
            ImageSourceOtherDetails = SettingsImagePath;
        }

        /// <summary>A change of the structure's panel goes through only when the user confirms it (else it is undone).</summary>
        private bool UpdateStructureBuilder(StrengthFMSubStructure structure, string propName)
        {
            return !structure.HasPanelChanged() || ConfirmCommitOrUndo(structure, propName);
        }

        /// <summary>The opening definition's dimensions and elements become the selected structure's.</summary>
        private void ApplyPanelOpening(StrengthFMSubStructure opening)
        {
            SelectedSubStructure.Dimension.Value = opening.Dimension.Value;
            SelectedSubStructure.Width.Value = opening.Width.Value;
            SelectedSubStructure.Height.Value = opening.Height.Value;
            SelectedSubStructure.ClearFineMeshElements();
            SelectedSubStructure.FineMeshElements.AddRange(opening.FineMeshElements);
        }

        private void ClearSubDetailViewCache()
        {
            StrFMOuput.Clear();
            ImageSourceOtherDetails = null;
        }

        private void UpdateComponentDetailTable()
        {
            PopulateStructures();
        }

        /// <summary>The selected structure's result display, its minimum and maximum included.</summary>
        private void BoundaryConditionMMPlots()
        {
            RefreshResults(SelectedSubStructure);
        }

        private void HighlightSelectedStructureElements(StrengthFMSubStructure structure)
        {
            if (structure != null && m_IsNavigatedTo)
            {
                m_SocketServices.SendCommand("csrs_group.hilight|" + structure.ID);
            }
        }

        /// <summary>The viewer shows the screening folder of the selected structure's type.</summary>
        private void HighlightSubStructureElements()
        {
            if (SelectedSubStructure == null || m_FineMeshFolder == null || !m_IsNavigatedTo)
            {
                return;
            }
            GroupNodeModel folder = m_FineMeshFolder.Children.FirstOrDefault(n => n.Title == SelectedSubStructure.ScreeningAreaIdentifier);
            if (folder != null)
            {
                m_SocketServices.SendCommand("csrs_group.hilight|" + folder.ID);
            }
        }

        private void FineMeshScreeningViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SrSelectedLDCS" && IsSubStructureSelected)
            {
                LoadStructureOutput(SelectedSubStructure);
            }
        }

        #endregion

        #region Picking

        private bool CanPickElements(object param)
        {
            return SelectedSubStructure != null;
        }

        /// <summary>The first press starts picking the structure's elements in the viewer; the second accepts them.</summary>
        private void OnPickElements(object param)
        {
            if (!IsPickElements)
            {
                IsPickElements = true;
                m_IsInPickMode = true;
                m_SocketServices.SendMessage("csrs_select.picking|TRUE|PLATE|");
                return;
            }
            IsPickElements = false;
            m_IsInPickMode = false;
            m_SocketServices.SendMessage("csrs_select.picking|FALSE|PLATE|");
            UpdateFMStructureUsingPanels(SelectedOpening);
        }

        /// <summary>While picking, the element ids the viewer sends become the selected structure's elements.</summary>
        private void m_SocketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (!m_IsInPickMode || SelectedSubStructure == null || string.IsNullOrEmpty(e.Message))
            {
                return;
            }
            int id;
            List<int> ids = e.Message.Split('|').Where(p => int.TryParse(p, out id)).Select(int.Parse).ToList();
            foreach (int elementId in ids.Where(i => SelectedSubStructure.FineMeshElements.All(f => f.EID != i)))
            {
                var element = new FineMeshElement();
                element.ElementID.Value = elementId;
                SelectedSubStructure.FineMeshElements.Add(element);
            }
        }

        private void m_SocketServices_ErrorDetected(object sender, MessageEventArgs e)
        {
            m_dialogService.ShowMessage("FM Screening", e.Message, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        #endregion

        #region Screening and results

        private void EvaluateSingle(IEnumerable<StrengthFMSubStructure> structures, GroupNodeModel node)
        {
            TriggerScreening(structures, node);
        }

        private void EvaluateBatch(IEnumerable<StrengthFMSubStructure> structures, GroupNodeModel node)
        {
            TriggerScreening_Batchrerun(structures, node);
        }

        /// <summary>Screens the structures one after the other, then posts each one's results.</summary>
        private void RunScreening_Batchrerun(IEnumerable<StrengthFMSubStructure> structures)
        {
            foreach (StrengthFMSubStructure structure in structures)
            {
                structure.SrResult = PerformScreeningCheck(structure);
            }
            PostScreeningEvalResults_Batchrerun(structures);
        }

        /// <summary>The group tree node of the structure shows whether it passed.</summary>
        private void UpdateStructureStatus(StrengthFMSubStructure structure)
        {
            if (m_FineMeshFolder != null && m_FineMeshFolder.GetAllChildGroups().Any(n => Equals(n.Tag, structure)))
            {
                UpdateGroupNodeStatus(structure);
            }
        }

        /// <summary>
        /// The result rows of the structure: of every load case picked, or (not detailed) of its
        /// worst load case only.
        /// </summary>
        private void LoadStructureOutput(StrengthFMSubStructure structure)
        {
            StrFMOuput.Clear();
            if (structure == null || !structure.SrValidated)
            {
                return;
            }
            Tuple<double, int> results = GetResults(structure);
            if (!IsDetailedResults)
            {
                foreach (StrFMStructureOutput row in StrFMOuput.Where(r => r.UsedLoadCaseId != results.Item2).ToList())
                {
                    StrFMOuput.Remove(row);
                }
            }
        }

        /// <summary>The highest utilisation of the structures and the id of the structure that has it.</summary>
        private Tuple<double, int> GetDetailsMaximumL()
        {
            StrengthFMSubStructure worst = StrFMScreeningStructures.Where(s => s.SrUL.HasValue).OrderByDescending(s => s.SrUL).FirstOrDefault();
            return worst == null ? Tuple.Create(0.0, 0) : Tuple.Create(worst.SrUL.Value, worst.ID);
        }

        private List<int> LoadCaseIds()
        {
            return m_LoadCaseList.Where(lc => !lc.Equals(WORSTLC)).Select(lc => Convert.ToInt32(lc)).ToList();
        }

        /// <summary>The structure's results are dropped from the engine and it leaves the list.</summary>
        private void DeleteSubStructure(StrengthFMSubStructure structure)
        {
            DeleteGroupfromDB(structure);
            StrFMScreeningStructures.Remove(structure);
        }

        /// <summary>The tree shows the node chosen, and the structure it stands for is deleted.</summary>
        private void NavigateToNode(GroupNodeModel node)
        {
            node.IsSelected = true;
            Delete(node);
        }

        #endregion

        #region IFineMeshGroupTreeInteractions

        /// <summary>A structure made in the group tree joins the set and the list, and is selected.</summary>
        public void GroupCreated(StrengthFMSubStructure structure)
        {
            structure.StructureRootID = StructureRootID;
            structure.Geometry.SubStructure = structure.DisplayText;
            m_StrFMModel.StrengthFMSubStructures.Add(structure);
            StrFMScreeningStructures.Add(structure);
            SelectedSubStructure = structure;
        }

        /// <summary>A changed structure loses its results and, when selected, shows its inputs again.</summary>
        public void GroupUpdated(StrengthFMSubStructure structure)
        {
            ClearResults(structure);
            if (structure == SelectedSubStructure)
            {
                ResetSelectedSubStructure(structure);
            }
        }

        /// <summary>The structure takes the node's new name.</summary>
        public void Rename(GroupNodeModel node)
        {
            StrengthFMSubStructure structure = node.Tag as StrengthFMSubStructure;
            if (structure != null)
            {
                structure.DisplayText = node.DisplayText;
                structure.Geometry.SubStructure = node.DisplayText;
            }
        }

        #endregion
    }

    /// <summary>
    /// The strength assessment's project as the fine-mesh screening reads it: the strength load
    /// cases of the activated FE model (its main load cases).
    /// </summary>
    public class StrengthAssessmentProject
    {
        public static StrengthAssessmentProject Instance { get; } = new StrengthAssessmentProject();

        public StrengthAssessmentProject CurrentModel
        {
            get { return this; }
        }

        public ObservableCollectionExtention<LoadCase> MainLoadCases
        {
            get
            {
                LoadCaseControlModel ldcs = ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel());
                return ldcs != null ? ldcs.LoadCases : new ObservableCollectionExtention<LoadCase>();
            }
        }

        public IEnumerable<LoadCase> LoadCases
        {
            get { return MainLoadCases; }
        }
    }

    /// <summary>The project's ship and hull types, as the fine-mesh screening reads them (ModelManager's project model).</summary>
    internal class ProjectModelService
    {
        private readonly ProjectModel m_project;

        private ProjectModelService(ProjectModel project)
        {
            m_project = project;
        }

        public static ProjectModelService GetProjectModel()
        {
            return new ProjectModelService(ModelManager.GetProjectModel());
        }

        public ProjectModelService ParentStructure
        {
            get { return this; }
        }

        public ProjectModelService HullStructure
        {
            get { return this; }
        }

        public ShipType ShipType
        {
            get { return m_project.GetShipType(); }
        }

        public HullType HullType
        {
            get { return m_project.GetHullType(); }
        }
    }

    /// <summary>The property name of a data attribute.</summary>
    internal static class TypeUtilities
    {
        public static string GetMemberName(IDataAttribute attribute)
        {
            return attribute.PropName;
        }
    }

    /// <summary>The text of a message code (the Errors resources).</summary>
    internal sealed class ResourceManager
    {
        public static ResourceManager Instance { get; } = new ResourceManager();

        public string GetString(string code)
        {
            return StringResourceHelper.GetString(code);
        }
    }

    /// <summary>The ids of a group tree node and the nodes below it, as the viewer's group commands take them.</summary>
    internal static class GroupNodeUtility
    {
        public static string GetAllSubNodesStringIDs(GroupNodeModel node)
        {
            return string.Join(",", new[] { node }.Concat(node.RecurseCollection()).Select(n => n.ID));
        }
    }

    internal static class FineMeshScreeningCommands
    {
        /// <summary>A step the user may undo was added: the undo command's sources ask again whether it can run.</summary>
        public static void AddCommand(this DelegateCommand<object> undoCommand)
        {
            undoCommand.RaiseCanExecuteChanged();
        }
    }
}
