using Csrs.Common.Base;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// View model of the basic data graphics view (the module registers it as
    /// "BasicDataGraphicsViewModel"); the view shows or hides the graphics region and its splitter
    /// itself, so the view model holds no state of its own.
    /// </summary>
    public class BasicDataGraphicsViewModel : BaseViewModel
    {
        public BasicDataGraphicsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }
    }
}
