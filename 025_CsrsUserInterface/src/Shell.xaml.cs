/*
 * Main window resolved from the container by the bootstrapper, with its view model, container and
 * region manager injected through the constructor. When loaded it registers its view model
 * instance and the named views and services, then navigates ApplicationRegion to AppInitialize, so
 * those registrations must come first. On closing it asks the view model whether the application
 * may close and cancels the close when the view model refuses. On the first resize in normal state
 * it widens itself by one pixel.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.StiffenerLibrary;
using Csrs.UserInterface.ViewModels;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Windows.Controls.Ribbon;


namespace Csrs.UserInterface
{
    public partial class Shell : RibbonWindow
    {
        IRegionManager m_regionManager = null;
        IUnityContainer m_container = null;
        private bool m_isChanged = false;


        public Shell(ApplicationViewModel appShellVM, IUnityContainer container, IRegionManager regionManager)
        {
            InitializeComponent();
            this.DataContext = appShellVM;
            m_regionManager = regionManager;
            m_container = container;
            this.Loaded += new RoutedEventHandler(Shell_Loaded);
            this.Closing += new CancelEventHandler(Shell_Closing);
            this.SizeChanged += Shell_SizeChanged;
            m_isChanged = false;
        }

        private void Shell_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Normal)
            {
                if (m_isChanged != true)
                {
                    // The flag makes this nudge and forced layout happen once per window; changing
                    // Width raises SizeChanged again, which then finds the flag set.
                    this.Width = this.Width + 1;
                    m_isChanged = true;
                    this.UpdateLayout();
                }
            }
        }

        void Shell_Closing(object sender, CancelEventArgs e)
        {
            var sW = new Stopwatch();
            sW.Start();
            // When CanCloseApplication says no, CloseApplication(true) still gets to close; the
            // close is cancelled only when both return false.
            if (!(this.DataContext as ApplicationViewModel).CanCloseApplication())
            {
                if (!(this.DataContext as ApplicationViewModel).CloseApplication(true))
                {
                    e.Cancel = true;
                }
            }
            sW.Stop();
            // The elapsed time includes any interaction inside CloseApplication and is logged even
            // when the close is cancelled.
            Logger.LogManager.Log(string.Format("{0} time - {1}", "Application Exit", sW.Elapsed), EnumCategory.Performance, EnumPriority.Medium);
        }

        private void Shell_Loaded(object sender, RoutedEventArgs e)
        {
            // Registers this exact view model as the container's ApplicationViewModel, so
            // AppInitialize and App.ParseCommandLineArguements get the Shell's instance instead of
            // a new one.
            UnityInitializer.GetContainer().RegisterInstance(this.DataContext as ApplicationViewModel);
            
            // Views are registered as object under a name, which is how Prism navigation resolves
            // a Uri such as "AppInitialize"; AppInitialize and WelcomeView get a new instance per
            // resolve, the lines below with ContainerControlledLifetimeManager are singletons.
            m_container.RegisterType<object, Csrs.UserInterface.Views.AppInitialize>("AppInitialize");
            m_container.RegisterType<object, Csrs.UserInterface.Views.WelcomeView>("WelcomeView");
            m_container.RegisterType<object, ApplicationView>("ApplicationView", new ContainerControlledLifetimeManager());
            m_container.RegisterType<object, Csrs.UserInterface.Views.RibbonMenuView>("RibbonMenuView", new ContainerControlledLifetimeManager());
            m_container.RegisterType<object, Csrs.UserInterface.Views.StatusBarView>("StatusBarView", new ContainerControlledLifetimeManager());
            m_container.RegisterType<object, Csrs.UserInterface.Views.ErrorWindow>("ErrorWindow", new ContainerControlledLifetimeManager());
            m_container.RegisterType<ICsrsApplicationBusyService, Csrs.UserInterface.Views.CsrsApplicationBusyIndicator>();
            m_container.RegisterType<IBusyIndicator, Csrs.CustomControls.CsrsApplicationBusyIndicator>("BusyIndicator");
            m_container.RegisterType<IProgressbar, Csrs.UserInterface.ViewModels.StatusBarViewModel>("Progressbar", new ContainerControlledLifetimeManager());
            
            // The two registrations use separate lifetime managers, so the kernel interface and
            // the API interface resolve to two different StiffenerCalculator instances.
            m_container.RegisterType<IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator", new ContainerControlledLifetimeManager());
            m_container.RegisterType<IInternalApplicationInterface, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculatorAPI", new ContainerControlledLifetimeManager());

            // Comes after the registrations it needs, including the view model instance that
            // AppInitialize resolves in its constructor.
            m_regionManager.RequestNavigate("ApplicationRegion", new Uri("AppInitialize", UriKind.Relative));
            m_container.RegisterInstance<ICsrsApplicationService>(new CsrsApplicationService());

            //Enable customized log
            ((CsrsLogger)m_container.Resolve<ILoggerFacade>()).Initialize();
        }
    }
}
