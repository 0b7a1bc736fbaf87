/*
 * Edits the fatigue assessment report options: which element groups the report covers, plus a
 * command that opens the load case dialog in its fatigue-assessment mode. Each navigation reloads
 * the ticked groups from the stored evaluation model. Save writes back only the innermost ticked
 * groups, dropping any group that has a ticked descendant. Validation complains about an empty
 * selection only when the report is selected.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace Csrs.ReportUIModule.ViewModel
{
    public class ReportFatigueAssessEvaluationViewModel : ReportBaseViewModel
    {
        public ReportFatigueAssessEvaluationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            Header = "Fatigue Assessment Report Options";
            InitializeToCurrentModel();
            // Assigned after InitializeToCurrentModel, so it starts empty on every construction.
            SelectedLoadCases = new System.Collections.ObjectModel.ObservableCollection<LoadCase>();
            OpenLDCSelectionCmd = new DelegateCommand(OpenLDCSelectionExecute);
        }

        /// <summary>
        /// Command property to open the load case selection
        /// </summary>
        public DelegateCommand OpenLDCSelectionCmd { get; private set; }

        /// <summary>
        /// Open the load case window
        /// </summary>
        private void OpenLDCSelectionExecute()
        {
            // Resolved from the container by name each time the command runs.
            ILoadCaseView loadCaseView = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            loadCaseView.IsOpenedForLoadCaseCombinations = false;
            loadCaseView.IsOpenedFromFatigueAssessmentReportWindow = true;
            loadCaseView.ViewOpenedFor = null;
            loadCaseView.refreshFatigueAssessmentGroupList = false;
            // The flags above are set before ShowDialog so the view opens as the fatigue
            // assessment variant, not for load case combinations.
            loadCaseView.ShowDialog();
        }

        protected override ReportBaseModel ReportModel
        {
            get
            {
                // Read from the options model on every access, while m_ReportFAModel holds the
                // instance cached at the last initialization.
                return this.m_ReportOptionsModel.FatigueAssessEvaluationModel;
            }
        }

        /// <summary>
        /// Set in InitializeToCurrentModel and used by Validate and Save, so both act on the model
        /// loaded at the most recent navigation.
        /// </summary>
        private ReportFatigueAssessmentOptions m_ReportFAModel;

        protected override List<string> Available_Groups
        {
            get
            {
                return new List<string> { "Fatigue Assessment" };
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeToCurrentModel();
            base.OnNavigatedTo(navigationContext);
        }

        protected override void InitializeToCurrentModel()
        {
            SetSelections();
            m_ReportFAModel = m_ReportOptionsModel.FatigueAssessEvaluationModel;


            // All nodes below each root plus the roots, narrowed to those whose id is in the saved
            // group list.
            IEnumerable<GroupNodeModel> filteredGroupList = GroupTreeData.SelectMany(n => n.RecurseCollection()).Concat(GroupTreeData).ToList()
                .Where(node => m_ReportFAModel.Groups.Contains(node.Id));
            List<GroupNodeModel> filteredGroups = CombineLeafNodesWithParents(GroupTreeData, filteredGroupList).ToList();

            CurrentClickedGroups = new ObservableCollection<GroupNodeModel>(filteredGroups);
        }

        public override void Validate()
        {
            string newline = System.Environment.NewLine;

            this.ValidationMessage = string.Empty;
            StringBuilder validMsg = new StringBuilder();

            // Verify if there is no group selected

            if (this.CurrentClickedGroups.Count() == 0 && this.m_ReportFAModel.IsSelectedForReport)
            {
                validMsg.Append("You have not selected any group for Fatigue Assessment Report.");
            }

            ValidationMessage = validMsg.ToString();
        }

        public override void Save(object arg)
        {
            m_ReportFAModel.Groups.Clear();
            // A ticked group is treated as a parent if any of its descendants is also ticked; with
            // A and its child A1 ticked, only A1's id is stored. Unlike the screening options, no
            // per-group flags are saved here.
            List<GroupNodeModel> parentGroups = this.CurrentClickedGroups.Where(g => g.RecurseCollection().Any(c => this.CurrentClickedGroups.Contains(c))).ToList();
            IEnumerable<GroupNodeModel> innermostGroups = this.CurrentClickedGroups.ToList().Except(parentGroups);
            m_ReportFAModel.Groups.AddRange(innermostGroups.Select(x => x.Id));
        }
        public System.Collections.ObjectModel.ObservableCollection<LoadCase> SelectedLoadCases { get; set; }
    }
}
