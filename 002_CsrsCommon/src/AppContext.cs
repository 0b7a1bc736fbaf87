using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Prism.Utilities;
using System;
using System.Configuration;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Logging;

using Point = System.Windows.Point;
using Csrs.Interfaces;

namespace Csrs.Common
{
    /// <summary>
    /// This class mainly used to maintain application mode and other 
    /// common variables across application 
    /// </summary>
    public partial class AppContext
    {
        #region Variables

        /// <summary>
        /// This mainly used to instantiate itself
        /// </summary>
        private static AppContext m_instance = null;

        #endregion

        #region Private Properties

        // Locking For Views of FT , CI and LCI
        public ContainerControlledLifetimeManager _lifeCIView { get; set; } = null;
        /// <summary>
        /// Each lifetime manager below starts null and is assigned from outside this class; a Reset
        /// replaces the instance, so every one of them goes back to null.
        /// </summary>
        public ContainerControlledLifetimeManager _lifeCIVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeBHDIView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeBHDIVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeWebFrameTableView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeWebFrameTableVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeBHDFrameTableVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeBHDFrameTableView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeFrameTableVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeFrameTableView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeGraphicsView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeGraphicsRegionView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeGraphicsRegionVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifePrincipleParticularsView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifePrincipleParticularsVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifePrincipleParticularsDHOTBHDView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifePrincipleParticularsDHOTBHDVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeBendingMomentView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeBendingMomentVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeShearForceView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeShearForceVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeDraughtView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeDraughtVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeCargoHoldView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeCargoTankView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeCargoTankVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeSteelCoilView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeSteelCoilVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeBowImpactView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeBowImpactVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeRelativeDisplacementView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeRelativeDisplacementVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeDeckLoadingView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeDeckLoadingVM { get; set; } = null;

