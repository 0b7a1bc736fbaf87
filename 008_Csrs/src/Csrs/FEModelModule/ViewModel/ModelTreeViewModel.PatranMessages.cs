/*
 * Turns the text messages that Patran sends over the socket into group-tree, model and dialog
 * updates, and runs the fatigue screening and relative-displacement steps those messages start.
 * HandleMessageFromPatron looks for marker substrings, and most checks are separate ifs, so one
 * message can fire several branches. Relative displacement is a three-message exchange. Calculate
 * stores the message and asks for an output file through OnRelDispCalc. CalcDataReady runs
 * CalculateRelativeDisplacement under the progress bar and reports completion. SharedMemClosed
 * reads the stored message again to start a calculation for its other field. The fields m_calcmsg,
 * m_filename and m_Structures carry state between these calls.
 */
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Services;
using Csrs.Common.CommonEntities;
using Csrs.Common.Helpers;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Stage2.Common.SelectionInterfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Microsoft.Win32;
using Infragistics.Windows.DockManager;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Csrs.DataModel;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors.Events;
using Infragistics.Windows.Editors.EditorPanes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Xml.Serialization;
using Csrs.Interfaces;
using System.Resources;
using Csrs.Common.Constants;
using Csrs.Common.CommonEntities.Enumeration;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;
namespace Csrs.FEModelModule.ViewModel
{
    public partial class ModelTreeViewModel : BaseViewModel, IGroupTreeService, IGroupTreeSync
    {
        #region Methods
        /// <summary>
        /// Runs the combined fatigue screen over m_Structures, which EvaluateFatigueScreening must
        /// fill first. A zero result from Execute counts as success and shows a confirmation.
        /// </summary>
        void EvaluateScreeningCriteria()
        {
            ManagedFatigueScreen mngdFScrn = new ManagedFatigueScreen();
            // Only tank definitions flagged IsDetected are passed in, alongside every compartment
            // of the project.
            mngdFScrn.FatigueScreenData(m_Structures, Root.ProjectPrimaryKey.CompartmentInformations.ToList(), TankDetectionModel.GetTankDefinitions().Where(x => x.IsDetected.Equals(true)).ToList());
            if (mngdFScrn.Execute() == 0)
            {
                // Dispatcher.Invoke shows the dialog synchronously on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    m_dialogService.ShowDialog(StringTable.CSRSFEA, DialogMessages.FatigueScreenUpdated, msgButton: MessageBoxButton.OK);
                }));
            }
            mngdFScrn.Dispose();
        }
        /// <summary>
        /// With more than one structure in the tree, every FatigueFMSubStructure node is gathered
        /// into a new m_Structures, replacing the previous set, and screened together. Otherwise
        /// str itself must be a FatigueFMSubStructure, and its own mediator runs the evaluation.
        /// </summary>
        void EvaluateFatigueScreening(GroupNodeModel str)
        {
            if (Structures.Count > 1)
            {
                m_Structures = new ObservableCollection<FatigueFMSubStructure>();
                foreach (GroupNodeModel node in Structures)
                {
                    if (node is FatigueFMSubStructure)
                    {
                        m_Structures.Add(node as FatigueFMSubStructure);
                    }                    
                }
                // Screening is skipped when the tree holds no fatigue substructure.
                if (m_Structures != null && m_Structures.Count > 0)
                {
                    EvaluateScreeningCriteria();
                }
            }
            else
            {
                (str as FatigueFMSubStructure).BusinessObjectMediator.ExecuteOperation(GroupTreeCommand.RunEvaluation);
            }
        }
        /// <summary>
        /// Returns true when Assessment.h5 is present in the data folder of CurrentModel.
        /// </summary>
        bool IsXDBFileExist(SolutionDataModel solutionModel)
        {
            return System.IO.File.Exists(CurrentModel.GetDataModelFolder() + @"\Assessment.h5");
        }
        /// <summary>
        /// Only messages containing the code PGT0008 produce a dialog; any other error text is
        /// dropped.
        /// </summary>
        void HandleErrorMessageFromPatron(string message)
        {
            string msg = "PGT0008";
            if(message.Contains(msg))
            {
                m_dialogService.ShowDialog(StringTable.CSRSFEA, "Could not perform group operation since no elements are selected.", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
        /// <summary>
        /// The message is split on '|'. A second field that is non-empty and not
        /// FEModel_DataWritten is taken as a group name, and the method then returns without
        /// sending anything. For example, "x|FEModel_DataWritten" goes on, while "x|Deck" returns
        /// at once.
        /// </summary>
        void UpgradeFEModel(string message)
        {
            string groupname = string.Empty;
            List<string> str = message.Split('|').ToList();
            if (str.Count > 1 && !string.IsNullOrEmpty(str[1]) && !(str[1]).Equals("FEModel_DataWritten"))
                groupname = str[1];
            if (!string.IsNullOrEmpty(groupname))
                return;
            ObservableCollection<GroupNodeModel> mGrps = CurrentModel.GroupDataInfo.GroupTreeItems;
            // Walks the descendants given by RecurseCollection plus the top-level nodes and sends
            // one csrs_group.rename|Name|ItemIDName command per GroupModel.
            foreach (GroupModel model in mGrps.SelectMany(n => n.RecurseCollection()).Concat(mGrps).OfType<GroupModel>().ToList())
            {
                StringBuilder command = new StringBuilder("csrs_group.rename");
                command.AppendFormat("|{0}|{1}", model.Name, model.ItemIDName);
                m_SocketComm.SendData(command.ToString());
            }
        }
        /// <summary>
        /// Message texts are matched by Contains, not by exact equality, so a marker anywhere in
        /// the text triggers its branch.
        /// </summary>
        private void HandleMessageFromPatron(string message)
        {
            //Open FE model file from command
            if (message.Contains("FEModel_Activated"))
            {
                FEDataModel model = CurrentModel;
                if (model == null)
                    return;
                // A fresh tree is built only for a model that is not open and has no groups yet.
                // Ids restart at 0, and tank-fatigue models get the primary fatigue structure
                // instead of the default groups.
                if (model.ModelState.Value == FEDataModelState.NotOpen && model.GroupDataInfo.GroupTreeItems == null)
                {
                    GroupNodeModel.MaxId = 0;
                    if (model.FEModelType.Value == ModelType.TankFatigue)
                        CreatePrimaryFatigueStructure(model);
                    else
                        PopulateDefaultModelInformation(model);
                }
                // The groups are collected only after HandleModelFormPatron has run on the
                // message, so the meshing update and the id counter below see its result.
                HandleModelFormPatron(message);
                ObservableCollection<GroupNodeModel> mGrps = CurrentModel.GroupDataInfo.GroupTreeItems;
                List<GroupNodeModel> grps = mGrps.SelectMany(n => n.RecurseCollection()).Concat(mGrps).ToList();
                UpdateMeshingAndPerformDirection(grps.OfType<GroupModel>());
                GroupTreeNode.Clear();

                ModelGroupData mChildNodes = CurrentModel.GroupDataInfo;                
                mChildNodes.GroupTreeItems = mChildNodes.GroupTreeItems ?? new ObservableCollection<GroupNodeModel>();
                StringBuilder sb = new StringBuilder();
                mChildNodes.ModelName = sb.AppendFormat("{0}", model.ModelName.Value).ToString();
                GroupTreeNode.Add(mChildNodes);
                // The id counter is set to one above the highest existing id so that new groups do
                // not collide. For example, ids 1, 4 and 7 give MaxId 8.
                GroupNodeModel.MaxId = grps.Max(grp => grp.ID) + 1;
                // Tank-fatigue models get only the state update. Other models are also synced and
                // have their materials, properties, loads and tooltips refreshed.
                if (model.FEModelType.Value != ModelType.TankFatigue)
                {
                    PerformModelSync(this, mChildNodes.GroupTreeItems);
                    UpdateGroupMaterials(mChildNodes.GroupTreeItems);
                    UpdateGroupProperties(mChildNodes.GroupTreeItems);
                    UpdateGroupStates(mChildNodes.GroupTreeItems);
                    UpdateGroupLoads(mChildNodes.GroupTreeItems);
                    UpdateGroupToolTips(mChildNodes.GroupTreeItems);
                }
                else
                {
                    UpdateGroupStates(mChildNodes.GroupTreeItems);
                }
                RefreshCrossSectionViewCommand();

                // Only top-level screening nodes are collapsed, matched by a substring of their
                // name.
                foreach (GroupNodeModel node in mChildNodes.GroupTreeItems)
                {
                    if (node.Name.Contains("Fine Mesh Screening") || node.Name.Contains("Fatigue Screening"))
                        node.IsExpanded = false;
                }
                bool isModelLoaded = model.ModelState.Value == FEDataModelState.Loaded;
                DataAccess relDispNode = new DataAccess();
                relDispNode.SetPressureDbFilename(model.GetDataModelFolder());
                // FE data is read again only when the message reports written data and the model
                // is already Loaded. The DataAccess object reads from the pressure database set
                // for the model folder just above.
                if (message.Contains("FEModel_DataWritten") && isModelLoaded)
                {
                    if (CurrentModel.FEModelType.Value == ModelType.TankFatigue)
                    {
                        // Existing FE data is deleted first for fatigue models, and the data is
                        // then read under the FMSelectedFatigue id. Other models read under the
                        // SolutionObject id. A false result shows the message held by DataAccess.
                        relDispNode.DeleteFeData();
                        if (!relDispNode.ReadFeData(((int)SolutionObject.FMSelectedFatigue).ToString()))
                        {
                            relDispNode.DisplayMessage();
                        }
                    }
                    else
                    {
                        if (!relDispNode.ReadFeData(((int)CalculationObject.SolutionObject).ToString()))
                        {
                            relDispNode.DisplayMessage();
                        }
                    }
                }
                RefreshTreeModel();
            }
            // Element counts are ignored for tank-fatigue models and when no model is current.
            if(message.Contains("csrs_group_elem_counts"))
            {
                FEDataModel model = CurrentModel;
                if (model != null && model.FEModelType.Value != ModelType.TankFatigue)
                    HandleGroupModelCount(message);
            }
            if (message.Contains("Group|Modified|"))
            {
                ApplyFilterOnGroups(message);
            }
            // Acts only when a model is waiting to be deleted. The view is navigated away and the
            // deleting flag is set before DeleteFEModel runs.
            if (message.Contains("csrs_model|closed|") && ModelToBeDeleted != null)
            {
                m_navMediator.Navigate("FEModelModule", "FEMView", null);
                Csrs.DataModelModule.ModelManager.DeletingCurrentModel = true;
                DeleteFEModel(this, ModelToBeDeleted);
            }
            if (message.Contains("csrs_tankloads|done_upading_inb_hpr_slnt_lsp_elems|"))
            {
                ModelGroupData ChildNodes = CurrentModel.GroupDataInfo;                
                ChildNodes.GroupTreeItems = ChildNodes.GroupTreeItems ?? new ObservableCollection<GroupNodeModel>();
                PerformModelSync(this, (ChildNodes.GroupTreeItems));
            }
            // Import-completion markers count only while an import was requested and the importing
            // flag is clear. The panel branch is an else, so panel completion is not handled while
            // such an import is pending.
            if (!ApplicationStateService.IsModelImporting && m_callForImport)
            {
                if (message.Contains(@"ElemAttrib|HDF5_Initialized|"))
                {
                    ElemAttribComplete(this);
                }
                else if (message.Contains(@"StiffenerMap|DataWritten"))
                {
                    StifnrMapComplete(this);
                }              
            }
            else if(message.ToString().Contains("csrs_panels|done_creating_panels|"))
            {
                CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>(@"Progressbar").CloseProgressForPatran();
                RefreshTreeModel();
            }
            // For example, "csrs_rel_disp|Calculate|12|15|" splits into five fields, with the last
            // one empty. It prompts now for "12" and is kept in m_calcmsg so that SharedMemClosed
            // can later use "15".
            if (message.Contains("csrs_rel_disp|Calculate|"))
            {
                m_calcmsg = message;
                string[] str = message.Split('|');
                if ((str.Count() == 4 || str.Count() == 5) && !string.IsNullOrEmpty(str[2]))
                    OnRelDispCalc(str[2]);
            }
            else if (message.Contains("csrs_rel_disp|CalcDataReady|"))
            {
                IProgressbar loader = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>(@"Progressbar");
                loader.SetProgressMessage("Calculating Relative displacement ....");
                // The completion command is sent only after SetProgress returns.
                loader.SetProgress(CalculateRelativeDisplacement, null, null);
                m_SocketComm.SendData(@"csrs_rel_disp.calculate_complete" + "|" + (int)(CalculationObject.ReldisplCalc) + "|");
            }
            else if (message.Contains("csrs_rel_disp|SharedMemClosed|"))
            {
                // Uses the stored Calculate message, not the incoming one. m_calcmsg is cleared
                // only when its fourth field was used, and an empty m_calcmsg splits into one
                // field and does nothing.
                string[] str = m_calcmsg.Split('|');
                if ((str.Count() == 4 || str.Count() == 5) && !string.IsNullOrEmpty(str[3]))
                {
                    OnRelDispCalc(str[3]);
                    m_calcmsg = string.Empty;
                }
            }
            else if (message.Contains(@"Model_XYZ_Bounds"))
            {
                // Bounds are taken only when ConeAngle is exactly 0.0. Fields 1 to 6 are read as X
                // min/max, Y min/max and Z min/max using float.Parse with the current culture, so
                // a short or malformed message throws.
                if (CurrentModel != null && CurrentModel.ConeAngle == 0.0)
                {
                    string[] temp = message.Split('|');
                    CurrentModel.XMinBound.Value = float.Parse(temp[1]);
                    CurrentModel.XMaxBound.Value = float.Parse(temp[2]);
                    CurrentModel.YMinBound.Value = float.Parse(temp[3]);
                    CurrentModel.YMaxBound.Value = float.Parse(temp[4]);
                    CurrentModel.ZMinBound.Value = float.Parse(temp[5]);
                    CurrentModel.ZMaxBound.Value = float.Parse(temp[6]);
                    RefreshTreeModel();
                }
            }
        }
        /// <summary>
        /// Builds a default name such as "Hull_RelDisp_BH 12.csv" in m_filename and offers it in a
        /// save dialog opened at the model folder. On OK, m_filename becomes the chosen path and
        /// csrs_rel_disp.Calculate|&lt;ReldisplCalc id&gt;|12| is sent. On cancel, nothing is sent
        /// and m_filename keeps the default name.
        /// </summary>
        void OnRelDispCalc(string value)
        {
            string management_filePath = CurrentModel.GetDataModelFolder();
            m_filename = CurrentModel.ModelName.Value +"_RelDisp_BH " + value + ".csv";
            Microsoft.Win32.SaveFileDialog saveFileDialog1 = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog1.Filter = "CSV File (*.csv)|*.csv";
            saveFileDialog1.Title = "Relative Displacement - Export Results";
            saveFileDialog1.InitialDirectory = management_filePath;
            saveFileDialog1.FileName = m_filename;
            if (saveFileDialog1.ShowDialog() == true)
            {
                m_filename = saveFileDialog1.FileName;
                StringBuilder calcCommand = new StringBuilder(@"csrs_rel_disp.Calculate" + "|");
                calcCommand.Append((int)(CalculationObject.ReldisplCalc) + "|");
                calcCommand.Append(value + "|");
                m_SocketComm.SendData(calcCommand.ToString());
            }
        }
        /// <summary>
        /// Runs under the progress bar when CalcDataReady arrives. It reads the displacement shared
        /// memory opened under the ReldisplCalc id and writes the results to the file named by
        /// m_filename. Any exception is logged at high priority and not rethrown.
        /// </summary>
        void CalculateRelativeDisplacement()
        {
            try
            {
                DataAccess relDispShmemComm = new DataAccess();
                relDispShmemComm.OpenDispShMem(((int)CalculationObject.ReldisplCalc).ToString());
                ManagedRelDisp calcRelDispValue = new ManagedRelDisp();
                // A rooted name is the full path from the save dialog; a bare name is placed in the
                // model folder. (A backslash was the test before, which no path has on Linux: the
                // dialog's full path was then appended to the model folder.)
                if (System.IO.Path.IsPathRooted(m_filename))
                    calcRelDispValue.SetOutputFilename(m_filename);
                else
                    calcRelDispValue.SetOutputFilename(System.IO.Path.Combine(CurrentModel.GetDataModelFolder(), m_filename));
                // A non-zero result from Execute is reported through the ManagedRelDisp's own
                // message.
                if (calcRelDispValue.Execute() != 0)
                {
                    calcRelDispValue.DisplayMessage();
                }
                // The shared memory is closed on the normal path, after the calculation and any
                // error message.
                relDispShmemComm.CloseDispShMem();
            }
            catch(Exception ex)
            {
                CsrsFrameworkHelper.Log(ex, EnumCategory.Exception, EnumPriority.High);
            } 
        }
        #endregion
    }
}
