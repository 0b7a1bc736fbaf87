using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.UserInterface.ViewModels
{
    /// <summary>
    /// The shell's project and menu commands over the data model module: new, open, open recent,
    /// recovered projects, save, save as, autosave, home, module navigation, print, theme, log
    /// level, and the unsaved-changes check when the shell closes.
    /// </summary>
    public partial class ApplicationViewModel
    {
        /// <summary>
        /// True while a project is open in this window.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// Calls a static member of the data model module's ModelManager, which holds the project
        /// (create, open, save, autosave, unsaved changes). It is reached by name, as the
        /// bootstrapper reaches the Csrs.Common services, because the module's build does not
        /// contain it yet; a missing ModelManager fails here with TypeLoadException.
        /// </summary>
        private static object CallModelManager(string method, params object[] args)
        {
            Type modelManager = Type.GetType("Csrs.DataModelModule.ModelManager, Csrs.DataModelModule", true);
            try
            {
                return modelManager.GetMethod(method, BindingFlags.Public | BindingFlags.Static, null, args.Select(a => a.GetType()).ToArray(), null)
                    .Invoke(null, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        /// <summary>
        /// Creates an empty project (the data model publishes ProjectEvent, which resets the
        /// services) and shows the application view in place of the welcome page.
        /// </summary>
        public void CreateNewProject()
        {
            CallModelManager("CreateProject");
            m_filename = null;
            IsProjectLoaded = isActive = true;
            ShowProjectView(null);
        }

        /// <summary>
        /// Opens a project file. Returns false when the file is missing or cannot be read; the
        /// current view is then left as it is.
        /// </summary>
        public bool LoadProject(string projectFile)
        {
            if (CallModelManager("LoadExistingProject", projectFile) == null)
            {
                return false;
            }
            m_filename = projectFile;
            IsProjectLoaded = isActive = true;
            RecentProjectService.Save(Path.GetFileNameWithoutExtension(projectFile), projectFile);
            ShowProjectView(projectFile);
            return true;
        }

        /// <summary>
        /// True when the shell can close at once: no project is open, or it has no unsaved changes.
        /// </summary>
        public bool CanCloseApplication()
        {
            return !IsProjectLoaded || !(bool)CallModelManager("HasChanges");
        }

        /// <summary>
        /// Offers to save the unsaved changes before closing. Returns false when the user cancels,
        /// which keeps the shell open. Without confirm the application closes without asking.
        /// </summary>
        public bool CloseApplication(bool confirm)
        {
            if (!confirm)
            {
                return true;
            }
            MessageBoxResult result = m_dialogService.ShowMessageBox(AppWindowTitle, "Save the changes to the project before closing?",
                MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.Cancel)
            {
                return false;
            }
            if (result == MessageBoxResult.Yes)
            {
                Save(null);
            }
            return true;
        }

        /// <summary>
        /// Titles the window with the project name and navigates ApplicationRegion to the
        /// application view.
        /// </summary>
        private void ShowProjectView(string projectFile)
        {
            SetApplicationName(projectFile);
            RegionManager.RequestNavigate("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));
        }

        /// <summary>
        /// The window title: the application name, followed by the project name when one is given.
        /// </summary>
        private void SetApplicationName(string projectFile)
        {
            string applicationName = ConfigurationManager.AppSettings["ApplicationName"];
            AppWindowTitle = string.IsNullOrEmpty(projectFile) ? applicationName : applicationName + " - " + Path.GetFileNameWithoutExtension(projectFile);
            OnPropertyChanged("AppWindowTitle");
        }

        private bool IsActiveProject()
        {
            return isActive;
        }

        /// <summary>
        /// Asked before another project replaces the open one. True keeps the open project: it
        /// has unsaved changes and the user cancelled.
        /// </summary>
        private bool ShowDeactivationMessageInRecentProj()
        {
            return !CanCloseApplication() && !CloseApplication(true);
        }

        /// <summary>
        /// A text of the application resources ("Csrs.Resources.Application"); the key itself when
        /// the resources lack it.
        /// </summary>
        private string GetStringResource(string key)
        {
            IResourceProvider resourceProvider = UnityInitializer.GetContainer().Resolve<IResourceProvider>();
            resourceProvider.Initialize("Csrs.Resources.Application");
            return resourceProvider.GetString(key) ?? key;
        }

        private bool DisplayMessage(string caption, string messageText)
        {
            return m_dialogService.ShowMessageBox(caption, messageText, MessageBoxButton.OK, MessageBoxImage.Warning) == MessageBoxResult.OK;
        }

        private static bool IsProjectReadOnly(string filePath)
        {
            return new FileInfo(filePath).IsReadOnly;
        }

        public void NewProject(object arg)
        {
            if (!IsActiveProject() || !ShowDeactivationMessageInRecentProj())
            {
                CreateNewProject();
            }
        }

        public bool CanNewProject(object arg)
        {
            return true;
        }

        private void OpenNewProject(object arg)
        {
            NewProject(arg);
        }

        /// <summary>
        /// Asks for a project file and opens it; read-only files and other extensions are refused.
        /// </summary>
        public void OpenFile(object arg)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = string.Format("Project files (*{0})|*{0}|All files (*.*)|*.*", m_FileExtension);
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }
            if (IsProjectReadOnly(openFileDialog.FileName))
            {
                DisplayMessage(AppWindowTitle, GetStringResource("ReadOnlyProject"));
                return;
            }
            if (Path.GetExtension(openFileDialog.FileName) != m_FileExtension)
            {
                DisplayMessage(AppWindowTitle, "Only " + m_FileExtension + " project files can be opened.");
                return;
            }
            if (!IsActiveProject() || !ShowDeactivationMessageInRecentProj())
            {
                RecentProjectHandler(openFileDialog.FileName);
            }
        }

        public bool CanOpenFile(object obj)
        {
            return true;
        }

        /// <summary>
        /// Opens a project of the recent list; a file that no longer exists is dropped from the list.
        /// </summary>
        public void OpenRecentProject(string projectFile)
        {
            if (!File.Exists(projectFile))
            {
                RecentProjectsHandler.Instance.RemoveRecentProject(projectFile);
                DisplayMessage(GetStringResource("RecentPjtTitle"), GetStringResource("RecentPjtError"));
                OnPropertyChanged("RecentProjects");
                return;
            }
            if (!IsActiveProject() || !ShowDeactivationMessageInRecentProj())
            {
                RecentProjectHandler(projectFile);
            }
        }

        public bool CanOpenRecentProject(string projectFile)
        {
            return true;
        }

        private void RecentProjectHandler(string projectFile)
        {
            if (!LoadProject(projectFile))
            {
                DisplayMessage(GetStringResource("RecentPjtTitle"), GetStringResource("RecentPjtError"));
            }
        }

        public void RemoveRecentProject(string projectFile)
        {
            RecentProjectsHandler.Instance.RemoveRecentProject(projectFile);
            OnPropertyChanged("RecentProjects");
        }

        /// <summary>
        /// Opens the autosave copy of a project; the caller has already titled the window with the
        /// project itself.
        /// </summary>
        private void OpenRecoveredFile(string autoSaveFile)
        {
            if (CallModelManager("LoadExistingProject", autoSaveFile) == null)
            {
                DisplayMessage(GetStringResource("RecoveredPjtTitle"), GetStringResource("RecentPjtError"));
                return;
            }
            IsProjectLoaded = isActive = true;
            RegionManager.RequestNavigate("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));
        }

        public override void Save(object arg)
        {
            if (IsProjectLoaded && !(bool)CallModelManager("SaveProject"))
            {
                DisplayMessage(AppWindowTitle, "The project could not be saved.");
            }
        }

        /// <summary>
        /// Writes the open project to a file the user picks, which then becomes the open project.
        /// </summary>
        public override void SaveAs(object arg)
        {
            if (!IsProjectLoaded)
            {
                return;
            }
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = string.Format("Project files (*{0})|*{0}|All files (*.*)|*.*", m_FileExtension);
            saveFileDialog.FileName = Path.GetFileNameWithoutExtension(m_filename ?? string.Empty);
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UnityInitializer.GetContainer().Resolve<ISqliteDbManager>("SqliteDBManager").SaveToCsrheFile(saveFileDialog.FileName);
                m_filename = saveFileDialog.FileName;
                RecentProjectService.Save(Path.GetFileNameWithoutExtension(m_filename), m_filename);
                SetApplicationName(m_filename);
            }
        }

        /// <summary>
        /// Autosave tick: a save still running makes the tick do nothing.
        /// </summary>
        private void AutoSave(object sender, EventArgs e)
        {
            if (!sm_InProgress && !autoSaveWorker.IsBusy)
            {
                sm_InProgress = true;
                autoSaveWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Writes the open project to its "~" autosave copy next to the project file.
        /// </summary>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            if (IsProjectLoaded)
            {
                CallModelManager("SaveTempProject");
            }
        }

        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            sm_InProgress = false;
        }

        public void Exit(object arg)
        {
            // Closing the shell runs the unsaved-changes check (Shell_Closing).
            Application.Current.Shutdown();
        }

        public bool CanExit(object obj)
        {
            return true;
        }

        /// <summary>
        /// Closes the open project (after the unsaved-changes check) and shows the welcome page.
        /// </summary>
        public void OpenHomePage()
        {
            if (IsActiveProject() && ShowDeactivationMessageInRecentProj())
            {
                return;
            }
            IsProjectLoaded = isActive = false;
            SetApplicationName(null);
            RegionManager.RequestNavigate("ApplicationRegion", new Uri("WelcomeView", UriKind.Relative));
            m_eventAggregator.GetEvent<HomeEvent>().Publish(m_filename);
            m_eventAggregator.GetEvent<SaveEnableEvent>().Publish(false);
            m_filename = null;
            OnPropertyChanged("RecentProjects");
        }

        public bool CanOpenHomePage()
        {
            return true;
        }

        public void OpenAboutWindow()
        {
            new AboutWindow(Application.Current.MainWindow).ShowDialog();
        }

        public bool CanOpenAboutWindow()
        {
            return true;
        }

        /// <summary>
        /// No user manual ships with the program.
        /// </summary>
        public void OpenUserManual()
        {
        }

        public bool CanOpenUserManual()
        {
            return true;
        }

        public void OpenColorConvention()
        {
            ShowRegisteredWindow("ColorConventionView");
        }

        public bool CanOpenColorConvention()
        {
            return true;
        }

        public void OpenUserPreference()
        {
            ShowRegisteredWindow("UserPreferenceView");
        }

        public bool CanOpenUserPreference()
        {
            return true;
        }

        public void CheckMeshQuality()
        {
            ShowRegisteredWindow("CheckMeshQualityView");
        }

        /// <summary>
        /// Shows the dialog a module registered under this name; nothing when no module did.
        /// </summary>
        private static void ShowRegisteredWindow(string name)
        {
            IUnityContainer container = UnityInitializer.GetContainer();
            if (container.IsRegistered<Window>(name))
            {
                container.Resolve<Window>(name).ShowDialog();
            }
        }

        /// <summary>
        /// Picks the folder new projects are created in (the user preference ProjectPath).
        /// </summary>
        public void BrowseFile()
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                UserPreferenceService.UserPreferences.ProjectPath = folderBrowser.SelectedPath;
                UserPreferenceService.Save();
            }
        }

        public bool CanBrowseFile()
        {
            return true;
        }

        /// <summary>
        /// Prints the view shown in the main content region.
        /// </summary>
        public void Print()
        {
            Visual view = RegionManager.Regions.ContainsRegionWithName("MainContentRegion")
                ? RegionManager.Regions["MainContentRegion"].ActiveViews.OfType<Visual>().FirstOrDefault() : null;
            if (view == null)
            {
                return;
            }
            PrintDialog printDialog = new PrintDialog();
            if (printDialog.ShowDialog() == true)
            {
                printDialog.PrintVisual(view, AppWindowTitle);
            }
        }

        public bool CanPrint()
        {
            return true;
        }

        /// <summary>
        /// Module keys of the navigation bar: "1" to "9" and "0"; any other key opens basic data.
        /// </summary>
        public void Navigate(object key)
        {
            string[] modules = { "EnforceBoundaryConditionsModule", "BasicDataModule", "FEModelModule", "LoadsModule", "SolutionModule",
                "StrengthAssessmentModule", "FatigueAssessmentModule", "ReportUIModule", "MiscellaneousModule", "HelpModule" };
            int index;
            m_navMediator.SelectModule(int.TryParse(Convert.ToString(key), out index) && index >= 0 && index <= 9 ? modules[index] : modules[1]);
        }

        public bool CanNavigate(object key)
        {
            return true;
        }

        /// <summary>
        /// The log menu: "Error", "Warn", "Info" or "Debug" sets the logging level.
        /// </summary>
        public void SetLog(object arg)
        {
            string level = arg as string;
            if (level == "Error" || level == "Warn" || level == "Info" || level == "Debug")
            {
                Logger.LogConfigurator.SetLogLevel(level.ToUpperInvariant());
            }
        }

        public bool CanExecuteLog(object obj)
        {
            return true;
        }

        /// <summary>
        /// Applies a theme and keeps it in the user preferences for the next start.
        /// </summary>
        public void ApplyTheme(object theme)
        {
            (Application.Current as CsrsApplication).ApplyTheme(theme.ToString());
            UserPreferenceService.UserPreferences.ApplicationTheme = theme.ToString();
            UserPreferenceService.Save();
        }

        public bool CanApplyTheme(object theme)
        {
            return true;
        }

        /// <summary>
        /// The sketcher's "Dimension" callback: its dimension panel was cleared, so no dimension
        /// mode stays on.
        /// </summary>
        private void Refersher()
        {
            m_IsHorizontalOn = m_isVerticalOn = m_isAlignedOn = m_isAngularOn = false;
        }

        /// <summary>
        /// The sketcher's "Zoom" callback: its zoom options were cleared.
        /// </summary>
        private void ZoomRefresher()
        {
            m_isZoom = m_isZoomByArea = m_isFitToWindow = m_isPan = false;
        }

        /// <summary>
        /// A project was created or opened (ProjectEvent): the window title follows it.
        /// </summary>
        private void OnShipModeTypeChangedHandler()
        {
            OnPropertyChanged("AppWindowTitle");
        }
    }
}
