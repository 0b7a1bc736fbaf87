using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using System.ComponentModel;

namespace Csrs.FEModelModule.ViewModel
{
   public partial class BoundaryConditionsViewModel : BaseViewModel
    {
       #region fields

       private ISocketServices m_socketService;
       private IDialogService m_dialogService;
       /// <summary>
       /// This suffix is appended to produce the Nastran file name for the constraints.
       /// </summary>
       const string NastranFileExtension = "_FIX.nas";
       const string ApplyConstraintBusyMessage = "Applying boundary constraints";
       private DateTime AftTimeStamp;
       private DateTime FwdTimeStamp;
       private BoundaryConditionsModel m_BoundaryConditionsModel;
       private BoundaryConditionsDataModel m_BoundaryConditionsDataModel;
       private BoundaryConditionsDataModel m_DefaultBoundaryConditionsDataModel;
       private bool m_IsForeMost;
       private int m_AftFrameNumber;
       private int m_FwdFrameNumber;
       private int? m_DefaultAftNodeId;
       private int? m_DefaultFwdNodeId;
       private double m_AftNeutralAxisHeight;
       private double m_FwdNeutralAxisHeight;
       private double m_DoubleBottomHeight;
       private double m_AftDistanceFromAp;
       private double m_FwdDistanceFromAp;
       private int m_MaxNodeId;
       private int m_MaxElementId;
       private int m_MaxPropertyId;
       private bool m_EnableResetConstraints;
       private bool m_IsAftFrameNumberFocused;
       private bool m_IsAftMomentOfinersiafocused;
       private bool m_IsFWDMomentOfinersiafocused;
       private bool m_IsFWDShearAreaFocused;
       private bool m_IsAftShearAreaFocused;
       private bool m_IsAftNodeIdFocused;
       private bool m_IsFwdNodeIdFocused;
       private bool m_IsFwdFrameNumberFocused;
       private Point3D m_NodeCoOrds;
       private bool m_IsNodeExist;
       private bool m_IsSharedMemoryWrittenSuccesfully;
       private bool m_NodeIdExistsSynchronizationWaitIndicator;
       private bool m_IsFirstTime;
       private bool m_IsApplyInProgress;
       private DateTime m_ViewLastUpdatedTS;
       private CSRSDelegateCommand m_FwdFrameNumberGotFocusCommand;
       private CSRSDelegateCommand m_FwdNodeIdGotFocusCommand;
       private CSRSDelegateCommand m_AftNodeIdGotFocusCommand;
       /// <summary>
       /// This is the key under which node coordinates are exchanged. Writer and reader must use
       /// the identical string.
       /// </summary>
       const string NODE_COORDS = "BoundaryConstrain_NodeCoOrds";
       #endregion fields
        #region Constructors
       /// <summary>
       /// view model constructor
       /// </summary>
       /// <param name="regionManager"></param>
       /// <param name="eventAggregator"></param>
       /// <param name="_dialogservice"></param>
        /// <param name="socketService"></param>
       public BoundaryConditionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService _dialogservice, ISocketServices socketService)
            : base(regionManager, eventAggregator)
        {
            m_socketService = socketService;
            m_dialogService = _dialogservice;
            // Both socket handlers are attached for the life of the view model. Nothing in this
            // file detaches them, and they are not part of Disposables.
            m_socketService.MessageReceived += new EventHandler<MessageEventArgs>(m_socketService_MessageReceived);
            m_socketService.ErrorDetected += new EventHandler<MessageEventArgs>(m_socketService_ErrorDetected);
            // Commands are created before the navigation title is set. The PropertyChanged handler
            // and Disposables expect the command properties to be non-null once construction
            // finishes.
            InitializeCommands();
            Header = "Boundary Conditions";
        }
        #endregion Constructor

        /// <summary>
        /// Get or Set flag to check whether view model is intialized first time.
        /// </summary>
        public bool IsFirstTime
        {
            get
            {
                return m_IsFirstTime;
            }
            set
            {
                m_IsFirstTime = value;
                OnPropertyChanged("IsFirstTime");
            }
        }

