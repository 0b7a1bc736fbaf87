using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Provider;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Events;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

namespace Csrs.MiscellaneousModule.ViewModel
{
    /// <summary>
    /// The hull girder targets of the batch (the HullGirderTargets piece) under the names that piece uses: the project,
    /// the activated model's load cases, the target rows the engine's targets become, the grid of
    /// active targets, and the steps of the targets' re-run.
    /// </summary>
    public partial class BatchReRunViewModel
    {
        private readonly ProjectDataProvider _projectDataProvider = new ProjectDataProvider();
        private readonly LoadCaseDataProvider _loadCaseDataProvider = LoadCaseDataProvider.Instance;
        private readonly TargetsProvider _miscellaneousProvider = new TargetsProvider();
        private readonly BatchMessages _messageBoxDataProvider = new BatchMessages();
        private readonly BatchLog _logProvider = new BatchLog();
        private BatchEvents _eventAggregatorProvider => new BatchEvents();
        private TargetsReport _reportProvider => new TargetsReport(this);
        private LoadCaseControlModel _LoadCaseControlModel;
        private bool m_IsMidshipModel;

        /// <summary>The grid of the active targets, a set per load case.</summary>
        private StructuralResultsViewModel GridSource { get; set; }

        public bool IsCalculationCompleted { get; private set; }

        /// <summary>Takes the draughts (the load cases) of the activated model the targets are worked out for.</summary>
        private void SetDraft() => _LoadCaseControlModel = ActivatedLoadCaseControl() ?? new LoadCaseControlModel();

        /// <summary>The grid the calculated targets go to (one for the run).</summary>
        private void SetAssignHGTDataGrid() => GridSource = GridSource ?? _miscellaneousProvider.GetStructuralResultsViewModelInstance;

        /// <summary>Runs the engine's targets and, where it succeeds, puts them into the grid.</summary>
        private void ReRunAndSaveHGTData()
        {
            if (CalculateHGTsFromRuleEngine() == 0)
                MapRuleEngineDataToGUIList();
        }

        /// <summary>Writes the targets worked out, a comma separated line each, into the activated model's folder.</summary>
        private void SaveHGTDataToCSVFile()
        {
            using (var target = new ManagedHGDTarget())
                target.PrintTgtData(ModelSelectedPath, m_TGTData);
        }

        private void UserConfirmation() => BusyIndicatorNotification(m_BsyIndicator);

        private void EndCalculation() => ReRunCompleted();

        /// <summary>The project and the activated model's frame range.</summary>
        private sealed class ProjectDataProvider
        {
            public Csrs.DataModel.Entities.ProjectModel ProjectModel => ModelManager.GetProjectModel();
            public PrincipleParticularsModel PrincipleParticularsModel => ModelManager.GetPrincipleParticularsModel();
            public ActiveModelFrames Model => new ActiveModelFrames();
        }

        private sealed class ActiveModelFrames
        {
            private static IEnumerable<int> Frames => FrameDataProvider.Instance.Frames;
            public string FilePath => LoadCaseDataProvider.Instance.GetModelPath(null);
            public int FrameMin => Frames.DefaultIfEmpty().Min();
            public int FrameMax => Frames.DefaultIfEmpty().Max();
        }

        /// <summary>A set of targets of a load case, as the grid shows it.</summary>
        private sealed class ActiveTargetSet
        {
            public DataAttribute<int> LCID { get; } = new DataAttribute<int>();
            public ObservableCollectionExtention<HullGirderTarget> HullGirderTargets { get; set; }
        }

        /// <summary>The active targets of the load cases, handed on to those that show them.</summary>
        private sealed class StructuralResultsViewModel
        {
            public ObservableCollection<ActiveTargetSet> ActiveTargets { get; } = new ObservableCollection<ActiveTargetSet>();
        }

        private sealed class LoadHullGirderTarget : CompositePresentationEvent<StructuralResultsViewModel>
        {
        }

