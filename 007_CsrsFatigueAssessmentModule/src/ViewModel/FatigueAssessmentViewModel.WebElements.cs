/*
 * Takes a pipe-delimited socket message listing picked elements for a fatigue hot-spot assessment
 * and turns it into the element selection held on ManagedFTGSRP. AssignWebElements rebuilds the
 * selection lists and requires exactly four valid elements. It recalculates the ELG1 KC value
 * while keeping an earlier non-zero one, then runs the stress read-out command. After that it
 * either sends an auto-pick request back over the socket, or confirms the picked elements,
 * validates them and refreshes the grid and proceed status. SRPGUIErrorMessages turns a failed
 * validation status into an error dialog and a false result.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {

        #region "Socket interfaces Handling"

        /// <summary>
        /// Expects fields separated by '|', with element entries from the fifth field on, each a
        /// comma-separated item whose first part is the element number. A message with no such
        /// entry leaves all state unchanged.
        /// </summary>
        private void AssignWebElements(string strMessage)
        {

            string[] inputvalues = strMessage.Split('|');
            // Index 3 is read from the raw split; empty fields are removed only afterwards, so the
            // Skip(4) below counts non-empty fields only.
            int intNumOfElements = Convert.ToInt32(inputvalues[3]);
            //remove empty entries if any
            inputvalues = inputvalues.Where(hv => hv.Length > 0).ToArray();

            if (inputvalues.Length > 4 && !string.IsNullOrEmpty(inputvalues[4]))
            {
                // All five lists are emptied before refilling, so iTempCount, which starts at
                // zero, always indexes the element just added to each list.
                this.ManagedFTGSRP.SelectedSRPCoordinates.Clear();
                this.ManagedFTGSRP.SelectedSRPCoordinates0.Clear();
                this.ManagedFTGSRP.lstElementAndNodesInELG1AndELG2.Clear();
                this.ManagedFTGSRP.lstSelectedRSEM.Clear();
                this.ManagedFTGSRP.lstSelectedElementsForIGU.Clear();

                int iTempCount = 0;
                foreach (string item in inputvalues.Skip(4))
                {
                    string[] splititem = item.Split(',');
                    int iElemNumber = 0;
                    // TryParse leaves 0 for a non-numeric number, so entries such as 'x,...' are
                    // skipped along with zero and negative numbers.
                    int.TryParse(splititem[0], out iElemNumber);
                    //1. fair amount of unwanted elements from IGU,
                    //so in the IGU app, datatable is checked against 0, then element number 0 also sent, it should be controlled in HCM
                    //2. NDC does not have validation of 4 elements from 4 quadrants, so such validation should happen in HCM
                    if (iElemNumber > 0)
                    {
                        // The same instance goes into both lists, so setting ElementID through
                        // lstSelectedElementsForIGU also sets it in
                        // lstElementAndNodesInELG1AndELG2; SelectedSRPCoordinates0 gets its own
                        // instance.
                        FatigueElement elem0 = new FatigueElement();
                        this.ManagedFTGSRP.lstElementAndNodesInELG1AndELG2.Add(elem0);
                        this.ManagedFTGSRP.lstSelectedElementsForIGU.Add(elem0);

                        FatigueElement elem = new FatigueElement();
                        this.ManagedFTGSRP.SelectedSRPCoordinates0.Add(elem);

                        this.ManagedFTGSRP.SelectedSRPCoordinates0[iTempCount].ElementID.Value = Convert.ToInt32(splititem[0]);
                        this.ManagedFTGSRP.lstSelectedElementsForIGU[iTempCount].ElementID.Value = Convert.ToInt32(splititem[0]);

                        iTempCount++;
                    }
                }

                // Only exactly four valid elements go on to SetResult. SelectedSRPCoordinates was
                // emptied above, so three or five received elements end in the manual-selection
                // prompt, and the method returns before any calculation.
                if (this.ManagedFTGSRP.SelectedSRPCoordinates0.Count == 4)
                {
                    SetResult(this.ManagedFTGSRP, this.ManagedFTGSRP.SelectedSRPCoordinates0);
                }
                else if (this.ManagedFTGSRP.SelectedSRPCoordinates.Count != 4)
                {
                    this.ManagedFTGSRP.SelectedSRPCoordinates.Clear();

                    this.IsSIGElementSelected = 4;
                    this.ResetElementResults();

                    m_dialogService.Show("Fatigue Assessment", "User should select four elements in stress interpolation grid manually!",
                               MessageBoxButton.OK, MessageBoxImage.Information, null);
                    return;
                }

                bool bIsCPStatusRed = false;

                // The builder holds only the command name until the auto-pick branch appends its
                // fields; the braces below just form a scope.
                StringBuilder sbuilder = new StringBuilder("csrs_fatassess.auto_pick_elements");
                {
                    // FTGELG1KC is saved before recalculation. A missing value marks the case for
                    // auto-picking, and a changed non-zero earlier value is put back. For example,
                    // saved 1.2 and recalculated 1.5 gives 1.2, while saved 0.0 or null keeps 1.5.
                    if (Convert.ToInt32(this.ManagedFTGSRP.SelectedSRPCoordinates[0].ElementID) > 0)
                    {
                        double? ftgElg1Kc = this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC;
                        if (!this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC.HasValue)
                            bIsCPStatusRed = true;
                        this.CalculateELG1KCAndFTGELG2KCDatas();
                        if (ftgElg1Kc != this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC && ftgElg1Kc.HasValue)
                        {
                            if (!(ftgElg1Kc.GetValueOrDefault() == 0.0 & ftgElg1Kc.HasValue))
                                this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC = ftgElg1Kc;
                        }
                    }

                    ManagedFTGStressReadOut cmdStressReadOut = new ManagedFTGStressReadOut();
                    cmdStressReadOut.FTGData(this.ManagedFTGSRP);
                    // A zero return from Execute is taken as success; only then are results copied
                    // back into ManagedFTGSRP.
                    if (cmdStressReadOut.Execute() == 0)
                    {
                        cmdStressReadOut.GetResult(this.ManagedFTGSRP);
                    }

                    // With no KC value before recalculation, the geometry is sent back as an
                    // auto_pick_elements request and processing stops, e.g.
                    // 'csrs_fatassess.auto_pick_elements|Wb_Stf_CrfJnt_Web|offset|depth|hoffset|kc|cx|cy|rx|ry|'.
                    // A null KC is written as an empty field by AppendFormat.
                    if (bIsCPStatusRed)
                    {
                        sbuilder.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Web");
                        sbuilder.AppendFormat("{0}|", Convert.ToInt32(this.ManagedFTGSRP.RepairOffSet));
                        sbuilder.AppendFormat("{0}|", Convert.ToInt32(this.ManagedFTGSRP.RepairDepth));
                        sbuilder.AppendFormat("{0}|", Convert.ToInt32(this.ManagedFTGSRP.HorizationalOffSet));
                        sbuilder.AppendFormat("{0}|", this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC);
                        sbuilder.AppendFormat("{0}|", Convert.ToDouble(this.ManagedFTGSRP.CNDElementCenterXCoordinate));
                        sbuilder.AppendFormat("{0}|", Convert.ToDouble(this.ManagedFTGSRP.CNDElementCenterYCoordinate));
                        sbuilder.AppendFormat("{0}|", Convert.ToDouble(this.ManagedFTGSRP.RSEMRingEleCenterXCoordinate));
                        sbuilder.AppendFormat("{0}|", Convert.ToDouble(this.ManagedFTGSRP.RSEMRingEleCenterYCoordinate));
                        this.m_socketService.SendMessage(sbuilder.ToString());
                        return;
                    }

                    // Keeps the first iValidElementCount entries and drops the rest, counting down
                    // so removals don't shift indices still to visit. For example, six entries
                    // with four non-zero IDs removes indices 5 and then 4.
                    int iValidElementCount = this.ManagedFTGSRP.lstElementAndNodesInELG1AndELG2.Where(n => Convert.ToInt32(n.ElementID) != 0).Count();
                    if (iValidElementCount > 0)
                    {
                        for (int iIndex = this.ManagedFTGSRP.lstElementAndNodesInELG1AndELG2.Count - 1; iIndex >= iValidElementCount; iIndex--)
                        {
                            this.ManagedFTGSRP.lstElementAndNodesInELG1AndELG2.RemoveAt(iIndex);
                        }
                        this.IsSIGElementSelected = this.ManagedFTGSRP.lstElementAndNodesInELG1AndELG2.Count;

                        // Same save-and-restore of FTGELG1KC as above, now after UpdateELGDatas
                        // has refreshed the ELG data.
                        if (Convert.ToInt32(this.ManagedFTGSRP.SelectedSRPCoordinates[0].ElementID) > 0)
                        {
                            double? savedElg1Kc = this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC;
                            this.UpdateELGDatas();
                            this.CalculateELG1KCAndFTGELG2KCDatas();
                            if (savedElg1Kc != this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC && savedElg1Kc.HasValue)
                            {
                                if (!(savedElg1Kc.GetValueOrDefault() == 0.0 & savedElg1Kc.HasValue))
                                    this.ManagedFTGSRP.ManagedELG1KC.FTGELG1KC = savedElg1Kc;
                            }
                        }

                        // The clear message is sent first. The second message lists NoOfElements
                        // and then each selected ID as an integer, e.g.
                        // 'csrs_fatassess.done_picking_elements|4|101|102|103|104|'.
                        this.m_socketService.SendMessage("csrs_fatassess.clear_all_prev_sel|");

                        var selectelem = new StringBuilder("csrs_fatassess.done_picking_elements|");
                        selectelem.Append(this.ManagedFTGSRP.NoOfElements + "|");
                        string strelems = string.Join("|", this.ManagedFTGSRP.SelectedSRPCoordinates.Select(x => Convert.ToInt32(x.ElementID)));
                        selectelem.Append(strelems + "|");
                        this.m_socketService.SendMessage(selectelem.ToString());

                        this.UpdateSelectedCoordinates(this.ManagedFTGSRP);

                        // The read-out runs again on the updated coordinates, reusing the same
                        // command object with fresh input from FTGData, before validation.
                        cmdStressReadOut.FTGData(this.ManagedFTGSRP);
                        if (cmdStressReadOut.Execute() == 0)
                        {
                            cmdStressReadOut.GetResult(this.ManagedFTGSRP);
                        }
                        cmdStressReadOut.FTGDataForValidate(this.ManagedFTGSRP);
                        // Only a zero Validate result refreshes the plot, grid and proceed status;
                        // a non-zero result leaves the method without them. Plotting also needs
                        // exactly four coordinates.
                        if (cmdStressReadOut.Validate(this.ManagedFTGSRP) == 0)
                        {
                            cmdStressReadOut.GetValidationResults(this.ManagedFTGSRP);
                            if (this.ManagedFTGSRP.SelectedSRPCoordinates.Count == 4)
                            {
                                this.PlotSRPCoordinates();
                            }
                            this.RefreshGridData();
                            this.UpdateProceedStatus();
                            return;
                        }
                    }
                    else
                    {
                        // Reached when no element in lstElementAndNodesInELG1AndELG2 has a
                        // non-zero ID.
                        this.ResetElementResults();
                    }
                }
            }
        }

        #endregion

        /// <summary>
        /// Checks IsProceedGreen against five SRPStatus values in turn, compared as the enum's
        /// integer value. It shows the matching error dialog and returns false. Any other value
        /// returns true without a dialog.
        /// </summary>
        private bool SRPGUIErrorMessages()
        {
            //CSRSPLATINUM-863
            if (this.ManagedFTGSRP.IsProceedGreen == Convert.ToInt32(FatigueHotSpotDefinition.SRPStatus.InvalidElemCount))
            {
                m_dialogService.Show("Fatigue Assessment", "Please select valid no. of elements from Stress Interpolation grid !",
                                MessageBoxButton.OK, MessageBoxImage.Error, null);

                return false;
            }
            if (this.ManagedFTGSRP.IsProceedGreen == Convert.ToInt32(FatigueHotSpotDefinition.SRPStatus.InvalidElement))
            {
                m_dialogService.Show("Fatigue Assessment", "Please select valid elements from Stress Interpolation grid !",
                               MessageBoxButton.OK, MessageBoxImage.Error, null);

                return false;
            }
            if (this.ManagedFTGSRP.IsProceedGreen == Convert.ToInt32(FatigueHotSpotDefinition.SRPStatus.NoElemCenterPolygon))
            {
                m_dialogService.Show("Fatigue Assessment", "Please select valid elements from Stress Interpolation grid as Element centers are on Same Line. No Element Center Polygon formed !",
                               MessageBoxButton.OK, MessageBoxImage.Error, null);
                return false;
            }
            if (this.ManagedFTGSRP.IsProceedGreen == Convert.ToInt32(FatigueHotSpotDefinition.SRPStatus.SRPInvalidTolerance))
            {
                m_dialogService.Show("Fatigue Assessment", "Please select valid elements from Stress Interpolation grid as SRP does not lie in the Element Center Polygon with tolerance 0.3 !",
                               MessageBoxButton.OK, MessageBoxImage.Error, null);

                return false;
            }
            //CSRSPLATINUM-893
            if (this.ManagedFTGSRP.IsProceedGreen == Convert.ToInt32(FatigueHotSpotDefinition.SRPStatus.SRPOutofPolygon))
            {
                m_dialogService.Show("Fatigue Assessment", "Please select valid elements from Stress Interpolation grid as SRP falls out of 4 Element Center Polygon !",
                               MessageBoxButton.OK, MessageBoxImage.Error, null);
                return false;
            }

            return true;
        }
    }
}
