using Csrs.BasicDataModule.ViewModels;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Infragistics.Windows.Controls.Events;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;


namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Bulkhead information view
    /// </summary>
    public partial class BulkheadInformation : BaseView
    {
        /// <summary>
        /// Width of the BulkheadInfo
        /// </summary>
        public double m_dgwidth = 0.0;

        /// <summary>
        /// BulkheadInformation View Model
        /// </summary>
        private BulkheadInformationViewModel bulkheadVM;

        /// <summary>
        /// BulkheadFrameTable View Model
        /// </summary>
        private BulkHeadFrameTableViewModel bulkheadFrameVM;

        /// <summary>
        /// This variable is used to subscribe the static or non-dynamic BulkHead Information
        /// Graphics clearing event raised from outside of this view
        /// </summary>
        private BasicDataBHDInfoGUIEvents m_isGraphicsCleared;

        /// <summary>
        /// Instance of IEventAggregator
        /// </summary>
        private IEventAggregator m_eventAggregator;

        /// <summary>
        /// Heigh Above base constant
        /// </summary>
        private const string m_heightAboveBase = "HeightAboveBase";

        /// <summary>
        /// Stringer Visible constant
        /// </summary>
        private const string m_stringerVisible = "IsStringerVisible";

        /// <summary>
        /// Connection Length constant
        /// </summary>
        private const string m_connLength = "ConnLength";

        /// <summary>
        /// Load breadth constant
        /// </summary>
        private const string m_loadBreadth = "LoadBreadth";

        /// <summary>
        /// Direction constant
        /// </summary>
        private const string m_direction = "Direction";
        
        /// <summary>
        /// Constructor
        /// </summary>
        public BulkheadInformation()
        {

            // Both casts run before any data context is assigned, so both fields start null;
            // Initialize sets the bulkhead view model again.
            this.bulkheadFrameVM = this.DataContext as BulkHeadFrameTableViewModel;

            this.bulkheadVM = this.DataContext as BulkheadInformationViewModel;

            this.m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();
        }

        /// <summary>
        /// Get or Set Bulkhead Information View Model
        /// </summary>
        [Dependency("BulkheadInformationViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;

                // The view model is published once in application resources under a fixed key; a
                // second view finds the key present and does not replace it. Unloaded removes the
                // key again.
                if (!Application.Current.Resources.Contains("BulkheadViewModel"))
                {
                    Application.Current.Resources.Add("BulkheadViewModel", this.DataContext);
                }

                // Runs on every injection, so the direction column and stringer visibility follow
                // the newly assigned data context.
                this.StringerGeneration();
            }
        }

        /// <summary>
        /// Event handler for when a new input is made on the Basic Data Module: Bulkhead Information
        /// </summary>
        /// <param name="sender">Any object triggers this method from an action.</param>
        /// <param name="e">The arguments of the Numeric Editor.</param>
        private void text_ValueChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
        }

        /// <summary>
        ///  Picture size Changed event handler
        /// </summary>
        /// <param name="sender">Object triggered the event</param>
        /// <param name="e">Rounted Event Arguments</param>
        private void _stackPanel_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Generates stringers on Bulkhead informations basic data grid.
        /// </summary>
        /// <param name="stringerCount">Count of highest number of stringers towards which Height above base field visibility is to be set</param>
        private void GenerateStringers(int stringerCount)
        {
            UnboundField stringerField;
            Field getWidthOfStringer;
            FieldSettings setStringerStyle;
            int unboundWidth = 5;
            int fieldWidthBasicDataBHADim = 65;

            stringerField = new UnboundField();
            setStringerStyle = new FieldSettings();
            setStringerStyle.LabelPresenterStyle = this.Grid1.Resources["StringerLabelStyle"] as Style;
            setStringerStyle.CellValuePresenterStyle = this.Grid1.Resources["StringerCellStyle"] as Style;
            setStringerStyle.LabelClickAction = Infragistics.Windows.DataPresenter.LabelClickAction.Nothing;
            setStringerStyle.CellClickAction = Infragistics.Windows.DataPresenter.CellClickAction.EnterEditModeIfAllowed;
            setStringerStyle.AllowResize = false;
            setStringerStyle.AllowEdit = false;
            setStringerStyle.AllowGroupBy = false;

            // Labels are numbered from one, so index 0 gives "Stringer 1".
            stringerField.Label = "Stringer " + (stringerCount + 1);
            stringerField.Settings = setStringerStyle;
            stringerField.Width = new FieldLength(fieldWidthBasicDataBHADim);
            stringerField.Height = new FieldLength(20);

            this.DGBulkInfoDHOT.FieldLayouts[0].Fields.Add(stringerField);

            //Unbound Field for Height above base
            UnboundField heightAboveBase = new UnboundField();
            heightAboveBase.Format = "-nnnnnnnnnn";
            // The height field's data type is taken from an int local, so it is typed as int.
            heightAboveBase.DataType = unboundWidth.GetType();
            setStringerStyle = new FieldSettings();
            setStringerStyle.EditAsType = typeof(int);
            setStringerStyle.EditorStyle = new Style(typeof(XamNumericEditor), this.Grid1.Resources["NumericEditorstyle"] as Style);
            setStringerStyle.LabelPresenterStyle = this.Grid1.Resources["LabelPresenterBHRow"] as Style;
            setStringerStyle.CellValuePresenterStyle = new Style(typeof(CellValuePresenter), this.Grid1.Resources["SelectAllStyle"] as Style);
            setStringerStyle.CellClickAction = CellClickAction.EnterEditModeIfAllowed;
            setStringerStyle.CellMinHeight = 20;
            setStringerStyle.AllowResize = false;
            setStringerStyle.AllowGroupBy = false;
            setStringerStyle.LabelClickAction = LabelClickAction.Nothing;
            heightAboveBase.Label = this.bulkheadVM.GetLocalizeAttributeDescriptionStringer("Height");

            // Binds to the stringer at this index; for index 2 the path is
            // "Stringer[2].HeightAboveBase.Nvalue".
            Binding qna = new Binding("Stringer[" + stringerCount + "].HeightAboveBase.Nvalue");
            qna.Mode = BindingMode.TwoWay;

            heightAboveBase.Binding = qna;
            heightAboveBase.Width = new FieldLength(fieldWidthBasicDataBHADim);
            heightAboveBase.Height = new FieldLength(20);
            heightAboveBase.Settings = setStringerStyle;

            DataTrigger sampleDatatrigger = new DataTrigger();
            // The cell is enabled only while that stringer reports "Visible".
            Binding bind = new Binding("DataItem.Stringer[" + stringerCount + "].IsStringerVisible");
            bind.Mode = BindingMode.TwoWay;
            sampleDatatrigger.Binding = bind;
            sampleDatatrigger.Value = "Visible";
            sampleDatatrigger.Setters.Add(new Setter(UIElement.IsEnabledProperty, true));
            setStringerStyle.CellValuePresenterStyle.Triggers.Add(sampleDatatrigger);

            DataTrigger sampleDatatrigger1 = new DataTrigger();
            Binding bind1 = new Binding("DataItem.Stringer[" + stringerCount + "].IsStringerVisible");
            bind1.Mode = BindingMode.TwoWay;
            sampleDatatrigger1.Binding = bind1;
            sampleDatatrigger1.Value = "Visible";
            sampleDatatrigger1.Setters.Add(new Setter(UIElement.IsEnabledProperty, true));
            sampleDatatrigger1.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Visible));
            // The editor style receives the same trigger as the cell style; the second trigger
            // built above is not added to any style.
            setStringerStyle.EditorStyle.Triggers.Add(sampleDatatrigger);
            this.DGBulkInfoDHOT.FieldLayouts[0].Fields.Add(heightAboveBase);

            BulkheadInformationViewModel viewModel = this.DataContext as BulkheadInformationViewModel;
        }

        /// <summary>
        /// Removes stringers on Bulkhead informations basic data grid.
        /// </summary>
        /// <param name="i">count of the stringer to be removed</param>
        private void RemoveStringers(int i)
        {
            // The argument is a field position in the tanker layout, not a stringer number.
            this.DGBulkInfoDHOT.FieldLayouts[0].Fields.RemoveAt(i);
        }

        /// <summary>
        /// Sets the scroll when viewer is resized.
        /// </summary>
        /// <param name="sender">Object triggering the event.</param>
        /// <param name="e">Size Changed events.</param>
        private void viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
        }

        /// <summary>
        /// Handles Loaded event of a  Base view.
        /// </summary>
        /// <param name="sender">Object triggered the event.</param>
        /// <param name="e">Routed Event arguments.</param>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            this.StringerGeneration();

            this.DGBulkInformation.Focus();

            this.DGBulkInfoDHOT.Focus();
        }

        /// <summary>
        /// Initializes the Graphics for the Bulkhead Information Graphics when the module is launched for study open scenario
        /// </summary>
        public void Initialize()
        {
            Stopwatch basicDataWatch = new Stopwatch();
            basicDataWatch.Start();
            this._BCScroll.ScrollToTop();
            this._DhotScroll.ScrollToTop();
            GraphicsRegionViewModel graphicsRegionViewModel = BasicdataConstants.GetGraphicsRegionViewModel();
            graphicsRegionViewModel.ScreenSelected = "BulkheadInformation";

            // The sketcher draws the bulkheads of the rows: the bulk carrier rows, or the
            // tanker rows with their stringers.
            if (GraphicsRegionViewModel.FrameSketcher != null)
            {
                GraphicsRegionViewModel.FrameSketcher.ReSet();
                if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                {
                    GraphicsRegionViewModel.FrameSketcher.GetBulkHeadDHOTInfo(BulkheadInformationModel.Instance.BhdDHOTInfoColl);
                }
                else
                {
                    GraphicsRegionViewModel.FrameSketcher.GetBulkHeadInfo(BulkheadInformationModel.Instance.BHDInfoColl);
                }
                GraphicsRegionViewModel.FrameSketcher.RefreshBHDProfile();
                BulkHeadFrameTableView._drawBHDs = "none";
            }
            BulkheadInformationViewModel.m_pageLoadFlag = true;
            this.bulkheadVM = (BulkheadInformationViewModel)this.DataContext;
            this.StringerGeneration();
            this.m_isGraphicsCleared = this.m_eventAggregator.GetEvent<BasicDataBHDInfoGUIEvents>();
            // Unsubscribing before subscribing keeps one subscription when Initialize runs again
            // on each study open; without it the handler would run once per earlier call.
            this.m_isGraphicsCleared.Unsubscribe(this.BasicDataBHDInfoGUIEventHanlder);
            this.m_isGraphicsCleared.Subscribe(this.BasicDataBHDInfoGUIEventHanlder);
            basicDataWatch.Stop();
            // Example log line: "Basic Data BHD Information Graphics Loading time -
            // 00:00:00.4210000".
            string stopWatch = string.Format("{0} time - {1}", "Basic Data BHD Information Graphics Loading", basicDataWatch.Elapsed);
            Csrs.Common.CsrsFrameworkHelper.Log(stopWatch, EnumCategory.Performance, EnumPriority.Low);

        }

        /// <summary>
        /// Receives an event aggregator to decide whether to clear the Bulkhead Information graphics or not.
        /// </summary>
        /// <param name="isGraphicsCleared">bool indicating whether thr graphics need to cleared or not</param>
        private void BasicDataBHDInfoGUIEventHanlder(bool isGraphicsCleared)
        {
            // A false argument does nothing; true removes the text boxes from the grid that
            // matches the ship type.
            if (isGraphicsCleared)
            {
                if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier ||
                Csrs.Common.AppContext.Current.ShipType == ShipType.NonSelfPropelled)
                {
                    GraphicsRegionViewModel.FrameSketcher?.ClearBHDSelection();
                }
                else
                {
                    GraphicsRegionViewModel.FrameSketcher?.ClearBHDSelection();
                }
            }
        }

        /// <summary>
        /// Handles BaseVeiw unloaded event
        /// </summary>
        /// <param name="sender">Object on which unloaded event is being called</param>
        /// <param name="e">Routed events</param>
        private void BaseView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing the shared key lets the next instance of this view register its own view
            // model.
            Application.Current.Resources.Remove("BulkheadViewModel");
            GraphicsRegionViewModel.FrameSketcher?.ClearBHDSelection();
            GraphicsRegionViewModel.FrameSketcher?.ClearBHDSelection();

        }

        /// <summary>
        /// Handles loaded event on Bulkhead information grid in basic data module
        /// </summary>
        /// <param name="sender">Object which raised the Loaded event on bulkhead information grid</param>
        /// <param name="e">Event attributes of the Object</param>
        private void DGBulkInformation_Loaded(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Generate direction column
        /// </summary>
        private void GenerateDirection()
        {
            UnboundField dir = new UnboundField();
            FieldSettings set = new FieldSettings();
            set.LabelClickAction = Infragistics.Windows.DataPresenter.LabelClickAction.Nothing;
            set.CellMinHeight = 20;
            set.AllowResize = false;
            set.AllowGroupBy = false;
            set.LabelPresenterStyle = this.Grid1.Resources["LabelPresenterBHRow"] as Style;
            set.EditorStyle = this.Grid1.Resources["DirectionComboEditor"] as Style;
            set.CellValuePresenterStyle = this.Grid1.Resources["CellValueStyleDirecNStringer"] as Style;
            dir.Label = this.bulkheadVM.GetLocalizeAttributeDescriptionStringer(m_direction);
            dir.Width = new FieldLength(115);
            dir.Height = new FieldLength(20);
            Binding binding = new Binding("Direction.Value");
            binding.Mode = BindingMode.TwoWay;
            dir.Binding = binding;
            dir.Settings = set;

            this.DGBulkInfoDHOT.FieldLayouts[0].Fields.Add(dir);
        }

        /// <summary>
        /// CsrsXamDataGrid handler
        /// </summary>
        /// <param name="sender">Event raised control</param>
        /// <param name="e">Event arguments</param>
        private void CsrsXamDataGrid_ExecutedCommand(object sender, Infragistics.Windows.Controls.Events.ExecutedCommandEventArgs e)
        {
            XamDataGrid xamDataGrid = sender as XamDataGrid;

            if (xamDataGrid == null)
            {
                return;
            }
            // Read-only cells are skipped on Tab by running the same command again, which repeats
            // until an editable cell is reached.
            if (e.Command == DataPresenterCommands.CellNextByTab)
            {
                // ActiveCell is read without a null check, so this relies on a cell being active
                // when Tab navigation runs.
                if (xamDataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    xamDataGrid.ExecuteCommand(DataPresenterCommands.CellNextByTab);
                }
            }
            if (e.Command == DataPresenterCommands.CellPreviousByTab)
            {
                if (xamDataGrid.ActiveCell.Field.Settings.AllowEdit == false)
                {
                    xamDataGrid.ExecuteCommand(DataPresenterCommands.CellPreviousByTab);
                }
            }
        }

        /// <summary>
        /// Generates stringers on Bulkhead informations basic data grid.
        /// </summary>
        private void StringerGeneration()
        {
            if (this.bulkheadVM != null)
            {
                EnumNoOfStringers maxValueStringers = EnumNoOfStringers.Zero;
                int stringerIndex = 0;

                // Counts fields already in the tanker grid's layout; the value is not read again
                // in this method.
                int count = this.DGBulkInfoDHOT.FieldLayouts[0].Fields.Count() - 2;

                if ((this.DataContext as BulkheadInformationViewModel).BulkheadinformationModel.BhdDHOTInfoColl.Count > 0)
                {
                    // Max over a nullable value would skip nulls, but the Any check keeps the
                    // .Value call from running when every count is null.
                    if ((this.DataContext as BulkheadInformationViewModel).BulkheadinformationModel.BhdDHOTInfoColl.Any(p => p.StringerCount.Value != null))
                    {
                        maxValueStringers = (this.DataContext as BulkheadInformationViewModel).BulkheadinformationModel.BhdDHOTInfoColl.Max(p => p.StringerCount.Value).Value;
                    }

                    // The stringer enum is turned into a number; stringerIndex stays 0 when the
                    // tanker collection is empty or no record has a stringer count, so the check
                    // further down treats the grid as having no stringers.
                    stringerIndex = Convert.ToInt16(maxValueStringers);
                }

                // The direction column is added only while the layout holds exactly four fields,
                // so calling this method again from the setter, Loaded and Initialize adds it at
                // most once.
                if ((this.DGBulkInfoDHOT.FieldLayouts[0].Fields.Count() == 4))
                {
                    this.GenerateDirection();
                }

                // With five fields the fifth, at index 4, is the direction column just added; it
                // is collapsed when no tanker record has stringers and is never made visible again
                // here.
                if ((this.DGBulkInfoDHOT.FieldLayouts[0].Fields.Count() == 5) && (stringerIndex == 0))
                {
                    this.DGBulkInfoDHOT.FieldLayouts[0].Fields[4].Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Revert back to original graphics data
        /// </summary>
        /// <param name="p_ActiveGrid">BulkHeadInformation grid or BulkHeadInformationDHOT grid</param>
        private void ClearBHDCollection(CsrsXamDataGrid p_ActiveGrid)
        {
            // The active record is deactivated only when its index lies inside the record
            // collection.
            if (p_ActiveGrid.ActiveRecordIndex >= 0 && p_ActiveGrid.Records.Count > p_ActiveGrid.ActiveRecordIndex &&
                p_ActiveGrid.Records[p_ActiveGrid.ActiveRecordIndex] != null)
            {
                p_ActiveGrid.Records[p_ActiveGrid.ActiveRecordIndex].IsActive = false;

                p_ActiveGrid.Records[p_ActiveGrid.ActiveRecordIndex].IsSelected = false;
            }

            p_ActiveGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
            GraphicsRegionViewModel.FrameSketcher?.ClearBhdHighlition();
            // -1 marks that no earlier value is held after the graphics are reset.
            BulkheadInformationViewModel._previousValue = -1;
        }

        /// <summary>
        /// Load the tool tip depends on type of BHD for Load Breadth
        /// </summary>
        /// <param name="breadth">unBoundField for Load Breadth</param>
        private void LoadTooltipBreadth(UnboundField breadth)
        {
            Uri uri = null;
            Image imageControl = new Image();
            // Only longitudinally framed and two-longitudinal bulkheads get an image tooltip;
            // other frame types leave the tooltip unchanged.
            if (BulkheadInformationModel.Instance.BHDFrameType.Value == BHDFrameType.LongitudinallyFramed)
            {
                uri = new Uri("pack://application:,,,/Csrs.BasicDataModule;component/Csrs.Images/CSRS_Tooltip_BasicData_BulkheadInfo_CLBHDBreadth.png", UriKind.RelativeOrAbsolute);
                imageControl.Width = 320;
                imageControl.Height = 240;
                imageControl.Source = new BitmapImage(uri);

                breadth.ToolTip = imageControl;
            }
            else if (BulkheadInformationModel.Instance.BHDFrameType.Value == BHDFrameType.TwoLongitIcon)
            {
                uri = new Uri("pack://application:,,,/Csrs.BasicDataModule;component/Csrs.Images/CSRS_Tooltip_BasicData_BulkheadInfo_TwoLongBHDBreadth.png", UriKind.RelativeOrAbsolute);
                imageControl.Width = 320;
                imageControl.Height = 240;
                imageControl.Source = new BitmapImage(uri);

                breadth.ToolTip = imageControl;
            }
        }

        /// <summary>
        /// Stringer Value change handler
        /// </summary>
        /// <param name="sender">Event raised control</param>
        /// <param name="e">Event arguments</param>
        private void Stringer_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<Object> e)
        {
            XamComboEditor octobox = sender as XamComboEditor;
            int i = 0;
            // The editor's display text is parsed rather than its value, so a count shown as its
            // enum name parses to 0.
            int.TryParse(((XamComboEditor)sender).DisplayValue.ToString(), out i);
            // Counts up to five regenerate the stringer layout; a larger count is rolled back to
            // the previous value of the active tanker record. A display value that does not parse
            // leaves i at 0 and takes the first branch.
            if (i <= 5)
            {
                this.StringerGeneration();
            }
            else
            {
                (this.DataContext as BulkheadInformationViewModel).BulkheadinformationModel.BhdDHOTInfoColl[this.DGBulkInfoDHOT.ActiveRecordIndex].StringerCount.Value =
                    (this.DataContext as BulkheadInformationViewModel).BulkheadinformationModel.BhdDHOTInfoColl[this.DGBulkInfoDHOT.ActiveRecordIndex].StringerCount.OldValue;
            }
        }

        /// <summary>
        /// Handler for combobox open
        /// </summary>
        /// <param name="sender">Event raised control</param>
        /// <param name="e">Event arguments</param>
        void XamComboEditor_DropDownOpened_BC(object sender, RoutedEventArgs e)
        {
            ////If page is not loaded completely and if this event is raised, just do nothing
            if (BulkheadInformationViewModel.m_pageLoadFlag == true)
            {
                // Uses the data item index, not the visible row position, so sorting the grid does
                // not change which bulkhead is picked.
                int index = this.DGBulkInformation.ActiveCell.Record.DataItemIndex;
                Csrs.DataModel.Entities.BulkheadInformation value = BulkheadInformationModel.Instance.BHDInfoColl[index];
                ObservableCollection<object> listOfRecordsToTurnActive = new ObservableCollection<object>();
                listOfRecordsToTurnActive.Add(value);

                if ((Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier) ||
                    (Csrs.Common.AppContext.Current.ShipType == ShipType.NonSelfPropelled) ||
                    (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT))
                {
                    // Centreline records are passed as the first argument and null for the tanker
                    // list; the second drop-down handler does the reverse.
                    GraphicsRegionViewModel.FrameSketcher?.BHDHighlighting(listOfRecordsToTurnActive);
                }
            }
        }

        /// <summary>
        /// Handler for combobox open
        /// </summary>
        /// <param name="sender">Event raised control</param>
        /// <param name="e">Event arguments</param>
        void XamComboEditor_DropDownOpened_DHOTwo(object sender, RoutedEventArgs e)
        {
            ////If page is not loaded completely and if this event is raised, just do nothing
            if (BulkheadInformationViewModel.m_pageLoadFlag == true)
            {
                int index = this.DGBulkInfoDHOT.ActiveCell.Record.DataItemIndex;
                BHDInformationDHOT value = BulkheadInformationModel.Instance.BhdDHOTInfoColl[index];
                ObservableCollection<object> listOfRecordsToTurnActive = new ObservableCollection<object>();
                listOfRecordsToTurnActive.Add(value);
                if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                {
                    GraphicsRegionViewModel.FrameSketcher?.BHDHighlighting(null, listOfRecordsToTurnActive);
                }
            }
        }

        /// <summary>
        /// Scroll event to display the graphics on last scroll position.
        /// Frame length
        /// </summary>
        /// <param name="sender">Object triggered the event.</param>
        /// <param name="e">Rounted Event Arguments.</param>
        private void _BCScroll_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GraphicsRegionViewModel.FrameSketcher?.ClearBHDSelection();
        }

        /// <summary>
        /// Scroll event to display the graphics on last scroll position.
        /// DHOT
        /// </summary>
        /// <param name="sender">Object triggered the event.</param>
        /// <param name="e">Rounted Event Arguments.</param>
        private void _DHOTScroll_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            GraphicsRegionViewModel.FrameSketcher?.ClearBHDSelection();
        }

        private void HandleValueChangedRollback(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Loaded the label with italic style when ever the page is loaded. to Overwrite Content's Italic Text.
        /// </summary>
        /// <param name="sender">Event Raised control(LabelPresenter)</param>
        /// <param name="e">Eventargs(Routed event)</param>
        private void MyLabelPresenter_Loaded(object sender, RoutedEventArgs e)
        {
            LabelPresenter lab = sender as LabelPresenter;
            string conValue;

            if (lab.Content != null)
            {
                // A label that already holds a TextBlock is replaced too, so the heading is
                // rebuilt on every load rather than only the first.
                if (lab.Content.ToString() == "Depth of Corrugation, d (mm)" ||
                    lab.Content.ToString() == "System.Windows.Controls.TextBlock")
                {
                    // Every rule version except Version990 shows the subscripted form of the
                    // corrugation depth label.
                    if (this.bulkheadVM.SelectedRuleVersion !=
                        EnumRuleVersions.Version990)
                    {
                        lab.Content = "<S>Depth of Corrugation, d</S><U " + "FontSize=8>cg</U><S> (mm)</S>";
                    }
                    else
                    {
                        lab.Content = "Depth of Corrugation, d (mm)";
                    }
                }

                conValue = lab.Content.ToString();
            }
            else
            {
                // An empty label is still passed to the tag parser, which changes the label only
                // when parsing succeeds.
                conValue = string.Empty;
            }

            object fmtObj = null;

            // Tagged text such as "<S>…</S><U FontSize=8>cg</U>" is replaced by the formatted
            // object the parser returns.
            if (Csrs.Common.CsrsFrameworkHelper.TryParseScript(conValue, out fmtObj))
            {
                lab.Content = fmtObj;
            }
        }
    }
}
