/*
 * Turns the GUI load patterns and load cases held in Instance.processMaster into OT model objects
 * and saves them through DataAccessXML. For each GUI pattern, GenerateOT_LoadPatterns builds
 * draught, GM and kr cards and splits the pattern's tanks into cargo and ballast lists.
 * GenerateOT_LoadCases maps each GUI case one-to-one through MapGUILoadCaseTOLoadCase. In both
 * methods, an Analysis string equal to the Modified enum name sends the whole collection to the
 * modified save call; any other value goes to the normal save.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using System;
using System.Linq;
// This piece names the pattern's draught, GM and kr models DraughtResult, GMResult and KRResult.
using DraughtResult = Csrs.DataModelEntities.Model.LDCSDraught;
using GMResult = Csrs.DataModelEntities.Model.GmLoadModel;
using KRResult = Csrs.DataModelEntities.Model.LoadControlKr;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        #region GenerateOT_LoadPatterns
        /// <summary>
        /// Generates the load patterns from the GUI load patterns and saves them
        /// </summary>
        public void GenerateOT_LoadPatterns(string Analysis)
        {
            //Initialize the new OTModel LoadPattern object
            ObservableCollectionExtention<LoadPattern> objLoadPatterns = new ObservableCollectionExtention<LoadPattern>();
            // Priority follows the order of LstGuiLoadPatterns, starting at 1, so the third GUI
            // pattern gets priority 3.
            int iPatternPriorityCount = 1;
            foreach (GUILoadPattern objGUILoadPattern in Instance.processMaster.LstGuiLoadPatterns)
            {
                //Initialize
                LoadPattern objLoadPattern = new LoadPattern();

                //Assign pattern name
                objLoadPattern.patternName.Value = objGUILoadPattern.patternName;
                //Assign user defined and no rule flags
                objLoadPattern.IsUserDefined = (objGUILoadPattern.isUserDefined == 1) ? true : false;               
                // The OT flag is set true when the GUI isNoRule value is anything other than 1, so
                // GUI 1 gives false and GUI 0 gives true.
                objLoadPattern.isNoRule.Value = !(objGUILoadPattern.isNoRule == 1) ? true : false;
                // Given the line above, this is true when the pattern is user defined or the GUI
                // isNoRule equals 1; such patterns get -1 as the default of all three cards.
                bool blnIsNRLP = objLoadPattern.IsUserDefined || !objLoadPattern.isNoRule.Value;
                objLoadPattern.priority.Value = iPatternPriorityCount;
                objLoadPattern.IsUserDefined = objGUILoadPattern.isUserDefined == 1;
                objLoadPattern.operationCondition.Value = objGUILoadPattern.condition;
                objLoadPattern.isLMP.Value = (objGUILoadPattern.isLMP == 1) ? true : false;
                //Initialize draught
                objLoadPattern.draught = new DraughtResult();
                // Assign Draught result as OT card
                objLoadPattern.draught.DefaultValue.Value = blnIsNRLP ? -1 : objGUILoadPattern.draughtDefault;
                objLoadPattern.draught.ActualValue.Value = objGUILoadPattern.draughtActual;
                // Result is -1 when the actual value equals the default, otherwise it is the
                // actual value. For example, default 10.5 with actual 10.5 gives -1, and actual 11
                // gives 11.
                objLoadPattern.draught.Result.Value = objLoadPattern.draught.DefaultValue.Value.Equals(objLoadPattern.draught.ActualValue.Value) ? -1 : objLoadPattern.draught.ActualValue.Value;
                objLoadPattern.draught.IsEditable.Value = (objGUILoadPattern.draughtEditable >= 1);
                objLoadPattern.draught.Formula.Value = objGUILoadPattern.draughtFormula;
                // GUI isNoRule 1 gives "NoRule"; any other number is written as its digits, e.g. 0
                // becomes "0".
                objLoadPattern.draught.RuleType.Value = (objGUILoadPattern.isNoRule == 1) ? "NoRule" : Convert.ToString(objGUILoadPattern.isNoRule);
                objLoadPattern.draught.RuleApplied.Value = objGUILoadPattern.draughtFormula;

                // Any draughtEditable value of 1 or more counts as editable; values of 0 or less
                // keep the formula set on the line above as RuleApplied.
                if (objLoadPattern.draught.IsEditable.Value)
                {
                    // The OT isNoRule flag is false exactly when the GUI isNoRule equals 1, and
                    // that case wins over the draughtEditable codes below.
                    if (!objLoadPattern.isNoRule.Value)
                    {
                        // Otherwise code 2 gives "Min", code 3 gives "Max" and code 1 gives the
                        // formula; codes above 3 keep the formula already set.
                        objLoadPattern.draught.RuleApplied.Value = "Actual Value from Loading Manual";
                    }
                    else if (objGUILoadPattern.draughtEditable == 2)
                        objLoadPattern.draught.RuleApplied.Value = "Min"; 
                    else if (objGUILoadPattern.draughtEditable == 3)
                        objLoadPattern.draught.RuleApplied.Value = "Max";
                    else if (objGUILoadPattern.draughtEditable == 1)
                        objLoadPattern.draught.RuleApplied.Value = objGUILoadPattern.draughtFormula;
                    
                    
                    // Codes 2 and 3 show "Min" and "Max"; every other editable code shows the raw
                    // draught formula.
                    objLoadPattern.draught.RuleTypeDisplay.Value = (objGUILoadPattern.draughtEditable == 2) ? "Min" : (objGUILoadPattern.draughtEditable == 3) ? "Max" : objGUILoadPattern.draughtFormula;
                }

                // Assign GM result as OT card 
                string strHarbour = "LMD otherwise ";
                // The GM card reuses the pattern's default/actual scheme, but its Result depends
                // on editability, unlike the draught card.
                objLoadPattern.gm = new GMResult();

                // This default is -1 for the same flag combination used for the draught default.
                objLoadPattern.gm.DefaultValue.Value = blnIsNRLP ? -1 : objGUILoadPattern.gmDefault;
                objLoadPattern.gm.ActualValue.Value = objGUILoadPattern.gmActual;

                // GM is editable only when gmEditable is 1 and the lower-cased condition is not
                // exactly "harbour"; a condition such as "harbour arrival" is still editable here.
                objLoadPattern.gm.IsEditable.Value = ((objGUILoadPattern.gmEditable.Equals(1) && !objGUILoadPattern.condition.ToLower().Equals("harbour")) ? true : false);
                // The actual value is kept only when GM is editable and differs from the default;
                // a non-editable GM always gets -1. For example, default 2.0 with actual 2.3 and
                // editable gives 2.3.
                objLoadPattern.gm.Result.Value = (objLoadPattern.gm.IsEditable.Value && !objLoadPattern.gm.DefaultValue.Value.Equals(objLoadPattern.gm.ActualValue.Value)) ? objLoadPattern.gm.ActualValue.Value : -1;
                objLoadPattern.gm.Formula.Value = objGUILoadPattern.gmFormula;
                objLoadPattern.gm.RuleApplied.Value = (objGUILoadPattern.gmFormula);

                if (objLoadPattern.gm.IsEditable.Value)
                {
                    // For editable GM, the "LMD otherwise " prefix is removed from the stored
                    // formula. RuleApplied and RuleTypeDisplay keep the unmodified GUI text.
                    objLoadPattern.gm.Formula.Value = (objLoadPattern.gm.Formula.Value.Replace(strHarbour, ""));
                    objLoadPattern.gm.RuleTypeDisplay.Value = (objGUILoadPattern.gmFormula);

                }

                // Assign KR resul as OT card
                string otherwise = "LMD otherwise ";
                objLoadPattern.kr = new KRResult();
                objLoadPattern.kr.DefaultValue.Value = blnIsNRLP ? -1 : objGUILoadPattern.krDefault;
                objLoadPattern.kr.ActualValue.Value = objGUILoadPattern.krActual;
                // Unlike GM, kr is blocked for any condition that contains "harbour",
                // case-insensitively.
                objLoadPattern.kr.IsEditable.Value = ((objGUILoadPattern.krEditable.Equals(1) && !objGUILoadPattern.condition.ToLower().Contains("harbour")) ? true : false);
                // Same rule as GM: the actual value is kept only when kr is editable and differs
                // from its default, else -1.
                objLoadPattern.kr.Result.Value = (objLoadPattern.kr.IsEditable.Value && !objLoadPattern.kr.DefaultValue.Value.Equals(objLoadPattern.kr.ActualValue.Value)) ? objLoadPattern.kr.ActualValue.Value : -1;
                objLoadPattern.kr.Formula.Value = objGUILoadPattern.krFormula;
                objLoadPattern.kr.RuleApplied.Value = objGUILoadPattern.krFormula;

                if (objLoadPattern.kr.IsEditable.Value)
                {
                    // The prefix is removed only from Formula; RuleApplied, set above, and
                    // RuleTypeDisplay keep the full GUI formula.
                    objLoadPattern.kr.Formula.Value = (objLoadPattern.kr.Formula.Value.Replace(otherwise, ""));
                    objLoadPattern.kr.RuleTypeDisplay.Value = (objGUILoadPattern.krFormula);
                }
                objLoadPattern.isGenerated = true;

                // New lists are built for every pattern, so no tank objects are shared between
                // patterns.
                ObservableCollectionExtention<LDCSCargoTanks> lstLDCSCargoTanks = new ObservableCollectionExtention<LDCSCargoTanks>();
                ObservableCollectionExtention<LDCSBallastTanks> lstLDCSBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks>();

                // Binding TankInfo
                for (int tankCount = 0; tankCount < objGUILoadPattern.lstTankInfo.Count; tankCount++)
                {
                    TankInfo objTankInfo = objGUILoadPattern.lstTankInfo[tankCount];
                    // Only the exact designs "Cargo" and "Ballast" are copied; a tank with any
                    // other design is left out of both lists.
                    if (objTankInfo.tankDesign == "Cargo")
                    {
                        LDCSCargoTanks objCargoTank = new LDCSCargoTanks();
                        objCargoTank.tankName.Value = objTankInfo.tankName;
                        // Every tank in a pattern copies that pattern's isLMP flag as its ballast
                        // result.
                        objCargoTank.ballastResultYesNo.Value = objLoadPattern.isLMP.Value;
                        // Tank content "1" means full; any other string, including an empty one,
                        // is treated as empty both here and in fullResult.
                        objCargoTank.fullResultYesNo.Value = (objTankInfo.tankContent == "1" ? true : false);
                        objCargoTank.loadStatus = Convert.ToInt32(objTankInfo.loadStatus);
                        objCargoTank.tankId = objTankInfo.tankId;
                        objCargoTank.fullResult = objTankInfo.tankContent == "1" ? "Full" : "Empty";
                        // The pattern passed here already has its draught, GM and kr cards set.
                        // Its tank lists are still unset, because they are assigned only after
                        // this loop.
                        objCargoTank.fullResultYesNo.SystemValue = GetSystemBasedTankContent(this, objLoadPattern, objTankInfo.tankName);
                        lstLDCSCargoTanks.Add(objCargoTank);
                    }
                    else if (objTankInfo.tankDesign == "Ballast")
                    {
                        LDCSBallastTanks objBallastTank = new LDCSBallastTanks();
                        objBallastTank.tankName.Value = objTankInfo.tankName;
                        objBallastTank.ballastResultYesNo.Value = objLoadPattern.isLMP.Value;
                        objBallastTank.loadStatus = Convert.ToInt32(objTankInfo.loadStatus);
                        objBallastTank.fullResultYesNo.Value = (objTankInfo.tankContent == "1" ? true : false);
                        objBallastTank.tankId = objTankInfo.tankId;
                        objBallastTank.fullResult = objTankInfo.tankContent == "1" ? "Full" : "Empty";
                        // Ballast tanks get their system value from the same call as cargo tanks,
                        // keyed by the tank name.
                        objBallastTank.fullResultYesNo.SystemValue = GetSystemBasedTankContent(this, objLoadPattern, objTankInfo.tankName);
                        lstLDCSBallastTanks.Add(objBallastTank);
                    }
                }
                //Assign ballast tank and cargo tank to load pattern 
                objLoadPattern.lstLDCSCargoTanks = lstLDCSCargoTanks;
                // Both lists are assigned even when empty, so a pattern with no cargo or ballast
                // tanks gets empty collections, not null ones.
                objLoadPattern.lstLDCSBallastTanks = lstLDCSBallastTanks;
                //Add load pattern to collection
                objLoadPatterns.Add(objLoadPattern);
                //Increament the priority count
                iPatternPriorityCount += 1;
            }
            // The comparison is an exact, case-sensitive match with the enum name; a null or
            // differently cased Analysis value uses the normal save.
            if (Analysis == LDCSAnalysisType.Modified.ToString())
            {
                new DataAccessXML(this).SaveModifiedLoadPatterns(objLoadPatterns);
            }
            else
            {
                // The whole collection is saved at once, after every GUI pattern has been
                // converted.
                new DataAccessXML(this).SaveLoadPatterns(objLoadPatterns);
            }
        }

        #endregion GenerateOT_LoadPatterns

        #region GenerateOT_LoadCases
        /// <summary>
        /// Generates the load cases from the GUI load cases and saves them
        /// </summary>
        public void GenerateOT_LoadCases(string Analysis)
        {
            ObservableCollectionExtention<LoadCase> objLoadCases = new ObservableCollectionExtention<LoadCase>();
            // Output order matches LstGuiLoadCases. An empty source list still produces a save
            // call, with an empty collection.
            foreach (GUILoadCase objGUILoadCase in Instance.processMaster.LstGuiLoadCases)
            {
                // The view model is passed in so the mapping can read its state.
                LoadCase objLoadCase = MapGUILoadCaseTOLoadCase(this, objGUILoadCase);
                objLoadCases.Add(objLoadCase);
            }
            // Same branching rule as for load patterns: only an exact match with the Modified name
            // uses the modified save.
            if (Analysis == LDCSAnalysisType.Modified.ToString())
            {
                new DataAccessXML(this).SaveModifiedLoadCases(objLoadCases);
            }
            else
            {
                new DataAccessXML(this).SaveLoadCases(objLoadCases);
            }
        }
        #endregion GenerateOT_LoadCases
    }
}
