/*
 * Code-behind for the boundary-conditions editing view. It takes its view model through named
 * injection and forwards radio-button and load-case combo changes to it, switching the analysis
 * type, rebuilding node items and flagging load-case changes. Each handler reads the view model
 * from DataContext and the control from sender.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.EnforceBoundaryConditionsModule.ViewModel;
using Microsoft.Practices.Unity;

namespace Csrs.EnforceBoundaryConditions.Views
{
    /// <summary>
    /// Interaction logic for EnforceBoundaryConditionsView.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1812:AvoidUninstantiatedInternalClasses")]
    public partial class EnforceBoundaryConditionsView
        : BaseView
    {
        #region Private Members

        /// <summary>
        /// Holds the instance of the view model
        /// </summary>
        private EnforceBoundaryConditionsViewModel m_VM = null;
        #endregion

        #region constructor
        public EnforceBoundaryConditionsView()
        {
            this.InitializeComponent();
        }
        #endregion

        #region Properties
        [Dependency("EnforceBoundaryConditionsViewModel")]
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

        #region Event handlers

        /// <summary>
        /// To handle the event on check the Full radio button
        /// </summary>
        private void FatRD_Changed(object sender, RoutedEventArgs e)
        {
            // This expects DataContext to be EnforceBoundaryConditionsViewModel and the sender to
            // be a CsrsRadioButton whose IsChecked is not null; the handler runs on both check and
            // uncheck, and only the checked case acts.
            EnforceBoundaryConditionsViewModel viewModel = this.DataContext as EnforceBoundaryConditionsViewModel;
            Boolean bIsChecked = (sender as Csrs.CustomControls.CsrsRadioButton).IsChecked.Value;
            if (bIsChecked)
            {
                // AnalysisType is changed before BCItems is cleared and CreateNodeItems is called
                // with IsNodeDataThere, so the rebuild runs with Full already in the model.
                viewModel.EBCModel.AnalysisType = PressureAnalysisType.Full;
                // clear the existing node items
                viewModel.BCItems.Clear();
                viewModel.CreateNodeItems(viewModel.IsNodeDataThere);
            }
        }

        /// <summary>
        /// To handle the event on selction changed in Load case Id
        /// </summary>
        private void CmbLoadCaseID_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            EnforceBoundaryConditionsViewModel viewModel = this.DataContext as EnforceBoundaryConditionsViewModel;
            // SelectedIndex -1 means no selection, and index 0 is ignored as well; any other
            // index, for example 2, sets IsLoadCaseChanged to true, and nothing here sets it back
            // to false.
            if ((sender as Csrs.CustomControls.CsrsComboBox).SelectedIndex != 0
                && (sender as Csrs.CustomControls.CsrsComboBox).SelectedIndex != -1)
            {
                viewModel.IsLoadCaseChanged = true;
            }
        }

        /// <summary>
        /// To handle the event on check the Structure radio button
        /// </summary>
        private void StrRD_Changed(object sender, RoutedEventArgs e)
        {
            EnforceBoundaryConditionsViewModel viewModel = this.DataContext as EnforceBoundaryConditionsViewModel;
            Boolean bIsChecked = (sender as Csrs.CustomControls.CsrsRadioButton).IsChecked.Value;
            if (bIsChecked)
            {
                // These are the same steps as FatRD_Changed but with Structure, plus
                // IsLoadCaseChanged is set after the rebuild, which the Full handler does not do.
                viewModel.EBCModel.AnalysisType = PressureAnalysisType.Structure;
                // clear the existing node items
                viewModel.BCItems.Clear();
                viewModel.CreateNodeItems(viewModel.IsNodeDataThere);
                viewModel.IsLoadCaseChanged = true;
            }
        }
        #endregion
    }
}
