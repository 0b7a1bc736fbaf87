/*
 * Handles replies and errors that arrive over the socket service for the boundary-conditions
 * screen, and runs each one on the UI dispatcher before it touches view-model state. Replies are
 * pipe-delimited strings. HandleMessageFromPatron filters them and passes them to
 * ProcessPatranQueryResponse unless an apply is running, then ends an apply when a shared-memory
 * success reply arrives. ProcessPatranQueryResponse reads node ids, maximum id counts,
 * node-existence checks, node coordinates and frame ids; it updates the Aft or Fore constraint and
 * the locked-attribute set kept in CsrsFrameworkHelper. Navigating away sends a teardown command,
 * detaches both handlers and releases UI blocking.
 */
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using System;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Commands;
using Csrs.Common.Base;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common;
using Csrs.Common.Validation;
using Infragistics.Controls.Grids;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Input;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using System.Collections.ObjectModel;
using Infragistics.Shared;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class BoundaryConditionsViewModel : BaseViewModel
    {

        #region Constructors

        #region OnNavigatedFrom Event.
        /// <summary>
        /// Cleans up the ViewModel when navigating away from the View.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The teardown command is sent while both handlers are still attached; the trailing
            // pipe follows the same pipe-delimited layout that replies use.
            m_socketService?.SendCommand("csrs_global_constraints.destruct|");
            base.OnNavigatedFrom(navigationContext);
            UnblockUserActionOnNavigation();
            // Detaching both handlers keeps later socket messages and errors from updating this
            // view model once its view is gone.
            m_socketService.MessageReceived -= m_socketService_MessageReceived;
            m_socketService.ErrorDetected -= m_socketService_ErrorDetected;
            UnblockUserActionfromControl();
        }
        #endregion OnNavigatedFrom Event.


        #endregion Constructors

        #region Private Members 
        /// <summary>
        /// Dispatcher.Invoke runs the handler on the UI thread and waits for it to finish; if there
        /// is no current WPF Application, the message is dropped.
        /// </summary>
        private void m_socketService_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleMessageFromPatron), e.Message);
            }
        }

        /// <summary>
        /// Handled the message received from patran to front-end
        /// </summary>
        /// <param name="message"></param>
        private void HandleMessageFromPatron(string message)
        {
            // A Fore constraint whose node id is 0, distance from AP is 0.0 and neutral-axis
            // height is 0.0 counts as not filled in, so the FE task status is reset and every
            // reply is ignored; a null node id does not equal 0 and does not trigger this.
            int? lcsValue = BoundaryConditionsDataModel.ForeConstraints.NodeId.Value;
            if (lcsValue == 0 && BoundaryConditionsDataModel.ForeConstraints.DistanceFromAP.Value == 0.0 && BoundaryConditionsDataModel.ForeConstraints.NeutralAxisHeight.Value == 0.0)
            {
                ResetFETaskStatus();
                return;
            }
            // Only replies whose text contains "GlobalConstraints" are handled here; all others
            // are ignored.
            if (!message.Contains("GlobalConstraints"))
            { return; }
            
            // During an apply, query replies are not parsed, so they cannot overwrite fields
            // mid-apply; the shared-memory check below still runs.
            if (!m_IsApplyInProgress)
            {
                ProcessPatranQueryResponse(message);
            }
            // The code expects at least three fields, for example "...|ShrmemIsSuccess|TRUE":
            // index 1 is the reply kind and index 2 its value.
            string[] messages = message.Split('|');
            if (messages[1] == "ShrmemIsSuccess" && !string.IsNullOrEmpty(messages[2]))
            {
                // Only TRUE rebuilds the constraint list, Aft first and then Fore; any non-empty
                // value still unblocks the user and clears the apply flag, so a non-TRUE result
                // also ends the apply.
                if (messages[2] == "TRUE")
                {
                    IsPaused = true;
                    ObservableCollection<BoundaryConstraints> lstConstraints = new ObservableCollection<BoundaryConstraints> { BoundaryConditionsDataModel.AftConstraints, BoundaryConditionsDataModel.ForeConstraints };
                    LstConstraints = lstConstraints;
                    IsPaused = false;
                }
                UnblockUserAction();
                m_IsApplyInProgress = false;
            }
            // These commands depend on the flags changed above, so their availability is
            // re-evaluated after every reply that gets past the early returns.
            this.ApplyConstraintsCommand.RaiseCanExecuteChanged();
            this.ResetCommand.RaiseCanExecuteChanged();
            this.ShowConstraintsCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Processes the patran query response.
        /// </summary>
        /// <param name="message">The message.</param>
        private void ProcessPatranQueryResponse(string message)
        {
            string[] messages = message.Split('|');
            // Every update below targets the Aft constraint in boundary-conditions mode and the
            // Fore constraint otherwise.
            BoundaryConstraints constraint = IsBoundaryConditions ? BoundaryConditionsDataModel.AftConstraints : BoundaryConditionsDataModel.ForeConstraints;
            // The Length check requires the second name; its value at index 4 is read further
            // down only when the reply has it.
            bool isMaxIDsResponse = messages.Length > 3 && messages[3] == "MaxIds";

            if (messages[1] == "NodeID" && !string.IsNullOrEmpty(messages[2]))
            {
                int? feNodeAttributeData = 0;
                // A NodeID reply is used only in these mode combinations: boundary conditions with
                // loads cases, full acceleration or global constraints, or non-boundary with load
                // combination, full acceleration or result loads combination.
                bool isLocDisableCheck = IsBoundaryConditions 
                                            && (IsLoadsCases || IsFullAcceleration || IsGlobalConstraints);
                isLocDisableCheck = isLocDisableCheck || (!IsBoundaryConditions 
                                            && (IsLoadCombination || IsFullAcceleration || IsResultLoadsCombination));
                
                if(isLocDisableCheck)
                {
                    // The node id attribute is locked before its value is parsed; Convert.ToInt32
                    // throws on text that is not an integer.
                    CsrsFrameworkHelper.LockedAttributes.Add(constraint.NodeId);

                    feNodeAttributeData = Convert.ToInt32(messages[2]);
                    // In the MaxIds form, the index-2 value becomes the maximum FE node count for
                    // the active side, and a new result model is built from it.
                    if (isMaxIDsResponse)
                    {
                        if (IsBoundaryConditions)
                        {
                            MaxFeNodeCount = Convert.ToInt32(messages[2]);
                        }
                        else
                        {
                            LCSMaxFeNodeCount = Convert.ToInt32(messages[2]);
                        }

                        BoundaryConditionsDataModel resultModel = NewBoundaryCondition();
                        BoundaryConditionsResultModel = resultModel;

                        // Result-node models are revised; otherwise each result list is replaced
                        // by a one-item collection, Aft results first and then Fore.
                        if (IsResultNodes(resultModel))
                        {
                            ReviseModel();
                        }
                        else
                        {
                            int idValue = 0;

                            if (IsBoundaryConditions)
                            {
                                idValue = MaxFeNodeCount ?? 0;
                            }

                            LstBoundaryConditionResults = new ObservableCollection<BoundaryConstraints> { resultModel.AftConstraints };

                            idValue = 0;

                            if (!IsBoundaryConditions)
                            {
                                idValue = LCSMaxFeNodeCount ?? 0;
                            }

                            LstResultLoadsAndRestraints = new ObservableCollection<BoundaryConstraints> { resultModel.ForeConstraints };
                        }
                    }

                    // A plain NodeID reply always writes a non-negative id; a MaxIds reply writes
                    // it only if the attribute is not in LockedAttributes, and it was added there
                    // above.
                    if (feNodeAttributeData >= 0)
                    {
                        if (!isMaxIDsResponse || !CsrsFrameworkHelper.LockedAttributes.Contains(constraint.NodeId))
                        {
                            constraint.NodeId.Value = feNodeAttributeData;
                        }
                    }
                    else if (feNodeAttributeData == -1)
                    {
                        if (!isMaxIDsResponse)
                        {
                            constraint.NodeId.Value = (int?)null;
                        }
                        ResetFETaskStatus();
                    }
                    // In every branch the apply flag is cleared and the user-defined input state
                    // is refreshed.
                    IsApplyInProgress = false;
                    SetUserDefInputEntry();
                }
            }

            // Field 4 of a MaxIds reply is a comma list of coordinate-system, load-set and node
            // counts. For example, "12,3,5000" gives csys 12, load sets 3, nodes and MaxNodeId
            // 5000, and MaxPropertyId 12. At least three entries are needed.
            if (isMaxIDsResponse && messages.Length > 4 && !string.IsNullOrEmpty(messages[4]))
            {
                string[] arrMaxIds = messages[4].Split(',');
                MaximumCsysCount = Convert.ToInt32(arrMaxIds[0]); 
                MaximumLoadSetCount = Convert.ToInt32(arrMaxIds[1]);
                MaximumNodesCount = Convert.ToInt32(arrMaxIds[2]);        
                MaxNodeId = MaximumNodesCount;
                MaxPropertyId = MaximumCsysCount;
            }

            // FALSE, in any case, records validation error GBC0003 against the node id. TRUE marks
            // the node as existing, clears InvokeOnApplyPatran and locks the attribute. Other
            // values are ignored.
            if (messages[1] == "IsNodeExist" && !string.IsNullOrEmpty(messages[2]))
            {
                if (messages[2].ToUpper() == "FALSE")
                {
                    string s1 = CsrsFrameworkHelper.GetErrorMessage("GBC0003");
                    CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(constraint.NodeId.Name, "Node Id", string.Format(s1), "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, "", "", ActiveModelId));
                }
                else if (messages[2].ToUpper() == "TRUE")
                {
                    IsNodeExist = true;
                    InvokeOnApplyPatran = false;
                    CsrsFrameworkHelper.LockedAttributes.Add(constraint.NodeId);
                }
            }

            if (messages.Length > 4 && messages[3] == "FENodeCoords" && IsLCS && !string.IsNullOrEmpty(messages[4]))
            {
                string[] arrNodeCoords = messages[4].Split(',');
                NodeCoOrds = new Point3D();
                NodeCoOrds.X.Value = Convert.ToDouble(arrNodeCoords[0]);
                NodeCoOrds.Y.Value = Convert.ToDouble(arrNodeCoords[1]);
                NodeCoOrds.Z.Value = Convert.ToDouble(arrNodeCoords[2]);

                if (NodeCoOrds != null)
                {
                    // The node must sit on the centreline (|Y| < 0.01) and within 0.01 of the
                    // active side's distance from AP. With originX 50.0, a node at X 50.005, Y 0.0
                    // passes and is locked, while Y 0.02 fails the first check. Only the first
                    // failed check is reported, and a failure unlocks the attribute.
                    double originX = IsBoundaryConditions ? BoundaryConditionsDataModel.AftConstraints.DistanceFromAP.Value : BoundaryConditionsDataModel.ForeConstraints.DistanceFromAP.Value;
                    if (Math.Abs(NodeCoOrds.Y.Value) >= 0.01) //if the y coordinates of node doesnt lie on Centreline
                    {
                        string strErrorText = "The node selected for longitudinal constraint is not along the centreline. Please select the node on the centerline.";
                        CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(constraint.NodeId.Name, "Node Co-Ordinates", string.Format(strErrorText), "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, string.Empty, string.Empty, ActiveModelId));
                        CsrsFrameworkHelper.LockedAttributes.Remove(constraint.NodeId);
                    }
                    else if (Math.Abs(NodeCoOrds.X.Value - originX) > 0.01)//if the x coordinate of node is not near to skew point
                    {
                        string strErrorText = "The node selected for longitudinal constraint should lie on the frame chosen for boundary constraints.";
                        CsrsFrameworkHelper.AddValidationError(new CsrsValidationError(constraint.NodeId.Name, "Node Co-Ordinates", string.Format(strErrorText), "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.BHDerrors, string.Empty, string.Empty, ActiveModelId));
                        CsrsFrameworkHelper.LockedAttributes.Remove(constraint.NodeId);
                    }
                    else
                    {
                        CsrsFrameworkHelper.LockedAttributes.Add(constraint.NodeId);
                    }

                    // The height check is separate from the checks above: a mismatch only shows a
                    // warning box, with no validation error and no unlocking, because a raised
                    // inner bottom can differ on purpose.
                    if (Math.Abs(NodeCoOrds.Z.Value - DoubleBottomHeight) > 0.01)
                    {
                        string strErrorText = "The node selected for longitudinal constraint is not at the double bottom height. Please select the node at double bottom height.";
                        strErrorText += System.Environment.NewLine + "In case of raised inner bottom, please ignore this message.";
                        m_dialogService.ShowMessageBox("Sample CSR FEA", strErrorText, MessageBoxButton.OK, MessageBoxImage.Warning, null);
                    }
                }
            }


            // A frame id arrives either as reply kind FrameID with its value at index 2, or as the
            // name at index 3 with its value at index 4; argumentValue holds that index, and 0
            // means no usable frame id.
            if (IsLoadsCases || IsLoadCombination)
            {
                int argumentValue = 0;
                if (messages[1] == "FrameID")
                {
                    if (!String.IsNullOrEmpty(messages[2]))
                    {
                        argumentValue = 2;
                    }
                }
                else if (messages.Length > 4 && messages[3] == "FrameID")
                {
                    if (!String.IsNullOrEmpty(messages[4]))
                    {
                        argumentValue = 4;
                    }
                }
                if (argumentValue != 0)
                {
                    // Loads cases update the Aft side with the skew flag false. Load combination
                    // sets the Fore frame number, marks it interactive and uses skew flag true.
                    // When both modes are set, loads cases wins.
                    if (IsLoadsCases)
                    {
                        FrameID = Convert.ToInt32(messages[argumentValue]);
                        BoundaryConditionsDataModel.AftConstraints.FrameNumber.Nvalue = ValueAttribute;
                        UpdateSkew(BoundaryConditionsDataModel.AftConstraints, false);
                        SetUserDefInputEntry();
                    }
                    else if (IsLoadCombination)
                    {
                        CoordSysIdFrameId = Convert.ToInt32(messages[argumentValue]);
                        BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value = CoordSysIdFrameId;
                        BoundaryConditionsDataModel.ForeConstraints.FrameNumber.InputType = EnumInputType.Interactive;
                        UpdateSkew(BoundaryConditionsDataModel.ForeConstraints, true);
                        SetUserDefInputEntry();
                    }

                }
            }
        }

        /// <summary>
        /// handles the event when an error message is received from patran.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_socketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            // The user is unblocked on the thread that raised the event, before the dispatch, so
            // the UI is released before the error is shown.
            UnblockUserAction();
            Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
        }

        /// <summary>
        /// handle error from Patran
        /// </summary>
        /// <param name="args"></param>
        private void HandleErrorFromPatron(MessageEventArgs args)
        {
            // The error dialog shows the trimmed message; no view-model state is reset here.
            m_dialogService.ShowMessageBox("Boundary Conditions", args.Message.Trim(), MessageBoxButton.OK, MessageBoxImage.Error);
        }
        #endregion Private Members   
    }
}
