using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportLocalLoadsOptionsView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportLocalLoadsOptionsView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "Local Loads Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportLocalLoadsOptionsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Unity fills this after construction from the named registration, and the tree binds
            // through DataContext; the getter cast throws if DataContext holds a non-IViewModel.
            set { this.DataContext = value; }
        }
    }
}
