/*
 * A WPF window for viewing and choosing load cases, with the loading, selection and callback logic
 * held in a LoadCaseDetailsViewModel that Unity injects through the ViewModel property. Each
 * public Show method first records whether the window is modal, then configures the view model,
 * and finally calls ShowWindowDialog. The typed view model reference is cached when ViewModel is
 * set, and it must be present before any Show, SelectRow or IsWindowClosing call. Once the window
 * has loaded, it passes itself to the view model as CurrentWindow.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Csrs.BasicDataModule;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;
using Application = System.Windows.Application;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for LoadCaseDetailsView.xaml
    /// </summary>
    public partial class LoadCaseDetailsView : Window, ILoadCaseView
    {
        #region Private Datamembers

        /// <summary>
        /// Cached typed view model; it stays null if the injected DataContext is not a
        /// LoadCaseDetailsViewModel, because the setter uses an as-cast.
        /// </summary>
        private LoadCaseDetailsViewModel m_loadCaseVM = null;
        /// <summary>
        /// Read by ShowWindowDialog to choose between ShowDialog and Show; each Show overload sets
        /// it before showing the window.
        /// </summary>
        private bool m_isModuleDialog = false;

        #endregion


        #region Constructors

        public LoadCaseDetailsView()
        {
            InitializeComponent();
            Loaded += LoadCaseDetailsView_Loaded;
        }
        #endregion


        #region Properties
        /// <summary>
        /// The setter replaces the DataContext and also refreshes the cached typed reference, so
        /// both always point at the same object.
        /// </summary>
        [Dependency("LoadCaseDetailsViewModel")]
        public IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
                m_loadCaseVM = this.DataContext
                    as LoadCaseDetailsViewModel;
            }
        }

        #endregion


        /// <summary>
        /// Passed straight through to the view model, so a view model must already be injected.
        /// </summary>
        public bool IsWindowClosing
        {
            get
            {
                return this.m_loadCaseVM.IsWindowClosing;
            }
            set
            {
                this.m_loadCaseVM.IsWindowClosing = value;
            }
        }


        // The report windows' flags (ILoadCaseView): what the window is opened for.
        public bool IsOpenedForLoadCaseCombinations { get; set; }
        public bool IsOpenedFromFatigueAssessmentReportWindow { get; set; }
        public object ViewOpenedFor { get; set; }
        public bool refreshFatigueAssessmentGroupList { get; set; }

        #region Event Handlers
        /// <summary>
        /// The view model receives the window only after Loaded fires, so it cannot reach the
        /// window during the Show calls that come before this.
        /// </summary>
        void LoadCaseDetailsView_Loaded(object sender, RoutedEventArgs e)
        {
            if (null != m_loadCaseVM)
            {
                m_loadCaseVM.CurrentWindow = this;
            }            
        }
        #endregion


        #region Interface Methods
        /// <summary>
        /// Shows the load case details window when no load case is selected
        /// </summary>
        public void ShowLoadCaseDetailsWithoutSelection(bool showStrengthLC, bool showFatigueLC, Action<object> callBack = null,
                                  bool bNotifyScreenEvents = false, bool isModuleDialog = true)
        {
            m_isModuleDialog = isModuleDialog;
            // An empty id list means no load case is preselected.
            m_loadCaseVM.RefreshLoadCaseCollection(new List<int>(), showStrengthLC, showFatigueLC);
            m_loadCaseVM.SetCallBackEvent(callBack, bNotifyScreenEvents);
            m_loadCaseVM.Application = CurrentApplication.HULLSCANTLING;
            m_loadCaseVM.InitIsAllNotZero(false);
            // The selection field is collapsed only in this no-selection path; the other overloads
            // leave its visibility unchanged.
            fldLCSelection.Visibility = System.Windows.Visibility.Collapsed;
            this.ShowWindowDialog();
        }

        public void ShowLoadCaseDetails(List<int> selectedLoadCaseIds, bool showStrengthLC, bool showFatigueLC,Action<object> callBack,
                                        bool bNotifyScreenEvents = false, bool isModuleDialog = true)
        {
            m_isModuleDialog = isModuleDialog;
            m_loadCaseVM.RefreshLoadCaseCollection(selectedLoadCaseIds, showStrengthLC, showFatigueLC);
            m_loadCaseVM.SetCallBackEvent(callBack, bNotifyScreenEvents);
            m_loadCaseVM.Application = CurrentApplication.HULLSCANTLING;
            m_loadCaseVM.InitIsAllNotZero(true);
            this.ShowWindowDialog();
        }

        public void ShowLoadCaseDetails(LoadCaseDetailsViewSettings args)
        {
            // When args is null, the view model is not reconfigured and the previous modal setting
            // is kept, but the window is still shown.
            if( null != args )
            {
                m_isModuleDialog = args.IsModuleDialog;
                m_loadCaseVM.ShowLoadCaseDetails( args );
                m_loadCaseVM.SetLoadCaseDetailSettings();
            }
            this.ShowWindowDialog();
        }

        public void SelectRow(int iLoadCaseID)
        {
            m_loadCaseVM.SelectRow(iLoadCaseID);
        }

        public void CloseLoadCaseDetails()
        {
            Close();
        }

        public void FreezeWindow()
        {
            LoadCaseDetailsViewModel.FreezeWindow(xdg_OTFatigueLoadCases, true);
            // Dropping Topmost while frozen lets other windows appear above this one;
            // UnFreezeWindow restores it.
            this.Topmost = false;
        }

        public void UnFreezeWindow()
        {
            LoadCaseDetailsViewModel.FreezeWindow(xdg_OTFatigueLoadCases, false);
            this.Topmost = true;
        }

        public bool? ShowWindowDialog()
        {
            // Owning the window by the main window keeps it above that window and ties its
            // lifetime to it.
            Owner = Application.Current.MainWindow;
            if (m_isModuleDialog)
            {
                // Modal: the call blocks until the window closes and returns the dialog result.
                return ShowDialog();
            }
            // Modeless: the call returns true at once, whatever the user later does.
            Show();
            return true;
        }

        public Window GetWindow()
        {
            return this;
        }

        #endregion

    }
}
