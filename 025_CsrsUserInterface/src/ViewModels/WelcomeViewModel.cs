/*
 * View model for the welcome view. It adds no state or commands to BaseViewModel and only
 * overrides KeepAlive to report false.
 */
using System.Windows.Controls;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.UserInterface.Utility;
using Csrs.UserInterface.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.UserInterface.ViewModels
{
    public class WelcomeViewModel : BaseViewModel
    {
        #region Constructor

        public WelcomeViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
        }

        #endregion

        /// <summary>
        /// KeepAlive.
        /// </summary>
        public override bool KeepAlive
        {
            // Constant false for every instance with no setter, so it cannot be switched per view.
            get
            {
                return false;
            }
        }
    }
}
