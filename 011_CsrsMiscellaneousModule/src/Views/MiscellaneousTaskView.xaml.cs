using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Unity;
using System;
using System.Configuration;
using System.Windows;

namespace Csrs.MiscellaneousModule.Views
{
    /// <summary>
    ///     Interaction logic for MiscellaneousTaskView.xaml
    /// </summary>
    public partial class MiscellaneousTaskView
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="MiscellaneousTaskView" /> class.
        /// </summary>
        public MiscellaneousTaskView()
        {
            InitializeComponent();
            // Only the exact value 1 enables re-run. A missing key converts to 0 and hides the
            // option, while a non-numeric value throws here.
            if (Convert.ToInt32(ConfigurationManager.AppSettings["BatchRerun"]) != 1)
            {
                rdoRerun.IsEnabled = false;
                // Hidden keeps the button's layout space, unlike Collapsed.
                rdoRerun.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        ///     Gets or sets the view model.
        /// </summary>
        /// <value>
        ///     The view model.
        /// </value>
        [Dependency("MiscellaneousModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get => (IViewModel)DataContext;
            set => DataContext = value;
        }

    }
}
