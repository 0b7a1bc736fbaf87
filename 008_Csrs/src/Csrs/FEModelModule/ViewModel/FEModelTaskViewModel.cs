using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// View model of the FE model task list (registered as "FEModelModuleTaskNavigation"): it keeps
    /// the task the navigation selected.
    /// </summary>
    public class FEModelTaskViewModel : BaseViewModel, INavigation
    {
        private string m_taskID;

        public FEModelTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        public string TaskID
        {
            get { return m_taskID; }
        }

        bool INavigation.Navigate(string ID)
        {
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

        bool INavigation.IsValid(string ID)
        {
            return true;
        }
    }

    /// <summary>
    /// View model of the FE local model task list (registered as "FELocalModelModuleTaskNavigation").
    /// </summary>
    public class FELocalModelTaskViewModel : FEModelTaskViewModel
    {
        public FELocalModelTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }
    }
}
