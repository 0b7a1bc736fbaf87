/*
 * Turns the process master's GUI load pattern and load case records into the loads model's
 * LoadPattern and LoadCase collections. GenerateOT_LoadPatterns fills in each pattern's draught,
 * global moment and shearing force settings and its cargo and ballast tank lists, while
 * GenerateOT_LoadCases hands each case to getOTLoadCases. When the analysis string equals the
 * ExtendedAnalysis name, both methods drop user-defined records and store their result in the LDCS
 * additional collections rather than the computed ones. ExecuteMIDCommand runs only after computed
 * patterns are stored.
 */
using Csrs.Common.Base;
using System;
using System.Linq;
using System.Windows.Threading;

using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Common.StructuralObjects;
using Csrs.Stage2.Common;
using Csrs.Common;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Controls;
// This piece names the pattern's draught, GM and kr models Draught, GlobalMoment and ShearingForce.
using Draught = Csrs.DataModelEntities.Model.LDCSDraught;
using GlobalMoment = Csrs.DataModelEntities.Model.GmLoadModel;
using ShearingForce = Csrs.DataModelEntities.Model.LoadControlKr;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LoadCaseViewModel : BaseViewModel
    {
        /// <summary>
        /// Analysis is compared to the enum name as text, so only an exact match such as
        /// "ExtendedAnalysis" selects the extended path.
        /// </summary>
        public void GenerateOT_LoadPatterns(string Analysis)
        {
            ObservableCollectionExtention<LoadPattern> OT_LoadPatterns = new ObservableCollectionExtention<LoadPattern>();
            // DisplayOrder numbering starts at 1 and is bumped only for kept patterns, because a
            // skipped pattern never reaches the increment: with three patterns and the second
            // skipped, the third gets order 2.
            int count = 1;

            foreach (var loadpattern in AppProcessModel.processMaster.LstGuiLoadPatterns)
            {
                ///// Filtering Userdefined load cases for Extended analysis ///Disabled User defined Loading when analysis is Extented

                if (loadpattern.isUserDefined == 1)
                {
                    if ((Analysis == LDCSAnalysisType.ExtendedAnalysis.ToString()))
                    {
                        continue;
                    }
                }


                LoadPattern lp = new Csrs.DataModelEntities.Model.LoadPattern();
                lp.patternName.Value = loadpattern.patternName;
                lp.IsUserDefined = loadpattern.isUserDefined == 1;
                // The flag is the inverse of isNoRule: 1 gives false, and any other value gives
                // true.
                lp.isStaticNoRule.Value = !(loadpattern.isNoRule == 1);
                // User-defined and no-rule patterns count as editable, and editable patterns get
                // -1 as their draught, GM and kr default below.
                bool editable = lp.IsUserDefined || (!(lp.isStaticNoRule.Value));
                lp.DisplayOrder.Value = count;
                lp.IsUserDefined = loadpattern.isUserDefined == 1;

                lp.condition.Value = loadpattern.condition;

                lp.isLMP.Value = loadpattern.isLMP == 1;
                lp.Draught = new Draught();
                #region Draught Default

                lp.Draught.Default.Value = (editable ? -1 : loadpattern.draughtDefault);
                lp.Draught.Actual.Value = loadpattern.draughtActual;
                // The limit is -1 when the default matches the actual, otherwise the actual: an
                // editable pattern with default -1 and actual 12.5 gets 12.5. Unlike GM and kr,
                // IsEditable is not checked here.
                lp.Draught.AcceptableLimit.Value = (lp.Draught.Default.Value.Equals(lp.Draught.Actual.Value)
                    ? -1.0f : lp.Draught.Actual.Value);
                // draughtEditable values of 1 and above all count as editable; 2 and 3 further
                // select Min and Max below.
                lp.Draught.IsEditable.Value = loadpattern.draughtEditable >= 1;
                lp.Draught.Formula.Value = loadpattern.draughtFormula;
                // Holds "NoRule" when isNoRule is 1, otherwise the number itself as text, such as
                // "0".
                lp.Draught.FormulaArg1.Value = (loadpattern.isNoRule == 1 ? "NoRule" : Convert.ToString(loadpattern.isNoRule));
                lp.Draught.ExpressionDisplay.Value = loadpattern.draughtFormula;
                if (lp.Draught.IsEditable.Value)
                {
                    // The no-rule text wins over Min and Max whatever draughtEditable holds. A
                    // value above 3 matches no branch and keeps the formula set earlier.
                    if (!lp.isStaticNoRule.Value)
                    {
                        lp.Draught.ExpressionDisplay.Value = "Actual Value from Loading Manual";
                    }
                    else if (loadpattern.draughtEditable == 2)
                    {
                        lp.Draught.ExpressionDisplay.Value = "Min";
                    }
                    else if (loadpattern.draughtEditable == 3)
                    {
                        lp.Draught.ExpressionDisplay.Value = "Max";
                    }
                    else if (loadpattern.draughtEditable == 1)
                    {
                        lp.Draught.ExpressionDisplay.Value = loadpattern.draughtFormula;
                    }
                    // Set apart from the no-rule branch: 2 gives "Min", 3 gives "Max", and any
                    // other editable value gives the raw formula.
                    lp.Draught.FormulaArg2.Value = loadpattern.draughtEditable == 2 ? "Min" : (loadpattern.draughtEditable == 3 ? "Max" : loadpattern.draughtFormula);
                }
                #endregion

                // Text stripped from editable GM and kr formulas.
                string prefix = "LMD otherwise ";
                lp.GlobalMoment = new GlobalMoment();
                #region Control Settings
                lp.GlobalMoment.Default.Value = (editable ? -1 : loadpattern.gmDefault);
                lp.GlobalMoment.Actual.Value = loadpattern.gmActual;
                // Editable only when gmEditable is 1 and the lowercased condition is exactly
                // "harbour". kr below uses Contains instead, so a condition that merely includes
                // "harbour" blocks kr editing but not GM editing.
                var lpisEditable = (loadpattern.gmEditable.Equals(1) && !(loadpattern.condition.ToLower().Equals("harbour")));
                lp.GlobalMoment.IsEditable.Value = lpisEditable;
                // Actual is kept only for an editable entry whose default differs. Editable with
                // default -1 and actual 3.2 gives 3.2; a non-editable entry always gives -1.
                lp.GlobalMoment.AcceptableLimit.Value = (lp.GlobalMoment.IsEditable.Value && !lp.GlobalMoment.Default.Value.Equals(lp.GlobalMoment.Actual.Value)) ? lp.GlobalMoment.Actual.Value : -1.0f;
                lp.GlobalMoment.Formula.Value = loadpattern.gmFormula;
                lp.GlobalMoment.FormulaArg1.Value = loadpattern.gmFormula;
                if (lp.GlobalMoment.IsEditable.Value)
                {

                    // Only Formula loses the prefix; ExpressionDisplay and FormulaArg1 keep the
                    // full source text.
                    lp.GlobalMoment.Formula.Value = lp.GlobalMoment.Formula.Value.Replace(prefix, "");
                    lp.GlobalMoment.ExpressionDisplay.Value = loadpattern.gmFormula;
                }
                #endregion
                lp.ShearingForce = new ShearingForce();
                lp.ShearingForce.Default.Value = (editable ? -1 : loadpattern.krDefault);
                lp.ShearingForce.Actual.Value = loadpattern.krActual;
                lp.ShearingForce.IsEditable.Value = (loadpattern.krEditable.Equals(1)
                    && !(loadpattern.condition.ToLower().Contains("harbour")));
                lp.ShearingForce.AcceptableLimit.Value = (lp.ShearingForce.IsEditable.Value
                    && !lp.ShearingForce.Default.Value.Equals(lp.ShearingForce.Actual.Value))
                    ? lp.ShearingForce.Actual.Value : -1.0f;
                lp.ShearingForce.Formula.Value = loadpattern.krFormula;
                // kr stores the formula in Expression, where draught and GM fill
                // ExpressionDisplay.
                lp.ShearingForce.Expression.Value = loadpattern.krFormula;
                if (lp.ShearingForce.IsEditable.Value)
                {
                    lp.ShearingForce.Formula.Value = lp.ShearingForce.Formula.Value.Replace(prefix, "");
                    lp.ShearingForce.FormulaArg1.Value = loadpattern.krFormula;
                }
                lp.GeneratedFromAnalytics = true;


                ObservableCollectionExtention<LDCSCargoTanks> lstOfCargoTanks = new ObservableCollectionExtention<LDCSCargoTanks>();
                ObservableCollectionExtention<LDCSBallastTanks> lstOfBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks>();
                // Tanks are sorted by an exact tankDesign of "Cargo" or "Ballast"; any other
                // design is left out of both lists.
                for (int i = 0; i < loadpattern.lstTankInfo.Count; i++)
                {
                    var item = loadpattern.lstTankInfo[i];

                    if (item.tankDesign == "Cargo")
                    {
                        LDCSCargoTanks cargoTank = new LDCSCargoTanks();
                        cargoTank.TankName.Value = item.tankName;
                        // Tanks can be edited only on LMP patterns.
                        cargoTank.IsEnable.Value = lp.isLMP.Value;
                        // tankContent "1" means Full with StowageFactor true; any other string
                        // gives Empty and false.
                        cargoTank.StowageFactor.Value = item.tankContent == "1" ? true : false;
                        // Cargo tanks cast the parsed status to LOADSTATUS, while ballast tanks
                        // below keep the plain int.
                        cargoTank.LoadStatus = (ModelEnum.LOADSTATUS)Convert.ToInt32(item.loadStatus);
                        cargoTank.TankId = item.tankId;
                        cargoTank.Content = item.tankContent == "1" ? "Full" : "Empty";
                        // GetLMESFForTanks receives the partly built pattern, whose draught, GM
                        // and kr settings are already filled, together with the tank name.
                        cargoTank.StowageFactor.Expression = GetLMESFForTanks(lp, item.tankName);
                        lstOfCargoTanks.Add(cargoTank);
                    }
                    else if (item.tankDesign == "Ballast")
                    {
                        LDCSBallastTanks ballastTank = new LDCSBallastTanks();
                        ballastTank.TankName.Value = item.tankName;
                        ballastTank.IsEnable.Value = lp.isLMP.Value;
                        ballastTank.LoadStatus = Convert.ToInt32(item.loadStatus);
                        ballastTank.StowageFactor.Value = item.tankContent == "1" ? true : false;
                        ballastTank.TankId = item.tankId;
                        ballastTank.Content = item.tankContent == "1" ? "Full" : "Empty";
                        ballastTank.StowageFactor.Expression = GetLMESFForTanks(lp, item.tankName);
                        lstOfBallastTanks.Add(ballastTank);
                    }
                }
                lp.CargoTanks = lstOfCargoTanks;
                lp.BallastTanks = lstOfBallastTanks;
                OT_LoadPatterns.Add(lp);

                count++;
            }
            // The extended path returns before ExecuteMIDCommand and leaves ComputedLoadPatterns
            // as it was.
            if (Analysis == LDCSAnalysisType.ExtendedAnalysis.ToString())
            {
                LoadsModel.LDCSAdditionalLoadPatterns = OT_LoadPatterns;
                return;
            }

            LoadsModel.ComputedLoadPatterns = OT_LoadPatterns;
            // Runs only after ComputedLoadPatterns has been replaced.
            ExecuteMIDCommand();
        }

        /// <summary>
        /// Uses the same user-defined filter and target choice as the pattern method, but reads
        /// is_user_defined and runs no command afterwards.
        /// </summary>
        public void GenerateOT_LoadCases(string Analysis)
        {
            ObservableCollectionExtention<LoadCase> OT_LoadCases = new ObservableCollectionExtention<LoadCase>();
            foreach (var loadcase in AppProcessModel.processMaster.LstGuiLoadCases)
            {
                ///// Filtering Userdefined load cases for Extended analysis ///Disableder User defined Loading cases wehn analysis is Extented
                if (loadcase.is_user_defined == 1)
                {
                    if ((Analysis == LDCSAnalysisType.ExtendedAnalysis.ToString()))
                    {
                        continue;
                    }
                }

                // Each surviving record is converted by getOTLoadCases and added in source order.
                LoadCase lc = getOTLoadCases(loadcase);
                OT_LoadCases.Add(lc);
            }
            // Extended results go only to LDCSAdditionalLoadCases, so ComputedLoadCases keeps its
            // earlier contents.
            if (Analysis == LDCSAnalysisType.ExtendedAnalysis.ToString())
            {
                LoadsModel.LDCSAdditionalLoadCases = OT_LoadCases;
                return;
            }
            LoadsModel.ComputedLoadCases = OT_LoadCases;
        }
    }
}
