/*
 * Runs the calculation steps of a batch re-run: corrosion through an element-attribute command,
 * local pressures through a pressure command, and frame properties through a frame-property
 * command plus a socket request. Each step reads shared singletons for the project, principal
 * particulars, active model, tank definitions and model x-range. MatserResetFrameProperties
 * replaces FramePropertyData, the collection that ResetFrameproperty then walks, so frame data
 * must be loaded before it is reset. Corrosion, local loads and the socket request catch and log
 * their own exceptions, while ResetFrameproperty lets them reach its caller.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common.ViewInterfaces;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        #region Private methods

        /// <summary>
        /// Feeds the element-attribute command in a fixed order: ship data, corrosion constants,
        /// compartments, frames, bulkhead frames and model x-range. It then executes the command,
        /// exports corrosion and disposes it. Nothing is returned, so a failure shows only in the
        /// log.
        /// </summary>
        private void CalculateCorrosion()
        {
            try
            {
                TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedElementAttribute elementAttribute = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedElementAttribute();
                var proj = ProjectManager.ActiveProjectItem;
                int sectionCount;
                
                var pp = PrinciplePaticulars.GetInstance();
                // The no-wave-load flag is computed once and passed to both setShipData and
                // ExportCorrosion, so the setup and the export use the same value.
                bool IsProjectWithNoWaveLoad = WaveLoads.GetInstance().IsProjectWithNoWaveLoad(TSM.GetInstance().TSMModel.IsWaveLoadTransfered);
                // A project with no stored section count falls back to 4 sections.
                if (ProjectManager.ActiveProjectItem.SectionCount != null)
                    sectionCount = ProjectManager.ActiveProjectItem.SectionCount.Value;
                else
                    sectionCount = 4;
                 elementAttribute.setShipData(pp, proj, IsProjectWithNoWaveLoad, (int)ModelController.GetInstance().ActiveModel.Type, sectionCount);
                 PCM.GetInstance().InitializeCorrosionConstants();
                // Only tanks marked IsConversionTranformApplicable are sent as compartments.
                elementAttribute.setCompartmentData(Convert.ToInt32(proj.ShipType), FrameController.GetInstance().TankDefinitions.Where(x => x.IsConversionTranformApplicable).ToList());
                elementAttribute.setFrames(ModelController.GetInstance().ActiveModel.FrameLocationModel);
                // Oil tankers get their bulkhead frames through the DHOT setter, and every other
                // ship type uses the general setter.
                if (ProjectManager.ActiveProjectItem.ShipType == ShipType.OilTanker) //DHOT
                    elementAttribute.setBhdFramesDHOT(ModelController.GetInstance().ActiveModel.BHDList);
                else
                    elementAttribute.setBhdFrames(ModelController.GetInstance().ActiveModel.BHDList);
                // The x-range runs from the lower bound of the local-load model to the bulkhead
                // upper bound.
                elementAttribute.setModelXMinXMax(XMinMax.GetInstance().activeFEModel.xMinModelLL, XMinMax.GetInstance().activeFEModel.xMaxBHD);

                elementAttribute.Execute();
                // The export runs after Execute, so it works on the results of that run.
                elementAttribute.ExportCorrosion(IsProjectWithNoWaveLoad);
                elementAttribute.Dispose();
            }
            catch (Exception ex)
            {
                // The error is logged at high priority and swallowed, so the batch goes on to its
                // next step.
                LogHandler.LogExceptionMessage("Error : Batch Re-run Element Attribute calculation - " + ex.Message,
                EnumCategory.Business, EnumPriority.High);
            }
        }

        /// <summary>
        /// validate the project, to check for overridden data 
        /// </summary>
        private bool ValidateTankCOGOvverridenDataExist()
        {
            // Matches a tank row if any one of its five input types is Override. An empty
            // TankVolumeData or a list with no overrides yields false.
            var tankCogModelOvveridden = TankVolumeData.FirstOrDefault(c => c.X_CG_Type == EnumInputType.Override || c.Y_CG_Type == EnumInputType.Override
                || c.Z_CG_Type == EnumInputType.Override || c.VOLUME_Type == EnumInputType.Override || c.SOUNDING_PIPE_LENGTH_Type == EnumInputType.Override);
            if (tankCogModelOvveridden == null)
            {
                return false;
            }
            return true;
        }
        private void SetProgress(string progressMessage)
        {
        }
        private void StopProgress()
        {
        }
        /// <summary>
        /// Runs the frame-property command twice. The first pass uses flag true. All section values
        /// of each frame are then restored to their Initial counterparts, and the second pass with
        /// flag false recalculates from those restored values. The 2D frames are opened before the
        /// first pass and closed after the second.
        /// </summary>
        private void ResetFrameproperty()
        {
            ObservableCollectionExtention<PermissibleBM> pbm = AppPMS.GetInstance().GetPermissibleBM(AppPMS.GetInstance().getPmsData(), BMInputType.pms);
            PrinciplePaticularsModel prinPatiObj = PrinciplePaticulars.GetInstance().GetData();
            ObservableCollectionExtention<FrameLocation> frameLocation = ModelController.GetInstance().ActiveModel.FrameLocationModel;

            // Builds a separate collection from the items of FramePropertyData to hand to the
            // command.
            ObservableCollection<FramePropertyDataModel> framesPropertyObj = new ObservableCollection<FramePropertyDataModel>();

            foreach (var item in FramePropertyData)
            {
                framesPropertyObj.Add(item);
            }

            TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedFrameProperty framePropOperationManaged = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedFrameProperty();
            framePropOperationManaged.GetFrameLocation(frameLocation.ToList());
            framePropOperationManaged.GetPermissibleBM(pbm.ToList());
            // Ship lengths are cast from their model type to float for the command.
            framePropOperationManaged.ShipDepthTSC((float)prinPatiObj.LengthAmidShip_BL_BP, (float)prinPatiObj.LFWD, (float)prinPatiObj.LAFT);
            framePropOperationManaged.FramePropertyData(framesPropertyObj, true);
            // The shared-memory name is the same literal 6 that MatserResetFrameProperties writes
            // into its sections request.
            framePropOperationManaged.SharedMemoryName(6.ToString());
            framePropOperationManaged.Open2DFrames();
            framePropOperationManaged.Execute();
            //reset values
            foreach (FramePropertyDataModel fp in FramePropertyData)
            {
                // These notifications are raised inside the loop, once per frame, before that
                // frame's values are changed.
                NotifyPropertyChaged("SectionModulusAtDeck");
                NotifyPropertyChaged("SectionModulusAtBottom");
                NotifyPropertyChaged("MomentInertiaYNeutral");
                NotifyPropertyChaged("MomentInertiaZNeutral");
                NotifyPropertyChaged("NeutralAxisY");
                NotifyPropertyChaged("NeutralAxisZ");
                NotifyPropertyChaged("TotalStiffenerSectionArea");
                NotifyPropertyChaged("TotalPlateSectionArea");
                NotifyPropertyChaged("TotalSectionArea");

                // Each current section property is overwritten with its Initial value, which
                // discards the results of the first pass.
                fp.SectionModulusAtDeck.Value = fp.InitialSectionModulusAtDeck.Value;
                fp.SectionModulusAtBottom.Value = fp.InitialSectionModulusAtBottom.Value;
                fp.MomentInertiaYNeutral.Value = fp.InitialMomentInertiaYNeutral.Value;
                fp.MomentInertiaZNeutral.Value = fp.InitialMomentInertiaZNeutral.Value;
                fp.NeutralAxisY.Value = fp.InitialNeutralAxisY.Value;
                fp.NeutralAxisZ.Value = fp.InitialNeutralAxisZ.Value;
                fp.TotalStiffenerSectionArea.Value = fp.InitialTotalStiffenerSectionArea.Value;
                fp.TotalPlateSectionArea.Value = fp.InitialTotalPlateSectionArea.Value;
                fp.TotalSectionArea.Value = fp.InitialTotalSectionArea.Value;

            }
            //calculate values
            framePropOperationManaged.FramePropertyData(framesPropertyObj, false);
            // This second pass uses flag false and works on the collection whose items were just
            // reset.
            framePropOperationManaged.Execute();

            //close 2d frames
            TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedShearFlow shearFlowManaged = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedShearFlow();
            // The 2D frames opened by the frame-property command are closed through a separate
            // shear-flow command. Both commands are disposed afterwards.
            shearFlowManaged.Close2DFrames();

            framePropOperationManaged.Dispose();
            shearFlowManaged.Dispose();

        }

        /// <summary>
        /// Reloads FramePropertyData from FrameController, sorted by Id. It then sends one
        /// pipe-delimited get_sections request naming every frame. For example, frames with Ids 3
        /// and 1 produce "csrs_frame_props.get_sections|6|1|3|".
        /// </summary>
        private void MatserResetFrameProperties()
        {
            try
            {
                // Sorting by Id fixes the order of the Ids in the request and the order
                // ResetFrameproperty later walks.
                FramePropertyData = new ObservableCollection<FramePropertyDataModel>(FrameController.GetInstance().FramePropertyData.OrderBy(x => x.Id));
                StringBuilder frameSectionsCommand = new StringBuilder("csrs_frame_props.get_sections");
                frameSectionsCommand.AppendFormat("|{0}|", 6);
                foreach (FramePropertyDataModel fp in FramePropertyData)
                {
                    frameSectionsCommand.AppendFormat("{0}|", fp.Id);
                }
                // The request ends with a trailing pipe. When there are no frames it carries only
                // the command name and the 6.
                m_SocketServices.SendMessage(frameSectionsCommand.ToString());
            }
            catch (Exception ex)
            {
                LogHandler.LogExceptionMessage("Error : Batch Re-run  Frame Properties calculation " + ex.Message,
                EnumCategory.Business, EnumPriority.High);
            }
        }

        /// <summary>
        /// Sets up the pressure command with ship data, compartments, load cases, x-range, frames
        /// and model path. It then runs the calculation by one of two paths, depending on whether
        /// the active model is a sub-model. Afterwards the frame shear flow is refreshed.
        /// </summary>
        private void CalCulateLocalLoads()
        {
            
                try
                {
                    //=> Local load
                    var activeModel = ModelController.GetInstance().ActiveModel;

                    // => Calculates Local load per unit m2 for OIL_TANKER

                    TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedPressure localPressure = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedPressure();
                    var pp = PrinciplePaticulars.GetInstance();
                    var proj = ProjectManager.ActiveProjectItem;
                    var loadCaseControlModel = LoadCaseControlModel.GetInstance();
                    localPressure.setShipData(pp, proj);

                    // A sub-model takes only the tanks that lie within it, and other models take
                    // the tanks marked as conversion-applicable.
                    if (ModelController.GetInstance().ActiveModel.Type == ModelType.SubModel)
                            localPressure.setCompartment(Convert.ToInt32(proj.ShipType), FrameController.GetInstance().TankDefinitions.Where(x => x.WithinSubModel ).ToList());
                        else
                        {
                            localPressure.setCompartment(Convert.ToInt32(proj.ShipType), FrameController.GetInstance().TankDefinitions.Where(x => x.IsConversionTranformApplicable).ToList());
                        }

                    // Load cases are passed only when the load-case control list has entries. They
                    // go in with ship type, maximum amidships draft and Ls.
                    if (loadCaseControlModel.IcsLCControlModel.Count > 0)
                    {
                        localPressure.setloadcase(Convert.ToInt32(proj.ShipType), (float)pp.MaxDraftAmidships, (float)pp.Ls, loadCaseControlModel.IcsLCControlModel);
                    }
                    else
                    {
                        System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                        {                            
                        }));
                    }

                    if (ModelController.GetInstance().ActiveModel.Type != ModelType.SubModel)
                    {
                        // A full model starts its x-range at the lower bound of the local-load
                        // model, and a sub-model starts at its bulkhead lower bound. Both use the
                        // bulkhead upper bound.
                        localPressure.setModelXMinXMax(XMinMax.GetInstance().activeFEModel.xMinModelLL, XMinMax.GetInstance().activeFEModel.xMaxBHD);
                    }
                    else
                    {
                        localPressure.setModelXMinXMax(XMinMax.GetInstance().activeFEModel.xMinBHD, XMinMax.GetInstance().activeFEModel.xMaxBHD);
                    }

                    localPressure.setFrames(ModelController.GetInstance().ActiveModel.FrameLocationModel);


                    localPressure.SetModelPath(ModelSelectedPath);

                    if (activeModel.Type == ModelType.SubModel)
                    {
                        FEDataModel feData = activeModel as FEDataModel;
                        // For a sub-model, data access is first pointed at the parent's pressure
                        // database. Its name is the project's unique name joined to the parent
                        // model, and only then is CalLocalPressure run instead of Execute.
                        new TORNENO.RuleEngineWrapper.DAC.DataAccess().SetParentPressureDbFilename(ProjectManager.ActiveProjectItem.UniqueProjectName + feData.ParentModel);
                        localPressure.CalLocalPressure();
                    }
                    else
                    {                       
                        localPressure.Execute();
                    }
                               
                localPressure.Dispose();

                    // Frame shear flow is updated after the pressure command is disposed, and only
                    // when no earlier step threw.
                    ProcessedDataModel.GetInstance().UpdateFrameShearFlow();
                                        
                }
                catch (Exception ex)
                {
                    // Failures are logged at high priority and not rethrown.
                    LogHandler.LogExceptionMessage("Error : Batch Re-run Local Loads -  " + ex.Message,
                    EnumCategory.Business, EnumPriority.High);
                }
            
            
        }
        #endregion
    }
}
