/*
 * Drives a dialog that copies the current model's opening definition to nodes picked in Patran. It
 * talks to Patran over a socket and exchanges node lists through two shared-memory areas.
 * Construction finds the opening definition whose ModelId matches the loaded FE model, asks Patran
 * for the picked nodes and subscribes to socket messages. Each received message is marshalled to
 * the UI dispatcher and routed by its prefix, and the grid collection is rebuilt from node lists
 * sent inline or left in shared memory. Applying runs the copy under a progress bar, then asks
 * Patran to create openings numbered from NextId; cancel or close detaches the socket handlers.
 */
using TORNENO.RuleEngineWrapper.DAC;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using System.Text;
using System.Windows;
using Csrs.Stage2.Common;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common.Interfaces;
using Infragistics.Windows;
using System.Collections.ObjectModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel;
using Csrs.Common;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public class CopyDefinitionDialogViewModel : BaseViewModel
    {
        /// <summary>
        /// Shared-memory keys, passed as strings: the write area carries the current node ids to
        /// Patran in OnPickElements, and the read area is where Patran leaves edited or picked
        /// nodes for GetAllEditedorPickedNodes.
        /// </summary>
        private const int CopyDefWriteShm = 21;
        private const int CopyDefReadShm = 22;

        private IUnityContainer m_Container;
        /// <summary>
        /// Shared-memory access for both areas; the same instance also closes the copy-def memory
        /// once Patran confirms it has read it.
        /// </summary>
        private DataAccess m_dacCopyDefinition = new DataAccess();
        private ISocketServices m_SocketService;
        private CopyItem m_ActiveCopyItem;
        private IEventAggregator m_EventAggregator;
        /// <summary>
        /// The opening definition being copied, set in Initialize; its CopyCollection is the grid's
        /// row source and its NextId is the first id for new openings.
        /// </summary>
        private OpeningDefinitionDataItem m_CurrentOpeningDefinitionDataItem;

        private int m_CopySelectedIndex;
        public int CopySelectedIndex
        {
            get { return m_CopySelectedIndex; }
            set { m_CopySelectedIndex = value; OnPropertyChanged("CopySelectedIndex"); }
        }

        public DelegateCommand ApplyCopyCommand { get; set; }
        public DelegateCommand CancelCopyCommand { get; set; }
        public DelegateCommand ClosingCommand { get; set; }
        public DelegateCommand UpdateCommand { get; set; }

        public IUnityContainer Container
        {
            get { return m_Container; }
            set { m_Container = value; }
        }

        public CopyItem ActiveCopyItem
        {
            get { return m_ActiveCopyItem; }
            set { m_ActiveCopyItem = value; OnPropertyChanged("ActiveCopyItem"); }
        }

        public OpeningDefinitionDataItem CurrentOpeningDefinitionDataItem
        {
            get { return m_CurrentOpeningDefinitionDataItem; }
            set { m_CurrentOpeningDefinitionDataItem = value; OnPropertyChanged("CurrentOpeningDefinitionDataItem"); }
        }

        private bool m_IsPickElements;
        public bool IsPickElements
        {
            get { return m_IsPickElements; }
            // PickText is recomputed before the change notification, so the button label follows
            // the toggle.
            set { m_IsPickElements = value; GetPickText(); OnPropertyChanged("IsPickElements"); }
        }

        public DelegateCommand PickNodeCommand { get; set; }
        private string m_strPickText;
        public string PickText
        {
            get { return m_strPickText; }
            set { m_strPickText = value; OnPropertyChanged("PickText"); }
        }

        public CopyDefinitionDialogViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container)
            : base(regionManager, eventAggregator)
        {
            m_SocketService = socketServices;
            m_EventAggregator = eventAggregator;
            // Order is commands first, then data setup with the first pick request, then the
            // socket handlers.
            InitializeAllCommands();
            Initialize();
            HookUpPatran();
        }

        /// <summary>
        /// Sets up all of the message handlers for Patran.
        /// </summary>
        private void HookUpPatran()
        {
            // register message processor
            m_SocketService.MessageReceived += new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_SocketService.ErrorDetected += new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
        }

        /// <summary>
        /// Sets the progress bar to busy, DO NOT UPDATE TO A NON CSRS OBJECT.
        /// </summary>
        /// <param name="message"></param>
        private static void SetPatranBusy(string message)
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").SetProgressForPatran(message);
        }

        /// <summary>
        /// Sets the progress bar to free, DO NOT UPDATE TO A NON CSRS OBJECT.
        /// </summary>
        private void SetPatranFree()
        {
            // Called when Patran reports CopyDone, ending the busy state started at the end of
            // ExecuteApplyCommand.
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").CloseProgressForPatran();
        }

        private void CallPatranCopyDefUpdate()
        {
            // Builds a pipe-delimited request with one field per row, e.g. rows 101 and 102 give
            // csrs_panels.get_XYZ_for_NodeID|101|102|; each row needs a NodeId here because Value
            // is read directly.
            var command = new StringBuilder("csrs_panels.get_XYZ_for_NodeID|");
            foreach (var nodeItem in CurrentOpeningDefinitionDataItem.CopyCollection)
            {
                command.AppendFormat("{0}|", nodeItem.NodeId.Value);
            }
            m_SocketService.SendMessage(command.ToString());
        }

        /// <summary>
        /// Patran function call requesting the picked node ids and their coordinates.
        /// </summary>
        private void CallPatranPickNodesAndXYZ()
        {
            var command = new StringBuilder("csrs_panels.pick_nodeID_and_XYZ|");
            m_SocketService.SendMessage(command.ToString());
        }

        /// <summary>
        /// Patran function call requesting the copied openings to be saved.
        /// </summary>
        private void CallPatranSaveOpenings(int successCount)
        {
            var command = new StringBuilder("csrs_panels.copy_opening|");
            // One consecutive id per opening, starting at NextId, e.g. NextId 40 and a count of 3
            // give csrs_panels.copy_opening|40|41|42|; NextId itself is updated by the CopyOpening
            // message.
            for (int i = 0; i < successCount; i++)
            {
                command.AppendFormat("{0}|", CurrentOpeningDefinitionDataItem.NextId.Value + i);
            }
            m_SocketService.SendMessage(command.ToString());
        }

        private void Initialize()
        {
            // Picks the opening definition whose ModelId equals the loaded FE model's; the lines
            // below assume one exists.
            CurrentOpeningDefinitionDataItem = StrengthAssessmentModel.Instance.OpeningDefinition.Where(a => a.ModelId.Value == FEDataModel.Instance.ModelId.Value).FirstOrDefault();

            if (CurrentOpeningDefinitionDataItem.CopyCollection == null)
            {
                CurrentOpeningDefinitionDataItem.CopyCollection = new ObservableCollection<CopyItem>();
            }
            // Asks Patran for the currently picked nodes, then empties the collection so rows left
            // on the shared model instance are not shown.
            CallPatranPickNodesAndXYZ();
            CurrentOpeningDefinitionDataItem.CopyCollection.Clear();
            GetPickText();
        }

        private void InitializeAllCommands()
        {
            this.ApplyCopyCommand = new DelegateCommand(ExecuteApplyCommand);
            // Cancel only detaches the socket handlers; removal works with new delegates because
            // delegates to the same method and instance compare equal.
            this.CancelCopyCommand = new DelegateCommand(() =>
            {
                m_SocketService.MessageReceived -= new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
                m_SocketService.ErrorDetected -= new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
            });
            // Closing the window behaves exactly like Cancel.
            this.ClosingCommand = this.CancelCopyCommand;
            this.UpdateCommand = new DelegateCommand(ExecuteUpdateCommand);
            this.PickNodeCommand = new DelegateCommand(OnPickElements);
        }

        private void ExecuteUpdateCommand()
        {
            // Failure flags are reset before the coordinate request so earlier failures do not
            // linger on the rows.
            CurrentOpeningDefinitionDataItem.CopyCollection.ToList().ForEach(a => a.IsFailed = false);
            CallPatranCopyDefUpdate();
        }

        private void ExecuteApplyCommand()
        {
            // -1 means the copy never reported a result: if resolving the progress bar or the copy
            // throws, the exception is swallowed, the value stays nonzero and the failure path
            // below is taken.
            var intSuccess = -1;
            try
            {
                var controller = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
                controller.SetProgressMessage("Saving changes to Opening Definition.");
                intSuccess = controller.SetIndeterminateProgress<int>(ApplyFunctionLogic, null, null);
            }
            catch (Exception)
            {
            }

            // Any nonzero result is a failure: the only message sent is a fresh pick request,
            // which resynchronises the grid with Patran's current picks.
            if (intSuccess != 0)
            {
                CallPatranPickNodesAndXYZ();
                return;
            }

            // Only rows not marked IsEdited become new openings; their count sizes the id range in
            // CallPatranSaveOpenings, and they are then removed so only edited rows remain in the
            // grid.
            var tmpList = CurrentOpeningDefinitionDataItem.CopyCollection.ToList().Where(a => !a.IsEdited).ToList();
            CallPatranSaveOpenings(tmpList.Count);

            CurrentOpeningDefinitionDataItem.CopyCollection.Where(a => !a.IsEdited).ToList().ForEach(a => CurrentOpeningDefinitionDataItem.CopyCollection.Remove(a));

            // The progress bar stays busy until Patran answers CopyDone, which frees it and
            // requests the picks again.
            SetPatranBusy("Processing Copied Openings in Patran");
        }

        private int ApplyFunctionLogic()
        {
            var uiCommand = new ManagedPanelAutomation();
            // Runs inside the progress bar's indeterminate call; 0 means success, and on any other
            // value the automation object shows its own message before being disposed.
            var intSuccess = uiCommand.CopyDefinition(CurrentOpeningDefinitionDataItem);
            if (intSuccess != 0)
            {
                uiCommand.DisplayMessage();
            }
            uiCommand.Dispose();
            return intSuccess;
        }

        void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
        }

        void HandleErrorFromPatron(MessageEventArgs obj)
        {
        }

        void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Messages that arrive when no WPF application is running are dropped.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleMessageFromPatron), e);
            }
        }

        private void HandleMessageFromPatron(MessageEventArgs args)
        {
            // Each prefix is checked on its own, and since none is a prefix of another, a message
            // reaches at most one handler; these Invoke calls already run on the dispatcher
            // thread, so the handlers execute synchronously.
            if (args.Message.StartsWith("csrs_panels|NodeID_XYZ|"))
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(ProcessNodeSelection), args);
            }

            if (args.Message.StartsWith("csrs_panels|CopyOpening|"))
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(ProcessNextIdForCopy), args);
            }
            if (args.Message.StartsWith("csrs_panels|CopyDone|"))
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(ProcessCopyDone), args);
            }
            if (args.Message.StartsWith("csrs_panels|copydef|Nodes_Written|"))
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(GetAllEditedorPickedNodes), args);
            }
            if (args.Message.StartsWith("csrs_panels|copydef|Nodes_Read|"))
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(CloseSharedMemory), args);
            }

        }

        private void ProcessCopyDone(MessageEventArgs obj)
        {
            SetPatranFree();
            CallPatranPickNodesAndXYZ();
        }

        private void ProcessNextIdForCopy(MessageEventArgs obj)
        {
            var fields = obj.Message.Split('|');
            // The message has the shape csrs_panels|CopyOpening|<id>|, and the id becomes the
            // first number used by the next copy_opening request.
            CurrentOpeningDefinitionDataItem.NextId.Value = int.Parse(fields[2]);
        }

        private void ProcessNodeSelection(MessageEventArgs obj)
        {
            var fields = obj.Message.Split('|');
            // fields[2] is the count, then each node takes two fields: its id at 2i+1 and a comma
            // list x,y,z,flag at 2i+2. E.g. csrs_panels|NodeID_XYZ|2|101|1,2,3,0|102|4,5,6,1|
            // yields node 101 at (1,2,3) not failed and node 102 at (4,5,6) failed.
            var NumberOfCopyItems = int.Parse(fields[2]);

            CurrentOpeningDefinitionDataItem.CopyCollection.Clear();
            for (int i = 1; i <= NumberOfCopyItems; i++)
            {
                List<double?> coords = new List<double?>();
                var copyItem = new CopyItem();
                copyItem.NodeId = int.Parse(fields[2 * i + 1]);
                // Unparsable entries become null rather than being skipped, so positions stay
                // aligned; a list with fewer than four entries makes the indexing below throw.
                fields[2 * i + 2].Split(',').ToList().ForEach(a => { double b; if (double.TryParse(a, out b)) { coords.Add(b); } else { coords.Add(null); } });

                copyItem.X = coords.ToArray()[0];
                copyItem.Y = coords.ToArray()[1];
                copyItem.Z = coords.ToArray()[2];
                copyItem.IsFailed = CalculateIsFailed(coords.ToArray()[3]);

                CurrentOpeningDefinitionDataItem.CopyCollection.Add(copyItem);
            }
        }

        /// <summary>
        /// Calculates whether a node is failed or not.
        /// </summary>
        /// <param name="p">Value from shared memory.</param>
        /// <returns><c>True</c> if failed, otherwise <c>false</c>.</returns>
        bool CalculateIsFailed(double? p)
        {
            // Only an exact 0 means success; a null flag from unparsable text compares unequal to
            // 0.0 and so counts as failed.
            return p == 0.0 ? false : true;
        }
        private void OnPickElements()
        {
            // Rows without a NodeId are skipped, so the written list can be shorter than the grid.
            var lstPickNodes = CurrentOpeningDefinitionDataItem.CopyCollection.Where(tmpNodeItem => tmpNodeItem.NodeId != null).Select(tmpNodeItem => tmpNodeItem.NodeId != null ? tmpNodeItem.NodeId.Value : 0).ToList();
            m_dacCopyDefinition.WriteNodesForCopyDef(CopyDefWriteShm.ToString(), lstPickNodes);
            // Turning picking on gives Patran the write area to start from; turning it off tells
            // Patran to finish and also names the read area for the result, which
            // GetAllEditedorPickedNodes picks up on Nodes_Written.
            if (IsPickElements)
            {
                SendPatranCommand(string.Format("csrs_panels.copydef_begin|{0}|", CopyDefWriteShm));
            }
            else
                SendPatranCommand(string.Format("csrs_panels.copydef_done|{0}|{1}|", CopyDefWriteShm, CopyDefReadShm));

        }
        void GetPickText()
        {
            // The label text comes from display-name resources: the accept text while picking, the
            // edit text otherwise.
            if (IsPickElements)
                PickText = CsrsFrameworkHelper.GetDisplayName("CopyAcceptNodes");
            else
                PickText = CsrsFrameworkHelper.GetDisplayName("CopyEditNodes");
        }

        /// <summary>
        /// Receives the edited and/or picked nodes from shared memory and refreshes the grid.
        /// Nodes with an id of 0 or below failed in Patran; they get the positive id back and are marked as failed without coordinates.
        /// </summary>
        void GetAllEditedorPickedNodes(MessageEventArgs args)
        {
            var nodeItems = new List<CopyItem>();
            m_dacCopyDefinition.ReadNodesForCopyDef(CopyDefReadShm.ToString(), nodeItems);
            // The selection is cleared even when nothing was read, so it never points at a removed
            // row.
            ActiveCopyItem = null;
            // An empty read leaves the existing rows untouched.
            if (nodeItems != null && nodeItems.Count > 0)
            {
                CurrentOpeningDefinitionDataItem.CopyCollection.Clear();
                CopyItem item = null;
                for (int i = 0; i < nodeItems.Count; i++)
                {
                    item = nodeItems[i];
                    if (item.NodeId != null && item.NodeId <= 0)
                    {
                        // E.g. -57 becomes 57 with its coordinates blanked; an id of 0 stays 0 but
                        // is still marked failed.
                        item.NodeId = item.NodeId * -1;
                        item.X = null;
                        item.Y = null;
                        item.Z = null;
                        item.IsFailed = true;
                    }

                }
                CurrentOpeningDefinitionDataItem.CopyCollection.AddRange(nodeItems);
            }

            // Patran is asked to close the read area in every case; its Nodes_Read reply then
            // closes this side in CloseSharedMemory.
            SendPatranCommand(string.Format("Csrs_panels.copydef_closeshm|{0}|", CopyDefReadShm));

        }

        /// <summary>
        /// Closes the shared memory
        /// </summary>
        private void CloseSharedMemory(MessageEventArgs args)
        {
            if (m_dacCopyDefinition != null)
                m_dacCopyDefinition.CloseCopyDefShMem();
        }

        /// <summary>
        /// Posts a message (<paramref name="command"/>) to the Patran macro.
        /// </summary>
        /// <param name="command">The message to send to Patran.</param>
        private void SendPatranCommand(string command)
        {
            // Without a socket service the command is dropped without notice.
            if (m_SocketService != null)
            {
                m_SocketService.SendMessage(command);
            }
        }

    }
}
