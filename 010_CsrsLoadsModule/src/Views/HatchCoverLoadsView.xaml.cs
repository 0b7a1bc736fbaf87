/*
 * Shows hatch cover local loads in a grid bound to a view model that Unity injects by name as the
 * DataContext. When the main grid loads, PopulateData runs InitializeComponent again and gives
 * dg_LocalLoads the view model as its DataContext. Two radio buttons switch the model's pressure
 * calculation between fatigue and strength, and each time the view model then rebuilds its load
 * case list. DialogBox and WarningDialog show the text in m_Msg through the injected dialog
 * service.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common.Logging;
using Csrs.CustomControls;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Prism.Events;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for HatchCoverLoadsView.xaml
    /// </summary>
    public partial class HatchCoverLoadsView : BaseView
    {
        IUnityContainer m_container;
        string m_warning = string.Empty;
        string m_Msg = string.Empty;
        private IDialogService m_dialogService;

        public HatchCoverLoadsView(IUnityContainer _container, INavigationMediator _navMediator, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            InitializeComponent();

            m_dialogService = dialogService;
            m_container = _container;
        }

        /// <summary>
        /// Returns true only for an explicit yes. A no, or a null answer such as a dialog closed
        /// without choosing, gives false.
        /// </summary>
        private bool DialogBox()
        {
            string caption = "Hatch Cover Loads";
            string message = m_Msg;
            bool? result = m_dialogService.IsConfirmed(caption, message, MessageBoxButton.YesNo);
            if (result == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows m_Msg with a single OK button and an exclamation icon and returns nothing.
        /// </summary>
        private void WarningDialog()
        {
            string caption = "Hatch Cover Loads Warning";
            string message = m_Msg;
            m_dialogService.ShowMessageBox(caption, message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }


        #region Properties

        [Dependency("HatchCoverLoadsViewModel")]
        public override IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }

        #endregion

        private void LocalLoadsMainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // PopulateData runs only once a DataContext exists, so the grid is not bound before
            // the view model is injected.
            if (DataContext != null)
                PopulateData();
        }

        public void PopulateData()
        {
            InitializeComponent();
            HatchCoverLoadsViewModel _hcLocalLoadsVM = DataContext as HatchCoverLoadsViewModel;
            dg_LocalLoads.DataContext = _hcLocalLoadsVM;
        }

        private void FatRD_Changed(object sender, RoutedEventArgs e)
        {
            HatchCoverLoadsViewModel _hcLocalLoadsVM = DataContext as HatchCoverLoadsViewModel;
            // Only the button that becomes checked acts; an event for a button being unchecked
            // leaves the type and the list unchanged.
            if ((sender as CsrsRadioButton).IsChecked.Value)
            {
                // The type must be set before the load cases are listed again. A DataContext of
                // another type makes the cast null and causes a throw here.
                _hcLocalLoadsVM.LocalLoadsModel.pressureCalcType = PressureAnalysisType.Fatigue;
                _hcLocalLoadsVM.GetLoadCasesForComboBox();
            }

        }

        private void StrRD_Changed(object sender, RoutedEventArgs e)
        {
            HatchCoverLoadsViewModel _hcLocalLoadsVM = DataContext as HatchCoverLoadsViewModel;

            // Same steps as FatRD_Changed, with the strength type.
            if ((sender as CsrsRadioButton).IsChecked.Value)
            {
                _hcLocalLoadsVM.LocalLoadsModel.pressureCalcType = PressureAnalysisType.Strength;
                _hcLocalLoadsVM.GetLoadCasesForComboBox();
            }
        }
    }
}
