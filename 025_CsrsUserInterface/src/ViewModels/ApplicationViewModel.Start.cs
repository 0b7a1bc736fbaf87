using System;
using System.Configuration;
using System.IO;
using System.Windows;
using Csrs.Common.Services;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.UserInterface.ViewModels
{
    /// <summary>
    /// The project start and close the application calls: a new project or a project file given
    /// on the command line, and the unsaved-changes check when the shell closes.
    /// </summary>
    public partial class ApplicationViewModel
    {
        /// <summary>
        /// Creates an empty project (the data model publishes ProjectEvent, which resets the
        /// services) and shows the application view in place of the welcome page.
        /// </summary>
        public void CreateNewProject()
        {
            ModelManager.CreateProject();
            IsProjectLoaded = true;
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
            IsProjectLoaded = true;
            RecentProjectService.Save(Path.GetFileNameWithoutExtension(projectFile), projectFile);
            ShowProjectView(projectFile);
            return true;
        }

        /// <summary>
        /// True when the shell can close at once: no project is open, or it has no unsaved changes.
        /// </summary>
        public bool CanCloseApplication()
        {
            return !IsProjectLoaded || !ModelManager.HasChanges();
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
            string applicationName = ConfigurationManager.AppSettings["ApplicationName"];
            AppWindowTitle = projectFile == null ? applicationName : applicationName + " - " + Path.GetFileNameWithoutExtension(projectFile);
            OnPropertyChanged("AppWindowTitle");
            RegionManager.RequestNavigate("ApplicationRegion", new Uri("ApplicationView", UriKind.Relative));
        }
    }
}
