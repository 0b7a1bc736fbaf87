/*
 * Builds pipe-separated command strings and sends them to Patran through m_socketService, and
 * handles focus and change events on the fore and aft boundary-constraint fields that decide which
 * request goes out. IsForeMost picks the editable end. When it is true, aft fields query Patran
 * and fwd fields show an error. When it is false, the roles swap. IsNodeID is the mode flag set
 * for the aft end and IsFrameNumber the one for the fwd end. Some request methods set
 * IsPatranResponseAwaited before sending. Frame-number value changes go to FwdFrameChanged or
 * AftFrameChanged, then to visibility handling and combo focus.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Command;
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
            // The message fields are, in order: command name, the constant 5, fore frame Value,
            // aft frame Value, the first or last model frame, ConstructOption, the model frame
            // count and NodeID. For example, with fore 120, aft 80, IsForeMost true and
            // ModelFrameNumbers 80..120 (41 entries), the message is
            // "csrs_global_constraints.construct|5|120|80|80|<option>|41|<node>".
            StringBuilder csrsGlobalConstraintsConstruct = new StringBuilder();
            csrsGlobalConstraintsConstruct.Append("csrs_global_constraints.construct|");
            csrsGlobalConstraintsConstruct.Append(5.ToString() + "|");
            csrsGlobalConstraintsConstruct.Append(BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value.ToString() + "|");
            csrsGlobalConstraintsConstruct.Append(BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value.ToString() + "|");

            // First() and Last() throw InvalidOperationException on an empty ModelFrameNumbers, so
            // at least one model frame must exist before this is called.
            if (IsForeMost)
            {
                csrsGlobalConstraintsConstruct.Append(ModelFrameNumbers.First().ToString() + "|");
            }
            else
            {
                csrsGlobalConstraintsConstruct.Append(ModelFrameNumbers.Last().ToString() + "|");
            }
            csrsGlobalConstraintsConstruct.Append(ConstructOption.ToString() + "|");
            // NodeID is the last field and gets no trailing separator, unlike every earlier field.
            csrsGlobalConstraintsConstruct.Append(ModelFrameNumbers.Count.ToString() + "|" + NodeID);

            m_socketService.SendCommand(csrsGlobalConstraintsConstruct.ToString());
        }

        private void CallPatranForFrameId()
        {
            // No arguments are sent, and unlike the node-id requests below this one does not touch
            // IsPatranResponseAwaited.
            StringBuilder csrsGlobalConstraintsFrameIdList = new StringBuilder();
            csrsGlobalConstraintsFrameIdList.Append("csrs_global_constraints.get_FrameID|");
            m_socketService.SendCommand(csrsGlobalConstraintsFrameIdList.ToString());
        }

        private void CallPatranForNodeIdByFrameNumber()
        {
            // The awaited flag is raised before SendCommand, so it is already true by the time the
            // request leaves.
            IsPatranResponseAwaited = true;
            StringBuilder csrsGlobalConstraintsFrameIdList = new StringBuilder();
            csrsGlobalConstraintsFrameIdList.Append("csrs_global_constraints.get_NodeID_for_Frame|");
            // The frame sent belongs to the editable end: aft when IsForeMost, fore otherwise.
            // This method uses DisplayValue, while the construct and write_section messages use
            // Value.
            if(IsForeMost)
            {
                csrsGlobalConstraintsFrameIdList.Append(BoundaryConditionsDataModel.AftConstraints.FrameNumber.DisplayValue.ToString() + "|");
            }
            else
            {
                csrsGlobalConstraintsFrameIdList.Append(BoundaryConditionsDataModel.ForeConstraints.FrameNumber.DisplayValue.ToString() + "|");
            }
            m_socketService.SendCommand(csrsGlobalConstraintsFrameIdList.ToString());
        }

        private void CallPatranForNodeId()
        {
            // It sets the same awaited flag as the by-frame request but sends no frame argument.
            IsPatranResponseAwaited = true;
            StringBuilder csrsGlobalConstraintsNodeIdList = new StringBuilder();
            csrsGlobalConstraintsNodeIdList.Append("csrs_global_constraints.get_NodeID|");
            m_socketService.SendCommand(csrsGlobalConstraintsNodeIdList.ToString());
        }

        private void CallPatranForFrameIdAndNodeId()
        {
            IsPatranResponseAwaited = true;
            StringBuilder csrsGlobalConstraintsFrameIdAndNodeIdList = new StringBuilder();
            csrsGlobalConstraintsFrameIdAndNodeIdList.Append("csrs_global_constraints.get_FrameID_and_NodeID|");
            m_socketService.SendCommand(csrsGlobalConstraintsFrameIdAndNodeIdList.ToString());
        }

        private void CallPatranForNodeCoOrds()
        {
            // Unlike the other node requests, this one clears IsPatranResponseAwaited. It sets
            // IsNodeCoOrdsRequested only after the command has been sent.
            IsPatranResponseAwaited = false;
            StringBuilder csrsGlobalConstraintsNodeCoOrds = new StringBuilder();
            csrsGlobalConstraintsNodeCoOrds.Append("csrs_global_constraints.get_node_coords|");
            // The node id comes from the same editable end as in CallPatranForNodeIdByFrameNumber:
            // aft when IsForeMost, fore otherwise.
            if (IsForeMost)
            {
                csrsGlobalConstraintsNodeCoOrds.Append(BoundaryConditionsDataModel.AftConstraints.NodeId.Value.ToString() + "|");
            }
            else
            {
                csrsGlobalConstraintsNodeCoOrds.Append(BoundaryConditionsDataModel.ForeConstraints.NodeId.Value.ToString() + "|");
            }
            m_socketService.SendCommand(csrsGlobalConstraintsNodeCoOrds.ToString());
            IsNodeCoOrdsRequested = true;
        }

        /// <summary>
        /// Produces one "frame ,distance|" entry for each frame property whose number is in the
        /// model. For example, frame 85 at distance 12.34567 gives "85 ,12.346|". Frames outside
        /// the model are skipped, and the result is empty when none match.
        /// </summary>
        private String GetActiveFrameDataForPatran()
        {
            // List<int> is a reference type, so this holds whatever list the ModelFrameNumbers
            // getter returns; no copy is made here.
            List<int> tempLists = ModelFrameNumbers;
            StringBuilder sb = new StringBuilder();
            // It enumerates a ToList snapshot of FrameProperties. List.Contains is a linear scan,
            // so the cost grows with both list sizes.
            foreach (var item in FrameProperties.ToList())
            {
                if (tempLists.Contains(item.FrameNumber))
                {
                    // Math.Round rounds half to even by default, so a distance exactly halfway at
                    // the fourth decimal goes to the even third digit.
                    sb.AppendFormat("{0} ,{1}", item.FrameNumber, (Math.Round(item.FrameDistance, 3) + "|"));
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
            // The prefix is "AFT " when IsForeMost and "FWD " otherwise. It is prepended to the
            // message text looked up under key GBC0004.
            frameName = IsForeMost ? "AFT " : "FWD ";
            string errorMsg = CsrsFrameworkHelper.GetErrorMessage("GBC0004");
            m_dialogService.Show("Boundary Conditions", frameName + errorMsg, MessageBoxButton.OK, MessageBoxImage.Exclamation, null);
        }

        private void ResetPatranGraphics()
        {
            StringBuilder csrsGlobalConstraintsReset = new StringBuilder();
            // The reset command has no arguments.
            csrsGlobalConstraintsReset.Append("csrs_global_constraints.reset|");
            m_socketService.SendCommand(csrsGlobalConstraintsReset.ToString());
        }

        private void ShowPatranGraphics()
        {
            StringBuilder csrsGlobalConstraintsShow = new StringBuilder();
            csrsGlobalConstraintsShow.Append("csrs_global_constraints.show|");
            // Booleans are appended through ToString, so the fields read "True" or "False". An
            // example message is "csrs_global_constraints.show|True|False|".
            csrsGlobalConstraintsShow.Append(IsShowConstraintsSelected + "|");
            csrsGlobalConstraintsShow.Append(IsPatranConstraintVisible + "|");
            m_socketService.SendCommand(csrsGlobalConstraintsShow.ToString());
        }

        private void CallPatranOnApplyConstraints()
        {
            StringBuilder csrsGlobalConstraintsWriteSection = new StringBuilder();
            csrsGlobalConstraintsWriteSection.Append("csrs_global_constraints.write_section|");
            // write_section sends the aft frame first and the fore frame second, the reverse of
            // the order in construct.
            csrsGlobalConstraintsWriteSection.Append(BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value.ToString() + "|");
            csrsGlobalConstraintsWriteSection.Append(BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value.ToString() + "|");
            m_socketService.SendCommand(csrsGlobalConstraintsWriteSection.ToString());
        }

        /// <summary>
        /// Initialize delegate commands
        /// </summary>
        private void InitializeCommands()
        {
            // The focus commands use CSRSDelegateCommand, while Reset, ApplyConstraints and
            // ShowConstraints use Prism's DelegateCommand<object>. All these command properties
            // stay unassigned until this method runs.
            AftFrameNumberGotFocusCommand = new CSRSDelegateCommand(AftFrameNumberGotFocusCommand_Execute, AftFrameNumberGotFocusCommand_CanExecute);
            FwdFrameNumberGotFocusCommand = new CSRSDelegateCommand(FwdFrameNumberGotFocusCommand_Execute, FwdFrameNumberGotFocusCommand_CanExecute);
            FwdNodeIdGotFocusCommand = new CSRSDelegateCommand(FwdNodeIdGotFocusCommand_Execute, FwdNodeIdGotFocusCommand_CanExecute);
            AftNodeIdGotFocusCommand = new CSRSDelegateCommand(AftNodeIdGotFocusCommand_Execute, AftNodeIdGotFocusCommand_CanExecute);
            ResetCommand = new DelegateCommand<object>(ResetCommand_Execute, ResetCommand_CanExecute);
            ApplyConstraintsCommand = new DelegateCommand<object>(ApplyConstraintsCommand_Execute, ApplyConstraintsCommand_CanExecute);
            ShowConstraintsCommand = new DelegateCommand<object>(ShowConstraintsCommand_Execute, ShowConstraints_CanExecute);

            AftMomentOfinersiaGotFocusCommand = new CSRSDelegateCommand(AftMomentOfinersiaGotFocusCommand_Execute, AftMomentOfinersiaGotFocusCommand_CanExecute);
            FwdMomentOfinersiaGotFocusCommand = new CSRSDelegateCommand(FwdMomentOfinersiaGotFocusCommand_Execute, FwdMomentOfinersiaGotFocusCommand_CanExecute);
            AftShearAreaGotFocusCommand = new CSRSDelegateCommand(AftShearAreaGotFocusCommand_Execute, AftShearAreaGotFocusCommand_CanExecute);
            FwdShearAreaGotFocusCommand = new CSRSDelegateCommand(FwdShearAreaGotFocusCommand_Execute, FwdShearAreaGotFocusCommand_CanExecute);
        }

        /// <summary>
        /// Execute of CAN execute method of DelegateCommand
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        private bool AftMomentOfinersiaGotFocusCommand_CanExecute(object arg)
        {
            // This returns true unconditionally, so the command is never disabled. The other focus
            // CanExecute methods in this file do the same.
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
            // All four aft focus handlers follow one pattern: mark this field focused and its fwd
            // counterpart unfocused, then branch on IsForeMost.
            IsAftShearAreaFocused = true;
            IsFWDShearAreaFocused = false;
            // When IsForeMost, the aft end is editable, so node-id mode is set and Patran is asked
            // for the node of the aft frame.
            if (IsForeMost)
            {
                IsFrameNumber = false;
                IsNodeID = true;
                CallPatranForNodeIdByFrameNumber();
                // Returning here skips the error branch; only a non-foremost state reaches the
                // popup below.
                return;
            }
            // When not foremost, both mode flags are cleared before the error popup is shown.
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
            IsAftFrameNumberFocused = true;
            IsFwdFrameNumberFocused = false;
            if (IsForeMost)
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
            IsAftMomentOfinersiaFocused = true;
            IsFWDMomentOfinersiaFocused = false;
            if (IsForeMost)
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
            // The fwd handlers mirror the aft ones. When IsForeMost they clear both flags and show
            // the error. Otherwise they set IsFrameNumber and request the node for the fore frame.
            IsFWDMomentOfinersiaFocused = true;
            IsAftMomentOfinersiaFocused = false;
            if (IsForeMost)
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
            IsFWDShearAreaFocused = true;
            IsAftShearAreaFocused = false;
            if (IsForeMost)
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
            IsFwdFrameNumberFocused = true;
            IsAftFrameNumberFocused = false;
            // This follows the same branch as the other fwd handlers. The popup prefix here is
            // "AFT " because ShowPopupAndErrorForNodeId keys only on IsForeMost.
            if (IsForeMost)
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
            // When not foremost, this handler does nothing at all: no popup is shown and no focus
            // flag is changed. It differs from the other aft handlers in that respect.
            if (IsForeMost)
            {
                IsAftFrameNumberFocused = false;
                IsFwdFrameNumberFocused = false;
                IsNodeID = true;
                IsFrameNumber = false;
                // Unlike the frame-field handlers, it asks for both frame and node ids rather than
                // the node for one frame.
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
            // This mirrors the aft node handler. It acts only when not foremost and is otherwise a
            // no-op.
            if (!IsForeMost)
            {
                IsAftFrameNumberFocused = false;
                IsFwdFrameNumberFocused = false;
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
            // The aft constraints go first and the fore constraints second, and both are checked
            // against FileName.
            ObservableCollection<BoundaryConstraints> constraintsToValidate = new ObservableCollection<BoundaryConstraints>();
            constraintsToValidate.Add(BoundaryConditionsDataModel.AftConstraints);
            constraintsToValidate.Add(BoundaryConditionsDataModel.ForeConstraints);
            ManagedGlobalConstrain managedGlobalConstrain = new ManagedGlobalConstrain();
            int returnValue = managedGlobalConstrain.IsConstraintsFileValid(constraintsToValidate, FileName);

            // Any non-zero return is treated as an invalid file. Only zero passes without a
            // notification.
            if (returnValue != 0)
            {
                NotificationException("BoundaryConditionsModel_InvalidFixFile");
            }
        }

        /// <summary>
        /// Call after nodeid change is detected
        /// </summary>
        public void NodeIdUpdated()
        {
            // Both frame-number focus flags are cleared before the mode flags are set to the
            // editable end, in the same way as the node-id focus handlers.
            IsAftFrameNumberFocused = false;
            IsFwdFrameNumberFocused = false;
            if (IsForeMost)
            {
                IsNodeID = true;
                IsFrameNumber = false;
            }
            else
            {
                IsFrameNumber = true;
                IsNodeID = false;
            }
            // write_section is sent before the visibility handling, so the visibility update runs
            // after the new mode flags and the command are in place.
            CallPatranOnApplyConstraints();
            PatranNodeIdFrameNumberVisibilityHandling();
        }

        /// <summary>
        /// This method will subscribe for frame number change events
        /// </summary>
        /// <param name="isFwdFrame">is it fwd frame number</param>
        public void SubscribeFrameChange(bool isFwdFrame)
        {
            // Each call subscribes only one side. C# events accept duplicate handlers, so
            // subscribing the same side twice makes FrameNumber_PropertyChanged run twice per
            // change. UnSubscribeFrameChange removes one subscription from each side, and removing
            // a handler that is not attached has no effect. FrameNumber must implement
            // INotifyPropertyChanged, because the "as" cast would otherwise yield null.
            if (isFwdFrame)
            {
                (BoundaryConditionsDataModel.ForeConstraints.FrameNumber as INotifyPropertyChanged).PropertyChanged += FrameNumber_PropertyChanged;
            }
            else
            {
                (BoundaryConditionsDataModel.AftConstraints.FrameNumber as INotifyPropertyChanged).PropertyChanged += FrameNumber_PropertyChanged;
            }
        }

        /// <summary>
        /// Unsubscribes ItemSourchencge events
        /// </summary>
        public void UnSubscribeFrameChange()
        {
            ((INotifyPropertyChanged)BoundaryConditionsDataModel.ForeConstraints.FrameNumber).PropertyChanged -= FrameNumber_PropertyChanged;
            ((INotifyPropertyChanged)BoundaryConditionsDataModel.AftConstraints.FrameNumber).PropertyChanged -= FrameNumber_PropertyChanged;
        }

        /// <summary>
        /// Frame number dropdown selection has been changed, needs to written to file
        /// </summary>
        /// <param name="sender">The sender object of event</param>
        /// <param name="e">Event details</param>
        private void FrameNumber_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The match ignores case and uses "contains", so names such as "Value" and
            // "DisplayValue" both pass. One edit that raises several such names runs the rest of
            // this method once for each. PropertyName must be non-null here, because ToLower is
            // called on it.
            if (!e.PropertyName.ToLower().Contains("value"))
            {
                return;
            }

            // This is a reference comparison. Any sender other than the fore FrameNumber,
            // including the aft one, is treated as an aft change.
            if (sender == BoundaryConditionsDataModel.ForeConstraints.FrameNumber)
            {
                FwdFrameChanged();
            }
            else
            {
                AftFrameChanged();
            }

            // Visibility handling runs after the side-specific change handler and before the
            // node-id combo focus logic.
            PatranNodeIdFrameNumberVisibilityHandling();
            OnNodeIdCombofocused();
        }
    }
}
