/*
 * Builds and runs the steel coil loading-condition grid and links it to the shared 3D graphics
 * model. On Loaded the view takes its view model from the DataContext, registers itself with the
 * LoadsEyeshotViewModel singleton, and subscribes to a GUI event that commits the grid record and
 * clears cargo graphics. When the load count editor changes, the grid layout grows or shrinks in
 * blocks of eleven unbound fields per loading condition. Each of those fields is bound by path to
 * LoadConditions[n] on the row's hold, with styles and data triggers built in code. Mouse and tab
 * handlers keep scrolling, record commits and keyboard navigation in step with that generated
 * layout.
 */
using Csrs.Common.Base;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.Controls.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Infragistics.Windows.DataPresenter;
using Csrs.CustomControls;
using Csrs.Common.EventAggregator;
using Infragistics.Windows.Editors;
using Csrs.LDCSDataAccessWrapper;
using Csrs.DataModel.Entities;
using Infragistics.Windows.Editors.Events;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for SteelCoilView.xaml
    /// </summary>
    public partial class SteelCoilView : BaseView
    {
        #region Variables
        /// <summary>
        /// Set in Initialize when the view is loaded and null until then; every grid-building and
        /// event method below reads it without a null check, so they depend on Initialize having
        /// run.
        /// </summary>
        SteelCoilViewModel m_steelCoilVM;
        #endregion

        #region Constants
        /// <summary>
        /// These names are used twice, as the prefix of each generated field name (for example
        /// "SCLength_0") and as the property segment of the binding path
        /// LoadConditions[n].&lt;name&gt;, so each one must match a property on the load condition
        /// object.
        /// </summary>
        private const string m_contWoodCeiling = "ContWoodCeiling";
        private const string m_sCLength = "SCLength";
        private const string m_sCDiameter = "SCDiameter";
        private const string m_sCTiers = "SCTiers";
        private const string m_dunnages = "Dunnages";
        private const string m_n2EqualsN3 = "N2EqualsN3";
        private const string m_dunnageBreadth = "DunnageBreadth";
        private const string m_sCMass = "SCMass";
        private const string m_keyCoil = "KeyCoil";
        private const string m_keyCoilLoc = "KeyCoilLoc";
        /// <summary>
        /// Row height in pixels for ordinary condition cells; the key coil location combo row uses
        /// this plus 14, so 34, to leave room for the wrapped label.
        /// </summary>
        private const int m_cellHeight = 20;
        /// <summary>
        /// The event is fetched from the aggregator in Initialize and holds the subscription to
        /// SteelCoilGUIEventEventHanlder.
        /// </summary>
        private BasicDataBHDFTGUIEvents m_isGraphicsCleared;
        private IEventAggregator m_eventAggregator;
        #endregion

        /// <summary>
        /// True while a combo editor drop-down is open, so the mouse-wheel handler leaves the wheel
        /// to the drop-down list instead of scrolling the whole page.
        /// </summary>
        bool m_dropOpened;

        /// <summary>
        /// Only the event aggregator is resolved here; the view model is injected through the
        /// ViewModel property, and the rest of the setup waits for Loaded.
        /// </summary>
        public SteelCoilView()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(SteelCoilView_Loaded);
            this.Unloaded += new RoutedEventHandler(SteelCoilView_Unloaded);
            this.m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        private void SteelCoilView_Loaded(object sender, RoutedEventArgs e)
        {
            this.Initialize();
        }
        #region

        /// <summary>
        /// Unity injects the view model registered under the name "SteelCoilViewModel" through this
        /// property; the getter simply casts the current DataContext back.
        /// </summary>
        [Dependency("SteelCoilViewModel")]
        public override Csrs.Common.Interfaces.IViewModel ViewModel
        {
            get
            {
                return (Csrs.Common.Interfaces.IViewModel)this.DataContext;
            }

            set
            {
                this.DataContext = value;
                // ResourceDictionary.Add throws on a duplicate key, so the view model is added as
                // the application resource "SCVM" only when that key is absent; the Unloaded
                // handler removes the key so the next view instance can register its own.
                if(!Application.Current.Resources.Contains("SCVM"))
                    Application.Current.Resources.Add("SCVM", this.DataContext);
                this.InitializeComponent();
            }
        }
        #endregion

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
           
        }

        public void Initialize()
        {
            // The cast gives null when no view model has been injected, and in that case nothing
            // below runs.
            m_steelCoilVM = (SteelCoilViewModel)this.ViewModel;
            if (m_steelCoilVM != null)
            {
                LDCSAccess.AddSpecialProcessingToGraphicsLogList(m_steelCoilVM.GetLocalizeAttributeDescriptionSC("Steel_Coil"));
                // Any exception raised while wiring up the graphics view model or the event
                // subscription is caught and dropped, so loading the view continues even when the
                // 3D side is not ready.
                try
                {
                    LoadsEyeshotViewModel m_loadsEyeshotVM = LoadsEyeshotViewModel.GetLoadsEyeshotVMInstance();

                    if (m_loadsEyeshotVM.ModelEditorInstance != null)
                    {
                        // Passing null clears the current graphics selection before the editor is
                        // told that the steel coil view is the active view.
                        m_loadsEyeshotVM.ModelEditorInstance.SelectionChanged(null);
                        m_loadsEyeshotVM.ModelEditorInstance.CurrentViewName = "SteelCoilView";
                    }

                    // Hands the singleton this view as its presentation area and switches it to
                    // steel coil cargo, so later graphics calls work against this screen.
                    m_loadsEyeshotVM.PresentationAreaObject = this;
                    m_loadsEyeshotVM.IsSteelCoilCargo = true;

                    this.Focus();

                    // Initialize runs on every Loaded event, and each run subscribes the handler
                    // again.
                    m_isGraphicsCleared = this.m_eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>();
                    this.m_isGraphicsCleared.Subscribe(this.SteelCoilGUIEventEventHanlder);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Passes the view model's holds list to the graphics singleton to load special loading
        /// numbers; this uses m_steelCoilVM, which Initialize sets.
        /// </summary>
        private void SteelCoilGrid_Loaded(object sender, RoutedEventArgs e)
        {
            LoadsEyeshotViewModel.GetLoadsEyeshotVMInstance().LoadSpecialLoadingNumbers(m_steelCoilVM.SteelCoilModel.HoldsList);
        }

        #region EventHandlers
        /// <summary>
        /// While a drop-down is open the event is left unhandled, so the open list gets the wheel
        /// instead of the outer page.
        /// </summary>
        void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (m_dropOpened)
                return;

            ScrollViewer scrollViewer = (ScrollViewer)sender;
            // Subtracting Delta makes a forward wheel notch (Delta +120) lower the offset by 120
            // and scroll up. Marking the event handled stops inner controls from also scrolling.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            e.Handled = true;
        }

        void MainGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click on a check box cell briefly publishes the active row as the only selected
            // loading-condition index and then publishes an empty selection. Any other click
            // commits the grid record and rebuilds the graphics.
            if (e.MouseDevice.Target is XamCheckEditor)
            {
                int activeCellIndex = -1;
                if (SteelCoilGrid.ActiveRecord != null)
                {
                    activeCellIndex = SteelCoilGrid.ActiveRecord.Index;
                    // The list is cleared and refilled with one index so that only the clicked row
                    // is reported in the first notification.
                    m_steelCoilVM.LCSelectedIndexList.Clear();
                    m_steelCoilVM.LCSelectedIndexList.Add(activeCellIndex);
                    BaseDataEntryViewModel.LCSelectedIndexChanged(m_steelCoilVM, m_steelCoilVM.LCSelectedIndexList);

                    // The second notification, made with null, resets the selection right after
                    // the first, so the clicked row stays selected only for that one notice.
                    m_steelCoilVM.LCSelectedIndexList.Clear();
                    BaseDataEntryViewModel.LCSelectedIndexChanged(m_steelCoilVM, null);
                }
            }
            else
            {
                // Commits the current grid record, then clears the graphics, destroys all cargo
                // graphics and redraws, so the 3D view is rebuilt from the committed values.
                LDCSAccess.UpdateGridRecord(this, SteelCoilGrid);
                LoadsEyeshotViewModel.GetLoadsEyeshotVMInstance().ClearCHGraphics();
                LoadsEyeshotViewModel.GetLoadsEyeshotVMInstance().DestroyAllCargoGraphics();
                LoadsEyeshotViewModel.GetLoadsEyeshotVMInstance().Refresh();
            }
        }

        /// <summary>
        /// The flag is set only when the editor reports itself open, so a spurious event with the
        /// list closed leaves the flag as it was.
        /// </summary>
        void XamComboEditor_DropDownOpened_DHOTwo(object sender, RoutedEventArgs e)
        {
            XamComboEditor comboEditor = sender as XamComboEditor;
            if (comboEditor.IsDropDownOpen)
                m_dropOpened = comboEditor.IsDropDownOpen;
        }

        /// <summary>
        /// Copies the editor's current open state, which after a close is normally false, so wheel
        /// scrolling of the page resumes.
        /// </summary>
        void XamComboEditor_DropDownClosed_DHOTwo(object sender, RoutedEventArgs e)
        {
            XamComboEditor comboEditor = sender as XamComboEditor;
            m_dropOpened = comboEditor.IsDropDownOpen;
        }

        void SteelCoilView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing the key here lets the ViewModel setter of the next instance add its own
            // view model under the same name.
            Application.Current.Resources.Remove("SCVM");
        }
        #endregion EventHandlers

        #region Grid Events
        /// <summary>
        /// The layout is rebuilt only when the value goes from null to set, or when its text
        /// differs from the original. Clearing the editor (value becomes null) or committing the
        /// same text does nothing, and focus returns to the view in every case.
        /// </summary>
        private void LoadCount_ValueChanged(object sender, EditModeEndedEventArgs e)
        {
            if (this.LCValue.OriginalValue == null && this.LCValue.Value != null)
            {
                AddLoadingCondition();
            }
            else if (this.LCValue.OriginalValue != null && this.LCValue.Value != null && string.Compare(this.LCValue.OriginalValue.ToString(), this.LCValue.Value.ToString()) != 0)
            {
                AddLoadingCondition();
            }

            this.Focus();
        }

        /// <summary>
        /// The layout keeps three fixed fields, then eleven fields per loading condition: one
        /// header field and ten data fields. The condition count is therefore (fields - 3) / 11.
        /// </summary>
        private void AddLoadingCondition()
        {
            short loadCount = 0;
            // Only whole numbers from 0 to 10 are accepted; text that cannot be parsed, or a value
            // outside that range, leaves the layout unchanged.
            if (short.TryParse(LCValue.DisplayText, out loadCount) && loadCount >= 0 && loadCount < 11)
            {
                // Hold data tied to the new count is deleted before any fields are added or
                // removed.
                LDCSAccess.DeleteHoldsDataForLoadCount(this, loadCount);
                int noOfLCs = this.SteelCoilGrid.FieldLayouts[0].Fields.Count() - 3;
                // Example: 25 fields give (25 - 3) / 11 = 2 existing conditions. A new count of 4
                // creates conditions 2 and 3, whose headers read Loading Condition 3 and 4. A
                // count equal to the existing one falls into the else branch and removes nothing.
                if (noOfLCs / 11 < loadCount)  //1 more new LC added
                {
                    for (int lCIndex = noOfLCs / 11; lCIndex < loadCount; lCIndex++)
                    {
                        CreateLoadingCondition(lCIndex);
                    }
                }
                else // 1 LC deleted
                {
                    int fieldIndex = this.SteelCoilGrid.FieldLayouts[0].Fields.Count;
                    // Example: 25 fields and a count of 1 give lCIndex = 22 / 11 - 1 = 1, so the
                    // loop below removes 11 fields, from index 24 down to 14, which is exactly the
                    // last condition block.
                    int lCIndex = (fieldIndex - 3) / 11 - loadCount;
                    fieldIndex--;
                    // Removal starts at the last field index and stops before touching the three
                    // fixed fields at indexes 0 to 2.
                    if (fieldIndex > 2)
                    {
                        for (var i = 0; i < lCIndex * 11; i++)
                        {
                            RemoveLoadingCondition(fieldIndex);
                            fieldIndex--;

                        }
                    }
                }
            }
            // An emptied editor gets its original value back, so the load count never stays blank.
            if (string.CompareOrdinal(LCValue.DisplayText, string.Empty) == 0)
            {
                LCValue.Value = LCValue.OriginalValue;
            }
        }

        /// <summary>
        /// Clears both global graphics view lists, undo and redo, together so that neither refers
        /// to a state the other no longer has.
        /// </summary>
        private void ClearUndoRedoList()
        {
            GraphicsGlobals.getUndoViewsList().Clear();
            GraphicsGlobals.getRedoViewsList().Clear();
        }
        #endregion

        #region Control specific methods
        /// <summary>
        /// Makes every hold's condition list the given length. Each condition number is made by
        /// joining the hold's position, counted from 1, with the condition's position, counted from
        /// 1, as text: hold 2, condition 3 gives "23", which is 23.
        /// </summary>
        private void AddLCToSteelCoil(int count)
        {
            int count2 = 0;
            int lCindex = 1;
            int count1count = 0; ;

            string str = string.Empty;
            CHLCForSC sCLC = null;
            if (m_steelCoilVM != null)
            {
                foreach (Hold hold in m_steelCoilVM.SteelCoilModel.HoldsList)
                {
                    // count1count is reset for each hold because the shrink branch uses it as its
                    // loop counter.
                    count1count = count;
                    if (hold.CHLCForSCList.Count < count)
                    {
                        while (hold.CHLCForSCList.Count < count)
                        {
                            count2 = hold.CHLCForSCList.Count + 1;
                            // Each new condition is numbered from the list's count just before the
                            // add, so appending to a list of 2 in hold 1 creates condition 13.
                            str = lCindex.ToString() + count2.ToString();
                            sCLC = new CHLCForSC();

                            sCLC.ConditionNo = Convert.ToInt32(str);
                            sCLC.IsKeyCoilLocRequired = false;
                            sCLC.HoldReference = hold;
                            hold.CHLCForSCList.Add(sCLC);
                        }
                    }
                    else if (hold.CHLCForSCList.Count > count1count)
                    {
                        // i keeps the list's starting count while count1count climbs, so the loop
                        // runs (starting count - count) times. Example: 5 conditions and count 3
                        // run twice; each pass clears the errors for the last index and then
                        // removes that entry.
                        for (int i = hold.CHLCForSCList.Count; i > count1count; count1count++)
                        {
                            m_steelCoilVM.RemoveErrorsonLCChange(hold.CHLCForSCList.Count - 1, hold.HoldName.Value);
                            hold.CHLCForSCList.RemoveAt(hold.CHLCForSCList.Count - 1);
                        }
                    }
                    else if (hold.CHLCForSCList.Count == count)
                    {
                        // When the length already matches, every entry is renumbered and linked
                        // back to its hold, so stale numbers or references are replaced.
                        for (int i = 0; i < count; i++)
                        {
                            count2 = i + 1;
                            str = lCindex.ToString() + count2.ToString();
                            hold.CHLCForSCList[i].ConditionNo = Convert.ToInt32(str);
                            hold.CHLCForSCList[i].HoldReference = hold;
                        }
                    }
                    // Advances the hold position used as the leading part of the condition numbers
                    // of the next hold.
                    lCindex++;
                }
            }
        }

        /// <summary>
        ///  Remove unbound fields
        /// </summary>
        private void RemoveLoadingCondition(int index)
        {
            // The primary field is never removed, so the count arithmetic in AddLoadingCondition
            // assumes it sits among the three fixed fields.
            if (!this.SteelCoilGrid.FieldLayouts[0].Fields[index].IsPrimary)
            {
                this.SteelCoilGrid.FieldLayouts[0].Fields.RemoveAt(index);
            }
        }

        /// <summary>
        /// Create unbound fields
        /// </summary>
        private void CreateLoadingCondition(int conditionNo)
        {
            // Adds one header field, named "conditionNo n" and labelled with the localized
            // "Loading_Condition" text plus n + 1, then exactly ten data fields. Together they
            // make the block of eleven that AddLoadingCondition counts on. The header is read-only
            // and shown with the ColumnAsHeader cell style.
            UnboundField unboundField = new UnboundField();
            FieldSettings fieldSettings = new FieldSettings();
            fieldSettings.LabelClickAction = LabelClickAction.Nothing;
            fieldSettings.AllowEdit = false;
            fieldSettings.AllowResize = false;
            fieldSettings.AllowGroupBy = false;
            unboundField.Label = m_steelCoilVM.GetLocalizeAttributeDescriptionSC("Loading_Condition") + " " + (conditionNo + 1);
            fieldSettings.CellValuePresenterStyle = Grid1.Resources["ColumnAsHeader"] as Style;
            unboundField.Name = "conditionNo " + conditionNo;
            unboundField.Settings = fieldSettings;
            this.SteelCoilGrid.FieldLayouts[0].Fields.Add(unboundField);
            // Field order here sets the column order inside each condition block. The flags are
            // isDecimal, isCheckBox and isKeyCoilLocationComboBox, in that order.
            AddUnboundField("Continous_Wood_Ceiling", m_contWoodCeiling, conditionNo, false, true, false);
            AddUnboundField("Lenght_Steel_Coil", m_sCLength, conditionNo, true, false, false);
            AddUnboundField("Diameter_Steel_Coil", m_sCDiameter, conditionNo, true, false, false);
            AddUnboundField("Tiers_Number_Steel_Coil", m_sCTiers, conditionNo, false, false, false);
            AddUnboundField("Dunnages_Number", m_dunnages, conditionNo, false, false, false);
            AddUnboundField("N2_Equal_N3", m_n2EqualsN3, conditionNo, false, true, false);
            AddUnboundField("Dunnages_Breadth", m_dunnageBreadth, conditionNo, true, false, false);
            AddUnboundField("Steel_Coil_Mass", m_sCMass, conditionNo, true, false, false);
            AddUnboundField("Key_Coil", m_keyCoil, conditionNo, false, true, false);
            AddUnboundField("Insert_Coil", m_keyCoilLoc, conditionNo, false, false, true);
            // Forces a layout pass so the new fields are measured before the grid is used again.
            SteelCoilGrid.UpdateLayout();
        }
        /// <summary>
        ///  Add unbound fields
        /// </summary>
        private void AddUnboundField(string labelTextKey, string fieldName, int conditionNo, bool isDecimal, bool isCheckBox, bool isKeyCoilLocationComboBox)
        {
            UnboundField unboundField = new UnboundField();
            // Example: fieldName "SCMass" with condition 2 gives "SCMass_2".
            unboundField.Name = fieldName + "_" + conditionNo;
            unboundField.Label = m_steelCoilVM.GetLocalizeAttributeDescriptionSC(labelTextKey);
            FieldSettings fieldSettings = new FieldSettings();
            fieldSettings.AllowResize = false;
            fieldSettings.LabelClickAction = LabelClickAction.Nothing;
            fieldSettings.AllowGroupBy = false;
            fieldSettings.LabelPresenterStyle = Grid1.Resources["CargoPresenter"] as Style;
            fieldSettings.AllowEdit = true;
            // Clicking a check box cell selects the record instead of entering edit mode; every
            // other field enters edit mode on click.
            if (isCheckBox)
            {
                fieldSettings.CellClickAction = CellClickAction.SelectRecord;
            }
            else
            {
                fieldSettings.CellClickAction = CellClickAction.EnterEditModeIfAllowed;
            }
            #region CellValuePresenter Style
            // The integer fields for dunnages and tiers are sized to an eleven-character sample
            // string and use an int-based label-with-value setting.
            if ((fieldName.CompareTo(m_dunnages)) == 0)
            {
                fieldSettings.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), Grid1.Resources["DunnagesScTiersSettings"] as Style);
                unboundField.FieldLengthDeterminationString = "nnnnnnnnnnn";

                unboundField.SetLabelWithValueString(typeof(int));
            }

            if ((fieldName.CompareTo(m_sCTiers)) == 0)
            {
                fieldSettings.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), Grid1.Resources["DunnagesScTiersSettings"] as Style);
                unboundField.FieldLengthDeterminationString = "nnnnnnnnnnn";

                unboundField.SetLabelWithValueString(typeof(int));
            }
            // Key coil and key coil location cells get styles whose triggers follow that
            // condition's SCTiers value. Other check boxes and plain cells use the shared resource
            // styles.
            if ((fieldName.CompareTo(m_keyCoil)) == 0)
            {
                fieldSettings.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), GetCheckboxCellValuePresenterStyle(conditionNo));
            }
            else if ((fieldName.CompareTo(m_keyCoilLoc)) == 0)
            {
                fieldSettings.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), GetComboCellValuePresenterStyle(conditionNo));
            }
            else if (isCheckBox)
            {
                fieldSettings.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), Grid1.Resources["LCSteelCoilCheckboxCellValuePresenter"] as Style);
            }
            else
            {
                fieldSettings.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), Grid1.Resources["LCSteelCoilCellValuePresenter"] as Style);
            }
            #endregion

            // Only the key coil location combo row is taller, and only its label wraps.
            if (!isKeyCoilLocationComboBox)
            {
                fieldSettings.CellMaxHeight = m_cellHeight;
                fieldSettings.CellMinHeight = m_cellHeight;
            }
            else
            {
                fieldSettings.CellMaxHeight = m_cellHeight + 14;
                fieldSettings.CellMinHeight = m_cellHeight + 14;

                fieldSettings.LabelTextWrapping = TextWrapping.Wrap;
            }

            // Decimal fields and whole-number fields both use XamNumericEditor, with different
            // resource styles; check box fields are edited as bool, and the combo gets its own
            // triggered style.
            if (isDecimal)
            {
                fieldSettings.EditorStyle = new Style(typeof(XamNumericEditor), Grid1.Resources["LCSteelCoilEditor"] as Style);
            }
            else if (!isDecimal && !isCheckBox && !isKeyCoilLocationComboBox)
            {
                fieldSettings.EditorStyle = new Style(typeof(XamNumericEditor), Grid1.Resources["LCSteelCoilEditorWithNoDec"] as Style);
            }
            else if (isCheckBox)
            {
                // Data error display is turned off for check box cells, which matches the binding
                // below that leaves out ValidatesOnDataErrors for them.
                fieldSettings.EditAsType = typeof(bool);
                fieldSettings.SupportDataErrorInfo = false;
                fieldSettings.EditorStyle = GetCheckBoxStyle(fieldName, conditionNo);
            }
            else if (isKeyCoilLocationComboBox)
            {
                fieldSettings.EditorStyle = GetKeyCoilLocationStyle(conditionNo);
            }

            // Binds each cell to its row's hold: value fields use the Nvalue member and run data
            // error validation, while check boxes bind the Value member. Example:
            // LoadConditions[2].SCMass.Nvalue.
            Binding binding = new Binding();
            
            binding.Mode = BindingMode.TwoWay;



            if(!isCheckBox)
            {
                binding.ValidatesOnDataErrors = true;

                binding.Path = new PropertyPath("LoadConditions[" + conditionNo + "]." + fieldName + ".Nvalue");
            }
                
            else
                binding.Path = new PropertyPath("LoadConditions[" + conditionNo + "]." + fieldName + ".Value");
            unboundField.Binding = binding;
            // The visibility of the key coil and key coil location columns is bound to the first
            // hold's flags for that condition, so HoldsList must have at least one entry when
            // these fields are created, and hold 0 decides the visibility for every row.
            if ((fieldName.CompareTo(m_keyCoil)) == 0)
            {
                Binding b = new Binding();
                b.Path = new PropertyPath("LoadConditions[" + conditionNo + "].IsKeyCoilVisible");
                b.Mode = BindingMode.TwoWay;
                b.Source = m_steelCoilVM.SteelCoilModel.HoldsList[0];
                b.Converter = new System.Windows.Controls.BooleanToVisibilityConverter();
                BindingOperations.SetBinding(unboundField, FieldItem.VisibilityProperty, b);
            }
            else if ((fieldName.CompareTo(m_keyCoilLoc)) == 0)
            {
                Binding b = new Binding();
                b.Path = new PropertyPath("LoadConditions[" + conditionNo + "].IsKeyCoilLocVisible");
                b.Mode = BindingMode.TwoWay;
                b.Source = m_steelCoilVM.SteelCoilModel.HoldsList[0];
                b.Converter = new System.Windows.Controls.BooleanToVisibilityConverter();
                BindingOperations.SetBinding(unboundField, FieldItem.VisibilityProperty, b);
            }
            unboundField.Settings = fieldSettings;
            this.SteelCoilGrid.FieldLayouts[0].Fields.Add(unboundField);
        }

        /// <summary>
        /// When tabbing lands on a field that does not allow editing, such as a condition header,
        /// the same tab command is run again so focus moves one more cell in the same direction.
        /// </summary>
        void CsrsXamDataGrid_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid dataGrid = sender as CsrsXamDataGrid;
            if (dataGrid == null)
                return;
            if(e.Command == DataPresenterCommands.CellNextByTab)
            {
                // ActiveCell is read without a check, so this relies on tab navigation always
                // leaving an active cell.
                if(dataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                dataGrid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
            }
            if (e.Command == DataPresenterCommands.CellPreviousByTab)
            {
                if (dataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                    dataGrid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
            }
        }

        /// <summary>
        /// Bind CheckBox to the view Model
        /// </summary>
        /// <param name="fieldName">Field name</param>
        /// <param name="conditionNo">Condition number </param>
        private Style GetCheckBoxStyle(string fieldName, int conditionNo)
        {
            // Bindings start at DataItem because the style is applied inside a grid cell, where
            // the hold is reached through the record's DataItem.
            Style checkBoxStyle = new Style(typeof(XamCheckEditor), Grid1.Resources["LCSteelCoilCheckboxEditor"] as Style);
            // Only the key coil check box gets the trigger that disables it when the converted
            // SCTiers value matches "false".
            if (fieldName.CompareTo(m_keyCoil) == 0)
            {
                DataTrigger dataTrigger = new DataTrigger();
                Binding binding = new Binding("DataItem.LoadConditions[" + conditionNo + "].SCTiers.Value");
                binding.Converter = m_steelCoilVM.StringBoolConverter;
                dataTrigger.Binding = binding;
                dataTrigger.Value = "false";
                dataTrigger.Setters.Add(new Setter(XamCheckEditor.IsEnabledProperty, false));
                checkBoxStyle.Triggers.Add(dataTrigger);
            }
            // The check box's IsChecked is bound two-way to the same Value member that the field
            // binding uses.
            Binding b = new Binding("DataItem.LoadConditions[" + conditionNo + "]." + fieldName + ".Value");
            b.Mode = BindingMode.TwoWay;
            checkBoxStyle.Setters.Add(new Setter(XamCheckEditor.IsCheckedProperty, b));
            

            return checkBoxStyle;
        }

        /// <summary>
        /// Disables the whole key coil cell, not just its editor, while the converted SCTiers value
        /// for that condition matches "false".
        /// </summary>
        private Style GetCheckboxCellValuePresenterStyle(int conditionNo)
        {
            Style cellValuePresenterStyle = new Style(typeof(CellValuePresenter), Grid1.Resources["LCSteelCoilCellValuePresenter"] as Style);
            DataTrigger dataTrigger = new DataTrigger();
            Binding binding = new Binding("DataItem.LoadConditions[" + conditionNo + "].SCTiers.Value");
            binding.Converter = m_steelCoilVM.StringBoolConverter;
            dataTrigger.Binding = binding;
            dataTrigger.Value = "false";
            dataTrigger.Setters.Add(new Setter(CellValuePresenter.IsEnabledProperty, false));
            cellValuePresenterStyle.Triggers.Add(dataTrigger);

            return cellValuePresenterStyle;
        }
        
        private Style GetComboCellValuePresenterStyle(int conditionNo)
        {
            // Under the same SCTiers condition, the location cell is not disabled; it is painted
            // with the application's DisableColorBrush and a white top and left border.
            Style cellValuePresenterComboStyle = new Style(typeof(CellValuePresenter), Grid1.Resources["LCSteelCoilCellValuePresenter"] as Style);
            DataTrigger dataTrigger1 = new DataTrigger();
            Binding b1 = new Binding("DataItem.LoadConditions[" + conditionNo + "].SCTiers.Value");

            b1.Converter = m_steelCoilVM.StringBoolConverter;
            dataTrigger1.Binding = b1;            
            dataTrigger1.Value = "false";
            dataTrigger1.Setters.Add(new Setter(CellValuePresenter.BackgroundProperty, (System.Windows.Media.Brush)Application.Current.Resources["DisableColorBrush"]));
            dataTrigger1.Setters.Add(new Setter(CellValuePresenter.BorderBrushProperty, (System.Windows.Media.Brush)Brushes.White));
            dataTrigger1.Setters.Add(new Setter(CellValuePresenter.BorderThicknessProperty, new Thickness(1, 1, 0, 0)));
            cellValuePresenterComboStyle.Triggers.Add(dataTrigger1);
            return cellValuePresenterComboStyle;
        }

        private Style GetKeyCoilLocationStyle(int conditionNo)
        {
            // Builds the key coil location combo style from the KeyCoilLocationListEditor resource
            // and gives it two triggers for the given condition.
            Style keyCoilLocationStyle = new Style(typeof(XamComboEditor), Grid1.Resources["KeyCoilLocationListEditor"] as Style);
            DataTrigger dataTrigger = new DataTrigger();
            // First trigger: the combo is disabled while that condition's key coil Value is
            // "false", so a location can be picked only when key coil is set.
            Binding b = new Binding("DataItem.LoadConditions[" + conditionNo + "].KeyCoil.Value");
            b.Mode = BindingMode.TwoWay;
            dataTrigger.Binding = b;
            dataTrigger.Value = "false";
            dataTrigger.Setters.Add(new Setter(XamComboEditor.IsEnabledProperty, false));

            keyCoilLocationStyle.Triggers.Add(dataTrigger);
            // Second trigger: the combo is collapsed entirely while the converted SCTiers value
            // matches "false".
            dataTrigger = new DataTrigger();
            Binding b1 = new Binding("DataItem.LoadConditions[" + conditionNo + "].SCTiers.Value");
            
            b1.Converter = m_steelCoilVM.StringBoolConverter;
            dataTrigger.Binding = b1;
            dataTrigger.Value = "false";
            dataTrigger.Setters.Add(new Setter(XamComboEditor.VisibilityProperty, Visibility.Collapsed));
            keyCoilLocationStyle.Triggers.Add(dataTrigger);

            return keyCoilLocationStyle;
        }
        #endregion

        /// <summary>
        /// Runs when BasicDataBHDFTGUIEvents is published. The bool it receives is ignored; the
        /// handler always commits the grid record and clears the cargo graphics, but unlike the
        /// click handler it does not call Refresh.
        /// </summary>
        private void SteelCoilGUIEventEventHanlder(bool isGraphicsCleared)
        {
            LDCSAccess.UpdateGridRecord(this, SteelCoilGrid);
            LoadsEyeshotViewModel.GetLoadsEyeshotVMInstance().ClearCHGraphics();
            LoadsEyeshotViewModel.GetLoadsEyeshotVMInstance().DestroyAllCargoGraphics();
        }

        /// <summary>
        /// Clears the active record before clearing all selected items, so no record stays active
        /// once the selection is emptied.
        /// </summary>
        private void ClearSelection(CsrsXamDataGrid dataGrid)
        {
            dataGrid.ActiveRecord = null;
            dataGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }
    }
}
