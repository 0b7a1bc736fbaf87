/*
 * Prepares the compartment information view model each time it is shown. It loads the cargo,
 * modelling, principal particulars, bulkhead frame and calculated volume data from the shared data
 * context, putting empty objects in place of any that are missing. It then wires change handlers
 * and grid commands before walking the compartment rows. Next it builds a bay-ordered cargo list
 * from the bulkhead frame table that the ship type and frame type select, and for bulk carriers it
 * sets defaults on cargo compartments. Finally it checks compartment values, sets up calculated
 * properties, and then either adds compartments requested by a modelling navigation or resets the
 * selection.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Microsoft.Practices.Prism.Commands;
using System;
using System.ComponentModel;
using System.Linq;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class CompartmentInformationViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Can run more than once on the same instance: every event hookup below is removed before
        /// it is added, so repeated calls do not stack handlers.
        /// </summary>
        public void Initialize()
        {
            // Cargos is cleared first and then reassigned from the data context, so the old list
            // is never kept; the bulk carrier branch below may replace it again with the rebuilt
            // bay list.
            Cargos = null;
            IsNotModelModule = false;
            NotProvidedReasonText = "Csrs.Resources.CompartmentInformation";
            ApplicationContext.IDataContext.ShipParticulars.WeightOfSteelAndEquipment(GetResourceValue("CompartInfo"));
            Cargos = DataContext.CargoCollection;
            m_compartmentInformationModel = DataContext.ModelingResultCollection;
            m_PrincipleParticularsModel = PrincipleParticulars;
            m_bulkheadFrameTableModel = DataContext.BulkHeadFrameTableCollection;
            m_PrincipleParticular = PrincipleParticulars; 
            pzTotalVolumeProperty = DataContext.CompartmentGrid_CalculatedVolumes;

            // These fallbacks let the rest of the method use the models without null checks; the
            // new objects are kept in the fields only and are not written back to DataContext
            // here.
            if (m_compartmentInformationModel == null)
            {
                m_compartmentInformationModel = new CompartmentInformationModel();
            }

            if (m_compartmentInformationModel.Compartments == null)
            {
                m_compartmentInformationModel.Compartments = new ItemObservableCollection<CompartmentInformation>();
            }

            if (pzTotalVolumeProperty == null)
            {
                pzTotalVolumeProperty = new CalculatedVolumes();
            }

            if (m_bulkheadFrameTableModel == null)
            {
                m_bulkheadFrameTableModel = new BulkheadFrameTableModel();
            }

            // Removing before adding leaves exactly one subscription per handler, because removing
            // a handler that is not attached does nothing.
            m_compartmentInformationModel.Compartments.ItemChanged -= CompInfoColl_ItemChanged;
            m_compartmentInformationModel.Compartments.CollectionChanged -= CompInfoColl_CollectionChanged;
            m_compartmentInformationModel.Compartments.ItemChanged += CompInfoColl_ItemChanged;
            m_compartmentInformationModel.Compartments.CollectionChanged += CompInfoColl_CollectionChanged;

            // The commands are created anew on every call and point at handlers defined elsewhere
            // in this partial class.
            m_TriggerSloshingPressureCalc = new DelegateCommand<object>(CalculateSloshingPressure);
            m_insertingCommand = new DelegateCommand<object>(ExecuteInsert);
            m_insertedCommand = new DelegateCommand<object>(ExecuteInserted);
            m_insertingCommandThreeDPoints = new DelegateCommand<object>(ExecuteInsertThreeDPoints);
            m_deletingCommand = new DelegateCommand<object>(ExecuteDelete);
            m_deletedCommand = new DelegateCommand<object>(ExecuteDeleted);
            m_canDeletingCommand = new DelegateCommand<object>(CanExecuteDelete);
            m_deletingCommandThreeDPoints = new DelegateCommand<object>(ExecuteDeleteThreeDPoints);
            m_canDeletingCommandThreeDPoints = new DelegateCommand<object>(CanExecuteDeleteThreeDPoints);
            m_canInsertCommandThreeDPoints = new DelegateCommand<object>(CanInsertThreeDPoints);
            m_InsertingCargo = new DelegateCommand<object>(CanInsertCargo);

            // A return command is offered only when navigation arrived with a return target; in
            // that case IsNotModelModule becomes true, otherwise it keeps the false set at the
            // top.
            if (m_navMediator != null)
            {
                if (m_navMediator.CurrentContext != null && m_navMediator.CurrentContext.HasReturnTarget)
                {
                    ReturnCommand = new DelegateCommand<object>(ExecuteReturnCommand);
                    IsNotModelModule = true;
                    m_currentNavContext = m_navMediator.CurrentContext;
                }
            }

            // Copying by type is turned off only for bulk carriers.
            if (DataContext.ShipParticulars.ShipType == Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
            {
                IsCopyTypeCompatible = false;
            }
            else
            {
                IsCopyTypeCompatible = true;
            }

            UpdatePlatingColumns();
            TankTopTableName = "Tank top table";
            SloshingDataText = "Sloshing Data";

            // Trigger the necessary property changes
            if (m_compartmentInformationModel.Compartments.Count != 0)
            {
                int index = 0;
                // index follows the row position, so every existing row, starting at 0, is passed
                // to SetRowIndexToHighlight with a null second argument.
                foreach (CompartmentInformation item in m_compartmentInformationModel.Compartments)
                {
                    if (item.PROPERTIES != null)
                    {
                        item.PROPERTIES.PropertyChanged -= COG_PropertyChanged;
                        item.PROPERTIES.PropertyChanged += COG_PropertyChanged;
                        // The row's auto-calculation flag is copied down to its PROPERTIES object,
                        // so both carry the same setting.
                        item.PROPERTIES.IsAutoCalculatedChildValue = item.IsAutoCalculatedChildValue;
                    }
                    if (item.THREE_D_POINTS_1 != null)
                    {
                        item.THREE_D_POINTS_1.ItemChanged -= ThreeDPoints_ItemChanged;
                        item.THREE_D_POINTS_1.ItemChanged += ThreeDPoints_ItemChanged;
                    }

                    // The active partibility cell is editable on bulk carriers and read-only for
                    // every other ship type.
                    if (DataContext.ShipParticulars.ShipType == Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
                    {
                        item.ActivePartibility.ReadOnly = Common.CommonEntities.Enumeration.EnumInputType.Editable;
                    }
                    else
                    {
                        item.ActivePartibility.ReadOnly = Common.CommonEntities.Enumeration.EnumInputType.ReadOnly;
                    }
                    SetRowIndexToHighlight(index, null);

                    index++;
                }
            }
            FocusedRowIndex = 0;

            // Any exception in the cargo list building or value checks is logged and swallowed,
            // and setup goes on with InitializeCalculatedProperties; iDList may then hold only the
            // entries added before the failure.
            try
            {
                if (DataContext.ShipParticulars.ShipType == Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
                {
                    if (m_bulkheadFrameTableModel.BHD_FRM_DATA_TABLE != null &&
                        m_bulkheadFrameTableModel.BHD_FRM_DATA_TABLE.Rows != null)
                    {
                        // Rows are sorted by BayOrder and copied with ToList before the loop. P0
                        // and S3 go through Convert.ToInt32, which throws on text it cannot parse
                        // or on values outside the int range, and that throw ends up in the catch.
                        foreach (var row in BulkheadFrameTable.BHD_FRM_DATA_TABLE.Rows.OrderBy(p => p.BayOrder.Value).ToList())
                        {
                            var cargo = new Cargos();
                            cargo.Number = row.BAYTYPE.Value;
                            cargo.Bay = row.BayOrder.Value;
                            cargo.MainCargo = Convert.ToInt32(row.P0.Value);
                            cargo.AdditionalCargo = Convert.ToInt32(row.S3.Value);
                            iDList.Add(cargo);
                        }

                        // Drops the entry at the head of iDList. When iDList starts empty, that is
                        // the lowest bay: bays 1, 2, 3 leave 2 and 3.
                        if (BulkheadFrameTable.BHD_FRM_DATA_TABLE.Rows.Count != 0)
                            iDList.RemoveAt(0);

                        // Within this method, only this branch assigns the rebuilt iDList to
                        // Cargos.
                        Cargos = iDList;
                    }
                    if (CompartmentInfoModel.HasRows)
                    {
                        foreach (CompartmentInformation row in CompartmentInfoModel.Compartments)
                        {
                            // Only compartments holding cargo or SUG_CARGO get a TCHC_3D default.
                            if (row.ENUM_CONTENT_TYPE.Value == Common.CommonEntities.Enumeration.ContentType.Cargo ||
                                row.ENUM_CONTENT_TYPE.Value == Common.CommonEntities.Enumeration.ContentType.SUG_CARGO)
                            {
                                if (m_PrincipleParticular.Type_of_Ship.Value == Common.CommonEntities.Enumeration.EnumClassNotation.BC_A ||
                                    m_PrincipleParticular.Type_of_Ship.Value == Common.CommonEntities.Enumeration.EnumClassNotation.BC_B)
                                {
                                    // BC_A and BC_B set 3.0, OBO_1 and OBO_2 set 1.0, and any
                                    // other class notation leaves the stored value as it is, but
                                    // the field is made editable in every case.
                                    row.TCHC_3D.Value = 3.0;
                                }

                                if (m_PrincipleParticular.Type_of_Ship.Value == Common.CommonEntities.Enumeration.EnumClassNotation.OBO_1 ||
                                    m_PrincipleParticular.Type_of_Ship.Value == Common.CommonEntities.Enumeration.EnumClassNotation.OBO_2)
                                {
                                    row.TCHC_3D.Value = 1.0;
                                }

                                row.TCHC_3D.ReadOnly = Common.CommonEntities.Enumeration.EnumInputType.Editable;
                            }
                        }
                    }
                }
                else if (m_bulkheadFrameTableModel.BHD_FRM_SETTINGS.FrameType != Common.CommonEntities.Enumeration.BHDFrameType.Combined)
                {
                    // Used when the ship is not a bulk carrier and the frame type is not Combined.
                    // The Count check here guards the unconditional RemoveAt(0) below.
                    if (m_bulkheadFrameTableModel.BHD_FRM_DATA_TABLE != null &&
                        m_bulkheadFrameTableModel.BHD_FRM_DATA_TABLE.Rows != null &&
                        BulkheadFrameTable.BHD_FRM_DATA_TABLE.Rows.Count != 0)
                    {
                        foreach (var row in BulkheadFrameTable.BHD_FRM_DATA_TABLE.Rows.OrderBy(p => p.BayOrder.Value).ToList())
                        {
                            var cargo = new Cargos();
                            // Combined port and starboard labels are reduced to port only, for
                            // example "No.3 (P&S)" becomes "No.3 (P)"; other labels are copied
                            // unchanged.
                            cargo.Number = row.BAYTYPE.Value.Contains("(P&S)") ? row.BAYTYPE.Value.Replace("&S", string.Empty) : row.BAYTYPE.Value;
                            cargo.Bay = row.BayOrder.Value;
                            cargo.MainCargo = Convert.ToInt32(row.P0.Value);
                            cargo.AdditionalCargo = Convert.ToInt32(row.S3.Value);
                            iDList.Add(cargo);
                        }

                        iDList.RemoveAt(0);
                    }
                }
                else
                {
                    // For the Combined frame type, entries come from the main sub-table first and
                    // then from the additional sub-table, each sorted by BayOrder on its own.
                    if (m_bulkheadFrameTableModel.BHD_FRM_SUB_TABLES != null &&
                        m_bulkheadFrameTableModel.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE != null &&
                        BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE.Rows != null &&
                        BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE.Rows.Count != 0)
                    {
                        foreach (var row in BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE.Rows.OrderBy(p => p.BayOrder.Value).ToList())
                        {
                            var cargo = new Cargos();
                            cargo.Number = row.BAYTYPE.Value;
                            cargo.Bay = row.BayOrder.Value;
                            cargo.MainCargo = Convert.ToInt32(row.P0.Value);
                            cargo.AdditionalCargo = Convert.ToInt32(row.S3.Value);
                            iDList.Add(cargo);
                        }

                        iDList.RemoveAt(0);
                    }

                    if (m_bulkheadFrameTableModel.BHD_FRM_SUB_TABLES != null &&
                        m_bulkheadFrameTableModel.BHD_FRM_SUB_TABLES.ADDITIONAL_DATA_TABLE != null &&
                        BulkheadFrameTable.BHD_FRM_SUB_TABLES.ADDITIONAL_DATA_TABLE.Rows != null &&
                        BulkheadFrameTable.BHD_FRM_SUB_TABLES.ADDITIONAL_DATA_TABLE.Rows.Count != 0)
                    {
                        foreach (var row in BulkheadFrameTable.BHD_FRM_SUB_TABLES.ADDITIONAL_DATA_TABLE.Rows.OrderBy(p => p.BayOrder.Value).ToList())
                        {
                            var cargo = new Cargos();
                            cargo.Number = row.BAYTYPE.Value.Contains("(P&S)") ? row.BAYTYPE.Value.Replace("&S", string.Empty) : row.BAYTYPE.Value;
                            cargo.Bay = row.BayOrder.Value;
                            cargo.MainCargo = Convert.ToInt32(row.P0.Value);
                            cargo.AdditionalCargo = Convert.ToInt32(row.S3.Value);
                            iDList.Add(cargo);
                        }

                        // The additional table's first entry is dropped only when the main table
                        // added nothing. Only one leading entry is removed across both tables:
                        // main bays 1, 2 and additional bays 1, 2 keep main 2, additional 1 and
                        // additional 2.
                        if (BulkheadFrameTable.BHD_FRM_SUB_TABLES == null ||
                            BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE == null ||
                            BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE.Rows == null ||
                            BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE.Rows.Count == 0)
                        {
                            iDList.RemoveAt(0);
                        }
                    }
                }

                // The compartment values are checked when any of the three frame tables has rows,
                // whichever branch above built the list.
                if ((BulkheadFrameTable.BHD_FRM_SUB_TABLES != null && BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE != null &&
                     BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE.Rows != null &&
                     BulkheadFrameTable.BHD_FRM_SUB_TABLES.MAIN_DATA_TABLE.Rows.Count != 0) ||
                    (BulkheadFrameTable.BHD_FRM_SUB_TABLES != null && BulkheadFrameTable.BHD_FRM_SUB_TABLES.ADDITIONAL_DATA_TABLE != null &&
                     BulkheadFrameTable.BHD_FRM_SUB_TABLES.ADDITIONAL_DATA_TABLE.Rows != null &&
                     BulkheadFrameTable.BHD_FRM_SUB_TABLES.ADDITIONAL_DATA_TABLE.Rows.Count != 0) ||
                    (BulkheadFrameTable.BHD_FRM_DATA_TABLE != null && BulkheadFrameTable.BHD_FRM_DATA_TABLE.Rows != null &&
                     BulkheadFrameTable.BHD_FRM_DATA_TABLE.Rows.Count != 0))
                {
                    CheckCompInfoValues();
                }
            }
            catch (Exception Ex)
            {
                // Only the exception message is logged, with Error category and High priority; the
                // stack trace is not written.
                LoggerService.ErrorLoggerService.WriteLogMessage(Ex.Message, Common.CommonEntities.Enumeration.EnumCategory.Error, Common.CommonEntities.Enumeration.EnumPriority.High);
            }

            InitializeCalculatedProperties();
            // The && short-circuits, so NamedParameters is read only when a navigation context was
            // stored above.
            var queryParams = m_currentNavContext != null && m_currentNavContext.NamedParameters != null;
            if(queryParams && m_currentNavContext.NamedParameters.ContainsKey("ModelingCompartmentNew"))
            {
               // Returning here skips the selection reset below when the view was opened to add
               // compartments that exist in the modelling data.
               AddCompForUnMatchedCmptinModeling();
               return;
            }
             // With no compartments, SelectedIndex is still set to 0.
             if (CompartmentInfoModel.Compartments.Count == 0)
            {
                int rowIndex = 0;
                SelectedIndex = rowIndex;
                
            }           
        }
    }
}
