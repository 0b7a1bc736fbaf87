/*
 * Opens, recovers and creates projects, and copies ribbon label toggles from an event into the
 * view model. OpenProject and OpenRecoveredProject follow the same path: check the file, load
 * ApplicationView into ApplicationRegion, reset the menu and view flags, show the navigation pane
 * items that suit the current project's model type, then send a model-bounds request to the socket
 * server. When CheckModelBuildLicense is true and no debugger is attached, OpenProject and
 * NewProject instead publish an OpenProjectMessageEvent and stop there. OpenRecentProject works
 * out a project name from the path, checks it against RecentProjects and passes the path to
 * OpenRecoveredProject, which first tries to move a tilde-prefixed file to a "(Recovered)" copy.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataLayer;
using Csrs.DataLayer.Model;
using Csrs.DataModelEntities;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;
using Singletons;
using Stema.Controls;

namespace Csrs.UserInterface.ViewModels
{
    public partial class ApplicationViewModel : BaseViewModel
    {
        /// <summary>
        /// A null argument leaves every flag unchanged. With no options dictionary, all eleven
        /// label flags are switched on. With a dictionary, each of the eleven keys must be present,
        /// because the Dictionary indexer throws KeyNotFoundException for a missing key.
        /// </summary>
        private void SetRibbonMenuVisibilityHandler(RibbonMenuEventArgs _param)
        {
            if (_param != null)
            {
                IsReactionScaling = _param != null;
                IsReactionScalingHistory = _param != null;

                Dictionary<EnumLabelOptions, bool> labelOptions = _param.LabelDisplayOptions;
                if (labelOptions != null)
                {
                    IsMemberForceTransferDescription = labelOptions[EnumLabelOptions.MemberForceTransfer];
                    IsJointDisplacementDescription = labelOptions[EnumLabelOptions.JointDisplacement];
                    IsBarStressesDescription = labelOptions[EnumLabelOptions.BarStresses];
                    IsConstMaxForceBeamDescription = labelOptions[EnumLabelOptions.ConstMaxForceBeam];
                    IsStressRatioDescription = labelOptions[EnumLabelOptions.StressRatio];
                    IsBarForcesDescription = labelOptions[EnumLabelOptions.BarForces];
                    IsSILVRatioDescription = labelOptions[EnumLabelOptions.SILVRatio];
                    IsBarDisplacementsDescription = labelOptions[EnumLabelOptions.BarDisplacements];
                    IsJointReactionsDescription = labelOptions[EnumLabelOptions.JointReactions];
                    IsDisplacementRatioDescription = labelOptions[EnumLabelOptions.DisplacementRatio];
                    IsBeamPropertiesDescription = labelOptions[EnumLabelOptions.BeamProperties];
                }
                else
                {
                    IsMemberForceTransferDescription = true;
                    IsJointDisplacementDescription = true;
                    IsBarStressesDescription = true;
                    IsConstMaxForceBeamDescription = true;
                    IsStressRatioDescription = true;
                    IsBarForcesDescription = true;
                    IsSILVRatioDescription = true;
                    IsBarDisplacementsDescription = true;
                    IsJointReactionsDescription = true;
                    IsDisplacementRatioDescription = true;
                    IsBeamPropertiesDescription = true;
                }
            }
        }

        /// <summary>
        /// Reads the read-only attribute from the file system each time it is called, so a change
        /// to the file's attributes takes effect at the next open.
        /// </summary>
        private bool IsProjectReadOnly(string filePath)
        {
            FileInfo fileInfo = new FileInfo(filePath);
            return fileInfo.IsReadOnly;
        }

        /// <summary>
        /// Returns false only when the file is read-only. A path that IsExists rejects shows a
        /// warning and skips the view setup, but the method still reaches the build-access call and
        /// returns true.
        /// </summary>
        public virtual bool OpenProject(object arg)
        {
            // With a build licence and no debugger, opening is handed off through the event
            // aggregator with the path as the payload. None of the view or navigation setup below
            // runs in that case.
            if (CheckModelBuildLicense() && !Debugger.IsAttached)
            {
                EPMessage<string> message = new EPMessage<string>(arg.ToString());
                DBProvider.Instance.EventAggregator.GetEvent<OpenProjectMessageEvent>().Publish(message);
                CloseReportMenu();
                return true;
            }

            bool canOpen = true;
            if (arg != null)
            {
                if (IsProjectReadOnly(arg.ToString()))
                {
                    string readOnlyMessage = GetResourceValue("ReadOnlyProject");
                    string caption = "LR CSR FEA";
                    MessageBox.Show(readOnlyMessage, caption, MessageBoxButton.OK, MessageBoxImage.Warning);
                    return false;
                }
                // A null result from IsExists counts as "cannot open". The method keeps going so
                // the build-access and command refresh at the end still run.
                if (RecentProjectState.IsExists(arg.ToString()) == null)
                {
                    canOpen = false;
                    string errorMessage = GetResourceValue("RecentPjtError");
                    string title = GetResourceValue("RecentPjtTitle");
                    MessageBox.Show(errorMessage, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            if (canOpen)
            {
                // The view is loaded before the navigation items are looked up, so the pane is set
                // up after the view swap.
                UpdateRegionWithView("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));
                if (CheckModelBuildLicense())
                {
                    CloseLayoutWindow();
                }
                ModifyMenu();
                IsDesignView = true;
                IsAnalysisView = true;
                IsReportView = true;
                CloseReportMenu();

                // Items are found by lower-cased header text. First throws
                // InvalidOperationException when no header matches, so a renamed header breaks
                // opening. The "fe model" test also matches a header containing "fe model
                // (local)", so the item it returns depends on the order of views in the region.
                IEnumerable<NavigationPaneItem> items = m_RegionManager.Regions["OutlookBarTaskItems"].Views.Cast<NavigationPaneItem>();
                if (items != null)
                {
                    NavigationPaneItem boundaryConditionsItem = items.First(v => v.Header.ToString().ToLower().Contains("enforce boundary conditions"));
                    NavigationPaneItem feModelItem = items.First(v => v.Header.ToString().ToLower().Contains("fe model"));
                    NavigationPaneItem localFeModelItem = items.First(v => v.Header.ToString().ToLower().Contains("fe model (local)"));
                    NavigationPaneItem reportsItem = items.First(v => v.Header.ToString().ToLower().Contains("reports"));
                    NavigationPaneItem miscellaneousItem = items.First(v => v.Header.ToString().ToLower().Contains("miscellaneous"));

                    Project currentProject = DataContext.Instance.CurrentProject;
                    // A null current project takes the else branch, which is the full FE model
                    // layout with reports and miscellaneous shown.
                    if (currentProject != null && currentProject.ModelProperties.ModelType == ModelType.LocalFeModel)
                    {
                        feModelItem.Visibility = Visibility.Collapsed;
                        localFeModelItem.Visibility = Visibility.Visible;
                        boundaryConditionsItem.Visibility = Visibility.Visible;
                        reportsItem.Visibility = Visibility.Collapsed;
                        miscellaneousItem.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        feModelItem.Visibility = Visibility.Visible;
                        localFeModelItem.Visibility = Visibility.Collapsed;
                        boundaryConditionsItem.Visibility = Visibility.Collapsed;
                        reportsItem.Visibility = Visibility.Visible;
                        miscellaneousItem.Visibility = Visibility.Visible;
                    }
                }

                // The container resolves the socket service on every call. The request is the
                // command name followed by a pipe and no arguments.
                ISocketServices socketServices = CurrentUnityContainer.Resolve<ISocketServices>();
                StringBuilder request = new StringBuilder("csrs_model.get_model_bounds|");
                socketServices.SendRequestToServer(request.ToString());
            }

            DordaLinDataModel.Instance.IsBuildAccessible(true);
            // Makes WPF re-run CanExecute on its commands, so buttons bound to them update for the
            // newly opened project.
            CommandManager.InvalidateRequerySuggested();
            return true;
        }

        public virtual void OpenRecoveredProject(object arg)
        {
            bool canOpen = true;
            if (arg != null)
            {
                // The renamed path, or an empty string when the rename was skipped, is the path
                // checked by IsExists.
                string recoveredPath = RenameRecoveredFile(arg.ToString());
                if (RecentProjectState.IsExists(recoveredPath) == null)
                {
                    canOpen = false;
                    string errorMessage = GetResourceValue("RecentPjtError");
                    string title = GetResourceValue("RecoveredPjtTitle");
                    MessageBox.Show(errorMessage, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            if (canOpen)
            {
                UpdateRegionWithView("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));
                // Unlike OpenProject, the layout window is closed here without a licence check.
                CloseLayoutWindow();
                ModifyMenu();
                IsDesignView = true;
                IsAnalysisView = true;
                IsReportView = true;
                CloseReportMenu();

                IEnumerable<NavigationPaneItem> items = m_RegionManager.Regions["OutlookBarTaskItems"].Views.Cast<NavigationPaneItem>();
                if (items != null)
                {
                    NavigationPaneItem boundaryConditionsItem = items.First(v => v.Header.ToString().ToLower().Contains("enforce boundary conditions"));
                    NavigationPaneItem feModelItem = items.First(v => v.Header.ToString().ToLower().Contains("fe model"));
                    NavigationPaneItem localFeModelItem = items.First(v => v.Header.ToString().ToLower().Contains("fe model (local)"));
                    NavigationPaneItem reportsItem = items.First(v => v.Header.ToString().ToLower().Contains("reports"));
                    NavigationPaneItem miscellaneousItem = items.First(v => v.Header.ToString().ToLower().Contains("miscellaneous"));

                    Project currentProject = DataContext.Instance.CurrentProject;
                    if (currentProject != null && currentProject.ModelProperties.ModelType == ModelType.LocalFeModel)
                    {
                        feModelItem.Visibility = Visibility.Collapsed;
                        localFeModelItem.Visibility = Visibility.Visible;
                        boundaryConditionsItem.Visibility = Visibility.Visible;
                        reportsItem.Visibility = Visibility.Collapsed;
                        miscellaneousItem.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        feModelItem.Visibility = Visibility.Visible;
                        localFeModelItem.Visibility = Visibility.Collapsed;
                        boundaryConditionsItem.Visibility = Visibility.Collapsed;
                        reportsItem.Visibility = Visibility.Visible;
                        miscellaneousItem.Visibility = Visibility.Visible;
                    }
                }

                ISocketServices socketServices = CurrentUnityContainer.Resolve<ISocketServices>();
                StringBuilder request = new StringBuilder("csrs_model.get_model_bounds|");
                socketServices.SendRequestToServer(request.ToString());
            }
        }

        /// <summary>
        /// Returns an empty string when the file does not exist or when its name does not start
        /// with '~'. Example: "C:\Work\~Hull" plus m_FileExtension becomes
        /// "C:\Work\Hull(Recovered)" plus m_FileExtension. Every tilde is removed, not only the
        /// first.
        /// </summary>
        private string RenameRecoveredFile(string fileName)
        {
            string recoveredPath = string.Empty;
            if (File.Exists(fileName))
            {
                string name = Path.GetFileNameWithoutExtension(fileName);
                string directory = Path.GetDirectoryName(fileName);
                int tildeIndex = name.IndexOf('~');
                if (tildeIndex != 0)
                {
                    return string.Empty;
                }
                string newFileName = name.Replace("~", string.Empty) + "(Recovered)" + m_FileExtension;
                recoveredPath = directory + "\\" + newFileName;
                // An older recovered copy is deleted first, because File.Copy without the
                // overwrite flag throws when the target exists.
                if (File.Exists(recoveredPath))
                {
                    File.Delete(recoveredPath);
                }
                // Copy then delete moves the file. If the copy throws, the source is left in
                // place.
                File.Copy(fileName, recoveredPath);
                File.Delete(fileName);
            }
            return recoveredPath;
        }

        public virtual bool CanOpenProject(object arg)
        {
            return true;
        }

        public void NewProject(object arg)
        {
            // Started before the licence check, but a time is logged only on the path that builds
            // the project locally.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            if (CheckModelBuildLicense() && !Debugger.IsAttached)
            {
                EPMessage<string> message = new EPMessage<string>(string.Empty);
                DBProvider.Instance.EventAggregator.GetEvent<OpenProjectMessageEvent>().Publish(message);
                return;
            }

            SingletonHolder182.Invoke();
            if (m_RegionManager.Regions.ContainsRegionWithName("MainContentRegion"))
            {
                CloseLayoutWindow();
            }
            UpdateRegionWithView("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));
            ModifyMenu();
            DordaLinDataModel.Instance.IsBuildAccessible(true);
            CommandManager.InvalidateRequerySuggested();
            SingletonHolder09.Invoke();
            stopwatch.Stop();

            // The elapsed TimeSpan goes into the message after the active project text, under the
            // Performance category with medium priority.
            string logMessage = string.Format("{0} time - {1}", "New Project Creation", stopwatch.Elapsed);
            LogEventArgs logEventArgs = new LogEventArgs
            {
                Category = (int)EnumCategory.Performance,
                Priority = (int)EnumPriority.Medium,
                EventID = LoggingConstants.LOG_EVENTS +
                          DBProvider.Instance.DataContext.ActiveProjectMessage +
                          logMessage
            };
            DBProvider.Instance.EventAggregator.GetEvent<WriteLogEvent>().Publish(logEventArgs);
        }

        public virtual bool CanNewProject(object arg)
        {
            // True when there is no model build licence. Otherwise the result comes from the
            // CanNewProject(false) call.
            return !CheckModelBuildLicense() || CanNewProject(false);
        }

        public bool IsLoaded()
        {
            // The && short-circuits, so CanOpenRecentProject is not called when the action-log
            // database check fails.
            return CheckActionLogDatabase() && CanOpenRecentProject();
        }

        public void OpenRecentProject(string arg)
        {
            RecentProjectState state = new RecentProjectState();
            state.arg = arg;
            state._projectName = null;
            // The path is split on backslashes, and any segment containing m_FileExtension gives
            // the project name with the extension removed. The last matching segment wins.
            // Example: "D:\Jobs\Deck" plus m_FileExtension gives "Deck".
            string[] pathParts = state.arg != null ? state.arg.Split('\\') : null;
            if (pathParts != null && pathParts.Length != 0)
            {
                foreach (string part in pathParts)
                {
                    if (part.Contains(m_FileExtension))
                    {
                        state._projectName = part.Replace(m_FileExtension, null);
                    }
                }
            }

            // Both flags are cleared before the checks, so the recent-project menu closes even
            // when nothing is opened.
            UpdatePjtStatus = false;
            IsRecentProjectMenuOpen = false;

            // Opening needs a non-empty recent list, a project name found in the path, a true
            // CanNewProject(false), and at least one recent entry accepted by IsMatchingProject.
            // If any of these fails, the method returns without a message.
            if (RecentProjects != null && RecentProjects.Count > 0 && state._projectName != null
                && CanNewProject(false) && RecentProjects.Any(state.IsMatchingProject))
            {
                // A file that is listed but missing gets a warning and is passed to
                // RemoveDeletedFilePath. The two property-change notifications make the bound
                // recent-project list and its selection re-read their values.
                if (!File.Exists(state.arg))
                {
                    string errorMessage = GetResourceValue("RecentPjtError");
                    string title = GetResourceValue("RecentPjtTitle");
                    MessageBox.Show(errorMessage, title, MessageBoxButton.OK, MessageBoxImage.Warning);
                    MissingFilesWindow.RemoveDeletedFilePath(state.arg);
                    OnPropertyChanged("RecentProjectSelectedItem");
                    OnPropertyChanged("RecentProjects");
                    return;
                }
                // Recent projects open through the recovery path, so a file whose name starts with
                // '~' is renamed before it is opened.
                OpenRecoveredProject(state.arg);
            }
        }

        public virtual bool CanOpenRecentProject(string arg)
        {
            return true;
        }
    }
}
