/*
 * Prepares the batch re-run data for one analysis type and classifies tanks by how the user has
 * touched them. GeneratePatterns builds or parses the load patterns according to the analysis
 * type, then parses the data-integration data, runs basic checks and matches design cases against
 * the original. Last, it routes the ultrasonic updates by ship type. GetTankUserInputType reads
 * BatchReRunModules.enteredTankNames to tell visited modified tanks from unvisited ones.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        public void GeneratePatterns(AnalysisType aType)
        {
            string analysisType = string.Empty;
            // Any AnalysisType other than these two skips both branches.
            if (aType == AnalysisType.CheckOnly)
            {
                BatchReRunModules.CreateLDCSPatterns();
                BatchReRunModules.CreateLDCSLoadcase();
                analysisType = LDCSAnalysisType.CheckOnly.ToString();
            }
            else if (aType==AnalysisType.FullAnalysis)
            {
                BatchReRunModules.ParsePatterns(LDCSModule.modelInterface.processMaster, AnalysisType.FullAnalysis);
                // For full analysis the shared LoadPatterns and LoadCases collections are emptied
                // after parsing, before the later steps run.
                BatchReRunModules.LoadPatterns.Clear();
                BatchReRunModules.LoadCases.Clear();
                analysisType = LDCSAnalysisType.Design.ToString();
            }
            BatchReRunModules.ParseProcessMasterHandler(LDCSModule.modelInterface.processMaster.ldcsDataIntegration);
            bool basicChecksPassed = false;
            BatchReRunModules.BasicChecks(LDCSModule.modelInterface.processMaster, ref basicChecksPassed);
            BatchReRunModules.MatchDesignCaseWithOriginal(LDCSModule.modelInterface.processMaster, aType);
            ShipType? shipType = csrsDAO.daoInterface.getVesselCSRS().vesselData.shipType;

            // A null shipType fails this Equals check and takes the else branch.
            if (ShipType.OsBulk.Equals(shipType))
            {
                UpdateUltrasonicDataWithUT(analysisType);
                UpdateOsUltrasonicDataExternal(analysisType);
            }
            else
            {
                UpdateStrakesWithUltrasonicDataUT(analysisType);
                UpdateStrucDamageUltrasonicDataExternal(analysisType);
            }
        }

        private EnumInputType GetTankUserInputType(LoadPattern loadPattern, string tankName)
        {
            // The && stops the indexer from being reached when the pattern name is not a key.
            bool contains = BatchReRunModules.enteredTankNames.Keys.Contains(loadPattern.Name) && BatchReRunModules.enteredTankNames[loadPattern.Name].Contains(tankName);

            // The new-tank check comes first, so a pattern that also counts as modified returns
            // Add.
            if (ModelHelper.isNewTank(loadPattern))
            {
                return EnumInputType.Add;
            }
            else if (ModelHelper.isModifiedTank(loadPattern))
            {
                // A modified tank is classed by whether its name was entered under this pattern.
                if (!contains)
                {
                    return EnumInputType.ModifiedTankNotVisited;
                }

                return EnumInputType.ModifiedTankVisited;
            }

            return EnumInputType.Existing;
        }
    }
}
