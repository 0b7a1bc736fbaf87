/*
 * Sets up the fine mesh screening view model and exports its results to an .xlsx workbook.
 * InitilizeModel finds or creates the entry for the current form's owner in the
 * FineMeshScreeningModel, registers that model with m_Root, and locates the "Fine Mesh Screening"
 * tree node. Initialize wires the commands and fills the lookup lists the view binds to; some of
 * these depend on ship type, hull type and model type. ExcelExport stores the save dialog's stream
 * in the excelFileStream field, and ExportToExcel then writes to that stream and closes it. Grid
 * insert, delete and context menu options are all gated by CheckIsEditable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Data.Odbc;

using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Win32;

using Infragistics.Controls.Menus;
using Infragistics.Windows.DockManager;
using Infragistics.Windows;


using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

using Csrs.StrengthAssessmentModule.ViewModel;

using Csrs.CustomControls;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using static Csrs.DataModel.OfflineStorageService;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

using Infragistics.Documents.Excel;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class FineMeshScreeningViewModel : BaseViewModel,IFineMeshGroupTreeInteractions
    {
        private void InitilizeModel()
        {
            // The model comes from the root registry if it is already registered there, and from
            // StorageService otherwise.
            FineMeshScreeningModel _FMModel = null;
            if (m_Root != null && (m_Root.GetEntity<FineMeshScreeningModel>() != null))
            {
                _FMModel = m_Root.GetEntity<FineMeshScreeningModel>();
            }
            else
            {
                // The cached model is used when GetFineMeshModel returns one; only when it returns
                // null is the model loaded from storage.
                _FMModel = StorageService.GetFineMeshModel() ?? StorageService.LoadFineMeshModel();
            }

            // Entries are keyed by the owner name of the current form. If several entries share
            // that name, FirstOrDefault picks the first.
            m_StrFMModel = _FMModel.StrengthFineMeshDetails.FirstOrDefault(strFM => strFM.Name.Equals(
                                                                    CsrsForm.CurrentSeletedForm.Owner.Name));
            // When no entry matches, a new one is created with the owner's name and added, so the
            // next lookup finds it.
            if (m_StrFMModel == null)
            {
                m_StrFMModel = new StrengthFineMeshScreening();
                m_StrFMModel.Name = CsrsForm.CurrentSeletedForm.Owner.Name;
                _FMModel.StrengthFineMeshDetails.Add(m_StrFMModel);
            }
            // Registering the model means later calls take the m_Root branch and see the same
            // instance, including any entry just added.
            m_Root.RegisterEntity(_FMModel);

            ModelGroupData modGrpData = CsrsForm.CurrentSeletedForm.GetModelGroupData();
            // First throws InvalidOperationException if the model group has no node with exactly
            // this display text.
            m_FineMeshFolder = modGrpData.Nodes.First<GroupNodeModel>(node => node.DisplayText == "Fine Mesh Screening");
        }
        /// <summary>
        /// The order matters: InitOpening reads BulkheadList to decide whether to offer "By Panel",
        /// so LoadBulkheads must run before it.
        /// </summary>
        private void Initialize()
        {
            InitCommands();
            HeaderTitle = "Fine Mesh Screening";
            IsBusy = false;
            InitOtherDetailTypes();
            LoadBulkheads();
            InitOpening();
            DetermineHeeling();
            PrepareMaterialList();
        }
        /// <summary>
        /// The insert and delete commands are event hooks, not actions: CanInsert and CanDelete
        /// only set a permission flag on the grid's event args.
        /// </summary>
        private void InitCommands()
        {
            DeleteSubStructureCommand = new DelegateCommand<object>(DeleteSubStructureCommand_Execute, DeleteSubStructureCommand_CanExecute);
            LoadCaseDetailsCommand = new RelayCommand(OnOpenLoadCaseDetails);
            CalculateCommand = new Csrs.Common.Command.BaseCommand(OnCalculateFineMeshScreening);
            PickElementsCommand = new RelayCommand(OnPickElements, CanPickElements);
            InsertingElementsCommand = new RelayCommand(CanInsert);
            DeletingElementsCommand = new RelayCommand(CanDelete);
            ContextMenuCommand = new RelayCommand(DisplayContextMenu);
            ExportToExcelCommand = new RelayCommand(OnExportToExcel);
            RenameCommand = new RelayCommand(OnRename);
            SelectedItemChangedCommand = new RelayCommand(OnStructureChanged);
            m_loadCaseDetailsCallBack = new Action<object>(GetSelectedLoadCaseIDs);
        }
        /// <summary>
        /// Handles tree selection changes and publishes the newly selected substructure as
        /// ComputedStructureResult. A null NewValue leaves the current result unchanged.
        /// </summary>
        private void OnStructureChanged(object param)
        {
            var eventArgs = param as RoutedPropertyChangedEventArgs<object>;
            if (eventArgs.NewValue != null)
            {
                var selectedStructure = eventArgs.NewValue as StrengthFMSubStructure;
                // Clearing first means the property always passes through a different value before
                // the new one is set. If NewValue is not a StrengthFMSubStructure, the cast gives
                // null and the result stays cleared.
                ComputedStructureResult = null;
                ComputedStructureResult = selectedStructure;
            }
        }
        /// <summary>
        /// Pairs each FEMMaterial value with its display label, in a fixed order: FEM, then MILD,
        /// then the HT grades in ascending order.
        /// </summary>
        private void PrepareMaterialList()
        {
            MaterialList = new List<KeyValuePair<FEMMaterial, string>>();
            MaterialList.Add(new KeyValuePair<FEMMaterial, string>(FEMMaterial.MAT_FEM, "FEM"));
            MaterialList.Add(new KeyValuePair<FEMMaterial, string>(FEMMaterial.MAT_MILD, "MILD"));
            MaterialList.Add(new KeyValuePair<FEMMaterial, string>(FEMMaterial.MAT_HT27, "HT27"));
            MaterialList.Add(new KeyValuePair<FEMMaterial, string>(FEMMaterial.MAT_HT32, "HT32"));
            MaterialList.Add(new KeyValuePair<FEMMaterial, string>(FEMMaterial.MAT_HT34, "HT34"));
            MaterialList.Add(new KeyValuePair<FEMMaterial, string>(FEMMaterial.MAT_HT36, "HT36"));
            MaterialList.Add(new KeyValuePair<FEMMaterial, string>(FEMMaterial.MAT_HT40, "HT40"));
        }
        #region Rename
        /// <summary>
        /// Captures the current name twice, once as the previous name and once as the starting edit
        /// value. It then flags rename mode and re-runs InitilizeModel, so m_StrFMModel is looked
        /// up again by the current owner name.
        /// </summary>
        private void OnRename(object param)
        {
            preName = StrengthFineMeshScreeningItem.Name.ToString();
            m_AddNewName = StrengthFineMeshScreeningItem.Name.ToString();
            m_IsRenaming = true;
            InitilizeModel();
        }
        #endregion
        #region ExportToExcel
        private void OnExportToExcel(object param)
        {
            ExcelExport();
        }
        /// <summary>
        /// If the dialog is cancelled, nothing is opened or written and excelFileStream keeps its
        /// previous value.
        /// </summary>
        private void ExcelExport()
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                Filter = "Excel files|*.xlsx",
                DefaultExt = "xlsx",
                InitialDirectory = StorageService.AM_ProjectInfo_location(CsrsForm.CurrentSeletedForm),
            };

            bool? result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                // OpenFile opens the chosen path for writing. ExportToExcel depends on this field
                // being set just before it runs.
                excelFileStream = saveFileDialog.OpenFile();
                ExportToExcel();
            }
        }
        /// <summary>
        /// Writes one header row and one row per StructureResult item, then saves to
        /// excelFileStream and closes it.
        /// </summary>
        private void ExportToExcel()
        {
            Infragistics.Documents.Excel.Workbook workbook = new Infragistics.Documents.Excel.Workbook();
            WorksheetCell headerCell;
                #region LOOP for number of worksheets

                // The loop runs exactly once, so the workbook gets a single sheet named after the
                // item plus "1"; for example, an item named "Deck" gives a sheet named "Deck1".
                for (int worksheetNumber = 0; worksheetNumber < 1; worksheetNumber++)
                    {
                        Infragistics.Documents.Excel.Worksheet worksheet = workbook.Worksheets.Add(StrengthFineMeshScreeningItem.Name.ToString() + (worksheetNumber + 1));

                        workbook.SetCurrentFormat(WorkbookFormat.Excel2007);
                        WorksheetCell Cell;
                        // Row 0 holds nine headers in columns 0 to 8, in the same order as the
                        // values written for each result below.
                        headerCell = worksheet.Rows[0].Cells[0];
                         SetCellValueHeader(headerCell, "Elem. ID");
                         headerCell = worksheet.Rows[0].Cells[1];
                         SetCellValueHeader(headerCell, "LC ID");
                         headerCell = worksheet.Rows[0].Cells[2];
                         SetCellValueHeader(headerCell, "Mat. Factor, k");
                         headerCell = worksheet.Rows[0].Cells[3];
                         SetCellValueHeader(headerCell, "σx N/mm2");
                         headerCell = worksheet.Rows[0].Cells[4];
                         SetCellValueHeader(headerCell, "σy N/mm2");
                         headerCell = worksheet.Rows[0].Cells[5];
                         SetCellValueHeader(headerCell, "τxy N/mm2");
                         headerCell = worksheet.Rows[0].Cells[6];
                         SetCellValueHeader(headerCell, "σvm N/mm2");
                         headerCell = worksheet.Rows[0].Cells[7];
                         SetCellValueHeader(headerCell, "λsc");
                         headerCell = worksheet.Rows[0].Cells[8];
                         SetCellValueHeader(headerCell, "λscperm");

                        // Data starts at row 1, below the header. xIndex stays 0, so each result
                        // fills columns 0 to 8.
                        int yRow = 1;
                        int xIndex = 0;

                        SelectedItem = StrengthFineMeshScreeningItem;
                        foreach (StrFMStructureOutput result in StructureResult)
                        {
                            Cell = worksheet.Rows[yRow].Cells[xIndex];
                            SetCellValue(Cell, result.SubStructureName);

                            Cell = worksheet.Rows[yRow].Cells[xIndex+1];
                            SetCellValue(Cell, result.UsedLoadCaseId);

                            Cell = worksheet.Rows[yRow].Cells[xIndex+2];
                            // Only the material factor is rounded before it is stored; for
                            // example, 1.23456 is stored as 1.235. The stress values are stored
                            // unrounded and only displayed to three decimals by SetCellValue.
                            SetCellValue(Cell, Math.Round(result.FactorForMaterial, 3));

                            Cell = worksheet.Rows[yRow].Cells[xIndex+3];
                            SetCellValue(Cell, result.Stress1);

                            Cell = worksheet.Rows[yRow].Cells[xIndex+4];
                            SetCellValue(Cell, result.Stress2);
                            
                            Cell = worksheet.Rows[yRow].Cells[xIndex+5];
                            SetCellValue(Cell, result.ShearStress);

                            Cell = worksheet.Rows[yRow].Cells[xIndex+6];
                            SetCellValue(Cell, result.VonMisesStress);

                            Cell = worksheet.Rows[yRow].Cells[xIndex+7];
                            SetCellValue(Cell, result.GammaSC);

                            Cell = worksheet.Rows[yRow].Cells[xIndex+8];
                            SetCellValue(Cell, result.GammaSCperm);
                            yRow++;
                        }
                        SetColumnFormatting(worksheet);
                    }
                    #endregion
                
                workbook.Save(excelFileStream);
                excelFileStream.Close();
        }
        /// <summary>
        /// Chooses the format from the boxed runtime type. A double or float shows three decimals,
        /// right-aligned. An int or long uses "#", right-aligned, which Excel shows as an empty
        /// cell for 0. Any other type, including a string or decimal, is left-aligned and gets no
        /// format string.
        /// </summary>
        private void SetCellValue(WorksheetCell cell, object value)
        {
            cell.Value = value;
            cell.CellFormat.ShrinkToFit = ExcelDefaultableBoolean.False;
            // Setting FormatOptions to All makes every format property set here apply to the cell.
            cell.CellFormat.FormatOptions = WorksheetCellFormatOptions.All;
            if (value is double || value is float)
            {
                cell.CellFormat.FormatString = "0.000";
                cell.CellFormat.Alignment = HorizontalCellAlignment.Right;
            }
            else if (value is int || value is long)
            {
                cell.CellFormat.FormatString = "#";
                cell.CellFormat.Alignment = HorizontalCellAlignment.Right;
            }
            else
            {
                cell.CellFormat.Alignment = HorizontalCellAlignment.Left;
            }
            cell.CellFormat.WrapText = ExcelDefaultableBoolean.True;
            cell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
        }
        /// <summary>
        /// Freezing the first row keeps the header visible while scrolling. DefaultColumnWidth is
        /// in 1/256ths of a character width, so 5000 is about 19.5 characters.
        /// </summary>
        private void SetColumnFormatting(Infragistics.Documents.Excel.Worksheet worksheet)
        {
            worksheet.DisplayOptions.PanesAreFrozen = true;
            worksheet.DisplayOptions.FrozenPaneSettings.FrozenRows = 1;
            worksheet.DefaultColumnWidth = 5000;

            
        }
        /// <summary>
        /// Header cells get a solid dark blue fill, bold white centred text, and white borders on
        /// all four sides.
        /// </summary>
        private void SetCellValueHeader(WorksheetCell cell, object value)
        {
            cell.Value = value;
            cell.CellFormat.WrapText = ExcelDefaultableBoolean.True;
            cell.CellFormat.VerticalAlignment = VerticalCellAlignment.Center;
            cell.CellFormat.Alignment = HorizontalCellAlignment.Center;
            var hexColor = "#002060";
            var excelColor = System.Drawing.ColorTranslator.FromHtml(hexColor);
            cell.CellFormat.Fill = CellFill.CreateSolidFill(excelColor);
            cell.CellFormat.Font.ColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
            cell.CellFormat.Font.Bold = ExcelDefaultableBoolean.True;
            cell.CellFormat.BottomBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
            cell.CellFormat.LeftBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
            cell.CellFormat.RightBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
            cell.CellFormat.TopBorderColorInfo = new WorkbookColorInfo(System.Drawing.Color.White);
        }
        #endregion
        #region Events related delete and insert
        /// <summary>
        /// Only CsrsRowDeletingEventArgs is handled; any other argument is ignored. Deletion is
        /// allowed exactly when CheckIsEditable returns true.
        /// </summary>
        private void CanDelete(object p_objParameter)
        {
            var param = p_objParameter as CsrsRowDeletingEventArgs;
            if (param != null)
            {
                if (CheckIsEditable())
                {
                    param.CanDelete = true;
                    return;
                }
                param.CanDelete = false;
            }
        }
        /// <summary>
        /// Mirrors CanDelete for row insertion, using CsrsRowInsertingEventArgs.
        /// </summary>
        private void CanInsert(object p_objParameter)
        {

            var param = p_objParameter as CsrsRowInsertingEventArgs;
            if (param != null)
            {
                if (CheckIsEditable())
                {
                    param.CanInsert = true;
                    return;
                }
                param.CanInsert = false;
            }
        }
        /// <summary>
        /// In editable mode the context menu adds insert and delete row options; otherwise only the
        /// grouping options are shown.
        /// </summary>
        private void DisplayContextMenu(object obj)
        {
            var grid = (obj as RoutedEventArgs).Source as CsrsXamDataGrid;

            if (CheckIsEditable())
            {
                grid.SetContextMenuDisplayOption(GridContextMenu.GroupByThisColumn |
                                                        GridContextMenu.ClearGrouping |
                                                        GridContextMenu.InsertRow |
                                                        GridContextMenu.DeleteRow);
            }
            else
            {
                grid.SetContextMenuDisplayOption(GridContextMenu.GroupByThisColumn |
                                                        GridContextMenu.ClearGrouping);
            }
        }
        #endregion

        /// <summary>
        /// Builds four structure types: Small Opening, Bracket Toe, one type that depends on ship
        /// type, and Other Details. Small Opening is selected by default.
        /// </summary>
        private void InitOpening()
        {
            m_structureTypes = new Dictionary<ScreeningStructureType, string>();
            m_structureTypes.Add(ScreeningStructureType.SmallOpening, "Small Opening");
            m_structureTypes.Add(ScreeningStructureType.BracketToe, "Bracket Toe");

            var shipType = ProjectModelService.GetProjectModel().ParentStructure.ShipType;

            // Bulk carriers get Hatch Corner; every other ship type gets H. Stringer Heel instead.
            if (shipType == ShipType.BulkCarrier)
            {
                m_structureTypes.Add(ScreeningStructureType.HatchCorner, "Hatch Corner");
            }
            else
            {
                m_structureTypes.Add(ScreeningStructureType.HStringerHeel, "H. Stringer Heel");
            }

            m_structureTypes.Add(ScreeningStructureType.OtherDetails, "Other Details");
            SelectedStructureType = ScreeningStructureType.SmallOpening;

            m_opnDefTypes = new Dictionary<OpeningDefType, string>();
            m_opnDefTypes.Add(OpeningDefType.USER_DEFINED, "User Defined");
            // "By Panel" is offered only when at least one bulkhead was loaded. With none, User
            // Defined is the only opening definition type.
            if (BulkheadList.Count > 0)
            {
                m_opnDefTypes.Add(OpeningDefType.PANEL_EXTRACT, "By Panel");
            }

            // Maps each local direction, which is parallel to the X, Y or Z axis, to its display
            // label.
            m_localDirType = new Dictionary<LocalDirType, string>();
            m_localDirType.Add(LocalDirType.PARALLEL_TO_X_DIR, "Longitudinal");
            m_localDirType.Add(LocalDirType.PARALLEL_TO_Y_DIR, "Transverse");
            m_localDirType.Add(LocalDirType.PARALLEL_TO_Z_DIR, "Vertical");
        }

        /// <summary>
        /// Fills the "other details" choices from ship type, hull type and whether the model is a
        /// portion model. For example, an ore carrier with a full model gets seven types: every
        /// type except Side frame end bracket.
        /// </summary>
        private void InitOtherDetailTypes()
        {
            m_otherDetailTypes = new Dictionary<DetailType, string>();

            var femModel = CsrsForm.CurrentSeletedForm;

            var projectModel = ProjectModelService.GetProjectModel();

            // A bulk carrier counts under isBulkType with a stiffener hull, or under
            // isSingleSideBulk with an inner hull. Other hull types fall under neither flag.
            Boolean isBulkType = projectModel.ParentStructure.ShipType.Equals(ShipType.BulkCarrier) &&
                                 projectModel.HullStructure.HullType.Equals(HullType.STIFFENER);
            Boolean isSingleSideBulk = projectModel.ParentStructure.ShipType.Equals(ShipType.BulkCarrier) &&
                                       projectModel.HullStructure.HullType.Equals(HullType.INNERHULL);

            Boolean isOre = projectModel.ParentStructure.ShipType.Equals(ShipType.OreCarrier);


            m_otherDetailTypes.Add(DetailType.Manhole, "Manholes");
            // The single | is a non-short-circuit OR; with plain booleans it gives the same result
            // as ||.
            if (isBulkType || isSingleSideBulk | isOre)
            {
                m_otherDetailTypes.Add(DetailType.LowerStoolToInnerSide, "Lower stool to adjoining structure");
            }

            m_otherDetailTypes.Add(DetailType.TopsideTankToInnerSide, "Topside tank to inner side");
            
            if (isBulkType || isSingleSideBulk | isOre)
            {
                m_otherDetailTypes.Add(DetailType.CorrugationToUpperStool, "Corrugation to upper stool");
            }

            // Types added in this block are offered only when the model is not a PORTION model.
            if (!femModel.Model.ModelType.Equals(ModelType.PORTION))
            {
                m_otherDetailTypes.Add(DetailType.HopperKnuckle, "Hopper Knuckle");

                // Side frame end bracket is limited to bulk carriers; ore carriers do not get it.
                if (isBulkType || isSingleSideBulk)
                {
                    m_otherDetailTypes.Add(DetailType.SideFrameEndBracket, "Side frame end bracket");
                }

                m_otherDetailTypes.Add(DetailType.LargeOpening, "Large opening");

                if (isBulkType || isSingleSideBulk | isOre)
                {
                    m_otherDetailTypes.Add(DetailType.CorrugationToAdjoiningStructure,
                                            "Corrugation to adjoining structure");
                }
            }

            // Heel locations are the fixed values 1 through 4.
            m_heelLocations = new List<int>();
            m_heelLocations.Add(1);
            m_heelLocations.Add(2);
            m_heelLocations.Add(3);
            m_heelLocations.Add(4);

        }
    }
}
