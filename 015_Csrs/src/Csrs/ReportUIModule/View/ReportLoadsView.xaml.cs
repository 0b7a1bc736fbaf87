using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportLoadsView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportLoadsView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "FE Model Loads Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportLoadsOptionsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // The registration name differs from the class name and must match how the view model
            // is registered, or Unity's resolution of this property fails.
            set { this.DataContext = value; }
        }
    }
}
