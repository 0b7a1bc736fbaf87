using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportProgressView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportProgressView()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportProgressViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Unity assigns this from the named registration after the constructor, so bindings
            // have no view model during InitializeComponent.
            set { this.DataContext = value; }
        }
    }
}
