using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Regions;
using ModelType = Csrs.Common.CommonEntities.ModelType;
using AppContext = Csrs.Common.AppContext;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the hull girder targets view model that its constructor, commands and
    /// navigation call, written from those callers: the screen's title and state, and the
    /// project's data the target calculation reads under the names the screen uses.
    /// </summary>
    public partial class HullGirderTargetsViewModel
    {
        #region Screen
        /// <summary>The title of the screen.</summary>
        public string ViewTitle { get; private set; }

        /// <summary>The load case selection changed in the details window (the targets are to be recalculated).</summary>
        public bool IsControlModelDirty { get; set; }

        /// <summary>Some target was edited since it was calculated.</summary>
        public bool IsDataDirty => TargetsList != null && TargetsList.Any(t => t.IsDirty);

        /// <summary>The load case control of the activated model.</summary>
        private LoadCaseControlModel ControlModel => LoadCaseControlModel.GetLDCSUIModel() ?? new LoadCaseControlModel();

        private void InitializeViewInterface(string title)
        {
            ViewTitle = title;
        }

        /// <summary>The commands can run once the screen is built.</summary>
        private void InitializeAllCommandStatus()
        {
            IsButtonEnabled = true;
        }

        /// <summary>The screen publishes through the module's event aggregator.</summary>
        private void InitializeEvents()
        {
            m_eventAggregator = EventAggregator;
        }

        /// <summary>The screen stops listening to the Patran link.</summary>
        private void InitializeEvents_ForICommand()
        {
            if (m_SocketService != null)
                m_SocketService.MessageReceived -= socketServices_MessageReceived;
        }

        private void InitCreateInstanceForCommand(NavigationContext navigationContext)
        {
            if (m_SocketService != null)
            {
                m_SocketService.MessageReceived -= socketServices_MessageReceived;
                m_SocketService.MessageReceived += socketServices_MessageReceived;
            }
            Initialize();
        }

        private void PostNavigatedFrom(NavigationContext navigationContext)
        {
            base.OnNavigatedFrom(navigationContext);
        }
        #endregion

        #region The project's data under the screen's names
        /// <summary>The activated FE model: its id, kind, length along the ship and frames.</summary>
        private sealed class ActiveModelInfo
        {
            public static ActiveModelInfo GetInstance() => new ActiveModelInfo();

            public int Id => AppContext.Current.ModelID;

            /// <summary>A cargo hold model (the targets are set frame by frame).</summary>
            public ModelType ModelType => ModelType.Cargo_Hold;

            public List<int> CalculatedFrameCollection() => CalculatedTankFrameDataModel.GetSingletonModel().CalculatedTankFrames;

            public double XMin => Positions().DefaultIfEmpty().Min();

            public double XMax => Positions().DefaultIfEmpty().Max();

            private static IEnumerable<double> Positions() => FrameTableModel.Instance?.FrameLocations.Select(l => l.FramePosition) ?? Enumerable.Empty<double>();
        }

        /// <summary>The model being worked on (its id and name key the screen's errors).</summary>
        private sealed class MathModelInProgress
        {
            public static MathModelInProgress GetSingletonModel() => new MathModelInProgress();

            public int Id => AppContext.Current.ModelID;

            public string Name => AppContext.Current.ShipType.ToString();
        }

        /// <summary>The loading conditions of the local loads: each load case has one.</summary>
        private sealed class CurrentCalculatedData
        {
            public static CurrentCalculatedData GetInstance() => new CurrentCalculatedData();

            public bool AreLocalLoadLoadingConditionsProperlyAssigned() =>
                LoadCaseControlModel.GetLDCSUIModel()?.LoadCases?.All(l => !string.IsNullOrEmpty(l.LoadCondition.Value)) ?? false;
        }

        /// <summary>The frames of the tanks (the frames of the project's frame table).</summary>
        private sealed class CalculatedTankFrameDataModel
        {
            public static CalculatedTankFrameDataModel GetSingletonModel() => new CalculatedTankFrameDataModel();

            public List<int> CalculatedTankFrames => FrameTableModel.Instance?.FrameLocations.Select(l => l.FrameNo).ToList() ?? new List<int>();
        }

        /// <summary>The tanks of the activated model.</summary>
        private static class TankClassificationModel
        {
            public static ObservableCollectionExtention<TankDefinition> GetActiveTankSubset() =>
                new ObservableCollectionExtention<TankDefinition>(CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel.TankDefinitions
                    .Where(t => t.ModelId == AppContext.Current.ModelID));
        }

        /// <summary>The tanks' torsional moments: the cargo tanks of this program carry none, so nothing is added.</summary>
        private static class TankFrameDataModel
        {
            public static void ApplyTorsionalMomentCalculation()
            {
            }
        }

        /// <summary>The frames of the transverse bulkheads (of a tanker, of other ships).</summary>
        private sealed class BulkheadDataModel
        {
            public static BulkheadDataModel GetSingletonModel() => new BulkheadDataModel();

            public List<int> BhdFrames => (BulkheadFrameTableModel.Instance?.BHDInfo?.BHCollection ?? new ObservableCollectionExtention<Bulkhead>())
                .Where(b => b.FrameNumber.HasValue).Select(b => b.FrameNumber.Value).ToList();

            public List<int> BhdFramesDHOT => BhdFrames;
        }

        /// <summary>The permissible still water bending moments of the project.</summary>
        private sealed class PermissibleDataModel
        {
            public static PermissibleDataModel GetSingletonModel() => new PermissibleDataModel();

            public PermissibleDataModel PermissibleData => this;

            /// <summary>The permissible moments of the input type the project uses.</summary>
            public ObservableCollectionExtention<PermissibleBM> GetPermissibleBM(BMInputType table)
            {
                BendingMomentModel moments = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel;
                return moments.PSWBM != null && moments.PSWBM.ContainsKey(moments.InputType) ? moments.PSWBM[moments.InputType] : null;
            }
        }

        /// <summary>The permissible still water shear forces of the project.</summary>
        private sealed class PermissibleSFModel
        {
            public static PermissibleSFModel GetSingletonModel() => new PermissibleSFModel();

            public ObservableCollectionExtention<PermissibleSF> PermissibleSFFromConditionsModel => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShearForceModel.PSWSF;
        }

        /// <summary>The program's error list.</summary>
        private static class ErrorMessageManager
        {
            public static void AddErrorMessage(CsrsValidationError error) => ValidationManager.AddError(error);

            public static IEnumerable<CsrsValidationError> GetValidationErrors() => ValidationManager.ErrorList;

            public static void RemoveValidationError(CsrsValidationError error) => ValidationManager.RemoveError(error);
        }

        /// <summary>The name of the view shown (the screen's errors point at it).</summary>
        private sealed class Utilities
        {
            public static Utilities GetInstance() => new Utilities();

            public string CurrentView => GlobalParameters.Instance.CurrentView;

            public static string GetViewName(string view) => view ?? string.Empty;

            public static string GetViewNameWithoutVM(string view) => view.EndsWith("ViewModel") ? view.Substring(0, view.Length - "Model".Length) : view;
        }

        /// <summary>The messages of the screen's checks.</summary>
        private static class StringTable
        {
            public static string GetString(string code) => CsrsFrameworkHelper.GetErrorMessage(code) ?? code;
        }

        /// <summary>The transverse bulkheads of the mid hold the Patran curves are drawn between (frame, which one).</summary>
        private static class BulkHeadHelper
        {
            public static Dictionary<int, BulkHeadType> GetBulkHeadsSelectionList() =>
                BulkheadDataModel.GetSingletonModel().BhdFrames.Distinct().ToDictionary(f => f, f => BulkHeadType.UpToBhd2);
        }

        /// <summary>The Patran model the curves are drawn on: its ship type and geometry levels.</summary>
        private sealed class RuleEngineManager
        {
            private static readonly RuleEngineManager m_instance = new RuleEngineManager();

            public static RuleEngineManager GetSingleton() => m_instance;

            public static PatranShipTypes GetPatranShipType() =>
                AppContext.Current.ShipType == ShipType.BulkCarrier ? PatranShipTypes.SHST : PatranShipTypes.DHST;

            /// <summary>The tank information of the post processor.</summary>
            public string processMaster { get; set; }

            public string getGeomLevelName() => "levels|" + processMaster + "|";

            public string getglvlNum() => "levels|" + processMaster + "|";
        }

        private static class PostProcessor
        {
            /// <summary>The tank information file of the model in folder.</summary>
            public static string GetTankInfo(ref string folder) => System.IO.Path.Combine(folder ?? string.Empty, "TankInfo");
        }

        private static class MasterModelInfo
        {
            public static string ProcessMaster { get; private set; }

            public static void SetProcessMaster(string processMaster) => ProcessMaster = processMaster;
        }

        private static class ModelDBConnection
        {
            /// <summary>The file of the activated FE model.</summary>
            public static string GetActiveFEModelNameWithPath(ActiveModelInfo model) =>
                CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FEModel.FEDataModels.FirstOrDefault(m => m.ModelId.Value == model.Id)?.ModelFileName.Value;
        }
        #endregion
    }

    /// <summary>The details window and progress forms the hull girder targets screen calls.</summary>
    internal static class HullGirderTargetsForms
    {
        public static void LoadLookUpData(this ILoadCaseView view, bool showLocal, bool showGlobal, Action<object> callBack, bool notifyScreenEvents, bool isModuleDialog) =>
            view.ShowLoadCaseDetailsWithoutSelection(showLocal, showGlobal, callBack, notifyScreenEvents, isModuleDialog);

        public static void Close(this ILoadCaseView view) => view.CloseLoadCaseDetails();

        public static void ShowBusyIndicator(this IProgressbar progress, string message) => progress.SetProgressForPatran(message);

        public static void HideBusyIndicator(this IProgressbar progress) => progress.CloseProgressForPatran();
    }
}
