using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportPanelAttributesView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportPanelAttributesView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "Panel Attributes Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportPanelAttributesViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Assigned by Unity from the named registration after the constructor, so bindings see
            // no view model during InitializeComponent; the cast throws on other DataContext
            // types.
            set { this.DataContext = value; }
        }
    }
}
