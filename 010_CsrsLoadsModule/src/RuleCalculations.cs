using System.Collections.Generic;
using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;

namespace Csrs.Bll
{
    /// <summary>
    /// The LDCS calculations the BC load case control view starts, under the names it calls them
    /// by: each hands on to the process master's engine command that does that step.
    /// </summary>
    public static class RuleCalculations
    {
        /// <summary>The project's data goes into the LDCS inputs (ship, notation, model, holds ...).</summary>
        public static void LdcsDataIntegration(LDCSDataIntegration integration, LoadCaseControlModel model)
        {
            integration.PrepareLDCSInputs();
        }

        /// <summary>The engine runs the analysis on the current inputs; the previous inputs become the current ones.</summary>
        public static void BCRunCalculations(DACProcessMasterData processMaster, ModelEnum.AnalysisType analysisType, LoadingCaseInput ldcsInput, ref LoadingCaseInput prevLdcsInput)
        {
            processMaster.CallRuleEngine(analysisType, ldcsInput, ref prevLdcsInput);
        }

        /// <summary>The patterns' GM or Kr (command UPDATE_GM / UPDATE_KR) go to the engine.</summary>
        public static void BCLMUpdateMaterialProperties(DACProcessMasterData processMaster, ModelEnum.AnalysisType analysisType, ref List<string> patternIds, ref List<float> values, DACProcessMasterData.CommandType commandType)
        {
            processMaster.CallRuleEngineUpdateKrGm(analysisType, ref patternIds, ref values, commandType);
        }

        /// <summary>The patterns' draughts go to the engine; the new (midship) draughts come back.</summary>
        public static void BCLMUpdateMaterialProperties(DACProcessMasterData processMaster, ModelEnum.AnalysisType analysisType, ref List<string> patternIds, ref List<float> draughts, ref List<float> draughtsFwd, ref List<float> draughtsMidShip, ref List<float> draughtsAft)
        {
            var krs = new List<float>();
            var gms = new List<float>();
            processMaster.CallRuleEngineUpdateDraughtRule(analysisType, ref patternIds, ref draughts, ref draughtsMidShip, ref krs, ref gms);
        }

        /// <summary>A hold's cargo mass goes to the engine.</summary>
        public static void BCLMUpdateMaterialPropertiesForTank(DACProcessMasterData processMaster, ModelEnum.AnalysisType analysisType, string patternId, TankInfo tankInfo)
        {
            processMaster.CallRuleEngineUpdateBCCargoMass(analysisType, patternId, tankInfo);
        }

        /// <summary>A ballast tank's value (its load status) goes to the engine.</summary>
        public static void BCLMUpdateMaterialPropertiesForTank(DACProcessMasterData processMaster, ModelEnum.AnalysisType analysisType, string patternId, TankInfo tankInfo, int status)
        {
            processMaster.CallRuleEngineUpdateBCBallastValue(analysisType, patternId, tankInfo.tankId, status);
        }
    }
}
