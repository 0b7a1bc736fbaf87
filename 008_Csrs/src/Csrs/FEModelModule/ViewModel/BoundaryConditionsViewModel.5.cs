using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;


namespace Csrs.FEModelModule.ViewModel
{
    public partial class BoundaryConditionsViewModel : BaseViewModel
    {
        private void CallPatranConstruct()
        {
            StringBuilder csrsGlobalConstraintsConstruct = new StringBuilder();
            csrsGlobalConstraintsConstruct.Append("csrs_global_constraints.construct|");
            csrsGlobalConstraintsConstruct.Append(5.ToString() + "|");
            csrsGlobalConstraintsConstruct.Append(BoundaryConditionsModelInstance.FwdConstraints.FrameNumber.Value.ToString() + "|");
            csrsGlobalConstraintsConstruct.Append(BoundaryConditionsModelInstance.AftConstraints.FrameNumber.Value.ToString() + "|");

            if (IsForwardFrameNumber)
            {
                csrsGlobalConstraintsConstruct.Append(FrameIdList.First().ToString() + "|");
            }
            else
            {
                csrsGlobalConstraintsConstruct.Append(FrameIdList.Last().ToString() + "|");
            }
            csrsGlobalConstraintsConstruct.Append(ConstructOption.ToString() + "|");
            csrsGlobalConstraintsConstruct.Append(FrameIdList.Count.ToString() + "|" + NodeID);

            m_socketService.SendMessage(csrsGlobalConstraintsConstruct.ToString());
        }

        private void CallPatranForFrameId()
        {
            StringBuilder csrsGlobalConstraintsFrameIdList = new StringBuilder();
            csrsGlobalConstraintsFrameIdList.Append("csrs_global_constraints.get_FrameID|");
            m_socketService.SendMessage(csrsGlobalConstraintsFrameIdList.ToString());
        }

        private void CallPatranForNodeIdByFrameNumber()
        {
            IsPatranResponseAwaited = true;
            StringBuilder csrsGlobalConstraintsFrameIdList = new StringBuilder();
            csrsGlobalConstraintsFrameIdList.Append("csrs_global_constraints.get_NodeID_for_Frame|");
            if(IsForwardFrameNumber)
            {
                csrsGlobalConstraintsFrameIdList.Append(BoundaryConditionsModelInstance.AftConstraints.FrameNumber.DisplayValue.ToString() + "|");
            }
            else
            {
                csrsGlobalConstraintsFrameIdList.Append(BoundaryConditionsModelInstance.FwdConstraints.FrameNumber.DisplayValue.ToString() + "|");
            }
            m_socketService.SendMessage(csrsGlobalConstraintsFrameIdList.ToString());
        }

        private void CallPatranForNodeId()
        {
            IsPatranResponseAwaited = true;
            StringBuilder csrsGlobalConstraintsNodeIdList = new StringBuilder();
            csrsGlobalConstraintsNodeIdList.Append("csrs_global_constraints.get_NodeID|");
            m_socketService.SendMessage(csrsGlobalConstraintsNodeIdList.ToString());
        }

        private void CallPatranForFrameIdAndNodeId()
        {
            IsPatranResponseAwaited = true;
            StringBuilder csrsGlobalConstraintsFrameIdAndNodeIdList = new StringBuilder();
            csrsGlobalConstraintsFrameIdAndNodeIdList.Append("csrs_global_constraints.get_FrameID_and_NodeID|");
            m_socketService.SendMessage(csrsGlobalConstraintsFrameIdAndNodeIdList.ToString());
        }

        private void CallPatranForNodeCoOrds()
        {
            IsPatranResponseAwaited = false;
            StringBuilder csrsGlobalConstraintsNodeCoOrds = new StringBuilder();
            csrsGlobalConstraintsNodeCoOrds.Append("csrs_global_constraints.get_node_coords|");
            if (IsForwardFrameNumber)
            {
                csrsGlobalConstraintsNodeCoOrds.Append(BoundaryConditionsModelInstance.AftConstraints.NodeId.Value.ToString() + "|");
            }
            else
            {
                csrsGlobalConstraintsNodeCoOrds.Append(BoundaryConditionsModelInstance.FwdConstraints.NodeId.Value.ToString() + "|");
            }
            m_socketService.SendMessage(csrsGlobalConstraintsNodeCoOrds.ToString());
            IsNodeCoOrdsRequested = true;
        }

