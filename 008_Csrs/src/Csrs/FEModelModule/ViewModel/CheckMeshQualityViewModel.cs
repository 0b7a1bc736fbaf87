/*
 * Drives a dialog that runs a mesh quality check on a chosen model file. Browsing sets
 * ModelFilePath, and that decides whether Check can run. Check clears IsImportNotRunning to
 * disable itself, hands RunCheck to the progress bar service and then sets the flag back. RunCheck
 * checks the file and its extension, passes the tolerance and the report folder to the shared
 * ManagedMqcCmd and executes it. The same command object later gives the report path that the
 * results command opens.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
using Csrs.Common.Interfaces;

using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System.Windows.Forms;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Text;

namespace Csrs.FEModelModule.ViewModel
{
    public class CheckMeshQualityViewModel : BaseViewModel
    {
        #region Global Variables
        #region MemberVariables
        /// <summary>
        /// Report folder path, built once in the constructor and reused on every run.
        /// </summary>
        StringBuilder rptLoc;
        private IUnityContainer m_UnityContainer;
        private IDialogService m_DialogService;

        private bool? m_MyDialogResult = null;

        private string m_ModelFilePath;
        private double m_Tolerance;
        /// <summary>
        /// A single command object is kept for the view model's lifetime, so the results command
        /// reads rptFile() from whatever RunCheck last set up.
        /// </summary>
        private ManagedMqcCmd mqcCmd = new ManagedMqcCmd();

        /// <summary>
        /// Lowercase extensions without the dot, matched against the lowercased extension that
        /// RunCheck extracts.
        /// </summary>
        List<String> validModelFileFormats = new List<String>() { "nas", "bdf", "dat" };
        /// <summary>
        /// False while a check is running, and CheckCommand_CanExecute requires it to be true.
        /// </summary>
        private bool isImportNotRunning = true;
        #endregion MemberVariables
        #endregion Global Variables

        #region Constructor
        public CheckMeshQualityViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer,
         IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            m_UnityContainer = unityContainer;
            this.m_DialogService = dialogService;
            rptLoc = new StringBuilder(Utility.GetWorkingDirectory());
            // For example, working directory D:\jobs and job number J1 give D:\jobs\J1-Mesh
            // Quality Results.
            rptLoc.AppendFormat(@"\{0}-Mesh Quality Results", Utility.GetJobNumber());

            // set up the commands
            CheckCommand = new DelegateCommand(CheckCommand_Execute, CheckCommand_CanExecute);
            CheckResultsCommand = new CSRSDelegateCommand(CheckResultsCommand_Execute, CheckResultsCommand_CanExecute);
            BrowseFileCommand = new DelegateCommand(BrowseFileCommand_Execute);
            // Cancel only sets the dialog result to false, and the setter raises a notification
            // only if the value changes.
            CancelCommand = new DelegateCommand(() =>
            {
                MyDialogResult = false;
                return;
            });
        }

        #endregion Constructor

        #region Commands
        public DelegateCommand CheckCommand { get; set; }

        public CSRSDelegateCommand CheckResultsCommand { get; set; }

        public DelegateCommand BrowseFileCommand { get; set; }

        public DelegateCommand CancelCommand { get; set; }
        #endregion Commands



        #region Properties.
        public bool? MyDialogResult
        {
            get
            {
                return m_MyDialogResult;
            }
            set
            {
                // Assigning the same value again raises no PropertyChanged.
                if (m_MyDialogResult == value)
                    return;

                m_MyDialogResult = value;
                OnPropertyChanged("MyDialogResult");
            }
        }


        public string ModelFilePath
        {
            get { return m_ModelFilePath; }
            set
            {
                m_ModelFilePath = value;
                // The Check command's enabled state depends on this path, so it is re-queried on
                // every change.
                this.CheckCommand.RaiseCanExecuteChanged();
                OnPropertyChanged("ModelFilePath");
            }
        }

        public bool IsImportNotRunning
        {
            get
            {
                return this.isImportNotRunning;
            }

            set
            {
                this.isImportNotRunning = value;
                // Only the Check command is refreshed here, and no property-change notification is
                // raised.
                this.CheckCommand.RaiseCanExecuteChanged();
            }
        }


        public double Tolerance
        {
            get
            {
                return m_Tolerance;
            }
            set
            {
                m_Tolerance = value;
                OnPropertyChanged("Tolerance");
            }
        }


        protected override List<object> Disposables => new List<object>() { CheckCommand };
        #endregion


        private void CheckCommand_Execute()
        {
            // Clearing the flag makes CheckCommand_CanExecute return false, so Check is disabled
            // while the run is in progress.
            IsImportNotRunning = false;
            // Call the Progress bar service and shows the message.
            IProgressbar progress = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progress.SetIndeterminateProgress(() => RunCheck(), progressMsg: "Checking Mesh Quality...");

            IsImportNotRunning = true;
        }

        private void RunCheck()
        {
            Window activeWindow = null;
            // The active window is looked up through the dispatcher so it can own the message
            // boxes below. SingleOrDefault yields null when no window is active and throws if more
            // than one is active.
            System.Windows.Application.Current.Dispatcher.Invoke((Action)delegate
            {
                activeWindow = System.Windows.Application.Current.Windows.OfType<Window>().SingleOrDefault(w => w.IsActive);
            });

            try
            {
                String fileExtension;
                mqcCmd.setNasFile(ModelFilePath);

                // The report folder is created before the file and the extension are validated, so
                // it exists even when the run stops early.
                if (!Directory.Exists(rptLoc.ToString()))
                {
                    Directory.CreateDirectory(rptLoc.ToString());
                }




                if (!File.Exists(ModelFilePath))
                {
                    System.Windows.Application.Current.Dispatcher.Invoke((Action)delegate
                    {
                        m_DialogService.ShowMessageBox(
                                "Check Mesh Quality",
                                "File Not Found.",
                                MessageBoxButton.OK,
                                MessageBoxImage.Error,
                                activeWindow);
                    });
                    return;
                }
                // The extension is the text after the last dot, so "model.BDF" gives "BDF", which
                // is accepted once lowercased. A path with no dot makes LastIndexOf return -1, so
                // the whole path is taken as the extension and the check rejects it.
                fileExtension = ModelFilePath.Substring(ModelFilePath.LastIndexOf(".") + 1);
                if (!validModelFileFormats.Contains(fileExtension.ToLower()))
                {
                    System.Windows.Application.Current.Dispatcher.Invoke((Action)delegate
                    {
                        m_DialogService.ShowMessageBox(
                                "Check Mesh Quality",
                                fileExtension + " is not a valid file extension",
                                MessageBoxButton.OK,
                                MessageBoxImage.Error,
                                activeWindow);
                    });
                    return;
                }
                // The tolerance and the report location are set on the command just before
                // Execute, so each run uses the current values.
                mqcCmd.coinNodeDist(Tolerance);
                mqcCmd.setRptLoc(rptLoc.ToString());
                // A non-zero return value shows the command's own message through the dispatcher,
                // and a return of zero shows nothing.
                if (mqcCmd.Execute() != 0)
                {
                    System.Windows.Application.Current.Dispatcher.Invoke((Action)delegate
                    {
                        mqcCmd.DisplayMessage();
                    });
                }
            }
            catch (Exception ex)
            {
                // Any exception raised in the steps above ends the run with an error box that
                // shows the exception message.
                System.Windows.Application.Current.Dispatcher.Invoke((Action)delegate
                {
                    m_DialogService.ShowMessageBox(
                        "Check Mesh Quality Error",
                        "Exception in running Check Mesh Quality:" + ex.Message,
                        MessageBoxButton.OK,
                        MessageBoxImage.Error,
                        activeWindow);
                });
            }
        }

        private bool CheckCommand_CanExecute()
        {
            // Check needs a non-empty path and no run in progress, and both setters re-query this.
            return !String.IsNullOrEmpty(ModelFilePath) && this.IsImportNotRunning == true;
        }


        /// <summary>
        /// Command handler executed for check results command.
        /// </summary>
        private void CheckResultsCommand_Execute(object param)
        {
            // Process.Start opens the report path that the shared command object reports.
            Process.Start(mqcCmd.rptFile());
        }

        /// <summary>
        /// Determines if the check results command can be executed.
        /// </summary>
        private bool CheckResultsCommand_CanExecute(object param)
        {
            // Results can be opened only once the report file exists on disk.
            return File.Exists(mqcCmd.rptFile());
        }


        private void BrowseFileCommand_Execute()
        {
            System.Windows.Forms.OpenFileDialog fileDialog = new System.Windows.Forms.OpenFileDialog();
            fileDialog.Filter = "All Model Files (*.nas, *.bdf, *.dat)|*.nas;*.bdf;*.dat";
            fileDialog.ShowDialog();
            // The dialog result is not checked, so cancelling sets an empty path and disables
            // Check.
            ModelFilePath = fileDialog.FileName;
        }

    } // class end
} // namespace end
