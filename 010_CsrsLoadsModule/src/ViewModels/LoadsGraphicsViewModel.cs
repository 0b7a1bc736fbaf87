using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// View model of the loads graphics view (the module registers it as "LoadsGraphicsViewModel");
    /// the view shows or hides its graphics region and splitter itself, so the view model holds no
    /// state of its own.
    /// </summary>
    public class LoadsGraphicsViewModel : BaseViewModel
    {
        public LoadsGraphicsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }
    }
}
