using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// View model of the basic data item in the navigation pane (the module registers it as
    /// "BasicDataModuleModuleNavigation"); its view reads the regions through it.
    /// </summary>
    public class BasicDataNavigationViewModel : BaseViewModel, INavigation
    {
        private bool m_isSelected;

        public BasicDataNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        public bool IsSelected
        {
            get { return m_isSelected; }
            set
            {
                m_isSelected = value;
                RaisePropertyChanged("IsSelected");
            }
        }

        string INavigation.TaskID
        {
            get { return null; }
        }

        bool INavigation.Navigate(string ID)
        {
            IsSelected = true;
            return true;
        }

        bool INavigation.IsSelected(string ID)
        {
            return IsSelected;
        }

        void INavigation.UnSelect()
        {
            IsSelected = false;
        }

        bool INavigation.IsValid(string ID)
        {
            return true;
        }
    }
}
