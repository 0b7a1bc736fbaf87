/*
 * Drives the cargo hold screen. It takes its view model from the DataContext, sets up the hold
 * graphics and subscribes to a cleared-graphics event when initialized, and keeps the
 * additional-hold grid's columns in step with a load-condition count that the user types.
 * AddLoadingCondition is the main path: it first resizes each additional hold's LoadCondition
 * collection, then adds or removes grid fields in blocks of five whose bindings index into that
 * collection. Grid clicks and commands pass selections to the view model and the graphics manager,
 * and clear the shared undo and redo view lists. The m_dropOpened flag is shared by the combo
 * editor handlers and the mouse-wheel handler.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Controls;
using Csrs.DataModelModule;
using Csrs.LoadsModule.ViewModels;
using Csrs.DataModel.Entities;
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.Events;
using Csrs.Common.EventAggregator;
using Infragistics.Windows.Controls.Events;
using EditModeEndedEventArgs = Infragistics.Windows.Editors.Events.EditModeEndedEventArgs;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// This class is used to view the Cargo hold details.
    /// </summary>
    public partial class CargoHoldView : BaseView
    {
        /// <summary>
        /// Set in the Loaded handler from the DataContext. Most handlers below dereference it, so
        /// they depend on Loaded having run with a CargoTankViewModel as DataContext.
        /// </summary>
        CargoTankViewModel cargoTankVM;
        /// <summary>
        /// Holds the event subscribed to in Initialize; publishing it runs
        /// CargoTankGUIEventEventHanlder.
        /// </summary>
        private BasicDataBHDFTGUIEvents m_isGraphicsCleared;
        private IEventAggregator m_eventAggregator;
        /// <summary>
        /// Resolved from the container when the view is constructed, and used only to look up the
        /// cargo hold of the midship section.
        /// </summary>
        private IDataQueryAPI m_dataQueryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
        private SectionModel _midshipSection;
        /// <summary>
        /// True while a combo editor drop-down is open, so the mouse wheel is left to the drop-down
        /// instead of scrolling the view.
        /// </summary>
        private bool m_dropOpened;

        /// <summary>
        /// Initializes a new instance of the <see cref="CargoHoldView"/> class.
        /// </summary>
        public CargoHoldView()
        {
            // The handlers are attached before InitializeComponent, so they are in place before
            // any content created from XAML exists.
            Unloaded += CargoTankView_Unloaded;
            Loaded += CargoHoldView_Loaded;

            m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
            InitializeComponent();
        }

        void CargoHoldView_Loaded(object sender, RoutedEventArgs e)
        {
            // This is an as cast, so if DataContext is not a CargoTankViewModel the field becomes
            // null and the next line throws.
            cargoTankVM = this.DataContext as CargoTankViewModel;
            // Pushes the "Cargo_Hold" layout data to the shared layout helper before the saved
            // view state is restored.
            CargoTankLayoutHelper.Current.SetCargoHoldLayoutData(cargoTankVM.GetLayoutData("Cargo_Hold"));
            UIPropertyHelpers.RestoreView(this);
        }

        /// <summary>
        /// Gets or sets the ViewModel.
        /// </summary>
        [Dependency("CargoTankViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)DataContext;
            }

            set
            {
                // The view model is also published as an application resource under "CTVM"; the
                // Unloaded handler removes that key again.
                DataContext = value;
                Application.Current.Resources.Add("CTVM", DataContext);
                UIPropertyHelpers.RestoreViewPosition(this);
            }
        }

        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            Initialize();
        }

        /// <summary>
        /// To Initialize the Cargo hold view.
        /// </summary>
        public void Initialize()
        {
            // Graphics setup runs only when a graphics manager exists; the event subscription, the
            // images and the grid columns are set up either way.
            var loadEyeshotVM = LoadsContext.LoadsEyeshotViewModel;

            if (LoadsContext.GraphicsManager != null)
            {
                LoadsContext.GraphicsManager.InitializeEyeshotView();
                LoadsContext.GraphicsManager.SetActiveView("CargoHoldView");
                loadEyeshotVM.SetShipType(LoadsContext.ApplicationContext.ModelSource);
                loadEyeshotVM.AttachContext(LoadsContext.ApplicationContext.ModelSource);
                LoadsContext.GraphicsManager.SelectRibbonTabItemByHeader("RuleDefined");
            }

            // Subscribes on every call, so each extra call to Initialize adds another subscription
            // to the same handler.
            m_isGraphicsCleared = m_eventAggregator.GetEvent<BasicDataBHDFTGUIEvents>();
            m_isGraphicsCleared.Subscribe(CargoTankGUIEventEventHanlder);

            // IsMidShipSection.Value is read for each section until one matches, so every section
            // checked needs that value set; null means there is no midship section.
            _midshipSection = LongModelinglModel.Instance.SectionList.FirstOrDefault(section => section.IsMidShipSection.Value);
            string sourceBH = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/BH.png";
            string sourceBIB = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/BIB.png";
            string sourceHHPL = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/HHPL.png";
            // The three images get a fixed 320 by 240 size with uniform stretch only when a
            // midship section exists and maps to a nonzero cargo hold id; otherwise they keep
            // their XAML size.
            if (_midshipSection != null && m_dataQueryAPI.GetCargoHoldIdBySectionId(_midshipSection.SectionID.Value) != 0)
            {
                sourceBH = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/BH.png";
                sourceBIB = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/BIB.png";
                sourceHHPL = "pack://application:,,,/Csrs.LoadsModule;component/Csrs.Images/HHPL.png";

                imgBH.Width = 320;
                imgBH.Height = 240;
                imgBH.Stretch = System.Windows.Media.Stretch.Uniform;
                imgBIB.Width = 320;
                imgBIB.Height = 240;
                imgBIB.Stretch = System.Windows.Media.Stretch.Uniform;
                imgHHPL.Width = 320;
                imgHHPL.Height = 240;
                imgHHPL.Stretch = System.Windows.Media.Stretch.Uniform;
            }

            // The pack URIs point to images embedded in the loads module assembly.
            imgBH.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(sourceBH));
            imgBIB.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(sourceBIB));
            imgHHPL.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(sourceHHPL));

            // Builds the additional-hold grid columns from the count currently shown in LCValue.
            LoadAdditionalTankValues();
        }

        private void LoadAdditionalTankValues()
        {
            AddLoadingCondition();
        }

        private void RuleDefined_Loaded(object sender, RoutedEventArgs e)
        {
            // Hands both the rule-defined cases and the additional hold list to the graphics
            // manager when the rule-defined grid loads.
            LoadsContext.GraphicsManager.LoadCargoHoldCases(
                cargoTankVM.CargoTank.CargoHold.RuleDefine,
                cargoTankVM.CargoTank.CargoHold.AdditionalLoadCases.AdditionalHold);
        }

        private void RuleDefined_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Commits any pending graphics edit before refreshing, then switches the ribbon to the
            // tab that matches the clicked grid.
            LoadsContext.GraphicsManager.CommitCurrentDeltaOperation();
            LoadsContext.GraphicsManager.RefreshCargoTankView();
            LoadsContext.GraphicsManager.SelectRibbonTabItemByHeader("RuleDefined");
        }

        private void AdditionalLCGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            LoadsContext.GraphicsManager.CommitCurrentDeltaOperation();
            LoadsContext.GraphicsManager.RefreshCargoTankView();
            LoadsContext.GraphicsManager.SelectRibbonTabItemByHeader("Additional");
        }

        private void MainGrid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A click that lands on a check editor selects load cases; a click anywhere else
            // clears both grids and the graphics selection, then refreshes the view.
            var editor = e.MouseDevice.Target as XamCheckEditor;
            if (editor != null)
            {
                int index = -1;
                // The rule-defined grid is checked first, so when both grids have an active record
                // only the rule-defined one is used.
                if (RuleDefineLCGrid.ActiveRecord != null)
                {
                    index = RuleDefineLCGrid.ActiveRecord.Index;
                    // The index list is filled with the single active index, passed on, then
                    // emptied, and the call is repeated with null before returning.
                    cargoTankVM.SelectedLoadCaseIndexList.Clear();
                    cargoTankVM.SelectedLoadCaseIndexList.Add(index);
                    cargoTankVM.SelectRuleDefinedLoadCases(cargoTankVM.SelectedLoadCaseIndexList);
                    cargoTankVM.SelectedLoadCaseIndexList.Clear();

                    cargoTankVM.SelectRuleDefinedLoadCases(null);
                    return;
                }

                if (AdditionalLCGrid.ActiveRecord != null)
                {
                    index = AdditionalLCGrid.ActiveRecord.Index;
                    cargoTankVM.SelectedLoadCaseIndexList.Clear();
                    cargoTankVM.SelectedLoadCaseIndexList.Add(index);
                    cargoTankVM.SelectAdditionalLoadCases(cargoTankVM.SelectedLoadCaseIndexList);
                    cargoTankVM.SelectedLoadCaseIndexList.Clear();

                    cargoTankVM.SelectAdditionalLoadCases(null);
                    return;
                }
            }
            else
            {
                ClearSelection(RuleDefineLCGrid);
                ClearSelection(AdditionalLCGrid);
                LoadsContext.GraphicsManager.ClearPreference();
                LoadsContext.GraphicsManager.ClearSelection();
                LoadsContext.GraphicsManager.RefreshCargoTankView();
            }
        }

        private void CargoTankView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Pairs with the resource added in the ViewModel setter.
            Application.Current.Resources.Remove("CTVM");
        }

        private void LoadCount_ValueChanged(object sender, EditModeEndedEventArgs e)
        {
            // Runs after the count editor leaves edit mode and rebuilds the grid from the new
            // text.
            AddLoadingCondition();
        }

        private void AddLoadingCondition()
        {
            int count = 0;

            // A negative count, like text that does not parse, leaves the grid unchanged.
            if (int.TryParse(LCValue.DisplayText, out count) && count >= 0)
            {
                // Counts from 0 to 10 resize the grid; a larger count only clears the undo and
                // redo lists.
                if (count < 11)
                {
                    ClearUndoRedoList();
                    // The model collections are resized before the fields are added, because the
                    // new field bindings index LoadCondition up to count - 1.
                    AddLCToAdditionalHold(count);

                    // Three fixed fields lead the layout and each condition adds five, so 13
                    // fields mean (13 - 3) / 5 = 2 conditions, and entering 4 then creates
                    // conditions 2 and 3.
                    int loadCount = (AdditionalLCGrid.FieldLayouts[0].Fields.Count() - 3) / 5;

                    if (loadCount < count)
                    {
                        // New blocks are numbered from the current count, so the fields already
                        // present keep their binding indices.
                        for (int j = loadCount; j < count; j++)
                        {
                            CreateLoadingCondition(j);
                        }
                    }
                    else
                    {
                        int fieldCount = AdditionalLCGrid.FieldLayouts[0].Fields.Count;
                        // Example: 13 fields and a count of 1 give removeCount 1. fieldCount
                        // becomes 12 and the loop removes fields 12, 11, 10, 9 and 8, leaving 8
                        // fields.
                        int removeCount = ((fieldCount - 3) / 5) - count;
                        fieldCount--;
                        // Removal starts only when the last index is above 2, meaning at least one
                        // condition block follows the three fixed fields.
                        if (fieldCount > 2)
                        {
                            for (int i = 0; i < (removeCount * 5); i++)
                            {
                                RemoveLoadingCondition(fieldCount);
                                fieldCount--;
                            }
                        }
                    }
                }
                else
                {
                    ClearUndoRedoList();
                }
            }

            // Emptied text cannot parse above, so the editor is reset to its original value.
            if (string.CompareOrdinal(LCValue.DisplayText, string.Empty) == 0)
            {
                LCValue.Value = LCValue.OriginalValue;
            }
        }

        // For cargo hold and additional tanks in the grid view, undo, redo operations are disabled.
        // So that clear the undo, redo list, so that the tanks which are deleted can not be used in undo and redo operations of tank dimensions
        private void ClearUndoRedoList()
        {
            GraphicsGlobals.getUndoViewsList().Clear();
            GraphicsGlobals.getRedoViewsList().Clear();
        }

        // Add the LoadCondition entity into the ObservableCollection for the additional hold
        private void AddLCToAdditionalHold(int count)
        {
            int LCNumber = 0;
            // tableNo numbers the holds from 1 in enumeration order and forms the leading digits
            // of each condition Index.
            int tableNo = 1;
            int minCount = 0;
            string key = string.Empty;
            CHLoadCondition condition = null;

            if (cargoTankVM != null)
            {
                foreach (var item in cargoTankVM.CargoTank.CargoHold.AdditionalLoadCases.AdditionalHold)
                {
                    minCount = count;
                    if (item.LoadCondition.Count < count)
                    {
                        while (item.LoadCondition.Count < count)
                        {
                            LCNumber = item.LoadCondition.Count + 1;
                            // The key is built by joining strings, not by adding numbers: hold 2
                            // with condition 3 gives "23" and Index 23, while hold 1 with
                            // condition 10 gives "110".
                            key = tableNo + LCNumber.ToString();
                            condition = new CHLoadCondition();
                            condition.Index = Convert.ToInt32(key);
                            item.LoadCondition.Add(condition);
                        }
                    }
                    else if (item.LoadCondition.Count > minCount)
                    {
                        // loadCount keeps the starting size while minCount counts up to it, so
                        // exactly the surplus items are removed from the end. The view model is
                        // told to drop errors for each index before that item goes.
                        for (int loadCount = item.LoadCondition.Count; loadCount > minCount; minCount++)
                        {
                            cargoTankVM.RemoveErrorsonLCChange(
                                item.LoadCondition.Count - 1,
                                item.HoldID.Value);
                            item.LoadCondition.RemoveAt(item.LoadCondition.Count - 1);
                        }
                    }
                    else if (item.LoadCondition.Count == count)
                    {
                        // When the size already matches, every Index is rewritten with the same
                        // hold-and-condition key scheme.
                        for (int i = 0; i < count; i++)
                        {
                            LCNumber = (i + 1);
                            key = tableNo + LCNumber.ToString();
                            item.LoadCondition[i].Index = Convert.ToInt32(key); 
                        }
                    }

                    tableNo++;
                }
            }
        }

        private void RemoveLoadingCondition(int index)
        {
            var field = AdditionalLCGrid.FieldLayouts[0].Fields[index];
            // Primary fields are never removed, even when the index falls on one.
            if (!field.IsPrimary)
            {
                AdditionalLCGrid.FieldLayouts[0].Fields.RemoveAt(index);
            }
        }

        /// <summary>
        /// Appends the five fields for one condition in a fixed order: a read-only header cell,
        /// then filling level, cargo type, cargo mass and cargo density. Each of the last four is
        /// bound two-way to LoadCondition[conditionNo] with data-error validation. Example:
        /// conditionNo 2 gives the label "Loading Condition 3" and paths such as
        /// "LoadCondition[2].CargoMass.Nvalue".
        /// </summary>
        private void CreateLoadingCondition(int conditionNo)
        {
            // Create Loading condition Number
            var unboundField1 = new UnboundField();
            var fieldSetting1 = new FieldSettings
            {
                LabelClickAction = LabelClickAction.Nothing,
                AllowEdit = false,
                AllowResize = false,
                AllowGroupBy = false
            };

            unboundField1.Label = "Loading Condition " + (conditionNo + 1).ToString();
            fieldSetting1.CellValuePresenterStyle = Grid1.Resources["MColumnAsHeader"] as Style;
            // The field name carries the zero-based number, so each condition's header field gets
            // a distinct name.
            unboundField1.Name = "conditionNo " + conditionNo.ToString();
            unboundField1.Settings = fieldSetting1;
            AdditionalLCGrid.FieldLayouts[0].Fields.Add(unboundField1);

            // Filling Level Attributes
            var unboundField2 = new UnboundField();
            var fieldSetting2 = new FieldSettings
            {
                LabelClickAction = LabelClickAction.Nothing,
                AllowResize = false,
                AllowGroupBy = false
            };
            fieldSetting2.LabelPresenterStyle = Grid1.Resources["CargoPresenter"] as Style;
            fieldSetting2.EditorStyle = Grid1.Resources["FillingLevelComboEditor"] as Style;
            fieldSetting2.CellValuePresenterStyle = Grid1.Resources["SelectAllStyle"] as Style;
            unboundField2.Label = "Filling Level";
            unboundField2.Settings = fieldSetting2;

            var fillingLevelBinding = new Binding()
            {
                Path = new PropertyPath("LoadCondition[" + conditionNo.ToString() + "].FillingLevel.Nvalue"),
                Mode = BindingMode.TwoWay,
                ValidatesOnDataErrors = true
            };
            unboundField2.Binding = fillingLevelBinding;
            AdditionalLCGrid.FieldLayouts[0].Fields.Add(unboundField2);

            // Cargo Type
            var unboundField3 = new UnboundField();
            var fieldSetting3 = new FieldSettings
            {
                LabelClickAction = LabelClickAction.Nothing,
                AllowGroupBy = false
            };
            fieldSetting3.LabelPresenterStyle = Grid1.Resources["CargoPresenter"] as Style;
            fieldSetting3.EditorStyle = Grid1.Resources["CargoTypeComboEditor"] as Style;
            fieldSetting3.CellValuePresenterStyle = Grid1.Resources["SelectAllStyle"] as Style;
            fieldSetting3.AllowResize = false;
            unboundField3.Label = "Cargo Type";
            unboundField3.Settings = fieldSetting3;
            var cargotypeBinding = new Binding()
            {
                Path = new PropertyPath("LoadCondition[" + conditionNo.ToString() + "].CargoType.Nvalue"),
                Mode = BindingMode.TwoWay,
                ValidatesOnDataErrors = true
            };
            unboundField3.Binding = cargotypeBinding;

            AdditionalLCGrid.FieldLayouts[0].Fields.Add(unboundField3);

            // CargoMass
            var unboundField4 = new UnboundField();
            FieldSettings fieldSetting4 = new FieldSettings
            {
                LabelClickAction = LabelClickAction.Nothing,
                EditorStyle = Grid1.Resources["LC"] as Style,
                AllowGroupBy = false
            };
            fieldSetting4.LabelPresenterStyle = Grid1.Resources["CargoPresenter"] as Style;
            fieldSetting4.CellValuePresenterStyle = Grid1.Resources["SelectAllStyle"] as Style;
            fieldSetting4.AllowResize = false;
            unboundField4.Label = "Cargo Mass, M (tonnes)";
            unboundField4.Settings = fieldSetting4;

            var mBinding = new Binding()
            {
                Path = new PropertyPath("LoadCondition[" + conditionNo.ToString() + "].CargoMass.Nvalue"),
                Mode = BindingMode.TwoWay,
                ValidatesOnDataErrors = true
            };
            unboundField4.Binding = mBinding;
            AdditionalLCGrid.FieldLayouts[0].Fields.Add(unboundField4);

            // CargoDensity
            var unboundField5 = new UnboundField();
            FieldSettings fieldSetting5 = new FieldSettings
            {
                LabelClickAction = LabelClickAction.Nothing,
                EditorStyle = Grid1.Resources["LC"] as Style,
                LabelPresenterStyle = Grid1.Resources["CargoPresenter"] as Style,
                CellValuePresenterStyle = Grid1.Resources["SelectAllStyle"] as Style,
                AllowResize = false,
                AllowGroupBy = false
            };
            // The label holds tag markup that MyLabelPresenter_Loaded turns into content through
            // TryParseScript; the field height is fixed at 25.
            unboundField5.Label = "<S>Cargo Density, ρ</S><U>C</U><S> (t/m</S><P>3</P><S>)</S>";
            unboundField5.Height = new FieldLength(25D);
            unboundField5.Settings = fieldSetting5;

            var cargoDensityBinding = new Binding()
            {
                Path = new PropertyPath("LoadCondition[" + conditionNo.ToString() + "].CargoDensity.Nvalue"),
                Mode = BindingMode.TwoWay,
                ValidatesOnDataErrors = true
            };
            unboundField5.Binding = cargoDensityBinding;
            AdditionalLCGrid.FieldLayouts[0].Fields.Add(unboundField5);

            // Forces a layout pass so the new fields show at once.
            AdditionalLCGrid.UpdateLayout();
        }

        private void CsrsXamDataGrid_ExecutedCommand(object sender, ExecutedCommandEventArgs e)
        {
            CsrsXamDataGrid grid = sender as CsrsXamDataGrid;
            // Every command on either grid clears the undo and redo view lists, before the sender
            // is even checked.
            GraphicsGlobals.getUndoViewsList().Clear(); GraphicsGlobals.getRedoViewsList().Clear();
            if (grid == null)
            {
                return;
            }

            // If there are any cells that are not editable, don't navigate to it.
            if (e.Command == DataPresenterCommands.CellNextByTab &&
                grid.ActiveCell.Field.Settings.AllowEdit == false)
            {
                // Running the same tab command again moves past a cell whose field does not allow
                // editing.
                grid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
            }

            if (e.Command == DataPresenterCommands.CellPreviousByTab &&
                grid.ActiveCell.Field.Settings.AllowEdit == false)
            {
                grid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
            }

            if (grid.RecordManager.Current.DataPresenter.ActiveRecord != null)
            {
                // Check to see if the whole row is selected.  If so, clear the values
                int conditionForCopy = grid.RecordManager.Current.DataPresenter.ActiveRecord.Index;
                // On paste, rule-defined rows are walked in order from the active row. Each row
                // whose RowIndex matches the running counter has its values cleared unless it is
                // read-only, and the counter then advances, so only a consecutive run of rows
                // starting at the active one is reached.
                if (conditionForCopy >= 0 && e.Command.Name.Equals("Paste"))
                {
                    if (cargoTankVM.CargoTank.CargoHold.RuleDefine != null)
                    {
                        foreach (var ruleDefine in cargoTankVM.CargoTank.CargoHold.RuleDefine)
                        {
                            if (ruleDefine.RowIndex == conditionForCopy)
                            {
                                if (!cargoTankVM.CargoTank.CargoHold.RuleDefine.ElementAt(conditionForCopy).IsReadOnly.Value)
                                {
                                    ruleDefine.FillingLevel.Value = null;
                                    ruleDefine.CargoMass.Value = null;
                                    ruleDefine.CargoDensity.Value = null;
                                }

                                conditionForCopy++;
                            }
                        }
                    }
                }
            }
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // While a drop-down is open the wheel event is left unhandled, so the drop-down list
            // scrolls instead.
            if (m_dropOpened)
            {
                return;
            }

            var scroll = (ScrollViewer)sender;
            // The wheel delta is subtracted from the offset, so one notch down reporting -120
            // moves the view 120 units further down. Marking the event handled stops inner
            // controls from scrolling as well.
            scroll.ScrollToVerticalOffset(scroll.VerticalOffset - e.Delta);
            e.Handled = true;
        }
        /// <summary>
        /// Runs when the subscribed event is published. Unlike the click-to-clear path, it does not
        /// refresh the cargo tank view.
        /// </summary>
        private void CargoTankGUIEventEventHanlder(bool isGraphicsCleared)
        {
            ClearSelection(RuleDefineLCGrid);
            ClearSelection(AdditionalLCGrid);
            LoadsContext.GraphicsManager.ClearPreference();
            LoadsContext.GraphicsManager.ClearSelection();
        }

        private void ClearSelection(CsrsXamDataGrid dataGrid)
        {
            // Dropping the active record first keeps the click handler from picking up a stale
            // index from this grid.
            dataGrid.ActiveRecord = null;
            dataGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        private void XamComboEditor_DropDownOpened_DHOTwo(object sender, RoutedEventArgs e)
        {
            var comboEditor = sender as XamComboEditor;
            // The flag is only raised here; the closed handler is what lowers it.
            if (comboEditor.IsDropDownOpen)
            {
                m_dropOpened = comboEditor.IsDropDownOpen;
            }
        }

        private void XamComboEditor_DropDownClosed_DHOTwo(object sender, RoutedEventArgs e)
        {
            var comboEditor = sender as XamComboEditor;
            m_dropOpened = comboEditor.IsDropDownOpen;
        }

        private void MyLabelPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            var labelPres = sender as LabelPresenter;
            // Null content becomes an empty string, and when parsing fails the label keeps its
            // original content.
            var htmltext = labelPres.Content != null ? labelPres.Content.ToString() : string.Empty;
            object parsedContent = null;
            var success = CsrsFrameworkHelper.TryParseScript(htmltext, out parsedContent);
            if (success)
            {
                labelPres.Content = parsedContent;
            }
        }
    }
}
