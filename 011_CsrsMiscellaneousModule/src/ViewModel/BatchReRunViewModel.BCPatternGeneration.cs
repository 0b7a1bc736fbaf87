/*
 * Turns each GUI load pattern held by the data-model process master into a LoadPattern carrying
 * draught, mean draft and Ky ratio attributes plus cargo-hold and ballast-tank lists. The pre-load
 * condition decides what happens to patterns with any tank whose content is BC_FORMULA1. Outside
 * the ballast condition they are recorded as hidden in HoldBC_LoadPatterns and not built. In the
 * ballast condition they are recorded as hidden in the process master but still built. The
 * Analysis argument decides where built patterns go: appended to
 * HoldBC_LoadPatterns.LstLoadPatterns, or gathered into a local list that becomes
 * ProcessMaster.Current.LoadPatterns.
 */
namespace Csrs.MiscellaneousModule.ViewModel
{
    #region References
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using Csrs.DataModelEntities.Model;
    using static Csrs.DataModelEntities.Model.ModelEnum;
    using System;
    using System.Linq;
    #endregion

    public partial class BatchReRunViewModel : BaseViewModel
    {
        /// <summary>
        /// Expects the GUI pattern list, each pattern's tank list and each condition string to be
        /// non-null, since they are enumerated or lower-cased without checks.
        /// </summary>
        public void GenerateBC_LoadPatterns(string Analysis)
        {
            ObservableCollectionExtention<LoadPattern> lstFinalPatterns = new ObservableCollectionExtention<LoadPattern>();
            // Ids start at 1 and grow only when a pattern is built, so skipped patterns leave no
            // gaps: with three GUI patterns where the second is hidden, the built ones get ids 1
            // and 2.
            int LoadPatternId = 1;
            // Both hide lists are reset only for the ballast condition; otherwise the HoldBC hide
            // list keeps names from earlier calls, and the Contains check below stops duplicates.
            if ((ProcessMaster.Current.PreLoadCondition == LDCSAnalysisType.BalasCondition.ToString()))
            {
                ProcessMaster.Current.HoldBC_LoadPatterns.LstHidePattern.Clear();
                DataModelProcessFacade.Current.processMaster.LstHidePattern.Clear();
            }

            foreach (GUILoadPattern loadPattern in DataModelProcessFacade.Current.processMaster.LstGuiLoadPatterns)
            {
                // Set only outside the ballast condition, so in the ballast condition every GUI
                // pattern is built.
                bool bDoNot_AddPattern = false;

                if ((ProcessMaster.Current.PreLoadCondition != LDCSAnalysisType.BalasCondition.ToString()))
                {
                    if ((loadPattern.lstTankInfo.Any(tank => tank.tankContent.Equals(CargoMassHoldDD.BC_FORMULA1))))
                    {
                        if (!ProcessMaster.Current.HoldBC_LoadPatterns.LstHidePattern.Contains(loadPattern.patternName))
                        {
                            ProcessMaster.Current.HoldBC_LoadPatterns.LstHidePattern.Add(loadPattern.patternName);
                        }

                        bDoNot_AddPattern = true;
                    }
                }
                else
                {
                    if ((loadPattern.lstTankInfo.Any(tank => tank.tankContent.Equals(CargoMassHoldDD.BC_FORMULA1))))
                    {
                        if (!DataModelProcessFacade.Current.processMaster.LstHidePattern.Contains(loadPattern.patternName))
                        {
                            DataModelProcessFacade.Current.processMaster.LstHidePattern.Add(loadPattern.patternName);
                        }
                    }
                }

                // Reduces to building every pattern not flagged above.
                if ((((ProcessMaster.Current.PreLoadCondition != LDCSAnalysisType.BalasCondition.ToString()) && (bDoNot_AddPattern == false))
                    || (ProcessMaster.Current.PreLoadCondition == LDCSAnalysisType.BalasCondition.ToString())))
                {
                    #region [Load Pattern]

                    LoadPattern lstLoadPattern = new LoadPattern();
                    lstLoadPattern.patternName.Value = loadPattern.patternName;
                    lstLoadPattern.IsUserDefined = (loadPattern.isUserDefined == 1);
                    lstLoadPattern.isRuleCheckRef = (loadPattern.isNoRule != 1);
                    // User-defined patterns and those excluded from rule checks have no meaningful
                    // defaults, so their default values below are forced to -1.
                    bool isTrimCondition = ((lstLoadPattern.IsUserDefined) || !(lstLoadPattern.isRuleCheckRef));
                    lstLoadPattern.patternId = LoadPatternId;
                    lstLoadPattern.condition.Value = loadPattern.condition;
                    lstLoadPattern.isLMDSource = loadPattern.isLMP == 1;
                    lstLoadPattern.isContainerCondition = ProcessMaster.Current.IsContainerCondition;
                    lstLoadPattern.draught.defaultValue = isTrimCondition ? -1 : loadPattern.draughtDefault;
                    lstLoadPattern.draught.actualValue = loadPattern.draughtActual;
                    // -1 marks "nothing to show beyond the default": default 10.5 with actual 10.5
                    // displays -1, while actual 11 displays 11.
                    lstLoadPattern.draught.displayValue =
                        (lstLoadPattern.draught.defaultValue.Equals(lstLoadPattern.draught.actualValue) ? -1 : lstLoadPattern.draught.actualValue);
                    lstLoadPattern.draught.CanEditable.Value = (loadPattern.draughtEditable > 0);
                    lstLoadPattern.draught.originalFormula = loadPattern.draughtFormula;
                    // Any editable code other than 2, including 0, maps to mode "3".
                    lstLoadPattern.draught.textBoxMode = loadPattern.draughtEditable == 2 ? "2" : "3";
                    lstLoadPattern.draught.humanReadableString = loadPattern.draughtFormula;
                    string LMDPart = @"LMD otherwise ";
                    lstLoadPattern.TankInformation = ProcessMaster.Current.TankInformation;
                    lstLoadPattern.MeanDraft.defaultValue = isTrimCondition ? -1 : loadPattern.gmDefault;
                    lstLoadPattern.MeanDraft.actualValue = loadPattern.gmActual;
                    lstLoadPattern.MeanDraft.displayValue =
                        (lstLoadPattern.MeanDraft.defaultValue.Equals(lstLoadPattern.MeanDraft.actualValue) ? -1 : lstLoadPattern.MeanDraft.actualValue);
                    DataAttribute<bool> refAttribute = lstLoadPattern.MeanDraft.CanEditable;
                    int intStatus;
                    // Mean draft is editable only when its flag is exactly 1 and the lower-cased
                    // condition equals "harbour" exactly; a condition such as "Harbour arrival"
                    // stays editable here.
                    if ((!loadPattern.gmEditable.Equals(1) || (loadPattern.condition.ToLower().Equals(@"harbour"))))
                    {
                        intStatus = 0;
                    }
                    else
                        intStatus = 1;

                    refAttribute.SetValue((intStatus != 0));
                    lstLoadPattern.MeanDraft.originalFormula = loadPattern.gmFormula;
                    lstLoadPattern.MeanDraft.humanReadableString = loadPattern.gmFormula;
                    // Reads the editable flag just set; editable values drop the "LMD otherwise "
                    // prefix from the shown formula and keep the raw formula for calculation.
                    if (lstLoadPattern.MeanDraft.CanEditable)
                    {
                        lstLoadPattern.MeanDraft.humanReadableString = lstLoadPattern.MeanDraft.humanReadableString.Replace(LMDPart, "");
                        lstLoadPattern.MeanDraft.CalculateOn = loadPattern.gmFormula;
                    }

                    lstLoadPattern.TrimAngle = ProcessMaster.Current.TrimAngle;
                    lstLoadPattern.KyRatio.defaultValue = isTrimCondition ? -1 : loadPattern.krDefault;
                    lstLoadPattern.KyRatio.actualValue = loadPattern.krActual;
                    lstLoadPattern.KyRatio.displayValue =
                        (lstLoadPattern.KyRatio.defaultValue.Equals(lstLoadPattern.KyRatio.actualValue) ? -1 : lstLoadPattern.KyRatio.actualValue);
                    DataAttribute<bool> refAttribute2 = lstLoadPattern.KyRatio.CanEditable;
                    int intStatus2;
                    // Unlike mean draft, any condition containing "harbour" locks the Ky ratio, so
                    // "Harbour arrival" is not editable here.
                    if ((!loadPattern.krEditable.Equals(1) || loadPattern.condition.ToLower().Contains(@"harbour")))
                    {
                        intStatus2 = 0;
                    }
                    else
                        intStatus2 = 1;

                    refAttribute2.SetValue((intStatus2 != 0));
                    lstLoadPattern.KyRatio.originalFormula = loadPattern.krFormula;
                    lstLoadPattern.KyRatio.humanReadableString = loadPattern.krFormula;
                    if (lstLoadPattern.KyRatio.CanEditable)
                    {
                        lstLoadPattern.KyRatio.humanReadableString = lstLoadPattern.KyRatio.humanReadableString.Replace(LMDPart, "");
                        lstLoadPattern.KyRatio.CalculateOn = loadPattern.krFormula;
                    }

                    lstLoadPattern.IsModified = true;
                    ObservableCollectionExtention<LDCSCargoHolds> lstLDCSCargoHold = new ObservableCollectionExtention<LDCSCargoHolds>();
                    ObservableCollectionExtention<LDCSBallastTanks> lstLDCSBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks>();
                    // Tanks are sorted by design into holds and ballast tanks; any other design is
                    // ignored.
                    for (int j = 0; (j < loadPattern.lstTankInfo.Count); j++)
                    {
                        TankInfo oGUITankInfo = loadPattern.lstTankInfo[j];
                        if ((oGUITankInfo.tankDesign == "Cargo"))
                        {
                            LDCSCargoHolds oCargoHold = new LDCSCargoHolds();
                            oCargoHold.HoldId = oGUITankInfo.tankId;
                            oCargoHold.HoldName.Value = oGUITankInfo.tankName;
                            // The shared formula is tagged with its load state, giving
                            // "(MHD+0.1*MH)p" for partial and "(MHD+0.1*MH)f" for full; other
                            // statuses and contents keep the content text unchanged.
                            if ((oGUITankInfo.tankContent == "MHD+0.1*MH") && (oGUITankInfo.loadStatus == LOADSTATUS.CARGOPARTIAL))
                            {
                                oCargoHold.HoldFormula = "(MHD+0.1*MH)p";
                            }
                            else if ((oGUITankInfo.tankContent == "MHD+0.1*MH") && (oGUITankInfo.loadStatus == LOADSTATUS.CARGOFULL))
                            {
                                oCargoHold.HoldFormula = "(MHD+0.1*MH)f";
                            }
                            else
                            {
                                oCargoHold.HoldFormula = oGUITankInfo.tankContent;
                            }

                            oCargoHold.HoldStatus = Convert.ToInt32(oGUITankInfo.loadStatus);
                            lstLDCSCargoHold.Add(oCargoHold);
                            // Skips the ballast check, since a tank has only one design.
                            continue;
                        }

                        if ((oGUITankInfo.tankDesign == "Ballast"))
                        {
                            LDCSBallastTanks oLDCSBallastTank = new LDCSBallastTanks();
                            oLDCSBallastTank.BallastTankName = oGUITankInfo.tankName;
                            oLDCSBallastTank.BallastTankStatus = Convert.ToInt32(oGUITankInfo.loadStatus);
                            // Only content "1" counts as full; any other content, empty included,
                            // is treated as empty.
                            oLDCSBallastTank.IsBallastTankfull = (oGUITankInfo.tankContent == "1" ? true : false);
                            oLDCSBallastTank.BallastTankId = oGUITankInfo.tankId;
                            oLDCSBallastTank.BallastTankStatusInString = (oGUITankInfo.tankContent == "1" ? "Full" : "Empty");
                            lstLDCSBallastTanks.Add(oLDCSBallastTank);
                        }
                    }

                    lstLoadPattern.lstLDCSCargoHolds = lstLDCSCargoHold;
                    lstLoadPattern.LstLDCSBallastTanks = lstLDCSBallastTanks;
                    lstFinalPatterns.Add(lstLoadPattern);
                    // Branches on the Analysis argument, not on the pre-load condition used above.
                    if (Analysis == LDCSAnalysisType.BalasCondition.ToString())
                    {
                        ProcessMaster.Current.HoldBC_LoadPatterns.LstLoadPatterns.Add(lstLoadPattern);
                    }
                    else
                    {
                        // The same local collection is assigned on each iteration, so after the
                        // loop it holds every built pattern; if none are built, LoadPatterns is
                        // left as it was.
                        ProcessMaster.Current.LoadPatterns = lstFinalPatterns;
                    }

                    // Incremented only for built patterns, keeping the ids contiguous.
                    LoadPatternId++;
                    #endregion
                }
            }
        }
    }
}
