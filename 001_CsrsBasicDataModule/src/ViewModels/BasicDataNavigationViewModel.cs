using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// View model of the basic data item in the navigation pane (the module registers it as
    /// "BasicDataModuleModuleNavigation"); its view reads the regions through it.
    /// </summary>
    public class BasicDataNavigationViewModel : ModuleNavigationViewModel
    {
        public BasicDataNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }
    }
}
