/*
 * Code-behind for the task view shown inside the navigation pane item; it only loads its XAML and
 * exposes its DataContext as an injectable view model.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.EnforceBoundaryConditionsModule.ViewModel;
using Microsoft.Practices.Unity;

namespace Csrs.EnforceBoundaryConditions.Views
{
    /// <summary>
    /// Interaction logic for EnforceBoundaryConditionsTaskView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public partial class EnforceBoundaryConditionsTaskView : BaseView
    {
        #region Constructor

        public EnforceBoundaryConditionsTaskView()
        {
            InitializeComponent();
        }

        #endregion 

        #region Properties

        /// <summary>
        /// Unity fills this by name when it builds the view, giving it the task view model
        /// registered under the same name in the module's Initialize.
        /// </summary>
        [Dependency("EnforceBoundaryConditionsModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }
        }

        #endregion
    }
}