       /// <summary>
       /// ViewModel last updated TimeStamp. Used for checking if exsiting node exists relative to CSRS Project database.
       /// </summary>
        public DateTime ViewLastUpdatedTS
        {
            get
            {
                return m_ViewLastUpdatedTS;
            }
            set
            {
                // This timestamp is compared against the project database to decide whether an
                // existing node is still current, so it must be updated whenever the view is
                // refreshed.
                m_ViewLastUpdatedTS = value;
                OnPropertyChanged("ViewLastUpdatedTS");
            }
        }
        /// <summary>
        /// Get or Set the BoundaryConditionsModel
        /// </summary>
        public BoundaryConditionsModel BoundaryConditionsModel
        {
            get
            {
                return m_BoundaryConditionsModel;
            }
            set
            {
                m_BoundaryConditionsModel = value;
                OnPropertyChanged("BoundaryConditionsModel");
            }
        }
        /// <summary>
        /// Get or Set the Boundary condition data model.
        /// </summary>
        public BoundaryConditionsDataModel BoundaryConditionsDataModel
        {
            get
            {
                return m_BoundaryConditionsDataModel;
            }
            set
            {
                m_BoundaryConditionsDataModel = value;
                OnPropertyChanged("BoundaryConditionsDataModel");
            }
        }
        /// <summary>
        /// Set or Get value indicate whether boundary conditon is in fore most 
        /// </summary>
        public bool IsForeMost
        {
            get
            {
                return m_IsForeMost;
            }
            set
            {
                m_IsForeMost = value;
                OnPropertyChanged("IsForeMost");
            }
        }
        /// <summary>
        /// Get or Set the aft frame number 
        /// </summary>
        public int AftFrameNumber
        {
            get
            {
                return m_AftFrameNumber;
            }
            set
            {
                m_AftFrameNumber = value;
                OnPropertyChanged("AftFrameNumber");
            }
        }
        /// <summary>
        /// Get or Set the forward frame number.
        /// </summary>
        public int FwdFrameNumber
        {
            get
            {
                return m_FwdFrameNumber;
            }
            set
            {
                m_FwdFrameNumber = value;
                OnPropertyChanged("FwdFrameNumber");
            }
        }
        /// <summary>
        /// Get or Set the forward node id
        /// </summary>
        public int? DefaultFwdNodeId
        {
            get
            {
                return m_DefaultFwdNodeId;
            }
            set
            {
                m_DefaultFwdNodeId = value;
                OnPropertyChanged("DefaultFwdNodeId");
            }
        }
        /// <summary>
        /// Get or Set the Aft node id.
        /// </summary>
        public int? DefaultAftNodeId
        {
            get
            {
                return m_DefaultAftNodeId;
            }
            set
            {
                m_DefaultAftNodeId = value;
                OnPropertyChanged("DefaultAftNodeId");
            }
        }
        /// <summary>
        /// Get or Set the aft neutral axis height. 
        /// </summary>
        public double AftNeutralAxisHeight
        {
            get
            {
                return m_AftNeutralAxisHeight;
            }
            set
            {
                m_AftNeutralAxisHeight = value;
                OnPropertyChanged("AftNeutralAxisHeight");
            }
        }
        /// <summary>
        /// Get or Set the forward neutral axis height.
        /// </summary>
        public double FwdNeutralAxisHeight
        {
            get
            {
                return m_FwdNeutralAxisHeight;
            }
            set
            {
                m_FwdNeutralAxisHeight = value;
                OnPropertyChanged("FwdNeutralAxisHeight");
            }
        }
        /// <summary>
        /// Get or Set the Double bottom height
        /// </summary>
        public double DoubleBottomHeight
        {
            get
            {
                return m_DoubleBottomHeight;
            }
            set
            {
                m_DoubleBottomHeight = value;
                OnPropertyChanged("DoubleBottomHeight");
            }
        }
        /// <summary>
        /// Get or Set the Aft distance from ap
        /// </summary>
        public double AftDistanceFromAp
        {
            get
            {
                return m_AftDistanceFromAp;
            }
            set
            {
                // No change notification is raised here, unlike the other numeric properties.
                // Bindings will not see updates made after they first read the value.
                m_AftDistanceFromAp = value;
            }
        }
        /// <summary>
        /// Get or Set forward distance from ap
        /// </summary>
        public double FwdDistanceFromAp
        {
            get
            {
                return m_FwdDistanceFromAp;
            }
            set
            {
                // As with AftDistanceFromAp, setting this raises no PropertyChanged.
                m_FwdDistanceFromAp = value;
            }
        }
        /// <summary>
        /// Get or Set max property id
        /// </summary>
        public int MaxPropertyId
        {
            get
            {
                return m_MaxPropertyId;
            }
            set
            {
                m_MaxPropertyId = value;
                OnPropertyChanged("MaxPropertyId");
            }
        }
        /// <summary>
        /// Get Or set max element id 
        /// </summary>
        public int MaxElementId
        {
            get
            {
                return m_MaxElementId;
            }
            set
            {
                m_MaxElementId = value;
                OnPropertyChanged("MaxElementId");
            }
        }
        /// <summary>
        /// Get or set max node id
        /// </summary>
        public int MaxNodeId
        {
            get
            {
                return m_MaxNodeId;
            }
            set
            {
                m_MaxNodeId = value;
                OnPropertyChanged("MaxNodeId");
            }
        }
        /// <summary>
        /// Get or Set the focus of Aft MomentOfinersia text box
        /// </summary>
        public bool IsAftMomentOfinersiaFocused
        {
            get
            {
                return m_IsAftMomentOfinersiafocused;
            }
            set
            {
                m_IsAftMomentOfinersiafocused = value;
                OnPropertyChanged("IsAftMomentOfinersiaFocused");
            }
        }
        /// <summary>
        /// Get or Set the focus of foreward MomentOfinersia text box
        /// </summary>
        public bool IsFWDMomentOfinersiaFocused
        {
            get
            {
                return m_IsFWDMomentOfinersiafocused;
            }
            set
            {
                m_IsFWDMomentOfinersiafocused = value;
                OnPropertyChanged("IsFWDMomentOfinersiaFocused");
            }
        }
        /// <summary>
        /// Get or Set the focus of Aft shear area text box
        /// </summary>
        public bool IsAftShearAreaFocused
        {
            get
            {
                return m_IsAftShearAreaFocused;
            }
            set
            {
                m_IsAftShearAreaFocused = value;
                OnPropertyChanged("IsAftShearAreaFocused");
            }
        }
        /// <summary>
        /// Get or Set the focus of forward shear area text box
        /// </summary>
        public bool IsFWDShearAreaFocused
        {
            get
            {
                return m_IsFWDShearAreaFocused;
            }
            set
            {
                m_IsFWDShearAreaFocused = value;
                OnPropertyChanged("IsFWDShearAreaFocused");
            }
        }
        /// <summary>
        /// Get or Set the focus of Aft frame number text box
        /// </summary>
        public bool IsAftFrameNumberFocused
        {
            get
            {
                return m_IsAftFrameNumberFocused;
            }
            set
            {
                m_IsAftFrameNumberFocused = value;
                OnPropertyChanged("IsAftFrameNumberFocused");
            }
        }
        /// <summary>
        /// Get or Set the focus of Aft nodeid text box
        /// </summary>
        public bool IsAftNodeIdFocused
        {
            get
            {
                return m_IsAftNodeIdFocused;
            }
            set
            {
                m_IsAftNodeIdFocused = value;
                OnPropertyChanged("IsAftNodeIdFocused");
            }
        }
        /// <summary>
        /// Get or Set the focus of the forward frame number text box
        /// </summary>
        public bool IsFwdFrameNumberFocused
        {
            get
            {
                return m_IsFwdFrameNumberFocused;
            }
            set
            {
                m_IsFwdFrameNumberFocused = value;
                OnPropertyChanged("IsFwdFrameNumberFocused");
            }
        }
        /// <summary>
        /// Get or Set the focus of forward node id text box
        /// </summary>
        public bool IsFwdNodeIdFocused
        {
            get
            {
                return m_IsFwdNodeIdFocused;
            }
            set
            {
                m_IsFwdNodeIdFocused = value;
                OnPropertyChanged("IsFwdNodeIdFocused");
            }
        }

