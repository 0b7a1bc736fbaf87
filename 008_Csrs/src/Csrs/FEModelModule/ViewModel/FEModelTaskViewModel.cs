using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// View model of the FE model task list (registered as "FEModelModuleTaskNavigation"): the
    /// common task list; it keeps the task the navigation selected.
    /// </summary>
    public class FEModelTaskViewModel : TaskNavigationViewModel
    {
        public FEModelTaskViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator, null)
        {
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
