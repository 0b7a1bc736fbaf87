/*
 * Builds the data series for report charts of bending moment and shear force, positions a frame
 * ruler beside them and saves each rendered chart as a JPEG. The static counter m_count is shared
 * by every instance, and its value at construction selects what an instance prepares: 1 fills the
 * permissible bending-moment series, 2 the permissible shear-force series, and 3 only names the
 * hull girder load chart. ReportHelper supplies the model data, and Unity supplies the resource
 * provider, the root data and the hull girder loads view model. After a chart is saved,
 * ChartCompleted advances m_count and publishes either a navigation event for the next chart view
 * or a progress event of 100 that ends the capture sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media.Imaging;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.ViewModels;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Infragistics.Controls.Charts;

namespace Csrs.ReportUIModule.ViewModel
{
    internal partial class ChartViewModel : BaseViewModel
    {
        #region Declarations
        /// <summary>
        /// Used only by ChartCompleted, to publish the navigation and progress events.
        /// </summary>
        IEventAggregator m_eventAggregator;
        /// <summary>
        /// Shared by all instances. Its value when the constructor runs decides which resources and
        /// series are prepared, and ChartCompleted advances or resets it. It is public and also
        /// exposed through ImageCounter, so outside code can change the sequence too.
        /// </summary>
        public static int m_count = 1;
        /// <summary>
        /// Alternates on the completions that reset m_count to 1. When false, the next such
        /// completion requests ChartView and sets it. When true, the next one publishes the
        /// finished progress and clears it.
        /// </summary>
        public static bool isBMExecuted = false;
        /// <summary>
        /// 0 means the next completion that brings m_count to 2 navigates to ChartSFView and sets
        /// this to 1. With 1, that completion publishes the finished progress instead and sets this
        /// back to 0.
        /// </summary>
        private static int SFExecuted = 0;
        /// <summary>
        /// Backing fields for the six bending-moment series. CreateTBMItems fills the H fields with
        /// hogging-labelled values and the S fields with sagging-labelled ones.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_MswHTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MwvHTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MTotalHPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MswSTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MwvSTBMPoints;
        private ObservableCollectionExtention<CsrsChartModel> m_MTotalSPoints;
        /// <summary>
        /// Replaced on every SetLocalizeAttributeResource call. It is null only before the first
        /// call, and then descriptions come back empty.
        /// </summary>
        private IResourceProvider m_ResourceProvider;
        /// <summary>
        /// Backing fields for the six shear-force series. They stay null unless m_count was 2 when
        /// Initialize ran.
        /// </summary>
        private ObservableCollectionExtention<CsrsChartModel> m_QswPTSF;
        private ObservableCollectionExtention<CsrsChartModel> m_QwvPTSF;
        private ObservableCollectionExtention<CsrsChartModel> m_QTotalP;

        private ObservableCollectionExtention<CsrsChartModel> m_QswNTSF;
        private ObservableCollectionExtention<CsrsChartModel> m_QwvNTSF;
        private ObservableCollectionExtention<CsrsChartModel> m_QTotalN;
        /// <summary>
        /// File name without extension that SaveImage writes. Initialize sets it from m_count, and
        /// SetChartName can override it.
        /// </summary>
        private string m_ChartName;
        /// <summary>
        /// Filled lazily by the HGLViewModel getter.
        /// </summary>
        private HullGirderLoadsViewModel m_HGLViewModel;
        private IUnityContainer m_UnityContainer;

        #endregion
        /// <summary>
        /// Reads and writes the same static counter as m_count and raises no change notification.
        /// </summary>
        public static int ImageCounter
        {
            get { return m_count; }
            set { m_count = value; }
        }

        #region Constructor
        /// <summary>
        /// The order of steps matters. The container is stored before the resource provider is
        /// resolved, and the resource set is chosen before Initialize, because CreatePermissibleBM
        /// and CreatePermissibleSF look up their legend text through that provider.
        /// </summary>
        public ChartViewModel(IRegionManager regionManager,
            IEventAggregator eventAggregator, IUnityContainer unityContainer, ILoggerFacade _logger)
            : base(regionManager, eventAggregator)
        {
            m_eventAggregator = eventAggregator;
            m_UnityContainer = unityContainer;
            if (ReportHelper.GetReportOptions() != null)
            {
                // ModelID is converted to int and matched against the IDs of the root report
                // options. First throws if nothing matches, so the report's model id must exist in
                // root.ReportData.ReportOptions.
                int modelId = Convert.ToInt32(ReportHelper.GetReportOptions().ModelID);
                var root = m_UnityContainer.Resolve<Root>("Root");
                ReportOptionsForModel = root.ReportData.ReportOptions.First(option => option.ID.Equals(modelId));
            }
            SetLocalizeAttributeResource("Csrs.Resources.BendingMoment");
            // For the shear-force chart the resource set is swapped, so later lookups read
            // ShearForce resources instead of BendingMoment ones.
            if (m_count == 2)
                SetLocalizeAttributeResource("Csrs.Resources.ShearForce");
            Initialize();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Resolved on the first read from a named container registration, then cached. If the
        /// resolved object is not a HullGirderLoadsViewModel, the as cast yields null, nothing is
        /// cached, and the next read resolves again.
        /// </summary>
        public HullGirderLoadsViewModel HGLViewModel
        {
            get
            {
                if (m_HGLViewModel == null)
                {
                    m_HGLViewModel = m_UnityContainer.Resolve<IViewModel>("HullGirderLoadsViewModelForReports") as HullGirderLoadsViewModel;
                }
                return m_HGLViewModel;
            }
        }
        /// <summary>
        /// Stays null when ReportHelper returns no report options.
        /// </summary>
        public ReportOptionsModel ReportOptionsForModel { get; private set; }
        #endregion

        /// <summary>
        /// The ?? keeps an existing collection instead of replacing it. The six bending-moment
        /// series are always created, because CreatePermissibleBM and CreateTBMItems add to them.
        /// The shear-force series are created only for count 2, the only case that calls
        /// CreatePermissibleSF.
        /// </summary>
        private void Initialize()
        {
            MswHTBMPoints = MswHTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MwvHTBMPoints = MwvHTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MTotalHPoints = MTotalHPoints ?? new ObservableCollectionExtention<CsrsChartModel>();

            MswSTBMPoints = MswSTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MwvSTBMPoints = MwvSTBMPoints ?? new ObservableCollectionExtention<CsrsChartModel>();
            MTotalSPoints = MTotalSPoints ?? new ObservableCollectionExtention<CsrsChartModel>();

            if (m_count == 2)
            {
                QswPTSF = QswPTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
                QswNTSF = QswNTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
                QwvPTSF = QwvPTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
                QwvNTSF = QwvNTSF ?? new ObservableCollectionExtention<CsrsChartModel>();
                QTotalP = QTotalP ?? new ObservableCollectionExtention<CsrsChartModel>();
                QTotalN = QTotalN ?? new ObservableCollectionExtention<CsrsChartModel>();
            }

            // Count 3 prepares no series here, only the file name. Any other value leaves
            // m_ChartName null until SetChartName is called.
            switch (m_count)
            {
                case 1:
                    CreatePermissibleBM(); m_ChartName = "PermissibleSWBM";
                    break;
                case 2:
                    CreatePermissibleSF(); m_ChartName = "PermissibleSWSF";
                    break;
                case 3:
                    m_ChartName = "HGLChart";
                    break;
                default:
                    break;
            }

        }
        /// <summary>
        /// Overrides the name chosen in Initialize. It only affects images saved after this call.
        /// </summary>
        public void SetChartName(string name)
        {
            m_ChartName = name;
        }
        /// <summary>
        /// Example: Seagoing with typeOfForce "SF" gives "SeagoingSF". For a value not defined in
        /// the enum, Enum.GetName returns null, which string.Format renders as empty, leaving only
        /// the force text.
        /// </summary>
        private string CreateChartName(EnumDesignLoadScenario enumDesignLoadScenario, string typeOfForce)
        {
            string designLoadScenarioName = Enum.GetName(typeof(EnumDesignLoadScenario), enumDesignLoadScenario);
            return string.Format("{0}{1}", designLoadScenarioName, typeOfForce);
        }
        #region Bending Moment

        public ObservableCollectionExtention<CsrsChartModel> MswHTBMPoints
        {
            get { return m_MswHTBMPoints; }
            set { m_MswHTBMPoints = value; NotifyPropertyChanged("MswHTBMPoints"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> MwvHTBMPoints
        {
            get { return m_MwvHTBMPoints; }
            set { m_MwvHTBMPoints = value; NotifyPropertyChanged("MwvHTBMPoints"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> MTotalHPoints
        {
            get { return m_MTotalHPoints; }
            set { m_MTotalHPoints = value; NotifyPropertyChanged("MTotalHPoints"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> MswSTBMPoints
        {
            get { return m_MswSTBMPoints; }
            set { m_MswSTBMPoints = value; NotifyPropertyChanged("MswSTBMPoints"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> MwvSTBMPoints
        {
            get { return m_MwvSTBMPoints; }
            set { m_MwvSTBMPoints = value; NotifyPropertyChanged("MwvSTBMPoints"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> MTotalSPoints
        {
            get { return m_MTotalSPoints; }
            set { m_MTotalSPoints = value; NotifyPropertyChanged("MTotalSPoints"); }
        }


        #endregion
        #region ShearForce

        public ObservableCollectionExtention<CsrsChartModel> QswPTSF
        {
            get { return m_QswPTSF; }
            set { m_QswPTSF = value; NotifyPropertyChanged("QswPTSF"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> QwvPTSF
        {
            get { return m_QwvPTSF; }
            set { m_QwvPTSF = value; NotifyPropertyChanged("QwvPTSF"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> QTotalP
        {
            get { return m_QTotalP; }
            set { m_QTotalP = value; NotifyPropertyChanged("QTotalP"); }
        }

        public ObservableCollectionExtention<CsrsChartModel> QswNTSF
        {
            get { return m_QswNTSF; }
            set { m_QswNTSF = value; NotifyPropertyChanged("QswNTSF"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> QwvNTSF
        {
            get { return m_QwvNTSF; }
            set { m_QwvNTSF = value; NotifyPropertyChanged("QwvNTSF"); }
        }
        public ObservableCollectionExtention<CsrsChartModel> QTotalN
        {
            get { return m_QTotalN; }
            set { m_QTotalN = value; NotifyPropertyChanged("QTotalN"); }
        }

        #endregion
        #region Localization
        /// <summary>
        /// Resolves a provider from the container on every call and points it at the named resource
        /// set. Later GetLocalizeAttributeDescription calls read from that set.
        /// </summary>
        private void SetLocalizeAttributeResource(string _EnumFile)
        {
            m_ResourceProvider = m_UnityContainer.Resolve<IResourceProvider>();
            m_ResourceProvider.SetResource(_EnumFile);
        }

        /// <summary>
        /// Returns the resource text for a key, or an empty string while no provider has been set.
        /// The constructor always sets one, so after construction every lookup goes to the
        /// provider.
        /// </summary>
        private string GetLocalizeAttributeDescription(string _Key)
        {
            if (m_ResourceProvider != null)
                return m_ResourceProvider.GetResourceValue(_Key).ToString();
            else
                return string.Empty;
        }
        #endregion
        #region TBM items
        /// <summary>
        /// Appends up to six points per bending-moment output row for one load scenario. Only rows
        /// that pass the model's BMInputType filter and have a BMFactor value are used, and each
        /// component is added only when it has a value. Each point takes the row's XL as x, and its
        /// legend is a localized template filled with the localized scenario name. Nothing is
        /// cleared first, so calling it twice for one scenario adds every point twice.
        /// </summary>
        public void CreateTBMItems(EnumDesignLoadScenario _loadScenario)
        {
            BendingMomentModel bendingMoment = ReportHelper.GetBendingMomentModel();
            var bMInputType = bendingMoment.BMInputType;
            // The scenario's enum name is used as a resource key, so each scenario needs an entry
            // in the current resource set.
            string designLoadScenario = GetLocalizeAttributeDescription(_loadScenario.ToString());

            foreach (var p in bendingMoment.Outputs.Where(bMInputType).Where(o => o.BMFactor.Value.HasValue))
            {
                if (p.TotalBMItems.GetValueBasedOn(_loadScenario).Mswh.Value.HasValue)
                {
                    CsrsChartModel mswHTBM = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalBMItems.GetValueBasedOn(_loadScenario).Mswh.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_Mswh_Hog"), designLoadScenario));

                    MswHTBMPoints.Add(mswHTBM);
                }
                if (p.TotalBMItems.GetValueBasedOn(_loadScenario).Mwvh.Value.HasValue)
                {
                    CsrsChartModel mwvHTBM = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalBMItems.GetValueBasedOn(_loadScenario).Mwvh.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_Mwv_Hog"), designLoadScenario));

                    MwvHTBMPoints.Add(mwvHTBM);
                }
                if (p.TotalBMItems.GetValueBasedOn(_loadScenario).MTotalH.Value.HasValue)
                {
                    CsrsChartModel MTotalHPoint = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalBMItems.GetValueBasedOn(_loadScenario).MTotalH.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_MTotal_Hog"), designLoadScenario));

                    MTotalHPoints.Add(MTotalHPoint);
                }
                if (p.TotalBMItems.GetValueBasedOn(_loadScenario).Msws.Value.HasValue)
                {
                    CsrsChartModel mswSTBM = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalBMItems.GetValueBasedOn(_loadScenario).Msws.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_Msws_Sag"), designLoadScenario));

                    MswSTBMPoints.Add(mswSTBM);
                }
                if (p.TotalBMItems.GetValueBasedOn(_loadScenario).Mwvs.Value.HasValue)
                {
                    CsrsChartModel mwvSTBM = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalBMItems.GetValueBasedOn(_loadScenario).Mwvs.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_Mwv_Sag"), designLoadScenario));

                    MwvSTBMPoints.Add(mwvSTBM);
                }
                if (p.TotalBMItems.GetValueBasedOn(_loadScenario).MTotalS.Value.HasValue)
                {
                    CsrsChartModel MTotalSPoint = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalBMItems.GetValueBasedOn(_loadScenario).MTotalS.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_MTotal_Sag"), designLoadScenario));

                    MTotalSPoints.Add(MTotalSPoint);
                }
            }
        }

        #endregion
        #region Permissible BM
        /// <summary>
        /// Replaces the contents of five bending-moment series with lists built by the model's
        /// WhereSingle. Each call gets a legend, two selectors, a point predicate and a scenario.
        /// Clearing before AddRange keeps repeated calls from piling up points. Seagoing hogging
        /// data goes into both MswHTBMPoints and MTotalHPoints, the harbour-and-testing results go
        /// into the two Mwv collections, and MTotalSPoints is left untouched.
        /// </summary>
        public void CreatePermissibleBM()
        {
            BendingMomentModel bendingMoment = ReportHelper.GetBendingMomentModel();
            var bMInputType = bendingMoment.BMInputType;
            // The predicate tests X < 0 for the hogging series and X > 0 for the sagging ones. The
            // harbour-and-testing calls pass the _HT selector first and the seagoing selector
            // second.
            List<CsrsChartModel> resultData = bendingMoment.WhereSingle(GetLocalizeAttributeDescription("Legend_Msw_Seagoing"),
            (p) => p.Mswh, (p) => p.Mswh, (CsrsChartModel p) => (p.X < 0), EnumDesignLoadScenario.Seagoing
                );
            MswHTBMPoints.Clear();
            MswHTBMPoints.AddRange(resultData);
            resultData = bendingMoment.WhereSingle(GetLocalizeAttributeDescription("Legend_Msw_Seagoing"),
            (p) => p.Mswh, (p) => p.Mswh, (CsrsChartModel p) => (p.X < 0), EnumDesignLoadScenario.Seagoing
                );
            MTotalHPoints.Clear();
            MTotalHPoints.AddRange(resultData);
            resultData = bendingMoment.WhereSingle(GetLocalizeAttributeDescription("Legend_Msw-p_Harbour_Testing"),
            (p) => p.Mswh_HT, (p) => p.Mswh, (CsrsChartModel p) => (p.X < 0), EnumDesignLoadScenario.HarbourAndTesting
                );
            MwvHTBMPoints.Clear();
            MwvHTBMPoints.AddRange(resultData);
            resultData = bendingMoment.WhereSingle(GetLocalizeAttributeDescription("Legend_Msw_Seagoing"),
            (p) => p.Msws, (p) => p.Msws, (CsrsChartModel p) => (p.X > 0), EnumDesignLoadScenario.Seagoing
                );
            MswSTBMPoints.Clear();
            MswSTBMPoints.AddRange(resultData);
            resultData = bendingMoment.WhereSingle(GetLocalizeAttributeDescription("Legend_Msw-p_Harbour_Testing"),
            (p) => p.Msws_HT, (p) => p.Msws, (CsrsChartModel p) => (p.X > 0), EnumDesignLoadScenario.HarbourAndTesting
                );
            MwvSTBMPoints.Clear();
            MwvSTBMPoints.AddRange(resultData);
        }
        #endregion
        #region Permissible SF
        /// <summary>
        /// Follows the same pattern for shear force. It clears and refills every shear-force series
        /// except QTotalN, using the X &lt; 0 predicate for the positive values and X &gt; 0 for
        /// the negative ones. It needs those collections to exist, which Initialize guarantees only
        /// when m_count is 2.
        /// </summary>
        public void CreatePermissibleSF()
        {
            ShearForceModel shearForce = ReportHelper.GetShearForceModel();
            List<CsrsChartModel> resultData = shearForce.WhereSingle(GetLocalizeAttributeDescription("Legend_Qsw_Seagoing"),
            (p) => p.QswPos, (p) => p.QswPos, (CsrsChartModel p) => (p.X < 0), EnumDesignLoadScenario.Seagoing
                );
            QTotalP.Clear();
            QTotalP.AddRange(resultData);
            resultData = shearForce.WhereSingle(GetLocalizeAttributeDescription("Legend_Qsw_Seagoing"),
            (p) => p.QswPos, (p) => p.QswPos, (CsrsChartModel p) => (p.X < 0), EnumDesignLoadScenario.Seagoing
                );
            QswPTSF.Clear();
            QswPTSF.AddRange(resultData);
            resultData = shearForce.WhereSingle(GetLocalizeAttributeDescription("Legend_Qsw_Seagoing"),
            (p) => p.QswNeg, (p) => p.QswNeg, (CsrsChartModel p) => (p.X > 0), EnumDesignLoadScenario.Seagoing
                );
            QswNTSF.Clear();
            QswNTSF.AddRange(resultData);
            resultData = shearForce.WhereSingle(GetLocalizeAttributeDescription("Legend_Qsw_HarbourTesting"),
            (p) => p.QswPos_HT, (p) => p.QswPos, (CsrsChartModel p) => (p.X < 0), EnumDesignLoadScenario.HarbourAndTesting
                );
            QwvPTSF.Clear();
            QwvPTSF.AddRange(resultData);
            resultData = shearForce.WhereSingle(GetLocalizeAttributeDescription("Legend_Qsw_HarbourTesting"),
            (p) => p.QswNeg_HT, (p) => p.QswNeg, (CsrsChartModel p) => (p.X > 0), EnumDesignLoadScenario.HarbourAndTesting
                );
            QwvNTSF.Clear();
            QwvNTSF.AddRange(resultData);
        }
        /// <summary>
        /// Appends scenario shear-force points the way CreateTBMItems does, using every output row
        /// that has an SFFactor value. The Qsw and Qwv components are tested through
        /// Nvalue.HasValue, while the totals are tested directly. It adds to all six Q collections,
        /// so they must already exist.
        /// </summary>
        private void CreateTSFItems(EnumDesignLoadScenario _loadScenario)
        {
            ShearForceModel shearForce = ReportHelper.GetShearForceModel();
            string designLoadScenario = GetLocalizeAttributeDescription(_loadScenario.ToString());

            foreach (var p in shearForce.ShearForceOutputList.Where(o => o.SFFactor.Value.HasValue))
            {
                if (p.TotalSFItems.GetValueBasedOn(_loadScenario).QswPos.Nvalue.HasValue)
                {
                    CsrsChartModel QswpPoints = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalSFItems.GetValueBasedOn(_loadScenario).QswPos.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_QswPos"), designLoadScenario));

                    QswPTSF.Add(QswpPoints);
                }
                if (p.TotalSFItems.GetValueBasedOn(_loadScenario).QwvPos.Nvalue.HasValue)
                {
                    CsrsChartModel QwvpPoints = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalSFItems.GetValueBasedOn(_loadScenario).QwvPos.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_QwvPos"), designLoadScenario));

                    QwvPTSF.Add(QwvpPoints);
                }
                if (p.TotalSFItems.GetValueBasedOn(_loadScenario).QTotalPos.HasValue)
                {
                    CsrsChartModel QTotalpPoints = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalSFItems.GetValueBasedOn(_loadScenario).QTotalPos.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_QTotalPos"), designLoadScenario));

                    QTotalP.Add(QTotalpPoints);
                }
                if (p.TotalSFItems.GetValueBasedOn(_loadScenario).QswNeg.Nvalue.HasValue)
                {
                    CsrsChartModel QswnPoints = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalSFItems.GetValueBasedOn(_loadScenario).QswNeg.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_QswNeg"), designLoadScenario));

                    QswNTSF.Add(QswnPoints);
                }
                if (p.TotalSFItems.GetValueBasedOn(_loadScenario).QwvNeg.Nvalue.HasValue)
                {
                    CsrsChartModel QwvnPoints = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalSFItems.GetValueBasedOn(_loadScenario).QwvNeg.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_QwvNeg"), designLoadScenario));

                    QwvNTSF.Add(QwvnPoints);
                }
                if (p.TotalSFItems.GetValueBasedOn(_loadScenario).QTotalNeg.HasValue)
                {
                    CsrsChartModel QTotalnPoints = new CsrsChartModel(Convert.ToDouble(p.XL),
                        p.TotalSFItems.GetValueBasedOn(_loadScenario).QTotalNeg.Value,
                        string.Format(GetLocalizeAttributeDescription("Legend_QTotalNeg"), designLoadScenario));

                    QTotalN.Add(QTotalnPoints);
                }
            }
        }
        #endregion
        #region Draw Ruler
        /// <summary>
        /// Sets up the CsrsMultiRuler passed as sender from the frame table and principal
        /// particulars, then redraws it. The cast throws if sender is anything else. It returns
        /// without redrawing if a model or the spacing list is missing or empty, or if there are no
        /// frame locations. In that last case the start and end frames and an empty Frames1 are
        /// already set.
        /// </summary>
        public void DrawRuler(object sender)
        {
            FrameTableModel activeFrameTableModel = null;
            PrincipleParticularsModel principleParticlarsModel = null;
            BendingMomentModel bmModel = null;
            int countCollection = 0;
            int sfIndexMin = 0;
            CsrsMultiRuler customControl = (CsrsMultiRuler)sender;
            activeFrameTableModel = ReportHelper.GetFrameTableModel();
            principleParticlarsModel = ReportHelper.GetPrincipleParticularsModel();
            bmModel = ReportHelper.GetBendingMomentModel();
            if (activeFrameTableModel == null || principleParticlarsModel == null || bmModel == null || activeFrameTableModel.FrameSpacingList == null)
                return;
            countCollection = activeFrameTableModel.FrameSpacingList.Count;
            if (countCollection <= 0) return;
            // The first spacing entry's start frame is where the ruler begins. The first scale
            // interval is fixed at 80.
            customControl.Scale1Interval = 80; customControl.LengthInterval1 = Convert.ToInt32(activeFrameTableModel.FrameSpacingList[0].StartFrame);
            int sfDefinitionEndIndex = countCollection - 1;
            // The ruler ends at the last spacing entry's end frame, or at its start frame when
            // that entry has no end frame.
            if (!(activeFrameTableModel.FrameSpacingList[sfDefinitionEndIndex].EndFrame.HasValue))
            {
                customControl.LengthInterval2 = Convert.ToInt32(activeFrameTableModel.FrameSpacingList[sfDefinitionEndIndex].StartFrame);
            }
            else
            {
                customControl.LengthInterval2 = Convert.ToInt32(activeFrameTableModel.FrameSpacingList[sfDefinitionEndIndex].EndFrame);
            }
            customControl.Frames1 = new List<Frames>(countCollection);
            if (activeFrameTableModel.FrameLocationList != null &&
                activeFrameTableModel.FrameLocationList.Count > 0)
            {
                try
                {
                    // sfIndexMin becomes the FrameSpace2SF of the first frame location whose value
                    // is positive. If no value is positive, or a conversion throws (the exception
                    // is logged), it stays 0.
                    FrameLocation firstFL = activeFrameTableModel.FrameLocationList.FirstOrDefault(p => (Convert.ToDouble(p.FrameLocationValue) > 0));
                    if (firstFL != null)
                    {
                        int indexOffirstFL = activeFrameTableModel.FrameLocationList.IndexOf(firstFL);
                        sfIndexMin = Convert.ToInt32(activeFrameTableModel.FrameLocationList[indexOffirstFL].FrameSpace2SF);
                    }
                }
                catch (Exception ex)
                {
                    CsrsLogger.Error("DrawRuler()", ex, EnumCategory.Exception, EnumPriority.Low);
                }
            }
            else
            {
                return;
            }

            // Each spacing entry becomes one Frames segment, and an entry without an end frame
            // becomes a single-frame segment. Any segment that contains sfIndexMin is moved to
            // start there. Example: entries -5..10 at 0.7 and 10..50 at 0.8 with sfIndexMin 3 give
            // 3..10 and 10..50. With sfIndexMin 10 both entries contain it, so the first becomes
            // 10..10.
            foreach (FrameSpacing sfEntry in activeFrameTableModel.FrameSpacingList)
            {
                double spacing = Convert.ToDouble(sfEntry.Spacing);

                int intStart = Convert.ToInt32(sfEntry.StartFrame);

                int intEnd = sfEntry.EndFrame.Nvalue.HasValue ? Convert.ToInt32(sfEntry.EndFrame) : intStart;

                if (sfIndexMin >= intStart && sfIndexMin <= intEnd)
                    intStart = sfIndexMin;

                customControl.Frames1.Add(new Frames(intStart, intEnd, spacing));
            }
            // The second scale interval uses the ship length and the third length interval uses
            // the rule length, both read from principal particulars.
            customControl.Scale2Interval = Convert.ToDouble(principleParticlarsModel.Length);
            customControl.LengthInterval3 = Convert.ToDouble(principleParticlarsModel.RuleLength);
            customControl.InvalidateVisual();
        }

        /// <summary>
        /// Returns the value of the last frame location, which is not necessarily the largest one.
        /// It returns 0 when the frame table or its location list is missing.
        /// </summary>
        public double GetMaxXL()
        {
            double maxXL = 0;
            FrameTableModel activeFrameTableModel = ReportHelper.GetFrameTableModel();
            if (activeFrameTableModel != null && activeFrameTableModel.FrameLocationList != null)
            {
                maxXL = Convert.ToDouble(activeFrameTableModel.FrameLocationList.Last().FrameLocationValue);
            }

            return maxXL;
        }
        #endregion
        #region Save Image
        /// <summary>
        /// Writes the chart to Reports\Charts beside the current project's model file, named
        /// m_ChartName plus .jpeg at JPEG quality 100. File.Create overwrites an existing image of
        /// the same name, so each chart name keeps only its latest picture. Only when the folder is
        /// created here are both it and its Reports parent set to Hidden; an existing folder keeps
        /// its attributes.
        /// </summary>
        public void SaveImage(BitmapSource chartImage)
        {
            String savepath = Path.GetDirectoryName(ReportHelper.GetCurrentActiveProject().ModelPath)
                        + @"\Reports\Charts";
            if (!Directory.Exists(savepath))
            {
                DirectoryInfo dInfo = Directory.CreateDirectory(savepath);
                dInfo.Parent.Attributes = FileAttributes.Hidden;
                dInfo.Attributes = FileAttributes.Hidden;
            }
            using (FileStream fileStream = File.Create(savepath + '\\' + m_ChartName + ".jpeg"))
            {
                var encoder = new JpegBitmapEncoder();
                encoder.QualityLevel = 100;
                encoder.Frames.Add(BitmapFrame.Create(chartImage));

                encoder.Save(fileStream);
            }
        }

        #endregion
        /// <summary>
        /// Advances the shared chart sequence once a chart is done, then publishes what comes next.
        /// Reaching 2 requests ChartSFView when SFExecuted is 0. Otherwise it publishes progress
        /// 100 with inProgress false, resets SFExecuted and leaves m_count at 2. Reaching 3
        /// requests ChartHGLView when the hull girder load option is on and the current load type
        /// is present and selected. Every other case resets m_count to 1 and then requests
        /// ChartView or publishes the finished progress.
        /// </summary>
        public void ChartCompleted()
        {
            try
            {
                // Trace from a fresh start (count 1, both flags clear). The BM chart finishes:
                // count 2, ChartSFView, SFExecuted 1. The SF chart finishes: count 3, and with the
                // HGL option off it resets to 1, requests ChartView and sets isBMExecuted. The
                // next BM finish gives count 2 with SFExecuted 1, so the finished progress is
                // published and SFExecuted returns to 0.
                m_count++;
                if (m_count == 2)
                {
                    if (SFExecuted < 1)
                    {
                        SFExecuted += 1;
                        ReportNavigationEvent navigateTo = m_eventAggregator.GetEvent<ReportNavigationEvent>();
                        ReportNavigationEventArgs args = new ReportNavigationEventArgs();
                        args.ViewName = "ChartSFView";
                        navigateTo.Publish(args);
                    }
                    else
                    {
                        ReportImageCaptureProgressEvent imageProgress = m_eventAggregator.GetEvent<ReportImageCaptureProgressEvent>();
                        ReportImageCaptureProgressEventArgs imageArgs = new ReportImageCaptureProgressEventArgs();
                        imageArgs.Progress = 100;
                        imageArgs.inProgress = false;

                        imageProgress.Publish(imageArgs);
                        SFExecuted = 0;
                    }
                }
                else
                {
                    if (m_count == 3 && HGLViewModel != null && HGLViewModel.ReportOptions.IncludeHGLoad)
                    {
                        // Any is checked first, so the FirstOrDefault below finds an item and
                        // IsSelected is never read on null. Both compare the item's load type,
                        // converted to int, with the current load type.
                        if (ReportHelper.GetAllHullGirderLoadData().HullGirderLoadItems.Any(p => Convert.ToInt32(p.LoadType) == ReportHelper.GetCurrentHullGirderLoadType().Value))
                        {
                            if (ReportHelper.GetAllHullGirderLoadData().HullGirderLoadItems.FirstOrDefault(p => Convert.ToInt32(p.LoadType) == ReportHelper.GetCurrentHullGirderLoadType().Value).IsSelected)
                            {
                                ReportNavigationEvent navigateTo = m_eventAggregator.GetEvent<ReportNavigationEvent>();
                                ReportNavigationEventArgs args = new ReportNavigationEventArgs();
                                args.ViewName = "ChartHGLView";
                                navigateTo.Publish(args);
                                // Returning here leaves m_count at 3, so the HGL chart's own
                                // completion raises it to 4 and takes the reset path below.
                                return;
                            }
                        }
                    }
                    // Reset to 1 before any navigation is published, so a view model constructed
                    // from that navigation prepares the bending-moment chart.
                    m_count = 1;
                    if (!isBMExecuted)
                    {
                        ReportNavigationEvent navigateTo = m_eventAggregator.GetEvent<ReportNavigationEvent>();
                        ReportNavigationEventArgs args = new ReportNavigationEventArgs();
                        args.ViewName = "ChartView";
                        navigateTo.Publish(args);
                        isBMExecuted = true;
                    }
                    else
                    {
                        isBMExecuted = false;
                        ReportImageCaptureProgressEvent imageProgress = m_eventAggregator.GetEvent<ReportImageCaptureProgressEvent>();
                        ReportImageCaptureProgressEventArgs imageArgs = new ReportImageCaptureProgressEventArgs();
                        imageArgs.Progress = 100;
                        imageArgs.inProgress = false;

                        imageProgress.Publish(imageArgs);
                    }

                }
            }
            catch (Exception ex)
            {
                // The failure is logged through the static logger used elsewhere in this class.
                CsrsLogger.Error("ChartCompleted()", ex, EnumCategory.Exception, EnumPriority.Low);
            }
        }
    }
}
