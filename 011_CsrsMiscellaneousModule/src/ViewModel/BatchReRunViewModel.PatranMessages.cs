/*
 * Handles pipe-delimited messages that Patran sends over the socket link during a batch re-run,
 * and sends follow-up commands back on the same link. HandleMessageFromPatran first passes each
 * message to ProcessPatranMessage, then picks a branch by prefix or by its second field. Many
 * branches disconnect and signal _HoldTillPatranCallExecute so that a caller blocked on that event
 * can continue. Tank detection is a two-step exchange: CheckGroupsValidity sends a group check,
 * the reply reaches ProcessAreGroupsValid, and that method passes the remaining valid tanks to
 * InitiateTankDetection, which sends the search request. A "NodeID … MaxIds" reply fills
 * maxNodeId, which CallRuleEngineBoundatryCondition reads once shared memory reports success.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csrs.Common.Base;
using System.Collections.ObjectModel;
using System.Diagnostics;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Microsoft.Practices.Unity;
using Csrs.DataModel.Entities;
using System.Text.RegularExpressions;
using System.Windows;
using Csrs.Stage2.Common.ViewInterfaces;
using Data = CSRS.LDCSDataAccessWrapper.Data;
using Csrs.Common.StructuralObjects;
using TORNENO.RuleEngineWrapper.DAC;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.CustomControls;
using Csrs.DataModelEntities;
using System.Windows.Input;
namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {

        #region ### Private methods ###
        private void HandleMessageFromPatran(string Message)
        {
            // Branches are tested in order and the first match wins, so a message that fits two
            // conditions is handled only by the earlier one.
            Debug.WriteLine("Message from patran : " + Message);
            // ProcessPatranMessage runs before any branch. A "FrameProperty|SectionsWritten|"
            // message is therefore disconnected there, even though the FrameProperty branch below
            // only returns.
            ProcessPatranMessage(Message);
            // Index 1 is read for every message that gets past the first branches, so messages are
            // expected to contain at least one '|'.
            string[] MessageValues = Message.Split('|');
            // Checks only the second field, so "X|PanelIDs_written|" matches, but text after a
            // later '|' does not.
            if (MessageValues[1].Contains("PanelIDs_written"))
            {
                Debug.WriteLine("Disconnecting from Patran : Received Patran finished writing results");
                DisconnectPatran();
                _HoldTillPatranCallExecute.Set();
                return;
            }
            else if (Message.ToLower().Contains("xdb_detached"))
            {
                Debug.WriteLine("Disconnecting from Patran : Received Port连接关闭信号");
                DisconnectPatran();
                _HoldTillPatranCallExecute.Set();
                return;
            }
            else if (Message.StartsWith("TankExtents"))
            {
                Debug.WriteLine("Disconnecting from Patran : Received calculated Tank Extents");
                processTDResult(Message);
                DisconnectPatran();
                // Clears the in-progress flag that the GroupCheck reply set to 1 when detection
                // started.
                Process_runing = 0;
                _HoldTillPatranCallExecute.Set();
                return;
            }
            // The group check reply, so that tank detection does not fail in a batch re-run
            else if (Message.StartsWith("GroupCheck|IsValid"))
            {
                // Marks tank detection as running. The waiter is not released here; the later
                // TankExtents reply, or the all-invalid path in ProcessAreGroupsValid, releases
                // it.
                Process_runing = 1;
                ProcessAreGroupsValid(Message);
                return;
            }
            else if (Message.StartsWith("Group|Modified"))
            {
                Debug.WriteLine(Message);
                return;
            }
            else if (Message.Contains("FatAssess|Constructed|"))
            {
                Debug.WriteLine("FatAssess constructed and Warping stresses were extracted - QA created and results extracted");

                // Sends a picking command back before releasing the waiter. The connection is left
                // open in this branch.
                m_SocketServices.SendMessage("csrs_select.picking|TRUE|FEM|");

                _HoldTillPatranCallExecute.Set();
                return;
            }
            else if (Message.Contains("csrs_panels|Constructed|"))
            {
                Debug.WriteLine("New View Forms created - QA created and results extracted");

                // Releases the waiter without disconnecting.
                _HoldTillPatranCallExecute.Set();
                return;
            }
            else if (MessageValues[1] == "NodeID")
            {
                if (!string.IsNullOrEmpty(MessageValues[2]))
                {
                    // maxNodeId is stored only while it is null, so later NodeID replies are
                    // ignored until it is reset after the boundary-condition command. For example,
                    // "X|NodeID|1500|MaxIds" sets 1500. A non-numeric field makes Convert.ToInt32
                    // throw.
                    if (maxNodeId is null && MessageValues.Length > 3 && MessageValues[3] == "MaxIds")
                    {
                        maxNodeId = Convert.ToInt32(MessageValues[2]);
                        _HoldTillPatranCallExecute.Set();
                    }
                }
            }
            else if (MessageValues[1] == "ShrmemIsSuccess")
            {
                if (!string.IsNullOrEmpty(MessageValues[2]))
                {
                    // Only an exact "TRUE" runs the rule command and releases the waiter. Any
                    // other non-empty value still disconnects and clears m_IsApplyInProgress. An
                    // empty third field does nothing.
                    if (MessageValues[2] == "TRUE")
                    {
                        var boundaryConstraint = new ObservableCollection<BoundaryConstraints>();
                        boundaryConstraint.Add(BoundaryConstraint[BrType.Start]);
                        boundaryConstraint.Add(BoundaryConstraint[BrType.End]);
                        CallRuleEngineBoundatryCondition(boundaryConstraint);
                        // Reset after the rule command, which reads maxNodeId.Value, so that the
                        // next MaxIds reply can store a fresh value.
                        maxNodeId= null;
                        _HoldTillPatranCallExecute.Set();
                    }

                    DisconnectPatran();

                    m_IsApplyInProgress = false;
                }
            }
            else if (Message.StartsWith("FrameProperty"))
            {
                return;
            }
            else if (Message.Contains("csrs_BRRrel_disp|Calculate|"))
            {
                string[] splittedValues = Message.Split('|');
                // Split on '|', "csrs_BRRrel_disp|Calculate|T1|" yields 4 parts, the last one
                // empty, and index 2 is the tank. An empty tank field is ignored.
                if ((splittedValues.Count() == 4 || splittedValues.Count() == 5) && !string.IsNullOrEmpty(splittedValues[2]))
                {
                    Debug.WriteLine("Batch RR - Received: Relevel Tank " + splittedValues[2]);
                    CalculateRelevelForRunningTanks(splittedValues[2]);
                }
            }
            else if (Message.Contains("csrs_BRRrel_disp|CalcDataReady|"))
            {
                Debug.WriteLine("Batch RR - Received: Calculation Data Ready " + Message);
                CallReleveInRuleEngine();
                // The reply sent is "csrs_rel_disp.calculate_complete|<integer of
                // XdbMessage.CalculateComplete>|".
                m_SocketServices.SendMessage("csrs_rel_disp.calculate_complete" + '|' + (int)XdbMessage.CalculateComplete + '|');
            }
            else if (Message.Contains("csrs_BRRrel_disp|SharedMemClosed|"))
            {
                Debug.WriteLine("Batch RR - Received: SharedMemClosed " + Message);
                _HoldTillPatranCallExecute.Set();
                DisconnectPatran();
            }
            else
                DisconnectPatran();
        }


        private void CallRuleEngineBoundatryCondition(ObservableCollection<BoundaryConstraints> LstBoundaryConstrains)
        {
            // Any exception in the block, including InvalidOperationException when maxNodeId is
            // still null at maxNodeId.Value, is replaced by the GBC0100 notification.
            try
            {
                ManagedGlobalConstrain ruleCommand = new ManagedGlobalConstrain();
                // The shared-memory name pairs the main tank's UniqueTankID with the fixed name
                // from GetSharedFileName.
                ruleCommand.SharedMemoryName(mainActiveTank.UniqueTankID, GetSharedFileName());
                // Frame numbers go through Convert.ToInt16, so values above 32767 throw
                // OverflowException, which is caught below. The end's IsForwardOfCenterline flag
                // is passed before the start's.
                ruleCommand.FrameNumbers(
                                            Convert.ToInt16(BoundaryConstraint[BrType.Start].FrameNumber),
                                            Convert.ToInt16(BoundaryConstraint[BrType.End].FrameNumber),
                                            Convert.ToBoolean((BoundaryConstraint[BrType.End].IsForwardOfCenterline)),
                                            Convert.ToBoolean(BoundaryConstraint[BrType.Start].IsForwardOfCenterline)
                                        );
                // Reads maxNodeId, which must already be set by a NodeID|…|MaxIds reply.
                ruleCommand.MaxIDs(maxNodeId.Value, MaxFinIds, MaxPanelIds);

                // A non-zero return while loading the constraint list stops the command before
                // Execute, after its message is shown.
                if (ruleCommand.GlobalConstrainData(LstBoundaryConstrains) != 0)
                {
                    ruleCommand.DisplayMessage();
                    ruleCommand.Dispose();
                    return;
                }
                // A zero result from Execute counts as success and drops the Patran link. Any
                // other result only shows the command's message.
                if (ruleCommand.Execute() == 0)
                    DisconnectPatran();
                else
                    ruleCommand.DisplayMessage();

                ruleCommand.Dispose();
            }
            catch (System.Exception)
            {
                dialogService.ShowNotification(DisplayMessageHandler.LoadDisplayMessage("GBC0100"));
                return;
            }
        }

        private void SaveComputedState()
        {
            // Flags both the start and end constraints as computed. The dictionary must already
            // hold both keys.
            BoundaryConstraint[BrType.Start].IsComputationSaved = true;
            BoundaryConstraint[BrType.End].IsComputationSaved = true;
        }

        private string GetSharedFileName()
        {
            // Returns the string "5" on every call.
            return 5.ToString();
        }

        private string GetNastranFilePath()
        {
            return CSRSConstants.ModelLanuageModelFolderPath;
        }

        private string GetNastranFileNameWithPath()
        {
            // Joins with a backslash, for example "Res" + "\" + "in" + ".dat" gives "Res\in.dat".
            return StrengthAssessmentPath + "\\" + InputFatigueVariablesFileName + NastranFileExtension;
        }

        private void ProcessPatranMessage(string Message)
        {
            // Only the SectionsWritten reply disconnects here. Every other message passes through
            // unchanged to the branches in HandleMessageFromPatran.
            if (Message.Contains("FrameProperty|SectionsWritten|"))
            {
                DisconnectPatran();
            }
        }

        /// <summary>
        /// For each measure name load net props and recalculate net props
        /// get the stiffener dimensions from dac and set the dimensions in
        /// entity, calculate the formula and save the calculated value in the
        /// entity, call dac and update them back to db
        /// </summary>
        private void CalculateNetProperties()
        {
            DataAccess da = new DataAccess();
            bool hasTemporaryOpenedLoadCaseDb = false;
            // Opens the FEM database only if it is closed, and remembers that, so only a
            // connection opened here is closed at the end.
            if (!da.femDBOpened())
            {
                da.openFemDB();
                hasTemporaryOpenedLoadCaseDb = true;
            }
            // If opening failed, nothing is read, calculated or written.
            if (da.femDBOpened())
            {
                List<StiffenerNetProperties> netProperties = new List<StiffenerNetProperties>();

                // Fills the list with the net properties under the configured root measure name.
                // Each entry is recalculated in place, and the whole list is then written back in
                // one update.
                da.getNetPropList(netProperties, CSRSConfiguration.ModelRootMeasureName);
                foreach (var netProp in netProperties)
                {
                    NetPropertiesHelper.NetPropertiesFormula(netProp);
                }
                da.updateNetPropList(netProperties);
            }
            if (hasTemporaryOpenedLoadCaseDb && da.femDBOpened())
            {
                da.closeFemDB();
                hasTemporaryOpenedLoadCaseDb = false;
            }
        }
        private void PopulateTanlDetectionData()
        {
            var TankDefinitions = new ObservableCollectionExtention<TankDefinition>();
            // The empty collection created on the line above is replaced at once by the helper's
            // result.
            TankDefinitions = TankDefinitionHelper.GetTankDefinitions(SelectedTankOption);
            // Clears and refills the existing collection object instead of assigning a new one. A
            // new one is created only when none exists.
            if (TDBoundaryTankGroupsEntity != null)
                TDBoundaryTankGroupsEntity.Clear();
            else
                TDBoundaryTankGroupsEntity = new ObservableCollectionExtention<TankDefinition>();

            TDBoundaryTankGroupsEntity.AddRange(TankDefinitions);
            // firstTank is taken from OptionObjects under the selected tank option, so that key
            // must be present.
            firstTank = GlobalReferenceToDerived.OptionObjects[SelectedTankOption];

        }
        private void CheckGroupsValidity()
        {
            List<TankDefinition> nonEmptyGroups = new List<TankDefinition>();

            // Builds "csrs_tank_detection.check_groups|" plus one
            // "id,holestudyValue,maxNode,maxEntity|" entry per tank not yet detected. For example,
            // tank 12 with value 3, MaxNodeID 900 and MaxEntityID 40 adds "12,3,900,40|".
            StringBuilder args = new StringBuilder("csrs_tank_detection.check_groups|");
            foreach (var definition in TDBoundaryTankGroupsEntity)
            {
                if (!(definition.IsTDCompleted || !(definition.ModelTankId > 0)))
                {
                    nonEmptyGroups.Add(definition);
                }
                if (!(definition.IsTDCompleted))
                {
                    // Each incomplete tank's ModelTankId must appear in one of the
                    // RunningHolestudyTanks dictionaries. Otherwise FirstOrDefault yields null and
                    // reading .Values throws.
                    args.AppendFormat("{0},{1},{2},{3}|",
                    definition.ModelTankId,
                    RunningHolestudyTanks.FirstOrDefault(hm => hm.ContainsKey(definition.ModelTankId)).Values.FirstOrDefault(),
                    definition.MaxNodeID,
                    definition.MaxEntityID);
                }

            }
            m_SocketServices.SendMessage(args.ToString());
        }

        private void ProcessAreGroupsValid(string args)
        {
            string[] parameter = args.Split('|');
            Dictionary<int, int> values = new Dictionary<int, int>();

            // Skips the "GroupCheck" and "IsValid" fields and the empty field after the trailing
            // '|'. For example, "GroupCheck|IsValid|12,1|13,0|" yields {12:1, 13:0}.
            for (int i = 2; i < parameter.Length - 1; i++)
            {
                try
                {
                    string[] splitlist = parameter[i].Split(',');
                    // A malformed entry or a repeated tank id throws, and the empty catch skips
                    // that entry. For a repeated id, the first value is kept.
                    values.Add(int.Parse(splitlist[0]), int.Parse(splitlist[1]));
                }
                catch (Exception)
                {
                }
            }

            // A value of 0 marks a tank whose group is invalid.
            var invalidTanks = values.Where(item => item.Value == 0);

            // Starts from every tank not yet detected. Tanks missing from the reply stay in the
            // list as valid.
            var validTanks = TDBoundaryTankGroupsEntity.Where(tank => !tank.IsTDCompleted).Select(tank => tank.ModelTankId).ToList();

            if (invalidTanks.Count() > 0)
            {
                List<TankDefinition> tanks = new List<TankDefinition>();
                foreach (var item in invalidTanks)
                {
                    // First() throws if the reply names a tank id that is not in
                    // TDBoundaryTankGroupsEntity. This path is not caught.
                    tanks.Add(TDBoundaryTankGroupsEntity.Where(tank => tank.ModelTankId == item.Key).First());
                }

                StringBuilder tankNameList = new StringBuilder();
                tankNameList.AppendFormat("The following tanks do not have valid group associated with them: \n");
                foreach (TankDefinition definition in tanks)
                    tankNameList.AppendFormat("\n -{0}", definition.TankName);

                foreach (var item in invalidTanks)
                {
                    validTanks.Remove(item.Key);
                }

                // When every tank is invalid, the GNA message is shown, the link is dropped and
                // the waiter is released.
                if (validTanks.Count <= 0)
                {
                    commonDialogService.ShowCustomMessageBox(this, m_dialogService, DisplayMessageHandler.LoadDisplayMessage("GNA"), ErrorDocumentType.NGF.ToString(), null);
                    DisconnectPatran();
                    _HoldTillPatranCallExecute.Set();
                    return;
                }
            }

            // With no incomplete tanks and no invalid ones, nothing is sent.
            if (validTanks.Count > 0)
                InitiateTankDetection(validTanks);
        }

        private void InitiateTankDetection(IEnumerable<int> validTanks)
        {
            int runningTankCount = 0;
            List<TankDefinition> nonEmptyGroups = new List<TankDefinition>();

            StringBuilder message = new StringBuilder("csrs_tank_detection.search|");
            // The request is "csrs_tank_detection.search|<TankDetection code>|", followed by one
            // "groupId,tankId,holestudyValue,tdGroupId,x,y,z,…|" block per tank.
            message.AppendFormat("{0}|", (int)XdbMessage.TankDetection);
            // The Compartments folder must exist and must hold a group named exactly like each
            // tank's TankName, or First() throws.
            FolderModel compartmentsFolder = FEModelManager.Instance.FEModel.Groups
                .Where(item => item.Name == "Compartments").FirstOrDefault() as FolderModel;
            foreach (var definition in TDBoundaryTankGroupsEntity.Where(item => validTanks.Contains(item.ModelTankId)))
            {
                GroupNodeModel tankGroup = compartmentsFolder.Children.First(node => node.Name == definition.TankName);
                if (!(definition.IsTDCompleted || !(definition.ModelTankId > 0)))
                {
                    nonEmptyGroups.Add(definition);
                }
                if (!(definition.IsTDCompleted))
                {
                    bool isProcessInvalid = false;
                    runningTankCount++;
                    message.AppendFormat("{0},{1},{2},{3},", tankGroup.GroupId, definition.ModelTankId,
                             RunningHolestudyTanks.FirstOrDefault(hm => hm.ContainsKey(definition.ModelTankId)).Values.FirstOrDefault(),
                                                                definition.TDGroupID);
                    foreach (var reference in definition.TDReferenceGridPointInfo)
                    {
                        // The first reference point that cannot be found stops that tank's point
                        // list, and the tank is recorded in errorList.
                        if (TryFindGridIDInGroup(reference))
                            message.AppendFormat("{0},{1},{2},", reference.XRefGridPoint,
                                                 reference.Gridlocation.Y,
                                                 reference.Gridlocation.Z);
                        else
                        {
                            isProcessInvalid = true;
                            break;
                        }
                    }
                    message.AppendFormat("|");
                    if (isProcessInvalid)
                    {
                        errorList.Add(definition);
                    }
                }
            }
            // Publishes the error list under TankDetectionState so other code can read which tanks
            // failed.
            GlobalReferenceToDerived.OptionObjects[CSRSConstants.TankDetectionState] = errorList;

            //Failed during Reference Point Validity status
            if (errorList.Count > 0)
            {
                // A single failed tank cancels the whole search. The link is dropped and no
                // request is sent.
                int errorCounter = 1;
                StringBuilder message2 = new StringBuilder("The following tanks have invalid Reference points:\n\n");
                foreach (var item in errorList)
                {
                    DisplayMessageHandler.LoadDisplayMessage("STD0001");
                    message2.AppendFormat("-{0} \n", item.TankName);
                    errorCounter++;
                }
                DisconnectPatran();
                return;
            }
            if(errorList.Count <= 0)
                m_SocketServices.SendMessage(message.ToString());
        }

        private void processTDResult(string tdResultString)
        {
            // Ignores the result text. The TankExtents branch then calls DisconnectPatran a second
            // time.
            DisconnectPatran();
        }
        #endregion

        /// <summary>
        /// The body is empty, so calling this method has no effect.
        /// </summary>
        private void SetPatranFree()
        {
        }
    }
}
