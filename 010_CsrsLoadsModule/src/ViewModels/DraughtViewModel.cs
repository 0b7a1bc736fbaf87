using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The draught screen (written from its callers: the module's registration, LoadsConstants and
    /// the draught view): the project's draughts and slamming loads, and the screen's title.
    /// </summary>
    public class DraughtViewModel : BaseViewModel
    {
        public DraughtViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
        }

        /// <summary>The title the view shows in the module detail area.</summary>
        public string Draught_Text => "Draught";

        /// <summary>The project's draughts (the grids edit it; its validator checks each value).</summary>
        public DraughtModel DraughtModel => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root")?.DraughtModel;
    }
}
