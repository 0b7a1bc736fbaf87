/*
 * Gathers a vessel's compartments for a batch re-run, builds the matching tank volume records and
 * runs the rule-engine volume calculation on them. TankVolumeCodCalculation sets the order:
 * InitializeTankVolumeGrid loads the shape model and resets TankVolume, PushDataToGrid refills
 * DisptableCompartments, FillTankCOG copies the current model's records for those compartments
 * into TankVolume, and TankVolumeCODCalculate resolves shapes, runs ManagedVolCmd and writes
 * results back. These steps share TankVolume, DisptableCompartments, m_ShapeDefinitionModel,
 * m_tankVolumeModel and m_iModelID. Exceptions are caught and written to the event log, not
 * rethrown.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Infragistics.Documents.Excel;
using Microsoft.Practices.Unity;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        private void SetPatranFreeFUllModel()
        {
            for (int i = 0; i < 10; i++)
            {
            }
        }

        /// <summary>
        /// Function to flag whether any of the liquid tanks is enabled
        /// </summary>
        private void CheckPressure()
        {
            // When LiquidTanks is null, IsPressureTank keeps whatever value it already had.
            if (LiquidTanks != null)
            {
                // True as soon as one tank has TankModuleEnable set; an empty list gives false.
                IsPressureTank = (LiquidTanks.Where(tank => tank.TankModuleEnable).Count() > 0);
            }
        }

        /// <summary>
        /// Prepares the tank volume grid, loads the compartments and runs the tank volume COD calculation.
        /// </summary>
        private void TankVolumeCodCalculation()
        {
            try
            {
                // Each step reads what the one before it set: FillTankCOG walks the compartments
                // PushDataToGrid loads and adds to the TankVolume just emptied, and the
                // calculation uses the shape model fetched here.
                InitializeTankVolumeGrid();
                PushDataToGrid();
                FillTankCOG();
                //Call the DA logic to Run
                TankVolumeCODCalculate();
            }
            catch (Exception ex)
            {
                // An exception in any step skips the steps after it; a fixed message is logged and
                // the exception goes no further.
                LDCSDataAccess.WriteEventLog("Error in  Batch Re-run Tank Volume COD Calculation", EnumCategory.Business, EnumPriority.High);
            }
        }

        /// <summary>
        /// Fills the Tank Volume Grid with given Tank Volume Model record
        /// </summary>
        private void InitializeTankVolumeGrid()
        {
            // Read later by SetShapeForTank; if this is null, shape resolution is skipped.
            m_ShapeDefinitionModel = DataModelRequests.GetShapeDefinitionModel;
            // A null collection is replaced and the method returns before Clear, so what
            // CreateTankVolumeData returns is kept as is.
            if (TankVolume == null)
            {
                TankVolume = DataModelRequests.CreateTankVolumeData;
                return;
            }
            else if (TankVolume.Count > 0)
            {
                // A list such as [record, null] is swapped for a new collection, which the Clear
                // below then empties.
                if (TankVolume.Any(x => x == null))
                {
                    TankVolume = DataModelRequests.CreateTankVolumeData;
                }
            }
            // A collection with no null entries is reused and emptied here.
            TankVolume.Clear();
        }
        private void FillTankCOG()
        {
            // Records are only copied when at least one belongs to the current model, and the
            // per-tank lookup below matches on TankName within the current model.
            if (DisptableCompartments != null && DisptableCompartments.Count > 0
                && m_tankVolumeModel != null && m_tankVolumeModel.TankVolumeSetOfRecords.Where(p => p.ModelID == m_iModelID).Count() > 0)
            {
                #region StabilityTank
                foreach (var tank in DisptableCompartments)
                {
                    // Estimated compartments never get a volume row.
                    if (tank.CommonTankDefinition.TankLimitType.CompartmentType != Compartmenttype.Estimated)
                    {
                        // FirstOrDefault yields null when no record of the current model carries this
                        // tank's name; such a compartment gets no row.
                        var volumeRecord = m_tankVolumeModel.TankVolumeSetOfRecords.FirstOrDefault(p => p.ModelID == m_iModelID && p.TankName == tank.TankName);
                        if (volumeRecord != null)
                        {
                            // The record object from m_tankVolumeModel is added, not a new one, so
                            // later updates through TankVolume act on those same records.
                            TankVolume.Add(volumeRecord);
                        }
                    }
                }
                #endregion StabilityTank
            }
        }
        private void PushDataToGrid()
        {
            // An existing collection is cleared and refilled in place, so anything holding that
            // instance sees the new compartments.
            if (DisptableCompartments != null)
            {
                DisptableCompartments.Clear();
                // Taken from the vessel currently being worked on, in both branches.
                IsTankComplete = Stage2AppManager.Instance.CreateNewVesselBeingWorkedOn.IsTankComplete;
                // Keeps compartments that are enabled or not yet complete; a complete, disabled
                // tank is dropped.
                var items = LDCSDataAccess.CompartmentData(CurrentVessel).Where(item => (item.TankModuleEnable || !item.IsTankComplete));
                // Only internal and default category tanks pass, so an enabled external tank is
                // left out of the calculation.
                var items1 = items
                    .Where(item => (item.CommonTankDefinition.TankCategory.CompartmentTankType == CompartmentTankType.InternalTank ||
                    item.CommonTankDefinition.TankCategory.CompartmentTankType == CompartmentTankType.Default));
                var ExternalTanks = items1.FirstOrDefault(item => item.CommonTankDefinition.TankType.Name == "ExternalShell");
                DisptableCompartments.AddRange(items1);
            }

            else
            {
                // Same selection as above, but into a new collection because none exists yet.
                IsTankComplete = Stage2AppManager.Instance.CreateNewVesselBeingWorkedOn.IsTankComplete;
                var items = LDCSDataAccess.CompartmentData(CurrentVessel).Where(item => (item.TankModuleEnable || !item.IsTankComplete));
                var items1 = items
                   .Where(item => (item.CommonTankDefinition.TankCategory.CompartmentTankType == CompartmentTankType.InternalTank
                   || item.CommonTankDefinition.TankCategory.CompartmentTankType == CompartmentTankType.Default));
                var ExternalTanks = items1.FirstOrDefault(item => item.CommonTankDefinition.TankType.Name == "ExternalShell");
                DisptableCompartments = new ObservableCollection<TankDefinition>();
                DisptableCompartments.AddRange(items1);
            }

        }

        /// <summary>
        /// Function to Execute Rule Engine COD Calculation Command to get Tank Volume
        /// </summary>
        private void TankVolumeCODCalculate()
        {
            try
            {
                // Shapes are resolved on the compartments before they are handed to the command.
                SetShapeForTank();
                //PIPE: Way to interface between StabilityDataAccessLayer and RuleEngine.
                ManagedVolCmd ruleVolParams = new ManagedVolCmd();
                ruleVolParams.setCompartments(DisptableCompartments, VesselBeingWorkedOn);
                // A return value of zero is taken as success; any other value shows the command's
                // own message and skips all write-back.
                if (ruleVolParams.Execute() == 0)
                {
                    foreach (var item in TankVolume)
                    {
                        // Every record, whatever its earlier source, is marked as calculated for
                        // all five input types.
                        item.InputType_Ballast_Water.IsInputPopulated = EnumInputType.Calculated;
                        item.InputType_Foam.IsInputPopulated = EnumInputType.Calculated;
                        item.InputType_Default.IsInputPopulated = EnumInputType.Calculated;
                        item.InputType_DiffMass.IsInputPopulated = EnumInputType.Calculated;
                        item.InputType_VOF.IsInputPopulated = EnumInputType.Calculated;
                    }
                    foreach (TankDefinition rec in DisptableCompartments)
                    {
                        // Only missing values are filled from the Beryl results; a value already
                        // set stays. Example: TankLevel empty and TankHeightBeryl 4.2 gives
                        // TankLevel 4.2.
                        if (!rec.TankLevel.Value.HasValue)
                        {
                            rec.TankLevel.Value = rec.TankHeightBeryl.Value;
                        }
                        if (!rec.TankVCGLevel.Value.HasValue)
                        {
                            rec.TankVCGLevel.Value = rec.VCGBeryl.Value;
                        }
                        if (!rec.TankLCGLevel.Value.HasValue)
                        {
                            rec.TankLCGLevel.Value = rec.LCGBeryl.Value;
                        }
                        if (!rec.TankTCGLevel.Value.HasValue)
                        {
                            rec.TankTCGLevel.Value = rec.TCGBeryl.Value;
                        }
                        if (!rec.TankPercentFull.Value.HasValue)
                        {
                            rec.TankPercentFull.Value = rec.PercentFullBeryl.Value;
                        }
                    }
                    foreach (TankDefinition tank in DisptableCompartments)
                    {
                        // Matched by name only; with two records of one name the first wins, and a
                        // tank with no record is skipped.
                        TankVolumeData volumeData = TankVolume.FirstOrDefault(p => p.TankName == tank.TankName);
                        if (volumeData != null)
                        {
                            UpdateTankVolumeData(volumeData, tank);
                        }
                    }
                }
                else
                {
                    ruleVolParams.DisplayMessage();
                }
                // Reached on both success and failure of the command, but not when an exception is
                // thrown before it.
                ruleVolParams.Dispose();
            }

            catch (Exception ex)
            {
                // Unlike the outer catch, this one adds the exception's message to the log entry.
                LDCSDataAccess.WriteEventLog("Batch Re-run TankVolumeCOD Calculate -" + ex.Message, EnumCategory.Business, EnumPriority.High);
            }
        }

        private void SetShapeForTank()
        {
            // With no shape model or no shape list, tanks keep their current shape definitions.
            if (m_ShapeDefinitionModel == null || m_ShapeDefinitionModel.ShapeDefinition == null)
                return;

            foreach (TankDefinition tank in DisptableCompartments)
            {
                if (tank.DTSTankData != null && tank.DTSTankData.Count > 0)
                {
                    foreach (var itemTank in tank.DTSTankData)
                    {
                        // An ID of 0 counts as no shape; a nonzero ID missing from the list sets
                        // ShapeDefinition to null.
                        if ((itemTank.ShapeDef != null) && (itemTank.ShapeDef.ID != 0))
                        {
                            itemTank.ShapeDefinition = m_ShapeDefinitionModel.ShapeDefinition.FirstOrDefault(a => a.ID == itemTank.ShapeDef.ID);
                        }
                        if ((itemTank.SecondaryShapeDef != null) && (itemTank.SecondaryShapeDef.ID != 0))
                        {
                            // Same lookup for the secondary shape, done separately so each
                            // reference resolves on its own.
                            itemTank.SecondaryShapeDefinition = m_ShapeDefinitionModel.ShapeDefinition.FirstOrDefault(a => a.ID == itemTank.SecondaryShapeDef.ID);
                        }
                    }
                }
            }
        }
    }
}
