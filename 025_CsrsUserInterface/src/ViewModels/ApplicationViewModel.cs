/*
 * Backs the main application window: it exposes ribbon and view-tab enable flags, the visibility
 * of the welcome-screen panels, and the selection indexes of the welcome, recent-project and
 * recovered-project lists. Those selection setters act as commands: assigning an index opens the
 * matching project, then sets the index back to -1 so the next click registers again. The
 * constructor creates the commands, reads the auto-save interval from configuration, and starts a
 * Windows Forms timer whose Tick runs AutoSave. It also registers dimension and zoom callbacks on
 * the shared DimensionCommunicator. IsProjectLoaded and IsRibbonLoaded are static, so every
 * instance reads and writes the same two flags.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.Prism.Mvvm;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Logging;
using System.Configuration;
using Csrs.Common.Interfaces;
using Infragistics.Windows.Ribbon;
using System.Windows.Forms;
using System.Printing;
using Microsoft.Practices.Prism.Modularity;
using System.Windows.Controls;
using Csrs.Common.Constants;
using Csrs.Common.EventAggregator;
using Microsoft.Practices.Prism.Events;
using System.Windows;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Modeler;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using Csrs.Common.Base;
using System.IO;
using Csrs.UserInterface.Views;
using System.ComponentModel;
using System.Threading;
using Csrs.Common.Command;
using Csrs.UserInterface.ViewModels;
using System.Linq.Expressions;
using System.Dynamic;
using Csrs.DataLayer.Model;
using System.Reflection;

namespace Csrs.UserInterface.ViewModels
{
    public partial class ApplicationViewModel : Csrs.Common.Base.BaseViewModel
    {
        /// <summary>
        /// Static and without change notification, so bindings to the wrapping properties never
        /// refresh when these change.
        /// </summary>
        static bool m_isProjectLoaded = false;
        static bool m_isRibbonLoaded = false;
        /// <summary>
        /// One worker is shared by all instances. Each constructor call attaches another DoWork and
        /// RunWorkerCompleted pair to it.
        /// </summary>
        private static BackgroundWorker autoSaveWorker = new BackgroundWorker();
        /// <summary>
        /// A Windows Forms timer raises Tick through the UI message loop, so AutoSave runs on the
        /// UI thread.
        /// </summary>
        private System.Windows.Forms.Timer autoSaveTimer = new System.Windows.Forms.Timer();
        private bool m_RibbonTabVisibility;
        private bool m_RecoveredProjVisibility;
        private bool m_NavPanVisibility;
        /// <summary>
        /// -1 means nothing is selected. The selection setters return to this value after acting on
        /// a choice.
        /// </summary>
        private int m_RecentPjtSelectedItem = -1;
        private int m_RecoveredPjtSelectedItem = -1;
        private int m_WelcomeListBoxSelectedItem = -1;
        private string m_ApplicationName;
        private bool m_StatusBarVisibility;
        private bool m_IsConfirmationWindow;
        private IResourceProvider m_ResourceProvider;

        private string m_LogOnly;
        private string m_LogTooltip;

        private int m_PaneMinWidth;
        private bool m_isPaneMinimized;
        private static bool sm_InProgress = false;

        private IEventAggregator m_eventAggregator;

        //Delegate registration
        private SubscriptionToken m_subscriptionToken;
        private IDialogService m_dialogService;

        #region Local variables

        private bool m_IsMenuButtonOpened;
        private bool m_IsApplicationMenuOpened;
        private object m_NavPaneSelectedItem;
        private string m_navBarTitle;
        private bool m_isShutdown;
        private bool m_isLongModelingViewTabItemsVisible;
        private bool m_isViewTabVisible;
        /// <summary>
        /// These flags default to true, so the matching view options start enabled until something
        /// clears them.
        /// </summary>
        private bool m_isNodeIDEnable = true;
        private bool m_isStrakeEnable = true;
        private bool m_isStiffenerEnable = true;
        private bool m_isEPPEnable = true;
        private bool m_isCorrosionEnable = true;
        private bool m_isStrakeCorrosionEnable = true;
        private bool m_isStiffenerCorrosionEnable = true;
        private bool m_isDimensionEnable = true;

        /// <summary>
        /// The hide options also start enabled.
        /// </summary>
        private bool m_isHideNodeEnabled = true;
        private bool m_isHideSeamEnabled = true;
        private bool m_isHideStiffenerEnabled = true;

        private string m_appWindowTitle;
        /// <summary>
        /// Supplied through the constructor along with the event aggregator and the dialog service.
        /// </summary>
        private INavigationMediator m_navMediator;
        private bool m_isGridChecked;
        private bool m_isGraphicsChecked;
        private bool m_isGridandGraphicsChecked;
        private bool m_isBtnEnabled;
        private bool m_isPrintOptionsEnabled;
        private bool m_isPrintEnabled;
        private bool m_isImportEnabled;
        private bool m_canPrint;
        private bool m_isShipFileOpened;
        private string m_solverPath;
        private string m_filename;
        private string m_recentprojfile;
        /// <summary>
        /// Set in the constructor from DimensionCommunicator.GetInstance.
        /// </summary>
        private DimensionCommunicator m_dimensionCommunicator;

        #endregion

        /// <summary>
        /// Runs during construction. If the key is absent the indexer returns null, ToString
        /// throws, and the view model cannot be created.
        /// </summary>
        string m_FileExtension = ConfigurationManager.AppSettings["FileExtenstion"].ToString();

        public DelegateCommand<object> ApplyThemeCommand { get; private set; }
        public DelegateCommand<object> NewProjectCommand { get; private set; }
        public DelegateCommand<string> RemoveRecentProjectCommand { get; set; }
        public DelegateCommand<string> RecentProjectCommand { get; private set; }
        public DelegateCommand<object> OpenFileCommand { get; private set; }
        public DelegateCommand<object> LogCommand { get; private set; }
        public DelegateCommand<object> SaveAsCommand { get; private set; }
        public DelegateCommand<object> ExitCommand { get; private set; }
        public DelegateCommand PrintCommand { get; private set; }
        public DelegateCommand<object> NavCommand { get; private set; }
        public DelegateCommand HomeCommand { get; private set; }
        public DelegateCommand AboutCommand { get; private set; }
        public DelegateCommand UserManualCommand { get; private set; }
        public DelegateCommand ColorConventionCommand { get; private set; }
        public DelegateCommand PreferenceCommand { get; private set; }
        public DelegateCommand DeleteProjCommand { get; private set; }
        public DelegateCommand RemoveProjCommand { get; private set; }

        public CSRSDelegateCommand ImportCommand { get; private set; }
        public DelegateCommand BrowseFolderCommand { get; private set; }
        public DelegateCommand BrowseFileCommand { get; private set; }
        public DelegateCommand ImportDataCommand { get; private set; }
        public DelegateCommand RelDispCommand { get; private set; }
        public DelegateCommand MeshQualityCheckCommand { get; set; }

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged.
        /// The properties that follow do the same.
        /// </summary>
        public bool IsLongModelingViewTabItemsVisible
        {
            get
            {
                return m_isLongModelingViewTabItemsVisible;
            }
            set
            {
                m_isLongModelingViewTabItemsVisible = value;
                base.OnPropertyChanged("IsLongModelingViewTabItemsVisible");
            }
        }

        public bool IsViewTabVisible
        {
            get
            {
                return m_isViewTabVisible;
            }
            set
            {
                m_isViewTabVisible = value;
                base.OnPropertyChanged("IsViewTabVisible");
            }
        }

        public bool IsNodeIDEnable
        {
            get
            {
                return m_isNodeIDEnable;
            }
            set
            {
                m_isNodeIDEnable = value;
                base.OnPropertyChanged("IsNodeIDEnable");
            }
        }
        public bool IsStrakeEnable
        {
            get
            {
                return m_isStrakeEnable;
            }
            set
            {
                m_isStrakeEnable = value;
                base.OnPropertyChanged("IsStrakeEnable");
            }
        }
        public bool IsStiffenerEnable
        {
            get { return m_isStiffenerEnable; }
            set
            {
                m_isStiffenerEnable = value;
                OnPropertyChanged("IsStiffenerEnable");
            }
        }
        public bool IsEPPEnable
        {
            get { return m_isEPPEnable; }
            set
            {
                m_isEPPEnable = value;
                OnPropertyChanged("IsEPPEnable");
            }
        }
        public bool IsCorrosionEnable
        {
            get { return m_isCorrosionEnable; }
            set
            {
                m_isCorrosionEnable = value;
                OnPropertyChanged("IsCorrosionEnable");
            }
        }
        public bool IsStrakeCorrosionEnable
        {
            get { return m_isStrakeCorrosionEnable; }
            set
            {
                m_isStrakeCorrosionEnable = value;
                OnPropertyChanged("IsStrakeCorrosionEnable");
            }
        }
        public bool IsStiffenerCorrosionEnable
        {
            get { return m_isStiffenerCorrosionEnable; }
            set
            {
                m_isStiffenerCorrosionEnable = value;
                OnPropertyChanged("IsStiffenerCorrosionEnable");
            }
        }
        public bool IsDimensionEnable
        {
            get { return m_isDimensionEnable; }
            set
            {
                m_isDimensionEnable = value;
                OnPropertyChanged("IsDimensionEnable");
            }
        }

        public bool IsHideNodeEnabled
        {
            get { return m_isHideNodeEnabled; }
            set
            {
                m_isHideNodeEnabled = value;
                OnPropertyChanged("IsHideNodeEnabled");
            }
        }

        public bool IsHideSeamEnabled
        {
            get { return m_isHideSeamEnabled; }
            set
            {
                m_isHideSeamEnabled = value;
                OnPropertyChanged("IsHideSeamEnabled");
            }
        }
        
        public bool IsHideStiffenerEnabled
        {
            get { return m_isHideStiffenerEnabled; }
            set
            {
                m_isHideStiffenerEnabled = value;
                OnPropertyChanged("IsHideStiffenerEnabled");
            }
        }

        /// <summary>
        /// Static and raises no PropertyChanged, so a bound control does not see changes to it.
        /// </summary>
        public static  bool IsProjectLoaded
        {
            get { return m_isProjectLoaded; }
            set { m_isProjectLoaded = value; }
        }
        public bool IsShipFileOpened
        {
            get { return m_isShipFileOpened; }
            set
            {
                m_isShipFileOpened = value;
                OnPropertyChanged("IsShipFileOpened");
            }
        }
        public static bool IsRibbonLoaded
        {
            get { return m_isRibbonLoaded; }
            set { m_isRibbonLoaded = value; }
        }
        /// <summary>
        /// The title is read lazily from the ApplicationName setting. Setting it to null or empty
        /// makes the next get reload that setting. The setter raises no notification.
        /// </summary>
        public string AppWindowTitle
        {
            get
            {
                if (string.IsNullOrEmpty(m_appWindowTitle))
                    m_appWindowTitle = ConfigurationManager.AppSettings["ApplicationName"].ToString();
                return m_appWindowTitle;
            }
            set
            {
                m_appWindowTitle = value;
            }
        }

        /// <summary>
        /// Builds a new argument object on every read, aimed at the ApplicationRegion region with
        /// the relative view Uri "ApplicationView".
        /// </summary>
        public CommandArguments NewProjectCmdParam
        {
            get
            {
                Uri appView = new Uri("ApplicationView", UriKind.Relative);
                CommandArguments commandArguments = new CommandArguments();
                commandArguments.RegionName = "ApplicationRegion";
                commandArguments.ViewUri = appView;
                return commandArguments;
            }
        }

        private List<RecentProjectItem> m_recentProjects;
        /// <summary>
        /// Every read fetches the list again from RecentProjectsHandler and renumbers it, so a
        /// value given to the setter lasts only until the next get. For example, three stored
        /// entries come back numbered 1, 2, 3.
        /// </summary>
        public List<RecentProjectItem> RecentProjects
        {
            get
            {
                m_recentProjects = RecentProjectsHandler.Instance.RetrieveRecentProjects();
                this.UpdateRecentProjectSNo();
                return m_recentProjects;
            }
            set
            {
                m_recentProjects = value;
                OnPropertyChanged("RecentProjects");
                OnPropertyChanged("RecentProjectSelectedItem");
            }
        }

        /// <summary>
        /// Gives each entry a one-based serial number in list order. A null list from the handler
        /// throws here.
        /// </summary>
        private void UpdateRecentProjectSNo()
        {
            for (int i = 0; i < m_recentProjects.Count; i++)
            {
                m_recentProjects[i].SNo = i + 1;
            }
        }

        /// <summary>
        /// Not cached: each access retrieves the auto-save list again.
        /// </summary>
        public List<RecentProjectItem> RecoveredProjects
        {
            get
            {
                return RecentProjectsHandler.Instance.RetrieveAutoSaveProject();
            }
        }

        /// <summary>
        /// Raises PropertyChanged even when the value is unchanged. NavPanVisibility,
        /// StatusBarVisibility and RibbonTabVisibility behave the same way.
        /// </summary>
        public bool RecoveredProjVisibility
        {
            get
            {
                return m_RecoveredProjVisibility;
            }
            set
            {
                if (m_RecoveredProjVisibility != value)
                {
                    m_RecoveredProjVisibility = value;
                }
                OnPropertyChanged("RecoveredProjVisibility");
            }
        }

        public bool NavPanVisibility
        {
            get
            {
                return m_NavPanVisibility;
            }
            set
            {
                if (m_NavPanVisibility != value)
                {
                    m_NavPanVisibility = value;
                }
                OnPropertyChanged("NavPanVisibility");
            }
        }

        public bool StatusBarVisibility
        {
            get
            {
                return m_StatusBarVisibility;
            }
            set
            {
                if (m_StatusBarVisibility != value)
                {
                    m_StatusBarVisibility = value;
                }
                OnPropertyChanged("StatusBarVisibility");
            }
        }

        /// <summary>
        /// Index 0 opens a new project and index 1 opens a file; any other value does nothing. The
        /// field is then set back to -1 and change is raised so the list box drops its highlight.
        /// For example, picking item 1 calls OpenFile(null) and the getter afterwards returns -1.
        /// </summary>
        public int WelcomeListBoxSelectedItem
        {
            get
            {
                return m_WelcomeListBoxSelectedItem;
            }
            set
            {
                m_WelcomeListBoxSelectedItem = value;
                if (0 == value)
                {
                    OpenNewProject(null);
                }

                if (1 == value)
                {
                    OpenFile(null);
                }

                m_WelcomeListBoxSelectedItem = -1;
                OnPropertyChanged("WelcomeListBoxSelectedItem");
            }
        }

        /// <summary>
        /// Each RecentProjects access below reloads the list from the handler, so the index is
        /// checked against a freshly read list.
        /// </summary>
        public int RecentProjectSelectedItem
        {
            get
            {
                return m_RecentPjtSelectedItem;
            }
            set
            {
                m_RecentPjtSelectedItem = value;
                // Both loaded flags are cleared before the index is validated, so even a rejected
                // index leaves them false.
                IsShipFileOpened = false;
                IsProjectLoaded = false; // set project loaded flag first
                // The index must lie in 0..Count-1. With three entries, 3 fails Count > 3, and -1
                // fails the last test. Either way the else branch runs and shows the error
                // message.
                if (RecentProjects != null && RecentProjects.Count > 0 && RecentProjects.Count > m_RecentPjtSelectedItem && m_RecentPjtSelectedItem >= 0)
                {
                    // Proceeds when no project is active, or when one is active and
                    // ShowDeactivationMessageInRecentProj returns false. Otherwise nothing opens,
                    // but the selection is still reset below.
                    if (!IsActiveProject() || (IsActiveProject() && !ShowDeactivationMessageInRecentProj()))
                    {
                        // File.Exists also returns false for paths that cannot be accessed, so
                        // such entries are dropped from the recent list too.
                        if (!File.Exists(RecentProjects[m_RecentPjtSelectedItem].ProjectFile))
                        {
                            //removing file
                            RecentProjectsHandler.Instance.RemoveRecentProject(RecentProjects[m_RecentPjtSelectedItem].ProjectFile);
                            string messageBoxText = GetStringResource("RecentPjtError");
                            string caption = GetStringResource("RecentPjtTitle");
                            bool activeFlag = DisplayMessage(caption, messageBoxText);
                        }
                        else
                        {
                            // The file exists, so the path goes to RecentProjectHandler to be
                            // opened.
                            RecentProjectHandler(RecentProjects[m_RecentPjtSelectedItem].ProjectFile);
                        }
                    }
                    // Resetting and raising change for both properties clears the list highlight
                    // and makes the view re-read RecentProjects, so a removed entry disappears.
                    m_RecentPjtSelectedItem = -1;
                    OnPropertyChanged("RecentProjectSelectedItem");
                    OnPropertyChanged("RecentProjects");
                }
                else
                {
                    // An invalid index does not reset the field. Only the list is refreshed after
                    // the message.
                    string messageBoxText = GetStringResource("RecentPjtError");
                    string caption = GetStringResource("RecentPjtTitle");
                    bool activeFlag = DisplayMessage(caption, messageBoxText);
                    OnPropertyChanged("RecentProjects");
                }
            }
        }

        /// <summary>
        /// Unlike the recent list, an out-of-range index is ignored with no message. The field is
        /// set back to -1 in every case.
        /// </summary>
        public int RecoveredProjectSelectedItem
        {
            get
            {
                return m_RecoveredPjtSelectedItem;
            }
            set
            {
                m_RecoveredPjtSelectedItem = value;
                if (RecoveredProjects != null && RecoveredProjects.Count > 0 && RecoveredProjects.Count > m_RecoveredPjtSelectedItem && m_RecoveredPjtSelectedItem >= 0)
                {
                    // The auto-save file path is looked up from the selected project's file. That
                    // project file sets the application name, and the auto-save copy is what gets
                    // opened.
                    string autoSave = RecentProjectsHandler.Instance.RetrieveAutoSaveProject(RecoveredProjects[m_RecoveredPjtSelectedItem].ProjectFile);
                    string projName = RecoveredProjects[m_RecoveredPjtSelectedItem].ProjectFile;
                    SetApplicationName(projName);
                    OpenRecoveredFile(autoSave);
                }
                m_RecoveredPjtSelectedItem = -1;
                OnPropertyChanged("RecoveredProjectSelectedItem");
            }
        }

        public bool RibbonTabVisibility
        {
            get
            {
                return m_RibbonTabVisibility;
            }
            set
            {
                if (m_RibbonTabVisibility != value)
                {
                    m_RibbonTabVisibility = value;
                }
                OnPropertyChanged("RibbonTabVisibility");
            }
        }

        #region Constructor

        /// <summary>
        /// Order matters: commands are created before ViewTabInitialize and SubscripeEvents run,
        /// and the timer is started before the dimension callbacks are registered.
        /// </summary>
        public ApplicationViewModel(IRegionManager iRegionManager, IEventAggregator iEventAggregator, IDialogService dialogService,
                                    INavigationMediator mediator)
            : base(iRegionManager, iEventAggregator)
        {
            m_navMediator = mediator;
            m_eventAggregator = iEventAggregator;
            m_dialogService = dialogService;
            // The instance starts inactive.
            isActive = false;

            // Convert.ToInt32 turns a missing setting into 0. The value is in minutes and is
            // multiplied by 60000 below, so "5" gives 300000 ms. A result below 1 makes the
            // Interval setter throw ArgumentOutOfRangeException. Values above 35791 overflow int
            // arithmetic.
            int interval = Convert.ToInt32(ConfigurationManager.AppSettings["AutoSaveInterval"]);
            
            //code to show recovered project tab
            if(RecentProjectsHandler.Instance.RetrieveAutoSaveProject().Count >= 1)
                this.RecoveredProjVisibility = true;
            else
                this.RecoveredProjVisibility = false;

            // The commands with a second argument get a CanExecute delegate.
            // MeshQualityCheckCommand and RemoveRecentProjectCommand have none and are always
            // executable.
            LogCommand = new DelegateCommand<object>(SetLog, CanExecuteLog);
            ApplyThemeCommand = new DelegateCommand<object>(ApplyTheme, CanApplyTheme);
            OpenFileCommand = new DelegateCommand<object>(OpenFile, CanOpenFile);
            NewProjectCommand = new DelegateCommand<object>(NewProject, CanNewProject);
            RecentProjectCommand = new DelegateCommand<string>(OpenRecentProject, CanOpenRecentProject);
            SaveAsCommand = new DelegateCommand<object>(SaveAs, CanSaveAs);
            ExitCommand = new DelegateCommand<object>(Exit, CanExit);
            HomeCommand = new DelegateCommand(OpenHomePage, CanOpenHomePage);
            AboutCommand = new DelegateCommand(OpenAboutWindow, CanOpenAboutWindow);
            UserManualCommand = new DelegateCommand(OpenUserManual, CanOpenUserManual);
            ColorConventionCommand = new DelegateCommand(OpenColorConvention, CanOpenColorConvention);
            PreferenceCommand = new DelegateCommand(OpenUserPreference, CanOpenUserPreference);
            BrowseFolderCommand = new DelegateCommand(BrowseFile, CanBrowseFile);
            PrintCommand = new DelegateCommand(Print, CanPrint);
            NavCommand = new DelegateCommand<object>(Navigate, CanNavigate);
            MeshQualityCheckCommand = new DelegateCommand(CheckMeshQuality);
            RemoveRecentProjectCommand = new DelegateCommand<string>(RemoveRecentProject);
            ViewTabInitialize();
            SubscripeEvents();

            //Declaring the background worker            
            autoSaveWorker.DoWork += new DoWorkEventHandler(bw_DoWork);
            // Because the worker is static, these subscriptions pile up across instances and each
            // one keeps this instance reachable.
            autoSaveWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bw_RunWorkerCompleted);

            //Declaring the Event Handler for Timer
            autoSaveTimer.Tick += new EventHandler(AutoSave);

            //Interval in milliseconds
            autoSaveTimer.Interval = (60000 * interval);           

            // Setting Enabled already starts the timer; Start sets the same flag.
            autoSaveTimer.Enabled = true;
            //Starting the Timer
            autoSaveTimer.Start();

            // The communicator is shared. Each instance adds its own "Dimension" and "Zoom"
            // entries to its Callback list, pointing at Refersher and ZoomRefresher.
            m_dimensionCommunicator = DimensionCommunicator.GetInstance();
            m_dimensionCommunicator.Callback.Add(new KeyValuePair<string, Action>("Dimension", Refersher));
            m_dimensionCommunicator.Callback.Add(new KeyValuePair<string, Action>("Zoom", ZoomRefresher));
            // The view tab starts hidden. The static IsRibbonLoaded flag is reset for all
            // instances each time a view model is built.
            IsViewTabVisible = false;
            IsRibbonLoaded = false;

           
            //For changing the header title when ship type is selected
            m_eventAggregator.GetEvent<ProjectEvent>().Subscribe(args => OnShipModeTypeChangedHandler());
        }
        #endregion


        /// <summary>
        /// Nullable so each dimension mode can be unset as well as on or off.
        /// </summary>
        private bool? m_IsHorizontalOn;
        private bool? m_isVerticalOn;
        private bool? m_isAlignedOn;
        private bool? m_isAngularOn;

        /// <summary>
        /// Tri-state flags for the zoom, zoom-by-area, fit-to-window, pan and select tools.
        /// </summary>
        private bool? m_isZoom;
        private bool? m_isZoomByArea;
        private bool? m_isFitToWindow;
        private bool? m_isPan;
        private bool? m_isSelect;
        private Action m_HideActionEvent;
    }
}
