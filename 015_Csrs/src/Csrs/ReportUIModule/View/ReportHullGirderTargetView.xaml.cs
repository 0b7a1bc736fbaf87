using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportHullGirderTargetsView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportHullGirderTargetsView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "Hull Girder Targets Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportHullGirderTargetsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Injected by Unity through the named registration after the constructor runs; the
            // tree binds through DataContext, and the getter cast throws for a non-IViewModel
            // value.
            set { this.DataContext = value; }
        }
    }
}
