/*
 * Handles the File and Help menu commands of the application view model: opening, saving and
 * save-as of project files, going back to the home page, exiting, picking the logging level and
 * showing modal help windows. Each command method has a matching Can method. The open, exit and
 * home-page guards call CheckModifyStatus only while IsModify is set. Open and Save As both load
 * the project with DeserializeRootDataModel and then call NavigateToProjectView. That call resets
 * the breadcrumb and switches the outlook bar task items between the local and whole-ship layouts
 * according to IsLocalFEModel. Going home tears the session down by deactivating ribbon tabs,
 * releasing cached view models from the Unity container and creating a fresh map instance.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.Logging;
using Csrs.Common.Services;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows;
using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using Microsoft.Practices.Unity;
using ContainerControlledLifetimeManager = Unity.Lifetime.ContainerControlledLifetimeManager;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using System.Printing;
using Stema.Controls;
using Csrs.CustomControls;

namespace Csrs.UserInterface.ViewModels
{
    /// <summary>
    /// ApplicationViewModel
    /// </summary>
    public partial class ApplicationViewModel : BaseViewModel
    {
        #region Methods

        /// <summary>
        /// Open a file using OpenFileDialog
        /// </summary>
        /// <param name="arg"> command parameter </param>
        public void OpenFile(object arg)
        {
            // The stopwatch starts before the file dialog opens, so the logged loading time also
            // includes the time the user spends choosing a file.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();

            // The filter offers "All files", so any file can be picked; the extension is checked
            // again below.
            openFileDialog.Filter = "csrh2 files (*.csrh2)|*.csrh2|All files (*.*)|*.*";

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // If IsProjectReadOnly reports the chosen project as read-only, a dialog is shown
                // and the method returns before anything is loaded or navigated.
                if (IsProjectReadOnly(openFileDialog.FileName))
                {
                    string strCaption = Resources.ReadOnlyProject;
                    string strMsg = "Contoso CSR FEA";
                    var dialogResult = m_dialogService.ShowDialog(strMsg, strCaption);
                    return;
                }
                var fileExtension = Path.GetExtension(openFileDialog.FileName);
                // A file is refused if its extension differs from m_FileExtension. A name ending
                // in "_Assessment" plus that extension is also refused, even though its extension
                // matches.
                if (fileExtension != m_FileExtension || openFileDialog.FileName.Contains("_Assessment" + m_FileExtension))
                {
                    string strCaption = Resources.OpenPjtTitle;
                    string strMsg = Resources.OpenPjtError;
                    m_dialogService.ShowDialog(strCaption, strMsg, MessageBoxButton.OK);
                    return;
                }
                else
                {
                    // With unsaved changes and no debugger attached, the chosen file is passed to
                    // Start and the method returns after setting the session flag. The current
                    // project is never replaced in place, so its unsaved edits stay.
                    if (this.IsModify && !Debugger.IsAttached)
                    {
                        openFileDialog.FileName.Start();

                        SetModelingTaskIDOpenPrjoect();
                        return;
                    }
                }
                // A null result means the file could not be read as a project. It leads to the
                // error dialog in the else branch instead of navigation.
                Root rootDataModel = openFileDialog.FileName.DeserializeRootDataModel();
                if (rootDataModel != null)
                {
                    // NavigateOpenedView runs only once "MainContentRegion" has been registered
                    // with the region manager, which does not happen on a first open.
                    if (RegionManager.Regions.ContainsRegionWithName("MainContentRegion"))
                    {
                        this.NavigateOpenedView();
                    }
                    // The order matters: the project navigation command runs first, then
                    // ApplicationRegion is pointed at ApplicationView, then NavigateToProjectView
                    // resets the breadcrumb and the task items for the loaded model.
                    NavigationCommand.Execute(ProjectNavigationParameter);
                    RequestNavigate("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));

                    this.NavigateToProjectView();

                    //Show menus
                    ShowShipModelElements = true;
                    ShowLocalModelElements = true;
                    ShowFileElements = true;
                    SetModelingTaskIDOpenPrjoect();
                }
                else
                {
                    var strMsg = Resources.OpenPjtError;
                    var strCaption = Resources.OpenPjtTitle;
                    var dialogResult = m_dialogService.ShowDialog(strCaption, strMsg);
                }
                // These steps run whether the load succeeded or failed: the outlook bar is
                // expanded, the basic pane is repopulated and the task item visibility is set
                // again.
                ExpandOutlookBar = true;
                RePopulateBasicPanePage();
                var layers = RegionManager.Regions["OutlookBarTaskItems"].Views
                         .Cast<NavigationPaneItem>();
                if (layers != null)
                {
                    // Headers are lowercased before the substring test, so matching ignores case.
                    // First throws if no item matches. Because "fe model (local)" also contains
                    // "fe model", feModelLayer is whichever of the two comes first in the region's
                    // view order.
                    var boundaryCondition = layers.Where(v => v.Header.ToString().ToLower().Contains("enforce boundary conditions")).First();
                    var feModelLayer = layers.Where(v => v.Header.ToString().ToLower().Contains("fe model")).First();
                    var feModelLocalLayer = layers.Where(v => v.Header.ToString().ToLower().Contains("fe model (local)")).First();
                    var reportsLayer = layers.Where(v => v.Header.ToString().ToLower().Contains("reports")).First();
                    var miscLayer = layers.Where(v => v.Header.ToString().ToLower().Contains("miscellaneous")).First();
                    // The rule is the same as in NavigateToProjectView: a local FE model shows the
                    // local FE model and boundary condition items and hides FE model, reports and
                    // miscellaneous; any other model does the reverse.
                    if (IsLocalFEModel)
                    {
                        feModelLayer.Visibility = Visibility.Collapsed;
                        feModelLocalLayer.Visibility = Visibility.Visible;
                        boundaryCondition.Visibility = Visibility.Visible;
                        reportsLayer.Visibility = Visibility.Collapsed;
                        miscLayer.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        feModelLayer.Visibility = Visibility.Visible;
                        feModelLocalLayer.Visibility = Visibility.Collapsed;
                        boundaryCondition.Visibility = Visibility.Collapsed;
                        reportsLayer.Visibility = Visibility.Visible;
                        miscLayer.Visibility = Visibility.Visible;
                    }
                }

                // The request text is the command name followed by a "|" separator with no
                // arguments. It is sent even when loading failed.
                var socketServices = Container.Resolve<ISocketServices>();
                StringBuilder sb = new StringBuilder("csrs_model.get_model_bounds|");
                socketServices.SendModelCommand(sb.ToString());
                stopWatch.Stop();
                // The message has the form "Open Project Loading time - " followed by the elapsed
                // TimeSpan, logged at Info category with High priority.
                LogService.Log(string.Format("{0} Loading time - {1}", "Open Project", stopWatch.Elapsed), EnumCategory.Info, EnumPriority.High);
            }
        }

        /// <summary>
        /// Navigate to Project View
        /// </summary>
        private void NavigateToProjectView()
        {
            // The breadcrumb is cleared first, so after this call it holds exactly one entry,
            // ProjectView in BasicDataModule, whatever the earlier path was.
            m_navMediator.ClearBreadcrumb();
            m_navMediator.AddBreadcrumb("BasicDataModule", "ProjectView", null);
            // Cast is lazy: a view that is not a NavigationPaneItem only throws
            // InvalidCastException when the First calls below enumerate it.
            var layers = RegionManager.Regions["OutlookBarTaskItems"].Views.Cast<NavigationPaneItem>();
            if (layers != null)
            {
                // Each First throws InvalidOperationException if no task item header contains the
                // searched text, so all five items must be present in "OutlookBarTaskItems".
                var boundaryCondition = layers.First(v => v.Header.ToString().ToLower().Contains("enforce boundary conditions"));
                var feModelLayer = layers.First(v => v.Header.ToString().ToLower().Contains("fe model"));
                var feModelLocalLayer = layers.First(v => v.Header.ToString().ToLower().Contains("fe model (local)"));
                var reportsLayer = layers.First(v => v.Header.ToString().ToLower().Contains("reports"));
                var miscLayer = layers.First(v => v.Header.ToString().ToLower().Contains("miscellaneous"));
                // IsLocalFEModel is read once, so all five visibilities are set from the same
                // value.
                bool isLocalModel = IsLocalFEModel;
                feModelLayer.Visibility = isLocalModel ? Visibility.Collapsed : Visibility.Visible;
                feModelLocalLayer.Visibility = isLocalModel ? Visibility.Visible : Visibility.Collapsed;
                boundaryCondition.Visibility = isLocalModel ? Visibility.Visible : Visibility.Collapsed;
                reportsLayer.Visibility = isLocalModel ? Visibility.Collapsed : Visibility.Visible;
                miscLayer.Visibility = isLocalModel ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        /// <summary>
        /// Set modeling task Id to session context before openning current project
        /// </summary>
        private void SetModelingTaskIDOpenPrjoect()
        {
            // The variable name carries the current process id, for example "SessionContext4120"
            // for process 4120. Setting it without a target changes only this process's
            // environment and whatever it starts afterwards.
            string environmentVariable = "SessionContext" + Process.GetCurrentProcess().Id.ToString();
            System.Environment.SetEnvironmentVariable(environmentVariable, "1");
        }
        /// <summary>
        /// Determines whether the OpenFile command can execute
        /// </summary>
        /// <param name="obj"> parameter of OpenFile Command </param>
        /// <returns>
        /// Return bool value of the OpenFile Command
        /// </returns>
        public bool CanOpenFile(object obj)
        {
            // With no unsaved changes, opening is always allowed. Otherwise the answer comes from
            // CheckModifyStatus(false).
            return !this.IsModify || this.CheckModifyStatus(false);
        }

        #endregion Methods

        #region Implement ILoggerView

        /// <summary>
        /// The log only property that execute by "Log Error", "Log Warn", "Log Info", "Log Debug" Menu Item
        /// </summary>
        public string LogProperty
        {
            get
            {
                return m_LogOnly;
            }
            set
            {
                // Raising PropertyChanged after the store lets bound menu text pick up the new
                // label, such as "Log only Warn".
                m_LogOnly = value;
                this.RaisePropertyChanged("LogProperty");
            }
        }

        /// <summary>
        /// Determines whether the Log command can execute
        /// </summary>
        /// <param name="obj"> parameter of Log Command </param>
        /// <returns>
        /// Return bool value of the Log Command
        /// </returns>
        public bool CanExecuteLog(object obj)
        {
            return true;
        }

        /// <summary>
        /// Set log for control
        /// </summary>
        /// <param name="arg"> The command value </param>
        public void SetLog(object arg)
        {
            if (arg != null)
            {
                // An argument that is not a string becomes null and falls to the default case, as
                // does any unknown level name, so nothing changes.
                string level = arg as string;
                switch (level)
                {
                    case "Error":
                        // The "Error" menu choice maps to Category.Exception. SetLogingLevel turns
                        // that into "ERROR", because the enum name is not a log level name.
                        this.SetLogingLevel(Category.Exception);
                        this.LogProperty = "Log only Error";
                        this.LogOnlyTooltip = "Log only Error";
                        break;

                    case "Warn":
                        this.SetLogingLevel(Category.Warn);
                        this.LogProperty = "Log only Warn";
                        this.LogOnlyTooltip = "Log only Warn";
                        break;

                    case "Info":
                        this.SetLogingLevel(Category.Info);
                        this.LogProperty = "Log only Info";
                        this.LogOnlyTooltip = "Log only Info";
                        break;

                    case "Debug":
                        this.SetLogingLevel(Category.Debug);
                        this.LogProperty = "Log only Debug";
                        this.LogOnlyTooltip = "Log only Debug";
                        break;

                    default:
                        break;
                }
            }
        }
        #endregion Implement ILoggerView

        /// <summary>
        /// Log Only Tool Tip.
        /// </summary>
        public string LogOnlyTooltip
        {
            get
            {
                return m_LogTooltip;
            }
            set
            {
                m_LogTooltip = value;
                this.RaisePropertyChanged("LogOnlyTooltip");
            }
        }

        /// <summary>
        /// Set logging level
        /// </summary>
        /// <param name="category"> logging level </param>
        public void SetLogingLevel(Category category)
        {
            // Other categories map by upper-casing their names; for example Category.Debug becomes
            // "DEBUG" and Category.Warn becomes "WARN".
            Logger.LogConfigurator.SetLogLevel(category == Category.Exception ? "ERROR" : category.ToString().ToUpperInvariant());
        }
        /// <summary>
        /// Save function
        /// </summary>
        /// <param name="arg"> parameter of command Save </param>
        public override void Save(object arg)
        {
            // This is cleared before the modify check, so it is false even when the save is then
            // skipped.
            this.ShowSaveDialogWhenOpen = false;
            // If CheckModifyStatus returns false, the whole save is skipped: no OnSave event is
            // published and nothing is written.
            if (this.CheckModifyStatus())
            {
                // OnSave is published with CreateSaveEventArgs before SaveCurrentProject runs, so
                // subscribers react before the project is written.
                this.EventAggregator.GetEvent<OnSave>().Publish(CreateSaveEventArgs());
                Stopwatch stopWatch = new Stopwatch();
                stopWatch.Start();
                // The result is false when the save failed, which leads to the override prompt
                // below.
                bool isSaved = SaveCurrentProject();
                stopWatch.Stop();
                LogService.Log(string.Format("{0} time - {1}", "Save Project", stopWatch.Elapsed), EnumCategory.Info, EnumPriority.High);
                /* The save failed */
                if (!isSaved && !string.IsNullOrEmpty(Path.GetFileNameWithoutExtension(FileName)))
                {
                    // The prompt only appears when FileName has a non-empty name part, so an
                    // unnamed project that fails to save gets no dialog.
                    var strMsg = Resources.SaveError;
                    // The resource text holds the two-character sequence backslash-n. It is turned
                    // into real line breaks before display.
                    strMsg = strMsg.Replace("\\n", "\n");
                    // For FileName "C:\Work\Hull.csrh2", the message starts with "'Hull" followed
                    // by the resource text.
                    string message = "'" + Path.GetFileNameWithoutExtension(FileName) + strMsg;
                    var strCaption = Resources.SaveTitle;
                    bool? callResult = m_dialogService.IsConfirmed(strCaption, message, MessageBoxButton.YesNoCancel);
                    // Only a Yes answer (true) calls SaveOverrideProject. No, Cancel and a null
                    // result leave the failed save as it is.
                    if (callResult == true)
                    {
                        // Start resumes the stopped stopwatch without resetting it, so the logged
                        // override time also includes the first save attempt.
                        stopWatch.Start();
                        SaveOverrideProject();
                        stopWatch.Stop();
                        LogService.Log(string.Format("{0} time - {1}", "Save Override Project", stopWatch.Elapsed), EnumCategory.Info, EnumPriority.High);
                    }
                }
            } /* End save command */
        }

        /// <summary>
        /// Save as command
        /// </summary>
        /// <param name="arg"> The save as command parameter </param>
        public override void SaveAs(object arg)
        {
            // Save As runs only when CheckModifyStatus agrees; otherwise no dialog is shown.
            if (this.CheckModifyStatus())
            {
                // The database manager is resolved by the registration name "SqliteDBManager", not
                // just by its interface.
                var dbManager = Container.Resolve<ISqliteDbManager>("SqliteDBManager");
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "csrh2 files (*.csrh2)|*.csrh2|All files (*.*)|*.*";
                // The dialog is prefilled with CurrentOpenProject, so accepting it without edits
                // writes to that name.
                saveFileDialog.FileName = CurrentOpenProject;
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The database is written to the new path before FileName and the view header
                    // are switched to it.
                    dbManager.SaveToCsrheFile(saveFileDialog.FileName);
                    FileName = saveFileDialog.FileName;
                    RefreshViewHeader(saveFileDialog.FileName);
                    // A forced collection and BreakComplexReferences come before the new file is
                    // read back, so the reloaded model replaces the old object graph.
                    GC.Collect();
                    BreakComplexReferences();
                    var rootDataModel = saveFileDialog.FileName.DeserializeRootDataModel();

                    // After the reload, the breadcrumb and task item visibility are reset to the
                    // project view.
                    this.NavigateToProjectView();
                }
            }
        }

        /// <summary>
        /// SaveAs command can happen
        /// </summary>
        /// <param name="obj"> parameter of SaveAs command </param>
        /// <returns>
        /// Return bool value of the SaveAs command
        /// </returns>
        public bool CanSaveAs(object obj)
        {
            return true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shutdown.
        /// </summary>
        /// <value><c>true</c> if this instance is shutdown; otherwise, <c>false</c>.</value>
        public bool IsShutdown
        {
            get
            {
                return this.m_isShutdown;
            }

            set
            {
                this.m_isShutdown = value;
            }
        }

        /// <summary>
        /// Exit command
        /// </summary>
        /// <param name="arg"> The command parameter </param>
        public void Exit(object arg)
        {
            // Shutdown is requested first; IsShutdown is set to true after that call returns.
            Application.Current.Shutdown();
            IsShutdown = true;
        }

        /// <summary>
        /// Exit command can happen or not
        /// </summary>
        /// <param name="obj"> The command parameter </param>
        /// <returns>
        /// Return true if Exit command can happen
        /// </returns>
        public bool CanExit(object obj)
        {
            // The same pattern as CanOpenFile, but CheckModifyStatus is passed true.
            return !this.IsModify || this.CheckModifyStatus(true);
        }
        /// <summary>
        /// Called when the view is navigated to; shows the model and file elements.
        /// </summary>
        /// <param name="navigationContext"> The navigation context </param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Base navigation handling runs before the local model, ship model and file menu
            // groups are made visible.
            this.OnNavigatedToView(navigationContext);
            this.ShowLocalModelElements = true;
            this.ShowShipModelElements = true;
            this.ShowFileElements = true;
        }

        /// <summary>
        /// Opens the Home Page View.
        /// </summary>
        public void OpenHomePage()
        {
            // Navigation is queued at ApplicationIdle priority, so this method returns at once.
            // NavigateHomePage runs only after higher-priority dispatcher work such as input and
            // rendering has been handled.
            Application.Current.Dispatcher.BeginInvoke(new Action(NavigateHomePage), System.Windows.Threading.DispatcherPriority.ApplicationIdle);
        }

        private void NavigateHomePage()
        {
            // NavigateToProjectView adds a ProjectView breadcrumb. It is cleared again near the
            // end of this method.
            this.NavigateToProjectView();
            this.NavigationCommand.Execute(this.HomeNavigationParameter);
            IRegion region = RegionManager.Regions["RibbonTabRegion"];
            List<Object> objectList = new List<object>();

            // Every non-null ribbon tab view is deactivated, so no project tab stays selected on
            // the home page.
            foreach (var view in region.Views)
            {
                if (view != null)
                {
                    region.Deactivate(view);
                }
            }
            RePopulateBasicPanePage();
            // HomeEvent carries the current FileName, which may still hold the project that was
            // just open.
            Container.Resolve<IEventAggregator>().GetEvent<HomeEvent>().Publish(FileName);
            // The named Root registration is replaced with a new container-controlled lifetime
            // manager, so the next resolve of "Root" builds a new instance instead of returning
            // the previous project's.
            Container.RegisterType<Root>("Root", new ContainerControlledLifetimeManager());

            var currentContainer = Container;
            var basicNavigationPaneItem = from v in RegionManager.Regions["OutlookBarTaskItems"].Views.Cast<NavigationPaneItem>()
                                          where v.Header.ToString().ToLower().Contains("basic")
                                          select v;
            // First throws if no task item header contains "basic".
            NavigationPaneItem basicNavPaneItem = basicNavigationPaneItem.First();
            //we should not reset the oulook bar item to Basic module, if Basic is the previous selected item
            if (this.NavigationItem == null || !this.NavigationItem.Equals(basicNavPaneItem))
            {
                this.NavigationItem = basicNavPaneItem;
            }
            List<string> keyList = new List<string> { "ModelTreeViewModel" };
            // This walks every singleton registration. Those registered as object or IViewModel
            // are released, except the one named "ModelTreeViewModel" and this view model itself.
            foreach (var item in currentContainer.Registrations.Where(p => p.LifetimeManager is ContainerControlledLifetimeManager))
            {
                if (item.RegisteredType == typeof(object) || item.RegisteredType == typeof(IViewModel))
                {
                    if (!keyList.Contains(item.Name)) //ModelTreeViewModel
                    {
                        // A cached value that is not an IViewModel becomes null here. It is not
                        // disposed, but its cached value is still removed below.
                        object viewModel = item.LifetimeManager.GetValue() as IViewModel;
                        if (viewModel != this)
                        {
                            if (viewModel != null)
                            {
                                ((IDisposable)viewModel).Dispose();
                            }

                            // Removing the cached value makes the container build a new view model
                            // on the next resolve instead of returning the disposed one.
                            item.LifetimeManager.RemoveValue();
                        }
                    }
                }
            }
            // The outlook bar is collapsed, the log view is emptied and saving is disabled,
            // because no project is open on the home page.
            ExpandOutlookBar = false;
            LogService.Clear();

            this.m_eventAggregator.GetEvent<SaveEnableEvent>().Publish(false);
            // This clears the ProjectView breadcrumb that NavigateToProjectView added at the
            // start.
            this.m_navMediator.ClearBreadcrumb();
            BreakComplexReferences();
            // The map is recreated with ShipModeTypes.None, so no ship model mode carries over
            // into the next project.
            CreateNewMapInstance(ShipModeTypes.None);
        }

        /// <summary>
        /// Determines whether this instance [can open home page].
        /// </summary>
        /// <returns>
        /// <c>true</c> if this instance [can open home page]; otherwise, <c>false</c>.
        /// </returns>
        public bool CanOpenHomePage()
        {
            if (this.IsModify)
            {
                // With unsaved changes, the result of CheckModifyStatus(true) decides whether the
                // home page may open; without changes it always may.
                bool ret = this.CheckModifyStatus(true);
                return ret;
            }
            return true;
        }

        /// <summary>
        /// Opens the about window.
        /// </summary>
        public void OpenAboutWindow()
        {
            var window = CreateAboutWindow();
            // ShowDialog is modal and blocks until the about window closes.
            window.ShowDialog();
        }

        /// <summary>
        /// Determines whether this instance [can open about window]
        /// </summary>
        /// <returns></returns>
        public bool CanOpenAboutWindow()
        {
            return true;
        }

        /// <summary>
        /// Handles the user manual command.
        /// </summary>
        public void OpenUserManual()
        {
        }

        /// <summary>
        /// Determines whether this instance [can open user manual window]
        /// </summary>
        /// <returns></returns>
        public bool CanOpenUserManual()
        {
            return true;
        }

        /// <summary>
        /// Opens the color convention window.
        /// </summary>
        public void OpenColorConvention()
        {
            var window = CreateColorConventionWindow();
            // The color convention window is also modal and blocks this command until it closes.
            window.ShowDialog();
        }

        /// <summary>
        /// Determines whether this instance [can open color convention window]
        /// </summary>
        /// <returns></returns>
        public bool CanOpenColorConvention()
        {
            return true;
        }
    }
}
