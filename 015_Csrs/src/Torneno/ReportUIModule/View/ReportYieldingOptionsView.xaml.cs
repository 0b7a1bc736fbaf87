using System.Windows.Controls;
using Torneno.Common.Base;
using Torneno.Common.Helpers;
using Torneno.Common.Interfaces;
using LogHelper = Torneno.Stage2.Common.Helpers.LogHelper;

namespace Torneno.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportYieldingOptionsView.xaml
    /// </summary>
    public partial class ReportYieldingOptionsView : BaseView
    {
        public ReportYieldingOptionsView()
        {
            InitializeComponent();
            // Logs each time an instance is built, not each time the view is shown.
            LogHelper.LogEntering(GetType().Name, "Yielding Report Options");
        }
        /// <summary>
        /// Unity injects the view model registered under this name; keeping it in DataContext makes
        /// it the bindings' source.
        /// </summary>
        [Microsoft.Practices.Unity.Dependency("ReportYieldingViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