        public ContainerControlledLifetimeManager _lifeTimeLoadsGraphicsView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeLoadsGraphicsVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeLoadsEyeshotView { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeLoadsEyeshotVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeLDCSOTVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeLDCSBCVM { get; set; } = null;

        public ContainerControlledLifetimeManager _lifeTimeLocalLoads { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeLocalLDCSOTVM { get; set; } = null;
        public ContainerControlledLifetimeManager _lifeTimeLocalLDCSBCVM { get; set; } = null;

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor is private so instances come only from Current and Reset, which keeps
        /// one shared context at a time.
        /// </summary>
        private AppContext() { }

        #endregion

        #region Public Variables

        /// <summary>
        /// Current application active view
        /// </summary>
        public string CurrentView;

        /// <summary>
        /// Current application active module
        /// </summary>
        public string CurrentModule;

        /// <summary>
        /// To determine whether the application is in undo mode
        /// </summary>        
        public bool IsUndoProgress = false;
        #endregion

        #region Public Properties

        /// <summary>The name of the screen used last.</summary>
        public string LastUsedModel { get; set; }

        /// <summary>
        /// This mainly used to instantiate AppContext class
        /// </summary>
        public static AppContext Current
        {
            get
            {
                // Lazy creation with no lock: two threads reading Current for the first time at
                // once could each build an instance, so first access is expected from one thread.
                if (m_instance == null)
                {
                    m_instance = new AppContext();
                }
                return m_instance;
            }
        }

        /// <summary>
        /// This will provide information about the application mode.
        /// </summary>
        public ShipModeTypes ApplicationMode { get; set; }

        /// <summary>
        /// Read-only; it is derived from ShipType and only changes when ShipType is assigned.
        /// </summary>
        public ShipType RuleEngineShipType
        {
            get
            {
                return m_ruleEngineshipType;
            }
        }

        /// <summary>
        /// This will provide information about the rule version selected.
        /// </summary>
        public EnumRuleVersions RuleVersion { get; set; }

        /// <summary>
        /// This property is used on close to flash project is modified or not.
        /// </summary>
        public bool IsModelActivated
        {
            get
            {
                return isModelActivated;
            }
            set
            {
                isModelActivated = value;
            }
        }

        /// <summary>
        /// Info is the starting level; Reset carries the current level over to the new instance, so
        /// logging detail survives a project reset.
        /// </summary>
        private Category m_LogType = Category.Info;
        public Category LogType
        {
            get
            {
                return m_LogType;
            }
            set
            {
                m_LogType = value;
            }
        }

        /// <summary>
        /// This property is used get/set the model id.
        /// </summary>
        private int m_modelID;
        public int ModelID
        {
            get
            {
                return m_modelID;
            }
            set
            {
                m_modelID = value;

            }
        }

        private int m_PatranLicenseMode;
        public int PatranLicenseMode
        {
            get
            {
                return m_PatranLicenseMode;
            }
            set
            {
                m_PatranLicenseMode = value;
            }
        }

        /// <summary>
        /// The case the ship's weight and buoyancy are worked out for: its ship type, as the
        /// basic data task reads it beside the ship type.
        /// </summary>
        public static ShipType LoadCase
        {
            get { return Current.ShipType; }
        }

        /// <summary>
        /// This property used to store information about selected vessel type.
        /// </summary>
        private ShipType m_shipType;
        private ShipType m_ruleEngineshipType = ShipType.None;
        /// <summary>The ship type the project chose (ShipType), as the bulkhead frame table names it.</summary>
        public ShipType ShipTypeSeleted => ShipType;

        public ShipType ShipType
        {
            get
            {
                return m_shipType;
            }
            set
            {
                m_shipType = value;
                // Both DHOT variants map to the shared DHOT rule engine type and every other type
                // maps to None, e.g. DHOTWithCorr gives DHOT and any non-DHOT type gives None.
                m_ruleEngineshipType = (value == ShipType.DHOTWithCorr || value == ShipType.DHOTWithoutCorr ? ShipType.DHOT : ShipType.None);
            }
        }

        public bool IsLocalModel
        {
            get
            {
                return m_isLocalModel;
            }
            set
            {
                m_isLocalModel = value;
            }
        }

        /// <summary>
        /// This property is used to store Basic Data application selected properties
        /// </summary>
        private bool m_isBasicDataShowAllChecked;
        public bool IsBasicDataShowAllChecked
        {
            get
            {
                return m_isBasicDataShowAllChecked;
            }
            set
            {
                m_isBasicDataShowAllChecked = value;
            }
        }

        /// <summary>
        /// This property is used to store Basic Data application selected properties
        /// </summary>
        private bool m_isBasicDataSelectionChanged;
        public bool IsBasicDataSelectionChanged
        {
            get
            {
                return m_isBasicDataSelectionChanged;
            }
            set
            {
                m_isBasicDataSelectionChanged = value;
            }
        }


        /// <summary>
        /// These three flags are static, so Reset does not clear them; they keep their values
        /// across project resets until assigned again.
        /// </summary>
        private static bool m_isProfileViewDrawn = false;
        private static bool m_isCompartmentInfo = false;
        private static bool m_isPlaneViewDrawn = false;

        /// <summary>
        /// This property is used to indecate whether profile view is drawn or not.
        /// </summary>
        public static bool IsProfileViewDrawn
        {
            get
            {
                return m_isProfileViewDrawn;
            }
            set
            {
                m_isProfileViewDrawn = value;
            }
        }

        /// <summary>
        /// This property is used to indecate whether plane view is drawn or not.
        /// </summary>
        public static bool IsPlaneViewDrawn
        {
            get
            {
                return m_isPlaneViewDrawn;
            }
            set
            {
                m_isPlaneViewDrawn = value;
            }
        }
        public static bool IsCompartmentInfo
        {
            get
            {
                return m_isCompartmentInfo;
            }
            set
            {
                m_isCompartmentInfo = value;
            }
        }

        private bool m_isDimensionCompleted = true;
        private bool m_isLocalModel;
        /// <summary>
        /// This property helps to get all dimensions are completed or not.
        /// </summary>
        public bool IsDimensionCompleted
        {
            get
            {
                return m_isDimensionCompleted;
            }
            set
            {
                m_isDimensionCompleted = value;
            }
        }


        /// <summary>
        /// This property helps to get import model operation is successful or not
        /// </summary>
        private bool isImportSuccessful = false;
        public bool IsImportSuccessful
        {
            get
            {
                return isImportSuccessful;
            }
            set
            {
                isImportSuccessful = value;
            }
        }

        private string m_projectName;

        /// <summary>
        /// This property used to get project name from Application Mode
        /// </summary>
        public string ProjectName
        {
            get
            {
                return m_projectName;
            }
            set
            {
                // The field is stored before logging, so the name is kept even if the logging or
                // title update below throws.
                m_projectName = value;                
                CsrsLogger logger = null;                

                try
                {
                    // The cast assumes the registered ILoggerFacade is a CsrsLogger; if Resolve or
                    // the cast throws, logger is still null and the catch block fails with a null
                    // reference.
                    logger = (CsrsLogger)ContainerBootstrapper.Container.Resolve<ILoggerFacade>();
                    logger.WritetoFile("ProjectName set to:" + m_projectName + " :setter");
                    // The window title becomes "<project> - <ApplicationName>"; it throws if there
                    // is no main window or the ApplicationName app setting is missing, and that
                    // lands in the catch.
                    Application.Current.MainWindow.Title = m_projectName + " - " + ConfigurationManager.AppSettings["ApplicationName"].ToString();
                }
                catch (Exception ex)
                {
                    logger.LogError(ex.Message, Category.Exception, Priority.High);
                }
            }
        }

        /// <summary>
        /// Static, so it is kept across Reset like the view-drawn flags.
        /// </summary>
        private static bool m_isModelingRequired = false;

        /// <summary>
        /// This property used to get IsModelingRequired Flag for Project
        /// </summary>
        public static bool IsModelingRequired
        {
            get
            {
                return m_isModelingRequired;
            }
            set
            {
                m_isModelingRequired = value;
            }
        }

        /// <summary>
        /// This property is used to store undo\redo last updated rule version.
        /// </summary>
        public EnumRuleVersions LastUpdatedRuleVersion { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// This Method takes takes ShipModeltypes as input ans resets AppContext to its default values
        /// </summary>
        /// <param name="arg"></param>
        public static void Reset(ShipModeTypes arg)
        {
            // Dereferences m_instance directly rather than Current, so Reset throws if called
            // before Current has been read once.
            var argLogType = m_instance.LogType;

            // Every instance field, including the lifetime managers and project data, returns to
            // its default; only the log level and the passed mode are carried forward.
            m_instance = new AppContext();
            m_instance.LogType = argLogType;
            m_instance.ApplicationMode = arg;
            // The title drops the project name and shows only the ApplicationName setting.
            Application.Current.MainWindow.Title = ConfigurationManager.AppSettings["ApplicationName"].ToString();
        }

        #endregion

        #region Robustness Changes 

        private bool isModelActivated = false;
        private bool m_isHatchCoaming;

        public bool IsHatchCoaming
        {
            get
            {
                return m_isHatchCoaming;
            }
            set
            {
                m_isHatchCoaming = value;
            }
        }

        #endregion
    }
}
