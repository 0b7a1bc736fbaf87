using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.Common.Command;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.UserInterface.ViewModels
{
    /// <summary>
    /// Members of the shell's view model that App and the pieces (.cs, .EventsAndAutoSave,
    /// .FileAndHelpCommands, .PrintAndDisplayOptions, .ViewportCommands) call and no
    /// built piece holds: new project, open and recent/recovered projects and the unsaved-changes
    /// check (held by the left-out .OpenProjects), and what the pieces read of the data model module, the
    /// regions, the print windows and the ribbon. The project itself is 005's ModelManager.
    /// </summary>
    public partial class ApplicationViewModel
    {
        /// <summary>
        /// True while a project is open in this window.
        /// </summary>
        private bool isActive;

        /// <summary>
        /// Creates an empty project (the data model publishes ProjectEvent, which resets the
        /// services) and shows the application view in place of the welcome page.
        /// </summary>
        public void CreateNewProject()
        {
            ModelManager.CreateProject();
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
            if (ModelManager.LoadExistingProject(projectFile) == null)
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
            return !IsModify;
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
            return isActive || IsProjectLoaded;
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
            return Resources.Text(key);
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
            if (ModelManager.LoadExistingProject(autoSaveFile) == null)
            {
                DisplayMessage(GetStringResource("RecoveredPjtTitle"), GetStringResource("RecentPjtError"));
                return;
            }
            IsProjectLoaded = isActive = true;
            RegionManager.RequestNavigate("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));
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
        /// <summary>
        /// The texts of the application resources ("Csrs.Resources.Application") the pieces read;
        /// the key itself where the resources lack it.
        /// </summary>
        private static class Resources
        {
            public static string ReadOnlyProject => Text("ReadOnlyProject");
            public static string OpenPjtTitle => Text("OpenPjtTitle");
            public static string OpenPjtError => Text("OpenPjtError");
            public static string SaveTitle => Text("SaveTitle");
            public static string SaveError => Text("SaveError");

            public static string Text(string key)
            {
                IResourceProvider resourceProvider = UnityInitializer.GetContainer().Resolve<IResourceProvider>();
                resourceProvider.Initialize("Csrs.Resources.Application");
                return resourceProvider.GetString(key) ?? key;
            }
        }

        /// <summary>
        /// True when the open project has changes not yet saved.
        /// </summary>
        public bool IsModify
        {
            get { return IsProjectLoaded && ModelManager.HasChanges(); }
        }

        /// <summary>
        /// True when a project is open to act on; with confirm, unsaved changes are offered for
        /// saving first and a cancel answers false.
        /// </summary>
        public bool CheckModifyStatus(bool confirm = false)
        {
            return IsProjectLoaded && (!confirm || !IsModify || CloseApplication(true));
        }

        /// <summary>
        /// The open project's file; null for a new project not saved yet.
        /// </summary>
        public string FileName
        {
            get { return m_filename; }
            set { m_filename = value; }
        }

        private bool SaveCurrentProject()
        {
            return ModelManager.SaveProject();
        }

        private bool SaveOverrideProject()
        {
            return ModelManager.SaveOverrideProject();
        }

        private SaveEventArgs CreateSaveEventArgs()
        {
            return new SaveEventArgs();
        }

        public bool ShowSaveDialogWhenOpen { get; set; }

        private void RefreshViewHeader(string projectFile)
        {
            SetApplicationName(projectFile);
        }

        /// <summary>
        /// Drops the sketcher callbacks of the closed project's views; this view model adds its own
        /// again.
        /// </summary>
        private void BreakComplexReferences()
        {
            m_dimensionCommunicator.Callback.RemoveAll(c => c.Value.Target != this);
        }

        private void OnNavigatedToView(NavigationContext navigationContext)
        {
            base.OnNavigatedTo(navigationContext);
        }

        public object NavigationItem { get; set; }

        public bool ExpandOutlookBar { get; set; }

        /// <summary>
        /// Shows the basic data module's page in the navigation pane.
        /// </summary>
        private void RePopulateBasicPanePage()
        {
            m_navMediator.SelectModule("BasicDataModule");
        }

        private DelegateCommand<CommandArguments> m_navigationCommand;

        /// <summary>
        /// Navigates a region to a view (the command arguments name both).
        /// </summary>
        public DelegateCommand<CommandArguments> NavigationCommand
        {
            get { return m_navigationCommand ?? (m_navigationCommand = new DelegateCommand<CommandArguments>(a => RequestNavigate(a.RegionName, a.ViewUri))); }
        }

        public CommandArguments ProjectNavigationParameter
        {
            get { return NewProjectCmdParam; }
        }

        public CommandArguments HomeNavigationParameter
        {
            get { return HomeCmdParam; }
        }

        private void NavigateOpenedView()
        {
            DeactivateMainContentRegionView();
        }

        private bool m_showShipModelElements, m_showLocalModelElements, m_showFileElements;

        public bool ShowShipModelElements
        {
            get { return m_showShipModelElements; }
            set { m_showShipModelElements = value; OnPropertyChanged("ShowShipModelElements"); }
        }

        public bool ShowLocalModelElements
        {
            get { return m_showLocalModelElements; }
            set { m_showLocalModelElements = value; OnPropertyChanged("ShowLocalModelElements"); }
        }

        public bool ShowFileElements
        {
            get { return m_showFileElements; }
            set { m_showFileElements = value; OnPropertyChanged("ShowFileElements"); }
        }

        /// <summary>
        /// Starts the application state afresh in the given mode (no project on the home page).
        /// </summary>
        private void CreateNewMapInstance(ShipModeTypes mode)
        {
            IsProjectLoaded = isActive = false;
            Csrs.Common.AppContext.Reset(mode);
        }

        private Window CreateAboutWindow()
        {
            return new AboutWindow(Application.Current.MainWindow);
        }

        private Window CreateColorConventionWindow()
        {
            return UnityInitializer.GetContainer().Resolve<Window>("ColorConventionView");
        }

        private Window GetUserPreferenceView()
        {
            return UnityInitializer.GetContainer().Resolve<Window>("UserPreferenceView");
        }

        /// <summary>
        /// The folder new projects are created in (the user preference ProjectPath).
        /// </summary>
        public string ProjectPath
        {
            get { return UserPreferenceService.UserPreferences.ProjectPath; }
            set
            {
                UserPreferenceService.UserPreferences.ProjectPath = value;
                UserPreferenceService.Save();
                OnPropertyChanged("ProjectPath");
            }
        }

        /// <summary>
        /// The shell's confirmations (a confirmation window answers through its callback).
        /// </summary>
        public InteractionRequest<Confirmation> Confirmation { get; } = new InteractionRequest<Confirmation>();

        public bool IsActivityInLogForReport { get; set; }

        public bool IsActivityInLog { get; set; }

        /// <summary>
        /// Shows the view the navigation pane asked for in the main content region; an event that
        /// names no view (the sketcher minimizing the pane) navigates nowhere.
        /// </summary>
        private void OnNavigation(string viewToLoad)
        {
            if (viewToLoad != null)
            {
                RequestNavigate("MainContentRegion", new Uri(viewToLoad, UriKind.Relative));
            }
        }

        private void SetRibbonMenuVisibilityHandler(RibbonMenuEventArgs args)
        {
            IsViewTabVisible = args.IsViewTabVisible;
            IsLongModelingViewTabItemsVisible = args.IsLongModelingViewTabItemsVisible;
        }

        public bool IsPrintOptionsEnabled
        {
            get { return m_isPrintOptionsEnabled; }
        }

        public bool IsPrintEnabled
        {
            get { return m_isPrintEnabled; }
        }

        public bool IsImportEnabled
        {
            get { return m_isImportEnabled; }
        }

        private void SetPrintMenuMode(bool enable)
        {
            m_isPrintOptionsEnabled = enable;
            OnPropertyChanged("IsPrintOptionsEnabled");
        }

        private void SetReportsMenuMode(bool enable)
        {
            m_isPrintEnabled = enable;
            OnPropertyChanged("IsPrintEnabled");
        }

        private void SetImportMenuMode(bool enable)
        {
            m_isImportEnabled = enable;
            OnPropertyChanged("IsImportEnabled");
        }

        public bool CanShowMembraneTab { get; set; }
        public bool CanShowSpacingTab { get; set; }
        public bool ShowMembraneRadioButton { get; set; }
        public bool ShowSpacingRadioButton { get; set; }
        public bool FlatRimRadioButtonChecked { get; set; }

        public DelegateCommand<string> SelectionChangedCommand { get; private set; }
        public DelegateCommand<string> ViewportCommandSelect { get; private set; }
        public DelegateCommand<string> DimentionCommandSelect { get; private set; }

        /// <summary>
        /// A dimension tool of the ribbon: the sketcher draws that dimension.
        /// </summary>
        public void OnDimentionCommandSelect(string arg)
        {
            RibbonMenuHide();
            m_eventAggregator.GetEvent<DimensionActionEvent>().Publish(new DimensionActionEventArgs { DimensionAction = arg });
        }

        /// <summary>
        /// Closes the open ribbon menus.
        /// </summary>
        private void RibbonMenuHide()
        {
            m_IsMenuButtonOpened = m_IsApplicationMenuOpened = false;
            if (m_HideActionEvent != null)
            {
                m_HideActionEvent();
            }
        }

        public bool? IsRotate { get; set; }
        public bool? IsMeasure { get; set; }

        /// <summary>
        /// The origin marker is shown in the viewport.
        /// </summary>
        public bool IsOriginVisible { get; set; }

        /// <summary>
        /// The header of the selected ribbon tab.
        /// </summary>
        public string CurrentTab { get; set; }

        /// <summary>
        /// Ends the edit of each grid of the main content view, so its typed values reach the model.
        /// </summary>
        private void CommitPendingEdits()
        {
            DependencyObject view = GetActiveView("MainContentRegion") as DependencyObject;
            if (view == null)
            {
                return;
            }
            List<CsrsXamDataGrid> grids = new List<CsrsXamDataGrid>();
            GetLogicalChildCollection(view, grids);
            grids.ForEach(g => g.ExecuteCommand(Infragistics.Windows.DataPresenter.DataPresenterCommands.EndEditModeAndAcceptChanges));
        }

        /// <summary>
        /// The open project as the shell's application service reports it.
        /// </summary>
        private ApplicationViewModel ApplicationService
        {
            get { return this; }
        }

        /// <summary>
        /// The open project's name; empty when none is open.
        /// </summary>
        public string CurrentOpenProject
        {
            get { return IsProjectLoaded ? Path.GetFileNameWithoutExtension(m_filename ?? ModelManager.GetProjectModel().ProjectName.Value ?? string.Empty) : string.Empty; }
        }

        public ShipType ShipType
        {
            get { return Csrs.Common.AppContext.Instance.ShipType; }
        }

        /// <summary>
        /// True when the open FE model is a local one.
        /// </summary>
        private static bool IsLocalFEModel
        {
            get { return Csrs.Common.AppContext.Instance.IsLocalModel; }
        }

        /// <summary>
        /// True when the open project has an FE model.
        /// </summary>
        private static bool IsFEModelLoaded
        {
            get { return IsProjectLoaded && ModelManager.GetFEModel().FEDataModels.Count > 0; }
        }

        /// <summary>
        /// Waits until a save that is running (the autosave) has finished.
        /// </summary>
        private void WaitForSaveCompletion()
        {
            while (sm_InProgress)
            {
                System.Threading.Thread.Sleep(50);
            }
        }

        /// <summary>
        /// Closes the project without saving and shows the welcome page.
        /// </summary>
        private void CloseProject(string projectName)
        {
            IsProjectLoaded = isActive = false;
            ModelManager.ClosePatranModel();
            SetApplicationName(null);
            RegionManager.RequestNavigate("ApplicationRegion", new Uri("WelcomeView", UriKind.Relative));
        }

        /// <summary>
        /// The active view of a region; null when the region is missing or shows none.
        /// </summary>
        private object GetActiveView(string regionName)
        {
            return RegionManager.Regions.ContainsRegionWithName(regionName) ? RegionManager.Regions[regionName].ActiveViews.FirstOrDefault() : null;
        }

        private bool ActiveViewHas(string member)
        {
            object view = GetActiveView("MainContentRegion");
            return view != null && view.GetType().GetMember(member).Length > 0;
        }

        /// <summary>
        /// A view is printed when it shows its content through a viewer or a grid.
        /// </summary>
        private bool IsPrintSupportedInView()
        {
            return ActiveViewHas("GetViewer") || ActiveViewHas("GetGrid");
        }

        /// <summary>
        /// Views that zoom (graphics beside a grid) let the user pick what to print first.
        /// </summary>
        private bool ZoomFactorPropertyAvailableInView()
        {
            return ActiveViewHas("ZoomFactor");
        }

        /// <summary>
        /// The graphics are printed unless the grid alone was picked.
        /// </summary>
        private bool ViewerPropertyAvailableInView()
        {
            return ActiveViewHas("GetViewer") && !m_isGridChecked;
        }

        private bool GridPropertyAvailableInView()
        {
            return ActiveViewHas("GetGrid") && !m_isGraphicsChecked;
        }

        /// <summary>
        /// The preview's Print was pressed for a view bound to its data.
        /// </summary>
        private bool DataContextPropertyAvailableInView()
        {
            return m_canPrint && ActiveViewHas("DataContext");
        }

        public void UpdateMainWindowPrintPreview(bool canPrint)
        {
            m_canPrint = canPrint;
        }

        public void SetGraphicPrintOption(bool value)
        {
            m_isGraphicsChecked = value;
        }

        public void SetFeaPrintOption(bool value)
        {
            m_isGridChecked = value;
        }

        public void SetBothPrintOption(bool value)
        {
            m_isGridandGraphicsChecked = value;
        }

        /// <summary>
        /// The print options' OK: prints what was picked (the options window closes first).
        /// </summary>
        public void StartPrintProcess()
        {
            PrintContent();
        }

        private Window GetPrintPreviewView()
        {
            return new PrintOptions(this);
        }

        public bool RibbonDisplayOption { get; set; }
        public bool QuickAccessToolBarDisplay { get; set; }
        public bool ApplicationMenuDisplay { get; set; }

        public string Title
        {
            get { return AppWindowTitle; }
        }

        /// <summary>
        /// Splits content larger than the printable area across pages of that size.
        /// </summary>
        private static DocumentPaginator GetPaginatorForVariableCount(DocumentPaginator paginator, Size pageSize, Size margin)
        {
            return new TilingPaginator(paginator, pageSize, margin);
        }

        private class TilingPaginator : DocumentPaginator
        {
            private readonly DocumentPaginator m_source;
            private readonly Size m_margin;
            private Size m_pageSize;

            public TilingPaginator(DocumentPaginator source, Size pageSize, Size margin)
            {
                m_source = source;
                m_pageSize = pageSize;
                m_margin = margin;
            }

            private int Columns
            {
                get { return Math.Max(1, (int)Math.Ceiling(m_source.PageSize.Width / (m_pageSize.Width - 2 * m_margin.Width))); }
            }

            private int Rows
            {
                get { return Math.Max(1, (int)Math.Ceiling(m_source.PageSize.Height / (m_pageSize.Height - 2 * m_margin.Height))); }
            }

            public override DocumentPage GetPage(int pageNumber)
            {
                int tiles = Columns * Rows;
                DocumentPage page = m_source.GetPage(pageNumber / tiles);
                int tile = pageNumber % tiles;
                ContainerVisual visual = new ContainerVisual();
                visual.Children.Add(page.Visual);
                visual.Transform = new TranslateTransform(m_margin.Width - tile % Columns * (m_pageSize.Width - 2 * m_margin.Width),
                    m_margin.Height - tile / Columns * (m_pageSize.Height - 2 * m_margin.Height));
                return new DocumentPage(visual, m_pageSize, new Rect(m_pageSize), new Rect(m_pageSize));
            }

            public override bool IsPageCountValid
            {
                get { return m_source.IsPageCountValid; }
            }

            public override int PageCount
            {
                get { return m_source.PageCount * Columns * Rows; }
            }

            public override Size PageSize
            {
                get { return m_pageSize; }
                set { m_pageSize = value; }
            }

            public override IDocumentPaginatorSource Source
            {
                get { return m_source.Source; }
            }
        }

        /// <summary>
        /// Shows a message of the application resources by its key.
        /// </summary>
        private void ShowMessage(string caption, string messageKey, EnumMessageBoxButton button, EnumMessageBoxImage image)
        {
            m_dialogService.ShowMessageBox(caption ?? AppWindowTitle, Resources.Text(messageKey), (MessageBoxButton)button, (MessageBoxImage)image);
        }

        private bool m_isUnSavedChanges, m_isSaveEnabled;

        public bool IsUnSavedChanges
        {
            get { return m_isUnSavedChanges; }
            set { m_isUnSavedChanges = value; OnPropertyChanged("IsUnSavedChanges"); }
        }

        public bool IsSaveEnabled
        {
            get { return m_isSaveEnabled; }
            set { m_isSaveEnabled = value; OnPropertyChanged("IsSaveEnabled"); }
        }
    }
}


namespace Csrs.UserInterface
{
    /// <summary>
    /// The project file forms the shell calls on a path.
    /// </summary>
    internal static class ProjectFileExtensions
    {
        /// <summary>
        /// Opens the project in a new instance of the program.
        /// </summary>
        public static bool Start(this string projectFile)
        {
            return ViewModels.ApplicationViewModel.LoadProjectInNewInstance(projectFile);
        }

        /// <summary>
        /// Reads the project file into the data model, which is then the open project; null when
        /// it cannot be read.
        /// </summary>
        public static Root DeserializeRootDataModel(this string projectFile)
        {
            Root root = ModelManager.LoadExistingProject(projectFile);
            ViewModels.ApplicationViewModel.IsProjectLoaded |= root != null;
            return root;
        }
    }
}
