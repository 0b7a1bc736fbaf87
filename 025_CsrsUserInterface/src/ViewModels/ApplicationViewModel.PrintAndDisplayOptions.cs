/*
 * Provides shell commands for the application view model. They open the user-preference dialog and
 * a folder picker for the project path, confirm saving before exit, start another process of the
 * same executable for a project file, print the active main-region view, wrap undo and redo, and
 * navigate to module views by a key digit. Printing starts in Print, which either shows the window
 * from GetPrintPreviewView or calls PrintContent directly. PrintContent picks the element to
 * print, scales and lays it out, writes it to an in-memory XPS package, shows a PrintPreview and
 * then sends the paginated document to the chosen printer. Display flags for the model view are
 * kept as properties, and switching on zoom, zoom-by-area, fit-to-window or pan turns off the four
 * measurement modes.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Printing;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Xps;
using System.Windows.Xps.Packaging;
using System.Windows.Xps.Serialization;

#pragma warning disable 0436
#pragma warning disable CS1584 // XML comment has syntactically incorrect cref attribute
#pragma warning disable CS1574 // XML comment has cref attribute that could not be resolved
#pragma warning disable CS0067 //Event not is use
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member

namespace Csrs.UserInterface.ViewModels
{
    /// <summary>
    /// View model class of Application shell.
    /// </summary>
    public partial class ApplicationViewModel : BaseViewModel
    {
        /// <summary>
        /// Opens the user preference dialog
        /// </summary>
        public void OpenUserPreference()
        {
            // Copies the stored project path into the bound ProjectPath before the dialog opens,
            // so the dialog starts from the saved preference.
            ProjectPath = UserPreferenceService.UserPreferences.ProjectPath;

            var window = GetUserPreferenceView();
            // ShowDialog blocks until the preference window is closed.
            window.ShowDialog();
        }
        public bool CanOpenUserPreference()
        {
            return true;
        }

        public void BrowseFile()
        {
            // Only an OK result changes ProjectPath, so cancelling the folder picker keeps the
            // previous value.
            System.Windows.Forms.FolderBrowserDialog folderBrowser = new System.Windows.Forms.FolderBrowserDialog();
            if (folderBrowser.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                var folderPath = folderBrowser.SelectedPath;
                ProjectPath = folderPath;
            }
        }
        public bool CanBrowseFile()
        {
            return true;
        }

        /// <summary>
        /// Gets the welcome view as a Command Parameters
        /// </summary>
        public CommandArguments HomeCmdParam
        {
            get
            {
                // Relative URI of the welcome view; together with the region name it forms the
                // argument pair ApplicationRegion and WelcomeView for a navigation command.
                var nullView = new Uri("WelcomeView", UriKind.Relative);

                var cmdParam = new CommandArguments();
                cmdParam.AddArgs("ApplicationRegion");
                cmdParam.AddArgs(nullView);
                return cmdParam;
            }
        }

        /// <summary>
        /// Returns true when the caller may go on, for example exit, and false when it should stop.
        /// Unless _forceConfirm is true or a debugger is attached, it returns true at once without
        /// asking. Otherwise it prompts only when a project is open, the model has changed and the
        /// project name is not empty.
        /// </summary>
        public bool SaveConfirmation(bool _forceConfirm = false)
        {
            if (!_forceConfirm && !Debugger.IsAttached)
            {
                return true;
            }
            // Runs before IsModelChanged is read, so that edits still in progress are committed
            // first.
            CommitPendingEdits();
            var model = ModelManager.RootContainer.Resolve<Root>("Root");
            if (!string.IsNullOrEmpty(ApplicationService.CurrentOpenProject) && ModelManager.IsModelChanged && !string.IsNullOrEmpty(model.ProjectModel.ProjectName.Value))
            {
                string content = ((ApplicationViewModel)this).NavigationBarTitle("ExitContent") + ApplicationService.CurrentOpenProject + "'?";

                string captionvalue = ((ApplicationViewModel)this).NavigationBarTitle("ExitTitle");

                // The branches below treat a null result as cancel, which stops the exit. True
                // saves first and then allows the exit, and false allows it unless an assessment
                // file is still being saved.
                bool? result = m_dialogService.ConfirmationRibbon(captionvalue, content, MessageBoxButton.YesNoCancel);
                if (result == null)
                {
                    return false;
                }
                else if (result == true)
                {
                    // Publishes the save request and then waits in WaitForSaveCompletion, so true
                    // is returned only after that wait ends.
                    EventAggregator.GetEvent<OnSave>().Publish(new SaveEventArgs());
                    WaitForSaveCompletion();
                }
                else if (ModelManager.IsAssessmentFileSaving)
                {
                    // Reached when the user declined to save while an assessment file is still
                    // being written. A second prompt asks whether to exit anyway.
                    string message = "Assessment file saving in progress. Are you sure want to Exit ?";
                    string caption = "Assessment File Save Confirmation";
                    bool? dialogResult = m_dialogService.ConfirmationRibbon(caption, message, MessageBoxButton.YesNoCancel);
                    // Cancel returns false. No closes the current project and also returns false,
                    // so the caller does not exit. Yes falls through to return true.
                    if (dialogResult == null)
                    {
                        return false;
                    }
                    else if (!dialogResult.Value)
                    {
                        CloseProject(ApplicationService.CurrentOpenProject);
                        return false;
                    }
                }
            }
            return true;
        }

        public bool ProjectModelIsValid()
        {
            var model = ModelManager.RootContainer.Resolve<Root>("Root");
            // Validity depends only on the shared ValidationManager error list: the model is valid
            // when that list has no entries.
            var invalidList = Csrs.Common.Validation.ValidationManager.ErrorList.Count > 0 ? Csrs.Common.Validation.ValidationManager.ErrorList : null;

            if (invalidList == null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deactivate all views from the Main Content Region.
        /// </summary>
        public void DeactivateMainContentRegionView()
        {
            // Copies the active views to a list first, because deactivating views while
            // enumerating ActiveViews would change the collection being iterated.
            var activeViews = (RegionManager.Regions["MainContentRegion"].ActiveViews as IEnumerable<object>).ToList();
            foreach (var view in activeViews)
            {
                RegionManager.Regions["MainContentRegion"].Deactivate(view);
            }
        }
        /// <summary>
        /// Get the header text of the control which is passed.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public string NavigationBarTitle(object value)
        {
            // Returns null for anything that is not a HeaderedContentControl. For one that is, it
            // returns the ToString of its Header, which throws if Header is null.
            string module = null;
            if (value is HeaderedContentControl)
            {
                module = (value as HeaderedContentControl).Header.ToString();
            }

            return module;
        }

        internal static bool LoadProjectInNewInstance(string projectFileName)
        {
            // Element 0 of the command-line arguments is the path of the running program, so the
            // same executable is started again.
            var path = Environment.GetCommandLineArgs()[0];
            String arguments = String.Empty;
            try
            {
                // A null or empty name, or a path that does not exist, passes the literal
                // newproject as the -f value, giving "-f" "newproject". Otherwise the quoted file
                // path follows -f. File.Exists returns false for null, so null also takes this
                // branch.
                if (projectFileName == String.Empty || !File.Exists(projectFileName))
                {
                    arguments = "\"-f\" \"" + "newproject" + "\"";
                }
                else
                {
                    arguments = "\"-f\" \"" + projectFileName + "\"";
                }

                Process.Start(path, arguments);
            }
            catch (Exception ex)
            {
                // Failures to start the process are logged and shown, and the method reports false
                // instead of throwing.
                ExceptionHandling.LogAndShowException(ex, EnumCategory.Error, EnumPriority.High);
                return false;
            }

            return true;
        }


        public void Print()
        {
            // Does nothing unless the active view supports printing. Views that expose a zoom
            // factor go through the preview window, and all other views print directly.
            if (IsPrintSupportedInView())
            {
                if (ZoomFactorPropertyAvailableInView())
                {
                    var window = GetPrintPreviewView();
                    window.ShowDialog();
                }
                else
                {
                    PrintContent();
                }
            }
        }

        public void PrintContent()
        {
            try
            {
                // In the zoom-factor case the active window is closed before printing;
                // SingleOrDefault yields null when no window is active. Otherwise the ribbon, the
                // quick-access toolbar and the application menu are hidden.
                if (ZoomFactorPropertyAvailableInView())
                {
                    IEnumerable<Window> OpenWindowsEnumerable = Application.Current.Windows.Cast<Window>();
                    var activeWindow = OpenWindowsEnumerable.SingleOrDefault(x => x.IsActive);
                    if (activeWindow != null)
                    {
                        activeWindow.Close();
                    }
                }
                else
                {
                    RibbonDisplayOption = false;
                    QuickAccessToolBarDisplay = false;
                    ApplicationMenuDisplay = false;
                }

                // The type name of the content inside a child named Grd, or else of the view
                // itself, decides below whether the output is scaled to the page.
                var _mainRegionView = (BaseView)GetActiveView("MainContentRegion");
                var grd = _mainRegionView.FindName("Grd");
                string controlName = "";
                if (grd != null)
                {
                    controlName = (grd as ContentControl).Content.GetType().ToString();
                }
                else
                {
                    controlName = _mainRegionView.GetType().ToString();
                }
                // The bending-moment, shear-force and ultimate-assessment views are printed at
                // their natural size, and every other view is scaled to fit the page.
                var isStretchRequired = (controlName == "Csrs.LoadsModule.Views.BendingMomentView" || controlName == "Csrs.LoadsModule.Views.ShearForceView" || controlName == "Csrs.LongitudinalAssessmentModule.Views.UltimateAssessmentView") ? false : true;
                ContentControl visual = _mainRegionView;
                // Views that expose a viewer or a grid supply the element to print through their
                // GetViewer or GetGrid method, called by reflection. Other views print the view
                // itself.
                if (ViewerPropertyAvailableInView() && _mainRegionView != null)
                {
                    visual = _mainRegionView.GetType().GetMethod("GetViewer").Invoke(_mainRegionView, null) as ContentControl;
                }
                else if (GridPropertyAvailableInView() && _mainRegionView != null)
                {
                    visual = _mainRegionView.GetType().GetMethod("GetGrid").Invoke(_mainRegionView, null) as ContentControl;
                }

                if (visual != null)
                {
                    // The control's content is printed, not the control. It is the element shown
                    // on screen, so the stretch path resets its transform after serialising.
                    FrameworkElement visualCopy = visual.Content as FrameworkElement;
                    PrintDialog printDlg = new PrintDialog();
                    if (printDlg.ShowDialog() == true)
                    {
                        // Find out if the target printer is capable of full page output.
                        PrintCapabilities capabilities = printDlg.PrintQueue.GetPrintCapabilities(printDlg.PrintTicket);
                        double printableAreaWidth = capabilities.PageImageableArea.ExtentWidth;
                        double printableAreaHeight = capabilities.PageImageableArea.ExtentHeight;
                        // The scale fits the content on the page in both directions. For example,
                        // a 1600 by 900 element on an 800 by 1000 printable area gives min(0.5,
                        // 1.11) = 0.5.
                        double zoom = Math.Min(printableAreaWidth / visualCopy.DesiredSize.Width, printableAreaHeight / visualCopy.DesiredSize.Height);
                        if (isStretchRequired == true)
                        {
                            visualCopy.LayoutTransform = new ScaleTransform(zoom, zoom);
                        }
                        // Measuring against an unbounded size yields the full desired size
                        // including the scale transform, and that size becomes the page size
                        // below.
                        visualCopy.Measure(new Size(int.MaxValue, int.MaxValue));

                        Size printDocSize = visualCopy.DesiredSize;
                        // Scaled content and grid views are arranged at their measured size. Other
                        // unscaled views keep their on-screen actual size as the page size,
                        // without a new arrange.
                        if (isStretchRequired == true)
                        {
                            visualCopy.Arrange(new Rect(new Point(0, 0), printDocSize));
                        }
                        else if (isStretchRequired == false && GridPropertyAvailableInView())
                        {
                            visualCopy.Arrange(new Rect(new Point(0, 0), printDocSize));
                        }
                        else
                        {
                            printDocSize = new Size(visualCopy.ActualWidth, visualCopy.ActualHeight);
                        }
                        using (var stream = new MemoryStream())
                        {
                            // The package is registered in PackageStore under this URI so that the
                            // XpsDocument can resolve its parts from memory. The same URI is
                            // removed afterwards, both here and in the finally block.
                            String memoryPackageURIString = "pack://temp.xps";
                            Uri packageUri = new Uri(memoryPackageURIString);
                            DocumentPaginator paginator;
                            PrintPreview objPrintPreview = new PrintPreview(this);
                            using (Package package = Package.Open(stream, FileMode.OpenOrCreate))
                            {
                                PackageStore.AddPackage(packageUri, package);
                                using (XpsDocument doc = new XpsDocument(package, CompressionOption.Fast, memoryPackageURIString))
                                {
                                    // Serialising writes the visual into the in-memory package as
                                    // a fixed document, and the paginator then reads its pages
                                    // from that document.
                                    XpsSerializationManager rsm = new XpsSerializationManager(new XpsPackagingPolicy(doc), false);
                                    rsm.SaveAsXaml(visualCopy);
                                    paginator = doc.GetFixedDocumentSequence().DocumentPaginator;

                                    // Change the size of print content as the page size of the XPS document.
                                    paginator.PageSize = printDocSize;
                                    if (isStretchRequired == true)
                                    {
                                        // Once the visual is serialised, the scale is reset to 1
                                        // and the element is measured and arranged again, so the
                                        // on-screen view returns to its normal size.
                                        visualCopy.LayoutTransform = new ScaleTransform(1, 1, visualCopy.DesiredSize.Width / 2, visualCopy.DesiredSize.Height / 2);
                                        visualCopy.Measure(new Size(int.MaxValue, int.MaxValue));
                                        visualCopy.Arrange(new Rect(new Point(0, 0), visualCopy.DesiredSize));
                                    }
                                    // The preview dialog shows the XPS document and blocks. The
                                    // code after it runs once the dialog closes, with no check of
                                    // what the user did in it.
                                    objPrintPreview.doc.Document = doc.GetFixedDocumentSequence();
                                    objPrintPreview.Title = Title + " - Print Preview";
                                    objPrintPreview.ShowDialog();
                                    // The paginator is passed to GetPaginatorForVariableCount with
                                    // the printable-area size and a zero size before it is
                                    // printed.
                                    paginator = GetPaginatorForVariableCount(
                                        paginator, new Size(capabilities.PageImageableArea.ExtentWidth, capabilities.PageImageableArea.ExtentHeight), new Size(0, 0));
                                    // The document goes to the printer only when the view exposes
                                    // a data context. Otherwise the ribbon, toolbar and menu are
                                    // hidden instead.
                                    if (DataContextPropertyAvailableInView())
                                    {
                                        printDlg.PrintDocument(paginator, ApplicationService.CurrentOpenProject);
                                    }
                                    else
                                    {
                                        RibbonDisplayOption = false;
                                        QuickAccessToolBarDisplay = false;
                                        ApplicationMenuDisplay = false;
                                    }
                                }
                            }
                            PackageStore.RemovePackage(packageUri);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged and shown, and then an error message box with the key
                // GE0225 is displayed.
                ExceptionHandling.LogAndShowException(ex, EnumCategory.Error, EnumPriority.High);
                ShowMessage(null, "GE0225", EnumMessageBoxButton.OK, EnumMessageBoxImage.Error);
            }
            finally
            {
                // Removes the package again here so that the fixed URI is not left registered if
                // an exception skipped the removal inside the try block.
                string memoryPackageURIString = "pack://temp.xps";
                Uri packageUri = new Uri(memoryPackageURIString);
                PackageStore.RemovePackage(packageUri);
            }

        }

        /// <summary>
        /// Depth-first walk of the logical tree that appends every CsrsXamDataGrid it finds to
        /// logicalCollection, including grids nested inside other grids. Children that are not
        /// DependencyObjects, such as plain strings, are skipped.
        /// </summary>
        private static void GetLogicalChildCollection(DependencyObject parent, List<CsrsXamDataGrid> logicalCollection)
        {
            IEnumerable children = LogicalTreeHelper.GetChildren(parent);

            foreach (object obj in children)
            {
                if (obj is DependencyObject)
                {
                    DependencyObject depChild = obj as DependencyObject;
                    if (obj is CsrsXamDataGrid)
                    {
                        logicalCollection.Add((CsrsXamDataGrid)obj);
                    }
                    GetLogicalChildCollection(depChild, logicalCollection);
                }
            }
        }



        public bool CanPrint()
        {
            return true;
        }

        public override void Undo(object arg)
        {
            // The in-process flag is set around the model undo so that other code can tell an undo
            // is running. It is cleared only if Undo returns normally.
            IsUnSavedChanges = false;
            ModelManager.IsUndoInProcess = true;
            ModelManager.Undo();
            ModelManager.IsUndoInProcess = false;
        }

        public override void Redo(object arg)
        {
            // As in Undo: the redo flag is true only while ModelManager.Redo runs, and it stays
            // set if Redo throws.
            IsUnSavedChanges = false;
            ModelManager.IsRedoInProcess = true;
            ModelManager.Redo();
            ModelManager.IsRedoInProcess = false;
        }

        public void SaveEnableEventHandler(bool _value)
        {
            IsSaveEnabled = _value;
        }
        public void Navigate(object key)
        {
            // History is cleared before every key, even one that ends up not navigating. Key 2
            // opens the local FE module when a local model is loaded. Keys 7 and 8 need a loaded
            // model that is not local, and key 0 needs a loaded local model. When these checks
            // fail, break leaves the method without navigating, while any unknown key opens the
            // project view.
            m_navMediator.ClearHistory();
            switch (key.ToString())
            {
                case "1":
                    m_navMediator.Navigate("BasicDataModule", "ProjectView", null);
                    return;
                case "2":
                    if (IsFEModelLoaded && IsLocalFEModel)
                    {
                        m_navMediator.Navigate("FELocalModelModule", "FEMView", null);
                        return;
                    }
                    m_navMediator.Navigate("FEModelModule", "FEMView", null);
                    return;
                case "3":
                    if (ApplicationService.ShipType == ShipType.BulkCarrier)
                    {
                        m_navMediator.Navigate("LoadsModule", "FEMView", null);
                        return;
                    }
                    m_navMediator.Navigate("LoadsModule", "FEMView", null);
                    return;
                case "4":
                    m_navMediator.Navigate("SolutionModule", "FEMView", null);
                    return;
                case "5":
                    m_navMediator.Navigate("StrengthAssessmentModule", "FEMView", null);
                    return;
                case "6":
                    m_navMediator.Navigate("FatigueAssessmentModule", "FEMView", null);
                    return;
                case "7":
                    if (!IsFEModelLoaded || IsLocalFEModel)
                    {
                        break;
                    }
                    m_navMediator.Navigate("ReportUIModule", "ReportBasicDataSelectionView", null);
                    return;
                case "8":
                    if (!IsFEModelLoaded || IsLocalFEModel)
                    {
                        break;
                    }
                    m_navMediator.Navigate("MiscellaneousModule", "FEMView", null);
                    return;
                case "9":
                    m_navMediator.Navigate("HelpModule", "EmptyPageView", null);
                    return;
                case "0":
                    if (!IsFEModelLoaded || !IsLocalFEModel)
                    {
                        break;
                    }
                    m_navMediator.Navigate("EnforceBoundaryConditionsModule", "FEMView", null);
                    return;
                default:
                    m_navMediator.Navigate("BasicDataModule", "ProjectView", null);
                    break;
            }
        }
        public bool CanNavigate(object key)
        {
            return true;
        }

        public void CheckMeshQuality()
        {
            // The window is resolved by name from the model's root container, so its registration
            // there decides which view opens.
            Window window = ModelManager.RootContainer.Resolve<Window>("CheckMeshQualityView");
            window.ShowDialog();
        }
        #region private Command Handlers
        public DelegateCommand<string> MouseCommand { get; private set; }
        #endregion


        #region Properties
        /// <summary>
        /// These plain auto-properties raise no change notification, so bindings do not see values
        /// changed in code.
        /// </summary>
        public bool ShowOrigin { get; set; }
        public bool ShowAxes { get; set; }
        public bool ShowGrid { get; set; }
        public bool ShowRuler { get; set; }
        public bool ShowNodeIDs { get; set; }
        public bool ShowStrakeIDs { get; set; }
        public bool ShowStrakeThickness { get; set; }
        public bool ShowStrakeMaterial { get; set; }
        public bool ShowStiffenerIDs { get; set; }
        public bool ShowStiffenerMaterial { get; set; }
        public bool ShowStiffenerProfile { get; set; }
        public bool ShowEppIDs { get; set; }
        public bool ShowEppDimension { get; set; }
        public bool ShowStrakeCorrosion { get; set; }
        public bool ShowStrakeDimension { get; set; }
        public bool ShowStiffenerCorrosion { get; set; }
        public bool ShowSpaceIDs { get; set; }
        public bool ShowStarBoardSide { get; set; }
        public bool ShowStrakeLabels { get; set; }
        public bool ShowStiffenerLabels { get; set; }
        public bool ShowEppLabels { get; set; }
        public bool ShowCorrosionLabels { get; set; }
        public bool HideNodes { get; set; }
        public bool HideSeams { get; set; }
        public bool HideStiffeners { get; set; }
        /// <summary>
        /// The four measurement-mode flags, horizontal, vertical, aligned and angular, each raise
        /// their own change notification when set.
        /// </summary>
        public bool? IsHorizontalOn
        {
            get
            {
                return m_IsHorizontalOn;
            }
            set
            {
                m_IsHorizontalOn = value;
                this.OnPropertyChanged("IsHorizontalOn");
            }
        }
        public bool? IsVerticalOn
        {
            get
            {
                return m_isVerticalOn;
            }
            set
            {
                m_isVerticalOn = value;
                this.OnPropertyChanged("IsVerticalOn");
            }
        }

        public bool? IsAlignedOn
        {
            get
            {
                return m_isAlignedOn;
            }
            set
            {
                m_isAlignedOn = value;
                this.OnPropertyChanged("IsAlignedOn");
            }
        }

        public bool? IsAngularOn
        {
            get
            {
                return m_isAngularOn;
            }
            set
            {
                m_isAngularOn = value;
                this.OnPropertyChanged("IsAngularOn");
            }
        }
        /// <summary>
        /// Turning zoom on clears the four measurement modes, and each raises its own notification
        /// before IsZoom does. Setting false or null leaves them unchanged, and the other view
        /// modes are not cleared.
        /// </summary>
        public bool? IsZoom
        {
            get
            {
                return m_isZoom;
            }
            set
            {
                m_isZoom = value;
                if (m_isZoom != null && m_isZoom.Value == true)
                {
                    IsHorizontalOn = false;
                    IsVerticalOn = false;
                    IsAlignedOn = false;
                    IsAngularOn = false;
                }
                this.OnPropertyChanged("IsZoom");
            }
        }
        /// <summary>
        /// Like IsZoom, a true value switches off the four measurement modes before notifying.
        /// </summary>
        public bool? IsZoomByArea
        {
            get
            {
                return m_isZoomByArea;
            }
            set
            {
                m_isZoomByArea = value;

                if (m_isZoomByArea != null && m_isZoomByArea.Value == true)
                {
                    IsHorizontalOn = false;
                    IsVerticalOn = false;
                    IsAlignedOn = false;
                    IsAngularOn = false;
                }
                this.OnPropertyChanged("IsZoomByArea");
            }
        }
        /// <summary>
        /// Like IsZoom, a true value switches off the four measurement modes before notifying.
        /// </summary>
        public bool? IsFitToWindow
        {
            get
            {
                return m_isFitToWindow;
            }
            set
            {
                m_isFitToWindow = value;
                if (m_isFitToWindow != null && m_isFitToWindow.Value == true)
                {
                    IsHorizontalOn = false;
                    IsVerticalOn = false;
                    IsAlignedOn = false;
                    IsAngularOn = false;
                }
                this.OnPropertyChanged("IsFitToWindow");
            }
        }

        /// <summary>
        /// Like IsZoom, a true value switches off the four measurement modes. The zoom, fit and pan
        /// flags are not cleared by one another.
        /// </summary>
        public bool? IsPan
        {
            get
            {
                return m_isPan;
            }
            set
            {
                m_isPan = value;
                if (m_isPan != null && m_isPan.Value == true)
                {
                    IsHorizontalOn = false;
                    IsVerticalOn = false;
                    IsAlignedOn = false;
                    IsAngularOn = false;
                }
                this.OnPropertyChanged("IsPan");
            }
        }
        #endregion
    }
}
