/*
 * Builds and runs the load-integration steps of a batch re-run. A pipe-delimited command
 * describing the boundary conditions and active frame positions is sent through m_SocketServices,
 * and the caller then blocks on _HoldTillPatranCallExecute. Another step resets
 * boundary-constraint loads from the properties of the last non-AFWD web frame and moves the aft
 * terminal to that frame. Further steps copy tank geometry into volume data, mark hull girder
 * targets as selected, and fill target definitions through a data-access object. The last step
 * runs a managed load-integration command configured from app settings and returns its result
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Unity;
using TORNENO.RuleEngineWrapper;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Stage2.Common.ViewInterfaces;
using System.Windows;
using System.Configuration;

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// BatchReRunViewModel class have the viewmodel logic for the BatchRerun module
    /// </summary>
    public partial class BatchReRunViewModel : BaseViewModel
    {
        ///<summary>
        /// This function constructs the PATRAN equivalent code for the Boundary Conditions in the currently loaded study file.
        ///</summary>
        private void CallPatranConstructforBoundaryConditions()
        {

            // FirstOrDefault leaves BoundaryConditionsDataModel null when no boundary conditions
            // match the study's tank diagram id.
            this.BoundaryConditionsDataModel = CurrentStudy.StudyBoundaryConditions.Where(x => x.TankDefinitionId == CurrentStudy.StudyTankDiagramId.Value).FirstOrDefault();
            double SDFPL = CurrentStudy.SDFPenalty.Value;
            StringBuilder boundaryConstraintsString = new StringBuilder();
            // Fields are appended in a fixed order: command name, the constant 5, aft terminal
            // frame, fore terminal frame, last non-AFWD frame, SDF penalty, non-AFWD frame count,
            // then frame/position pairs. For example, aft 10, fore 200, last 180, penalty 1.5 and
            // count 3 give "csrs_global_constraints.construct|5|10|200|180|1.5|3|" followed by the
            // pairs.
            boundaryConstraintsString.Append("csrs_global_constraints.construct|");
            boundaryConstraintsString.Append(5.ToString() + "|");
            boundaryConstraintsString.Append(StudyTankDiagram.AftTerminal.FrameNumber.Value.ToString() + "|");
            boundaryConstraintsString.Append(StudyTankDiagram.ForeTerminal.FrameNumber.Value.ToString() + "|");
            // Last() throws InvalidOperationException if NonAFWDFrameNumbers is empty.
            boundaryConstraintsString.Append(CurrentStudy.NonAFWDFrameNumbers.Last().ToString() + "|");
            boundaryConstraintsString.Append(SDFPL.ToString() + "|");
            boundaryConstraintsString.Append(CurrentStudy.NonAFWDFrameNumbers.Count.ToString() + "|" + GetActiveFrameDataForPatran());
            m_SocketServices.SendMessage(boundaryConstraintsString.ToString());
            // WaitOne has no timeout, so this method does not return until the handle is signaled.
            _HoldTillPatranCallExecute.WaitOne();
        }


        /// <summary>
        /// This method get the active frame location data
        /// </summary>
        private string GetActiveFrameDataForPatran()
        {
            List<int> activeFramenumbers = CurrentStudy.NonAFWDFrameNumbers;
            StringBuilder activeFrameDataforPatran = new StringBuilder();
            // Pairs come out in the order of StudyFrameLocations, not the order of
            // NonAFWDFrameNumbers, and frames missing from that list are skipped.
            foreach (FrameLocation frmDataModel in CurrentStudy.StudyFrameLocations.ToList())
            {
                if (activeFramenumbers.Contains(frmDataModel.FrameNumber.Value))
                {
                    // Each pair ends with its own "|". Frame 12 at position 34.56789 becomes "12
                    // ,34.568|", so the whole string ends with a separator.
                    activeFrameDataforPatran.AppendFormat("{0} ,{1}", frmDataModel.FrameNumber.Value,
                        Math.Round(frmDataModel.FramePosition, 3).ToString() + "|");
                }
            }

            return activeFrameDataforPatran.ToString();
        }

        /// <summary>
        /// Function which sets loadTheinitial FWD Values for the NON AFWD frames and sets the Load, OneThanLoad, TwoThanLoadN values
        /// of the given BoundaryConstraints object.
        /// </summary>
        /// <param name="bc"> Existing BoundaryConstraints object to set Loads</param>
        private void ResetLoadTheInitialFWDValues(BoundaryConstraints bc)
        {
            IEnumerable<int> newWebFrames = CurrentStudy.StudyWebFrames.GetFrames(FrameType.WEB).Select(f => f.FrameNumber.Value);
            // This takes the last non-AFWD frame that is also a WEB frame, and Last throws if no
            // frame qualifies.
            int AFWDFrmNo = CurrentStudy.NonAFWDFrameNumbers.Last(frameNo => newWebFrames.Contains(frameNo));

            // A null result means no loading properties exist for that frame, and the zero/null
            // fallback branch is used.
            FramePropertyDataModel frmPrpDataNonAFWD = LoadingFrameProperties.Where(x => x.FrameLocation.FrameNumber.Value == AFWDFrmNo
              ).FirstOrDefault();
            if (frmPrpDataNonAFWD != null)
            {
                // Both branches set the aft terminal shear force to NonAFWDSheerForceMaximum, or
                // to 0 when it has no value.
                StudyTankDiagram.AftTerminal.ShearForce.Value = NonAFWDSheerForceMaximum.HasValue ? NonAFWDSheerForceMaximum.Value : 0;
                bc.LoadValue.Value = (frmPrpDataNonAFWD.SHFHOG.Value);
                bc.OneThanLoadValue.Value = (frmPrpDataNonAFWD.SHFHOGN.Value);
                // These are scaled copies: SHFSAG 500 gives 20, and below, BM 800 gives 10.
                bc.TwoThanLoadNegValue.Value = (frmPrpDataNonAFWD.SHFSAG.Value * 0.04);
                bc.ThreeThanLoad.Value = (frmPrpDataNonAFWD.BM.Value * 0.0125);
                StudyTankDiagram.AftTerminal.FrameNumber.Value = AFWDFrmNo;
            }
            else
            {
                bc.LoadValue.Value = (0);
                StudyTankDiagram.AftTerminal.ShearForce.Value = NonAFWDSheerForceMaximum.HasValue ? NonAFWDSheerForceMaximum.Value : 0;
                // OneThanLoadValue is cleared to null here, while the other loads are set to 0.
                bc.OneThanLoadValue.Value = (null);
                bc.TwoThanLoadNegValue.Value = (0);
                bc.ThreeThanLoad.Value = (0);
                // Both branches move the aft terminal to the chosen frame, whether or not
                // properties were found.
                StudyTankDiagram.AftTerminal.FrameNumber.Value = AFWDFrmNo;
            }

            // The refresh runs only after every load and the terminal frame have been updated.
            RefreshBoundaryConstraints();
        }

        /// <summary>
        /// This method set the Tank volume
        /// </summary>
        private void SetTankVolumeDataFromTankDetection(TankVolumeData tvData, TankDefinition tank)
        {
            // Every field is copied through .Value from the tank definition, with no conversion.
            tvData.Volume.Value = tank.Volume.Value;
            tvData.VCG.Value = tank.VCG.Value;
            tvData.LCG.Value = tank.LCG.Value;
            tvData.TCG.Value = tank.TCG.Value;
            tvData.FSMoment.Value = tank.FSMoment.Value;
            tvData.ForeEndStartFrame.Value = tank.ForeEndStartFrame.Value;
            tvData.ForeEndEndFrame.Value = tank.ForeEndEndFrame.Value;
            tvData.AftEndStartFrame.Value = tank.AftEndStartFrame.Value;
            tvData.AftEndEndFrame.Value = tank.AftEndEndFrame.Value;
            tvData.FrameForeEnd1Pos.Value = tank.FrameForeEnd1Pos.Value;
            tvData.FrameForeEnd2Pos.Value = tank.FrameForeEnd2Pos.Value;
            tvData.FrameAftEnd1Pos.Value = tank.FrameAftEnd1Pos.Value;
            tvData.FrameAftEnd2Pos.Value = tank.FrameAftEnd2Pos.Value;
            tvData.XAFT.Value = tank.XAFT.Value;
            tvData.XFOR.Value = tank.XFOR.Value;
        }

        /// <summary>
        /// This function initializes the grid data
        /// </summary>
        private void InitializeGridData()
        {
            // The guard tests TGTDataList, while the loop and assignment use DefaultTGTDataList.
            // Nothing changes when TGTDataList is null or has no targets.
            if (this.TGTDataList != null && this.TGTDataList.hullGirderTargets != null && this.TGTDataList.hullGirderTargets.Count > 0)
            {
                foreach (HullGirderTarget t in DefaultTGTDataList.hullGirderTargets)
                {
                    t.IsSelectedDropDown = true;
                }

                this.HullGirderTargets = DefaultTGTDataList.hullGirderTargets;
            }
        }

        /// <summary>
        /// This function gets the HDF% data
        /// </summary>
        private void GetHDF5Data()
        {
            TORNENO.RuleEngineWrapper.DAC.DataAccess dataAccess = new TORNENO.RuleEngineWrapper.DAC.DataAccess();
            // The target database is opened once for all targets and closed after the loop.
            dataAccess.openTgtDB();

            foreach (RuleEngineHGT tgt in m_TGTData)
            {
                // The study case id is set on each target before getTgtDef is called for it.
                tgt.StudyCaseId = this.StudyCaseId;
                dataAccess.getTgtDef(tgt);
            }
            dataAccess.closeTgtDB();
        }

        /// <summary>
        /// This method calculate the Load Integration
        /// </summary>
        private int CalculateLoadIntegration()
        {
            MgLoadIntegration managedLICmd = new MgLoadIntegration();

            // These defaults stay in effect when a key is absent: -1 for the log id and 0 for the
            // others. A present but non-numeric value makes int.Parse throw FormatException.
            int lcsValueForLog = -1;
            int lcsStartFrame = 0;
            int lcsEndFrame = 0;
            int maxStationsPerFrame = 0;
            int LIWithLsfWidth = 0;

            if (ConfigurationManager.AppSettings["LCSID_LOG"] != null)
            {
                lcsValueForLog = int.Parse(ConfigurationManager.AppSettings["LCSID_LOG"]);
            }
            if (ConfigurationManager.AppSettings["LCS_Start_Frm"] != null)
            {
                lcsStartFrame = int.Parse(ConfigurationManager.AppSettings["LCS_Start_Frm"]);
            }
            if (ConfigurationManager.AppSettings["LCS_End_Frm"] != null)
            {
                lcsEndFrame = int.Parse(ConfigurationManager.AppSettings["LCS_End_Frm"]);
            }
            if (ConfigurationManager.AppSettings["Max_Stations_Per_Frm"] != null)
            {
                maxStationsPerFrame = int.Parse(ConfigurationManager.AppSettings["Max_Stations_Per_Frm"]);
            }
            if (ConfigurationManager.AppSettings["LI_With_LSF_Width"] != null)
            {
                LIWithLsfWidth = int.Parse(ConfigurationManager.AppSettings["LI_With_LSF_Width"]);
            }

            var centerLineStationsForLCSPrinting = new List<int>();
            int loadIntegrationReturn;

            if (ConfigurationManager.AppSettings["CM_ST_LIST"] != null)
            {
                // Entries that do not parse as integers are dropped silently, so "3, 7,x" yields
                // [3, 7].
                string[] centerLineStations = ConfigurationManager.AppSettings["CM_ST_LIST"].Split(',');
                for (int i = 0; i < centerLineStations.Count(); i++)
                {
                    int val;
                    bool isSuccess = int.TryParse(centerLineStations[i], out val);
                    if (isSuccess)
                    {
                        centerLineStationsForLCSPrinting.Add(val);
                    }
                }
            }

            // Logging parameters are set before Execute so that the run uses them.
            managedLICmd.SetLoggingParams(lcsValueForLog, lcsStartFrame, lcsEndFrame, maxStationsPerFrame, centerLineStationsForLCSPrinting, LIWithLsfWidth);
            loadIntegrationReturn = managedLICmd.Execute();
            // Any non-zero code is treated as failure. The message box is shown through the
            // application dispatcher, and Invoke waits until it is dismissed.
            if (loadIntegrationReturn != 0)
            {
                Application.Current.Dispatcher.Invoke(() =>
                    MessageBox.Show("Load Integration Failed to get a results!")
            );
            }
            // The command is disposed before the raw result code is returned to the caller.
            managedLICmd.Dispose();
            return loadIntegrationReturn;
        }
    }
}
