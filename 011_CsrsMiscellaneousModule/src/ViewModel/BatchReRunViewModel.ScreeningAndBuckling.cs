/*
 * Re-runs fatigue screening, fine mesh screening, column buckling and panel buckling set-up for a
 * batch of structures. Validate commits edited plate numbers, turns point strings into coordinates
 * and adds each connected structure to m_Structures. EvaluateScreeningCriteria then passes that
 * list to a fatigue screen and marks each structure Passed or Failed. BucklingEvaluationPostPatran
 * runs the screening, fine mesh and column buckling steps in a fixed order before PostPatran.
 * ReadPanels and ProcessCrossCheckInputs collect panel, stiffener and load case IDs from group
 * data and from a cross-check spreadsheet.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using Csrs.StrengthAssessmentModule.ViewModel;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.Utils;
using Infragistics.Documents.Excel;
using Microsoft.Practices.Unity;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        /// <summary>
        /// Sends command strings to Patran over a socket. It is used here only to close the panel
        /// shared memory.
        /// </summary>
        private ISocketServices m_SocketServices;
        private IDialogService m_dialogService;
        /// <summary>
        /// Resolves the screening and buckling view models by their registered names.
        /// </summary>
        private IUnityContainer m_UnityContainer;
        private ColumnBucklingViewModel m_ColumnBucklingViewModel;
        private FineMeshScreeningViewModel m_FineMeshScreenViewModel;
        /// <summary>
        /// Collects the structures accepted by Validate. EvaluateScreeningCriteria uses it both as
        /// input and as the target for results, so it must exist before Validate adds to it.
        /// </summary>
        private ObservableCollection<FatigueFMSubStructure> m_Structures;
        /// <summary>
        /// Group names passed to ReadGroup, which fills m_Panels and m_Stiffeners.
        /// </summary>
        private List<string> m_Groups;
        /// <summary>
        /// Replaced with a new list on each ReadPanels call, so earlier panel IDs are dropped.
        /// </summary>
        private List<List<int>> m_Panels;
        private List<List<int>> m_Stiffeners;
        public SolutionModel SolutionModel { get; set; }
        public SolutionDataModel SolutionDataModel { get; set; }

       
        /// <summary>
        /// Commits pending plate-number edits that match each panel's type, then adds the structure
        /// to m_Structures only if it has no validation error, at least one element ID is set and
        /// its elements are connected.
        /// </summary>
        private void Validate(FatigueFMSubStructure fatscrnitem)
        {
            // For type 1 the plate number is accepted as entered. For type 2 the stiffener plate
            // number is committed instead, in the steps below.
            if (fatscrnitem.Panel1PlateNumber.IsDirty && fatscrnitem.Panel1Type.Value == 1)
            {
                fatscrnitem.Panel1PlateNumber.AcceptChanges();
            }

            if (fatscrnitem.Panel2PlateNumber.IsDirty && fatscrnitem.Panel2Type.Value == 1)
            {
                fatscrnitem.Panel2PlateNumber.AcceptChanges();
            }

            if (fatscrnitem.StiffenercompPlateNumber.IsDirty && fatscrnitem.Panel1Type.Value == 2)
            {
                fatscrnitem.StiffenercompPlateNumber.AcceptChanges();
            }

            if (fatscrnitem.Stiffener2compPlateNumber.IsDirty && fatscrnitem.Panel2Type.Value == 2)
            {
                fatscrnitem.Stiffener2compPlateNumber.AcceptChanges();
            }

            // Points are parsed only after validation passes, so the split below sees a value the
            // validator has already checked.
            if (fatscrnitem.GetValidationError(false) == null)
            {
                if (fatscrnitem.Panel1Type.Value == 2)
                {
                    // For type 2 the plate number field holds comma-separated coordinates. For
                    // example, "1.5,0,12" sets X=1.5, Y=0 and Z=12. double.Parse uses the current
                    // culture's number format.
                    string[] points = fatscrnitem.Panel1PlateNumber.Value.Split(',');
                    fatscrnitem.CGAToPoint1.X.Value = double.Parse(points[0]);
                    fatscrnitem.CGAToPoint1.Y.Value = double.Parse(points[1]);
                    fatscrnitem.CGAToPoint1.Z.Value = double.Parse(points[2]);
                }

                if (fatscrnitem.Panel2Type.Value == 2)
                {
                    string[] points = fatscrnitem.Panel2PlateNumber.Value.Split(',');
                    fatscrnitem.CGAToPoint2.X.Value = double.Parse(points[0]);
                    fatscrnitem.CGAToPoint2.Y.Value = double.Parse(points[1]);
                    fatscrnitem.CGAToPoint2.Z.Value = double.Parse(points[2]);
                }


                // A structure with no elements, or with no element that has an ID, is left out of
                // m_Structures without any message.
                if (fatscrnitem.FatigueScrnElements.Count > 0)
                {
                    if (fatscrnitem.FatigueScrnElements.Any(k => k.ElementId.NullableValue.HasValue))
                    {
                        Utilities utilities = new Utilities();
                        if (utilities.AreElementsConnected(fatscrnitem.FatigueScrnElements.Select(p => p.ElementId.Value).ToList(),
                            fatscrnitem))
                        {
                            m_Structures.Add(fatscrnitem);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Screening runs only when fatigue load cases exist and either the Assessment.h5 result
        /// file exists or Patran holds the substructure groups. Otherwise a message box explains
        /// which condition failed.
        /// </summary>
        private void Evaluate()
        {

            ObservableCollectionExtention<LoadCase> objLoadCaseList = LoadCaseCollection.Instance.FatigueLoadCases;
            
            if (objLoadCaseList != null && objLoadCaseList.Count > 0)
            {
                List<SolutionDataModel> solutionData = SolutionDataModelCollection.GetSolutionDataModels();

                // Only the first solution data model is checked for results or groups.
                if (solutionData != null && (IsXDBFileExist(solutionData[0]) || Utilities.AreSubStrGroupExistinPatran(this, solutionData[0])))
                {
                    EvaluateScreeningCriteria();
                }
                else
                {
                    m_dialogService.ShowMessageBox("Group Tree", StringResources.GetString("GFS0010"),
                      MessageBoxButton.OK, MessageBoxImage.Hand, null);
                }
            }
            else
            {
                MessageBox.Show(StringResources.GetString("GFS0011"), "Fatigue Message", MessageBoxButton.OK, MessageBoxImage.Exclamation);                
            }
        }

        /// <summary>
        /// Sends m_Structures, the compartments and the library-linked tank definitions to the
        /// fatigue screen, then writes results back onto the same structure objects.
        /// </summary>
        private void EvaluateScreeningCriteria()
        {
            var objFatigueScreen = new ManagedFatigueScreen();
            objFatigueScreen.FatigueScreenData(m_Structures, CompartmentCollection.Instance.Compartments.ToList(),
              TankCollection.TankDefinitions.Where(x => x.HasLibraryId).ToList());

            // A return of 0 counts as success. Any other code leaves the results and markers
            // unchanged, and the screen is still disposed.
            if (objFatigueScreen.Execute() == 0)
            {
                objFatigueScreen.GetResults(m_Structures);
                foreach (FatigueFMSubStructure structure in m_Structures)
                {
                    structure.InitialMarkerStatus.Value = true;
                    // A maximum equal to the total counts as failed. For example, Max 1.2 with
                    // Total 1.0 fails, and Max 0.8 with Total 1.0 passes.
                    if (structure.MaximumCARValue.Value >= structure.TotalCARValue.Value)
                    {
                        structure.MarkerStatus = GroupTreeNodeStatus.Failed;
                        continue;
                    }

                    structure.MarkerStatus = GroupTreeNodeStatus.Passed;
                }
            }

            objFatigueScreen.Dispose();
        }

        /// <summary>
        /// Builds the path as project path, then the result folder from the status constants, then
        /// Assessment.h5.
        /// </summary>
        private bool IsXDBFileExist(SolutionDataModel solutionModel)
        {
            return File.Exists(CurrentProjectModel.Instance.Path.Value
                               + @"\" + CurrentStatusConstant.Instance.DXdbFolderPath.Value + @"\Assessment.h5");
        }

        /// <summary>
        /// Finds the root group-tree node named "Fine Mesh Screening" and runs the solver on it.
        /// Errors are logged and not rethrown, so the batch goes on to column buckling.
        /// </summary>
        private void CalculateFInemeshScreen()
        {
            try
            {
                m_FineMeshScreenViewModel = (m_UnityContainer.Resolve<IViewModel>("FineMeshScreeningViewModel")) as FineMeshScreeningViewModel;
                // First throws if no such node exists, and the as cast gives null if the node has
                // another type. The catch below handles both cases.
                var screenfolder = CurrentStatusConstant.Instance.SolutionModel.GroupTreeRootNodeModels.First(node => node.Name == "Fine Mesh Screening") as ScreeningFolderModel;
                m_FineMeshScreenViewModel.FatScrnSolverCalc(screenfolder);
            }
            catch (Exception e)
            {
                Logger.Write("Error : Batch Re-run Fine mesh screen Calculation " + e.Message, EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Works the same way as the fine mesh step, using the "Beam Column Group" node and the
        /// column buckling view model. Failures are only logged.
        /// </summary>
        private void CalculateColumnBuckiling()
        {
            try
            {
                m_ColumnBucklingViewModel = (m_UnityContainer.Resolve<IViewModel>("ColumnBucklingViewModel")) as ColumnBucklingViewModel;
                var columnBucklingFolder = CurrentStatusConstant.Instance.SolutionModel.GroupTreeRootNodeModels.First(node => node.Name == "Beam Column Group") as
                                           ColumnBucklingFolderModel;
                m_ColumnBucklingViewModel.ColumnBucklingCalculation(columnBucklingFolder);
            }
            catch (Exception e)
            {
                Logger.Write("Error : Batch Re-run Column buckling Calculation " + e.Message, EnumCategory.General, EnumPriority.High);
            }
        }

        /// <summary>
        /// Reads panel and stiffener IDs for group 16, the same key that
        /// CallPatranCloseSharedMemory later closes. The group is closed straight after the read.
        /// </summary>
        private void ReadPanels()
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").UpdateProgress("Panel Buckling Re-RunReadPanels...");
            var dataAccess = new TORNENO.RuleEngineWrapper.DAC.DataAccess();
            m_Panels = new List<List<int>>();
            m_Stiffeners = new List<List<int>>();
            dataAccess.ReadGroup(16.ToString(), m_Groups, m_Panels, m_Stiffeners);
            dataAccess.CloseGroup();
        }

        /// <summary>
        /// Runs fatigue screening first, then fine mesh screening, then column buckling, and ends
        /// with PostPatran. Fine mesh and column buckling errors do not stop the sequence.
        /// </summary>
        private void BucklingEvaluationPostPatran()
        {
            Evaluate();
            CalculateFInemeshScreen();
            CalculateColumnBuckiling();
            BucklingPlatePostPatranModel.PostPatran();
        }

        /// <summary>
        /// Sends "csrs_panels.close_shm|16|" and waits for the call to return.
        /// </summary>
        private void CallPatranCloseSharedMemory()
        {
            var command = new StringBuilder("csrs_panels.close_shm");
            command.AppendFormat("|{0}|", 16);
            m_SocketServices.InvokeCommandSync(command.ToString());
           
        }        

        /// <summary>
        /// Reads CC\CCInput.xlsx from the model folder, if present, and sorts each row into Plate,
        /// CBHD, VSS or other lists. Load case IDs are added once, while panel IDs are appended
        /// with repeats.
        /// </summary>
        private void ProcessCrossCheckInputs(ref List<int> LCIDs, ref List<int> PanelIDs, ref List<int> SLCIDs, ref List<int> SPanelIDs, ref List<int> CBHDLCIDs, ref List<int> CBHDPanelIDs,ref List<int> VSSLCIDs,ref List<int> VSSPanelIDs)
        {
            string path = Utilities.GetModelFolder(SolutionDataModelCollection.Instance.CurrentSolutionDataModel) + "\\CC\\CCInput.xlsx";

            if (!File.Exists(path))
                return;

            try
            {
                
                // Only the first worksheet is read, and row 0 is skipped as a header.
                Infragistics.Documents.Excel.WorkbookLoadOptions options = new WorkbookLoadOptions();
                Worksheet worksheet = Workbook.Load(path, options).Worksheets[0];
                int rows = worksheet.Rows.Count;
                for (int i = 1; i < rows; i++)
                {

                    if ((worksheet.Rows[i] != null) && (worksheet.Rows[i].Cells[0] != null) && (worksheet.Rows[i].Cells[0].Value != null))
                    {

                        object data = worksheet.Rows[i].Cells[0].Value;
                        if (data != null)
                        {
                            // Column 1 names a file that must exist in the same CC folder, or the
                            // row is ignored. Column 3 holds the load case ID and column 4 holds
                            // space-separated panel IDs.
                            string fileName = worksheet.Rows[i].Cells[1].Value.ToString();
                            if (File.Exists(Utilities.GetModelFolder(SolutionDataModelCollection.Instance.CurrentSolutionDataModel) + "\\CC\\" + fileName))
                            {
                                String sTemp = data.ToString();

                                String[] sList = worksheet.Rows[i].Cells[4].Value.ToString().Split(' ');
                                int iLCID = int.Parse(worksheet.Rows[i].Cells[3].Value.ToString());
                                // For example, a row "CBHD", a file that exists, load case "3" and
                                // panels "10 11" adds 3 to CBHDLCIDs if missing, and adds 10 and
                                // 11 to CBHDPanelIDs.
                                if (sTemp == "Plate")
                                {
                                    if (!LCIDs.Contains(iLCID))
                                    {
                                        LCIDs.Add(iLCID);
                                    }
                                    for (int j1 = 0; j1 < sList.Count(); j1++)
                                    {
                                        PanelIDs.Add(int.Parse(sList[j1]));
                                    }
                                }
                                else if (sTemp == "CBHD")
                                {
                                    if (!CBHDLCIDs.Contains(iLCID))
                                    {
                                        CBHDLCIDs.Add(iLCID);
                                    }
                                    for (int j1 = 0; j1 < sList.Count(); j1++)
                                    {
                                        CBHDPanelIDs.Add(int.Parse(sList[j1]));
                                    }
                                }
                                else if (sTemp == "VSS")
                                {
                                    if (!VSSLCIDs.Contains(iLCID))
                                    {
                                        VSSLCIDs.Add(iLCID);
                                    }
                                    for (int j1 = 0; j1 < sList.Count(); j1++)
                                    {
                                        VSSPanelIDs.Add(int.Parse(sList[j1]));
                                    }
                                }
                                else
                                {
                                    // Any type other than Plate, CBHD or VSS falls into the S
                                    // lists.
                                    if (!SLCIDs.Contains(iLCID))
                                    {
                                        SLCIDs.Add(iLCID);
                                    }
                                    for (int j1 = 0; j1 < sList.Count(); j1++)
                                    {
                                        SPanelIDs.Add(int.Parse(sList[j1]));
                                    }
                                }
                            }
                        }


                    }

                }


            }
            catch (Exception)
            { }


        }

        /// <summary>
        /// Makes sure a panel buckling item exists for the current solution load case and defaults
        /// its panel selection to "ALL" when it is empty.
        /// </summary>
        private void InitializePanelBuckling()
        {
            if (LoadCaseCollection.Instance.PanelBucklingDataItemCollection == null)
                LoadCaseCollection.Instance.PanelBucklingDataItemCollection = new ObservableCollectionExtention<PanelBucklingDataItem>();

            // Picks the first item whose ModelId matches the current solution load case ID.
            PanelBucklingDataItemModel = LoadCaseCollection.Instance.PanelBucklingDataItemCollection.Where(item => item.ModelId == CurrentStatusConstant.Instance.CurrentSolutionLoadCaseID.Value).FirstOrDefault();
            if (PanelBucklingDataItemModel == null)
            {
                PanelBucklingDataItem panelBucklingItem = new PanelBucklingDataItem();
                panelBucklingItem.ModelId = CurrentStatusConstant.Instance.CurrentSolutionLoadCaseID.Value;
                LoadCaseCollection.Instance.PanelBucklingDataItemCollection.Add(panelBucklingItem);
                // Queries again after adding, so the property points at the item now stored in the
                // shared collection.
                PanelBucklingDataItemModel = LoadCaseCollection.Instance.PanelBucklingDataItemCollection.Where(item => item.ModelId == CurrentStatusConstant.Instance.CurrentSolutionLoadCaseID.Value).FirstOrDefault();
            }

            if (PanelBucklingDataItemModel != null && string.IsNullOrEmpty(PanelBucklingDataItemModel.PanelSelection.Value))
            {
                PanelBucklingDataItemModel.PanelSelection.Value = "ALL";
            }
        }
    }
}
