using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "ReportTankInfoOptionsViewModel",
    /// ReportTankInfoOptionsView takes it): the tank information report options, the compartment
    /// groups picked for the report, kept by name in the per-model options as the other screens
    /// keep theirs.
    /// </summary>
    public class ReportTankInfoOptionsViewModel : ReportBaseViewModel
    {
        private ReportTankInfoOptions m_ReportTankInfoOptionsModel;

        public ReportTankInfoOptionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            InitializeToCurrentModel();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeToCurrentModel();
            base.OnNavigatedTo(navigationContext);
        }

        /// <summary>
        /// Loads the tree and selects the groups kept for the report, with their parents.
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
            base.InitializeToCurrentModel();
            m_ReportTankInfoOptionsModel = m_ReportOptionsModel.TankInfoOptions;
            var keptGroups = GroupTreeData.SelectMany(n => n.RecurseCollection()).Where(n => m_ReportTankInfoOptionsModel.Groups.Contains(n.Name));
            UpdateSelectedGroups(CombineLeafNodesWithParents(GroupTreeData, keptGroups).ToList());
        }

        /// <summary>
        /// Keeps the deepest picked groups only: a group with a picked group below it is dropped.
        /// </summary>
        public override void Save(object arg)
        {
            m_ReportTankInfoOptionsModel.Groups.Clear();
            m_ReportTankInfoOptionsModel.Groups.AddRange(SelectedGroups.Where(g => !g.RecurseCollection().Any(c => SelectedGroups.Contains(c))).Select(g => g.Name));
        }

        /// <summary>
        /// At least one group is picked, else message GRP0007.
        /// </summary>
        public override void Validate()
        {
            ValidationMessage = SelectedGroups.Any() ? string.Empty : CsrsFrameworkHelper.GetErrorMessage("GRP0007");
        }

        protected override ReportBaseModel ReportModel
        {
            get { return m_ReportTankInfoOptionsModel; }
        }

        protected override List<string> Available_Groups
        {
            get { return new List<string> { "Compartments" }; }
        }
    }
}
