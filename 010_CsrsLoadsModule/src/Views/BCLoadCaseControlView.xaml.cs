/*
 * Code-behind for a tabbed view that edits load patterns and load cases held by a
 * BCLoadCaseViewModel, which Unity injects as the DataContext. Each tab switch first passes
 * IsTabChangeValid and then runs per-tab setup, such as selecting the first grid record,
 * refreshing highlights and comments, or sending a command through the socket service. If
 * validation fails, the selection is put back on the last accepted tab. CreatePatronInterface
 * turns one load pattern's cargo holds into a pipe-delimited command and sends it over the same
 * socket service. m_tabSelectedPrev is the state shared between the tab handler and the revert
 * logic.
 */
using Csrs.Common;
using Csrs.UserinterfaceUtil;
using static Csrs.DataModelEntities.Model.ModelEnum;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Csrs.LoadsModule.Views;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Selection;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseControlView.xaml
    /// </summary>
    public partial class BCLoadCaseControlView : BaseView
    {
        /// <summary>
        /// Header text of the last accepted tab. It starts empty, so the first selection always
        /// counts as a change and runs that tab's setup; it also names the tab to reselect when a
        /// switch is rejected.
        /// </summary>
        private string m_tabSelectedPrev = "";

        /// <summary>
        /// InitializeComponent runs first so the XAML-named grids and buttons exist before any
        /// handler touches them; of the injected services, only the dialog and socket services are
        /// kept in fields.
        /// </summary>
        public BCLoadCaseControlView(IUnityContainer _container, INavigationMediator _navMediator, IEventAggregator eventAggregator, IDialogService dialogService,
            ISocketServices socketServices)
            : base()
        {

            InitializeComponent();

            m_dialogService = dialogService;
            m_SocketService = socketServices;
        }

        /// <summary>
        /// Typed view of DataContext; returns null when no DataContext is set, while a DataContext
        /// of another type makes the explicit cast throw InvalidCastException.
        /// </summary>
        private BCLoadCaseViewModel viewModel
        {
            get
            {
                if (this.DataContext != null)
                    return (BCLoadCaseViewModel)this.DataContext;
                return null;
            }
        }


        private bool DialogBox()
        {
            string title = "Load Case Warning";
            string message = m_Msg;

            if (m_dialogService.IsConfirmed(
               title, message, MessageBoxButton.YesNo) == true)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Unity resolves the registration named "BCLoadCaseViewModel" into this setter, which
        /// stores it as DataContext, so the typed viewModel property and the handlers' casts all
        /// read this same object.
        /// </summary>
        [Dependency("BCLoadCaseViewModel")]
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
        private ISocketServices m_SocketService;
        private string m_Msg;
        private bool m_IsResetDone;
        private bool m_IsFatResetDone;
        private IDialogService m_dialogService; //for Yes/No Dialog box
        const string MASSCONTENT_BINDING_PATH_FORMAT = "LstCargoHolds[{0}].MassContent.Value";
        const string BALLASTTANK_BINDING_PATH_FORMAT = "LstBallastTanks[{0}].IsFilled.Value";
        private bool m_IsResettingLoadingCondn = false;

        #region Simcenter Patran Integration 3109


        /// <summary>
        /// Socket messages may arrive off the UI thread, so the text is passed synchronously to the
        /// WPF dispatcher; with no running Application the message is dropped.
        /// </summary>
        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatron), e.Message.ToString());

            }
        }
        private string m_PatranMsg;
        private void HandleMessageFromPatron(string message)
        {
            m_PatranMsg = message;

            m_PatranMsg = null;
        }

        /// <summary>
        /// Builds "csrs_lc_control.show2|" followed by a category code and the pattern number, then
        /// one "type,code,mass|" entry per non-zero hold. If every hold's MassContent is "0", the
        /// command ends with an empty category field and the number, e.g. pattern 4 gives
        /// "csrs_lc_control.show2||4|".
        /// </summary>
        public void CreatePatronInterface(LoadPattern lp)
        {
            StringBuilder sb = new StringBuilder("csrs_lc_control.show2|");
            bool hasCHBC = false;
            int lpNum = BCLoadCaseViewModel.GetLoadPatternNumber(lp);
            // The category code (1, 2 or 3) and the pattern number are written only once, at the
            // first non-zero hold whose mass content falls into one of the three groups below;
            // hasCHBC stops later holds from writing them again.
            if (lp.LstCargoHolds.Any(x => x.MassContent.Value != "0"))
            {
                foreach (LDCSCargoHolds ldcs in lp.LstCargoHolds)
                {

                    if (ldcs.MassContent.Value.ToString() != "0")
                    {
                        // Group 1 covers MH, BC_FORMULA1, BC_FORMULA2p and MHD; group 2 covers
                        // MFULL, BC_FORMULA2f and HALF_MH; group 3 covers BALLAST.
                        if (ldcs.MassContent.Value.ToString() == CargoMassHoldDD.MH || ldcs.MassContent.Value.ToString() == CargoMassHoldDD.BC_FORMULA1 || ldcs.MassContent.Value.ToString() == CargoMassHoldDD.BC_FORMULA2p || ldcs.MassContent.Value.ToString() == CargoMassHoldDD.MHD)
                        {
                            if (!hasCHBC)
                            {
                                sb.Append("1|");
                                sb.Append( lpNum.ToString() + "|");
                                hasCHBC = true;
                            }
                        }
                        else if (ldcs.MassContent.Value.ToString() == CargoMassHoldDD.MFULL || ldcs.MassContent.Value.ToString() == CargoMassHoldDD.BC_FORMULA2f || ldcs.MassContent.Value.ToString() == CargoMassHoldDD.HALF_MH)
                        {
                            if (!hasCHBC)
                            {
                                sb.Append("2|");
                                sb.Append(lpNum.ToString() +"|");
                                hasCHBC = true;
                            }
                        }
                        else if (ldcs.MassContent.Value.ToString() == CargoMassHoldDD.BALLAST)
                        {
                            if (!hasCHBC)
                            {
                                sb.Append("3|");
                                sb.Append(lpNum.ToString() + "|");
                                hasCHBC = true;
                            }
                        }

                        string massVar = "";
                        // Both BC_FORMULA2 variants are reported as plain BC_FORMULA2 in the hold
                        // entry, so the f/p distinction survives only in the category code.
                        if (ldcs.MassContent.Value == CargoMassHoldDD.BC_FORMULA2f || ldcs.MassContent.Value == CargoMassHoldDD.BC_FORMULA2p)
                        {
                            massVar = CargoMassHoldDD.BC_FORMULA2;
                        }
                        else
                        {
                            massVar = ldcs.MassContent.Value.ToString();
                        }
                        // The middle field depends on LoadingMasterDD: 2 gives 1, 3 with HALF_MH
                        // gives 3, and 3 otherwise gives 2; any other value adds no entry for the
                        // hold. Example: pattern 4 with one non-zero hold of type H, MH content
                        // and LoadingMasterDD 2 yields "csrs_lc_control.show2|1|4|H,1,<MH
                        // value>|".
                        if (ldcs.LoadingMasterDD == 2)
                        {
                            sb.Append( ldcs.CargoHoldType.Value + "," + 1 + "," + massVar + "|");
                        }
                        else
                            if ((int)ldcs.LoadingMasterDD == 3 && massVar == CargoMassHoldDD.HALF_MH)
                        {
                            sb.Append(ldcs.CargoHoldType.Value + "," + 3 + "," + massVar + "|");
                        }
                        else
                            if ((int)ldcs.LoadingMasterDD == 3)
                        {
                            sb.Append(ldcs.CargoHoldType.Value + "," + 2 + "," + massVar + "|");
                        }
                    }
                }
            }
            else
            {
                sb.Append("|");
                sb.Append(lpNum.ToString() + "|");
            }

            // The whole command goes out as a single message.
            m_SocketService.Send(sb.ToString());

        }
        #endregion

        /// <summary>
        /// Runs on every TabControl selection change, including the reselections this method makes
        /// itself when it reverts or redirects to another tab.
        /// </summary>
        void LDCS_TabChanged(object sender, SelectionChangedEventArgs e)
        {

            TabControl t = sender as TabControl;
            string newTab = (t.SelectedItem as TabItem).Header.ToString();

            // When a rejected switch is reverted, the handler fires again with the previous
            // header; because it equals m_tabSelectedPrev, the setup switch is skipped on that
            // pass.
            if (m_tabSelectedPrev != newTab)
            {
                TabItem tabIndexItem;
                if (!IsTabChangeValid(newTab, m_tabSelectedPrev))
                {
                    MessageBox.Show("Insufficient or invalid inputs for load patterns. Please check the error window and enter correct inputs before proceeding to next operation.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                    tabIndexItem = t.Items.OfType<TabItem>().First(tab => tab.Header.ToString().Equals(m_tabSelectedPrev));
                    tabIndexItem.IsSelected = true;
                    return;
                }
                // Recorded only after validation passes, so a rejected tab never becomes the
                // revert target.
                m_tabSelectedPrev = newTab;
                var vm = this.DataContext as BCLoadCaseViewModel;
                switch (newTab)
                {
                    // Case labels must match the XAML tab headers exactly, including their
                    // trailing spaces, or the tab falls through to the default branch.
                    case "Strength Loading Pattern ":

                        // Needs at least one pattern and one load case. It then selects the first
                        // pattern row and shows that pattern's comments; otherwise it warns and
                        // jumps to the first tab.
                        if (vm.StrengthLoadCaseModule.LstStrLoadingPattern.Count > 0 && vm.StrengthLoadCaseModule.LstStrLoadCase.Count > 0)
                        {
                            UpdateHighlightCellsAndEnableYN();

                            xdg_BulkCStrengthLoadPatterns.Records[0].IsSelected = true;
                            PopulateCommentTextByLoadPattern(vm, vm.StrengthLoadCaseModule.LstStrLoadingPattern[0]);
                        }
                        else
                        {
                            MessageBox.Show("No Load Patterns and Load Cases.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                            tabIndexItem = t.Items.OfType<TabItem>().First();
                            tabIndexItem.IsSelected = true;
                        }

                        m_IsFatResetDone = false;


                        break;

                    case "Fatigue Loading Pattern ":
                        // Only null lists trigger the warning; non-null but empty lists leave the
                        // tab open with nothing selected.
                        if (vm.FatigueLoadCaseModule.LstFatLoadingPattern != null && vm.FatigueLoadCaseModule.LstFatLoadCase != null)
                        {
                            if (vm.FatigueLoadCaseModule.LstFatLoadingPattern.Count > 0 && vm.FatigueLoadCaseModule.LstFatLoadCase.Count > 0)
                            {
                                UpdateHighlightCellsAndEnableYN();
                                xdg_BulkCFatigueLoadPattern.Records[0].IsSelected = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show("No Load Patterns and Load Cases.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                            tabIndexItem = t.Items.OfType<TabItem>().First();
                            tabIndexItem.IsSelected = true;
                        }
                        m_IsResetDone = false;

                        break;

                    case "Loading Options":

                        // Notifies the socket peer that the loading options tab was opened.
                        StringBuilder sb = new StringBuilder("csrs_lc_control.LoadingOptions|");
                        m_SocketService.Send(sb.ToString());
                        break;
                    case "Strength Load Cases ":
                        // Makes sure a load case row is selected, falling back to the first, then
                        // calls the selection handler directly with null arguments so the
                        // dependent panels refresh. The Add button is shown only while at least
                        // one pattern is not marked deleted.
                        InitializeCommentsPanel();
                        if (xdg_BulkCStrengthLoadCase.SelectedDataItems == null || !((System.Collections.IEnumerable)xdg_BulkCStrengthLoadCase.SelectedDataItems).Cast<object>().Any())
                        {
                            xdg_BulkCStrengthLoadCase.Records[0].IsSelected = true;
                        }
                        LoadCase_SelectedItemChanged(xdg_BulkCStrengthLoadCase, null);
                        var vmt = this.DataContext as BCLoadCaseViewModel;
                        btn_AddLoadCase.Visibility = vmt.StrengthLoadCaseModule.LstStrLoadingPattern.Any(s => !s.IsDelete) ? Visibility.Visible : Visibility.Collapsed;


                        break;
                    case "Fatigue Load Cases ":
                        // Clearing DataSource before reassigning it makes the grid rebuild its
                        // records even when the list instance has not changed.
                        xdg_BulkCFatigueLoadCases.DataSource = null;
                        xdg_BulkCFatigueLoadCases.DataSource = vm.FatigueLoadCaseModule.LstFatLoadCase;
                        if (vm.FatigueLoadCaseModule.LstFatLoadCase.Any())
                        {
                            xdg_BulkCFatigueLoadCases.Records[0].IsSelected = true;
                        }
                        break;
                    default:
                        // InitializeTabControls always runs because it is evaluated first. The
                        // warning and redirect happen only when it returns false and the task at
                        // index 1 of AllTasks is complete.
                        if (!InitializeTabControls() && vm.SetOfUnits.AllTasks[1].IsCompleted)
                        {
                            MessageBox.Show("Please enter all the Block Loading Values to proceed.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                            tabIndexItem = t.Items.OfType<TabItem>().First();
                            tabIndexItem.IsSelected = true;
                            return;
                        }
                        break;


                }
            }

            // Runs after every selection change, even an unchanged one; position 3 always resets
            // the loading option details to the block loading manual.
            if (Convert.ToInt32(this.viewModel.LDCS_TabPosition) == 3)
            {
                this.viewModel.LoadingOptionDetails = BCLoadingManual.BLOCK_LOADING_MANUAL;
            }
        }

        /// <summary>
        /// Only moves into "Strength Load Cases " can be blocked, and only when no pattern has
        /// IsDelete false. Leaving either strength tab while patterns exist clears
        /// IfLoadingPatternChanged.
        /// </summary>
        private bool IsTabChangeValid(string newTab, string prevTab)
        {
            var vm = this.DataContext as BCLoadCaseViewModel;
            switch (prevTab)
            {
                case "Strength Load Cases ":
                    if (!((vm.StrengthLoadCaseModule.LstStrLoadingPattern == null) || (vm.StrengthLoadCaseModule.LstStrLoadingPattern.Count == 0)))
                    {
                        vm.StrengthLoadCaseModule.IfLoadingPatternChanged = null;
                    }
                    break;
                case "Strength Loading Pattern ":
                    {
                        // A pattern counts as active when IsDelete is false; leaving this tab
                        // clears the change flag only if one exists.
                        bool noActivePattern = !vm.StrengthLoadCaseModule.LstStrLoadingPattern.Any(s => !s.IsDelete);
                        if (!noActivePattern)
                        {
                            vm.StrengthLoadCaseModule.IfLoadingPatternChanged = null;
                        }
                        if (newTab.Equals("Strength Load Cases "))
                        {
                            return !noActivePattern;
                        }
                        break;

                    }
                default:
                    if (newTab.Equals("Strength Load Cases "))
                    {
                        return vm.StrengthLoadCaseModule.LstStrLoadingPattern.Any(s => !s.IsDelete);
                    }
                    break;
            }
            return true;
        }

        private bool Inititalize_Tab(AnalysisType analysisType, out bool ruleFlag)
        {
            ruleFlag = false;
            return true;
        }
    }
}
