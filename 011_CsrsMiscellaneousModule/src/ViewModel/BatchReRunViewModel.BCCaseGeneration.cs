/*
 * Turns the process master's GUI load cases into LoadCase objects and stores them for either the
 * preliminary or the full analysis. It also runs the HvSLC load case calculation for LDP and then
 * PDA, and sends the aft frame numbers of the current and new boundary conditions over the socket,
 * waiting on a shared wait handle. It marks each boundary value HS or explicit by comparing it
 * with its reset state, and resets forces and frame numbers from a matching frame property. The
 * calculation and socket steps log and publish any exception instead of throwing it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Csrs.DataModelEntities.Model;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Interfaces;
using Csrs.DataModel.Entities;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        #region Public methods
        /// <summary>
        /// Gen Load Case
        /// </summary>
        public void GenerateBC_LoadCases(string Analysis)
        {
            // A new collection is built on every call and replaces the stored one, so cases from
            // an earlier call are not kept.
            ObservableCollectionExtention<LoadCase> loadCaseCollection = new ObservableCollectionExtention<LoadCase>();
            foreach (GUILoadCase item in AppManager.Instance.processMaster.LstGuiLoadCases)
            {
                // A LoadCase is created for every item, but it is filled and added only when its
                // pattern name is not in LstHidePattern.
                LoadCase loadCase = new LoadCase();

                if (!ObjectInstance.LstHidePattern.Contains(item.pattern_name))
                {
                    loadCase.LoadCaseID.Value = item.load_case_id;
                    loadCase.LoadPatternID.Value = item.pattern_name;
                    loadCase.LoadingConditionType.Value = item.condition;
                    loadCase.IsUserDefined = item.is_user_defined == 1;
                    loadCase.PatternID.Value = item.pattern_id;
                    // The condition is lower-cased before the check, so "Harbour" and "HARBOUR"
                    // also clear the end state.
                    loadCase.EndState.Value = item.condition.ToLower().Contains("harbour") ? string.Empty : item.edw_name;
                    loadCase.Draft.Value = item.draught;
                    loadCase.Gm.Value = item.gm;
                    loadCase.Kr.Value = item.kr;
                    loadCase.HvSLC = new HvSLCBendingMoment();
                    loadCase.HvSLC.GlobalHullGirderBMAdj.Value = item.swbm_adj;
                    // The literal text "NULL" from the source becomes an empty sign.
                    loadCase.HvSLC.GlobalHullGirderBMSign.Value = item.swbm_sign == "NULL" ? "" : item.swbm_sign;
                    // The fraction is scaled to a percentage and made positive, e.g. swbm_cbmlc
                    // -0.85 gives -85 and then 85.
                    loadCase.HvSLC.GlobalHullGirderBMPercentage.Value = item.swbm_cbmlc * 100;
                    if (loadCase.HvSLC.GlobalHullGirderBMPercentage.Value < 0)
                    {
                        loadCase.HvSLC.GlobalHullGirderBMPercentage.Value = -loadCase.HvSLC.GlobalHullGirderBMPercentage.Value;
                    }
                    // With adjustment "N", a user-defined case or a 0 percentage is set to -1. For
                    // example, 85 on a case that is not user-defined stays 85, while 0 becomes -1.
                    if (loadCase.HvSLC.GlobalHullGirderBMAdj.Value.Equals("N"))
                    {
                        if (loadCase.IsUserDefined || loadCase.HvSLC.GlobalHullGirderBMPercentage.Value.Equals(0.0))
                        {
                            loadCase.HvSLC.GlobalHullGirderBMPercentage.Value = -1;
                        }
                    }

                    loadCase.HvSLCShearForce = new HvSLCShearForce();
                    loadCase.HvSLCShearForce.GlobalHullGirderSFAdj.Value = item.swsf_adj;
                    // Shear force follows the same rule as bending moment: scale by 100, take the
                    // absolute value, then set -1 for adjustment "N" when the case is user-defined
                    // or the value is zero.
                    loadCase.HvSLCShearForce.GlobalHullGirderSFPercentage.Value = item.swsf_csflc * 100;
                    if (loadCase.HvSLCShearForce.GlobalHullGirderSFPercentage.Value < 0)
                    {
                        loadCase.HvSLCShearForce.GlobalHullGirderSFPercentage.Value = -loadCase.HvSLCShearForce.GlobalHullGirderSFPercentage.Value;
                    }
                    if (loadCase.HvSLCShearForce.GlobalHullGirderSFAdj.Value.Equals("N"))
                    {
                        if (loadCase.IsUserDefined || loadCase.HvSLCShearForce.GlobalHullGirderSFPercentage.Value.Equals(0.0))
                        {
                            loadCase.HvSLCShearForce.GlobalHullGirderSFPercentage.Value = -1;
                        }
                    }

                    loadCase.HvSLCShearForce.CFLC.Value = item.max_cflc;
                    // The text "NA" becomes an empty location.
                    loadCase.HvSLCShearForce.GlobalHullGirderSFLocation.Value = item.swsf_location == "NA" ? "" : item.swsf_location;
                    // Every case that is added starts selected.
                    loadCase.IsSelected = true;
                    loadCaseCollection.Add(loadCase);
                }
            }

            // A preliminary run fills only PrependLoadCases and returns, leaving AllLoadCases
            // unchanged. Any other analysis name fills AllLoadCases.
            if (Analysis == LDCSAnalysisType.PRELIMINARY.ToString())
            {
                ObjectInstance.PrependLoadCases = loadCaseCollection;
                return;
            }

            ObjectInstance.AllLoadCases = loadCaseCollection;
        }

        /// <summary>
        /// Calculate the Load Case Control
        /// </summary>
        private void CalculateLoadCaseControl()
        {
            try
            {
                // LDP runs before PDA. An exception in LDP skips PDA, and the exception is logged
                // rather than rethrown.
                CalculateHvSLCLoadcase(AnalysisType.LDP);
                CalculateHvSLCLoadcase(AnalysisType.PDA);
            }
            catch (Exception ex)
            {
                ExceptionManager.LogAndPublish("Error : Batch Re-run Calculate Load Case Control - " + ex.Message, EnumCategory.ERROR, EnumPriority.HIGH);
            }
        }

        /// <summary>
        /// Get active fe model name with path
        /// </summary>
        private string GetActiveFEModelNameWithPath()
        {
            return MODGUIFunctions.GET_WHOLE_FILE_PATH(DataSingletonProcessor.Instance());
        }

        /// <summary>
        /// Apply Boundary Conditions
        /// </summary>
        private void ApplyBoundaryConsditions()
        {
            try
            {
                // The command is pipe-delimited, with a trailing pipe after each frame number. For
                // example, aft frames 12 and 14 give
                // "csrs_global_constraints.write_section|12|14|".
                System.Text.StringBuilder XCommand = new System.Text.StringBuilder();

                XCommand.Append("csrs_global_constraints.write_section|");
                XCommand.Append(BoundaryConditionsData.BoundaryConditions.AftFrameNo.Value.ToString() + "|");
                XCommand.Append(BoundaryConditionsData.BoundaryConditions_New.AftFrameNo.Value.ToString() + "|");

                m_SocketServices.Send(XCommand.ToString());
                // WaitOne has no timeout, so this thread blocks until the handle is signaled.
                _HoldTillPatranCallExecute.WaitOne();
            }
            catch (Exception ex)
            {
                ExceptionManager.LogAndPublish("Error : Batch Re-run Boundary Conditions " + ex.Message, EnumCategory.ERROR, EnumPriority.HIGH);
            }
        }

        /// <summary>
        /// Refresh the Input Type of the Boundary Conditions
        /// </summary>
        private void RefreshInputType()
        {
            // The current and new boundary conditions are each checked against their own reset
            // state.
            SetInputType(BoundaryConditionsData.BoundaryConditions, BoundaryConditionsResetState);
            SetInputType(BoundaryConditionsData.BoundaryConditions_New, BoundaryConditionsNewResetState);
        }

        /// <summary>
        /// Set the Input Type (HS or Explicit)
        /// </summary>
        private void SetInputType(BoundaryConstraints bc, BoundaryConditionsState resetState)
        {
            if (resetState != null)
            {
                // A value equal to its reset state counts as HS, any other as explicit input. A
                // null reset state leaves every input type as it was.
                bc.AftFrameNo.InputType = bc.AftFrameNo.Value.Equals(resetState.AftFrameNo) ? EnumInputType.HS : EnumInputType.EXPLICIT;
                bc.FwdFrameNo.InputType = bc.FwdFrameNo.Value.Equals(resetState.FwdFrameNo) ? EnumInputType.HS : EnumInputType.EXPLICIT;

                // Doubles are compared after rounding to 6 decimals, so 1.0000001 against 1.0
                // counts as HS. Frame numbers above are compared exactly.
                bc.HShearVals.InputType = Math.Round(bc.HShearVals.Value, 6).Equals(Math.Round(resetState.HShearVals, 6)) ? EnumInputType.HS : EnumInputType.EXPLICIT;
                bc.MytN.InputType = Math.Round(bc.MytN.Value, 6).Equals(Math.Round(resetState.MytN, 6)) ? EnumInputType.HS : EnumInputType.EXPLICIT;

                bc.VerticalWTForce.InputType = Math.Round(bc.VerticalWTForce.Value, 6).Equals(Math.Round(resetState.VerticalWTForce, 6)) ? EnumInputType.HS : EnumInputType.EXPLICIT;
            }
        }

        /// <summary>
        /// Resets the Load the Initial AFT Values.
        /// </summary>
        /// <param name="bc">The bc.</param>
        private void ResetLoadTheInitialAFTValues(BoundaryConstraints bc)
        {
            // Frame numbers of all web frames at the structure document's web frame locations.
            IEnumerable<int> newWebFrames = DataModelFunctions.GetFrameList(AppManager.StructureDocument.WebFrameLocation, FrameType.WEB).Select(f => f.FrameNumber.Value);
            // The aft frame is the first entry of FrameNumbers that is also a web frame. First
            // throws InvalidOperationException when none match.
            int aftFrmNo = DataSingletonProcessor.Instance().FrameNumbers.First(hx => newWebFrames.Contains(hx));

            // Picks the first frame property whose FramePosition equals its StructureLocation to 5
            // decimals, or null when none does.
            var sectionProperty = PHM.FramePropertyDataCollection.Where(fpm => Math.Round(fpm.FramePosition, 5) == Math.Round(fpm.StructureLocation, 5)).FirstOrDefault();

            if (sectionProperty != null)
            {
                // Frame numbers always go to BoundaryConditionsData.BoundaryConditions, while the
                // forces go to the passed bc. The forward frame is KeyInFrame, or 0 when it has no
                // value.
                BoundaryConditionsData.BoundaryConditions.FwdFrameNo.Value = KeyInFrame.HasValue ? KeyInFrame.Value : 0;
                bc.VShear.Value = sectionProperty.NADhorizontalVShearForCompoundLoad.Value;
                bc.HShearVals.NullableValue = sectionProperty.NADhorizontalHShearForCompoundLoad.Value;
                // The torsion shear is scaled by 0.04, e.g. 50 gives 2.0. The coefficient of
                // fineness is scaled by 0.0125 on the next line.
                bc.MytN.Value = sectionProperty.NADhorizontalTShearForCompoundLoad.Value * 0.04;
                bc.VerticalWTForce.Value = sectionProperty.NADcoefficientOfFineness.Value * 0.0125;
                BoundaryConditionsData.BoundaryConditions.AftFrameNo.Value = aftFrmNo;
            }
            else
            {
                // With no matching property, the forces are zeroed and HShearVals is cleared to
                // null. The frame numbers are set the same way as in the matched branch.
                bc.VShear.Value = 0.0;
                bc.HShearVals.NullableValue = null;
                bc.MytN.Value = 0.0;
                bc.VerticalWTForce.Value = 0.0;
                BoundaryConditionsData.BoundaryConditions.AftFrameNo.Value = aftFrmNo;
                BoundaryConditionsData.BoundaryConditions.FwdFrameNo.Value = KeyInFrame.HasValue ? KeyInFrame.Value : 0;
            }

            // Runs after either branch, so it sees the reset values.
            LoadTheInitialAFTValues();
        }
    }
        #endregion
}
