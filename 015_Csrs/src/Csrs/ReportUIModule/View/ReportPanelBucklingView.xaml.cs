using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportPanelBucklingView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportPanelBucklingView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "Panel Buckling Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportPanelBucklingViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Unity injects this after construction through the named registration; the tree and
            // checkbox bind through DataContext, and the getter cast throws otherwise.
            set { this.DataContext = value; }
        }
    }
}
