/*
 * Backs the view where a local FE model is imported, and talks to an external process through a
 * socket service. The constructor binds to the FEDataModel held in the shared case data and sets
 * the six extent minimums to zero while no model is imported. It marks all six extents as
 * experimentally measured and selects and locks the "Original Model" group node once a model is
 * imported. Arriving at the view subscribes to socket messages and errors and sends a construct
 * request, and leaving it sends a destruct request and unsubscribes, so the two calls are meant to
 * come in pairs.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.FEModelModule.ViewModel
{
    public class FineMeshFEModelViewModel : BaseViewModel
    {
        private ISocketServices m_socketService;

        private IDialogService m_dialogService;

        public Microsoft.Practices.Prism.Commands.DelegateCommand OpenFELocalModelViewCommand { get; set; }
        public Microsoft.Practices.Prism.Commands.DelegateCommand OpenFELocalLoadsViewCommand { get; set; }

        public System.Windows.Input.ICommand ShowMarkCuttingEdge { get; set; }

        /// <summary>
        /// Reads the model state on every get and stores nothing, so bound views see a change only
        /// when RaisePropertyChanged("IsModelImported") is raised, as the import command does after
        /// its dialog closes.
        /// </summary>
        public bool IsModelImported
        {
            get 
            {
                return FEDataModel.ModelState.Value == FEDataModelState.Imported;
            }
        }

        /// <summary>
        /// FE data model instance.
        /// </summary>
        public DataModel.Entities.FEDataModel FEDataModel { get; set; }

        public FineMeshFEModelViewModel(IRegionManager regionManager,
            IEventAggregator eventAggregator, IDialogService _dialogservice, ISocketServices socketService)
            : base(regionManager, eventAggregator)
        {
            m_socketService = socketService;
            m_dialogService = _dialogservice;
            // The model comes from the shared case data rather than being created here, so the
            // resets and type changes below write to the same instance that other parts of the
            // case read.
            FEDataModel = CaseData.GetCaseData.FEDataModel;
            this.ShowMarkCuttingEdge = new BaseCommand(OnShowMarkCuttingEdge);

            // The minimums are zeroed only while no model is imported, so an imported model keeps
            // its extent minimums.
            if (FEDataModel.ModelState.Value == FEDataModelState.NotImported)
            {
                FEDataModel.XFExt.Min = 0;
                FEDataModel.YFExt.Min = 0;
                FEDataModel.ZFExt.Min = 0;
                FEDataModel.XMExt.Min = 0;
                FEDataModel.YMExt.Min = 0;
                FEDataModel.ZMExt.Min = 0;
            }
            // ShowDialog is modal, so the state check after it runs only once the import window
            // has closed. It then refreshes IsModelImported and either marks the six extents as
            // experimentally measured or, if the model is still not imported, zeroes their
            // minimums again.
            this.OpenFELocalModelViewCommand = new Microsoft.Practices.Prism.Commands.DelegateCommand(() =>
            {

                System.Windows.Window window = CsrsFrameworkHelper.ResolveContainerObject<System.Windows.Window>("ImportFELocalModelView");
                window.ShowDialog();

                RaisePropertyChanged("IsModelImported");

                if (FEDataModel.ModelState.Value == FEDataModelState.Imported)
                {
                    FEDataModel.XFExt.Type = EnumInputType.ExperimentallyMeasured;
                    FEDataModel.YFExt.Type = EnumInputType.ExperimentallyMeasured;
                    FEDataModel.ZFExt.Type = EnumInputType.ExperimentallyMeasured;

                    FEDataModel.XMExt.Type = EnumInputType.ExperimentallyMeasured;
                    FEDataModel.YMExt.Type = EnumInputType.ExperimentallyMeasured;
                    FEDataModel.ZMExt.Type = EnumInputType.ExperimentallyMeasured;

                }
                else
                {
                    FEDataModel.XFExt.Min = 0;
                    FEDataModel.YFExt.Min = 0;
                    FEDataModel.ZFExt.Min = 0;
                    FEDataModel.XMExt.Min = 0;
                    FEDataModel.YMExt.Min = 0;
                    FEDataModel.ZMExt.Min = 0;
                }
            });


            this.Header = "Local FE Model";
            // This runs on every construction whatever the model state, so even a model that is
            // not imported starts with all six extents typed as experimentally measured.
            FEDataModel.XFExt.Type = EnumInputType.ExperimentallyMeasured;
            FEDataModel.YFExt.Type = EnumInputType.ExperimentallyMeasured;
            FEDataModel.ZFExt.Type = EnumInputType.ExperimentallyMeasured;
            FEDataModel.XMExt.Type = EnumInputType.ExperimentallyMeasured;
            FEDataModel.YMExt.Type = EnumInputType.ExperimentallyMeasured;
            FEDataModel.ZMExt.Type = EnumInputType.ExperimentallyMeasured;

            // The argument is the display text of the group tree node to lock, and the call
            // changes nothing unless the model is imported.
            SetGroupTreeEnableDisable("Original Model");
        }

        #region Common Methods

        /// <summary>
        /// On Show Mark Cutting Edge.
        /// </summary>
        private void OnShowMarkCuttingEdge(object obj)
        {
            // The request is pipe-delimited: the command name, then the command parameter in its
            // string form, each followed by '|'. For example, a parameter of true gives
            // "torneno_lm.CuttingEdgeOn|True|".
            StringBuilder request = new StringBuilder("torneno_lm.CuttingEdgeOn|");
            request.AppendFormat("{0}|", obj);
            m_socketService.SendData(request.ToString());
        }

        /// <summary>
        /// Gets called when user focus to this view screen.
        /// </summary>
        /// <param name="navigationContext">NavigationContext instance.</param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Handlers are attached on each arrival and removed in OnNavigatedFrom, so an arrival
            // without a matching departure would attach them twice and run each handler twice per
            // event.
            m_socketService.MessageReceived += socketServices_MessageReceived;
            m_socketService.ErrorDetected += m_SocketService_ErrorDetected;
            StringBuilder request = new StringBuilder("torneno_lm.construct|");
            m_socketService.SendData(request.ToString());
        }

        #region Socket Events

        /// <summary>
        /// m_socketService_MessageReceived
        /// </summary>
        private void socketServices_MessageReceived(object sender, Csrs.Stage2.Common.MessageEventArgs e)
        {
            if (System.Windows.Application.Current != null)
            {
                // Handling is passed synchronously to the application dispatcher so UI work runs
                // on its thread, and a message is dropped when there is no current application.
                System.Windows.Application.Current.Dispatcher.Invoke(new Action<Csrs.Stage2.Common.MessageEventArgs>(this.HandleMessageFromPatron), e);
            }
        }

        /// <summary>
        /// m_SocketService_ErrorDetected
        /// </summary>
        private void m_SocketService_ErrorDetected(object sender, Csrs.Stage2.Common.MessageEventArgs e)
        {
            Application.Current.Dispatcher.Invoke(new Action<Csrs.Stage2.Common.MessageEventArgs>(this.HandleErrorFromPatron), e);
        }

        private void HandleErrorFromPatron(Csrs.Stage2.Common.MessageEventArgs args)
        {
            // The error text is trimmed and shown in an error box with a single OK button, titled
            // like the view header.
            m_dialogService.ShowMessageBox("Local FE Model", args.Message.Trim(), MessageBoxButton.OK, MessageBoxImage.Error);
        }

        private void HandleMessageFromPatron(Csrs.Stage2.Common.MessageEventArgs args)
        {
        }

        #endregion

      
        /// <summary>
        /// Get called when user navigate to any other screen.
        /// </summary>
        /// <param name="navigationContext">NavigationContext instance.</param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The destruct request is sent before the handlers are detached, so an error raised
            // while sending can still reach this view model.
            StringBuilder request = new StringBuilder("torneno_lm.destruct|");
            m_socketService.SendData(request.ToString());
            m_socketService.MessageReceived -= socketServices_MessageReceived;
            m_socketService.ErrorDetected -= m_SocketService_ErrorDetected;
        }

        #endregion

        /// <summary>
        /// Set group treenode enable and disable
        /// </summary>
        /// <param name="strParentNode">Header of the parent node.</param>
        private void SetGroupTreeEnableDisable(string strParentNode, bool isNodeEnable = true)
        {
            if (FEDataModel.ModelState.Value == FEDataModelState.Imported)
            {
                // Takes the first group tree item whose display text matches, then selects it and
                // sets its status to Lock.
                var declaredModelNode = FEDataModel.GroupDataInfo.GroupTreeItems.Where(item => item.DisplayText == strParentNode).FirstOrDefault() as GroupModel;
                declaredModelNode.IsSelected = true;
                declaredModelNode.NodeStatus = GroupTreeNodeStatus.Lock;
            }
        }
    }
}
