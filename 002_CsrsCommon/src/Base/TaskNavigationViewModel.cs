using System;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.Common.Base
{
    /// <summary>
    /// View model of a module's task list: it keeps the task the navigation selected, and its
    /// buttons' ViewCommand takes "module,view" and selects that task through the navigation
    /// mediator. Made with its module's name, selecting a task also shows the task's screen (the
    /// dependency table's view of the task) in the main content region.
    /// </summary>
    public class TaskNavigationViewModel : BaseViewModel, INavigation
    {
        private readonly INavigationMediator m_mediator;
        private readonly string m_module;
        private string m_taskID;

        public TaskNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, INavigationMediator mediator)
            : base(regionManager, eventAggregator)
        {
            m_mediator = mediator;
            ViewCommand = new DelegateCommand<string>(OnViewCommand);
        }

        protected TaskNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, INavigationMediator mediator, string module)
            : this(regionManager, eventAggregator, mediator)
        {
            m_module = module;
        }

        public DelegateCommand<string> ViewCommand { get; private set; }

        private void OnViewCommand(string parameter)
        {
            string[] parts = parameter.Split(',');
            m_mediator.NavigateTo(parts[0], parts[1]);
        }

        public string TaskID
        {
            get { return m_taskID; }
        }

        bool INavigation.Navigate(string ID)
        {
            string view = m_module == null ? null : CsrsManageDependency.GetViewByTask(m_module, ID);
            if (m_module != null && view == null)
            {
                return false;
            }
            if (view != null)
            {
                RequestNavigate(RegionName.MainContentRegion, new Uri(view, UriKind.Relative));
            }
            m_taskID = ID;
            RaisePropertyChanged("TaskID");
            return true;
        }

        bool INavigation.IsSelected(string ID)
        {
            return ID == m_taskID;
        }

        void INavigation.UnSelect()
        {
            m_taskID = null;
            RaisePropertyChanged("TaskID");
        }

        /// <summary>
        /// The mediator navigates only when this is false: the task is not the one shown.
        /// </summary>
        bool INavigation.IsValid(string ID)
        {
            return ID != null && ID == m_taskID;
        }
    }
}
