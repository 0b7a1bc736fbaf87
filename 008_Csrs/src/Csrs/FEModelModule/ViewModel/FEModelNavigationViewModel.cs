using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// View model of the FE model and FE local model items in the navigation pane (registered as
    /// "FEModelModuleModuleNavigation" and "FELocalModelModuleModuleNavigation").
    /// </summary>
    public class FEModelNavigationViewModel : BaseViewModel, INavigation
    {
        private bool m_isSelected;

        public FEModelNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        /// <summary>Set when the item opened the FE workspace on the first visit.</summary>
        public bool IsTopLevelFE { get; set; }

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