        private String GetActiveFrameDataForPatran()
        {
            List<int> tempLists = FrameIdList;
            StringBuilder sb = new StringBuilder();
            foreach (var item in FrameLocationList.ToList())
            {
                if (tempLists.Contains(item.StructFrameNumber.Value))
                {
                    sb.AppendFormat("{0} ,{1}", item.StructFrameNumber.Value, (Math.Round(item.XCoordinate.Value, 3) + "|"));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Show error about the node id selection
        /// </summary>
        private void ShowPopupAndErrorForNodeId()
        {
            string frameName = string.Empty;
            frameName = IsForwardFrameNumber ? "AFT " : "FWD ";
            string errorMsg = RetrieveByCode("GBC0004");
            m_dialogService.Show("Boundary Conditions", frameName + errorMsg, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
        }

        private void ResetPatranGraphics()
        {
            StringBuilder csrsGlobalConstraintsReset = new StringBuilder();
            csrsGlobalConstraintsReset.Append("csrs_global_constraints.reset|");
            m_socketService.SendMessage(csrsGlobalConstraintsReset.ToString());
        }

        private void ShowPatranGraphics()
        {
            StringBuilder csrsGlobalConstraintsShow = new StringBuilder();
            csrsGlobalConstraintsShow.Append("csrs_global_constraints.show|");
            csrsGlobalConstraintsShow.Append(IsShowConstraintsSelected + "|");
            csrsGlobalConstraintsShow.Append(IsPatranConstraintVisible + "|");
            m_socketService.SendMessage(csrsGlobalConstraintsShow.ToString());
        }

        private void CallPatranOnApplyConstraints()
        {
            StringBuilder csrsGlobalConstraintsWriteSection = new StringBuilder();
            csrsGlobalConstraintsWriteSection.Append("csrs_global_constraints.write_section|");
            csrsGlobalConstraintsWriteSection.Append(BoundaryConditionsModelInstance.AftConstraints.FrameNumber.Value.ToString() + "|");
            csrsGlobalConstraintsWriteSection.Append(BoundaryConditionsModelInstance.FwdConstraints.FrameNumber.Value.ToString() + "|");
            m_socketService.SendMessage(csrsGlobalConstraintsWriteSection.ToString());
        }

        /// <summary>
        /// Initialize delegate commands
        /// </summary>
        private void InitializeCommands()
        {
            AftFrameNumberGotFocusCommand = new DelegateCommand<object>(AftFrameNumberGotFocusCommand_Execute, AftFrameNumberGotFocusCommand_CanExecute);
            FwdFrameNumberGotFocusCommand = new DelegateCommand<object>(FwdFrameNumberGotFocusCommand_Execute, FwdFrameNumberGotFocusCommand_CanExecute);
            FwdNodeIdGotFocusCommand = new DelegateCommand<object>(FwdNodeIdGotFocusCommand_Execute, FwdNodeIdGotFocusCommand_CanExecute);
            AftNodeIdGotFocusCommand = new DelegateCommand<object>(AftNodeIdGotFocusCommand_Execute, AftNodeIdGotFocusCommand_CanExecute);
            ResetCommand = new DelegateCommand<object>(ResetCommand_Execute, ResetCommand_CanExecute);
            ApplyConstraintsCommand = new DelegateCommand<object>(ApplyConstraintsCommand_Execute, ApplyConstraintsCommand_CanExecute);
            ShowConstraintsCommand = new DelegateCommand<object>(ShowConstraintsCommand_Execute, ShowConstraints_CanExecute);

            AftMomentOfinersiaGotFocusCommand = new DelegateCommand<object>(AftMomentOfinersiaGotFocusCommand_Execute, AftMomentOfinersiaGotFocusCommand_CanExecute);
            FwdMomentOfinersiaGotFocusCommand = new DelegateCommand<object>(FwdMomentOfinersiaGotFocusCommand_Execute, FwdMomentOfinersiaGotFocusCommand_CanExecute);
            AftShearAreaGotFocusCommand = new DelegateCommand<object>(AftShearAreaGotFocusCommand_Execute, AftShearAreaGotFocusCommand_CanExecute);
            FwdShearAreaGotFocusCommand = new DelegateCommand<object>(FwdShearAreaGotFocusCommand_Execute, FwdShearAreaGotFocusCommand_CanExecute);
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool AftMomentOfinersiaGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool AftShearAreaGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool FwdMomentOfinersiaGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool FwdShearAreaGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool AftFrameNumberGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Sctions to trigger when aft shear area gets focus
        /// </summary>
        /// <param name="obj"></param>
        private void AftShearAreaGotFocusCommand_Execute(object obj)
        {
            IsAftShearareagotFocus = true;
            IsSheararea = false;
            if (IsForwardFrameNumber)
            {
                IsFrameNumber = false;
                IsNodeID = true;
                CallPatranForNodeIdByFrameNumber();
                return;
            }
            IsFrameNumber = false;
            IsNodeID = false;
            ShowPopupAndErrorForNodeId();
        }

        /// <summary>
        /// Sctions to trigger when aft frame number gets focus
        /// </summary>
        /// <param name="obj"></param>
        private void AftFrameNumberGotFocusCommand_Execute(object obj)
        {
            IsAftFrameNumber = true;
            IsFwdFrameNumber = false;
            if (IsForwardFrameNumber)
            {
                IsFrameNumber = false;
                IsNodeID = true;
                CallPatranForNodeIdByFrameNumber();
                return;
            }
            IsFrameNumber = false;
            IsNodeID = false;
            ShowPopupAndErrorForNodeId();
        }

        /// <summary>
        /// Sctions to trigger when aft moment of inersia gets focus
        /// </summary>
        /// <param name="obj"></param>
        private void AftMomentOfinersiaGotFocusCommand_Execute(object obj)
        {
            IsAftMomentOfinersaiAreagotFocus = true;
            IsFwdMomentOfinersaiAreagotFocus = false;
            if (IsForwardFrameNumber)
            {
                IsFrameNumber = false;
                IsNodeID = true;
                CallPatranForNodeIdByFrameNumber();
                return;
            }
            IsFrameNumber = false;
            IsNodeID = false;
            ShowPopupAndErrorForNodeId();
        }

        /// <summary>
        /// Sctions to trigger when fwd moment of inersia gets focus
        /// </summary>
        /// <param name="obj"></param>
        private void FwdMomentOfinersiaGotFocusCommand_Execute(object obj)
        {
            IsFwdMomentOfinersaiAreagotFocus = true;
            IsAftMomentOfinersaiAreagotFocus = false;
            if (IsForwardFrameNumber)
            {
                IsFrameNumber = false;
                IsNodeID = false;
                ShowPopupAndErrorForNodeId();
                return;
            }
            IsFrameNumber = true;
            IsNodeID = false;
            CallPatranForNodeIdByFrameNumber();
        }

        /// <summary>
        /// Sctions to trigger when fwd shear area gets focus
        /// </summary>
        /// <param name="obj"></param>
        private void FwdShearAreaGotFocusCommand_Execute(object obj)
        {
            IsSheararea = true;
            IsAftShearareagotFocus = false;
            if (IsForwardFrameNumber)
            {
                IsFrameNumber = false;
                IsNodeID = false;
                ShowPopupAndErrorForNodeId();
                return;
            }
            IsFrameNumber = true;
            IsNodeID = false;
            CallPatranForNodeIdByFrameNumber();
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool FwdFrameNumberGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Sctions to trigger when Fwd frame number gets focus
        /// </summary>
        /// <param name="obj"></param>
        private void FwdFrameNumberGotFocusCommand_Execute(object obj)
        {
            IsFwdFrameNumber = true;
            IsAftFrameNumber = false;
            if (IsForwardFrameNumber)
            {
                IsFrameNumber = false;
                IsNodeID = false;
                ShowPopupAndErrorForNodeId();
                return;
            }

            IsFrameNumber = true;
            IsNodeID = false;
            CallPatranForNodeIdByFrameNumber();
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool AftNodeIdGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Sctions to trigger when Aft nodeId gets focus.
        /// </summary>
        /// <param name="obj"></param>
        private void AftNodeIdGotFocusCommand_Execute(object obj)
        {
            if (IsForwardFrameNumber)
            {
                IsAftFrameNumber = false;
                IsFwdFrameNumber = false;
                IsNodeID = true;
                IsFrameNumber = false;
                CallPatranForFrameIdAndNodeId();
            }
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool FwdNodeIdGotFocusCommand_CanExecute(object arg)
        {
            return true;
        }

        /// <summary>
        /// Sctions to trigger when fwd nodeid gets focus
        /// </summary>
        /// <param name="obj"></param>
        private void FwdNodeIdGotFocusCommand_Execute(object obj)
        {
            if (!IsForwardFrameNumber)
            {
                IsAftFrameNumber = false;
                IsFwdFrameNumber = false;
                IsFrameNumber = true;
                IsNodeID = false;
                CallPatranForFrameIdAndNodeId();
            }
        }

        /// <summary>
        /// Valdiate fix file
        /// </summary>
        private void ValidateFixFile()
        {
            ObservableCollection<BoundaryConstraints> constraintsToValidate = new ObservableCollection<BoundaryConstraints>();
            constraintsToValidate.Add(BoundaryConditionsModelInstance.AftConstraints);
            constraintsToValidate.Add(BoundaryConditionsModelInstance.FwdConstraints);
            ManagedGlobalConstrain managedGlobalConstrain = new ManagedGlobalConstrain();
            int returnValue = managedGlobalConstrain.IsConstraintsFileValid(constraintsToValidate, FileName);

            if (returnValue == 0)
            {
                NotificationException("BoundaryConditionsModel_InvalidFixFile");
            }
        }

        /// <summary>
        /// Call after nodeid change is detected
        /// </summary>
        public void NodeIdUpdated()
        {
            IsAftFrameNumber = false;
            IsFwdFrameNumber = false;
            if (IsForwardFrameNumber)
            {
                IsNodeID = true;
                IsFrameNumber = false;
            }
            else
            {
                IsFrameNumber = true;
                IsNodeID = false;
            }
            CallPatranOnApplyConstraints();
            PatranNodeIdFrameNumberVisibilityHandling();
        }

        /// <summary>
        /// This method will subscribe for frame number change events
        /// </summary>
        /// <param name="isFwdFrame">is it fwd frame number</param>
        public void SubscribeFrameChange(bool isFwdFrame)
        {
            if (isFwdFrame)
            {
                (BoundaryConditionsModelInstance.FwdConstraints.FrameNumber as INotifyPropertyChanged).PropertyChanged += FrameNumber_PropertyChanged;
            }
            else
            {
                (BoundaryConditionsModelInstance.AftConstraints.FrameNumber as INotifyPropertyChanged).PropertyChanged += FrameNumber_PropertyChanged;
            }
        }

        /// <summary>
        /// Unsubscribes ItemSourchencge events
        /// </summary>
        public void UnSubscribeFrameChange()
        {
            ((INotifyPropertyChanged)BoundaryConditionsModelInstance.FwdConstraints.FrameNumber).PropertyChanged -= FrameNumber_PropertyChanged;
            ((INotifyPropertyChanged)BoundaryConditionsModelInstance.AftConstraints.FrameNumber).PropertyChanged -= FrameNumber_PropertyChanged;
        }

        /// <summary>
        /// Frame number dropdown selection has been changed, needs to written to file
        /// </summary>
        /// <param name="sender">The sender object of event</param>
        /// <param name="e">Event details</param>
        private void FrameNumber_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!e.PropertyName.ToLower().Contains("value"))
            {
                return;
            }

            if (sender == BoundaryConditionsModelInstance.FwdConstraints.FrameNumber)
            {
                FwdFrameChanged();
            }
            else
            {
                AftFrameChanged();
            }

            PatranNodeIdFrameNumberVisibilityHandling();
            OnNodeIdCombofocused();
        }
    }
}
