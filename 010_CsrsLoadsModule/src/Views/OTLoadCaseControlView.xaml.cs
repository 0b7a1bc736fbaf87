/*
 * Code-behind for a WPF view that lets the user step through oil-tanker load case tabs, backed by
 * the LoadCaseViewModel held in DataContext. On load, the view fills two list boxes. Each tab
 * change is checked against the view model's dirty and valid flags. If the change is refused, the
 * previous tab is selected again; otherwise the Infragistics grids for the new tab are rebound and
 * their first record is selected. The view also builds pipe-delimited command strings that list
 * the tanks with LDCS details and sends them to Stage 1 through the socket service.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserinterfaceUtil;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Text;
using DataPresenter = Csrs.CustomControls.CsrsXamDataGrid;
using Infragistics.Windows.DataPresenter.Events;
using Csrs.DataModelEntities;
using static Csrs.DataModelEntities.Utilities.DataModelEnums;

namespace Csrs.LoadsModule.Views
{
    public partial class OTLoadCaseControlView : BaseView
    {
        /// <summary>
        /// Starts empty, so the first tab selection always differs from it and goes through
        /// IsTabChangeValid with an empty previous tab, which falls to the default branch.
        /// </summary>
        private string m_tabSelectedPrev = "";
        private string m_tabSelected;
        private ISocketServices m_SocketService;
        private string m_Msg;
        private IDialogService m_dialogService;
        private string m_PatranMsg;
        private bool m_IsResetDone;
        private bool m_IsLoadCondnReseting;
        

        /// <summary>
        /// InitializeComponent creates the named grids, list boxes and button used by the handlers
        /// below. Only the dialog and socket services are stored.
        /// </summary>
        public OTLoadCaseControlView(IUnityContainer _container, INavigationMediator _navMediator, Microsoft.Practices.Prism.Events.IEventAggregator eventAggregator, IDialogService dialogService, ISocketServices socketServices)
        {
            this.InitializeComponent();
            this.m_dialogService = dialogService;
            this.m_SocketService = socketServices;
        }

        /// <summary>
        /// Yields null both when DataContext is null and when it holds another type, because the
        /// as-cast returns null in either case.
        /// </summary>
        private LoadCaseViewModel viewModel
        {
            get
            {
                if (this.DataContext == null)
                        return null;
                    return this.DataContext as LoadCaseViewModel;                
            }
        }

        /// <summary>
        /// Returns true only when the dialog gives a value and that value is true. A "No" answer
        /// and a null (dismissed) result both give false.
        /// </summary>
        private bool DialogBox()
        {
            string message1 = "Load Case Warning";
            string msg = this.m_Msg;
            System.Nullable<bool> nullable = this.m_dialogService.IsConfirmed(message1, msg, MessageBoxButton.YesNo);
            bool flag = true;
            if (nullable.GetValueOrDefault() == flag & nullable.HasValue)
                return true;
            return false;
        }

        /// <summary>
        /// Unity fills this property with the view model registered under the name
        /// "LoadCaseViewModel". The setter stores it in DataContext, which every other member casts
        /// back to LoadCaseViewModel.
        /// </summary>
        [Dependency("LoadCaseViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = (object)value;
            }
        }

        /// <summary>
        /// Forces a layout pass before the list boxes get their item sources.
        /// </summary>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateLayout();
            this.PopulateData();
        }

        /// <summary>
        /// Requires DataContext to be a LoadCaseViewModel; otherwise the as-cast gives null and the
        /// property access throws NullReferenceException.
        /// </summary>
        public void PopulateData()
        {
            this.lstBxDataTemplate.ItemsSource = (System.Collections.IEnumerable)((this.DataContext as LoadCaseViewModel).DrySegLoads);
            this.lstbxOTManualLoadingOptn.ItemsSource = (System.Collections.IEnumerable)((this.DataContext as LoadCaseViewModel).OTManualLoadingOptions);
        }

        /// <summary>
        /// Dispatcher.Invoke runs the handler synchronously on the UI thread, blocking the calling
        /// thread until it finishes. When no Application exists, the message is dropped.
        /// </summary>
        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (System.Windows.Application.Current != null)
                System.Windows.Application.Current.Dispatcher.Invoke((Delegate)new Action<string>(this.HandleMessageFromPatron), new object[1]
                  {
            (object) e.Data.ToString()
                  });
        }

        private void HandleMessageFromPatron(string message)
        {
            this.m_PatranMsg = message;
            this.m_PatranMsg = (string)null;
        }

        /// <summary>
        /// Builds "csrs_lc_control.show2|" followed by a loading section and a ballast section. For
        /// example, if loading tanks gridA and gridB and ballast tank gridC have details, the
        /// result is "csrs_lc_control.show2|1|0|gridA,1|gridB,1|1|gridC,2|". With no tanks having
        /// details, it is "csrs_lc_control.show2||0||".
        /// </summary>
        public void CreatePatronInterface(LoadPattern lp)
        {
            StringBuilder messageToSend = new StringBuilder("csrs_lc_control.show2|");
            int maxBallastTanks = 6;
            int ballastTankNo = 1;
            bool isHeaderAdded = false;
            int cargoTankCount = 0;
            // The A8 flag goes out as a separate message, sent before the show2 message.
            if (Utilities.LDCSCalculationCoverage(lp.LDCSModels) == "A8")
                this.m_SocketService.SendMessage2Stage1("csrs_lc_control.set_a8_flag|TRUE|");
            else
                this.m_SocketService.SendMessage2Stage1("csrs_lc_control.set_a8_flag|FALSE|");
            // The "1|" marker and the count are written once, before the first tank with details;
            // tanks without details are skipped. cargoTankCount is not changed before it is
            // written, so the count field reads 0.
            if (lp.AllTanks_Loading.Any<LDCSCargoTanks>((Func<LDCSCargoTanks, bool>)(x => x.HasLDCSDetails)))
            {
                foreach (LDCSCargoTanks cargoTank in lp.AllTanks_Loading)
                {
                    if (cargoTank.HasLDCSDetails)
                    {
                        if (!isHeaderAdded)
                        {
                            messageToSend.Append("1|");
                            messageToSend.Append(cargoTankCount.ToString() + "|");
                            isHeaderAdded = true;
                        }
                        messageToSend.Append(Utilities.GetPatranGridNameForTank(cargoTank.TankName) + ",1|");
                    }
                }
            }
            else
            {
                // With no cargo tank details, the marker slot is left empty but the count field is
                // still written.
                messageToSend.Append("|");
                messageToSend.Append(cargoTankCount.ToString() + "|");
            }
            if (lp.AllTanks_Ballast.Any<LDCSBallastTanks>((Func<LDCSBallastTanks, bool>)(x => x.HasLDCSDetails)))
            {
                foreach (LDCSBallastTanks ballastTank in lp.AllTanks_Ballast)
                {
                    // At most six ballast tanks with details are sent, each with its own "1|"
                    // entry and the ",2" suffix.
                    if (ballastTankNo <= maxBallastTanks && ballastTank.HasLDCSDetails)
                    {
                        messageToSend.Append("1|");
                        messageToSend.Append(Utilities.GetPatranGridNameForTank(ballastTank.TankName) + ",2|");
                        ballastTankNo++;
                    }
                }
            }
            else
                messageToSend.Append("|");
            this.m_SocketService.SendMessage2Stage1(messageToSend.ToString());
        }

        /// <summary>
        /// Compares the new header with the last accepted one. Setting IsSelected on the previous
        /// tab raises this handler again; because m_tabSelectedPrev was not updated, that call sees
        /// equal headers and skips the switch.
        /// </summary>
        private void LDCS_TabChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            TabItem selectedItem = tabControl.SelectedItem as TabItem;
            this.m_tabSelected = selectedItem.Header.ToString();
            LoadCaseViewModel loadCaseViewModel = this.DataContext as LoadCaseViewModel;
            if (this.m_tabSelectedPrev != this.m_tabSelected)
            {
                if (!this.IsTabChangeValid(this.m_tabSelected, this.m_tabSelectedPrev))
                {
                    ((IEnumerable<TabItem>)tabControl.Items.OfType<TabItem>()).First<TabItem>((Func<TabItem, bool>)(tab => tab.Header.ToString().Equals(this.m_tabSelectedPrev))).IsSelected = true;
                    return;
                }
                // Recorded only after validation passes, so a refused change keeps the last
                // accepted tab as the reference.
                this.m_tabSelectedPrev = this.m_tabSelected;
                switch (this.m_tabSelected)
                {
                    // The case labels must match the XAML headers exactly, including their
                    // trailing spaces, or no case runs.
                    case "Strength Loading Pattern ":
                        // Both collections must be non-empty, since the refresh reads
                        // LoadPatterns.First() and the code selects Records[0]. Otherwise a
                        // warning is shown, the first tab is selected (which re-enters this
                        // handler with this tab as the previous one) and IsValid is cleared.
                        if (loadCaseViewModel.LoadPatterns.Count > 0 && loadCaseViewModel.LoadCases.Count > 0)
                        {
                            this.RefreshStrengthLoadPatternGrid();
                            this.xdg_OilTankerStrengthLoadPattern.Records[0].IsSelected = true;
                            loadCaseViewModel.SelectedLoadPattern = loadCaseViewModel.LoadPatterns[0];
                            break;
                        }
                        MessageBox.Show("No Load Patterns and Load Cases.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        ((IEnumerable<TabItem>)tabControl.Items.OfType<TabItem>()).First<TabItem>().IsSelected = true;
                        loadCaseViewModel.IsValid = false;
                        break;
                    case "Fatigue Loading Pattern ":
                        // Null collections trigger the warning and the return to the first tab.
                        // Empty but non-null collections just leave the tab without refreshing.
                        if (loadCaseViewModel.FatigueLoadPatterns == null || loadCaseViewModel.FatigueLoadCases == null)
                        {
                            MessageBox.Show("No Load Patterns and Load Cases.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            ((IEnumerable<TabItem>)tabControl.Items.OfType<TabItem>()).First<TabItem>().IsSelected = true;
                            loadCaseViewModel.IsFatigueValid = false;
                            break;
                        }
                        if (loadCaseViewModel.FatigueLoadPatterns.Count <= 0 || loadCaseViewModel.FatigueLoadCases.Count <= 0)
                            break;
                        this.RefreshFatigueLoadPatternGrid();
                        this.xdg_OTFatigueLoadPattern.Records[0].IsSelected = true;
                        // Setting the source to null first makes the grid rebind even when the
                        // same collection instance is assigned again.
                        this.xdg_OTFatigueLoadCases.DataSource = (System.Collections.IEnumerable)null;
                        this.xdg_OTFatigueLoadCases.DataSource = (System.Collections.IEnumerable)loadCaseViewModel.FatigueLoadCases;
                        break;
                    case "Loading Options":
                        // Sends the command with no arguments after the separator.
                        StringBuilder messageToSend = new StringBuilder("csrs_lc_control.LoadingOptions|");
                        this.m_SocketService.SendMessage2Stage1(messageToSend.ToString());
                        break;
                    case "Strength Load Cases ":
                        this.RefreshStrengthLoadCaseGrid();
                        if (loadCaseViewModel.LoadCases.Any<LoadCase>())
                            this.xdg_OilTankerStrengthLoadCases.Records[0].IsSelected = true;
                        LoadCaseViewModel vm = this.DataContext as LoadCaseViewModel;
                        // The Add button is shown only when at least one strength pattern has an
                        // LL_SCN3_1_Condition loading condition.
                        this.btn_AddLoadCase.Visibility = vm.LoadPatterns.Any<LoadPattern>((Func<LoadPattern, bool>)(lp =>
                        {
                            if (lp.LoadPatternType == LoadCaseStage.Strength)
                                return lp.LoadingCondition is LL_SCN3_1_Condition;
                            return false;
                        })) ? Visibility.Visible : Visibility.Collapsed;
                        // LayoutViewModel.Instance may be null, in which case no level analysis is
                        // added.
                        if (LayoutViewModel.Instance != null)
                        {
                            LayoutViewModel.Instance.AddLevelAnalysis();
                            break;
                        }
                        break;
                    case "Fatigue Load Cases ":
                        this.xdg_OTFatigueLoadCases.DataSource = (System.Collections.IEnumerable)null;
                        this.xdg_OTFatigueLoadCases.DataSource = (System.Collections.IEnumerable)loadCaseViewModel.FatigueLoadCases;
                        if (loadCaseViewModel.FatigueLoadCases != null && loadCaseViewModel.FatigueLoadCases.Any<LoadCase>())
                        {
                            this.xdg_OTFatigueLoadCases.Records[0].IsSelected = true;
                            break;
                        }
                        break;
                }
            }
            // An unset manual (underlying value 0) defaults to none (NAOTLMD); this runs on every tab
            // change, including changes that were refused.
            if (Convert.ToInt32((object)loadCaseViewModel.SelectedOTLoadingManual) == 0)
                loadCaseViewModel.SelectedOTLoadingManual = OTLoadingManual.NAOTLMD;
        }

        /// <summary>
        /// Rules by previous tab. Leaving "Strength Load Cases " is always allowed, but
        /// SelectLoadCaseView is cleared when the view model is invalid. Leaving "Strength Loading
        /// Pattern " clears LDCSHelper when the view model is not dirty. From any tab, entering
        /// "Strength Load Cases " is refused while the view model is dirty; every other move is
        /// allowed. Example: previous "Loading Options", new "Strength Load Cases ", IsDirty true
        /// gives false, and the caller reselects "Loading Options".
        /// </summary>
        private bool IsTabChangeValid(string newTab, string prevTab)
        {
            LoadCaseViewModel loadCaseViewModel = this.DataContext as LoadCaseViewModel;
            bool isDirty;
            switch (prevTab)
            {
                case "Strength Load Cases ":
                    if (!loadCaseViewModel.IsValid)
                        loadCaseViewModel.SelectLoadCaseView = (LoadCaseViewModel)null;
                    break;
                case "Strength Loading Pattern ":
                    // The dirty flag is read once and used for both the clearing and the return
                    // value.
                    isDirty = loadCaseViewModel.IsDirty;
                    if (!isDirty)
                        loadCaseViewModel.LDCSHelper = null;
                    if (newTab.Equals("Strength Load Cases "))
                        return !isDirty;
                    break;
                default:
                    if (newTab.Equals("Strength Load Cases "))
                        return !loadCaseViewModel.IsDirty;
                    break;
            }
            return true;
        }

        /// <summary>
        /// Needs a non-empty LoadPatterns whose first pattern has at least one loading tank,
        /// because the code reads First() and AllTanks_Loading[0].
        /// </summary>
        private void RefreshStrengthLoadPatternGrid()
        {
            LoadCaseViewModel loadCaseViewModel = this.DataContext as LoadCaseViewModel;
            this.lstbxOTManualLoadingOptn.ItemsSource = (System.Collections.IEnumerable)((this.DataContext as LoadCaseViewModel).OTManualLoadingOptions);
            // The Contains check keeps the resource from being added twice; ResourceDictionary.Add
            // throws ArgumentException on a duplicate key.
            if (!this.xdg_OilTankerStrengthLoadPattern.Resources.Contains((object)"FilterEvaluationMode"))
                this.xdg_OilTankerStrengthLoadPattern.Resources.Add((object)"FilterEvaluationMode", (object)Enum.GetValues(typeof(FilterEvaluationMode)));
            LoadPattern loadPattern = loadCaseViewModel.LoadPatterns.First<LoadPattern>();
            string tankName = Utilities.GetPatranGridNameForTank(loadPattern.AllTanks_Loading[0].TankName);
            // LimitLoadPatternGridHeight is called only when the first field layout has no field
            // named after the first loading tank's grid name.
            if (!((IEnumerable<Field>)this.xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields).Any<Field>((Func<Field, bool>)(field => field.Name == tankName)))
            {
                this.LimitLoadPatternGridHeight();
            }
            this.xdg_OilTankerStrengthLoadPattern.DataSource = (System.Collections.IEnumerable)null;
            this.xdg_OilTankerStrengthLoadPattern.DataSource = (System.Collections.IEnumerable)loadCaseViewModel.LoadPatterns;
            // After the rebind, a Like filter with the text "Sales" is added on the "Loading
            // Pattern" field of the first field layout.
            RecordFilter recordFilter = new RecordFilter() { FieldName = "Loading Pattern" };
            ComparisonCondition comparisonCondition = new ComparisonCondition(ComparisonOperator.Like, (object)"Sales");
            recordFilter.Conditions.Add((ICondition)comparisonCondition);
            this.xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].RecordFilters.Add(recordFilter);
        }
    }
}
