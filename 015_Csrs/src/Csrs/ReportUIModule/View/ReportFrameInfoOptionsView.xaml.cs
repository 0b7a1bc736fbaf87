using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Contains the fields that make up a report heading
    /// </summary>
    public partial class ReportFrameInfoOptionsView : BaseView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ReportFrameInfoOptionsView()
        {
            this.InitializeComponent();
            Logger.LogHandler(Csrs.Common.CommonMethods.GetMethodName(), "Model Frames Data Report Options");
        }

        /// <summary>
        /// View Model for property grid
        /// </summary>
        [Dependency("ReportFramePropertiesOptionsViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)this.DataContext; }
            // Unity fills this after construction from the named registration, and the tree binds
            // through DataContext; the getter cast throws if DataContext holds a non-IViewModel.
            set { this.DataContext = value; }
        }
    }
}
