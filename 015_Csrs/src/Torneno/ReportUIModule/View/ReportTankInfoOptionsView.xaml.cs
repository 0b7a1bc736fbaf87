/*
 * Code-behind for the tank information report options view: it builds the XAML content, logs
 * entry, and stores the view model that Unity injects as DataContext, so both the bindings and the
 * ViewModel property read the same object.
 */
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.Helpers;
using Csrs.Common.Interfaces;
using LogHelper = Csrs.Stage2.Common.Helpers.LogHelper;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportTankInfoOptionsView.xaml
    /// </summary>
    public partial class ReportTankInfoOptionsView : BaseView
    {
        public ReportTankInfoOptionsView()
        {
            InitializeComponent();
            LogHelper.LogEntering(GetType().Name, "Tank Information Report Options");
        }
        /// <summary>
        /// The name must match a Unity registration of the view model; setting DataContext hands it
        /// to the XAML bindings.
        /// </summary>
        [Unity.Dependency("ReportTankInfoOptionsViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                // An explicit cast, so a non-null DataContext that is not an IViewModel throws.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }
    }
}