        private sealed class TargetsProvider
        {
            private StructuralResultsViewModel m_results;
            public ActiveTargetSet GetActiveHGT() => new ActiveTargetSet();
            public FrameTarget GetNewHGT() => new FrameTarget();
            public ObservableCollectionExtention<BendingMoment> GetBendingMoments() => new ObservableCollectionExtention<BendingMoment>();
            public BendingMoment GetNewBendingMoment() => new BendingMoment();
            public StructuralResultsViewModel GetStructuralResultsViewModelInstance => m_results ?? (m_results = new StructuralResultsViewModel());
        }

        /// <summary>A frame's target row: the engine's moments, shear forces and deflection, each with the engine's value as its default.</summary>
        private sealed class FrameTarget : HullGirderTarget
        {
            public DataAttribute<int> LCID { get; } = new DataAttribute<int>();
            public DataAttribute<int> HGTID { get; } = new DataAttribute<int>();
            public int Frame { get; set; }
            public bool IsCalculated { get; set; }
            public bool HasChanged { get; set; }
            public DataAttribute<double> DefaultBSWCSW { get; } = new DataAttribute<double>();
            public DataAttribute<double> BSWCSW { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultBSWCWV { get; } = new DataAttribute<double>();
            public DataAttribute<double> BSWCWV { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultTSWCSW { get; } = new DataAttribute<double>();
            public DataAttribute<double> TSWCSW { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultTSWCWV { get; } = new DataAttribute<double>();
            public DataAttribute<double> TSWCWV { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultAIT { get; } = new DataAttribute<double>();
            public DataAttribute<double> AIT { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultAIW { get; } = new DataAttribute<double>();
            public DataAttribute<double> AIW { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultDeflection { get; } = new DataAttribute<double>();
            public DataAttribute<double> Deflection { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultSEQTSHR { get; } = new DataAttribute<double>();
            public DataAttribute<double> SEQTSHR { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultSW_TSWC { get; } = new DataAttribute<double>();
            public DataAttribute<double> SW_TSWC { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultWV_TSWC { get; } = new DataAttribute<double>();
            public DataAttribute<double> WV_TSWC { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultSW_BSWC { get; } = new DataAttribute<double>();
            public DataAttribute<double> SW_BSWC { get; } = new DataAttribute<double>();
            public DataAttribute<double> DefaultWV_BSWC { get; } = new DataAttribute<double>();
            public DataAttribute<double> WV_BSWC { get; } = new DataAttribute<double>();
            public ObservableCollectionExtention<BendingMoment> BendingMomentsSW { get; set; }
            public ObservableCollectionExtention<BendingMoment> BendingMomentsWV { get; set; }
            public new ObservableCollectionExtention<BendingMoment> BendingMoments { get => base.BendingMoments; set => SetBendingMoments(value); }

            /// <summary>A freshly calculated row shows no adjustment.</summary>
            public void ResetCalculationStatus() => IsLoadAdjusted = false;
        }

        // The HullGirderLoads piece (the loads' balancing and distribution to the targets, the targets' reset) under its names: the
        // assessment is the activated model, the caches are the project's targets and the batch's load items.
        private List<RuleEngineHGT> m_ReHGTs = new List<RuleEngineHGT>();
        private TargetSet ActiveHullGirderTargets { get; set; }
        private LoadItem ActiveHullGirderLoadItem { get; set; }

        /// <summary>The balanced and distributed loads change the targets' results shown.</summary>
        private void UpdateHullAdjustmentResult() => RaisePropertyChanged("ActiveHullGirderTargets");

        /// <summary>Works the hull girder loads out again.</summary>
        private void AutoCalc() => HulgriderLoadCalculation();

        /// <summary>Reads the activated model's targets with the loads adjusted to them.</summary>
        private void FetchAndLoadLoadouts() => ActiveHullGirderTargets = GlobalCacheManager.GetActiveHullGirderTargets();

        /// <summary>Shows the reset value of the property.</summary>
        private void SetValuesForReset(string propertyName) => RaisePropertyChanged(propertyName);

        /// <summary>The activated model's targets as a list the batch clears and walks.</summary>
        private sealed class TargetSet : IEnumerable<HullGirderTarget>
        {
            private readonly ActiveHullGirderTargets m_targets;
            private TargetSet(ActiveHullGirderTargets targets) => m_targets = targets;
            public static implicit operator TargetSet(ActiveHullGirderTargets targets) => new TargetSet(targets);
            private IEnumerable<HullGirderTarget> Targets => (IEnumerable<HullGirderTarget>)m_targets?.ActiveTargets ?? new HullGirderTarget[0];
            public void Clear() => m_targets?.ActiveTargets?.Clear();
            public IEnumerator<HullGirderTarget> GetEnumerator() => Targets.GetEnumerator();
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
        }

        /// <summary>The hull girder loads of an assessment (model).</summary>
        private sealed class LoadItem
        {
            public AssessmentItem AssessmentItem { get; } = new AssessmentItem();
            public bool IsActive { get; set; } = true;
        }

        private static class LoadingConditionFactory
        {
            public static LoadItem CreateLoadingConditionItem() => new LoadItem();
        }

        private sealed class TargetsCache
        {
            public ObservableCollection<ActiveHullGirderTargets> ActiveHullGirderTargets => CurrentRoot.HullGirderTargetsModel.ProjectHullGirderTargets;
        }

        private sealed class LoadsCache
        {
            public static readonly LoadsCache Instance = new LoadsCache();
            public List<LoadItem> HullGirderLoadItems { get; } = new List<LoadItem>();
        }

        private static class GlobalCacheManager
        {
            public static TargetsCache GetHullGirderCache() => new TargetsCache();
            public static ActiveHullGirderTargets GetActiveHullGirderTargets() => HullGirderTargetsModel.GetActiveHullGirderTargets();
            public static LoadsCache GetLoadsCache() => LoadsCache.Instance;
            public static void AddToLog(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        /// <summary>The assessment: the activated model, its length along the ship (the frame table's) and its kind.</summary>
        private sealed class Assessment
        {
            public AssessmentItem AssessmentItem => new AssessmentItem { AsmtItemKey = ModelManager.GetActivatedFEModel()?.ModelId.Value ?? 0 };
            private static IEnumerable<double> Positions => FrameLocations?.Select(l => l.XLocation) ?? Enumerable.Empty<double>();
            public DataAttribute<double> CSRSModelMinLength => new DataAttribute<double>(Positions.DefaultIfEmpty().Min());
            public DataAttribute<double> CSRSModelMaxLength => new DataAttribute<double>(Positions.DefaultIfEmpty().Max());
            public Assessment FacilityInformation => this;
            public Csrs.Common.CommonEntities.ModelType ModelType => Csrs.Common.CommonEntities.ModelType.FE;
        }

        private static class AssessGlobal
        {
            public static Assessment GetActiveAssessment() => new Assessment();
            /// <summary>No weight verification runs in the batch.</summary>
            public static bool IsWeightCDSLVerification => false;
        }

        /// <summary>An engine error of a step: logged with the engine's code.</summary>
        private sealed class FEAError
        {
            public enum FEATypes { AdjustmentFEA }
            private readonly int m_code;
            private readonly FEATypes m_type;
            public FEAError(int code, FEATypes type) { m_code = code; m_type = type; }
            public bool WriteLog()
            {
                CsrsFrameworkHelper.Log(m_type + " error " + m_code, EnumCategory.Error, EnumPriority.High);
                return true;
            }
        }

        private sealed class ErrorMessage
        {
            public enum Error { GenericErrorProcessingRequest }
            private readonly Error m_error;
            public ErrorMessage(Error error) => m_error = error;
            public void WriteLog() => CsrsFrameworkHelper.Log(CsrsFrameworkHelper.GetErrorMessage(m_error.ToString()) ?? m_error.ToString(), EnumCategory.Error, EnumPriority.High);
        }

        private sealed class BatchMessages
        {
            public void Show(string message, Window owner, params bool[] buttons) => CsrsFrameworkHelper.Log(message, EnumCategory.Error, EnumPriority.High);
        }

        private sealed class BatchLog
        {
            public void WriteEvent(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private sealed class BatchEvents
        {
            public void PublishEvent<TEvent>(StructuralResultsViewModel payload) where TEvent : CompositePresentationEvent<StructuralResultsViewModel>, new()
            {
                if (CsrsFrameworkHelper.Container != null && CsrsFrameworkHelper.Container.IsRegistered<IEventAggregator>())
                    CsrsFrameworkHelper.Container.Resolve<IEventAggregator>().GetEvent<TEvent>().Publish(payload);
            }
        }

        private sealed class TargetsReport
        {
            private readonly BatchReRunViewModel m_batch;
            public TargetsReport(BatchReRunViewModel batch) => m_batch = batch;
            public void PopulateReportIntoGrid() => m_batch.RaisePropertyChanged("GridSource");
        }

        private static class Resource_EN_GB
        {
            public static class Localization
            {
                public static string Fatal => CsrsFrameworkHelper.GetErrorMessage("Fatal") ?? "Fatal";
            }
        }
    }
}

namespace Csrs.DataModel.Provider
{
    /// <summary>The tanks of the activated model.</summary>
    public sealed class TankDataProvider
    {
        public static TankDataProvider Instance { get; } = new TankDataProvider();
        public IEnumerable<TankDefinition> Tanks => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel.TankDefinitions
            .Where(t => t.ModelId == (ModelManager.GetActivatedFEModel()?.ModelId.Value ?? 0));
    }

    /// <summary>The frames of the frame table, by number.</summary>
    public sealed class FrameDataProvider
    {
        public static FrameDataProvider Instance { get; } = new FrameDataProvider();
        public IEnumerable<int> Frames => (FrameTableModel.Instance?.FrameLocations ?? new ObservableCollectionExtention<FrameLocation>()).Select(l => l.FrameNo);
        public FrameLocation GetFrameByNumber(int frame) => FrameTableModel.Instance?.FrameLocations.FirstOrDefault(l => l.FrameNo == frame) ?? new FrameLocation();
    }

    /// <summary>The frames of the transverse bulkheads.</summary>
    public sealed class BhdFrameDataProvider
    {
        public static BhdFrameDataProvider Instance { get; } = new BhdFrameDataProvider();
        public IEnumerable<int> BHDFrames => (BulkheadFrameTableModel.Instance?.BHDInfo?.BHCollection ?? new ObservableCollectionExtention<Bulkhead>())
            .Where(b => b.FrameNumber.HasValue).Select(b => b.FrameNumber.Value);
    }

    /// <summary>The project's permissible still water bending moments of an input.</summary>
    public sealed class MidShipLoadingConditionDataProvider
    {
        public static MidShipLoadingConditionDataProvider Instance { get; } = new MidShipLoadingConditionDataProvider();
        public ObservableCollectionExtention<PermissibleBM> GetMidShipPermissibleData(BMInputType input)
        {
            BendingMomentModel moments = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BendingMomentModel;
            return moments.PSWBM != null && moments.PSWBM.ContainsKey(input) ? moments.PSWBM[input] : new ObservableCollectionExtention<PermissibleBM>();
        }
    }

    /// <summary>The activated model's kind, file and current load case.</summary>
    public sealed class LoadCaseDataProvider
    {
        public static LoadCaseDataProvider Instance { get; } = new LoadCaseDataProvider();

        /// <summary>The targets are set frame by frame: a cargo hold model.</summary>
        public Csrs.Common.CommonEntities.ModelType GetModelType(string modelPath = null) => Csrs.Common.CommonEntities.ModelType.Cargo_Hold;

        public string GetModelPath(object caller) => ModelManager.GetActivatedFEModel()?.ModelFileName.Value;

        public DataAttribute<int> CurrentLoadCaseId => new DataAttribute<int>(ModelManager.GetLDCSModel(ModelManager.GetActivatedFEModel())?.SelectedAnalysisLCSId ?? 0);
    }

    /// <summary>The frames' section properties.</summary>
    public sealed class FrameSpaceDataProvider
    {
        public static FrameSpaceDataProvider Instance { get; } = new FrameSpaceDataProvider();
        public IEnumerable<FramePropertyDataModel> BulkReRunExecute() => FramePropertyDataModel.CalculateFramePropertyCollection();
    }
}
