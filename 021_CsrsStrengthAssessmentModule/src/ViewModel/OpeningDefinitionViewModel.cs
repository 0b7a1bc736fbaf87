using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel;
using Csrs.CustomControls;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.StrengthAssessmentModule.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// ViewModel for the OpeningDefinition view.
    /// </summary>
    public partial class OpeningDefinitionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Private Fields

        /// <summary>
        /// Gets or sets the PanelIds of the selected panel.
        /// </summary>
        /// <value>The PanelIds of the selected panel.</value>
        private string m_PanelIds;

        /// <summary>
        /// Gets or sets the dataItem.
        /// Initialized in the <see cref="Initialize" />    .
        /// </summary>
        /// <value>The dataItem.</value>
        private OpeningDefinitionDataItem m_CurrentOpeningDefinitionDataItem;

        /// <summary>
        /// Gets or sets the index of the node selected.
        /// </summary>
        /// <value>The index of the node selected.</value>
        private int m_NodeSelectedIndex;

        /// <summary>
        /// Gets or sets the content of the define button.
        /// </summary>
        /// <value>The content of the define button.</value>
        private string m_DefineButtonContent;

        /// <summary>
        /// Gets or sets the content of the edit button.
        /// </summary>
        /// <value>The content of the edit button.</value>
        private string m_EditButtonContent;

        private bool m_IsEverythingEnabled;

        private bool m_IsNodeGridEnabled;

        /// <summary>
        /// The socket service
        /// </summary>
        private ISocketServices m_SocketService;

        /// <summary>  
        /// Event Aggregator object for managing events.
        /// </summary>
        private IEventAggregator m_EventAggregator;

        /// <summary>  
        /// Data Item used for back up during define operation , to restore the original data item on cancel operation.
        /// </summary>
        private OpeningDefinitionDataItem BackUpDataItem;

        /// <summary> 
        /// Used to check whether the selection mode
        /// </summary>
        private OpeningSelectionModes SelectionMode;

        private bool m_IsDefineEnabled;

        private CopyDefinitionDialog m_CopyDialog;
        private IDialogService m_dialogService;
        private PanelOpeningViewModel m_panelOpnViewMdl;

        private IView m_currentView;
        private EnumInputType m_IsEverythingType;
        private EnumInputType m_enumOpeningID;

        private bool m_restrictCalls;
        private bool m_isTriggeredFromApply;
        private bool m_IsEditEnabled = true;
        private bool m_IsODEnabled = true;
        private bool m_IsOCEnabled = true;
        private bool m_IsThreeState = true;
        private string m_buttonTrigger = string.Empty;
        #endregion

        #region C'tor
        /// <summary>
        /// Initializes a new instance of the <see cref="OpeningDefinitionViewModel"/> class.
        /// </summary>
        /// <param name="regionManager">The RegionManager.</param>
        /// <param name="eventAggregator">The EventAggregator.</param>
        /// <param name="socketServices">The SocketServices.</param>
        /// <param name="container">The IUnityContainer.</param>
        /// <param name="dialogService">The DialogService.</param>
        public OpeningDefinitionViewModel(
           IRegionManager regionManager,
           IEventAggregator eventAggregator,
           ISocketServices socketServices,
           IUnityContainer container,
           IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            m_dialogService = dialogService;
            this.m_SocketService = socketServices;
            //// subscribe to the Stage2Host_PropertyChanged event, which is published upon a completion of a patran command.
            this.StopListeningToStage2HostPropertyChanged();
            this.ListenToStage2HostPropertyChanged();
            this.m_EventAggregator = eventAggregator;
            this.m_panelOpnViewMdl = container.Resolve<PanelOpeningViewModel>("PanelOpeningViewModel");
            // The unsubscribe-then-subscribe pair keeps exactly one CopyApplyHappend subscription
            // on the shared aggregator, even when the view model is built more than once.
            if (m_EventAggregator.GetEvent<CopyOpeningEvent>().Contains(CopyApplyHappend))
            {
                m_EventAggregator.GetEvent<CopyOpeningEvent>().Unsubscribe(CopyApplyHappend);
            }
            m_EventAggregator.GetEvent<CopyOpeningEvent>().Subscribe(CopyApplyHappend);
            InitializeAllCommands();
            // The opening definition of the activated model is found or made before its
            // effective web height is set.
            this.ActiveModelId = FEDataModel.Instance.ModelId.Value;
            Initialize();
            RefreshAllCommands();
            this.CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value = 1;
            this.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.OpeningDefinitionViewModel_PropertyChanged);
            // This handler is attached to the item present at construction only; Initialize
            // attaches it again for any item it creates, and items found in the model by
            // Initialize get no handler from this class.
            this.CurrentOpeningDefinitionDataItem.PropertyChanged += new PropertyChangedEventHandler(CurrentOpeningDefinitionDataItem_PropertyChanged);

        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance is three state.
        /// </summary>
        /// <value><c>true</c> if this instance is three state; otherwise, <c>false</c>.</value>
        public bool IsThreeState
        {
            get { return m_IsThreeState; }
            set
            {
                m_IsThreeState = value;
                OnPropertyChanged("IsThreeState");
            }
        }

        /// <summary>
        /// Gets or sets the panel Ids.
        /// </summary>
        /// <value>The PanelIds.</value>
        public string PanelIds
        {
            get { return m_PanelIds; }
            set
            {
                m_PanelIds = value;
                OnPropertyChanged("PanelIds");
            }
        }

        /// <summary>
        /// Gets or sets the current opening definition data item.
        /// </summary>
        /// <value>The  current opening definition data item.</value>
        public OpeningDefinitionDataItem CurrentOpeningDefinitionDataItem
        {
 
            get { return m_CurrentOpeningDefinitionDataItem; }
            set
            {
                m_CurrentOpeningDefinitionDataItem = value;
                OnPropertyChanged("CurrentOpeningDefinitionDataItem");
            }
        }

        /// <summary>
        /// Gets or sets the index of the node selected.
        /// </summary>
        /// <value>The index of the node selected.</value>
        public int NodeSelectedIndex
        {
            get { return m_NodeSelectedIndex; }
            set
            {
                m_NodeSelectedIndex = value;
                OnPropertyChanged("NodeSelectedIndex");
            }
        }

        /// <summary>
        /// Gets the configurations.
        /// </summary>
        /// <value>The configurations.</value>
        public List<string> Configurations { get; private set; }

        /// <summary>
        /// Gets or sets the content of the define button.
        /// </summary>
        /// <value>The content of the define button.</value>
        public string DefineButtonContent
        {
            get { return m_DefineButtonContent; }
            set
            {
                m_DefineButtonContent = value;
                OnPropertyChanged("DefineButtonContent");
            }
        }

        /// <summary>
        /// Gets or sets the content of the edit button.
        /// </summary>
        /// <value>The content of the edit button.</value>
        public string EditButtonContent
        {
            get { return m_EditButtonContent; }
            set
            {
                m_EditButtonContent = value;
                OnPropertyChanged("EditButtonContent");
            }
        }

        public bool IsEverythingEnabled
        {
            get { return m_IsEverythingEnabled; }
            set
            {
                m_IsEverythingEnabled = value;
                OnPropertyChanged("IsEverythingEnabled");
            }
        }

        public bool IsNodeGridEnabled
        {
            get { return m_IsNodeGridEnabled; }
            set
            {
                m_IsNodeGridEnabled = value;
                OnPropertyChanged("IsNodeGridEnabled");
            }
        }

        /// <summary>
        /// Gets or sets the Active Model Id of the Opening.
        /// </summary>
        public int ActiveModelId { get; set; }

        public bool IsDefineEnabled
        {
            get { return m_IsDefineEnabled; }
            set
            {
                m_IsDefineEnabled = value;
                OnPropertyChanged("IsDefineEnabled");
            }
        }

        public bool IsEditEnabled
        {
            get { return m_IsEditEnabled; }
            set
            {
                m_IsEditEnabled = value;
                OnPropertyChanged("IsEditEnabled");
            }
        }

        public bool IsODEnabled
        {
            get { return m_IsODEnabled; }
            set
            {
                m_IsODEnabled = value;
                OnPropertyChanged("IsODEnabled");
            }
        }

        public bool IsOCEnabled
        {
            get { return m_IsOCEnabled; }
            set
            {
                m_IsOCEnabled = value;
                OnPropertyChanged("IsOCEnabled");
            }
        }

        public EnumInputType IsEverythingEnabledType
        {
            get { return m_IsEverythingType; }
            set
            {
                m_IsEverythingType = value;
                OnPropertyChanged("IsEverythingEnabledType");
            }
        }

        public EnumInputType OpeningIDColor
        {
            get { return m_enumOpeningID; }
            set
            {
                m_enumOpeningID = value;
                OnPropertyChanged("OpeningIDColor");
            }
        }

        #endregion

        #region Commands
        /// <summary>
        /// Gets the GoCommand
        /// </summary>
        public DelegateCommand GloriousCommand { get; private set; }

        /// <summary>
        /// Gets the ApplyCommand
        /// </summary>
        public DelegateCommand<object> ApplyCommand { get; set; }

        /// <summary>
        /// Gets the define command.
        /// </summary>
        /// <value>The define command.</value>
        public DelegateCommand DefineCommand { get; private set; }
        /// <summary>
        /// Gets the done picking nodes command.
        /// </summary>
        /// <value>The done picking nodes command.</value>
        public DelegateCommand DonePickNodesCommand { get; private set; }

        /// <summary>
        /// Gets the preview command.
        /// </summary>
        /// <value>The preview command.</value>
        public DelegateCommand PreviewCommand { get; private set; }

        /// <summary>
        /// Gets the unmark command.
        /// </summary>
        /// <value>The unmark command.</value>
        public DelegateCommand UnmarkCommand { get; private set; }

        /// <summary>
        /// Gets the edit command.
        /// </summary>
        /// <value>The edit command.</value>
        public DelegateCommand EditCommand { get; private set; }

        /// <summary>
        /// Gets the copy definition command.
        /// </summary>
        /// <value>The copy definition command.</value>
        public DelegateCommand CopyDefinitionCommand { get; private set; }

        public DelegateCommand<KeyEventArgs> PanelKeyedCommand { get; set; }

        /// <summary>
        /// Gets the Node Pick Mode command
        /// </summary>
        public DelegateCommand CellNodePickMode { get; private set; }

        public DelegateCommand OpeningIDCommand { get; private set; }
        #endregion
        #region Private Methods

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            if (StrengthAssessmentModel.Instance.OpeningDefinition == null)
            {
                StrengthAssessmentModel.Instance.OpeningDefinition = new ObservableCollection<OpeningDefinitionDataItem>();
            }
            // Only the first opening whose ModelId matches ActiveModelId is used, so ActiveModelId
            // must be set before Initialize runs. Later openings with the same id are ignored.
            CurrentOpeningDefinitionDataItem = StrengthAssessmentModel.Instance.OpeningDefinition.Where(a => a.ModelId == this.ActiveModelId).FirstOrDefault();
            if (CurrentOpeningDefinitionDataItem == null)
            {
                OpeningDefinitionDataItem newOpening = new OpeningDefinitionDataItem();
                newOpening.ModelId.Value = this.ActiveModelId;
                newOpening.NodeCollection = new ObservableCollection<NodeItem>();
                // A new opening starts as Config3 with four empty nodes numbered 1 to 4, which is
                // the corner count the preview and node-pick messages iterate over.
                newOpening.OpeningConfiguration.Value = OpeningConfiguration.Default;
                (StrengthAssessmentModel.Instance.OpeningDefinition as Collection<OpeningDefinitionDataItem>).Add(newOpening);
                // The item is read back from the collection instead of using newOpening directly,
                // so a failed add shows up as null here and raises the exception below.
                CurrentOpeningDefinitionDataItem = StrengthAssessmentModel.Instance.OpeningDefinition.Where(a => a.ModelId == this.ActiveModelId).FirstOrDefault();
                if (CurrentOpeningDefinitionDataItem == null)
                {
                    throw new Exception("Failed to create New Data Item");
                }
                // NodeId runs from 1, not 0, so the four corners are numbered 1 to 4.
                for (int i = 0; i < 4; i++)
                {
                    var node = new NodeItem();
                    node.ID = i + 1;
                    CurrentOpeningDefinitionDataItem.NodeCollection.Add(node);
                }

                CurrentOpeningDefinitionDataItem.PropertyChanged += new PropertyChangedEventHandler(CurrentOpeningDefinitionDataItem_PropertyChanged);
            }
            DefineButtonContent = DefineButtonContentEnum.Define.ToString();
            EditButtonContent = EditButtonContentEnum.Edit.ToString();
            // Configurations is rebuilt on every call to Initialize, so repeated calls do not add
            // the two entries twice.
            this.Configurations = new List<string>();
            this.Configurations.Add("Type-1");
            this.Configurations.Add("Type-2");
            IsDefineEnabled = true;

            if (m_panelOpnViewMdl != null)
            {
                // Each call to Initialize adds CallFromPanelOpening to OnNCoord again and never
                // removes it, so calling Initialize more than once makes the handler run several
                // times per event.
                m_panelOpnViewMdl.PublishViewIsNavigating += CallFromPanelOpening;
            }

        }

        private void InitializeAllCommands()
        {
            ApplyCommand = new DelegateCommand<object>(ExecuteApplyCommand);
            GloriousCommand = new DelegateCommand(() => { CallPatranDestruct(); });
            PreviewCommand = new DelegateCommand(ExecutePreviewCommand);
            UnmarkCommand = new DelegateCommand(ExecuteUnmarkCommand, CanExecuteUnmark);
            EditCommand = new DelegateCommand(ExecuteEditCommand, CanExecuteEditCommand);
            CopyDefinitionCommand = new DelegateCommand(ExecuteCopyCommand, CanExecuteCopyCommand);
            PanelKeyedCommand = new DelegateCommand<KeyEventArgs>(ExecutePanelKeyedCommand);
            this.DefineCommand = new DelegateCommand(this.ExecuteDefineCommand);
            this.DonePickNodesCommand = new DelegateCommand(this.CallPatranGetNodeId);
            OpeningIDCommand = new DelegateCommand(OnOpeningIDChanged);

        }
        /// <summary>
        /// Patran function for opening construct.
        /// </summary>
        private void CallPatranOpeningConstruct()
        {
            // Every message to the pre-processor is a function name followed by '|' and then
            // '|'-terminated arguments, assigned to PokeString to be sent.
            StringBuilder strIni = new StringBuilder("csrs_panels.openings_construct|");
            PokeString = strIni.ToString();
        }
        /// <summary>
        /// Patran function for call preview column opening.
        /// </summary>
        private void CallPatranPreviewOpening()
        {
            // Argument order is fixed: each corner node in collection order, then the
            // configuration as its integer value, height, corner radius, D1 and D2. For example,
            // four nodes 11,12,13,14, config 2, height 1, radius 50, D1 300, D2 200 give
            // "csrs_panels.preview_opening|11|12|13|14|2|1|50|300|200|".
            StringBuilder strIni = new StringBuilder("csrs_panels.preview_opening|");

            foreach (NodeItem item in CurrentOpeningDefinitionDataItem.NodeCollection)
            {
                // A corner with no node gives an empty field ("||"), so the field positions stay
                // the same whether or not every corner is set.
                strIni.AppendFormat("{0}|", item.ID);
            }
            strIni.AppendFormat("{0}|", (int)(CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value));
            strIni.AppendFormat("{0}|", CurrentOpeningDefinitionDataItem.OpeningHeight.Value);
            strIni.AppendFormat("{0}|", CurrentOpeningDefinitionDataItem.CornerRadius);
            strIni.AppendFormat("{0}|", CurrentOpeningDefinitionDataItem.D1.Value);
            strIni.AppendFormat("{0}|", CurrentOpeningDefinitionDataItem.D2.Value);
            PokeString = strIni.ToString();
        }

        /// <summary>
        /// Patran function for call unmark opening.
        /// </summary>
        private void CallPatranUnmarkOpening()
        {
            // Nothing is sent when the user answers No; the result is cast straight to bool, so
            // ShowDialog must return a non-null bool.
            if (this.m_dialogService.IsConfirmed("Unmark Openings", "Are you sure you want to unmark the selected openings?", MessageBoxButton.YesNo) == true)
            {
                StringBuilder strIni = new StringBuilder("csrs_panels.unmark_openings|");

                // Every selected id goes into the same message, each followed by '|'. An empty
                // selection sends only the function name.
                this.CurrentOpeningDefinitionDataItem.OpeningIds.ForEach(nodeid =>
                {
                    strIni.AppendFormat("{0}|", nodeid);
                });
                PokeString = strIni.ToString();
            }
        }
        /// <summary>
        /// Patran function for save opening.
        /// </summary>
        private void CallPatranSaveOpening()
        {
            StringBuilder strIni = new StringBuilder("csrs_panels.save_opening|");

            this.CurrentOpeningDefinitionDataItem.OpeningIds.ForEach(nodeid =>
            {
                strIni.AppendFormat("{0}|", nodeid);
            });
            PokeString = strIni.ToString();
        }

        private void CallPatranGetNodeId()
        {
            // Node picking starts only while a define or edit is in progress, that is, while one
            // of the buttons reads Cancel.
            if (DefineButtonContent.Equals(DefineButtonContentEnum.Cancel.ToString()) || EditButtonContent.Equals(EditButtonContentEnum.Cancel.ToString()))
            {
                // Already in node mode: the get_nodeID message has been sent, and sending it again
                // would restart picking in the pre-processor.
                if (SelectionMode == OpeningSelectionModes.NodeMode)
                {
                    return;
                }
                StringBuilder strIni = new StringBuilder("csrs_panels.get_nodeID|");
                foreach (NodeItem item in CurrentOpeningDefinitionDataItem.NodeCollection)
                {
                    if (item.ID != null)
                    {
                        strIni.AppendFormat("{0}|", item.ID.Value);
                    }
                    else
                    {
                        // A blank placeholder (" |") stands in for an unset corner, so the
                        // pre-processor still receives one field per node in order.
                        strIni.AppendFormat(" |");
                    }
                }
                PokeString = strIni.ToString();
                // The mode is switched only after the message is assigned, so a later call inside
                // this block returns early until something resets SelectionMode.
                this.SelectionMode = OpeningSelectionModes.NodeMode;
            }
        }

        private void CallPatranDefine()
        {
            StringBuilder strIni = new StringBuilder("csrs_panels.create_opening|");
            PokeString = strIni.ToString();
        }
        private void CallPatranDonePickingNodes()
        {
            // done_picking_nodes is sent only while picking is active, and only when Cancel or
            // Apply was the last trigger. The mode goes back to PanelMode, so a second call does
            // nothing.
            if (SelectionMode == OpeningSelectionModes.NodeMode || SelectionMode ==  OpeningSelectionModes.EditMode)
            {
                if (m_buttonTrigger.Equals(DefineButtonContentEnum.Cancel.ToString()) || m_buttonTrigger.Equals("Apply"))
                {
                    SelectionMode = OpeningSelectionModes.PanelMode;
                    StringBuilder strIni = new StringBuilder("csrs_panels.done_picking_nodes|");
                    PokeString = strIni.ToString();
                }
            }
        }

        #endregion


        /// <summary>
        /// Raising a change notification for a private property lets
        /// OpeningDefinitionViewModel_PropertyChanged observe the suspend flag through the same
        /// handler.
        /// </summary>
        private bool IsSuspendViewModelPropChanged
        {
            get
            {
                return m_suspendViewModelPropertyChanged;
            }
            set
            {
                m_suspendViewModelPropertyChanged = value;
                OnPropertyChanged("IsSuspendViewModelPropChanged");
            }
        }

        private bool m_suspendViewModelPropertyChanged = false;

        private string m_webHeight = string.Empty;
        /// <summary>
        /// The getter always reads Height from the current item. The setter stores into m_webHeight
        /// and raises the notification, but the value stored is never read back here, so a bound
        /// view shows the item's value, not the typed text.
        /// </summary>
        public string WebHeight
        {
            get
            {
                if (CurrentOpeningDefinitionDataItem != null)
                {
                    if (CurrentOpeningDefinitionDataItem.WebHeight.Value.HasValue)
                    {
                        // A missing item or a null Height both read as an empty string, so the
                        // field shows blank rather than 0.
                        return CurrentOpeningDefinitionDataItem.WebHeight.Value.ToString();
                    }
                }
                return string.Empty;
            }
            set
            {
                m_webHeight = value;
                OnPropertyChanged("WebHeight");
            }
        }
        private string dimension1 = string.Empty;
        /// <summary>
        /// Dimension1 follows the same rule as WebHeight, reading D1; a null D1 shows as blank.
        /// </summary>
        public string Dimension1
        {
            get
            {
                if (CurrentOpeningDefinitionDataItem != null)
                {
                    if (CurrentOpeningDefinitionDataItem.D1.Value.HasValue)
                    {
                        return CurrentOpeningDefinitionDataItem.D1.Value.ToString();
                    }
                }
                return string.Empty;
            }
            set
            {
                dimension1 = value;
                OnPropertyChanged("Dimension1");
            }
        }
        private string dimension2 = string.Empty;
        /// <summary>
        /// Dimension2 follows the same rule as WebHeight, reading D2; a null D2 shows as blank.
        /// </summary>
        public string Dimension2
        {
            get
            {
                if (CurrentOpeningDefinitionDataItem != null)
                {
                    if (CurrentOpeningDefinitionDataItem.D2.Value.HasValue)
                    {
                        return CurrentOpeningDefinitionDataItem.D2.Value.ToString();
                    }
                }
                return string.Empty;
            }
            set
            {
                dimension2 = value;
                OnPropertyChanged("Dimension2");
            }
        }

    }
}
