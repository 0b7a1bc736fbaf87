using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using Csrs.LDCSDataAccessWrapper;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The steps the load case control screens take on the pressure load case data when they are
    /// left: the data is written out for the pressure calculation (as SaveLDCS ends).
    /// </summary>
    public static class UpdatePatterns
    {
        /// <summary>Set once the hydrostatic patterns were handed on.</summary>
        public static bool IsHSUpdated { get; private set; }

        /// <summary>Writes the load case data without tank rows (WritePressureResultNoTanks).</summary>
        public static void InitUpdate(DACProcessMasterData processMaster, ref List<LoadCaseData> loadCaseData)
        {
            processMaster.WritePressureResultNoTanks(ref loadCaseData);
        }

        public static void SetHSUpdate()
        {
            IsHSUpdated = true;
        }
    }

    /// <summary>Reads the LDCS master data of a folder: the process master over it.</summary>
    public static class XMLReaderWriter
    {
        public static DACProcessMasterData ReadFromResourceFile(ref string folder)
        {
            return new DACProcessMasterData(ref folder);
        }
    }

    /// <summary>Writes the load case data with a row per tank (WritePressureResult).</summary>
    public static class UploadPatterns
    {
        public static void InitUpload(DACProcessMasterData processMaster, ref List<LoadCaseData> loadCaseData)
        {
            processMaster.WritePressureResult(ref loadCaseData);
        }
    }

    /// <summary>The load case data of an analysis type.</summary>
    public static class LoadCaseService
    {
        /// <summary>
        /// The cases of the analysis type named (Strength or Fatigue); for Both (or any other name)
        /// all of them.
        /// </summary>
        public static List<LoadCaseData> FilterLoadCaseData(string analysisType, List<LoadCaseData> loadCaseData)
        {
            if (analysisType == LDCSAnalysisType.Strength.ToString())
                return loadCaseData.Where(x => x.AnalysisType == (int)ModelEnum.AnalysisType.STRENGTH).ToList();
            if (analysisType == LDCSAnalysisType.Fatigue.ToString())
                return loadCaseData.Where(x => x.AnalysisType == (int)ModelEnum.AnalysisType.FATIGUE).ToList();
            return loadCaseData.ToList();
        }
    }

    /// <summary>
    /// The load case control's writes to the LDCS store, handed on to the process master's LDCS
    /// commands.
    /// </summary>
    public static class HighLevelDriver
    {
        /// <summary>Saves the LDCS data: the engine's helper and the pressure load case data come back (SaveLDCS).</summary>
        public static void ProcessWriteLdcsData(DACProcessMasterData processMaster, ref LDCSHelper helper, ref List<LoadCaseData> loadCaseData)
        {
            processMaster.SaveLDCS(ref helper, ref loadCaseData);
        }

        /// <summary>Adds a user pattern to the store, or updates it once it was saved.</summary>
        public static void LoadPatternBuildData(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, LoadPattern loadPattern)
        {
            if (loadPattern.IsPatternSaved)
                processMaster.LDCS_UpdateUserPattern(aType, loadPattern);
            else
                processMaster.LDCS_AddUserPattern(aType, loadPattern);
            loadPattern.IsPatternSaved = true;
        }

        /// <summary>Adds a user load case to the store, or updates it when it is there.</summary>
        public static void LoadCaseBuildData(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, ref LoadCase loadCase)
        {
            if (loadCase.ExistInDB)
                processMaster.LDCS_UpdateUserLoadCase(aType, ref loadCase);
            else
                processMaster.LDCS_AddUserLoadCase(aType, ref loadCase);
        }

        /// <summary>Removes a load case marked deleted from the store, when it is there.</summary>
        public static void LoadCaseBuildDataWithCheck(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, ref LoadCase loadCase)
        {
            if (loadCase.Deleted && loadCase.ExistInDB)
                LoadCaseRemoveData(processMaster, aType, loadCase.ID);
        }

        public static void LoadCaseRemoveData(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, int loadCaseId)
        {
            processMaster.LDCS_DeleteUserLoadCase(aType, loadCaseId);
        }
    }

    /// <summary>The pressure load case data of a load case control, and its saved state.</summary>
    public static class LDCSBuilder
    {
        public static List<LoadCaseData> GetLoadCaseDataList(LoadCaseControlModel loadCaseControl)
        {
            return loadCaseControl.LstPressureLoadCase;
        }

        /// <summary>After a save the patterns and load cases of the screen count as unchanged.</summary>
        public static void RefreshLoadStateDictionaryByLastSave(LoadCaseViewModel viewModel)
        {
            foreach (LoadPattern loadPattern in viewModel.LoadCaseControlModel.LoadPatterns)
                loadPattern.IsDirty = false;
            foreach (LoadCase loadCase in viewModel.LoadCaseControlModel.LoadCases)
                loadCase.IsDirty = false;
        }
    }

    /// <summary>Takes the pressure load case data the save returned.</summary>
    public static class LDCSUpdateBuilder
    {
        public static void Update(LoadCaseControlModel loadCaseControl, List<LoadCaseData> loadCaseData)
        {
            loadCaseControl.LstPressureLoadCase = loadCaseData;
        }
    }

    /// <summary>Brings the analysis type items of the last save back onto the screen.</summary>
    public static class LoadManager
    {
        public static void LoadCaseViewModel_PopulateLastSavedState(LoadCaseViewModel viewModel, ObservableCollectionExtention<TaskItem> taskItems)
        {
            if (ReferenceEquals(viewModel.TargetTaskCollection, taskItems))
                return;
            viewModel.TargetTaskCollection.Clear();
            foreach (TaskItem taskItem in taskItems)
                viewModel.TargetTaskCollection.Add(taskItem);
        }
    }

    /// <summary>Where a load case control's data comes from.</summary>
    public static class DataAccessCommonUtil
    {
        /// <summary>The kind of the model the application has selected.</summary>
        public static Csrs.Common.CommonEntities.ModelType GetModelSource(DACProcessMasterData processMaster)
        {
            return ModelComponentEntity.GetInstance().SelectedModel.ModelType;
        }

        /// <summary>A pattern the user defined: not one the system defines.</summary>
        public static bool IsUserDefinedModel(LoadPattern loadPattern)
        {
            return loadPattern != null && !loadPattern.IsSysDefinedPattern.Value;
        }

        /// <summary>A load case the user defined.</summary>
        public static bool IsUserDefinedModel(LoadCase loadCase)
        {
            return loadCase != null && loadCase.IsUserDefined;
        }
    }

    /// <summary>The load patterns selected for deletion.</summary>
    public class DeletePatternState
    {
        public List<LoadPattern> loadPatterns = new List<LoadPattern>();

        /// <summary>The load case belongs to one of the patterns.</summary>
        public bool MatchesAnyPattern(LoadCase loadCase)
        {
            return loadPatterns.Any(p => new LoadPatternMatcher { loadPattern = p }.MatchesPattern(loadCase));
        }
    }

    /// <summary>A load pattern and the load cases that belong to it.</summary>
    public class LoadPatternMatcher
    {
        public LoadPattern loadPattern;

        public bool MatchesPattern(LoadCase loadCase)
        {
            return loadCase.LoadPatternID.Value == loadPattern.LoadPatternID.Value;
        }
    }

    /// <summary>The LDCS store's records of the load patterns.</summary>
    public class LoadPatternDAL
    {
        private static readonly LoadPatternDAL s_instance = new LoadPatternDAL();

        public static LoadPatternDAL Instance
        {
            get { return s_instance; }
        }

        /// <summary>Removes the user pattern from the LDCS store.</summary>
        public void DeleteLoadPatternAuditTrailInfo(LoadPattern loadPattern)
        {
            string patternName = loadPattern.LoadPatternID.Value;
            DACWrapperInstance.Instance.processMaster.LDCS_DeleteUserPattern(ModelEnum.AnalysisType.STRENGTH, ref patternName);
        }
    }

    /// <summary>A view model that lists a load case control's load cases and tanks.</summary>
    public interface ILoadViewModel
    {
        LoadCaseControlModel TankLevelViewModel { get; }
    }

    /// <summary>Collection steps the load case control screen calls.</summary>
    public static class LoadCaseCollectionExtensions
    {
        /// <summary>Removes the items that match; returns how many went.</summary>
        public static int Remove<T>(this ICollection<T> collection, Func<T, bool> match)
        {
            List<T> matching = collection.Where(match).ToList();
            foreach (T item in matching)
                collection.Remove(item);
            return matching.Count;
        }

        /// <summary>The item with the largest key; the default when there is none.</summary>
        public static T MaxBy<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key)
        {
            return items.OrderByDescending(key).FirstOrDefault();
        }
    }

    /// <summary>
    /// The load case control's part of the LDCS engine: the process master, the screen's patterns,
    /// and the draught, kr and GM updates of patterns, handed on to the engine's update commands.
    /// </summary>
    public class LoadCaseControlModule
    {
        private readonly LoadCaseControlModel m_loadCaseControl;

        public LoadCaseControlModule(LoadCaseControlModel loadCaseControl)
        {
            m_loadCaseControl = loadCaseControl;
        }

        public DACProcessMasterData processMaster
        {
            get { return DACWrapperInstance.Instance.processMaster; }
        }

        public ObservableCollectionExtention<LoadPattern> loadPatterns
        {
            get { return m_loadCaseControl.LoadPatterns; }
        }

        /// <summary>The rule draughts of the patterns, and their kr and GM (UPDATE_DRAUGHT_RULE).</summary>
        public void UpdateDraught(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, ref List<string> patternNames, ref List<float> values,
            out List<float> draughts, out List<float> krs, out List<float> gms)
        {
            draughts = new List<float>();
            krs = new List<float>();
            gms = new List<float>();
            processMaster.CallRuleEngineUpdateDraughtRule(aType, ref patternNames, ref values, ref draughts, ref krs, ref gms);
        }

        /// <summary>The kr and GM of the patterns at the draughts given (UPDATE_DRAUGHT_NORULE).</summary>
        public void UpdateDraught(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, ref List<string> patternNames, ref List<float> values,
            out List<float> krs, out List<float> gms)
        {
            krs = new List<float>();
            gms = new List<float>();
            processMaster.CallRuleEngineUpdateDraughtNoRule(aType, ref patternNames, ref values, ref krs, ref gms);
        }

        /// <summary>The kr (UPDATE_KR) or GM (UPDATE_GM) of the patterns set to the values given.</summary>
        public void UpdateDraught(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, ref List<string> patternNames, ref List<float> values,
            DACProcessMasterData.CommandType command)
        {
            processMaster.CallRuleEngineUpdateKrGm(aType, ref patternNames, ref values, command);
        }

        /// <summary>The pattern is one of emergency ballast.</summary>
        public bool IsEmergencyLoadCase(string patternId)
        {
            return loadPatterns.Any(p => p.LoadPatternID.Value == patternId && p.OTLoadingCondition == ModelEnum.OTLoadingCondition.EmBallast.ToString());
        }
    }

    /// <summary>The rule set the load case control is set up for.</summary>
    public static class LDCSRuleSetupUtility
    {
        /// <summary>
        /// The class notation of the active loading case input (the principal particulars'
        /// notation, which every model, the global one included, carries).
        /// </summary>
        public static EnumClassNotation GetActiveGlobalRuleSetupEnum()
        {
            return Csrs.DataModel.DataModelService.LdcsInputs.Notation.Value;
        }
    }

    /// <summary>The project and selection facts the OT load case control's option handlers ask for.</summary>
    public static class ApplicationUtilities
    {
        /// <summary>The analysis type the check boxes give.</summary>
        public static LDCSAnalysisType SelectedAnalysis(LoadCaseControlModel model)
        {
            return model.AnalysisType.Value;
        }

        private static Csrs.DataModel.Entities.ProjectModel Project
        {
            get { return Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.DataModel.Entities.Root>("Root").ProjectModel; }
        }

        /// <summary>The project's ship type, as the rules take it: both double hull oil tanker kinds are DHOT.</summary>
        public static ShipType SelectedShipType(DACProcessMasterData processMaster)
        {
            ShipType shipType = DataConvert.ToShipType(Project.ShipType.Value);
            return shipType == ShipType.DHOTWithCorr || shipType == ShipType.DHOTWithoutCorr ? ShipType.DHOT : shipType;
        }

        /// <summary>The project's hull type; a double hull oil tanker (whose hull type gives its bulkheads) is DoubleHull.</summary>
        public static HullType SelectedHullType(DACProcessMasterData processMaster)
        {
            return SelectedShipType(processMaster) == ShipType.DHOT ? HullType.DoubleHull : DataConvert.ToHullType(Project.HullType.Value);
        }

        /// <summary>The rule version the project applies (July_2020 is 7).</summary>
        public static EnumRuleVersions SelectedSTF4Mod(DACProcessMasterData processMaster)
        {
            return Project.RuleVersionApplied.Value;
        }

        public static void SelectOTLoading(Csrs.Common.Base.DataAttribute<OTLoadingManual> selection, OTLoadingManual loadingManual)
        {
            selection.Value = loadingManual;
        }

        /// <summary>Empties the patterns taken from the engine for the screen (as the BC screen's reset does).</summary>
        public static void DeselectAllPattern(DACProcessMasterData processMaster)
        {
            processMaster.LstGuiLoadPatterns.Clear();
        }
    }

    /// <summary>The project and process master as the OT view's analysis handler reads them.</summary>
    public static class CurrentModel
    {
        public static DACWrapperInstance CurrentProcess
        {
            get { return DACWrapperInstance.Instance; }
        }

        public static CurrentProjectInfo CurrentProject
        {
            get { return new CurrentProjectInfo(); }
        }

        public sealed class CurrentProjectInfo
        {
            public CurrentProjectInfo CsrsProject
            {
                get { return this; }
            }

            public ShipType ShipType
            {
                get { return ApplicationUtilities.SelectedShipType(CurrentProcess.processMaster); }
            }

            public HullType HullType
            {
                get { return ApplicationUtilities.SelectedHullType(CurrentProcess.processMaster); }
            }

            /// <summary>The rule version the project applies (July_2020 is 7).</summary>
            public EnumRuleVersions ConstructionYear
            {
                get { return ApplicationUtilities.SelectedSTF4Mod(CurrentProcess.processMaster); }
            }

            // The OT local load case screen's names for the hull type and the rule version.
            public HullType HullForm
            {
                get { return HullType; }
            }

            public EnumRuleVersions RuleYear
            {
                get { return ConstructionYear; }
            }
        }
    }

    /// <summary>The LDCS input of a load case control model (its loading case input props, as CallRuleEngine takes them).</summary>
    public static class LdcsUtil
    {
        public static void PopulateLdcsInput(LDCSDataIntegration integration, LoadCaseControlModel model)
        {
            integration.GetLoadingCaseInputProps(model);
        }
    }

    /// <summary>The oil tanker's rule patterns and cases, generated again from the engine's run.</summary>
    public static class OilTankerLoadPatternUtil
    {
        /// <summary>The load case screen over the model generates the engine's strength patterns and cases.</summary>
        public static void GenerateRuleLoadPatternLoadCases(LoadCaseControlModel model)
        {
            model.GenerateOT_LoadPatterns();
            model.GenerateOT_LoadCases();
        }

        /// <summary>The pressure load case data of the earlier patterns goes.</summary>
        public static void ClearLoadingCaseInformation(LoadCaseControlModel model)
        {
            model.LstLoadCaseData.Clear();
        }

        /// <summary>A new user case's loading case data.</summary>
        public static LoadCaseData GetNewExtLoadingCaseObject()
        {
            return new LoadCaseData();
        }
    }

    public static class CargoProfileCalculationEngine
    {
        /// <summary>A new case's shear force adjustment: unset (-1), as for an engine case with none.</summary>
        public static double GetDefaultValueOfWBSFadj()
        {
            return -1.0;
        }
    }

    /// <summary>Patran commands of the OT view (to the Stage 1 link).</summary>
    public static class PatranInterface
    {
        public static void SendMessageToPatran(Csrs.Stage2.Common.ViewInterfaces.ISocketServices socket, string message)
        {
            Csrs.Stage2.Common.ViewInterfaces.SocketServicesForms.SendMessage2Stage1(socket, message);
        }
    }

    /// <summary>A user pattern's tank goes to the engine (its tank pattern update).</summary>
    public static class StrengthValidationHelper
    {
        public static void UpdateBallastTank(object view, LoadPattern loadPattern, TankInfo tankInfo)
        {
            var tanks = new Dictionary<int, TankInfo> { { tankInfo.tankId, tankInfo } };
            DACWrapperInstance.Instance.SaveLDCSTank(DACWrapperInstance.Instance.processMaster, ModelEnum.AnalysisType.STRENGTH, loadPattern.LoadPatternID.Value, ref tanks);
        }
    }

    /// <summary>A user pattern whose condition changed is saved again to the LDCS store (the screen's pattern of that name).</summary>
    public static class IoCContainerHelper
    {
        public static void PerformDataSourceMethod(DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, string patternName, string condition)
        {
            var screen = (LoadCaseViewModel)Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IViewModel>("LoadCaseViewModel");
            LoadPattern pattern = screen.LoadPatterns.FirstOrDefault(p => p.LoadPatternID.Value == patternName);
            if (pattern == null)
                return;
            pattern.SelLoadCondition.Value = condition;
            HighLevelDriver.LoadPatternBuildData(processMaster, aType, pattern);
        }
    }

    public static class BallastAndCargoCondition
    {
        /// <summary>The engine recalculates the pattern's ballast and cargo condition from its tanks as the screen holds them (its tank pattern update).</summary>
        public static void CalculateBallastAndCargoCondition(this DACProcessMasterData processMaster, ModelEnum.AnalysisType aType, IEnumerable<LoadCase> loadCases, string patternName)
        {
            var screen = (LoadCaseViewModel)Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IViewModel>("LoadCaseViewModel");
            LoadPattern pattern = screen.LoadPatterns.FirstOrDefault(p => p.LoadPatternID.Value == patternName);
            if (pattern == null)
                return;
            var tanks = new Dictionary<int, TankInfo>();
            foreach (LDCSCargoTanks tank in pattern.LstCargoTanks)
                tanks[tank.TankId] = new TankInfo { tankId = tank.TankId, tankName = tank.TankName.Value, tankDesign = "Cargo", tankContent = tank.IsFilled.Value ? "1" : "0", loadStatus = tank.LoadStatus };
            foreach (LDCSBallastTanks tank in pattern.LstBallastTanks)
                tanks[tank.TankId] = new TankInfo { tankId = tank.TankId, tankName = tank.TankName.Value, tankDesign = "Ballast", tankContent = tank.IsFilled.Value ? "1" : "0", loadStatus = (ModelEnum.LOADSTATUS)tank.FilledStatus };
            processMaster.CallRuleEngineUpdateTankPattern(aType, patternName, ref tanks);
        }
    }

    public static class AppUtil
    {
        public static DACWrapperInstance AppModel()
        {
            return DACWrapperInstance.Instance;
        }
    }

    /// <summary>The matches the OT view's grid handlers filter by (a case by its name, a pattern of a case, a case of a pattern).</summary>
    public class LoadCaseFilterContext
    {
        public LoadCase lc;

        public bool MatchesCaseName(LoadCase other)
        {
            return other.LoadCaseName.Value == lc.LoadCaseName.Value;
        }
    }

    public class LoadPatternFilterContext
    {
        public LoadCase lc;

        public bool MatchesPatternOfCase(LoadPattern pattern)
        {
            return pattern.LoadPatternID.Value == lc.LoadPatternID.Value;
        }
    }

    public class FatigueLoadCaseFilterContext : LoadPatternFilterContext
    {
    }

    public class LoadCaseMatchesPattern
    {
        public LoadPattern lp;

        public bool MatchesCaseOfPattern(LoadCase loadCase)
        {
            return loadCase.LoadPatternID.Value == lp.LoadPatternID.Value;
        }
    }

    public static class StaticMethods
    {
        /// <summary>
        /// Before an analysis' patterns are dropped from the screen, the engine drops them too: the
        /// patterns of the analysis other than the one kept, when the model holds any.
        /// </summary>
        public static void AnalysisTypeCheck(DACProcessMasterData processMaster, LDCSAnalysisType kept, LoadCaseControlModel model)
        {
            bool dropStrength = kept == LDCSAnalysisType.Fatigue;
            if ((dropStrength ? model.LoadPatterns : model.FatigueLoadPatterns).Count > 0)
                processMaster.DeleteAnalysisTypePatterns(dropStrength ? ModelEnum.AnalysisType.STRENGTH : ModelEnum.AnalysisType.FATIGUE, model);
        }
    }

    /// <summary>The loads module's navigation state.</summary>
    public static class WindowProperties
    {
        /// <summary>Unselects the loads module's task navigation once the load case control is left.</summary>
        public static void DesactivateNavigationButton(DACProcessMasterData processMaster)
        {
            Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.INavigation>("LoadsModuleTaskNavigation").UnSelect();
        }
    }
}

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The activated model as the OT local load case screen reaches it (its "modeling controller"):
    /// the process master, the load case control models, the global FE model and the project's ship.
    /// </summary>
    public static class ModelingController
    {
        public static ModelInstance GetModelInstance()
        {
            return new ModelInstance();
        }

        public static System.Collections.ObjectModel.ObservableCollection<LoadCaseControlModel> LoadCaseControlModels
        {
            get { return Csrs.DataModel.DataModelService.LoadCaseControlModel; }
        }

        public sealed class ModelInstance
        {
            public DACProcessMasterData processMaster
            {
                get { return DACWrapperInstance.Instance.processMaster; }
            }

            public LoadCaseControlModel LoadCaseControlModel
            {
                get { return Csrs.DataModel.DataModelService.CurrentLoadCaseControlModel; }
            }

            public Csrs.DataModel.Entities.FEDataModel GlobalModel
            {
                get { return Csrs.DataModel.DataModelService.FEDataModel.GlobalModel; }
            }

            /// <summary>The kind of the model the application has selected (as DataAccessCommonUtil.GetModelSource).</summary>
            public Csrs.Common.Base.DataAttribute<Csrs.Common.CommonEntities.ModelType> ModelType
            {
                get { return new Csrs.Common.Base.DataAttribute<Csrs.Common.CommonEntities.ModelType>(ModelComponentEntity.GetInstance().SelectedModel.ModelType); }
            }

            public CurrentModel.CurrentProjectInfo GlobalSessionInfoData
            {
                get { return CurrentModel.CurrentProject; }
            }

            /// <summary>The modeler's command line for the OT load case control (the OT Patran call).</summary>
            public string GetModelerInputString()
            {
                return DACWrapperInstance.Instance.ConstructOTPatranCall();
            }
        }
    }

    /// <summary>The session's analysis as the OT local load case screen asks it: fatigue when the activated model's analysis includes it.</summary>
    public sealed class SessionInfo
    {
        public static SessionInfo Instance { get; } = new SessionInfo();

        public Csrs.Common.Base.DataAttribute<bool> IsFatigue
        {
            get
            {
                LDCSAnalysisType type = Csrs.DataModel.DataModelService.CurrentLoadCaseControlModel.AnalysisType.Value;
                return new Csrs.Common.Base.DataAttribute<bool>(type == LDCSAnalysisType.Fatigue || type == LDCSAnalysisType.Both);
            }
        }
    }

    /// <summary>The LDCS system configuration the OT local load case screen reads on arrival.</summary>
    public sealed class SystemConfigurationManager
    {
        public static SystemConfigurationManager Instance { get; } = new SystemConfigurationManager();

        public SystemConfigurationManager systemConfigurationOperationWrapper
        {
            get { return this; }
        }

        /// <summary>
        /// Fills the control model's loading case input from the process master (as the BC screen's
        /// arrival does) and tells whether the project is configured as an oil tanker (Patran's
        /// OilTankerA: any ship but a bulk carrier, see SocketServicesForms.IsPatranShipType).
        /// </summary>
        public void LDCSSystemConfigurationIsOilTankerALDCS(DACProcessMasterData processMaster, LoadCaseControlModel model, ref bool isOilTankerA)
        {
            processMaster.ldcsDataIntegration.GetLoadingCaseInputProps(model);
            isOilTankerA = ApplicationUtilities.SelectedShipType(processMaster) != ShipType.BulkCarrier;
        }
    }

    /// <summary>The LDCS input writes the OT local load case screen makes when it is left (those of the BC screen).</summary>
    public sealed class LDCSInputWrapper
    {
        public static LDCSInputWrapper Instance { get; } = new LDCSInputWrapper();

        public void UpdateLoadCases(DACProcessMasterData processMaster, ref List<LoadCaseData> loadCaseData)
        {
            UpdatePatterns.InitUpdate(processMaster, ref loadCaseData);
        }

        public void InsertOrReplaceLoadCaseData(DACProcessMasterData processMaster, ref List<LoadCaseData> loadCaseData)
        {
            UploadPatterns.InitUpload(processMaster, ref loadCaseData);
        }
    }
}

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>The OT pattern and case generation as the OT local load case screen asks its control model for it.</summary>
    public static class LoadCaseControlModelGeneration
    {
        /// <summary>The model's strength patterns become the engine's OT patterns (the OT load case screen's generator).</summary>
        public static void GenerateOT_LoadPatterns(this LoadCaseControlModel model)
        {
            var screen = (LoadCaseViewModel)Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IViewModel>("LoadCaseViewModel");
            screen.LoadCaseControlModel = model;
            screen.GenerateOT_LoadPatterns(LDCSAnalysisType.Strength.ToString());
        }

        /// <summary>The model's strength cases become the engine's OT cases.</summary>
        public static void GenerateOT_LoadCases(this LoadCaseControlModel model)
        {
            var screen = (LoadCaseViewModel)Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.Common.Interfaces.IViewModel>("LoadCaseViewModel");
            screen.LoadCaseControlModel = model;
            screen.GenerateOT_LoadCases(LDCSAnalysisType.Strength.ToString());
        }
    }
}
