/*
 * Code-behind for a WPF view that edits local load-case control data held by a
 * LocalLoadCaseViewModel, which Unity injects as the DataContext. On load it binds two list boxes.
 * Each tab change is first checked by IsTabChangeValid and then refreshes the matching
 * Infragistics grid, adding per-tank unbound columns at runtime from the first load pattern's
 * cargo and ballast tanks. Grid selection changes push the chosen pattern or case to the view
 * model and send pipe-delimited command strings through the socket service. Analysis-type
 * checkboxes are checked against the parent model's analysis type before task items are cleared or
 * reshown and load case data is reloaded. Nearly every handler casts DataContext to
 * LocalLoadCaseViewModel and dereferences the result, so the view model must be set before any of
 * them runs.
 */
using Csrs.Common;
using static Csrs.DataModelEntities.Model.ModelEnum;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserinterfaceUtil;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for OTLoadCaseLocalView.xaml
    /// </summary>
    public partial class OTLoadCaseLocalView : BaseView
    {
        /// <summary>
        /// Header text of the tab just selected. It is compared with the previous header to tell a
        /// real tab switch from a repeated SelectionChanged.
        /// </summary>
        string m_tabSelected;
        /// <summary>
        /// Starts empty, so the first tab selection always counts as a change and runs through
        /// IsTabChangeValid and the switch.
        /// </summary>
        string m_tabSelectedPrev = "";
        /// <summary>
        /// Carries every command string this view builds. It is called from the grid selection
        /// handlers, from CreatePatronInterface and from the Loading Options tab.
        /// </summary>
        ISocketServices m_SocketService;
        string m_Msg;
        IDialogService m_dialogService;

        string m_PatranMsg;

        bool m_IsResetDone;
        bool m_IsLoadCondnReseting;
        /// <summary>
        /// The services are only stored here. The handlers use them later, after
        /// InitializeComponent has created the named grids and list boxes from XAML.
        /// </summary>
        public OTLoadCaseLocalView(IUnityContainer _container,
                                    INavigationMediator _navMediator,
                                  IEventAggregator eventAggregator, IDialogService dialogService, ISocketServices socketServices)
            : base(_container, _navMediator, eventAggregator)
        {

            InitializeComponent();

            m_dialogService = dialogService;
            m_SocketService = socketServices;
        }

        private LocalLoadCaseViewModel viewModel
        {
            get
            {
                if (DataContext == null)
                    return null;

                return DataContext as LocalLoadCaseViewModel;
            }
        }
        private bool DialogBox()
        {
            string header = "Load Case Warning";
            string msg = m_Msg;
            var result = m_dialogService.Question(header, msg, MessageBoxButton.YesNo);
            if (result == true)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unity resolves the registration named "LocalLoadCaseViewModel" and injects it through
        /// this setter. That makes it the DataContext that every handler casts back to
        /// LocalLoadCaseViewModel. The getter uses a hard cast, so a DataContext that does not
        /// implement IViewModel throws InvalidCastException.
        /// </summary>
        [Dependency("LocalLoadCaseViewModel")]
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

        /// <summary>
        /// Runs a layout pass first, then fills the list boxes. By the time Loaded fires, the
        /// injected view model is already in DataContext.
        /// </summary>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            this.UpdateLayout();

            PopulateData();
        }

        /// <summary>
        /// Binds the analysis-type list and the task list in code rather than through XAML
        /// bindings. If DataContext is not a LocalLoadCaseViewModel, the `as` cast yields null and
        /// the property access throws NullReferenceException.
        /// </summary>
        public void PopulateData()
        {
            lstBxDataTemplate.ItemsSource = (base.DataContext as LocalLoadCaseViewModel).LoadCaseControl.LstAnalysisType;
            lstbxOTManualLoadingOptn.ItemsSource = (base.DataContext as LocalLoadCaseViewModel).LoadCaseControl.LstTasks;
        }

        void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatron), e.Messages.ToString());
        }
        private void HandleMessageFromPatron(string message)
        {
            m_PatranMsg = message;
            m_PatranMsg = null;
        }

        /// <summary>
        /// Builds one pipe-delimited "show2" command describing which tanks of a pattern are
        /// filled. Cargo tanks come first, then ballast tanks. If cargo A and B are filled and
        /// ballast X is filled, the message is "csrs_lc_control.show2|1|0|A,1|B,1|1|X,2|". If
        /// nothing is filled, it is "csrs_lc_control.show2||0||".
        /// </summary>
        public void CreatePatronInterface(Csrs.DataModelEntities.Model.LoadPattern lp)
        {
            StringBuilder _socketMessages = new StringBuilder("csrs_lc_control.show2|");
            // The ballast loop compares cnt against this limit, so at most six active ballast
            // tanks are sent.
            int MaxNoOfTypToShow = 6;
            // Counts ballast entries actually appended, starting at 1. The limit therefore applies
            // to sent tanks, not to tanks scanned.
            int cnt = 1;
            bool cargoVld = false;
            // Never changes in this method, so the field after the cargo marker is always "0".
            int _tempTankNo = 0;

            // IsFilled.Value is read directly, so each tank needs a non-null IsActive wrapper
            // before this message can be built.
            if (lp.LstCargoTanks.Any(x => x.IsFilled.Value))
            {
                foreach (LDCSCargoTanks csrsTank in lp.LstCargoTanks)
                {
                    if (csrsTank.IsFilled.Value)
                    {
                        // cargoVld makes the "1|" marker and tank-number field appear once, before
                        // the first filled cargo tank, rather than once per tank.
                        if (!cargoVld)
                        {
                            _socketMessages.Append("1|");
                            _socketMessages.Append(_tempTankNo.ToString() + "|");
                            cargoVld = true;
                        }

                        // The ",1" suffix tags an entry as a cargo tank by name. Ballast entries
                        // use ",2" and the tank number instead.
                        _socketMessages.Append(csrsTank.TankName.Value + ",1|");
                    }
                }
            }
            else
            {
                // With no filled cargo tank, the marker field is left empty but the "0" field is
                // still written. This keeps the later fields in the same positions as in the
                // filled case.
                _socketMessages.Append("|");
                _socketMessages.Append(_tempTankNo.ToString() + "|");
            }
            if (lp.LstBallastTanks.Any(x => x.IsFilled.Value))
            {

                foreach (LDCSBallastTanks bt in lp.LstBallastTanks)
                {
                    // Unlike the cargo section, every ballast entry is preceded by its own "1|".
                    // With eight filled ballast tanks, only the first six in list order are sent
                    // and cnt ends at 7.
                    if (cnt <= MaxNoOfTypToShow && bt.IsFilled.Value)
                    {
                        _socketMessages.Append("1|");
                        _socketMessages.Append(bt.TankNumber.Value + ",2|");
                        cnt++;
                    }
                }
            }
            else
            {
                _socketMessages.Append("|");
            }
            // The message is sent even when no tank is filled, so the receiver always gets a
            // complete show2 command for the current pattern.
            m_SocketService.SendMessage(_socketMessages.ToString());
        }

        /// <summary>
        /// SelectionChanged is a bubbling routed event, so a selection change in any child selector
        /// also reaches this handler. In that case the header is unchanged, and only the
        /// LoadingManual default at the end runs. Tab headers are the switch keys and include
        /// trailing spaces, so they must match the XAML headers exactly.
        /// </summary>
        private void LDCS_TabChanged(object sender, SelectionChangedEventArgs e)
        {
            TabControl tabControl = sender as TabControl;
            TabItem _item = tabControl.SelectedItem as TabItem;

            LocalLoadCaseViewModel vm = base.DataContext as LocalLoadCaseViewModel;

            m_tabSelected = _item.Header.ToString();
            if (m_tabSelectedPrev != m_tabSelected)
            {
                // A refused switch reselects the previous tab by header and returns. That
                // reselection raises SelectionChanged again, but the header now equals
                // m_tabSelectedPrev, so the switch is skipped.
                if (!IsTabChangeValid(m_tabSelected, m_tabSelectedPrev))
                {
                    tabControl.Items.OfType<TabItem>().First(tab => tab.Header.ToString().Equals(m_tabSelectedPrev)).IsSelected = true;
                    return;
                }
                else
                {
                    // The accepted tab is recorded before the switch runs. A redirect to the first
                    // tab below is then treated as a fresh change away from this tab.
                    m_tabSelectedPrev = m_tabSelected;

                    switch (m_tabSelected)
                    {

                        case "Strength Loading Pattern ":
                            // Both strength lists must be non-empty. Otherwise a warning is shown,
                            // the first tab is reselected and SelectLoadPattern is cleared.
                            if (vm.LoadCaseControl.LstLoadPattern.Count > 0 && vm.LoadCaseControl.LstLoadCase.Count > 0)
                            {
                                RefreshStrengthLoadPatternGrid();
                                // Selecting the first record also raises the grid's
                                // SelectedItemsChanged, which can send the pattern's socket
                                // messages. The next line then sets SelectedLoadPattern explicitly
                                // to the first pattern.
                                xdg_OilTankerStrengthLoadPattern.Records[0].IsSelected = true;
                                vm.SelectedLoadPattern = vm.LoadCaseControl.LstLoadPattern[0];
                            }
                            else
                            {
                                MessageBox.Show("No Load Patterns and Load Cases.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                tabControl.Items.OfType<TabItem>().First().IsSelected = true;
                                vm.SelectLoadPattern = false;
                            }
                            break;
                        case "Fatigue Loading Pattern ":
                            // A null fatigue list is handled like a missing strength list. When
                            // both lists exist but either is empty, neither branch runs and the
                            // tab stays selected with the grids left as they were.
                            if (vm.LoadCaseControl.LstFatigueLoadPattern == null || vm.LoadCaseControl.LstFatigueLoadCase == null)
                            {
                                MessageBox.Show("No Load Patterns and Load Cases.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Warning);
                                tabControl.Items.OfType<TabItem>().First().IsSelected = true;
                                vm.SelectFatigueLoadPattern = false;
                            }
                            else if (vm.LoadCaseControl.LstFatigueLoadPattern.Count > 0 && vm.LoadCaseControl.LstFatigueLoadCase.Count > 0)
                            {
                                RefreshFatiguePatternGrid();
                                xdg_OTFatigueLoadPattern.Records[0].IsSelected = true;
                                // Clearing DataSource before reassigning makes the grid rebuild
                                // its records even when the same list instance is assigned again.
                                xdg_OTFatigueLoadCases.DataSource = null;
                                xdg_OTFatigueLoadCases.DataSource = vm.LoadCaseControl.LstFatigueLoadCase;
                            }
                            break;
                        case "Loading Options":
                            // The Loading Options tab sends only the command name with a trailing
                            // pipe and carries no data fields.
                            StringBuilder socketMessages = new StringBuilder("csrs_lc_control.LoadingOptions|");
                            m_SocketService.SendMessage(socketMessages.ToString());
                            break;
                        case "Strength Load Cases ":
                            // Record 0 is selected only when the case list has items, because
                            // Records[0] on an empty grid would throw.
                            RefreshStrengthLoadCaseGrid();
                            if (vm.LoadCaseControl.LstLoadCase.Any())
                                xdg_OilTankerStrengthLoadCases.Records[0].IsSelected = true;

                            var caseViewModel = base.DataContext as LocalLoadCaseViewModel;
                            // The Add button is shown only if at least one pattern is selected,
                            // visible and not named in LstHidePattern. For example, if the only
                            // selected pattern is listed in LstHidePattern, the button collapses.
                            if (caseViewModel.LoadCaseControl.LstLoadPattern.Any(p => p.IsSelected.Value && p.IsVisible && !caseViewModel.LoadCaseControl.LstHidePattern.Contains(p.LoadingPattern.Value)))
                                btn_AddLoadCase.Visibility = Visibility.Visible;
                            else
                                btn_AddLoadCase.Visibility = Visibility.Collapsed;


                            // The refresh above rebinds the grid and resets selection to the first
                            // record. Any stored case selection is applied again afterwards.
                            if (CaseSelection.Current.HasSelection)
                                CaseSelection.Current.ApplySelection();

                            break;
                        case "Fatigue Load Cases ":
                            // The fatigue case grid is rebound even when the list is null, which
                            // leaves it empty. A first record is selected only when cases exist.
                            xdg_OTFatigueLoadCases.DataSource = null;
                            xdg_OTFatigueLoadCases.DataSource = vm.LoadCaseControl.LstFatigueLoadCase;
                            if (vm.LoadCaseControl.LstFatigueLoadCase != null && vm.LoadCaseControl.LstFatigueLoadCase.Any())
                                xdg_OTFatigueLoadCases.Records[0].IsSelected = true;
                            break;

                    }
                }
            }
            // Runs after every accepted change or repeated event, but not after a refused switch,
            // which returns early. Convert.ToInt32 reads the enum's underlying value, and 0 is
            // replaced with NAOTLMD as the default loading manual.
            if (Convert.ToInt32(vm.LoadCaseControl.LoadingManualOption.LoadingManual) == 0)
                vm.LoadCaseControl.LoadingManualOption.LoadingManual = OTLoadingManual.NAOTLMD;
        }
        /// <summary>
        /// Only entering "Strength Load Cases " is gated. A move into it from any other tab is
        /// refused while IsLoadCaseDirty(false) returns true. Leaving that tab, or any move between
        /// other tabs, always passes. For example, going from "Loading Options" to "Strength Load
        /// Cases " with dirty data returns false.
        /// </summary>
        private bool IsTabChangeValid(string newTab, string prevTab)
        {
            var vm = base.DataContext as LocalLoadCaseViewModel;
            if (prevTab != "Strength Load Cases ")
            {
                if (prevTab == "Strength Loading Pattern ")
                {
                    bool IsInvalid = vm.LoadCaseControl.IsLoadCaseDirty(false);

                    if (newTab.Equals("Strength Load Cases "))
                        return !IsInvalid;
                }
                else if (newTab.Equals("Strength Load Cases "))
                {
                    bool IsInvalid = vm.LoadCaseControl.IsLoadCaseDirty(false);
                    return !IsInvalid;
                }
            }
            return true;
        }
        private void RefreshStrengthLoadPatternGrid()
        {
            var vm = base.DataContext as LocalLoadCaseViewModel;
            lstbxOTManualLoadingOptn.ItemsSource = (base.DataContext as LocalLoadCaseViewModel).LoadCaseControl.LstTasks;
            // ResourceDictionary.Add throws on a duplicate key, so the enum values are registered
            // only on the first refresh.
            if (!xdg_OilTankerStrengthLoadPattern.Resources.Contains("FilterEvaluationMode"))
            {
                xdg_OilTankerStrengthLoadPattern.Resources.Add("FilterEvaluationMode", Enum.GetValues(typeof(FilterEvaluationMode)));
            }

            // First() and index 0 require at least one pattern and one cargo tank. The only caller
            // checks that the pattern and case lists are non-empty.
            var lp = vm.LoadCaseControl.LstLoadPattern.First();
            string tankName = lp.LstCargoTanks[0].TankName.Value;

            //if new tanks are added dynamically, add the same fields in xdg
            if (!xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name.Equals(tankName)))
            {
                //Create new fields

                InitializeField();
            }
            // The DataSource is cleared and reassigned so the grid regenerates its records against
            // the newly added unbound fields.
            xdg_OilTankerStrengthLoadPattern.DataSource = null;
            xdg_OilTankerStrengthLoadPattern.DataSource = vm.LoadCaseControl.LstLoadPattern;
            // Adds a StartsWith "Sales" condition on the "Loading Pattern" field to the layout's
            // record filters on every refresh.
            var filter1 = new RecordFilter { FieldName = "Loading Pattern" };
            var condition4 = new Infragistics.Windows.Controls.ComparisonCondition(Infragistics.Windows.Controls.ComparisonOperator.StartsWith, "Sales");
            filter1.Conditions.Add(condition4);
            xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].RecordFilters.Add(filter1);
        }

        /// <summary>
        /// Trims the field layout back to its first 16 fields and then adds one unbound column per
        /// tank of the first pattern. For example, with 20 fields, k runs from 19 down to 16 and
        /// removes four. Cargo columns start at 11 and ballast columns at 22. With 3 cargo tanks,
        /// cargo takes columns 11 to 13 as T1 to T3, and ballast starts at column 22 as T4.
        /// </summary>
        private void InitializeField()
        {
            int MaxNoOfField = 16;
            var lp = (base.DataContext as LocalLoadCaseViewModel).LoadCaseControl.LstLoadPattern.First();
            if (xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Count > MaxNoOfField)
            {
                for (int k = xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Count - 1; k > MaxNoOfField - 1; k--)
                {
                    xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.RemoveAt(k);
                }

            }
            int CloumnStart= 11;
            int StartOfBallastColumn = CloumnStart + 11;
            int cnt = 1;
            // Each binding path indexes the row's own LstCargoTanks by position. Every pattern
            // must therefore list its tanks in the same order as the first pattern for a column to
            // show the same tank in all rows.
            for (int i = 0; i < lp.LstCargoTanks.Count; i++)
            {
                UnboundField _field = new UnboundField();
                _field.Label = "T" + cnt.ToString();
                _field.Name = lp.LstCargoTanks[i].TankName.Value;
                _field.Row = 1;
                _field.Column = CloumnStart;
                _field.BindingMode = BindingMode.TwoWay;
                _field.BindingPath = new System.Windows.PropertyPath(string.Format("LstCargoTanks[{0}].IsFilled.Value", i));
                // Shows the bool fill state as an int. Because of the `as` cast, a missing
                // resource leaves the converter null.
                _field.Converter = base.Resources["BoolToIntConverter"] as IValueConverter;
                _field.Width = new FieldLength(FieldLength.Auto);
                _field.ToolTip = lp.LstCargoTanks[i].TankName.Value;


                _field.Settings.AllowEdit = false;
                _field.Settings.AllowResize = false;
                _field.Settings.EditAsType = typeof(int);
                // Both resource lookups use hard casts, so a CharField resource that is not a
                // Style throws InvalidCastException.
                _field.Settings.EditorStyle = (Style)xdg_OilTankerStrengthLoadPattern.Resources["CharField"];


                // Each column gets its own style based on CellValueGray, with blue centred text
                // and a tooltip bound two-way to that tank's TankContent on the row's DataItem.
                Style baseStyle = this.Resources["CellValueGray"] as Style;
                Style dynamicStyle = new Style(typeof(CellValuePresenter), baseStyle);
                var multiBinding = new MultiBinding();

                var binding1 = new Binding();
                binding1.Path = new System.Windows.PropertyPath(string.Format("DataItem.LstCargoTanks[{0}].IsFilled.InputType", i));
                var binding2 = new Binding();
                binding2.Path = new System.Windows.PropertyPath("DataItem");

                multiBinding.Bindings.Add(binding2);
                multiBinding.Bindings.Add(binding1);
                multiBinding.Converter = new MultiValueConverter();

                var binding3 = new Binding();
                binding3.Mode = BindingMode.TwoWay;
                binding3.Path = new System.Windows.PropertyPath(string.Format("DataItem.LstCargoTanks[{0}].TankContent", i));
                Setter setter42 = new Setter(Control.ForegroundProperty, Brushes.Blue);
                Setter setter43 = new Setter(CellValuePresenter.ToolTipProperty, binding3);
                Setter setter44 = new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                dynamicStyle.Setters.Add(setter42);
                dynamicStyle.Setters.Add(setter43);
                dynamicStyle.Setters.Add(setter44);

                _field.Settings.CellValuePresenterStyle = dynamicStyle;

                // Fields are matched by name, so a tank whose name already has a column is
                // skipped. The column position and the T numbering still advance, so later labels
                // keep their numbers.
                if (!xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name == _field.Name))
                    xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Add(_field);
                CloumnStart++;
                cnt++;
            }

            // Ballast columns are named and tooltipped by TankNumber rather than TankName. Their
            // labels continue the T numbering from the cargo loop.
            for (int i = 0; i < lp.LstBallastTanks.Count; i++)
            {
                UnboundField _field = new UnboundField();
                _field.Label = "T" + cnt.ToString();
                _field.Name = lp.LstBallastTanks[i].TankNumber.Value;
                 _field.Row = 1;
                _field.Column = StartOfBallastColumn;
                _field.BindingMode = BindingMode.TwoWay;
                _field.BindingPath = new System.Windows.PropertyPath(string.Format("LstBallastTanks[{0}].IsFilled.Value", i));
                _field.Converter = base.Resources["BoolToIntConverter"] as IValueConverter;
                _field.Width = new FieldLength(FieldLength.Auto);
                _field.ToolTip = lp.LstBallastTanks[i].TankNumber.Value;

                _field.Settings.AllowEdit = false;
                _field.Settings.AllowResize = false;
                _field.Settings.EditAsType = typeof(int);
                _field.Settings.EditorStyle = (Style)xdg_OilTankerStrengthLoadPattern.Resources["CharField"];

                Style baseStyle = this.Resources["CellValueGray"] as Style;
                Style dynamicStyle = new Style(typeof(CellValuePresenter), baseStyle);
                var multiBinding = new MultiBinding();

                var binding1 = new Binding();
                binding1.Path = new System.Windows.PropertyPath(string.Format("DataItem.LstBallastTanks[{0}].IsFilled.InputType", i));
                var binding2 = new Binding();
                binding2.Path = new System.Windows.PropertyPath("DataItem");

                multiBinding.Bindings.Add(binding2);
                multiBinding.Bindings.Add(binding1);
                multiBinding.Converter = new MultiValueConverter();

                var binding3 = new Binding();
                binding3.Mode = BindingMode.TwoWay;
                binding3.Path = new System.Windows.PropertyPath(string.Format("DataItem.LstBallastTanks[{0}].TankContent", i));
                Setter setter42 = new Setter(Control.ForegroundProperty, Brushes.Blue);
                Setter setter43 = new Setter(CellValuePresenter.ToolTipProperty, binding3);
                Setter setter44 = new Setter(Control.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                dynamicStyle.Setters.Add(setter42);
                dynamicStyle.Setters.Add(setter43);
                dynamicStyle.Setters.Add(setter44);
                _field.Settings.CellValuePresenterStyle = dynamicStyle;

                if (!xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name == _field.Name))
                    xdg_OilTankerStrengthLoadPattern.FieldLayouts[0].Fields.Add(_field);
                StartOfBallastColumn++;
                cnt++;
            }


        }
        /// <summary>
        /// Detaches the data source, adds a StartsWith "Sales" condition on LoadCondition to the
        /// record filters, and then reattaches LstLoadCase, so the grid rebuilds with the filter in
        /// place.
        /// </summary>
        private void RefreshStrengthLoadCaseGrid()
        {
            #region Grid Load Case

            var vm = base.DataContext as LocalLoadCaseViewModel;

            xdg_OilTankerStrengthLoadCases.DataSource = null;
            var filter = new RecordFilter { FieldName = "LoadCondition" };
            var condition = new Infragistics.Windows.Controls.ComparisonCondition(Infragistics.Windows.Controls.ComparisonOperator.StartsWith, "Sales");
            filter.Conditions.Add(condition);
            xdg_OilTankerStrengthLoadCases.FieldLayouts[0].RecordFilters.Add(filter);
            xdg_OilTankerStrengthLoadCases.DataSource = vm.LoadCaseControl.LstLoadCase;
            #endregion
        }

        /// <summary>
        /// Registers four ComboBoxItemsProvider resources that store Key and display Value from
        /// view-model lists. This happens only when load patterns exist. The Contains checks mean
        /// that the provider created on the first load is kept on later loads.
        /// </summary>
        private void xdg_OilTankerStrengthLoadCasesGrid_Loaded(object sender, RoutedEventArgs e)
        {

            var vm = base.DataContext as LocalLoadCaseViewModel;
            if (vm.LoadCaseControl.LstLoadPattern.Count > 0)
            {
                if (!Resources.Contains("lstEDWS"))
                {
                    ComboBoxItemsProvider EDWS_ComboBox = new ComboBoxItemsProvider();
                    EDWS_ComboBox.ItemsSource = vm.LstLoadCondn;
                    EDWS_ComboBox.ValuePath = "Key";
                    EDWS_ComboBox.DisplayMemberPath = "Value";
                    Resources.Add("lstEDWS", EDWS_ComboBox);
                }

                if (!Resources.Contains("LstSWBMSign"))
                {
                    ComboBoxItemsProvider BMSign_ComboBox = new ComboBoxItemsProvider();
                    BMSign_ComboBox.ItemsSource = vm.LstSWBMSign;
                    BMSign_ComboBox.ValuePath = "Key";
                    BMSign_ComboBox.DisplayMemberPath = "Value";
                    Resources.Add("LstSWBMSign", BMSign_ComboBox);
                }


                if (!Resources.Contains("LstSWSFADJ"))
                {
                    ComboBoxItemsProvider SFDJ_ComboBox = new ComboBoxItemsProvider();
                    SFDJ_ComboBox.ItemsSource = vm.LstSWSFADJ;
                    SFDJ_ComboBox.ValuePath = "Key";
                    SFDJ_ComboBox.DisplayMemberPath = "Value";
                    Resources.Add("LstSWSFADJ", SFDJ_ComboBox);
                }

                if (!Resources.Contains("LstSWBMADJ"))
                {
                    ComboBoxItemsProvider BMDJ_ComboBox = new ComboBoxItemsProvider();
                    BMDJ_ComboBox.ItemsSource = vm.LstSWBMADJ;
                    BMDJ_ComboBox.ValuePath = "Key";
                    BMDJ_ComboBox.DisplayMemberPath = "Value";
                    Resources.Add("LstSWBMADJ", BMDJ_ComboBox);
                }

            }
            // Registered once, because adding a duplicate key to the grid's resources would throw.
            if (!xdg_OilTankerStrengthLoadCases.Resources.Contains("FilterEvaluationMode"))
            {
                xdg_OilTankerStrengthLoadCases.Resources.Add("FilterEvaluationMode", Enum.GetValues(typeof(FilterEvaluationMode)));
            }
            

        }

        private void AddLoadCase(string loadPatternID)
        {
            var index = xdg_OilTankerStrengthLoadCases.Records.Count;
            var vm = base.DataContext as LocalLoadCaseViewModel;

            var newLoadCase = new LoadCase();

            newLoadCase.LoadingCombinationID.Value = vm.LoadCaseControl.NextLoadCaseID;

            newLoadCase.IsUserDefined = true;
            newLoadCase.LoadPatternID.Value = loadPatternID;

            var lp = vm.LstLoadPattern.Where(x => x.LoadingPattern.Value == newLoadCase.LoadPatternID.Value).First();

            newLoadCase.LoadingPatternDraft.Value = lp.LoadingPatternDraft.Value;

            newLoadCase.LoadCondition.Value = "";
            newLoadCase.TankContent.Value = lp.ContentType.Value;
            newLoadCase.LoadHeading.Value = lp.Heading.Angle.Value;
            newLoadCase.HullGirderBM.Value = lp.BendingMoment.Factor.Value;
            newLoadCase.HullGirderSF.Value = lp.ShearForce.Factor.Value;

            newLoadCase.MultiplicationFactors = new MultiplicationFactors();
            newLoadCase.IsMirrorPlaneSymmetricLC = false;
            newLoadCase.SelLoadingCondition = new LoadingConditionItem();

            vm.LoadCaseControl.LstLoadCase.Add(newLoadCase);
            vm.LoadCaseControl.NextLoadCaseID += 1;

            xdg_OilTankerStrengthLoadCases.SelectedItems.Records.Clear();
            xdg_OilTankerStrengthLoadCases.Records[index].IsSelected = true;
            xdg_OilTankerStrengthLoadCases.UpdateLayout();

            for (int i = 0; i < index; i++)
            {
                xdg_OilTankerStrengthLoadCases.ScrollInfo.LineDown();
            }

        }
        #region Fatigue
        /// <summary>
        /// Same flow as the strength pattern grid but without a record filter. First() and index 0
        /// need at least one fatigue pattern with a cargo tank, which the tab handler checks before
        /// calling.
        /// </summary>
        private void RefreshFatiguePatternGrid()
        {
            var vm = base.DataContext as LocalLoadCaseViewModel;

            var lp = vm.LoadCaseControl.LstFatigueLoadPattern.First();
            string tankName = lp.LstCargoTanks[0].TankName.Value;

            //if new tanks are added dynamically, add the same fields in xdg
            if (!xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name.Equals(tankName)))
            {
                //Create new fields

                InitializeFatigueField();
            }
            xdg_OTFatigueLoadPattern.DataSource = null;
            xdg_OTFatigueLoadPattern.DataSource = vm.LoadCaseControl.LstFatigueLoadPattern;
        }
        /// <summary>
        /// Trims the fatigue layout to 7 fields and then adds tank columns. Cargo columns start at
        /// 5 and ballast columns at 16. For example, 4 cargo tanks take columns 5 to 8 as T1 to T4,
        /// and ballast starts at column 16 as T5. There is no converter here. The editor style
        /// comes from the strength pattern grid's resources.
        /// </summary>
        private void InitializeFatigueField()
        {
            Style baseStyle = this.Resources["FatigueColumnStyle"] as Style;
            int MaxNoOfField = 7;
            var lp = (base.DataContext as LocalLoadCaseViewModel).LoadCaseControl.LstFatigueLoadPattern.First();
            if (xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Count > MaxNoOfField)
            {
                for (int k = xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Count - 1; k > MaxNoOfField - 1; k--)
                {
                    xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.RemoveAt(k);
                }

            }
            int CloumnStart = 5;
            int StartOfBallastColumn = CloumnStart + 11;
            int cnt = 1;
            // As in the strength layout, the binding paths index each row's tank lists by
            // position, and duplicate names are skipped while the numbering continues.
            for (int i = 0; i < lp.LstCargoTanks.Count; i++)
            {
                UnboundField _field = new UnboundField();
                _field.Label = "T" + cnt.ToString();
                _field.Name = lp.LstCargoTanks[i].TankName.Value;
                _field.Row = 1;
                _field.Column = CloumnStart;
                _field.BindingMode = BindingMode.TwoWay;
                _field.BindingPath = new System.Windows.PropertyPath(string.Format("LstCargoTanks[{0}].IsFilled.Value", i));
                _field.Width = new FieldLength(FieldLength.Auto);
                _field.ToolTip = lp.LstCargoTanks[i].TankName.Value;

                _field.Settings.EditAsType = typeof(int);
                _field.Settings.AllowEdit = false;
                _field.Settings.AllowResize = false;
                _field.Settings.LabelTextAlignment = System.Windows.TextAlignment.Center;
                _field.Settings.CellMaxWidth = 90;
                _field.Settings.EditorStyle = (Style)xdg_OilTankerStrengthLoadPattern.Resources["CharField"];

                
                Style dynamicStyle = new Style(typeof(CellValuePresenter), baseStyle);

                Setter setter42 = new Setter(Control.ForegroundProperty, Brushes.Blue);
                dynamicStyle.Setters.Add(setter42);
                _field.Settings.CellValuePresenterStyle = dynamicStyle;

                if (!xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name == _field.Name))
                    xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Add(_field);
                CloumnStart++;
                cnt++;
            }
            for (int i = 0; i < lp.LstBallastTanks.Count; i++)
            {
                UnboundField _field = new UnboundField();
                _field.Label = "T" + cnt.ToString();
                _field.Name = lp.LstBallastTanks[i].TankNumber.Value;
                _field.Row = 1;
                _field.Column = StartOfBallastColumn;
                _field.BindingMode = BindingMode.TwoWay;
                _field.BindingPath = new System.Windows.PropertyPath(string.Format("LstBallastTanks[{0}].IsFilled.Value", i));
                _field.Width = new FieldLength(FieldLength.Auto);
                _field.ToolTip = lp.LstBallastTanks[i].TankNumber.Value;

                _field.Settings.LabelTextAlignment = System.Windows.TextAlignment.Center;
                _field.Settings.AllowEdit = false;
                _field.Settings.AllowResize = false;
                _field.Settings.EditAsType = typeof(int);
                _field.Settings.EditorStyle = (Style)xdg_OilTankerStrengthLoadPattern.Resources["CharField"];
                _field.Settings.CellMaxWidth = 90;

                Style dynamicStyle = new Style(typeof(CellValuePresenter), baseStyle);
                Setter setter42 = new Setter(Control.ForegroundProperty, Brushes.Blue);

                dynamicStyle.Setters.Add(setter42);
                _field.Settings.CellValuePresenterStyle = dynamicStyle;

                if (!xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name == _field.Name))
                    xdg_OTFatigueLoadPattern.FieldLayouts[0].Fields.Add(_field);
                StartOfBallastColumn++;
                cnt++;
            }

        }
        /// <summary>
        /// Guarded the same way as the strength grids, because a second Add of the key would throw.
        /// </summary>
        private void OTFatigueLoadCasesGrid_Loaded(object sender, RoutedEventArgs e)
        {
            if (!xdg_OTFatigueLoadCases.Resources.Contains("FilterEvaluationMode"))
            {
                xdg_OTFatigueLoadCases.Resources.Add("FilterEvaluationMode", Enum.GetValues(typeof(FilterEvaluationMode)));
            }
        }

        #endregion

        /// <summary>
        /// Uses the first selected item. It sets SelectedLoadPattern and then sends the show2 tank
        /// message followed by a set_title command. The sender must be a CsrsXamDataGrid whose
        /// SelectedDataItems is an ObservableCollection&lt;object&gt;. A non-LoadPattern item
        /// yields null and fails in CreatePatronInterface.
        /// </summary>
        private void xdg_OilTankerStrengthLoadPattern_SelectedItemsChanged(object sender, Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
        {
            var vm = base.DataContext as LocalLoadCaseViewModel;

            ObservableCollection<object> itemsCollection = (ObservableCollection<object>)((CsrsXamDataGrid)sender).SelectedDataItems;
            if (itemsCollection.Count > 0)
            {
                LoadPattern loadPattern = itemsCollection.FirstOrDefault() as LoadPattern;
                vm.SelectedLoadPattern = loadPattern;
                CreatePatronInterface(loadPattern);
                StringBuilder socketMessages = new StringBuilder("csrs_lc_control.set_title|");
                socketMessages.Append("Loading Pattern: " + loadPattern.LoadingPattern.Value);
                m_SocketService.SendMessage(socketMessages.ToString());
            }
        }

        /// <summary>
        /// Finds the owning pattern by matching LoadPatternID against LoadingPattern. If no pattern
        /// matches, nothing is sent. An empty LoadCondition is shown as "NA", giving a title such
        /// as "Load Case ID: 5 EDW: NA Loading Pattern: P1".
        /// </summary>
        private void xdg_OilTankerStrengthLoadCases_SelectedItemsChanged(object sender, Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
        {
            var vm = base.DataContext as LocalLoadCaseViewModel;
            ObservableCollection<object> itemsCollection = (ObservableCollection<object>)((CsrsXamDataGrid)sender).SelectedDataItems;
            if (itemsCollection.Count > 0)
            {
                LoadCase loadCase = itemsCollection.FirstOrDefault() as LoadCase;

                var loadPattern = vm.LoadCaseControl.LstLoadPattern.Where(p => p.LoadingPattern.Value == loadCase.LoadPatternID.Value).ToList().FirstOrDefault();

                if (loadPattern != null)
                {
                    CreatePatronInterface(loadPattern);
                    string edw = String.IsNullOrEmpty(loadCase.LoadCondition.Value) ? "NA" : loadCase.LoadCondition.Value;
                    StringBuilder socketMessages = new StringBuilder("csrs_lc_control.set_title|");
                    socketMessages.Append("Load Case ID: " + loadCase.LoadingCombinationID.Value.ToString() + " EDW: " + edw + " Loading Pattern: " + loadPattern.LoadingPattern.Value);

                    m_SocketService.SendMessage(socketMessages.ToString());
                }

            }
        }

        /// <summary>
        /// Same as the strength pattern handler, including setting SelectedLoadPattern, but for the
        /// fatigue pattern grid.
        /// </summary>
        private void xdg_OTFatigueLoadPattern_SelectedItemsChanged(object sender, Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
        {
            var vm = base.DataContext as LocalLoadCaseViewModel;

            ObservableCollection<object> itemsCollection = (ObservableCollection<object>)((CsrsXamDataGrid)sender).SelectedDataItems;
            if (itemsCollection.Count > 0)
            {
                LoadPattern loadPattern = itemsCollection.FirstOrDefault() as LoadPattern;
                vm.SelectedLoadPattern = loadPattern;
                CreatePatronInterface(loadPattern);
                StringBuilder socketMessages = new StringBuilder("csrs_lc_control.set_title|");
                socketMessages.Append("Loading Pattern: " + loadPattern.LoadingPattern.Value);
                m_SocketService.SendMessage(socketMessages.ToString());
            }
        }

        /// <summary>
        /// Looks up the owning pattern in LstFatigueLoadPattern instead of the strength list.
        /// Otherwise it builds the same title message.
        /// </summary>
        private void xdg_OTFatigueLoadCases_SelectedItemsChanged(object sender, Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
        {
            var vm = base.DataContext as LocalLoadCaseViewModel;
            ObservableCollection<object> itemsCollection = (ObservableCollection<object>)((CsrsXamDataGrid)sender).SelectedDataItems;
            if (itemsCollection.Count > 0)
            {
                LoadCase loadCase = itemsCollection.FirstOrDefault() as LoadCase;

                var loadPattern = vm.LoadCaseControl.LstFatigueLoadPattern.Where(p => p.LoadingPattern.Value == loadCase.LoadPatternID.Value).ToList().FirstOrDefault();

                if (loadPattern != null)
                {
                    CreatePatronInterface(loadPattern);
                    string edw = String.IsNullOrEmpty(loadCase.LoadCondition.Value) ? "NA" : loadCase.LoadCondition.Value;
                    StringBuilder socketMessages = new StringBuilder("csrs_lc_control.set_title|");
                    socketMessages.Append("Load Case ID: " + loadCase.LoadingCombinationID.Value.ToString() + " EDW: " + edw + " Loading Pattern: " + loadPattern.LoadingPattern.Value);

                    m_SocketService.SendMessage(socketMessages.ToString());
                }

            }
        }

        /// <summary>
        /// Handles the Strength and Fatigue checkboxes, which are told apart by Content text. The
        /// allowed choices come from the analysis type of the parent model's load-case control
        /// entry. With no entry, both are refused. With Strength, Fatigue is refused, and so is any
        /// change while IsTrialStatus is set. With Fatigue, the reverse applies using
        /// IsFatigueTrialStatus. With None, both are refused. Any other type passes.
        /// </summary>
        private void AnalysisType_Changed(object sender, RoutedEventArgs e)
        {
            var isValid=  true;
            var parent= PathManager.ActiveProject.Parent as FEDataModel;
            object scale = null;
            // if global model is not defined return
            if (parent!=null && (PathManager.LoadCaseControlModel.Any(x => x.ID.Value == parent.ID.Value)))
            {
                scale = PathManager.LoadCaseControlModel.Where(x => x.ID.Value == parent.ID.Value).FirstOrDefault().ParentFE.AnalaysisType;
            }

            CheckBox cb = sender as CheckBox;
            var vm = base.DataContext as LocalLoadCaseViewModel;
            if (scale == null)
            {
                cb.IsChecked = false;
                isValid = false;
            }
            else if (scale.ToString() == LDCSAnalysisType.Strength.ToString())
            {
                if (vm.IsTrialStatus || (cb.IsChecked == true && cb.Content.ToString() == "Fatigue"))
                {
                    cb.IsChecked = false;
                    isValid = false;
                }
            }
            else if (scale.ToString() == LDCSAnalysisType.Fatigue.ToString())
            {
                if (vm.IsFatigueTrialStatus || (cb.IsChecked == true && cb.Content.ToString() == "Strength"))
                {
                    cb.IsChecked = false;
                    isValid = false;
                }
            }
            else if (scale.ToString() == LDCSAnalysisType.None.ToString())
            {

                if (vm.IsFatigueTrialStatus || vm.IsTrialStatus ||
                     cb.Content.ToString() == "Strength" || cb.Content.ToString() == "Fatigue")
                {
                    cb.IsChecked = false;
                    isValid = false;
                }
            }
            // A refused change has already unchecked the box. The method returns after the
            // message, so no lists or tasks change.
            if (!isValid)
            {
                System.Windows.MessageBox.Show($"Global model is not defined for {cb.Content.ToString()} analysis !", "Northwind CSR FEA - Load Case Control", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // Unchecking Strength clears the strength patterns and cases and hides tasks 1 and 2,
            // plus task 3 for a DHOT double-hull ship. The Count > 1 check still expects at least
            // three tasks, or four for that ship type.
            if (cb.Content.ToString() == "Strength")
            {
                if (!cb.IsChecked.Value)
                {
                    //Remove all Strength combinations
                    if (vm.LoadCaseControl.LstLoadPattern.Any())
                    {
                        vm.LoadCaseControl.ClearLoadPatterns();
                        vm.LoadCaseControl.ClearLoadCases();
                    }
                    vm.SelectLoadPattern = false;

                    if (vm.LoadCaseControl.LstTasks.Count > 1)
                    {
                        vm.LoadCaseControl.LstTasks[1].IsVisible = false;
                        vm.LoadCaseControl.LstTasks[2].IsVisible = false;
                        if (PathManager.ActiveShip.ShipInfo.ShipType == ShipType.DHOT && PathManager.ActiveShip.HullInfo.HullType == HullType.DoubleHull && Utility.GetEnumValue<HullType>(PathManager.ActiveShip.HullTypeName) >= HullType.DoubleHull)
                            vm.LoadCaseControl.LstTasks[3].IsVisible = false;
                    }
                }
                if (cb.IsChecked.Value)
                {
                    //Make Strength combinations Visible
                    if (vm.LoadCaseControl.LstTasks.Count > 1)
                    {
                        // Re-checking copies the visibility of the same task indices from the
                        // parent model's entry, so the local task list mirrors the global one.
                        bool task1Visible = PathManager.LoadCaseControlModel.Where(x => x.ID.Value == parent.ID.Value).FirstOrDefault().LstTasks[1].IsVisible;
                        bool task2Visible = PathManager.LoadCaseControlModel.Where(x => x.ID.Value == parent.ID.Value).FirstOrDefault().LstTasks[2].IsVisible;
                        vm.LoadCaseControl.LstTasks[1].IsVisible = task1Visible;
                        vm.LoadCaseControl.LstTasks[2].IsVisible = task2Visible;
                        if (PathManager.ActiveShip.ShipInfo.ShipType == ShipType.DHOT && PathManager.ActiveShip.HullInfo.HullType == HullType.DoubleHull && Utility.GetEnumValue<HullType>(PathManager.ActiveShip.HullTypeName) >= HullType.DoubleHull)
                        {
                            bool task3Visible = PathManager.LoadCaseControlModel.Where(x => x.ID.Value == parent.ID.Value).FirstOrDefault().LstTasks[3].IsVisible;
                            vm.LoadCaseControl.LstTasks[3].IsVisible = task3Visible;
                        }
                    }
                    vm.AnalysisType = AnalysisType.STRENGTH;
                    
                }
            }

            // Unchecking Fatigue clears both fatigue lists. Tasks are hidden and disabled only
            // when the local analysis type is None: task 1, and then task 3 for a DHOT double hull
            // or task 2 otherwise.
            if (cb.Content.ToString() == "Fatigue")
            {
                if (!cb.IsChecked.Value)
                {
                    //Remove all Fatigue combinations
                    if (vm.LoadCaseControl.LstFatigueLoadPattern.Any())
                    {
                        vm.LoadCaseControl.LstFatigueLoadPattern.Clear();
                        vm.LoadCaseControl.LstFatigueLoadCase.Clear();
                    }
                    vm.SelectFatigueLoadPattern = false;


                    if (vm.LoadCaseControl.ParentFE.AnalaysisType == LDCSAnalysisType.None && vm.LoadCaseControl.LstTasks.Count > 1)
                    {
                        vm.LoadCaseControl.LstTasks[1].IsVisible = false;
                        if (PathManager.ActiveShip.ShipInfo.ShipType == ShipType.DHOT && PathManager.ActiveShip.HullInfo.HullType == HullType.DoubleHull && Utility.GetEnumValue<HullType>(PathManager.ActiveShip.HullTypeName) >= HullType.DoubleHull)
                            vm.LoadCaseControl.LstTasks[3].IsVisible = false;
                        else
                            vm.LoadCaseControl.LstTasks[2].IsVisible = false;

                        vm.LoadCaseControl.LstTasks[1].IsEnabled = false;
                        if (PathManager.ActiveShip.ShipInfo.ShipType == ShipType.DHOT && PathManager.ActiveShip.HullInfo.HullType == HullType.DoubleHull && Utility.GetEnumValue<HullType>(PathManager.ActiveShip.HullTypeName) >= HullType.DoubleHull)
                            vm.LoadCaseControl.LstTasks[3].IsEnabled = false;
                        else
                            vm.LoadCaseControl.LstTasks[2].IsEnabled = false;
                    }
                }
                // Checking Fatigue applies the same hide-and-disable rule, but only when the local
                // analysis type is Fatigue. AnalysisType is then set to FATIGUE.
                if (cb.IsChecked.Value)
                {
                    if (vm.LoadCaseControl.ParentFE.AnalaysisType == LDCSAnalysisType.Fatigue && vm.LoadCaseControl.LstTasks.Count > 1)
                    {
                        vm.LoadCaseControl.LstTasks[1].IsVisible = false;
                        if (PathManager.ActiveShip.ShipInfo.ShipType == ShipType.DHOT && PathManager.ActiveShip.HullInfo.HullType == HullType.DoubleHull && Utility.GetEnumValue<HullType>(PathManager.ActiveShip.HullTypeName) >= HullType.DoubleHull)
                            vm.LoadCaseControl.LstTasks[3].IsVisible = false;
                        else
                            vm.LoadCaseControl.LstTasks[2].IsVisible = false;

                        vm.LoadCaseControl.LstTasks[1].IsEnabled = false;
                        if (PathManager.ActiveShip.ShipInfo.ShipType == ShipType.DHOT && PathManager.ActiveShip.HullInfo.HullType == HullType.DoubleHull && Utility.GetEnumValue<HullType>(PathManager.ActiveShip.HullTypeName) >= HullType.DoubleHull)
                            vm.LoadCaseControl.LstTasks[3].IsEnabled = false;
                        else
                            vm.LoadCaseControl.LstTasks[2].IsEnabled = false;
                    }

                    vm.AnalysisType = AnalysisType.FATIGUE;
                }
            }

            // Reloads LstLoadCaseData from the global model's entry. Strength keeps rows with
            // LoadType 2, and any other type keeps LoadType 1. For Both, the LoadType 1 result is
            // computed first and then replaced by data built from all rows.
            var globalModel = PathManager.ActiveProject.GlobalModel;
            var globalLoadCaseControl = PathManager.LoadCaseControlModel.Where(x => x.ID.Value == globalModel.ID.Value).FirstOrDefault();
            if (vm.LoadCaseControl.ParentFE.AnalaysisType == LDCSAnalysisType.Strength)
            {
                vm.LoadCaseControl.LstLoadCaseData = LoadCaseDataProvider.GetLoadCaseData(vm.LoadCaseControl.ParentFE.AnalaysisType.ToString(), globalLoadCaseControl.LstLoadCaseData.Where(x => x.LoadType == 2).ToList());
            }
            else
            {
                vm.LoadCaseControl.LstLoadCaseData = LoadCaseDataProvider.GetLoadCaseData(vm.LoadCaseControl.ParentFE.AnalaysisType.ToString(), globalLoadCaseControl.LstLoadCaseData.Where(x => x.LoadType == 1).ToList());
            }
            if (vm.LoadCaseControl.ParentFE.AnalaysisType == LDCSAnalysisType.Both)
            {
                vm.LoadCaseControl.LstLoadCaseData = LoadCaseDataProvider.GetLoadCaseData(vm.LoadCaseControl.ParentFE.AnalaysisType.ToString(), globalLoadCaseControl.LstLoadCaseData).ToList();
            }
        }

        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
    }
}
