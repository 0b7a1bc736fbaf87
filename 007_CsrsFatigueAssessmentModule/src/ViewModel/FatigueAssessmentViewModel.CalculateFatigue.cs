/*
 * Runs the fatigue-life calculation for the selected hotspot after a chain of input checks. It
 * also records a joint-type error, appends timestamped lines to a log file and writes one parsed
 * parameter row into an Excel worksheet. The calculation handler checks, in turn, element
 * acceptance, rule-engine results, structure-detail location and element numbers; each failure
 * shows a message and stops. It then registers ReH and thickness errors in the shared validation
 * manager. CalculateFatigueLife is handed to a progress bar only when load cases exist and no life
 * flag is returned, while the worksheet writer picks source columns according to the typeweb and
 * typeflange fields.
 */
using System;
using System.Runtime.Remoting.Messaging;
using System.Timers;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.ViewInterfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.DataModel.Entities.Enums;
using System.IO;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using System.Diagnostics;
using System.Windows.Controls;
using Csrs.Common.CommonEntities;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Fatigue Assessment

        /// <summary>
        /// Executes when ever user click on Calculate fatigue
        /// Presents Fatigue  calculation results
        /// </summary>
        /// <param name="param"></param>
        private void OnCaluculateFatigue(object param)
        {
            // Errors left by an earlier run are cleared first so they cannot block this one;
            // SetContent is then switched on and is reset to false on the exits past the load-case
            // check.
            this.ClearCalculateLifeValidations();
            SetContent(this, true);

            // The hotspot and joint type are stored as strings from the current gauge type before
            // any check, so they are refreshed even when the calculation is later refused.
            hotsptlc = UserData.GetHotSpotFromStressGT2(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType).ToString();
            Jointtype = UserData.GetJointType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType).ToString();
            // The evaluation-method handler runs with the same parameter before the selection
            // check, so it also runs when no hotspot is selected.
            OnEvaluationMethodSwitched(param);
            // "Add New" counts as no selection: it and null both fall to the message at the end.
            if (this.SelectedFatigueItem != null && !this.SelectedFatigueItem.Equals("Add New"))
            {
                // A true result from IsAcceptedDataTable stops the run with the not-accepted
                // message.
                if (IsAcceptedDataTable(this))
                {
                    m_dialogService.ShowMessageBox("Fatigue Assessment", "Cannot proceed with Calculation as user has not accepted the elements !", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }

                // Only cruciform-web details go through the rule engine: data is handed over and
                // validated, and the results are read back and checked only when Validate returns
                // 0; any other return value lets the run continue.
                if (GetCrossSectionType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType) ==
                    (int)CrossSectionType.CruciformWeb)
                {
                    var ruleEngineCmd = new ManagedFTGStressReadOut();

                    ruleEngineCmd.FTGDataForValidate(this);

                    if (ruleEngineCmd.Validate(this) == 0)
                    {
                        ruleEngineCmd.GetValidationResults(this);
                        if (!ValidationPass(this))
                        {
                            return;
                        }
                    }
                }

                // A value of -1 marks a missing structure-detail location, and the run stops with
                // a message naming the selected item.
                var gaugeHotSpot = GetGaugetHotSpotLocation(this);

                if (gaugeHotSpot == -1)
                {
                    m_dialogService.ShowMessageBox("Fatigue Assessment",
                        "Location of structure detail cannot be blank for " + SelectedFatigueItem + " !",
                        MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
                // Free-edge details at the bottom of the web need a fixed number of elements;
                // other free-edge cross sections only need at least one set element.
                if (GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType ==
                    FatigueStructureDetails.FreeEdge &&
                    UserData.GetHotSpotFromStressGT2(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType) ==
                    FatigueHotSpotLocation.BottomOfWeb)
                {
                   // When at least one nEle is set, the count rule below applies; for example nEle
                   // values 5, 7, null and 0 give a count of 2 and pass, while 5, 7 and 9 give 3
                   // and are rejected.
                   if (BindedFatigueElements.Any(p => p.nEle != null))
                    {
                        var countEle = BindedFatigueElements.Count(q => q.nEle != null && q.nEle != 0);
                        // Counts the entries whose nEle is set and non-zero. That count must be exactly 2 or 4,
                        // so any other count is rejected.
                        if (countEle != 2 && countEle != 4)
                        {
                            m_dialogService.ShowMessageBox("Fatigue Assessment", "Allowed number of Elements are 2 or 4.", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                    else
                    {
                        // This branch is reached only when no nEle is set, which includes an empty
                        // collection, since All returns true for it.
                        if (BindedFatigueElements.All(p => p.nEle == null))
                        {
                            m_dialogService.ShowMessageBox("Fatigue Assessment", "Elements cannot be blank and all the elements should be distinct.", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }
                    }
                
                }
                else if (GetCrossSectionType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType) ==
                         (int)CrossSectionType.FreeEdge)
                {
                    // The count of 0 is tested first, so an empty list is refused, and a list with
                    // every nEle null is refused by the second test.
                    if (BindedFatigueElements.Count == 0 || !BindedFatigueElements.Any(p => p.nEle != null))
                    {
                        m_dialogService.ShowMessageBox("Fatigue Assessment", "Elements cannot be blank and all the elements should be distinct!",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                }


                // Both error objects are built before the load-case check and keyed by property
                // name plus the cross-section type number, so the same key is later added to or
                // removed from the validation collection depending on the current values.
                var lngID = CsrsFrameworkHelper.ResolveContainerObject<ILanguage>("ILanguage").GetId();
                var boolReh = CsrsFrameworkHelper.ResolveContainerObject<ICsrsValidationManager>("ICsrsValidationManager").Assign("ReH" + GetCrossSectionType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType).ToString() + "FatigueAssessmentModel", "",
                                "<S>R</S><U FontSize=8>eH</U><S>, N/mm</S><P>2</P> <S> cannot be zero for " + SelectedFatigueItem + " .</S>", "FatigueAssessmentModel",
                                "Fatigue Assessment", true, EnumErrorType.Error, EnumErrorCategory.Error, "", "Fatigue Assessment", "",
                               ((int)LoadCaseUnit.mPa).ToString(), lngID);
                var boolBeamDepthErr = CsrsFrameworkHelper.ResolveContainerObject<ICsrsValidationManager>("ICsrsValidationManager").Assign("BeamDepth" + GetCrossSectionType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType).ToString() + "FatigueAssessmentModel", "",
                                "Thickness cannot be zero for " + SelectedFatigueItem + " .", "FatigueAssessmentModel",
                                "Fatigue Assessment", true, EnumErrorType.Error, EnumErrorCategory.Error, "", "Fatigue Assessment", "",
                                ((int)LoadCaseUnit.mPa).ToString(), lngID);

                // Without any load case the calculation cannot run and the user is told so.
                var valLC = WrapperData.LoadCasesCol;
                if (valLC != null && valLC.Count > 0)
                {
                    SetContent(this, false);

                    // A null life flag is what lets the calculation proceed; any non-null value
                    // ends the run after SetContent(this, false).
                    if (GetCalculateLifeFlag(this, false) == null)
                    {
                        this.SetContent(this, true);

                        // Zero-value checks apply only to TypeB and free-edge cross sections.
                        if (GetCrossSectionType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType) == (int)CrossSectionType.TypeB || GetCrossSectionType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType) == (int)CrossSectionType.FreeEdge)
                        {
                            // A zero ParamSGRADEReh registers the thickness error and a non-zero
                            // value removes it; ParamFGRADEReh does the same for the ReH error
                            // below.
                            if (ParamSGRADEReh == 0)
                            {
                                ValidationManager.ColCsrsValidationError.Add(boolBeamDepthErr);
                            }
                            else
                            {
                                ValidationManager.ForcefullyRemovalFromCollection(boolBeamDepthErr);
                            }
                            if (ParamFGRADEReh == 0)
                            {
                                ValidationManager.ColCsrsValidationError.Add(boolReh);
                            }
                            else
                            {
                                ValidationManager.ForcefullyRemovalFromCollection(boolReh);
                            }

                            // The check scans the whole error collection by substring, so any
                            // error whose property name contains BeamDepth or ReH blocks the
                            // calculation, not just the two added above.
                            if (ValidationManager.ColCsrsValidationError.Any(x => x.strPropertyName.Contains("BeamDepth")) || ValidationManager.ColCsrsValidationError.Any(x => x.strPropertyName.Contains("ReH")))
                            {
                                SetContent(this, false);
                                return;
                            }
                        }

                        // Free-edge bottom-of-web details skip the distinct-element test below,
                        // having already passed the 2-or-4 count earlier.
                        if (GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType ==
                            FatigueStructureDetails.FreeEdge &&
                            UserData.GetHotSpotFromStressGT2(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType) ==
                            FatigueHotSpotLocation.BottomOfWeb)
                        {
                            IProgressbar objStressProressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");

                            objStressProressbar.ShowProgressbar("Calculating Fatigue Life....");

                            // CalculateFatigueLife is handed to the progress bar to run rather
                            // than called directly; SetContent(this, false) follows once that call
                            // returns.
                            objStressProressbar.ProessValue(CalculateFatigueLife, null, null, "");
                            this.SetContent(this, false);
                            return;
                        }

                        // Other details run only for IGC assessments with every nEle set and as
                        // many distinct values as AllowElesForIGC, or for abutment or fillet
                        // welds; for example, if AllowElesForIGC were 4, nEle values 1, 2, 3, 3
                        // give 3 distinct values and fall to the message below.
                        if ((IsFatigueAssessmentIGC &&
                             (BindedFatigueElements.All(p => p.nEle != null) && BindedFatigueElements.Select(p => p.nEle).Distinct().Count() == AllowElesForIGC)) ||
                            IsWeldTypeAbutment || 
                            IsWeldTypeFillet)
                        {
                            IProgressbar objStressProressbar = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");

                            objStressProressbar.ShowProgressbar("Calculating Fatigue Life....");

                            objStressProressbar.ProessValue(CalculateFatigueLife, null, null, "");
                            this.SetContent(this, false);
                            return;
                        }

                        // Reached when none of the run conditions above hold.
                        m_dialogService.ShowMessageBox("Fatigue Assessment", "Elements cannot be blank and all the elements should be distinct.", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                    }
                    else
                    {
                        this.SetContent(this, false);
                        return;
                    }
                }
                else
                {
                    m_dialogService.ShowMessageBox("Fatigue Assessment", "Cannot perform Fatigue Life Calculation, no Load Cases are available..", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return;
                }
            }
            else
            {
                m_dialogService.ShowMessageBox("Fatigue Assessment", "Please select a hotspot in order to perform fatigue life calculation", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        #endregion

        #region joint type
        /// <summary>
        /// Adds the joint-type error to the shared validation collection while strJointType is null
        /// and removes the same keyed error once it is set; the key includes the cross-section type
        /// number, so each type has its own entry.
        /// </summary>
        private void JtypeError(object param)
        {
            var lngID = CsrsFrameworkHelper.ResolveContainerObject<ILanguage>("ILanguage").GetId();
            var valStrsErr = CsrsFrameworkHelper.ResolveContainerObject<ICsrsValidationManager>("ICsrsValidationManager").Assign("JointType" + GetCrossSectionType(GetCurrentGaugeItemsStressinformation(this).FatigueAssessmentGaugeType).ToString() + "FatigueAssessmentModel", "",
                             "Please Provide Joint Type To Proceed Further " + SelectedFatigueItem + " .", "FatigueAssessmentModel",
                             "Fatigue Assessment", true, EnumErrorType.Error, EnumErrorCategory.Error, "", "Fatigue Assessment", "",
                            ((int)LoadCaseUnit.mPa).ToString(), lngID);
            if(strJointType == null)
            {
                ValidationManager.ColCsrsValidationError.Add(valStrsErr);
            }
            else
            {
                ValidationManager.ForcefullyRemovalFromCollection(valStrsErr);
            }
        }
        #endregion

        #region CCLog for writing wrapper runs

        /// <summary>
        /// Each call opens the log file in append mode, which creates it if missing, writes one
        /// line prefixed by the local date and time, and closes it, so no handle stays open between
        /// calls.
        /// </summary>
        private void WriteCCLog(string LogString)
        {
            StreamWriter writer;
            writer = new StreamWriter(this.m_CCLogFileName, true);
            writer.WriteLine(DateTime.Now.ToString() + ": " + LogString);
            writer.Close();
        }
        #endregion

        #region parameters print
        /// <summary>
        /// Writes one comma-separated row into worksheet row outputrow, starting four cells left of
        /// outputcol; the cell at outputcol - 1 is not written.
        /// </summary>
        private void SaveParamRow(string iline, ref Infragistics.Documents.Excel.Worksheet ows, int outputrow, int outputcol)
        {
            string line = iline;
            // An empty line writes nothing.
            if (line == "")
            {
                return;
            }
            // Fields are split on every comma with no quoting, so a field containing a comma
            // shifts the later indexes; the default layout reads up to index 22, so a line with
            // fewer fields throws.
            string[] columns = line.Split(new Char[] { ',' });

            // The first field must be the Fatigue Assessment tag; otherwise an error is shown and
            // nothing is written.
            if (columns[0] != "Fatigue Assessment")
            {
                ErrorMessage("Fatigue Assessment row not found");
                return;
            }

            // The version is the file version of CSRFEANALYSIS.exe, looked up by file name rather
            // than a full path; the date uses the current culture's short date format.
            string strVersion = string.Format(@"{0}", FileVersionInfo.GetVersionInfo("CSRFEANALYSIS.exe").FileVersion);
            string currDate = System.DateTime.Now.ToShortDateString();
            ows.Rows[outputrow].Cells[outputcol - 4].Value = "CSR FEA v" + strVersion;
            ows.Rows[outputrow].Cells[outputcol - 3].Value = WrapperData.LoadCaseName;
            ows.Rows[outputrow].Cells[outputcol - 2].Value = currDate;
            ows.Rows[outputrow].Cells[outputcol + 0].Value = columns[3];  //Grade
            ows.Rows[outputrow].Cells[outputcol + 1].Value = columns[12];  //Rehe
            // When typeweb or typeflange is set, the row uses a layout shifted one index lower;
            // for ReH, typeflange first selects index 10, but the next check also matches it, so
            // either flag ends with index 11 and the default is 12.
            if (typeflange == true)
            {
                ows.Rows[outputrow].Cells[outputcol + 1].Value = columns[10]; 
            }
            if (typeweb == true || typeflange == true)
            {
                ows.Rows[outputrow].Cells[outputcol + 1].Value = columns[11];
            }

            ows.Rows[outputrow].Cells[outputcol + 2].Value = columns[5]; ;  //beam thickness

            // The fatigue value reads index 22 by default and 21 with either flag.
            ows.Rows[outputrow].Cells[outputcol + 3].Value = columns[22]; ;  //Fatigue
            if (typeweb == true || typeflange == true)
            {
                ows.Rows[outputrow].Cells[outputcol + 3].Value = columns[21]; ;
            }


            ows.Rows[outputrow].Cells[outputcol + 4].Value = columns[6]; ;  //R1
            ows.Rows[outputrow].Cells[outputcol + 5].Value = columns[7]; ;  //R2
            ows.Rows[outputrow].Cells[outputcol + 6].Value = columns[8]; ;  //R3
            // Surface treatment is written as Yes by default and No when either flag is set.
            ows.Rows[outputrow].Cells[outputcol + 7].Value = "Yes"; ;  //surface treatment
            if (typeflange == true || typeweb==true)
            {
                ows.Rows[outputrow].Cells[outputcol + 7].Value = "No"; ;
            }

            // Stress ranges a, b and c read indexes 16, 15 and 18 by default and 15, 14 and 17
            // with either flag; each default is written first and then overwritten.
            ows.Rows[outputrow].Cells[outputcol + 8].Value = columns[16]; ;  //strss range a
            if (typeweb == true || typeflange == true)
            {
                ows.Rows[outputrow].Cells[outputcol + 8].Value = columns[15]; ;  //strss range a
            }

            ows.Rows[outputrow].Cells[outputcol + 9].Value = columns[15]; ;  //strss range b
            if (typeweb == true || typeflange == true)
            {
                ows.Rows[outputrow].Cells[outputcol + 9].Value = columns[14]; ;  //strss range b
            }

            ows.Rows[outputrow].Cells[outputcol + 10].Value = columns[18]; ;  //strss range c
            if (typeweb == true || typeflange == true)
            {
                ows.Rows[outputrow].Cells[outputcol + 10].Value = columns[17]; ;  //strss range c
            }
        }
        #endregion
    }
}