        /// <summary>
        /// Get or set node Co-Ordinates
        /// </summary>
        public Point3D NodeCoOrds
        {
            get
            {
                return m_NodeCoOrds;
            }
            set
            {
                m_NodeCoOrds = value;
                OnPropertyChanged("NodeCoOrds");
            }
        }

        /// <summary>
        /// Get or Set the value that indicates whether the node Id exist on the 3D interface
        /// </summary>
        public bool IsNodeExist
        {
            get
            {
                return m_IsNodeExist;
            }
            set
            {
                m_IsNodeExist = value;
                OnPropertyChanged("IsNodeExist");
            }
        }
        /// <summary>
        /// Intimating whether or not data has been written to shared memory correctly.
        /// </summary>
        public bool IsSharedMemoryWrittenSuccesfully
        {
            get
            {
                return m_IsSharedMemoryWrittenSuccesfully;
            }
            set
            {
                // This is a plain flag with no notification. It is meant to be read by code that
                // polls it, not through bindings.
                m_IsSharedMemoryWrittenSuccesfully = value;
            }
        }

        /// <summary>
        /// Used for monitoring the NodeIdExists result from shared memory.
        /// </summary>
        public bool NodeIdExistsSynchronizationWaitIndicator
        {
            get
            {
                return m_NodeIdExistsSynchronizationWaitIndicator;
            }
            set
            {
                // This is polled while waiting for the node-exists result and raises no
                // PropertyChanged.
                m_NodeIdExistsSynchronizationWaitIndicator = value;
            }
        }

