using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Written from its callers (the module registers it as "ReportUIModuleTaskNavigation", the
    /// navigation mediator selects report tasks through it, ReportTaskView shows it and the basic
    /// data screen reads its tree): the report task tree of the open project, whose leaves are
    /// the report option screens of the dependency table grouped by the part of the project they
    /// report on, and the screen of the selected task.
    /// </summary>
    public class ReportTaskViewModel : BaseViewModel, INavigation
    {
        private readonly ObservableCollection<ReportTreeModel> m_NavigationModels = new ObservableCollection<ReportTreeModel>();
        private string m_TaskID;

        public ReportTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            // A new or opened project gets its own tree.
            eventAggregator.GetEvent<ProjectEvent>().Subscribe(arg => m_NavigationModels.Clear(), ThreadOption.PublisherThread);
        }

        /// <summary>
        /// The tree ReportTaskView shows.
        /// </summary>
        public ObservableCollection<ReportTreeModel> NavigationModels
        {
            get { return GetNavigationModels(); }
        }

        /// <summary>
        /// The project's report tree, built on first use: the project at the root and under it
        /// one node per part of the project ("Basic Data", "FE Model", ...) holding its report
        /// tasks, for the project's ship type.
        /// </summary>
        public ObservableCollection<ReportTreeModel> GetNavigationModels()
        {
            if (m_NavigationModels.Count == 0)
            {
                var tree = new ReportTreeModel { ProjectName = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ProjectName.Value };
                IResourceProvider taskNames = Container.Resolve<IResourceProvider>();
                taskNames.Initialize("Csrs.Resources.TaskPane");
                foreach (string task in CsrsManageDependency.GetTaskNames(ModuleName.ReportUIModule))
                {
                    // The part owning the task's model; a model only the reports list names its part.
                    string model = CsrsManageDependency.GetModelNameByView(CsrsManageDependency.GetViewByTask(ModuleName.ReportUIModule, task));
                    string part = CsrsManageDependency.GetModuleKey(model);
                    part = part == ModuleName.ReportUIModule ? model.Replace("Model", "Module") : part;
                    ReportTaskNodeModel partNode = tree.ReportNodeModel.FirstOrDefault(n => n.TaskId == part);
                    if (partNode == null)
                    {
                        partNode = new ReportTaskNodeModel(part, Regex.Replace(part.Replace("Module", ""), "(?<=[a-z])(?=[A-Z])|(?<=[A-Z])(?=[A-Z][a-z])", " "));
                        tree.ReportNodeModel.Add(partNode);
                    }
                    partNode.GroupTreeItems.Add(new ReportTaskNodeModel(task, taskNames.Resolve(task) as string));
                }
                m_NavigationModels.Add(tree);
            }
            return m_NavigationModels;
        }

        /// <summary>
        /// The selected report task.
        /// </summary>
        public string TaskID
        {
            get { return m_TaskID; }
            private set
            {
                m_TaskID = value;
                foreach (ReportTaskNodeModel node in GetNavigationModels().SelectMany(t => t.ReportNodeModel).SelectMany(n => n.GroupTreeItems))
                {
                    node.Selected = node.TaskId == value;
                }
                RaisePropertyChanged("TaskID");
            }
        }

        /// <summary>
        /// Selects the task and shows its option screen in the main content region.
        /// </summary>
        bool INavigation.Navigate(string ID)
        {
            string view = CsrsManageDependency.GetViewByTask(ModuleName.ReportUIModule, ID);
            if (view == null)
            {
                return false;
            }
            TaskID = ID;
            RequestNavigate(RegionName.MainContentRegion, new Uri(view, UriKind.Relative));
            return true;
        }

        bool INavigation.IsSelected(string ID)
        {
            return string.CompareOrdinal(ID, m_TaskID) == 0;
        }

        /// <summary>
        /// The mediator navigates only when this is false: the task is not the one shown.
        /// </summary>
        bool INavigation.IsValid(string ID)
        {
            return ID != null && string.CompareOrdinal(ID, m_TaskID) == 0;
        }

        void INavigation.UnSelect()
        {
            TaskID = null;
        }
    }
}
