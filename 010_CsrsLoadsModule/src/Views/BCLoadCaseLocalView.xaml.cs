/*
 * Code-behind for a WPF view that edits bulk-carrier load patterns and load cases on separate tabs
 * for strength and fatigue, and reports what the user selects to a remote listener through the
 * socket service. The view model arrives through the Unity-injected ViewModel property and becomes
 * the DataContext that every handler casts back to. Tab switches go through LDCS_TabChanged. It
 * validates the move with IsTabChangeValid, rebuilds the hold and ballast-tank columns of the
 * pattern grids through InitializeField or InitializeFatigueField when they no longer match, and
 * rebinds the grids. Grid selection handlers set the view model's current pattern or case and send
 * a 'csrs_lc_control.set_title|' command. AnalysisType_Changed checks the strength and fatigue
 * boxes against the global model's recorded analysis type and picks the matching load case data.
 */
#region using
using Csrs.Common;
using static Csrs.DataModelEntities.Model.ModelEnum;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.LoadsModule.ViewModels;
using Csrs.LoadsModule.Converters;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserinterfaceUtil;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.AccessControl;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
#endregion
namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseLocalView.xaml
    /// </summary>
    public partial class BCLoadCaseLocalView : BaseView
    {
        #region  private fields
       
        /// <summary>
        /// Socket channel that every outgoing 'csrs_lc_control.' command in this view passes
        /// through; set once by the constructor.
        /// </summary>
        ISocketServices m_SocketService;
        /// <summary>
        /// Question text that DialogBox shows; it has to be assigned before DialogBox is called.
        /// </summary>
        String m_Msg;
        /// <summary>
        /// Cleared when the Fatigue Loading Pattern tab is entered, while the field below is
        /// cleared when the Strength Loading Pattern tab is entered.
        /// </summary>
        bool m_IsResetDone = false;
        bool m_IsFatResetDone = false;
        IDialogService m_dialogService;
        /// <summary>
        /// Header of the tab last accepted by LDCS_TabChanged. Starting empty makes the first real
        /// tab change differ from it, and comparing against it lets repeated events for the same
        /// tab pass without action.
        /// </summary>
        string m_tabSelectedPrev = "";
        /// <summary>
        /// Binding path of the i-th cargo hold's mass content, relative to a LoadPattern row; index
        /// 2 yields LstCargoHolds[2].MassContent.Value. Used for both the strength and the fatigue
        /// hold columns.
        /// </summary>
        private const string MASSCONTENT_BINDING_PATH_FORMAT = "LstCargoHolds[{0}].MassContent.Value";

        /// <summary>
        /// Same scheme for ballast tanks, bound to the tank's IsFilled flag; index 0 yields
        /// LstBallastTanks[0].IsFilled.Value.
        /// </summary>
        private const string BALLASTTANK_BINDING_PATH_FORMAT = "LstBallastTanks[{0}].IsFilled.Value";
        bool m_IsResettingLoadingCondn = false;
        string m_PatranMsg;
       
        #endregion private fields

        #region  Construcutor

        /// <summary>
        /// Initializes a new instance of the <see cref="BCLoadCaseLocalView"/> class.
        /// </summary>
        /// <param name="_container">The container.</param>
        /// <param name="_navMediator">The navigation mediator.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="dialogService">The dialog service.</param>
        /// <param name="socketServices">The socket services.</param>
        public BCLoadCaseLocalView(IUnityContainer _container, INavigationMediator _navMediator, IEventAggregator eventAggregator, IDialogService dialogService, ISocketServices socketServices)
        {
            // Builds the XAML tree first, so named elements such as the grids and
            // ccBCBlockLoadingTempl exist before any handler uses them. Only the dialog and socket
            // services are kept for later calls.
            InitializeComponent();
            m_dialogService = dialogService;
            m_SocketService = socketServices;
        }
        #endregion  Construcutor
        #region public properties
        /// <summary>
        /// View model getter
        /// </summary>
        BCLocalLoadCaseViewModel viewModel
        {
            get
            {
                // A null DataContext yields null, but any type other than BCLocalLoadCaseViewModel
                // makes this direct cast throw InvalidCastException, unlike the 'as' casts used in
                // the handlers.
                return DataContext != null ? (BCLocalLoadCaseViewModel)DataContext : null;
            }
        }

        /// <summary>
        /// Asks a yes/no question titled 'Load Case Warning' with m_Msg as text. Returns true only
        /// when the dialog service reports true, so a false answer and a null (dismissed) answer
        /// both give false.
        /// </summary>
        bool DialogBox()
        {
            string MessageBoxTitle = "Load Case Warning";
            string messageBoxText = m_Msg;

            // difining all buttons we want to be present
            MessageBoxButton messageBoxButton = MessageBoxButton.YesNo;

            // Display message box(title of the msg, the actual text shown and buttons to be shown on message box)
            bool? resultMessageBox = m_dialogService.IsConfirmed(MessageBoxTitle, messageBoxText, messageBoxButton);

            // Evaluating value returned and perfoming operation on the basis of user selection.
            if (resultMessageBox == true)
            {
                return true;
            }
            return false;

        }
        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        [Dependency("BCLocalLoadCaseViewModel")]
        public override IViewModel ViewModel
        {
            // Because of the Dependency attribute, Unity fills this property from the named
            // registration BCLocalLoadCaseViewModel. The value becomes the DataContext that the
            // bindings and every handler's cast rely on.
            set
            {
                DataContext = value;
            }
            get
            {
                // Direct cast, so a DataContext that does not implement IViewModel throws here.
                return (IViewModel)DataContext;
            }
        }
       
        #endregion public properties
        /// <summary>
        /// Runs HandleMessageFromPatron on the application's dispatcher thread and blocks the
        /// caller until it has finished; when Application.Current is null the message is dropped.
        /// </summary>
        private void socketServices_MessageReceived(object sender, Csrs.Stage2.Common.MessageEventArgs e)
        {
            if (null != Application.Current)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatron), e.Message.ToString());
            }
        }

        private void HandleMessageFromPatron(string message)
        {
            // Here 'message' is the message which has been sent to the socket server from Patron team
            m_PatranMsg = message;
            m_PatranMsg = null;

        }

        /// <summary>
        /// Builds one 'csrs_lc_control.show2|' command for pattern lp and sends it over the socket.
        /// When some hold's mass content is not '0', the first such hold that falls into one of
        /// three groups writes a group code of 1, 2 or 3 followed by the load number. Every hold
        /// with Id 2 or 3 then adds a 'name,column,type|' entry. With no loaded hold, the command
        /// becomes 'csrs_lc_control.show2||' plus the load number and '|', for example
        /// 'csrs_lc_control.show2||5|' for load 5.
        /// </summary>
        public void CreatePatronInterface(LoadPattern lp)
        {
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            StringBuilder sbr = new StringBuilder("csrs_lc_control.show2|");
            // Set by the first grouped hold, so the group code and the load number are written at
            // most once per command.
            bool flag = false;
            int loadNumber = (int)lp.ID;

            // A hold whose mass content prints as '0' counts as empty. A pattern whose holds are
            // all empty, or which has no holds, takes the else branch.
            if ((((ICollection<LDCSCargoHolds>)lp.LstCargoHolds).Any(x => x.MassContent.Value.ToString() != "0")))
            {
                foreach (LDCSCargoHolds cargoVal in lp.LstCargoHolds)
                {
                    if (cargoVal.MassContent.Value.ToString() != "0")
                    {
                        // Group 1 covers MH, BC_FORMULA1, BC_FORMULA2p and MHD.
                        if (cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.MH ||
                            cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.BC_FORMULA1 ||
                            cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.BC_FORMULA2p ||
                            cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.MHD)
                        {
                            if (!flag)
                            {
                                sbr.Append("1|");
                                sbr.Append(loadNumber.ToString() + "|");
                                flag = true;
                            }
                        }
                        else if (cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.MFULL ||
                                cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.BC_FORMULA2f ||
                                cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.HALF_MH)
                        {
                            // Group 2 covers MFULL, BC_FORMULA2f and HALF_MH. As with the other
                            // groups, only the first grouped hold decides the code written to the
                            // message.
                            if (!flag)
                            {
                                sbr.Append("2|");
                                sbr.Append(loadNumber.ToString() + "|");
                                flag = true;
                            }
                        }
                        else if (cargoVal.MassContent.Value.ToString() == CargoMassHoldDD.BALLAST)
                        {
                            // Group 3 is BALLAST. A loaded hold that matches none of the three
                            // groups sets no code and leaves the choice to a later hold.
                            if (!flag)
                            {
                                sbr.Append("3|");
                                sbr.Append(loadNumber.ToString() + "|");
                                flag = true;
                            }
                        }
                        // BC_FORMULA2f and BC_FORMULA2p are both sent as BC_FORMULA2, and every
                        // other content is sent as its own text. For example, a hold with Id 3
                        // named H2 holding HALF_MH adds 'H2,3,' followed by HALF_MH's text and
                        // '|'.
                        string type = "";
                        if (cargoVal.MassContent.Value == CargoMassHoldDD.BC_FORMULA2f
                            || cargoVal.MassContent.Value == CargoMassHoldDD.BC_FORMULA2p)
                            type = CargoMassHoldDD.BC_FORMULA2;
                        else
                            type = cargoVal.MassContent.Value.ToString();

                        // Only holds with Id 2 or 3 add an entry. Id 2 always uses column code 1,
                        // and Id 3 uses 3 for HALF_MH and 2 otherwise. Holds with other Ids can
                        // still decide the group code above.
                        if (cargoVal.Id == 2)
                        {
                            sbr.Append(cargoVal.Name.Value + ",1," + type + "|");
                        }
                        else if (cargoVal.Id == 3)
                        {
                            if (type == CargoMassHoldDD.HALF_MH)
                                sbr.Append(cargoVal.Name.Value + ",3," + type + "|");
                            else
                                sbr.Append(cargoVal.Name.Value + ",2," + type + "|");

                        }
                    
                    }
                }
                }
            else
            {
                sbr.Append("|");
                sbr.Append(loadNumber.ToString() + "|");
            }
            m_SocketService.SendMessageToSocket(sbr.ToString());

        }
        /// <summary>
        /// Ignores analysisType, sets ruleFlag to false and reports success on every call.
        /// </summary>
        bool Inititalize_Tab(AnalysisType analysisType, out bool ruleFlag)
        {           
            ruleFlag = false;
            return true;
        }

        /// <summary>
        /// Rebuilds the dynamic columns only when the first pattern's first hold name is missing
        /// from the grid's fields, as happens on first display or when the patterns now carry other
        /// holds. First() throws without a pattern or a hold; the Strength tab case checks the
        /// pattern count before calling.
        /// </summary>
        void RefreshStrengthLoadPattern()
        {
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            string holdName = vm.LstLoadPattern.First().LstCargoHolds.First().Name.Value.ToString();
            if (((ICollection<Field>)xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields).Any(x => x.Name.Equals(holdName)) == false) {
                InitializeField();
            }

            // Clearing DataSource first turns the reassignment into a real property change. The
            // grid then rebinds its records to the updated field layout, even though the list
            // reference is the same.
            xdg_BulkCStrengthLoadPatterns.DataSource = null;
            xdg_BulkCStrengthLoadPatterns.DataSource = vm.LstLoadPattern;
        }
        /// <summary>
        /// Columns come from the first pattern only, and each one binds by list index, so every row
        /// is expected to carry its holds and tanks in the same order.
        /// </summary>
        void InitializeField()
        {
            // The first 13 fields are kept. Removal runs from the last index down, so RemoveAt
            // never shifts a field that is still due for removal; with 16 fields, indices 15, 14
            // and 13 are removed.
            int count = 13;
            if (xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Count > count)
            {
                for (int i = xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Count - 1; i > count - 1; i--)
                {
                    xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.RemoveAt(i);
                }
            }

            var vm = (this.DataContext as BCLocalLoadCaseViewModel).LstLoadPattern.First();

            // Hold columns start at column 9, one per hold. Ballast columns always start at column
            // 20 (9 + 11), whatever the hold count; with 6 holds, the holds fill columns 9 to 14
            // and the first tank sits in column 20.
            int index = 9;

            int end = index + 11;
            int rowIndex = 1;
            for (int i = 0; i < vm.LstCargoHolds.Count; i++)
            {
                // Label and Name are both the hold name. The Name also serves as the key for the
                // duplicate check below and for the lookup in RefreshStrengthLoadPattern.
                var field = new
                    UnboundField
                {
                    Label = vm.LstCargoHolds[i].Name.Value.ToString(),
                    // in former implementation, we are mixing with static labels everytime we click the grid. 
                    Name = vm.LstCargoHolds[i].Name.Value.ToString(),
                    Row = 1,
                    Column = index,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath(String.Format(MASSCONTENT_BINDING_PATH_FORMAT, i)),
                    Width = FieldLength.Auto,
                };
                // The grid's own editor is switched off for these cells; what the cell shows is
                // chosen by the content templates set in the style below.
                field.Settings.AllowEdit = false;
                field.Settings.AllowResize = false;
                
                // A hold whose name already exists as a field, whether one of the 13 kept fields
                // or an earlier hold with the same name, gets no column and no style.
                if (!xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Any(x => x.Name == field.Name))
                {
                    Style style = this.Resources["CellValueGray"] as Style;
                    // Each column gets its own style based on CellValueGray, with blue centred
                    // text and a tooltip bound two-way to the hold's mass content through
                    // CargoHoldLoadCondTooltipUseStringConverter. The style's bindings start at
                    // DataItem, the LoadPattern behind the grid record.
                    Style styleHoldVal = new Style(typeof(CellValuePresenter), style);
                    MultiBinding mbHoldVal = new MultiBinding();
                    Binding lPatternHoldIndex = new Binding();
                    lPatternHoldIndex.Path = new PropertyPath(String.Format("DataItem.LstCargoHolds[{0}].MassContent.Value", i));
                    Binding lPatternGrid = new Binding();
                    lPatternGrid.Path = new PropertyPath("DataItem");
                    mbHoldVal.Bindings.Add(lPatternGrid);
                    mbHoldVal.Bindings.Add(lPatternHoldIndex);
                    mbHoldVal.Converter = new CargoHoldLoadCondFGColorConverter();
                    Binding gridHoldIndex = new Binding();
                    gridHoldIndex.Mode = BindingMode.TwoWay;
                    gridHoldIndex.Path = new PropertyPath(String.Format("DataItem.LstCargoHolds[{0}].MassContent.Value", i));
                    gridHoldIndex.Converter = new CargoHoldLoadCondTooltipUseStringConverter();
                    Setter setFgColor = new Setter(CellValuePresenter.ForegroundProperty, System.Windows.Media.Brushes.Blue);
                    Setter setToolTip = new Setter(CellValuePresenter.ToolTipProperty, gridHoldIndex);
                    Setter setCenterAlign = new Setter(CellValuePresenter.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                    styleHoldVal.Setters.Add(setFgColor);
                    styleHoldVal.Setters.Add(setToolTip);
                    styleHoldVal.Setters.Add(setCenterAlign);

                    #region Template Selector
                    // Two data triggers switch the cell's content template on the row's
                    // IsDefinedPattern value: 'True' shows CargoMassComboBoxTemplate and 'False'
                    // shows CargoMassReadOnlyTemplate.
                    DataTrigger dt = new DataTrigger();
                    Binding dtBind = new Binding();
                    dtBind.Path = new PropertyPath("DataItem.IsDefinedPattern.Value");
                    dt.Binding = dtBind;
                    dt.Value = "True";
                    DataTrigger dt2 = new DataTrigger();
                    Binding dtBindDefined = new Binding();
                    dtBindDefined.Path = new PropertyPath("DataItem.IsDefinedPattern.Value");
                    dt2.Binding = dtBindDefined;
                    dt2.Value = "False";

                    // Both templates are looked up in the grid's own resources, so they have to be
                    // declared there and not only on the view.
                    DataTemplate dtemp = (DataTemplate)xdg_BulkCStrengthLoadPatterns.Resources["CargoMassComboBoxTemplate"];

                    DataTemplate dtempRO = (DataTemplate)xdg_BulkCStrengthLoadPatterns.Resources["CargoMassReadOnlyTemplate"];

					Setter comboTemplateSetter = new Setter(ContentControl.ContentTemplateProperty, dtemp);
					Setter readOnlyTemplateSetter = new Setter(ContentControl.ContentTemplateProperty, dtempRO);

					dt.Setters.Add(comboTemplateSetter);
					dt2.Setters.Add(readOnlyTemplateSetter);
					
					styleHoldVal.Triggers.Add(dt);
					styleHoldVal.Triggers.Add(dt2);
					#endregion
					field.Settings.CellValuePresenterStyle = styleHoldVal;
                    xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Add(field);
                }
                // index moves on for every hold, including a skipped one, so a skipped hold leaves
                // an empty column position.
                index++;
                rowIndex++;
            }

            int indexBallast = end;
            for (int i = 0; i < vm.LstBallastTanks.Count; i++)
            {
                // Tank columns are labelled T1, T2 and so on by position but named after the tank,
                // and that name again serves as the duplicate key.
                var field = new
                UnboundField
                {
                    Label = "T" + (i + 1).ToString(),
                    // in former implementation, we are mixing with static labels everytime we click the grid. 
                    Name = vm.LstBallastTanks[i].Name.Value.ToString(),
                    Row = 1,
                    Column = indexBallast,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath(String.Format(BALLASTTANK_BINDING_PATH_FORMAT, i)),
                    Converter = this.Resources["BoolToIntConverter"] as IValueConverter,
                    Width = FieldLength.Auto,
                    ToolTip = vm.LstBallastTanks[i].Name.Value.ToString()
                };
                field.Settings.AllowResize = false;
                // IsFilled is shown through BoolToIntConverter and edited as an Int32 with the
                // CharField editor style.
                field.Settings.EditAsType = typeof(Int32);
                field.Settings.EditorStyle = xdg_BulkCStrengthLoadPatterns.Resources["CharField"] as Style;
                // styling to different cells
                Style style = this.Resources["CellValueGray"] as Style;
                // Unlike the hold loop, the style is built for every tank before the duplicate
                // check. Its tooltip binds to the tank's TankContent.
                Style styleHoldVal = new Style(typeof(CellValuePresenter), style);
                MultiBinding mbHoldVal = new MultiBinding();
                Binding lPatternHoldIndex = new Binding();
                lPatternHoldIndex.Path = new PropertyPath(String.Format("DataItem.LstBallastTanks[{0}].IsFilled.InputType", i));
                Binding lPatternGrid = new Binding();
                lPatternGrid.Path = new PropertyPath("DataItem");
                mbHoldVal.Bindings.Add(lPatternGrid);
                mbHoldVal.Bindings.Add(lPatternHoldIndex);
                mbHoldVal.Converter = new InputTypeConditionConverter();
                Binding lPatternHoldBTIdx = new Binding();
                lPatternHoldBTIdx.Mode = BindingMode.TwoWay;
                lPatternHoldBTIdx.Path = new PropertyPath(String.Format("DataItem.LstBallastTanks[{0}].TankContent", i));
                Setter setFgColor = new Setter(CellValuePresenter.ForegroundProperty, System.Windows.Media.Brushes.Blue);
                Setter setToolTip = new Setter(CellValuePresenter.ToolTipProperty, lPatternHoldBTIdx);
                Setter setCenterAlign = new Setter(CellValuePresenter.HorizontalContentAlignmentProperty, HorizontalAlignment.Center);
                styleHoldVal.Setters.Add(setFgColor);
                styleHoldVal.Setters.Add(setToolTip);
                styleHoldVal.Setters.Add(setCenterAlign);
                field.Settings.CellValuePresenterStyle = styleHoldVal;

                if (!xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Any(x => x.Name == field.Name))
                {
                    xdg_BulkCStrengthLoadPatterns.FieldLayouts[0].Fields.Add(field);
                }
                indexBallast++;
                rowIndex++;
            }
        }

        private void BulkCStrengthLoadCaseGrid_Loaded(object sender, RoutedEventArgs e)
        {
        }
       
        /// <summary>
        /// Fatigue counterpart of InitializeField. It keeps the first 7 fields, places hold columns
        /// from column 5 and ballast columns from column 16 (5 + 11), and sizes every dynamic cell
        /// between 101 and 140. All hold and tank cells are read-only and use the
        /// FatigueColumnStyle base with blue text. Tanks are labelled with their own names rather
        /// than T1, T2.
        /// </summary>
        void InitializeFatigueField()
        {
            Style style = this.Resources["FatigueColumnStyle"] as Style;
            int count = 7;
            if (xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.Count > count)
            {
                for (int i = xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.Count - 1; i > count - 1; i--)
                {
                    xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.RemoveAt(i);
                }
            }
            // Columns come from the first fatigue pattern only; an empty LstFatigueLoadPattern
            // makes First() throw.
            var vm = (this.DataContext as BCLocalLoadCaseViewModel).LstFatigueLoadPattern.First();
            int index = 5;

            int end = index + 11;
            int rowIndex = 1;
            for (int i = 0; i < vm.LstCargoHolds.Count; i++)
            {
                var field = new
                    UnboundField
                {
                    Label = vm.LstCargoHolds[i].Name.Value.ToString(),
                    // in former implementation, we are mixing with static labels everytime we click the grid. 
                    Name = vm.LstCargoHolds[i].Name.Value.ToString(),
                    Row = 1,
                    Column = index,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath(String.Format(MASSCONTENT_BINDING_PATH_FORMAT, i)),
                };
                field.Settings.AllowEdit = false;
                field.Settings.AllowResize = false;

                field.Settings.CellMinWidth = 101;
                field.Settings.CellMaxWidth = 140;
                field.Settings.LabelTextAlignment = System.Windows.TextAlignment.Center;

                Style styleHoldVal = new Style(typeof(CellValuePresenter), style);
                
                Setter setFgColor = new Setter(CellValuePresenter.ForegroundProperty, System.Windows.Media.Brushes.Blue);
                styleHoldVal.Setters.Add(setFgColor);
                field.Settings.CellValuePresenterStyle = styleHoldVal;
                if (!xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name == field.Name))
                {
                    xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.Add(field);
                }
                index++;
                rowIndex++;
            }

            int indexBallast = end;
            for (int i = 0; i < vm.LstBallastTanks.Count; i++)
            {
                var field = new
                    UnboundField
                {
                    Label = vm.LstBallastTanks[i].Name.Value.ToString(),
                    // in former implementation, we are mixing with static labels everytime we click the grid. 
                    Name = vm.LstBallastTanks[i].Name.Value.ToString(),
                    Row = 1,
                    Column = indexBallast,
                    BindingMode = BindingMode.TwoWay,
                    BindingPath = new PropertyPath(String.Format(BALLASTTANK_BINDING_PATH_FORMAT, i)),
                };
                field.Settings.EditAsType = typeof(Int32);
                field.Settings.EditorStyle = xdg_BulkCFatigueLoadPattern.Resources["CharField"] as Style;
                field.Settings.AllowEdit = false;
                field.Settings.AllowResize = false;
                field.Settings.LabelTextAlignment = System.Windows.TextAlignment.Center;
                field.Settings.CellMinWidth = 101;
                field.Settings.CellMaxWidth = 140;

                // styling to different cells
                Style styleHoldVal = new Style(typeof(CellValuePresenter), style); 
                Setter setFgColor = new Setter(CellValuePresenter.ForegroundProperty, System.Windows.Media.Brushes.Blue);
                styleHoldVal.Setters.Add(setFgColor);           
                field.Settings.CellValuePresenterStyle = styleHoldVal;

                if (!xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.Any(x => x.Name == field.Name))
                {
                    xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields.Add(field);
                }
                indexBallast++;
                rowIndex++;
            }

        }
        
        #region Eventhandling
		/// <summary>
		/// Treats the first selected record as the current loading pattern: it is stored in the
		/// view model and a title command is sent, for example 'csrs_lc_control.set_title|Loading
		/// Pattern: P1' for a pattern named P1.
		/// </summary>
		private void _xdg_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
		{
			var vm = this.DataContext as BCLocalLoadCaseViewModel;
			var items = (sender as CsrsXamDataGrid).SelectedItems;
			// SelectedItemsChanged also fires when the selection is cleared; with no items,
			// nothing is changed or sent.
			if (items.Count > 0)
			{
				LoadPattern lpItem = items.FirstOrDefault() as LoadPattern;
				vm.SelectedLoadingPattern = lpItem;
				GetCargoHoldBallastNACounts(lpItem);
				StringBuilder sbr = new StringBuilder("csrs_lc_control.set_title|");
				sbr.Append("Loading Pattern: " + lpItem.Name.Value);
				m_SocketService.SendMessageToSocket(sbr.ToString());
			}
		}

        /// <summary>
        /// Looks up the loading pattern whose name equals the case's LoadingPattern text, and the
        /// first match wins. The case is stored as the selected case even when no pattern matches,
        /// but the title is only sent when there is a match.
        /// </summary>
        private void xdg_BulkCStrengthLoadCase_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            var items = (sender as CsrsXamDataGrid).SelectedItems;
            if (items.Count > 0)
            {
                LoadCase lcItem = items.FirstOrDefault() as LoadCase;
                LoadPattern lpItem = vm.LstLoadPattern
                     .Where(p => p.Name.Value == lcItem.LoadingPattern.Value)
                     .ToList()
                     .FirstOrDefault();
                vm.SelectedLoadingCase = lcItem;
                if (lpItem != null)
                {
                    GetCargoHoldBallastNACounts(lpItem);
                    // A null or empty EDW is shown as NA. Case ID 4 with no EDW under pattern P1
                    // gives 'csrs_lc_control.set_title|Load Case ID: 4 EDW: NA Loading Pattern:
                    // P1'.
                    string edw = string.IsNullOrEmpty(lcItem.EDW.Value) ? "NA" : lcItem.EDW.Value;
                    StringBuilder sbr = new
                       StringBuilder("csrs_lc_control.set_title|");
                    sbr.Append("Load Case ID: " + lcItem.LoadCaseID.Value.ToString() + " EDW: " + edw + " Loading Pattern: " + lpItem.Name.Value);
                    m_SocketService.SendMessageToSocket(sbr.ToString());
                }
            }
        }


        /// <summary>
        /// Same steps as the strength pattern handler, applied to the fatigue pattern grid; it
        /// writes to the same SelectedLoadingPattern property.
        /// </summary>
        private void xdg_BulkCFatigueLoadPattern_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            var items = (sender as CsrsXamDataGrid).SelectedItems;
            if (items.Count > 0)
            {
                LoadPattern lpItem = items.FirstOrDefault() as LoadPattern;
                vm.SelectedLoadingPattern = lpItem;
                GetCargoHoldBallastNACounts(lpItem);
                StringBuilder sbr = new StringBuilder("csrs_lc_control.set_title|");
                sbr.Append("Loading Pattern: " + lpItem.Name.Value);
                m_SocketService.SendMessageToSocket(sbr.ToString());
            }
        }

        /// <summary>
        /// Fatigue counterpart of the strength case handler, searching LstFatigueLoadPattern.
        /// Unlike that handler, it leaves the view model's selected case unchanged.
        /// </summary>
        private void xdg_BulkCFatigueLoadCases_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            var items = (sender as CsrsXamDataGrid).SelectedItems;
            if (items.Count > 0)
            {
                LoadCase lcItem = items.FirstOrDefault() as LoadCase;
                LoadPattern lpItem = vm.LstFatigueLoadPattern
                .Where(p => p.Name.Value == lcItem.LoadingPattern.Value)
                .ToList()
                .FirstOrDefault();
                if (lpItem != null)
                {
                    GetCargoHoldBallastNACounts(lpItem);
                    string edw = string.IsNullOrEmpty(lcItem.EDW.Value) ? "NA" : lcItem.EDW.Value;
                    StringBuilder sbr = new StringBuilder("csrs_lc_control.set_title|");
                    sbr.Append("Load Case ID: " + lcItem.LoadCaseID.Value.ToString() + " EDW: " + edw + " Loading Pattern: " + lpItem.Name.Value);
                    m_SocketService.SendMessageToSocket(sbr.ToString());
                }
            }
        }
        /// <summary>
        /// Handles the TabChanged event of the LDCS control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="SelectionChangedEventArgs"/> instance containing the event data.</param>
        void LDCS_TabChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged is a routed event that bubbles, so selection changes inside a tab's
            // controls can also arrive here while the same tab stays selected. Comparing the
            // header with m_tabSelectedPrev skips those events.
            if (sender is TabControl tControl)
            {
                // Headers are compared as text, so the case labels below must match the tab
                // headers exactly, trailing spaces included.
                var selTitle = (tControl.SelectedItem as TabItem).Header.ToString();
                if (m_tabSelectedPrev != selTitle)
                {
                    // On a refused change the previous tab is selected again. That raises this
                    // handler with the previous header, which equals m_tabSelectedPrev and so does
                    // nothing. First throws if no tab carries that header, for example while
                    // m_tabSelectedPrev is still empty.
                    if (!IsTabChangeValid(selTitle, m_tabSelectedPrev))
                    {
                        MessageBox.Show("Insufficient or invalid inputs for load patterns. Please check the error window and enter correct inputs before proceeding to next operation.",
                          "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        var tab = tControl.Items.OfType<TabItem>().First(t => t.Header.ToString().Equals(m_tabSelectedPrev));
                        tab.IsSelected = true;
                        return;
                    }
                    // The new tab is recorded before the switch, so a later fall-back to the first
                    // tab is compared against this one.
                    m_tabSelectedPrev = selTitle;
                    var vm = this.DataContext as BCLocalLoadCaseViewModel;
                    if (this.DataContext is BCLocalLoadCaseViewModel)
                    {
                        switch (selTitle)
                        {
                            // Needs both strength patterns and strength cases. The dynamic columns
                            // are then refreshed, the first row is selected and the first pattern
                            // becomes the selected pattern; otherwise the user is sent back to the
                            // first tab.
                            case "Strength Loading Pattern ":
                                if ((this.DataContext as BCLocalLoadCaseViewModel).LstLoadPattern.Count > 0 && (this.DataContext as BCLocalLoadCaseViewModel).LstLoadCase.Count > 0)
                                {
                                    RefreshStrengthLoadPattern();
                                    xdg_BulkCStrengthLoadPatterns.Records[0].IsSelected = true;
                                    (this.DataContext as BCLocalLoadCaseViewModel).SelectedLoadingPattern = (this.DataContext as BCLocalLoadCaseViewModel).LstLoadPattern[0];
                                }
                                else
                                {
                                    MessageBox.Show("No Load Patterns and Load Cases.",
                           "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    var tab = tControl.Items.OfType<TabItem>().First();
                                    tab.IsSelected = true;
                                }
                                m_IsFatResetDone = false;
                                break;
                            case "Fatigue Loading Pattern ":
                                // Null lists send the user back to the first tab, while lists that
                                // exist but are empty leave the tab open with its grid unchanged.
                                if (((this.DataContext as ViewModels.BCLocalLoadCaseViewModel).LstFatigueLoadPattern != null &&
                                    (this.DataContext as ViewModels.BCLocalLoadCaseViewModel).LstFatigueLoadCase != null))
                                {
                                    if ((this.DataContext as ViewModels.BCLocalLoadCaseViewModel).LstFatigueLoadPattern.Count > 0 && (this.DataContext as ViewModels.BCLocalLoadCaseViewModel).LstFatigueLoadCase.Count > 0)
                                    {
                                        RefreshFatigueLoadPattern();
                                        xdg_BulkCFatigueLoadPattern.Records[0].IsSelected = true;
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("No Load Patterns and Load Cases.",
                          "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    var tab = tControl.Items.OfType<TabItem>().First();
                                    tab.IsSelected = true;
                                }
                                m_IsResetDone = false;
                                break;
                            case "Loading Options":
                                // Only asks the socket listener to show its loading options;
                                // nothing in the view changes.
                                StringBuilder sbr = new StringBuilder("csrs_lc_control.LoadingOptions|");

                                m_SocketService.SendMessageToSocket(sbr.ToString());
                                break;
                            case "Strength Load Cases ":
                                RefreshLoadCaseGrid();
                                if ((this.DataContext as BCLocalLoadCaseViewModel).LstLoadCase.Any())
                                {
                                    xdg_BulkCStrengthLoadCase.Records[0].IsSelected = true;
                                }
                                // The add-load-case button shows only if some pattern has an ID,
                                // passes IsValid and is not named in LstHidePattern.
                                btn_AddLoadCase.Visibility = vm.LstLoadPattern.Any(p => p.ID.HasValue && p.IsValid() && !vm.LstHidePattern.Contains(p.Name.Value))
                                    ? Visibility.Visible : Visibility.Collapsed;
                                break;
                            case "Fatigue Load Cases ":
                                if ((this.DataContext as BCLocalLoadCaseViewModel).LstFatigueLoadCase != null)
                                {
                                    // Reassigning after null forces a rebind even for the same
                                    // list; the first case is selected when there is one.
                                    xdg_BulkCFatigueLoadCases.DataSource = null;
                                    xdg_BulkCFatigueLoadCases.DataSource = (this.DataContext as BCLocalLoadCaseViewModel).LstFatigueLoadCase;
                                    if (((this.DataContext as BCLocalLoadCaseViewModel).LstFatigueLoadCase).Any())
                                    {
                                        xdg_BulkCFatigueLoadCases.Records[0].IsSelected = true;
                                    }
                                }
                                break;
                            // Covers any other header, such as the first tab's. While load task 1
                            // is checked, the user is asked to finish the block loading values and
                            // sent back to the first tab, and the return skips the LoadingManual
                            // check below.
                            default: 
                                    if ((this.DataContext as BCLocalLoadCaseViewModel).LstLoadTask[1].IsChecked)
                                {
                                    MessageBox.Show("Please enter all the Block Loading Values to proceed.",
                                    "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    var tab = tControl.Items.OfType<TabItem>().First();
                                    tab.IsSelected = true;
                                    return;
                                }
                                    break;
                        }

                    }
                }
                // Runs after every event whose sender is the tab control, whether or not the tab
                // changed, unless a branch above returned early. A LoadingManual value that
                // converts to 3 is replaced with BC_A.
                if (Convert.ToInt32((this.DataContext as BCLocalLoadCaseViewModel).LoadingManual.Value) == 3)
                {
                    (this.DataContext as BCLocalLoadCaseViewModel).LoadingManual.Value = BCLoadingManual.BC_A;
                }
            }
        }
        #endregion Eventhandling
        /// <summary>
        /// Only moves into Strength Load Cases can be refused: leaving that tab is accepted, and so
        /// is a move to any other tab. Coming from a tab other than Strength Loading Pattern, the
        /// move into it is accepted only when vm.IsStrengthLoadPatternValid(false) returns false.
        /// </summary>
        bool IsTabChangeValid(string newTab, string prevTab)
        {
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            if (prevTab != "Strength Load Cases ")
            {
                if (prevTab == "Strength Loading Pattern ")
                {
                    bool inValid = vm.IsStrengthLoadPatternValid(false);
                    if (!inValid && newTab.Equals("Strength Load Cases "))
                    {
                        return !inValid;
                    }
                }
                else if (newTab.Equals("Strength Load Cases "))
                {
                    bool inValid = vm.IsStrengthLoadPatternValid(false);
                    return !inValid;
                }
            }
            return true;
        }
        /// <summary>
        /// Handles checking and unchecking of the Strength and Fatigue boxes, told apart by their
        /// Content text. It first looks up the global model's entry in LoadCaseControlModel, whose
        /// AnalysisType decides whether the change is refused; it is ANULL when there is no global
        /// model or entry. An accepted change updates block-loading availability, the view model's
        /// analysis type and, last, the load case data filtered for that type.
        /// </summary>
        private void AnalysisType_Changed(object sender, RoutedEventArgs e)
        {

            FEDataModel BCParentModel = DataModelService.FEDataModel.GlobalModel;
            // Kept as text so it can be compared with the enum names below; ANULL is the result
            // when no entry is found.
            object analysisType = AnalysisType.ANULL.ToString();
            bool valid = true;
            if (BCParentModel != null && DataModelService.LoadCaseControlModel.Where(x => x.Id == BCParentModel.Id).Any()) {
                analysisType = DataModelService.LoadCaseControlModel.Where(x => x.Id == BCParentModel.Id).FirstOrDefault().AnalysisType.Value.ToString();
            }
            CheckBox cb = sender as CheckBox;
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            // Each refusal unchecks the box and clears a view-model selection flag. Under a global
            // FATIGUE entry, checking Fatigue or having strength selected is refused. Under
            // STRENGTH, checking Strength or having fatigue selected is refused. Under ANULL, any
            // Strength or Fatigue box is refused, checked or not.
            if (analysisType.ToString() == AnalysisType.FATIGUE.ToString() && (vm.IsStrenthRadioBtnSelected || (cb.IsChecked == true && cb.Content.ToString() == "Fatigue")))
            {
                cb.IsChecked = false;
                valid = false;
                vm.IsFatigueRadioBtnSelected = false;
            }
            else if (analysisType.ToString() == AnalysisType.STRENGTH.ToString() && (vm.IsFatigueRadioBtnSelected || (cb.IsChecked == true && cb.Content.ToString() == "Strength")))
            {
                cb.IsChecked = false;
                valid = false;
                vm.IsStrenthRadioBtnSelected = false;
            }
            else if (analysisType.ToString() == AnalysisType.ANULL.ToString() && (vm.IsFatigueRadioBtnSelected || vm.IsStrenthRadioBtnSelected || (cb.Content.ToString() == "Strength") || cb.Content.ToString() == "Fatigue"))
            {
                cb.IsChecked = false;
                valid = false;
                vm.IsStrenthRadioBtnSelected = false; vm.IsFatigueRadioBtnSelected = false;
            }
            if (!valid)
            {
                // The message names the box's text, for example 'Global model is not defined for
                // Strength analysis !'.
                MessageBox.Show(string.Format("Global model is not defined for {0} analysis !",
                       cb.Content.ToString()),
                                               "Contoso CSR FEA - Load Case Control", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }
            // Unchecking Strength disables the block-loading template and load task 1. When
            // patterns exist, it also clears them and reloads the pattern tables.
            if (cb.Content.ToString() == "Strength" && cb.IsChecked.Value == false)
            {
                ccBCBlockLoadingTempl.IsEnabled = false;
                vm.LstLoadTask[1].IsChecked = false;
                if (vm.LstLoadPattern.Count > 0)
                {
                    vm.ClearAll();
                    vm.ReLoadLoadingPatternTables();
                }

                vm.LstLoadTask[1].IsEnabled = false;
                vm.IsStrenthRadioBtnSelected = false;
            }
            if (cb.Content.ToString() == "Strength" && cb.IsChecked.Value == true)
            {
                // Block loading is enabled only under the STLANCS rule setup and disabled under
                // the two DNVGL setups; any other setup leaves the template as it was.
                var rSetID = LDCSRuleSetupUtility.GetActiveGlobalRuleSetupEnum();
                if (rSetID == EnumClassNotation.STLANCS)
                {
                    ccBCBlockLoadingTempl.IsEnabled = true;
                    vm.LstLoadTask[1].IsEnabled = true;
                }
                else if (rSetID == EnumClassNotation.DNVGL_STH || rSetID == EnumClassNotation.DNVGL_CSR)
                {
                    ccBCBlockLoadingTempl.IsEnabled = false;
                   
                }
                // The global entry exists here, because without it analysisType stays ANULL and
                // the ANULL branch above has already returned for any Strength box. Load task 1's
                // check state is copied from that entry.
                bool wasBlockLoadingGGOk = DataModelService.LoadCaseControlModel.
                    Where(x => x.Id == BCParentModel.Id).
                    FirstOrDefault().LstLoadTask[1].IsChecked;

                vm.LstLoadTask[1].IsChecked = wasBlockLoadingGGOk;
                (this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType = AnalysisType.STRENGTH;
            }

            // For fatigue
            if (cb.Content.ToString() == "Fatigue" && cb.IsChecked.Value == false)
            {
                // Unchecking Fatigue empties both fatigue lists when patterns exist;
                // CurrAnalysisType is not reset here.
                if ((this.DataContext as BCLocalLoadCaseViewModel).LstFatigueLoadPattern.Any())
                {
                    (this.DataContext as ViewModels.BCLocalLoadCaseViewModel).LstFatigueLoadPattern.Clear();
                    (this.DataContext as ViewModels.BCLocalLoadCaseViewModel).LstFatigueLoadCase.Clear();
                }
                vm.IsFatigueRadioBtnSelected = false;
            }
            if (cb.Content.ToString() == "Fatigue" && cb.IsChecked.Value == true)
            {
                (this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType = AnalysisType.FATIGUE;
            }
            // With no analysis type chosen, the block-loading template is disabled and load task 1
            // is unchecked.
            if ((this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType == AnalysisType.ANULL)
            {
                ccBCBlockLoadingTempl.IsEnabled = false;
                if ((this.DataContext as BCLocalLoadCaseViewModel).LstLoadTask.Any())
                {
                    (this.DataContext as BCLocalLoadCaseViewModel).LstLoadTask[1].IsChecked = false;
                }
            }
            FEDataModel globalModel = DataModelService.FEDataModel.GlobalModel;
            // For Strength and Fatigue boxes this lookup finds the entry, for the reason given
            // above.
            var proccessedAca = DataModelService.LoadCaseControlModel.Where(x => x.Id == globalModel.Id).FirstOrDefault();
            // FATIGUE uses the PLATE_NET load case data, and every other type uses PLATE_GROSS.
            // BOTH then replaces that result with the unfiltered list, so for BOTH the gross
            // selection is computed and then dropped.
            if ((this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType == AnalysisType.FATIGUE)
            {
                vm.LstLoadCaseData = BCLocalLoadCaseViewModel.AcceptedLoadCaseData((this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType.ToString(), proccessedAca.LstLoadCaseData.Where(x => x.ApplicationType == Csrs.Common.CommonEntities.Enumeration.ApplicationType.PLATE_NET).ToList());
            }
            else
            {
                vm.LstLoadCaseData = BCLocalLoadCaseViewModel.AcceptedLoadCaseData((this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType.ToString(), proccessedAca.LstLoadCaseData.Where(x => x.ApplicationType == Csrs.Common.CommonEntities.Enumeration.ApplicationType.PLATE_GROSS).ToList());
            }
            if ((this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType == AnalysisType.BOTH)
            {
                vm.LstLoadCaseData = BCLocalLoadCaseViewModel.AcceptedLoadCaseData((this.DataContext as BCLocalLoadCaseViewModel).CurrAnalysisType.ToString(), proccessedAca.LstLoadCaseData).ToList();
            }
        }
        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }
        /// <summary>
        /// Same column check and rebind as RefreshStrengthLoadPattern, applied to the fatigue grid;
        /// it needs a fatigue pattern with at least one hold. Each call also adds one more record
        /// filter on the Loading Pattern field to the layout.
        /// </summary>
        void RefreshFatigueLoadPattern()
        {
            var vm = this.DataContext as BCLocalLoadCaseViewModel;
            string holdName = vm.LstFatigueLoadPattern.First().LstCargoHolds.First().Name.Value.ToString();
            // if loaded from cases will result in other hold count than the very first. Simplistic problem better redesigned.
            if (((ICollection<Field>)xdg_BulkCFatigueLoadPattern.FieldLayouts[0].Fields).Any(x => x.Name.Equals(holdName)) == false)
            {
                InitializeFatigueField();
            }
            xdg_BulkCFatigueLoadPattern.DataSource = null;
            xdg_BulkCFatigueLoadPattern.DataSource = vm.LstFatigueLoadPattern;
            // Add 'RecordFilters' property to the Field Layout.
            RecordFilter recordFilter1 = new RecordFilter();
            // Specify the Field to filter on using the 'FieldName' property.
            recordFilter1.FieldName = "Loading Pattern";

            // Create a condition with the relevant properties.
            ComparisonCondition condition1 = new ComparisonCondition(ComparisonOperator.Contains, "Sales");

            // Add the condition to the Record Filter's Conditions property.
            recordFilter1.Conditions.Add(condition1);

            // Finally, add the Record Filter to the Field Layout's RecordFilters property.
            xdg_BulkCFatigueLoadPattern.FieldLayouts[0].RecordFilters.Add(recordFilter1);
        }
        /// <summary>
        /// Detaches the strength case grid, adds a Loading Pattern record filter to its layout and
        /// then reattaches LstLoadCase. Each call adds one more filter to the layout's collection.
        /// </summary>
        void RefreshLoadCaseGrid()
        {
            xdg_BulkCStrengthLoadCase.DataSource = null;
            // Add 'RecordFilters' property to the Field Layout.
            RecordFilter recordFilter1 = new RecordFilter();
            // Specify the Field to filter on using the 'FieldName' property.
            recordFilter1.FieldName = "Loading Pattern";

            // Create a condition with the relevant properties.
            ComparisonCondition condition1 = new ComparisonCondition(ComparisonOperator.Contains, "Sales");

            // Add the condition to the Record Filter's Conditions property.
            recordFilter1.Conditions.Add(condition1);

            // Finally, add the Record Filter to the Field Layout's RecordFilters property.
            xdg_BulkCStrengthLoadCase.FieldLayouts[0].RecordFilters.Add(recordFilter1);
            xdg_BulkCStrengthLoadCase.DataSource = (this.DataContext as BCLocalLoadCaseViewModel).LstLoadCase;
        }

        private void StrLoadPatternGrid_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Loaded can fire more than once, for example when the tab is shown again, and
        /// ResourceDictionary.Add throws on an existing key, so the FilterEvaluationMode values are
        /// added only once. The case list is bound only when it exists.
        /// </summary>
        private void BulkCFatigueLoadCasesGrid_Loaded(object sender, RoutedEventArgs e)
        {
            BCLocalLoadCaseViewModel vm = this.DataContext as BCLocalLoadCaseViewModel;
            if (!xdg_BulkCFatigueLoadCases.Resources.Contains("FilterEvaluationMode"))
            {
                xdg_BulkCFatigueLoadCases.Resources.Add("FilterEvaluationMode",                              Enum.GetValues(typeof(Infragistics.Windows.DataPresenter.FilterEvaluationMode)));
            }
            if (vm.LstFatigueLoadCase != null)
            {
                xdg_BulkCFatigueLoadCases.DataSource = vm.LstFatigueLoadCase;
            }
        }

        /// <summary>
        /// The number of the pattern's holds and ballast tanks that carry nothing: holds whose mass
        /// content is "0" and ballast tanks not filled.
        /// </summary>
        int GetCargoHoldBallastNACounts(LoadPattern lp)
        {
            // Adds the two counts: holds whose content equals CargoMassHoldDD.None plus tanks
            // whose IsFilled is false. A pattern with 3 such holds and 2 unfilled tanks returns 5.
            return lp.LstCargoHolds.Count(h => h.MassContent.Value == CargoMassHoldDD.None)
                + lp.LstBallastTanks.Count(t => !t.IsFilled.Value);
        }
    }
}
