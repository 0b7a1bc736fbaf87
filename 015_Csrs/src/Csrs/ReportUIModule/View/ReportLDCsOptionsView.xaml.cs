using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportLDCsOptionsView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportLDCsOptionsView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "Load Case Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportLDCsOptionsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Unity sets this after construction using the named registration; the tree binds
            // through DataContext, and reading it throws if DataContext is not an IViewModel.
            set { this.DataContext = value; }
        }
    }
}
