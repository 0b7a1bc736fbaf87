/*
 * Starts the desktop application: it refuses a second running instance, exits when the native
 * license check returns -1, then installs global exception handlers, runs the Unity-based Prism
 * bootstrapper and resolves services from the shared container. Startup then registers region
 * views and starts the external process through the launcher. Once the launcher reports the start,
 * command-line options are applied on the UI thread to open a project or show the welcome view.
 * Exceptions from the dispatcher, other threads and unobserved tasks are routed to OnException. On
 * exit, a connected external process is told to quit and is awaited before base shutdown runs.
 */
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserInterface.ViewModels;
using Csrs.UserInterface.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.UserInterface
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : CsrsApplication
    {
        /// <summary>
        /// Initialize reuses this when it is already set; otherwise it comes from UnityInitializer.
        /// </summary>
        IUnityContainer m_Container;
        private IRegionManager _rm = null;
        ILoggerFacade m_logger;
        private ISocketServices m_socketServices;
        /// <summary>
        /// True when another process with this name was running at startup; the three exception
        /// handlers and OnExit skip their work while it is set.
        /// </summary>
        bool m_alreadyOpened = false;
        /// <summary>
        /// Assigned only in OnExit, from the launcher's process id, so that exit can wait for that
        /// process to end.
        /// </summary>
        private Process _patranProcess = null;

        /// <summary>
        /// Verifies the License
        /// </summary>
        /// <returns>License Status</returns>
        [DllImport("Licensing.dll", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl, EntryPoint = "VerifyLicense")]
        public static extern int VerifyLicense(string strAppName, string strAppVersion, string strURL, string strEmailAddress, string strCompany);

        /// <summary>
        /// Prevent Multiple Instances of the app from running
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void OnStartup(StartupEventArgs e)
        {
            // Prevent Multiple Instances of the app from running
            var currProcess = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
            // The returned list includes this process, so a length above 1 means at least one
            // other process shares its name.
            m_alreadyOpened = currProcess.Length > 1;
            if (m_alreadyOpened)
            {
                // Ideally this messagebox should appear as a CSR.NET Dialog
                MessageBox.Show("Northwind CSR FEA Application is already running");
                // Exit ends the process at once, so no startup step below runs for the duplicate
                // instance.
                Environment.Exit(0);
            }
            else
            {
                // Sets AppContext.Instance.LicenseStatus; if the native call throws, the exception
                // is only logged and the status keeps whatever value it already had.
                CheckLicense();
                // Only -1 stops startup here; any other status lets it continue.
                if (Csrs.Common.AppContext.Instance.LicenseStatus == -1)
                {
                    Environment.Exit(0);
                    return;
                }

                // setting the frame rate of the animation this.
                Timeline.DesiredFrameRateProperty.OverrideMetadata(
                  typeof(Timeline),
                  new FrameworkPropertyMetadata { DefaultValue = 10 });

                // Runs only after the instance and license checks pass, and after every Timeline's
                // default frame rate has been lowered to 10.
                base.OnStartup(e);

                // Resolves the event aggregator from the UnityInitializer container before the
                // bootstrapper has run.
                SubscribeAppReset();

                // The bootstrapper makes the Shell the MainWindow, so closing the Shell ends the
                // application and leads to OnExit.
                Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;

                //Catching unhandled exceptions at application level
                this.DispatcherUnhandledException += new DispatcherUnhandledExceptionEventHandler(App_DispatcherUnhandledException);
                // Catch exceptions from all threads in the AppDomain.
                AppDomain.CurrentDomain.UnhandledException += new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException);

                // Catch exceptions from each AppDomain that uses a task scheduler for async operations.
                TaskScheduler.UnobservedTaskException += new EventHandler<UnobservedTaskExceptionEventArgs>(TaskScheduler_UnobservedTaskException);

                CsrsBootstrapper bootstrapper = new CsrsBootstrapper();
                // Run builds the container, registers services and creates and shows the Shell
                // through the overrides in CsrsBootstrapper.
                bootstrapper.Run();
                // Set after Run, so ERROR is the default level; a later -l argument can change it
                // to DEBUG or INFO.
                Logger.LogConfigurator.SetLogLevel("ERROR");
                // A null name resolves the default, unnamed IRegionManager registration.
                _rm = CsrsFrameworkHelper.ResolveContainerObject<IRegionManager>(null);

                // Needs _rm from the line above, because Initialize registers the ribbon view
                // through it.
                Initialize();
                SetToolTipTime();

                // Resolved by name; the bootstrapper registers this launcher with a
                // container-controlled lifetime, so OnExit gets the same instance and its
                // ProcessId.
                IPatranLauncher patranLauncher = CsrsFrameworkHelper.ResolveContainerObject<IPatranLauncher>("PatranLauncher");
                // Attached before StartPatran so a start event raised during that call is not
                // missed.
                patranLauncher.PatranStarted += (sender, args) =>
                {
                    // BeginInvoke queues parsing on the UI thread at ApplicationIdle priority,
                    // after higher-priority dispatcher work such as input and rendering; e.Args is
                    // captured from OnStartup, and the parse result is discarded.
                    this.Dispatcher.BeginInvoke(new System.Action(() => ParseCommandLineArguements(e.Args)), DispatcherPriority.ApplicationIdle);
                };
                patranLauncher.StartPatran();

                // Replaces the culture of the calling UI thread only; other threads keep their
                // own.
                SetDateFormat();
            }
        }

        private void Initialize()
        {
            //Initializing Container and Region Manager Instances
            m_Container = m_Container == null ? UnityInitializer.GetContainer() : m_Container;
            m_socketServices = m_Container.Resolve<ISocketServices>();
            m_logger = m_logger == null ? m_Container.Resolve<ILoggerFacade>() : m_logger;
            //Register views with RegionManager after Shell is Loaded
            CsrsFrameworkHelper.ResolveContainerObject<ApplicationView>("ApplicationView");
            // Prism calls the factory when RibbonBarRegion exists or is created, resolving the
            // singleton RibbonMenuView that Shell registers by name.
            _rm.RegisterViewWithRegion("RibbonBarRegion", () => { return CsrsFrameworkHelper.ResolveContainerObject<Object>("RibbonMenuView"); });
            //Initialize the App after the Shell is Loaded
            Task.Factory.StartNew(InitializeApp);
           
        }
       
        /// <summary>
        /// Runs on a thread-pool task started by Initialize, so Initialize returns without waiting
        /// for it.
        /// </summary>
        private void InitializeApp()
        {
            try
            {
                // Region registration touches UI objects, so it is queued back to the dispatcher;
                // BeginInvoke returns at once and SetLicenseKey then runs on the background thread
                // without waiting for it.
                this.Dispatcher.BeginInvoke(new System.Action(() =>
                {
                    //Register Remaining Views with Respective Regions
                    _rm.RegisterViewWithRegion("StatusBarRegion", () => { return CsrsFrameworkHelper.ResolveContainerObject<Object>("StatusBarView"); });
                    _rm.RegisterViewWithRegion("ErrorWindowRegion", () => { return CsrsFrameworkHelper.ResolveContainerObject<Object>("ErrorWindow"); });
                }), DispatcherPriority.Normal);

                //Set the Synfusion License
                SetLicenseKey();
            }
            catch (Exception ex)
            {
                // Catches failures from queuing the registrations and from SetLicenseKey; an
                // exception inside the queued lambda happens later on the UI thread and reaches
                // App_DispatcherUnhandledException instead.
                Logger.LogManager.LogException(ex, EnumCategory.Error, EnumPriority.Medium);
            }
        }

        private void SetToolTipTime()
        {
            // 60 * 60 * 1000 = 3,600,000 ms, so a tooltip stays up for one hour; overriding on
            // DependencyObject makes this the default for every element that sets no value of its
            // own.
            System.Windows.Controls.ToolTipService.ShowDurationProperty.OverrideMetadata(
            typeof(DependencyObject),
            new FrameworkPropertyMetadata(60 * 60 * 1000));
        }

        /// <summary>
        /// A new application instance (project) will be created and
        /// all the services will be reset for new application instance (project)
        /// </summary>
        void SubscribeAppReset()
        {
            // Each handler is subscribed with ThreadOption.PublisherThread, so it runs
            // synchronously on the thread that publishes ProjectEvent.
            // keepSubscriberReferenceAlive is true, so the aggregator holds strong references and
            // the handlers stay subscribed for the application's life.
            var eventAggregator = UnityInitializer.GetContainer().Resolve<IEventAggregator>();
            eventAggregator.GetEvent<ProjectEvent>().Subscribe(Csrs.Common.CsrsManageDependency.Reset, ThreadOption.PublisherThread, true);
            eventAggregator.GetEvent<ProjectEvent>().Subscribe(Csrs.Common.AppContext.Reset, ThreadOption.PublisherThread, true);
            eventAggregator.GetEvent<ProjectEvent>().Subscribe(Csrs.Common.ValidationRules.DependentPropertyValidator.Reset, ThreadOption.PublisherThread, true);
            //For Keyboard Navigation
            eventAggregator.GetEvent<ProjectEvent>().Subscribe(Csrs.Common.CsrsFocusManager.Reset, ThreadOption.PublisherThread, true);
        }

        /// <summary>
        /// Checks the License for Application
        /// </summary>
        void CheckLicense()
        {
            // ApplicationName must be present in appSettings; a missing key gives null, and
            // ToString then throws outside the try block, so that exception leaves CheckLicense.
            string strAppName = ConfigurationManager.AppSettings["ApplicationName"].ToString();
            string strAppVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            char[] charArr = strAppVersion.ToCharArray();
            string strURL = "https://www.northwind.example/en/csrproducts/";
            string strEmailAddress = "support@northwind.example";
            string strCompany = "Northwind";

            try
            {
                Csrs.Common.AppContext.Instance.LicenseStatus = VerifyLicense(strAppName, string.Concat(charArr[0].ToString(), charArr[1].ToString()), strURL, strEmailAddress, strCompany);
            }
            catch (Exception ex)
            {
                // A missing DLL or entry point surfaces here as DllNotFoundException or
                // EntryPointNotFoundException and is only logged.
                Logger.LogManager.LogException(ex, EnumCategory.Error, EnumPriority.Medium);
            }
        }

        /// <summary>
        /// Handle Task Level Unhandled Exception
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            if (!m_alreadyOpened)
            {
                // Marking the exception observed stops the runtime from escalating it when the
                // faulted task is finalized.
                e.SetObserved();
                var exception = e.Exception;
                // GetBaseException returns the innermost exception, so OnException gets the root
                // cause rather than the AggregateException wrapper.
                this.OnException(this, exception.GetBaseException());
            }
        }

        /// <summary>
        /// Handles App Domain Level Unhanled Exception
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            if (!m_alreadyOpened)
            {
                var exception = e.ExceptionObject as Exception;
                // This event only reports; when e.IsTerminating is true the process still ends
                // after the handler returns.
                this.OnException(this, exception.GetBaseException());
            }
        }

        /// <summary>
        /// Handles unhandled Application level exception
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments</param>
        void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (!m_alreadyOpened)
            {
                this.OnException(this, e.Exception);
                // Handled = true keeps the dispatcher running instead of letting the exception end
                // the application.
                e.Handled = true;
            }
        }

        /// <summary>
        /// It will set the date format into dd MMM. yyyy format
        /// e.g. 23 Nov. 2007
        /// </summary>
        private void SetDateFormat()
        {
            // An empty name creates a writable instance of the invariant culture, so its format
            // properties can be changed.
            CultureInfo newCulture = new CultureInfo("");
            // dd pads the day to two digits and MMM gives the invariant abbreviated month name,
            // followed by a literal period.
            newCulture.DateTimeFormat.ShortDatePattern = "dd MMM. yyyy";
            newCulture.DateTimeFormat.DateSeparator = ".";
            Thread.CurrentThread.CurrentCulture = newCulture;
        }

        /// <summary>
        /// Parses CommandLine Arguments
        /// </summary>
        /// <param name="_args">command line arguments</param>
        /// <returns>False if parsing the arguments failed</returns>
        public bool ParseCommandLineArguements(string[] _args)
        {
            // Stays false unless a -f/-F option or a single bare argument names a project.
            bool flgDynamicProfile = false;
            string strArgument = string.Empty;
            try
            {
                //If the Arguments are Loaded
                for (int a = 0; a < _args.Length; a += 2)
                {
                    // Arguments are read as option/value pairs, and a trailing element with no
                    // value is skipped; e.g. {"-l","1","-f"} applies -l 1 and ignores -f.
                    if (!a.Equals(_args.Length - 1))
                    {
                        if (_args[a] != null && _args[a + 1] != null)
                        {
                            // Matching is exact and case-sensitive apart from the listed
                            // upper-case forms; an unknown option is ignored together with its
                            // value.
                            switch (_args[a])
                            {
                                case "-l":
                                case "-L":
                                    {
                                        // Values other than "1" and "2" leave the ERROR level set
                                        // during startup.
                                        if (_args[a + 1].Equals("1"))
                                        {
                                            Logger.LogConfigurator.SetLogLevel("DEBUG");
                                        }
                                        if (_args[a + 1].Equals("2"))
                                        {
                                            Logger.LogConfigurator.SetLogLevel("INFO");
                                        }
                                    }
                                    break;

                                case "-f":
                                case "-F":
                                    {
                                        flgDynamicProfile = true;
                                        // When several -f options are given, the last one wins.
                                        strArgument = _args[a + 1];
                                    }
                                    break;
                            }
                        }
                    }
                }
                // A single argument never reaches the switch, because index 0 is also the last
                // index, so it is taken as the project path or keyword; e.g. {"plate.prj"} opens
                // plate.prj if it exists.
                if (_args.Length.Equals(1))
                {
                    flgDynamicProfile = true;
                    strArgument = _args[0];
                }

                if (flgDynamicProfile)
                {
                    ApplicationViewModel vm = (ApplicationViewModel)UnityInitializer.GetContainer().Resolve<ApplicationViewModel>();
                    // ToLower lets "NewProject" match too; a path that does not exist also falls
                    // back to creating a new project.
                    if ("newproject" == strArgument.ToLower() || !File.Exists(strArgument))
                    {
                        vm.CreateNewProject();
                    }
                    else
                    {
                        // If loading fails, the welcome view is shown only when the feature
                        // service does not authenticate the active user; otherwise no navigation
                        // happens here.
                        if (!vm.LoadProject(strArgument))
                        {
                            if (!UnityInitializer.GetContainer().Resolve<IFeatureService>().AuthenticateActiveUser())
                            {
                                _rm.RequestNavigate("ApplicationRegion", new Uri("WelcomeView", UriKind.Relative));

                            }

                        }
                    }
                }
                else
                {
                    // With no project argument, e.g. an empty array, startup ends on the welcome
                    // view in ApplicationRegion.
                    _rm.RequestNavigate("ApplicationRegion", new Uri("WelcomeView", UriKind.Relative));
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one from project loading, is reported, then the welcome
                // view is shown and false is returned; true means only that no exception occurred.
                OnException(this, ex.GetBaseException());
                _rm.RequestNavigate("ApplicationRegion", new Uri("WelcomeView", UriKind.Relative));
                return false;
            }
            return true;
        }

        protected override void OnExit(ExitEventArgs e)
        {
            try
            {
                if (!m_alreadyOpened)
                {
                    // The external process is shut down only when the socket service reports a
                    // connection.
                    if (m_socketServices.IsPatranConnected)
                    {
                        m_logger.Log("Patran is running", Category.Debug, Priority.High);

                        IPatranLauncher patranView = CsrsFrameworkHelper.ResolveContainerObject<IPatranLauncher>("PatranLauncher");
                        var objAllProcesses = Process.GetProcesses();
                        // GetProcessById throws if the launcher's process has ended, so the code
                        // first checks whether any process with the expected name is running.
                        if (objAllProcesses.Any(a => a.ProcessName.Equals("patran")))
                        {
                            _patranProcess = Process.GetProcessById(patranView.ProcessId);
                            // The interop call gets that process's main window handle before the
                            // exit command is sent over the socket.
                            CsrsApplicationInterop.DisablePowerPointClosePrompt(_patranProcess.MainWindowHandle, IntPtr.Zero);
                            m_socketServices.SendCommand("csrs_patran.exit|");
                            m_logger.Log("Patran Quit Command Sent", Category.Debug, Priority.High);

                            // WaitForExit has no timeout, so shutdown blocks until that process
                            // ends.
                            _patranProcess.WaitForExit();
                            m_logger.Log("Waited for Patran to Quit", Category.Debug, Priority.High);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors, including an ended process id, are logged and reported; the finally
                // block still runs base shutdown.
                m_logger.Log("Exception in OnExit", Category.Debug, Priority.High);
                OnException(this, ex.GetBaseException());
            }
            finally
            {
                // Runs on every path, so base.OnExit always executes; the socket service reference
                // is dropped first.
                m_socketServices = null;
                base.OnExit(e);
                m_logger.Log("after base.OnExit", Category.Debug, Priority.High);
            }
        }
    }
}
