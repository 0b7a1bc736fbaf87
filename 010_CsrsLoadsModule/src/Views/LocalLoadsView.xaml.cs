/*
 * Code-behind for the local loads view: a Unity-injected LocalLoadsViewModel serves as the
 * DataContext, and every handler casts DataContext back to it and writes its flags. The model type
 * from the shared ModelComponentEntity singleton decides dialog titles and whether the hatch cover
 * option is shown. The load vector radio handlers (pressure, shear, hatch cover) and the analysis
 * type handlers (fatigue, strength) update the view model and swap the component combo box's item
 * source. PopulateData reapplies the combo box source and selection from whatever state the view
 * model already holds.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common;
using Csrs.UserinterfaceUtil;
using Infragistics.Documents.Excel;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for LocalLoadsView.xaml
    /// </summary>
    public partial class LocalLoadsView
    {
        /// <summary>
        /// Unity injects the registration named "LocalLoadsViewModel" through this setter, so that
        /// instance becomes the DataContext.
        /// </summary>
        [Dependency("LocalLoadsViewModel")]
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

        IUnityContainer m_container;
        string m_warning;
        /// <summary>
        /// Message text shown by both dialog helpers below.
        /// </summary>
        string m_Msg;
        IDialogService m_dialogService;

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalLoadsView" /> class.
        /// </summary>
        /// <param name="_container">The container.</param>
        /// <param name="_navMediator">The navigation mediator.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="dialogService">The dialog service.</param>
        public LocalLoadsView(IUnityContainer _container,
            INavigationMediator _navMediator, IEventAggregator eventAggregator,
            IDialogService dialogService)
        {
            InitializeComponent();
            m_dialogService = dialogService;
            m_container = _container;
            // The hatch cover option is decided when the view loads, so the model type is read
            // then rather than at construction.
            Loaded += new RoutedEventHandler(LocalLoadsView_Loaded);
        }

        /// <summary>
        /// Shows a Yes/No confirmation of m_Msg, titled "Tank Loads" for LCF models and "Local
        /// Loads" otherwise; the == true comparison turns both a false and a null result into
        /// false.
        /// </summary>
        private bool DialogBox()
        {
            return m_dialogService.IsConfirmed(Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF ? "Tank Loads" : "Local Loads", m_Msg, MessageBoxButton.YesNo) == true;
        }
        /// <summary>
        /// Same title rule as DialogBox, with a "Warning" suffix, an OK button and a warning icon.
        /// </summary>
        private void WarningDialog()
        {
            m_dialogService.Show(Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF ? "Tank Loads Warning" : "Local Loads Warning",
                m_Msg, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
        private void LocalLoadsView_Loaded(Object sender, RoutedEventArgs e)
        {
            // For LCF models the hatch cover radio is hidden, which keeps its layout space, and
            // the method returns early. Other model types make it visible again, so a later load
            // after the model changes restores it.
            if (Csrs.Common.CommonEntities.ModelComponentEntity.GetInstance().SelectedModel.ModelType == Csrs.Common.CommonEntities.ModelType.LCF)
            {
                rdHatchCover.Visibility = Visibility.Hidden;
                return;
            }
            rdHatchCover.Visibility = Visibility.Visible;
        }
        private void rdPressure_Click(object sender, RoutedEventArgs e)
        {
            // On check: selects the pressure vector, turns the RMS button on, clears the local
            // override, hides the direction drop-down and lists the local components.
            LocalLoadsViewModel context = (DataContext as LocalLoadsViewModel);
            bool? strRdChecked = (sender as CsrsRadioButton).IsChecked;
            if (strRdChecked.Value)
            {
                context.PressureLoadVectorType = PressureLoadVector.Pressure;
                context.IsLocalOverride = false;
                context.IsRmsButtonOn = true;
                context.ShowDirDropDown = false;

                Cmbx_ComponentType.ItemsSource = context.LstComponents;
            }
        }
        private void rdShearLoad_Click(object sender, RoutedEventArgs e)
        {
            // Like the pressure handler, but it turns the RMS button off and leaves
            // IsLocalOverride as it is.
            LocalLoadsViewModel context = (DataContext as LocalLoadsViewModel);
            bool? strRdChecked = (sender as CsrsRadioButton).IsChecked;
            if (strRdChecked.Value)
            {
                context.PressureLoadVectorType = PressureLoadVector.ShearLoad;
                context.IsRmsButtonOn = false;
                context.ShowDirDropDown = false;
                Cmbx_ComponentType.ItemsSource = context.LstComponents;
            }
        }
        private void LocalLoadsMainGrid_Loaded(Object sender, RoutedEventArgs e)
        {
            // The loading options panel starts hidden once the main grid has loaded.
            _loadingOptions.Visibility = Visibility.Hidden;
        }

        public void PopulateData()
        {
            InitializeComponent();
            LocalLoadsViewModel context = DataContext as LocalLoadsViewModel;
            dg_LocalLoads.DataContext = context;
            // The item source follows the load choice as the click handlers set it (hatch cover
            // components for hatch cover, else the local lookup), but the selection below always
            // searches the local lookup.
            Cmbx_ComponentType.ItemsSource = context.PressureLoadVectorType == PressureLoadVector.HatchCover ? context.LstHatchComponents : context.LstComponents;
            // With an empty RmsCategory the first component is selected. Otherwise the first entry
            // whose Value equals RmsCategory is selected, or null if none matches.
            Cmbx_ComponentType.SelectedItem = string.IsNullOrEmpty(context.RmsCategory) ?
                context.LstComponents.FirstOrDefault() : context.LstComponents.Where(x => x.Value == context.RmsCategory).FirstOrDefault();
        }
        private void rdHatchCover_Click(object sender, RoutedEventArgs e)
        {
            // On check: selects the hatch cover vector, shows the direction drop-down, and turns
            // off both the RMS button and the local override.
            LocalLoadsViewModel context = DataContext as LocalLoadsViewModel;
            if ((sender as CsrsRadioButton).IsChecked.Value)
            {
                context.PressureLoadVectorType = PressureLoadVector.HatchCover;
                context.ShowDirDropDown = true;
                context.IsRmsButtonOn = false;
                context.IsLocalOverride = false;
                Cmbx_ComponentType.ItemsSource = context.LstHatchComponents;
                // Unlike PopulateData, this selection searches the hatch component list itself. It
                // takes the first entry when RmsCategory is empty and null when no Value matches.
                Cmbx_ComponentType.SelectedItem = string.IsNullOrEmpty(context.RmsCategory) ?
                   context.LstHatchComponents.FirstOrDefault() : context.LstHatchComponents.Where(x => x.Value == context.RmsCategory).FirstOrDefault(); ;
            }
        }

        private void FatRD_Changed(object sender, RoutedEventArgs e)
        {
            LocalLoadsViewModel context = (DataContext as LocalLoadsViewModel);
            bool? fatRdChecked = (sender as CsrsRadioButton).IsChecked;
            if (fatRdChecked.Value)
            {
                // Switching analysis type lists that analysis' load cases, so cases of the other
                // analysis type are not kept.
                context.AnalysisType = PressureAnalysisType.Fatigue;
                // The vector comes from whichever flag is set, checking PressureSelected before
                // ShearSelected, so pressure wins if both are true. Hatch cover is used when
                // neither is set.
                if (context.PressureSelected)
                {
                    context.PressureLoadVectorType = PressureLoadVector.Pressure;
                }
                else if (context.ShearSelected)
                {
                    context.PressureLoadVectorType = PressureLoadVector.ShearLoad;
                }
                else
                {
                    context.PressureLoadVectorType = PressureLoadVector.HatchCover;
                }
                // The combo box is reset to the local component list whichever vector was chosen
                // above.
                Cmbx_ComponentType.ItemsSource = context.LstComponents;
            }
        }

        private void StrRD_Changed(object sender, RoutedEventArgs e)
        {
            LocalLoadsViewModel context = (DataContext as LocalLoadsViewModel);
            bool? strRdChecked = (sender as CsrsRadioButton).IsChecked;
            if (strRdChecked.Value)
            {

                // Uses the same vector selection as the fatigue handler but leaves the combo box's
                // item source unchanged.
                context.AnalysisType = PressureAnalysisType.Strength;
                if (context.PressureSelected)
                {
                    context.PressureLoadVectorType = PressureLoadVector.Pressure;
                }
                else if (context.ShearSelected)
                {
                    context.PressureLoadVectorType = PressureLoadVector.ShearLoad;
                }
                else
                {
                    context.PressureLoadVectorType = PressureLoadVector.HatchCover;
                }
            }
        }
    }


}
