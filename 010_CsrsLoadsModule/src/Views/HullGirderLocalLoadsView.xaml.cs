/*
 * Shows hull girder local loads in a grid whose view model Unity injects by name and stores as the
 * DataContext. Once the main grid has loaded and a DataContext exists, PopulateData runs
 * InitializeComponent again and binds dg_LocalLoads to that view model. The fatigue and strength
 * radio buttons set the model's pressure calculation type and then have the view model list its
 * load cases again. The two dialog helpers show whatever text is held in m_Msg, one asking yes or
 * no and one only warning.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Logging;
using Csrs.CustomControls;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.CommonEntities;
using Csrs.Modeler;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for HullGirderLocalLoadsView.xaml
    /// </summary>
    public partial class HullGirderLocalLoadsView : BaseView
    {
        IUnityContainer m_container;
        string m_warning = string.Empty;
        string m_Msg = string.Empty;
        private IDialogService m_dialogService;

        public HullGirderLocalLoadsView(IUnityContainer _container, INavigationMediator _navMediator, IEventAggregator eventAggregator, IDialogService dialogService)
        {
            InitializeComponent();
          
            m_dialogService = dialogService;
            m_container = _container;           
        }

        /// <summary>
        /// Only a true answer returns true; no and null both return false.
        /// </summary>
        private bool DialogBox()
        {
            string caption = "Hull Girder Loads";
            string message = m_Msg;
            bool? result = m_dialogService.IsConfirmed(caption, message, MessageBoxButton.YesNo);
            if (result == true)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Shows m_Msg with a single OK button and an exclamation icon; nothing is returned to the
        /// caller.
        /// </summary>
        private void WarningDialog()
        {
            string caption = "Hull Girder Loads Warning";
            string message = m_Msg;
            m_dialogService.ShowMessageBox(caption, message, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }


        #region Properties

        [Dependency("HullGirderLocalLoadsViewModel")]
        public override IViewModel ViewModel { get { return (IViewModel)DataContext; } set { DataContext = value; } }

        #endregion

        private void LocalLoadsMainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            // Binding waits for a DataContext, which the injected ViewModel property supplies.
            if (DataContext != null)
                PopulateData();
        }

        /// <summary>
        /// dg_LocalLoads gets the view model as its own DataContext; if DataContext is of another
        /// type, the as cast binds it to null.
        /// </summary>
        public void PopulateData()
        {
            InitializeComponent();
            HullGirderLocalLoadsViewModel _hgLocalLoadsVM = DataContext as HullGirderLocalLoadsViewModel;
            dg_LocalLoads.DataContext = _hgLocalLoadsVM;
        }

        private void FatRD_Changed(object sender, RoutedEventArgs e)
        {
            HullGirderLocalLoadsViewModel _LocalLoadsVM = DataContext as HullGirderLocalLoadsViewModel;

            // Acts only when this button becomes checked, so unchecking it changes neither the
            // type nor the list.
            if ((sender as CsrsRadioButton).IsChecked.Value)
            {
                // The analysis type is set before the load cases are listed again. If DataContext
                // is not a HullGirderLocalLoadsViewModel, the cast gives null and this line throws.
                _LocalLoadsVM.LocalLoadsModel.pressureCalcType = PressureAnalysisType.Fatigue;
                _LocalLoadsVM.GetLoadCasesForComboBox();
            }

        }

        private void StrRD_Changed(object sender, RoutedEventArgs e)
        {
            HullGirderLocalLoadsViewModel _LocalLoadsVM = DataContext as HullGirderLocalLoadsViewModel;

            // Mirrors FatRD_Changed, setting the strength type before the load cases are listed
            // again.
            if ((sender as CsrsRadioButton).IsChecked.Value)
            {
                _LocalLoadsVM.LocalLoadsModel.pressureCalcType = PressureAnalysisType.Strength;
                _LocalLoadsVM.GetLoadCasesForComboBox();
            }
        }
    }
}
