#region Using Directives

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

#endregion

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// Class containing logic to add functionality of View Model DefineTransSection.xaml.
    /// </summary>
    public partial class DefineTransSectionViewModel : BaseViewModel
    {
        #region Family of constructors

        /// <summary>
        /// Key built from the identifier and version of the active model.
        /// </summary>
        private string modelBasedRemKey = string.Concat(CaseData.GetCaseData.FEDataModel?.ModelId.Value.ToString(),
                                                       CaseData.GetCaseData.FEDataModel?.ModelName.Value);

        /// <summary>
        /// Initializes a new instance of the DefineTransSectionViewModel class.
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        public DefineTransSectionViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            #region Instance variable initialization

            // The maximum volume starts at zero for each new instance.
            this.m_Vmax = 0;
            m_SocketService = socketServices;
            m_dialogService = dialogService;
            m_eventAggregator = eventAggregator;
            // Subscribing makes the socket service hold a reference to this instance through the
            // handler. The instance stays reachable for as long as the service lives, unless the
            // handler is removed.
            m_SocketService.MessageReceived += socketServices_MessageReceived;
            // Errors from the socket service are routed to this instance by the same subscription
            // rule as messages.
            m_SocketService.ErrorDetected += m_SocketService_ErrorDetected;
            // Created outside the try block, so the loaded handler is bound even when the setup
            // below fails.
            this.LoadedCommand = new DelegateCommand(DefineTransSecionView_Loaded);
            // A fresh tank detection model is made for every instance, before any shape or tank
            // setup reads it.
            this.m_tankDefintion = new TankDetectionModel();
            // When the shape definitions are null or empty, a default shape definition model is
            // created. This ensures the setup steps below start from an existing model.
            if (this.ShapeDefinitions == null || this.ShapeDefinitions.Count == 0)
            {
                this.NewShapeDefinitionModel();
            }

            // The tank definition collection is keyed by the active model id. An empty collection
            // is stored when none exists yet, so after this block the entry for the active model
            // is not null.
            if (TankDataFe == null)
            {
                TankDetectionModel.Instance.DTSTankData[ActiveModelId] = new DTSTankDataCollection();
            }

            #endregion
            // Any exception from these setup steps is swallowed and ClearValues is called instead,
            // so the view model is still built. Commands assigned by a step after the failing one
            // stay null.
            try
            {
                // Runs first among the setup steps. If it throws, none of the later combo box,
                // event, shell, code page, view or tank definition setup runs.
                this.DeclearCommands();
                this.InitalizeComboBoxes();
                this.InitilizeMCClockwiseEvents();
                this.InitilizeShellGuidCommand();
                this.InitalizeCodePageCommand();
                this.IntializeViewCommands();
                this.IntializeTankDefinitionCommands();
            }
            catch (Exception)
            {
                this.ClearValues();
            }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets LoadedCommand.
        /// </summary>
        public DelegateCommand LoadedCommand
        {
            // Commands are read by bindings but assigned only inside this class.
            get;
            private set;
        }

        /// <summary>
        /// Gets ClosedCommand.
        /// </summary>
        public DelegateCommand ClosedCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets DemoPatternCommand Command.
        /// </summary>
        public DelegateCommand DemoPatternCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets AddShapeCommand Command.
        /// </summary>
        public DelegateCommand AddShapeCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets RowSelectCommand Command.
        /// </summary>
        public DelegateCommand<CellActivatedEventArgs> RowSelectCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets TDCellUpdateCommand Command.
        /// </summary>
        public DelegateCommand<CellUpdatedEventArgs> TDCellUpdateCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets DeleteShapeCommand Command.
        /// </summary>
        public DelegateCommand<object> DeleteShapeCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets RFNChangedCommand Command.
        /// </summary>
        public DelegateCommand RFNChangedCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets DummyCommand Command.
        /// </summary>
        public DelegateCommand DummyCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets ShapeSelectionChangedCommand Command.
        /// </summary>
        public DelegateCommand<System.Windows.Controls.SelectionChangedEventArgs> ShapeSelectionChangedCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets TankDefinition Add Command.
        /// </summary>
        public DelegateCommand AddTDCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets TankDefinition Delete Command.
        /// </summary>
        public DelegateCommand DeleteTDCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets RFNChangedOnKeyPressCommand Command.
        /// </summary>
        public DelegateCommand<object> RFNChangedOnKeyPressCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets TDEditModeStartingCommand Command.
        /// </summary>
        public DelegateCommand<Infragistics.Windows.DataPresenter.Events.EditModeStartingEventArgs> TDEditModeStartingCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Event for Tab Command
        /// </summary>
        public DelegateCommand TabChangedCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets CellUpdateCommand  Command.
        /// </summary>
        public DelegateCommand<CellUpdatedEventArgs> CellUpdateCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets TDInserterd Command.
        /// </summary>
        public DelegateCommand TDInserterd
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets CombineCommand Command.
        /// </summary>
        public DelegateCommand CombineCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets ClosingCommand Command.
        /// </summary>
        public DelegateCommand ClosingCommand
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets ShellChangedCommand Command.
        /// </summary>
        public DelegateCommand ShellChangedCommand
        {
            get;
            private set;
        }

        #endregion

        #region Property and Data members

        /// <summary>
        /// Represents the Index of Selected ShapeDefinition in Shape Defintions.
        /// </summary>
        private int m_ShapeDefinitionSelectedIndex = -1;

        /// <summary>
        /// Represents the Index of Selected Tank Definition in Tank Defintions.
        /// </summary>
        private int m_TDSelectedIndex = -1;

        /// <summary>
        /// Stores the ActiveTank details.
        /// </summary>
        private TankDefinition m_ActiveTank;

        /// <summary>
        /// Stores the tank defintion properties.
        /// </summary>
        private TankDetectionModel m_tankDefintion;

        /// <summary>
        /// Stores reference to the ISocketServices interface.
        /// </summary>
        private ISocketServices m_SocketService;

        /// <summary>
        /// PickNode click event count
        /// </summary>
        private int m_pickNodesClick = 1;

        /// <summary>
        /// Stores Reference Frame Number previously selected in dropdown.
        /// </summary>
        private int m_previousRFN = -1;

        /// <summary>
        /// Active Model Id
        /// </summary>
        private int m_ActiveModelId;

        /// <summary>
        /// Stores the index of Shell from the observable Collection of tank Definition.
        /// </summary>
        private int m_ShellIndex = -1;

        /// <summary>
        /// Stores ShapeDefinitions.
        /// </summary>
        private ShapeDefinitionModel m_ShapeDefinitionModel;

        /// <summary>
        /// Stores Selected ShapeDefinition.
        /// </summary>
        private ShapeDefinition m_SelectedShapeDefinition;

        /// <summary>
        /// Stores the Entered character.
        /// </summary>
        private string m_EnteredText;

        /// <summary>
        /// Store the boolean condition for View Actions.
        /// </summary>
        private bool m_ActionActive;

        /// <summary>
        /// Stores bool indicating whether it is first call.
        /// </summary>
        private bool m_IsFirstRun;

        /// <summary>
        /// Stores selected shape points.
        /// </summary>
        private ObservableCollection<object> m_SelectedShapePoints;

        /// <summary>
        /// Stores the index of selected shape points.
        /// </summary>
        private int m_SelectedShapePointIndex;

        /// <summary>
        /// Stores current active shape point.
        /// </summary>
        private object m_ActiveShapePoint;

        /// <summary>
        /// Stores the details of current counter
        /// </summary>
        private int m_DeleteThisCounter;

        /// <summary>
        /// Stores the YZPoint of added point.
        /// </summary>
        private YZPoint m_TempPoint;

        /// <summary>
        /// Property for shell source
        /// </summary>
        private ObservableCollectionExtention<ShapeDefinition> m_ShellSource = new ObservableCollectionExtention<ShapeDefinition>();

        /// <summary>
        /// Stores whether grid is Active
        /// </summary>
        private bool m_IsGridActive;

        /// <summary>
        /// Stores Minimum Xloc value.
        /// </summary>
        private double m_Xmin;

        /// <summary>
        /// Stores Maximum Xloc value.
        /// </summary>
        private double m_Xmax;

        /// <summary>
        /// Stores Maximum Frame Location value.
        /// </summary>
        private FrameLocation m_MaxFrame;

        /// <summary>
        /// Stores Minimum Frame Location Value.
        /// </summary>
        private FrameLocation m_MinFrame;

        /// <summary>
        /// Stores content for textblock showing instructions for Pick Node.
        /// </summary>
        private string m_PickNodesContent;

        /// <summary>
        /// Stores current Xloc for pick nodes.
        /// </summary>
        private double m_CurrentXloc = 0;

        /// <summary>
        /// Stores the selected item of tank definition.
        /// </summary>
        private DTSTankData m_TDActiveItem;

        /// <summary>
        /// Stores selected shape index.
        /// </summary>
        private int m_selectedShapeIndex = -1;

        /// <summary>
        /// Stores selected YZ point index.
        /// </summary>
        private int m_selectedYZPointIndex = -1;

        /// <summary>
        /// Property for the generic Shape Definitions based on Tank Type and module type
        /// </summary>
        private ObservableCollectionExtention<ShapeDefinition> m_ValidShapeDefinitions;

        /// <summary>
        /// Property for holding range outside
        /// </summary>
        private ObservableCollection<RangeTuple> m_RangeOutside;

        /// <summary>
        ///  Property for the Selected Shell
        /// </summary>
        private ShapeDefinition m_SelectedShell;

        /// <summary>
        /// Property for maximum volumes
        /// </summary>
        double m_Vmax = 0;

        /// <summary>
        /// clears up UI before closing
        /// </summary>
        bool m_isViewClosing;

        /// <summary>
        /// Flag for Tank Definition
        /// </summary>
        private bool m_IsTDActive;

        /// <summary>
        /// Dialog Service.
        /// </summary>
        private IDialogService m_dialogService;

        /// <summary>
        /// Provides EventAggregator object.
        /// </summary>
        private IEventAggregator m_eventAggregator;

        /// <summary>
        /// Enable PointsGrid on combine command
        /// </summary>
        private bool m_bPointsGridEnable;

        /// <summary>
        /// m_selectedYZPoints
        /// </summary>
        private object m_selectedYZPoints;

        /// <summary>
        /// Flag to enable or disable combine command
        /// </summary>
        private bool m_bIsCombineEnable;

        /// <summary>
        /// Execute command name
        /// </summary>
        private string m_executeCommandName = string.Empty;

        /// <summary>
        /// Flag to work with Tab
        /// </summary>
        private int m_iSelectedTabIndex;

        /// <summary>
        /// context menu of grid view
        /// </summary>
        private GridContextMenu m_ShowContextMenu;

        #endregion
    }
}