        /// <summary>
        /// The reset states can be set only inside this class and are read when Reset restores each
        /// end.
        /// </summary>
        public BoundaryConditionsState AftResetState { get; private set; }
        public BoundaryConditionsState FwdResetState { get; private set; }

        protected override List<object> Disposables
        {
            get
            {
                // Only the four focus commands are handed back for disposal. A new list is built
                // on each read, so callers cannot change what gets disposed.
                return new List<object> { FwdFrameNumberGotFocusCommand, FwdNodeIdGotFocusCommand, AftNodeIdGotFocusCommand, AftFrameNumberGotFocusCommand};
            }
        }

       #region Commands
        public CSRSDelegateCommand AftFrameNumberGotFocusCommand { get; private set; }
        public CSRSDelegateCommand AftMomentOfinersiaGotFocusCommand { get; private set; }
        public CSRSDelegateCommand AftShearAreaGotFocusCommand { get; private set; }
        public CSRSDelegateCommand FwdShearAreaGotFocusCommand { get; private set; }
        public CSRSDelegateCommand FwdMomentOfinersiaGotFocusCommand { get; private set; }
        // Raised when the forward frame number on the boundary conditions window is given focus
        public CSRSDelegateCommand FwdFrameNumberGotFocusCommand
        {
            get
            {
                return m_FwdFrameNumberGotFocusCommand;
            }
            set
            {
                // Unlike the other two node and frame focus commands, this setter raises no
                // PropertyChanged. Replacing the command after binding will not reach the view.
                m_FwdFrameNumberGotFocusCommand = value;
            }
        }
        // Raised when the forward node id on the boundary conditions window is given focus
        public CSRSDelegateCommand FwdNodeIdGotFocusCommand
        {
            get
            {
                return m_FwdNodeIdGotFocusCommand;
            }
            set
            {
                m_FwdNodeIdGotFocusCommand = value;
                OnPropertyChanged("FwdNodeIdGotFocusCommand");
            }
        }
        // Raised when the aft node id on the boundary conditions window is given focus
        public CSRSDelegateCommand AftNodeIdGotFocusCommand
        {
            get
            {
                return m_AftNodeIdGotFocusCommand;
            }
            set
            {
                m_AftNodeIdGotFocusCommand = value;
                OnPropertyChanged("AftNodeIdGotFocusCommand");
            }
        }

        /// <summary>
        /// Get or Set the ResetCommand
        /// </summary>
        public DelegateCommand<object> ResetCommand { get; private set; }
        /// <summary>
        /// Get or Set the ApplyConstraintsCommand
        /// </summary>
        public DelegateCommand<object> ApplyConstraintsCommand { get; private set; }
        /// <summary>
        /// Get or Set ShowConstraintsCommand
        /// </summary>
        public DelegateCommand<object> ShowConstraintsCommand { get; private set; }
       #endregion

