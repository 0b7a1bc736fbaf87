using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportHullGirderLoadsView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportHullGirderLoadsView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "Hull Girder Loads Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportHullGirderLoadsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Unity assigns this from the named registration once construction ends, so bindings
            // have no view model during InitializeComponent; the getter cast throws on other
            // DataContext types.
            set { this.DataContext = value; }
        }
    }
}
