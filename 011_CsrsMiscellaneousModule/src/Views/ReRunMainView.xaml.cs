using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;

namespace Csrs.MiscellaneousModule.Views
{
    /// <summary>
    ///     Interaction logic for ReRunMainView.xaml
    /// </summary>
    public partial class ReRunMainView : BaseView
    {
        /// <summary>
        ///     Initializes this instance.
        /// </summary>
        public ReRunMainView()
        {
            InitializeComponent();
            // Runs on every construction, and the view is registered without a lifetime manager,
            // so each resolve sets the title again.
            Current.Title = "Re-Run System Controls";
        }

        /// <summary>
        ///     The window whose title the view sets: the application's main window (AppContext titles it the same way).
        /// </summary>
        private static Window Current
        {
            get { return Application.Current.MainWindow; }
        }

        /// <summary>
        ///     Gets or sets the view model.
        /// </summary>
        /// <value>
        ///     The view model.
        /// </value>
        [Dependency("RelativeDisplacementViewModel")]
        public override IViewModel ViewModel
        {
            // Unity injects this after construction from the relative displacement registration,
            // so this view binds against that view model.
            set => DataContext = value;
            get => (IViewModel)DataContext;
        }
    }
}