       #region Methods
        /// <summary>
        /// Subscribes for evenet property changed event
        /// </summary>
        private void SubScribeEvents()
        {
            // This must be called after BoundaryConditionsDataModel is assigned, since it attaches
            // to the current instance. Before the property is replaced, UnSubscribeEvents must run
            // against the old instance, or the old model keeps raising command updates.
            BoundaryConditionsDataModel.PropertyChanged += BoundaryConditionsDataModel_PropertyChanged;
        }
        /// <summary>
        /// Unsubscribes for evenet property changed event
        /// </summary>
        private void UnSubscribeEvents()
        {
            // This detaches from whatever instance the property holds now. Running it after the
            // model has been swapped leaves the handler on the previous instance.
            BoundaryConditionsDataModel.PropertyChanged -= BoundaryConditionsDataModel_PropertyChanged;
        }
        /// <summary>
        /// initializes default values to the GUI controls.
        /// </summary>
        private void PopulateGUI()
        {
            BoundaryConditionsModel = Root.BoundaryConditionsModel;

            // The record for the current section is keyed by the aft end sectional view's engine
            // clearance, so each clearance value gets at most one record added here. A new one is
            // created, stamped with that clearance, given defaults and added to the shared
            // repository model. An existing one is reused as loaded and pushed to the GUI instead.
            if (BoundaryConditionsModel.BoundaryConditionsDataModel
                .Where(x => x.ModelId == ActiveModelId).FirstOrDefault()== null)
            {
                BoundaryConditionsDataModel = NewBoundaryCondition();
                // The clearance must be set before the record is added to the collection.
                // Otherwise the lookup above would not find it on the next call and a second
                // record would be created for the same clearance.
                BoundaryConditionsDataModel.ModelId = ActiveModelId;
                // Defaults are applied before the record joins the shared collection, so other
                // readers of the repository never see it half initialised.
                SetDefaultValues(BoundaryConditionsDataModel);
                BoundaryConditionsModel.BoundaryConditionsDataModel.Add(BoundaryConditionsDataModel);
            }
            else
            {
                // This is the same predicate as the check above, so it returns the record that
                // check found. If the predicate changes, both places must change together or this
                // can return null.
                BoundaryConditionsDataModel = Root.BoundaryConditionsModel.BoundaryConditionsDataModel.Where(x => x.ModelId == ActiveModelId).FirstOrDefault();
                UpdateGUI();
            }
            // The clearance unit is reapplied to both ends on every call, for new and existing
            // records alike. The unit therefore always follows the current sectional view, even
            // for records loaded earlier.
            BoundaryConditionsDataModel.AftConstraints.ModelTypeEnum = new DataAttribute<Csrs.Common.CommonEntities.Enumeration.ModelType>(ActiveModelType);
            BoundaryConditionsDataModel.ForeConstraints.ModelTypeEnum = new DataAttribute<Csrs.Common.CommonEntities.Enumeration.ModelType>(ActiveModelType);
        }

        private void ValidateProperty()
        {
            // This is skipped entirely when the section has no frame numbers, so no frame property
            // is refreshed in that case.
            if (ModelFrameNumbers.Any())
            {
                // Only frames of bulkhead type are considered. The query is deferred, so the web
                // frame repository is enumerated again for each Contains test below.
                var newWebFrames = BulkheadWebFrames;
                // First throws InvalidOperationException when none of the section's frame numbers
                // is a bulkhead web frame. Callers therefore need at least one section frame that
                // lies on a bulkhead. The first match in section order is taken. For example,
                // sections 10, 12, 14 with bulkheads at 12 and 14 give frmNo 12.
                var frmNo = ModelFrameNumbers.First(n => newWebFrames.Contains(n));
                // The aft and forward frame properties are checked on their own. Either end, both
                // or neither may be refreshed for the chosen frame number.
                if (FrameProperties.Where(p => p.FrameNumber == frmNo).FirstOrDefault() != null)
                {
                    BoundaryConditionsDataModel.AftConstraints.ValidateData();
                }
                if (FrameProperties.Where(p => p.FrameNumber == frmNo).FirstOrDefault() != null)
                {
                    BoundaryConditionsDataModel.ForeConstraints.ValidateData();
                }
            }
        }
        /// <summary>
        /// Event raised when a property is changed in the backend model(BoundaryConditionsDataModel).
        /// Used to enable the "Apply Constraints" button.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void BoundaryConditionsDataModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Every property change on the data model re-queries all three commands, so Reset,
            // Apply and Show always track the current values. This handler only runs while
            // SubScribeEvents is in effect.
            ResetCommand.RaiseCanExecuteChanged();
            ApplyConstraintsCommand.RaiseCanExecuteChanged();
            ShowConstraintsCommand.RaiseCanExecuteChanged();
        }
       #endregion
    }
}
