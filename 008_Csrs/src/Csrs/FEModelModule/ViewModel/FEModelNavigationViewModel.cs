using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// View model of the FE model and FE local model items in the navigation pane (registered as
    /// "FEModelModuleModuleNavigation" and "FELocalModelModuleModuleNavigation").
    /// </summary>
    public class FEModelNavigationViewModel : ModuleNavigationViewModel
    {
        public FEModelNavigationViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        /// <summary>Set when the item opened the FE workspace on the first visit.</summary>
        public bool IsTopLevelFE { get; set; }
    }
}
