/*
 * Runs a file-import dialog that talks to a socket peer. OK checks the chosen files and sends
 * either a group import request or an element import request, then shows a busy indicator until a
 * reply or error comes back. A reply that contains "GroupNamesImported" is turned into one
 * ImportGroupOption per returned group. Apply then sends the user's per-group choices, adds the
 * new nodes under CurrentGroup and publishes GroupsImportedEvent. Socket handlers are attached in
 * the constructor and again on each OK, and are detached after each reply or whenever
 * MyDialogResult becomes anything but true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Common;
using System.IO;
using Microsoft.Practices.Unity;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using System.Windows;
using System.Text;
using Csrs.Common.Command;
using Csrs.Stage2.Common;
using Csrs.Common.EventAggregator;
using System.Windows.Controls;

namespace Csrs.FEModelModule.ViewModel
{
    public class ImportGroupsViewModel : BaseViewModel
    {

        #region - Private Fields -

        /// <summary>
        /// Parent node for imported groups; every method here treats it as a ProjectModel, or else
        /// casts it to FolderModel.
        /// </summary>
        private GroupNodeModel currentGroup;
        private ImportContext context;
        private GroupType groupType;
        private string dialogTitle;
        private bool? m_MyDialogResult;
        private ISocketServices m_SocketComm;
        private IResourceProvider m_ResourceProvider;
        private IDialogService m_dialogService;
        private IProgressbar m_bsyIndicator;
        /// <summary>
        /// Collects the nodes that Apply_Execute resolves, which are then published as the imported
        /// groups.
        /// </summary>
        private List<GroupNodeModel> finalGroups = new List<GroupNodeModel>();
        private ObservableCollection<string> m_FilePaths = new ObservableCollection<string>();
        /// <summary>
        /// Compared against the lower-cased text after the last '.' of a path, so "a.SES" is
        /// accepted as "ses".
        /// </summary>
        private List<string> validGroupFileFormats = new List<string>() { "ses", "out", "neu" };
        /// <summary>
        /// Same check as the group formats, used only for element import, where just one file is
        /// read.
        /// </summary>
        private List<string> validElementsFileFormats = new List<string>() { "nas", "bdf", "dat" };
        private string _strProgressbarMsg = string.Empty;

        #endregion

        #region - C'tor -

        /// <summary>
        /// Rebuilt by PrepareImportSummary with one entry per returned group, then read by
        /// Apply_Execute and Cancel.
        /// </summary>
        public ObservableCollection<ImportGroupOption> ImportGroupOptions { get; set; }

        /// <summary>
        /// Set to true once a summary has been prepared; Cancel uses it to decide whether to send
        /// the delete request.
        /// </summary>
        public bool PromptImportOptions
        {
            get
            {
                return m_PromptImportOptions;
            }
            set
            {
                m_PromptImportOptions = value;
                FirePropertyChanged(nameof(PromptImportOptions));
            }
        }

        public GroupNodeModel CurrentGroup
        {
            get
            {
                return currentGroup;
            }
            set
            {
                currentGroup = value;
                FirePropertyChanged(nameof(CurrentGroup));
            }
        }

        private bool m_PromptImportOptions;

        /// <summary>
        /// Subscribes to socket events straight away, so a reply can reach the handlers even before
        /// the first OK.
        /// </summary>
        public ImportGroupsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            m_SocketComm = socketServices;
            LaunchFileBrowserCommand = new DelegateCommand(LaunchFileBrowserCommand_Execute);
            // OK stays enabled only while FilePaths has at least one entry (see
            // OkCommand_CanExecute).
            OkCommand = new CSRSDelegateCommand(OkCommand_Execute, OkCommand_CanExecute);
            CancelCommand =  new DelegateCommand(Cancel);
            ApplyCommand =  new DelegateCommand(Apply_Execute);
            CancelApplyCommand =  new DelegateCommand(Cancel);
            SetLocalizeResource("Csrs.Resources.ExceptionMessages");
            m_dialogService =  dialogService;
            m_bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar") as IProgressbar;
            SubscribeSocketEvents();
            ImportGroupOptions = new ObservableCollection<ImportGroupOption>();
            // Raises a FilePaths change notice on every add or remove, which lets bindings and the
            // OK command's state follow the list.
            FilePaths.CollectionChanged += (x, y) => FirePropertyChanged(nameof(FilePaths));
        }

        #endregion

        #region - Public Properties -

        public ImportContext Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }

        public GroupType GroupType
        {
            get
            {
                return groupType;
            }
            set
            {
                groupType = value;
            }
        }

        public string DialogTitle
        {
            get
            {
                return dialogTitle;
            }
            set
            {
                dialogTitle = value;
                FirePropertyChanged(nameof(DialogTitle));
            }
        }

        public ObservableCollection<string> FilePaths
        {
            get
            {
                return m_FilePaths;
            }
            // Replacing the collection raises the notice and attaches a change handler to the new
            // instance.
            set
            {
                m_FilePaths = value;
                FirePropertyChanged(nameof(FilePaths));
                m_FilePaths.CollectionChanged -= (x, y) => FirePropertyChanged(nameof(FilePaths));
                m_FilePaths.CollectionChanged += (x, y) => FirePropertyChanged(nameof(FilePaths));
            }
        }

        /// <summary>
        /// False or null detaches the socket handlers, so a dismissed dialog stops reacting to
        /// replies; true leaves them attached.
        /// </summary>
        public bool? MyDialogResult
        {
            get
            {
                return m_MyDialogResult;
            }
            set
            {
                m_MyDialogResult = value;
                if(value != true)
                {
                    UnSubscribeSocketEvents();
                }
                FirePropertyChanged(nameof(MyDialogResult));
            }
        }

        public DelegateCommand LaunchFileBrowserCommand { get; set; }

        public CSRSDelegateCommand OkCommand { get; set; }

        public DelegateCommand CancelCommand { get; set; }

        public DelegateCommand ApplyCommand { get; set; }

        public DelegateCommand CancelApplyCommand { get; set; }

        #endregion
        
        #region - Protected Member Variables -
        /// <summary>
        /// Function to return all objects to be disposed
        /// </summary>
        protected override List<Object> Disposables
        {
            get
            {
                return new List<Object> { m_SocketComm };
            }
        }

        #endregion

        #region - Command Execution & Methods -

        /// <summary>
        /// Detaching before attaching keeps each handler attached only once; reply handlers detach
        /// themselves, so this restores them for a repeated OK. Groups and sections share one path,
        /// and any other context imports elements.
        /// </summary>
        private void OkCommand_Execute(object param)
        {
            UnSubscribeSocketEvents();
            SubscribeSocketEvents();
            if (Context == ImportContext.ImportGroups || Context == ImportContext.ImportSections)
            {
                ImportGroups();
            }
            else
            {
                ImportElements();
            }
        }

        /// <summary>
        /// Nothing is sent unless every path exists and every extension is allowed. Paths are
        /// trimmed of spaces and double quotes, e.g. "a.ses" and "b.out" give
        /// "csrs_file.import_patran|a.ses|b.out".
        /// </summary>
        private void ImportGroups()
        {
            if (!FilePaths.Any() || !FilePaths.All(path => File.Exists(path)))
            {
                m_dialogService.Show("QZ CSR FEA", GetLocalizeDescription("GIM0010"), MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }
            else
            {
                foreach (var item in FilePaths)
                {
                    var filePath = item.Trim();
                    // With no '.', LastIndexOf gives -1, so the whole path becomes the extension
                    // and fails the check.
                    var fileExtn = filePath.Substring(filePath.LastIndexOf(".") + 1);
                    if (!validGroupFileFormats.Contains(fileExtn.ToLower()))
                    {
                        m_dialogService.Show(fileExtn + GetLocalizeDescription("GIM0011"), "ImportModel", MessageBoxButton.OK, MessageBoxImage.Error, null);
                        return;
                    }
                }

                var message = new StringBuilder("csrs_file.import_patran");
                message.AppendFormat("|{0}", string.Join("|", FilePaths.Select(p => p.Trim(' ', '\"'))));

                m_SocketComm.SendMessage(message.ToString());

                // The progress text key differs between group import and section import.
                _strProgressbarMsg = (Context == ImportContext.ImportGroups) ? ErrorMessageKeys.GetErrorName("PFE0008") : ErrorMessageKeys.GetErrorName("PFE0010");
                m_bsyIndicator.SetProgressForPatran(_strProgressbarMsg, true);
            }
        }

        /// <summary>
        /// Splits the reply on '|' and skips the first two fields and the last one; each remaining
        /// field is "name,flag". For "a|b|G1,0|G2,1|c", G1 is unique and G2 is not.
        /// </summary>
        private void PrepareImportSummary(string patranMessage)
        {
            ImportGroupOptions.Clear();
            PromptImportOptions = true;
            var patranResponseGroupNames = patranMessage.Split(new char[] { '|' });
            for (int i = 2; i < patranResponseGroupNames.Length - 1; i++)
            {
                var patranResponseLine = patranResponseGroupNames[i].Split(new char[] { ','});
                var grpName = patranResponseLine[0];
                // A flag of 0 means unique; int.Parse throws if the field is not an integer.
                var isUnique = int.Parse(patranResponseLine[1]).Equals(0);
                GroupNodeModel existingGroup = null;
                // Matches an existing node by DisplayText, ignoring case, among CurrentGroup's
                // direct children only.
                if (CurrentGroup is ProjectModel)
                {
                    existingGroup = (CurrentGroup as ProjectModel).ChildNodes.FirstOrDefault(node => node.DisplayText.ToLower().Equals(grpName.ToLower()));
                }
                else
                {
                    var folder = CurrentGroup as FolderModel;
                    if (folder.ChildNodes != null)
                    {
                        existingGroup = folder.ChildNodes.FirstOrDefault(node => node.DisplayText.ToLower().Equals(grpName.ToLower()));
                    }
                }

                var importGroupOption = new ImportGroupOption();
                importGroupOption.GroupName = grpName;
                importGroupOption.GroupSelected = true;
                importGroupOption.Exists = (existingGroup != null);
                importGroupOption.ExistingGroup = existingGroup;
                // Creation is offered when there is no match, or when the matching node's status
                // is Processed.
                importGroupOption.CreationOption = (existingGroup == null || existingGroup.NodeStatus == Csrs.DataModel.Entities.GroupTreeNodeStatus.Processed);
                importGroupOption.UniqueGroup = isUnique;
                ImportGroupOptions.Add(importGroupOption);
            }
        }

        /// <summary>
        /// Builds "csrs_file.import_process|True" or "|False" (section groups or not), then
        /// "|name,ACTION,id" for each option. Unique groups use REPLACE with the existing ID or
        /// CREATE with a new node. Non-unique groups use RENAME with a suffixed copy, CREATE,
        /// MERGE, or SKIP. An option with none of these flags adds only its name.
        /// </summary>
        private void Apply_Execute()
        {
            var message = new StringBuilder("csrs_file.import_process");
            var isSectionGroup = GroupType == GroupType.StructureSection;
            message.AppendFormat("|{0}", isSectionGroup.ToString());

            foreach (var option in ImportGroupOptions)
            {
                message.AppendFormat("|{0}", option.GroupName);
                if (option.UniqueGroup)
                {
                    if (option.Replace)
                    {
                        message.AppendFormat(",{0}", "REPLACE");
                        // REPLACE sends the ID of the matched node, so ExistingGroup must be set
                        // for this option.
                        message.AppendFormat(",{0}", option.ExistingGroup.ID);
                        finalGroups.Add(option.ExistingGroup);
                    }
                    else
                    {
                        message.AppendFormat(",{0}", "CREATE");
                        var newGroup = CreateGroup(option.GroupName);
                        message.AppendFormat(",{0}", newGroup.ID);
                        finalGroups.Add(newGroup);
                    }
                }
                else if (option.CreateAnother)
                {
                    if (option.Replace)
                    {
                        // RENAME reuses the Replace flag on the create-another path, and sends the
                        // ID of a new node named from the existing one.
                        message.AppendFormat(",{0}", "RENAME");
                        var renamedGroup = CreateAnotherGroupFrom(option.ExistingGroup);
                        message.AppendFormat(",{0}", renamedGroup.ID);
                        finalGroups.Add(renamedGroup);
                    }
                    else
                    {
                        message.AppendFormat(",{0}", "CREATE");
                        var newGroup = CreateGroup(option.GroupName);
                        message.AppendFormat(",{0}", newGroup.ID);
                        finalGroups.Add(newGroup);
                    }
                }
                else if (option.Merge)
                {
                    message.AppendFormat(",{0}", "MERGE");
                    message.AppendFormat(",{0}", (option as ImportGroupOption).ExistingGroup.ID);
                    finalGroups.Add(option.ExistingGroup);
                }
                else if (option.DontImport)
                {
                    // Skipped groups add no node to finalGroups.
                    message.AppendFormat(",{0}", "SKIP");
                }
            }

            // New nodes are already in CurrentGroup's children at this point; the event then
            // reports them with the container.
            m_SocketComm.SendMessage(message.ToString());

            var args = new GroupsImportedEventArgs();
            args.ContainerGroup = CurrentGroup;
            args.ImportedGroups = new List<object>();
            var importedGroups = finalGroups.Cast<object>();
            args.ImportedGroups.AddRange(importedGroups);
            EventAggregator.GetEvent<GroupsImportedEvent>().Publish(args);

            // True closes out the dialog and leaves the socket handlers attached.
            MyDialogResult = true;
        }

        /// <summary>
        /// Adds a new GroupModel under CurrentGroup, creating the child collection if it is null,
        /// and names it from the given group with a "_1" suffix that is unique among the siblings.
        /// </summary>
        private GroupNodeModel CreateAnotherGroupFrom(GroupNodeModel group)
        {
            GroupModel groupModel = new GroupModel();
            groupModel.IsSelected = false;
            if (CurrentGroup is ProjectModel)
            {
                (CurrentGroup as ProjectModel).ChildNodes = (CurrentGroup as ProjectModel).ChildNodes ?? new ObservableCollection<GroupNodeModel>();
                groupModel.DisplayText = CreateDisplayTextFromExisting(group.DisplayText, (CurrentGroup as ProjectModel).ChildNodes);
                (CurrentGroup as ProjectModel).ChildNodes.Add(groupModel);
            }
            else
            {
                var folder = CurrentGroup as FolderModel;
                folder.ChildNodes = folder.ChildNodes ?? new ObservableCollection<GroupNodeModel>();
                groupModel.DisplayText = CreateDisplayTextFromExisting(group.DisplayText, folder.ChildNodes);
                folder.ChildNodes.Add(groupModel);
            }
            return groupModel;
        }

        /// <summary>
        /// Appends "_1" until no sibling has that name, ignoring case. For "G" where "G_1" already
        /// exists, the result is "G_1_1".
        /// </summary>
        private string CreateDisplayTextFromExisting(string existingText, IEnumerable<GroupNodeModel> childNodes)
        {
            string newText = existingText + "_1";
            if (childNodes.Any(n => n.DisplayText.ToLower().Equals(newText.ToLower())))
            {
                return CreateDisplayTextFromExisting(newText, childNodes);
            }

            return newText;
        }

        /// <summary>
        /// Adds a node with the exact given name under CurrentGroup, creating the child collection
        /// if it is null; it does not check for duplicate names.
        /// </summary>
        private GroupNodeModel CreateGroup(string groupName)
        {
            GroupModel groupModel = new GroupModel();
            groupModel.DisplayText = groupName;
            groupModel.IsSelected = false;
            if (CurrentGroup is ProjectModel)
            {
                (CurrentGroup as ProjectModel).ChildNodes = (CurrentGroup as ProjectModel).ChildNodes ?? new ObservableCollection<GroupNodeModel>();
                (CurrentGroup as ProjectModel).ChildNodes.Add(groupModel);
            }
            else
            {
                var folder = CurrentGroup as FolderModel;
                folder.ChildNodes = folder.ChildNodes ?? new ObservableCollection<GroupNodeModel>();
                (CurrentGroup as FolderModel).ChildNodes.Add(groupModel);
            }
            return groupModel;
        }

        /// <summary>
        /// Turns null into false, which also detaches the socket handlers. If a summary is showing
        /// and Apply has not set true, it sends "csrs_group.delete|G1|G2" with every option's name.
        /// The result always ends as false.
        /// </summary>
        private void Cancel()
        {
            MyDialogResult = MyDialogResult.GetValueOrDefault();
            if (PromptImportOptions)
            {
                if (MyDialogResult != true)
                {
                    PromptImportOptions = false;
                    var message = new StringBuilder("csrs_group.delete");
                    foreach (var option in ImportGroupOptions)
                    {
                        message.AppendFormat("|{0}", option.GroupName);
                    }

                    m_SocketComm.SendMessage(message.ToString());
                }
            }
            MyDialogResult = false;
        }

        /// <summary>
        /// Uses only the first path, which OK's can-execute check guarantees exists. Unlike group
        /// import, the path is trimmed of whitespace only. It sends
        /// "csrs_group.import_elements|path|groupId", where the ID is CurrentGroup's.
        /// </summary>
        private void ImportElements()
        {
            var filePath = FilePaths.First().Trim();
            if (String.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                m_dialogService.Show("QZ CSR FEA", GetLocalizeDescription("GIM0010"), MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }

            var fileExtn = filePath.Substring(filePath.LastIndexOf(".") + 1);
            if (!validElementsFileFormats.Contains(fileExtn.ToLower()))
            {
                m_dialogService.Show("QZ CSR FEA", fileExtn + GetLocalizeDescription("GIM0011"), MessageBoxButton.OK, MessageBoxImage.Error, null);
                return;
            }
            else
            {
                var message = new StringBuilder("csrs_group.import_elements|");
                message.AppendFormat("{0}", filePath);
                message.AppendFormat("|{0}", CurrentGroup.ID);

                m_SocketComm.SendMessage(message.ToString());

                _strProgressbarMsg = ErrorMessageKeys.GetErrorName("PFE0009");
                m_bsyIndicator.SetProgressForPatran(_strProgressbarMsg, true);
            }
        }

        /// <summary>
        /// Maps GroupType to "0", "1" or "2"; any other value gives an empty string.
        /// </summary>
        private string GetGroupType()
        {
            var groupTypeText = string.Empty;
            switch (groupType)
            {
                case GroupType.General:
                    groupTypeText = "0";
                    break;
                case GroupType.Root:
                    groupTypeText = "1";
                    break;
                case GroupType.StructureSection:
                    groupTypeText = "2";
                    break;
                default:
                    break;
            }
            return groupTypeText;
        }

        private bool OkCommand_CanExecute(object param)
        {
            return FilePaths.Any();
        }

        /// <summary>
        /// Multi-select is offered only for group or section import. The dialog's result is
        /// ignored, so FilePaths is always replaced by FileNames, and a cancelled dialog leaves it
        /// empty, which disables OK.
        /// </summary>
        private void LaunchFileBrowserCommand_Execute()
        {
            var ofd = new Microsoft.Win32.OpenFileDialog();
            if (context == ImportContext.ImportGroups || context == ImportContext.ImportSections)
            {
                ofd.Multiselect = true;
                ofd.Filter = "Group files(*.out, *.ses, *.neu)|*.out;*.ses;*.neu";
            }
            else
            {
                ofd.Filter = "Model Files (*.nas, *.bdf, *.dat)|*.nas;*.bdf;*.dat";
            }

            ofd.ShowDialog(Application.Current.MainWindow); 
            FilePaths.Clear();
            FilePaths.AddRange(ofd.FileNames.AsEnumerable());
        }

        #endregion
        
        #region - Resource Methods -

        /// <summary>
        /// Resolves the resource provider from the container and loads the named resource set,
        /// which GetLocalizeDescription reads.
        /// </summary>
        private void SetLocalizeResource(string _EnumFile)
        {
            m_ResourceProvider = CsrsFrameworkHelper.Container.Resolve<IResourceProvider>();
            m_ResourceProvider.Initialize(_EnumFile);
        }

        /// <summary>
        /// Returns an empty string when no provider was resolved.
        /// </summary>
        private string GetLocalizeDescription(string _Key)
        {
            if (null != m_ResourceProvider)
                return m_ResourceProvider.Get(_Key).ToString();
            else
                return string.Empty;
        }
        #endregion

        #region - Private methods -
        /// <summary>
        /// Runs the reset synchronously on the UI thread when an application exists, then detaches,
        /// so one error ends the wait.
        /// </summary>
        void m_SocketComm_ErrorDetected(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(ErrorAccuiredResetRequiredItems), e.Message.ToString());
            }
            UnSubscribeSocketEvents(); //unsubscribing for error response successful
        }

        /// <summary>
        /// Closes the busy indicator and detaches after any reply, so only one reply per OK is
        /// handled. A group-name summary is built on the UI thread through BeginInvoke, because
        /// ImportGroupOptions is bound there.
        /// </summary>
        void m_SocketComm_MessageReceived(object sender, MessageEventArgs e)
        {
            m_bsyIndicator.CloseProgressForPatran();
            if (e.Message.Contains("GroupNamesImported"))
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() => { PrepareImportSummary(e.Message); }));
            }

            UnSubscribeSocketEvents(); //unsubscribing for data received successful
            // Element import needs no summary, so the first reply completes the dialog.
            if (Context == ImportContext.ImportElements)
            {
                MyDialogResult = true;                
            }
        }

        /// <summary>
        /// Always closes the indicator and builds an exception from the trimmed text, but logs it
        /// only for group or section import.
        /// </summary>
        private void ErrorAccuiredResetRequiredItems(string message)
        {
            m_bsyIndicator.CloseProgressForPatran();
            var csrsException = new CsrsException(message.Trim(), (string)null);
            if (Context == ImportContext.ImportGroups || Context == ImportContext.ImportSections)
            {
                csrsException.Log();
            }
        }

        /// <summary>
        /// Handlers are added as new delegates over the same methods, which lets
        /// UnSubscribeSocketEvents remove them by equality.
        /// </summary>
        private void SubscribeSocketEvents()
        {
            m_SocketComm.ErrorDetected += new EventHandler<MessageEventArgs>(m_SocketComm_ErrorDetected);
            m_SocketComm.MessageReceived += new EventHandler<MessageEventArgs>(m_SocketComm_MessageReceived);
        }

        private void UnSubscribeSocketEvents()
        {
            // Removing a handler that is not attached has no effect, so calling this twice is
            // harmless.
            m_SocketComm.ErrorDetected -= new EventHandler<MessageEventArgs>(m_SocketComm_ErrorDetected);
            m_SocketComm.MessageReceived -= new EventHandler<MessageEventArgs>(m_SocketComm_MessageReceived);
        }
        #endregion
    }
}
