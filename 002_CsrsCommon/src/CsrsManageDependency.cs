/*
 * Holds a fixed in-memory table of view rows and answers lookups over it in either direction. Each
 * row links a view name, task-pane key, model key, module key, workflow number and the ship types
 * it applies to. The static constructor fills the table before first use, and every lookup scans
 * it in table order, returning the first matching row. Module and task-pane keys are turned into
 * display text by two resource providers, each created on first use. The dirty-state helpers fetch
 * model objects by reflection from a cached root object, set IsDirty, and call the OnNotify
 * delegates that views attach through SubscribeView.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Reflection;

namespace Csrs.Common{
    /// <summary>
    /// CSRS view definition
    /// </summary>
    public class CsrsManageDependency{
        /// <summary>
        /// The view table. It is filled once by the static constructor and never cleared. Every
        /// lookup walks it front to back with Find or FirstOrDefault, so when several rows match,
        /// the one added earliest wins. Each row also holds the OnNotify delegate that
        /// SubscribeView adds to, so subscriptions last as long as the rows do.
        /// </summary>
        private static List<CsrsViewInfo> m_ViewInfolst;
        /// <summary>
        /// Root data object, resolved on the first GetModel call and reused after that. Reset sets
        /// it back to null, so the next GetModel resolves it again from the service locator. Model
        /// objects are read as properties of this object.
        /// </summary>
        private static object m_root;
        #region ResourceProvider
        /// <summary>
        /// Provider for module display names, created lazily by GetModule and initialised with the
        /// module-name resource set. It is kept apart from m_resourceProvider because each provider
        /// is initialised against a different resource set.
        /// </summary>
        private static IResourceProvider m_resProvider;
        #endregion
        #region
        /// <summary>
        /// Provider for task-pane display names, created lazily by GetTaskName and initialised with
        /// the task-pane resource set. Task names and module names therefore resolve from separate
        /// sources.
        /// </summary>
        private static IResourceProvider m_resourceProvider;
        #endregion
        #region CSRS views info related done
        /// <summary>
        /// The runtime runs a static constructor once, before the first access to any static
        /// member, so every public lookup below sees a filled table without an explicit setup call.
        /// </summary>
        static CsrsManageDependency(){
            InitializeViewTable();
        }
        /// <summary>
        /// Global initilization of CSRS, which assocoates modules, views and models
        /// Each view should be register into table.
        /// </summary>
        private static void InitializeViewTable(){
            // Keeps any list already present and appends rows to it. When the static constructor
            // runs, the field is still null, so a new list is made.
            m_ViewInfolst = m_ViewInfolst ?? new List<CsrsViewInfo>();
            ///Add the views into the table
            m_ViewInfolst.Add(new CsrsViewInfo(1,1, "ProjectView", "ProjectSetup", "ProjectView", "ProjectModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            // This row and the next share the task string and model string but list disjoint ship
            // types: BulkCarrier here, the two DHOT types on the next row. Lookups that filter by
            // the current ship type, such as GetViewByModel and GetTaskName, pick one row per ship
            // type. Unfiltered lookups by model always return this earlier row.
            m_ViewInfolst.Add(new CsrsViewInfo(2,2, "PrincipleParticularsView", "PrincipleParticulars", "PrincipleParticularsView", "PrincipleParticularsModel", "BasicDataModule", "BulkCarrier"));
            m_ViewInfolst.Add(new CsrsViewInfo(4,2, "PrincipleParticularsDHOTBHDView", "PrincipleParticulars", "PrincipleParticularsDHOTBHDView", "PrincipleParticularsModel", "BasicDataModule", "DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(7,3, "FrameTableView", "FrameTable", "FrameTableView", "FrameTableModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(8,4, "BulkHeadFrameTableView", "BulkheadFrameTable", "BulkHeadFrameTableView", "BulkheadFrameTableModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(9,5, "WebFrameTableView", "WebFrameTable", "WebFrameTableView", "WebFrameTableModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(10,6, "BulkheadInformation", "BulkheadInformation", "BulkheadInformation", "BulkheadInformationModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            
            m_ViewInfolst.Add(new CsrsViewInfo(11,7, "CompartmentsView", "CompartmentInformation", "CompartmentsView", "CompartmentInformationModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(12,8, "BendingMomentView", "BendingMoment", "BendingMomentView", "BendingMomentModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(13,9, "ShearForceView", "ShearForce", "ShearForceView", "ShearForceModel", "BasicDataModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(14,10, "DraughtView", "Draught", "DraughtView", "DraughtModel", "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            // CargoTankView and the CargoHoldView row after it carry the same numbers and the same
            // model string and split the ship types between them. For a BulkCarrier ship,
            // GetViewByModel("CargoTankModel") fails this row's ship-type test and returns
            // CargoHoldView. GetModuleKey("CargoTankModel") returns LoadsModule from this row for
            // any ship type.
            m_ViewInfolst.Add(new CsrsViewInfo(15,11, "CargoTankView", "CargoTank", "CargoTankView", "CargoTankModel", "LoadsModule", "DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(15,11, "CargoHoldView", "CargoHold", "CargoHoldView", "CargoTankModel", "LoadsModule", "BulkCarrier"));
            m_ViewInfolst.Add(new CsrsViewInfo(16,12, "DeckLoadingView", "DeckLoading", "DeckLoadingView", "DeckLoadingModel", "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            // SectionView and LongitudinalModelingView, further down, share LongModelinglModel.
            // Model lookups for that key therefore return SectionView, since it comes first.
            m_ViewInfolst.Add(new CsrsViewInfo(17,13, "SectionView", "Section", "SectionView", "LongModelinglModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            // GeometryModel appears on this row and the five after it.
            // GetViewByModel("GeometryModel") returns GeometryView, while TriggerViews or a
            // model-based RemoveDirty for that key notify the subscribers of all six rows.
            m_ViewInfolst.Add(new CsrsViewInfo(18,14, "GeometryView", "Geometry", "GeometryView", "GeometryModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(19,15, "StrakeView", "Strake", "StrakeView", "GeometryModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(20,16, "StiffenerView", "Stiffener", "StiffenerView", "GeometryModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(21,17, "EPPView", "EPP", "EPPView", "GeometryModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(22,18, "CompartmentView", "Compartment", "CompartmentView", "GeometryModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            //Input-Validation view module is use to check LongModeling, so associate it with LongModel views.
            m_ViewInfolst.Add(new CsrsViewInfo(23,19, "InputValidationView", "InputValidation", "InputValidationView", "GeometryModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(24,20, "LongitudinalModelingView", "LongitudinalModeling", "LongitudinalModelingView", "LongModelinglModel", "LongitudinalModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(25,21, "SectionAssessmentView", "LongitudinalAssessment", "SectionAssessmentView", "AssessmentModel", "LongitudinalAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(26,null, "MaterialsView", "Materials", "MaterialsView", "ProjectLibrary", "ResourcesModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(27,null, "StiffenersView", "Stiffener", "StiffenersView", "ProjectLibrary", "ResourcesModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(28,22, "SteelCoilView", "SteelCoil", "SteelCoilView", "SteelCoilModel", "LoadsModule", "BulkCarrier"));
            
            // This row has no model, so GetModelByView("BowImpactView") returns null through
            // GetModel's empty-name check.
            m_ViewInfolst.Add(new CsrsViewInfo(29,23, "BowImpactView", "BowImpactView", "BowImpactView", null, "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(31,null, "CsrsTxModelingView", null, "CsrsTxModelingView", "TxModelingModel", "TransverseModelingModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            
            m_ViewInfolst.Add(new CsrsViewInfo(32,null, "AddModelView", "AddModel", "AddModelView", "FEModel", "FEModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(33,null, "ImportModelView", "ImportModel", "ImportModelView", "ImportModel", "FEModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(34, null, "TankDetectionView", "TankDetection", "TankDetectionView", "TankDetectionModel", "FEModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(35, null, "TankVolumeView", "TankVolume", "TankVolumeView", "TankVolumeModel", "FEModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            // This BC row and the OT row after it share the task string LDCS and the model
            // LDCSModel and are split by ship type. GetTaskName and GetViewByModel pick between
            // them using the current ship type.
            m_ViewInfolst.Add(new CsrsViewInfo(36, null, "BCLoadCaseControlView", "LDCS", "BCLoadCaseControlView", "LDCSModel", "LoadsModule", "BulkCarrier"));
            m_ViewInfolst.Add(new CsrsViewInfo(37, null, "OTLoadCaseControlView", "LDCS", "OTLoadCaseControlView", "LDCSModel", "LoadsModule", "DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(38, null, "LocalLoadsView", "LocalLoads", "LocalLoadsView", "LocalLoadsModel", "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(39, null, "ElementAttributesView", "ElementAttributes", "ElementAttributesView", "ElementAttributesModel", "FEModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(40, null, "FramePropertiesView", "FrameProperties", "FramePropertiesView", "FramePropertyModel", "FEModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(41, null, "BoundaryConditionsView", "BoundaryConditions", "BoundaryConditionsView", "BoundaryConditionsModel", "FEModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(42, null, "HullGirderTargetsView", "HullGirderTargets", "HullGirderTargetsView", "HullGirderTargetsModel", "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(43, null, "HullGirderLoadsView", "HullGirderLoads", "HullGirderLoadsView", "HullGirderLoadsModel", "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(44, null, "PanelOpeningView", "PanelOpening", "PanelOpeningView", "PanelOpeningModel", "StrengthAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(45, null, "YieldingEvaluationView", "YieldingEvaluation", "YieldingEvaluationView", "YieldingEvaluationModel", "StrengthAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(59, null, "PanelBucklingView", "PanelBuckling", "PanelBucklingView", "PanelBucklingModel", "StrengthAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(46, null, "SolutionView", "Solution", "SolutionView", "SolutionModel", "SolutionModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            // Most report rows reuse the model keys of earlier working views, such as
            // ProjectModel, FEModel and ElementAttributesModel. Single-result model lookups for
            // those keys reach the earlier rows first. TriggerViews and a model-based RemoveDirty
            // still notify these report rows as well.
            m_ViewInfolst.Add(new CsrsViewInfo(47, null, "ReportBasicDataSelectionView", "ReportBasicData", "ReportBasicDataSelectionView", "ProjectModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(48, null, "ReportFEModelOptionsView", "ReportFEModel", "ReportFEModelOptionsView", "FEModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(49, null, "ReportElemAttributesOptionsView", "ReportElemAttributes", "ReportElemAttributesOptionsView", "ElementAttributesModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(50, null, "ReportFrameInfoOptionsView", "ReportFrameProperties", "ReportFrameInfoOptionsView", "FramePropertyModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(51, null, "ReportTankInfoOptionsView", "ReporTankInfo", "ReportTankInfoOptionsView", "CargoTankModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(55, null, "ReportBoundaryConditionsOptionsView", "ReportBoundaryConditions", "ReportBoundaryConditionsOptionsView", "BoundaryConditionsModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(52, null, "ReportLoadsView", "ReporLoads", "ReportLoadsView", "LocalLoadsModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(53, null, "ReportLDCsOptionsView", "ReporLDCs", "ReportLDCsOptionsView", "LDCSModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(54, null, "ReportHullGirderTargetsView", "ReportHullGirderTargets", "ReportHullGirderTargetsView", "HullGirderTargetsModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(56, null, "ReportHullGirderLoadsView", "ReportHullGirderLoads", "ReportHullGirderLoadsView", "HullGirderLoadsModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(57, null, "ReportStrengthAssessView", "ReporStrengthAssessment", "ReportStrengthAssessView", "StrengthAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(58, null, "ReportYieldingOptionsView", "ReportYielding", "ReportYieldingOptionsView", "StrengthAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(60, null, "FineMeshScreeningView", "FineMeshScreening", "FineMeshScreeningView", "FineMeshScreeningModel", "StrengthAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(61,61, "FatigueFMScreeningView", "FatigueFMScreening", "FatigueFMScreeningView", "FatigueScreeningModel", "FatigueAssessmentModule","BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(61,61, "FatigueFMScreeningView", "FatigueScreening", "FatigueFMScreeningView", "FatigueScreeningModel", "FatigueAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(62, null, "ColumnBucklingView", "ColumnBuckling", "ColumnBucklingView", "ColumnBucklingModel", "StrengthAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(63, null, "ReportPanelBucklingView", "ReportPanelBuckling", "ReportPanelBucklingView", "StrengthAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(64, null, "ReportColumnBucklingView", "ReportColumnBuckling", "ReportColumnBucklingView", "StrengthAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(65, null, "ReportFMScreeningOptionsView", "ReportFineMeshScreening", "ReportFMScreeningOptionsView", "StrengthAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));

            m_ViewInfolst.Add(new CsrsViewInfo(66, null, "ReportFatigueAssessView", "ReportFatigueAssessment", "ReportFatigueAssessView", "FatigueAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(67, null, "ReportFatigueScreeningOptionsView", "ReportFatigueScreening", "ReportFatigueScreeningOptionsView", "FatigueAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(68, null, "ReportFatigueAssessEvaluationView", "ReportFatigueAssessEvaluation", "ReportFatigueAssessEvaluationView", "FatigueAssessmentModel", "ReportUIModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(69, 69, "FatigueAssessmentView", "FatigueAssessment", "FatigueAssessmentView", "FatigueAssessmentModel", "FatigueAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(70, 70, "RelativeDisplacementView", "RelativeDisplacement", "RelativeDisplacementView", "RelativeDisplacementModel", "MiscellaneousModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(71, 71, "FineMeshFEModelView", "FineMeshFELocalModel", "FineMeshFEModelView", "FineMeshFEModel", "FELocalModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(72, 72, "FELocalModelLoadsView", "FELocalModelLoads", "FELocalModelLoadsView", "FEModel", "FELocalModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(73, 73, "EnforceBoundaryConditionsView", "EnforceBoundaryConditions", "EnforceBoundaryConditionsView", "EnforcedBoundaryConditionsModel", "EnforceBoundaryConditionsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(74, 74, "ElementsMappingView", "ElementsMapping", "ElementsMappingView", "ElementsMappingModel", "FELocalModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(75, 75, "TankDetectionLocalView", "TankDetectionLocal", "TankDetectionLocalView", "TankDetectionLocalModel", "FELocalModelModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(76, null, "HatchCoverLoadsView", "HatchCoverLoads", "HatchCoverLoadsView", "HatchCoverLoadsModel", "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(77, null, "HullGirderLocalLoadsView", "HullGirderLoads", "HullGirderLocalLoadsView", "HullGirderLoadsModel", "LoadsModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(78, null, "YieldingEvaluationLocalView", "YieldingEvaluation", "YieldingEvaluationLocalView", "YieldingEvaluationModel", "StrengthAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            // A second BC/OT pair reuses LDCS and LDCSModel. Model lookups for LDCSModel still
            // resolve to the earlier control-view rows, and GetTaskNames for LoadsModule lists
            // LDCS once for each pair.
            m_ViewInfolst.Add(new CsrsViewInfo(79, null, "BCLoadCaseLocalView", "LDCS", "BCLoadCaseLocalView", "LDCSModel", "LoadsModule", "BulkCarrier"));
            m_ViewInfolst.Add(new CsrsViewInfo(80, null, "OTLoadCaseLocalView", "LDCS", "OTLoadCaseLocalView", "LDCSModel", "LoadsModule", "DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(81, null, "QuickBucklingView", "QuickBuckling", "QuickBucklingView", "QuickBucklingModel", "StrengthAssessmentModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
            m_ViewInfolst.Add(new CsrsViewInfo(82, 82, "BatchReRunView", "BatchReRun", "BatchReRunView", "RelativeDisplacementModel", "MiscellaneousModule", "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr"));
        }
        /// <summary>
        /// This method should be called after new project creation or import project, so that to init some thing
        /// </summary>
        public static void Initialize() {

        }

        /// <summary>
        /// Get module name based on associated model name
        /// </summary>
        /// <param name="model">Model name</param>
        /// <returns>Module name</returns>
        public static string GetModule(string model) {
            // The provider is created on the first call rather than in the static constructor, so
            // the service locator only has to be ready when a module name is first requested.
            if (m_resProvider == null) {
                m_resProvider = CSRSServiceLocator.Current.Resolve<IResourceProvider>();
                m_resProvider.Initialize("Csrs.Resources.ModulesName");
            }
            // Matches the model name case-insensitively with no ship-type filter; the first row
            // wins. A null model also matches any row whose model is null, because String.Compare
            // treats two nulls as equal. The module key found is resolved to display text; a
            // resource that is not a string gives null through the as-cast.
            CsrsViewInfo _viewInfo = m_ViewInfolst.Find(X => String.Compare(X.ModelName, model, true) == 0);
            if (_viewInfo != null) {
                return m_resProvider.Resolve(_viewInfo.ModuleName) as String;
            }

            return null;
        }


        /// <summary>
        /// Get module key string based on associated model name
        /// </summary>
        /// <param name="model">Model name</param>
        /// <returns>module key string</returns>
        public static string GetModuleKey(string model){
            // Uses the same row match as GetModule but returns the raw module key without touching
            // a provider. For example, "cargotankmodel" gives "LoadsModule".
            CsrsViewInfo _viewInfo = m_ViewInfolst.Find(X => String.Compare(X.ModelName, model, true) == 0);
            if (_viewInfo != null){
                return _viewInfo.ModuleName;
            }

            return null;
        }

        /// <summary>
        /// Trigger View to check model dirty state and update task pane
        /// </summary>
        public static void TriggerViews(IEnumerable<string> models){
            // Null or empty input returns at once. Count() enumerates the sequence here, and
            // Contains enumerates it again for every table row, so models should be a collection
            // that can be read repeatedly.
            if (models == null || models.Count() == 0){
                return;
            }
            // Membership uses the default case-sensitive string equality, unlike the
            // case-insensitive compares elsewhere, so names must match the table spelling exactly.
            // The query is lazy and runs in the foreach below.
            var _views = from X in m_ViewInfolst
                         where models.Contains(X.ModelName)
                         select X;

            // One model can sit on several rows, so it may be flagged more than once, and each
            // row's subscribers get their own call; GeometryModel, for instance, reaches six rows.
            // A model whose LastTouchedAt is still DateTime.MinValue stays clean, and its views
            // are not notified.
            foreach (var x in _views){
                var _model = GetModel(x.ModelName);
                if (_model != null && _model.LastTouchedAt != DateTime.MinValue){
                    _model.IsDirty = true;
                    if (x.OnNotify != null){
                        x.OnNotify(x.Name, true);
                    }
                }
            }
        }

        /// <summary>
        /// Mark touched models dirty
        /// </summary>
        /// <param name="models">Model names</param>
        public static void SetDirty(IEnumerable<string> models){
            if (models == null || models.Count() == 0){
                return;
            }
            // Selects rows the same way as TriggerViews but only flags the models. No OnNotify
            // call is made, so subscribed views are not told.
            var _views = from X in m_ViewInfolst
                         where models.Contains(X.ModelName)
                         select X;

            foreach (var x in _views){
                var _model = GetModel(x.ModelName);
                if (_model != null && _model.LastTouchedAt != DateTime.MinValue){
                    _model.IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Get asscociated model based on input view name
        /// </summary>
        /// <param name="viewName">name of the view</param>
        /// <returns>asscociated model</returns>
        public static BaseItem GetModelByView(string viewName){
            if (!String.IsNullOrEmpty(viewName)){
                // Matches the view name case-insensitively, takes the first row, and fetches its
                // model by reflection through GetModel. A row without a model name gives null.
                CsrsViewInfo _viewInfo = m_ViewInfolst.FirstOrDefault(V => String.Compare(V.Name, viewName, true) == 0);
                if (_viewInfo != null) {
                    return GetModel(_viewInfo.ModelName);
                }
            }
            return null;
        }

        /// <summary>
        /// Get Workflow id based on input view name
        /// </summary>
        /// <param name="viewName">name of the view</param>
        /// <returns>WF ID</returns>
        public static int? GetWorkflowByView(string viewName){
            if (!String.IsNullOrEmpty(viewName)){
                // Returns the row's Workflow as stored. A row with a null workflow therefore gives
                // the same null as an unknown view, and callers cannot tell the two apart.
                CsrsViewInfo _viewInfo = m_ViewInfolst.Find(V => String.Compare(V.Name, viewName, true) == 0);
                if (_viewInfo != null) {
                    return _viewInfo.Workflow;
                }
            }
            return null;
        }

        /// <summary>
        /// Get Workflow id based on input model name
        /// </summary>
        /// <param name="modelname">name of the model</param>
        /// <returns>WF ID</returns>
        public static int? GetWorkflowByModel(string modelname){
            if (!String.IsNullOrEmpty(modelname)){
                // Several rows can share a model, so this returns the workflow of the first one in
                // table order, whatever the current ship type.
                CsrsViewInfo _viewInfo = m_ViewInfolst.Find(V => String.Compare(V.ModelName, modelname, true) == 0);
                if (_viewInfo != null) {
                    return _viewInfo.Workflow;
                }
            }
            return null;
        }

        /// <summary>
        /// Get view name associated with input model name
        /// </summary>
        /// <param name="modelName">name of the model</param>
        /// <returns>view name asscoiated</returns>
        public static string GetViewByModel(string modelName){
            if (!String.IsNullOrEmpty(modelName)){
                // Unlike the other model lookups, this one also requires the row's ship-type
                // string to contain the current ship type's name. The test is a substring search
                // over the pipe-separated list; for example, "DHOTWithoutCorr" is found in
                // "BulkCarrier|DHOTWithCorr|DHOTWithoutCorr". AppContext.Current.ShipType is read
                // again for every row tested.
                CsrsViewInfo _viewInfo = m_ViewInfolst.FirstOrDefault(V => String.Compare(V.ModelName, modelName, true) == 0 && V.ShipType.Contains(AppContext.Current.ShipType.ToString()));
                if (_viewInfo != null) {
                    return _viewInfo.Name;
                }
            }
            return null;
        }

        /// <summary>
        /// Get Model name based on input view name
        /// </summary>
        /// <param name="viewName">name of the view</param>
        /// <returns>model name</returns>
        public static string GetModelNameByView(string viewName){
            if (!String.IsNullOrEmpty(viewName)){
                // Matches case-insensitively and takes the first row. Returns the stored model
                // key, which may be null, without resolving the model object.
                CsrsViewInfo _viewInfo = m_ViewInfolst.FirstOrDefault(V => String.Compare(V.Name, viewName, true) == 0);
                if (_viewInfo != null) {
                    return _viewInfo.ModelName;
                }
            }
            return null;
        }
        #endregion

        #region Task pane related logic

        /// <summary>
        /// Get TaskPane name based on associated model name
        /// </summary>
        /// <param name="model">Model name</param>
        /// <returns>TaskPane name</returns>
        public static string GetTaskName(string model){
            // Created on first use and bound to the task-pane resources. GetTaskNameKey needs no
            // provider, so calling only that method never creates it.
            if (m_resourceProvider == null){
                m_resourceProvider = CSRSServiceLocator.Current.Resolve<IResourceProvider>();
                m_resourceProvider.Initialize("Csrs.Resources.TaskPane");
            }
            // Filters by both model and current ship type. A model shared by rows for different
            // ship types, such as CargoTankModel or LDCSModel, therefore yields the task of the
            // row that fits this ship. The key found is then turned into display text by the
            // provider.
            CsrsViewInfo _viewInfo = m_ViewInfolst.Find(X => String.Compare(X.ModelName, model, true) == 0 && X.ShipType.Contains(AppContext.Current.ShipType.ToString()));
            if (_viewInfo != null) {
                return m_resourceProvider.Resolve(_viewInfo.TaskName) as String;
            }

            return null;
        }

        /// <summary>
        /// Get TaskPane resource key based on associated model name
        /// </summary>
        /// <param name="model">Model name</param>
        /// <returns>TaskPane key string</returns>
        public static string GetTaskNameKey(string model){
            // Chooses the row the same way as GetTaskName but returns the raw key. The result is
            // null when no row fits both the model and the current ship type.
            CsrsViewInfo _viewInfo = m_ViewInfolst.Find(X => String.Compare(X.ModelName, model, true) == 0 && X.ShipType.Contains(AppContext.Current.ShipType.ToString()));
            if (_viewInfo != null) {
                return _viewInfo.TaskName;
            }

            return null;
        }

        /// <summary>
        /// Task names of a module's views that apply to the current ship type, in table order
        /// (the report task tree lists them).
        /// </summary>
        /// <param name="moduleName">Module name</param>
        public static IEnumerable<string> GetTaskNames(string moduleName){
            // The module name is compared with ==, which is ordinal and case-sensitive, unlike the
            // case-insensitive module test in SubscribeView. ToList builds the list at call time,
            // so a later ship-type change does not alter a list already returned. There is no
            // Distinct: for LoadsModule under BulkCarrier, LDCS and HullGirderLoads each appear
            // twice.
            return m_ViewInfolst.Where(X => X.ModuleName == moduleName && X.ShipType.Contains(AppContext.Current.ShipType.ToString())).Select(X => X.TaskName).ToList();
        }

        /// <summary>
        /// Get view name of a module's task, named by the task or (as the task lists pass it) by its view
        /// </summary>
        public static string GetViewByTask(string moduleName, string taskName){
            // Matches the module exactly and case-sensitively, then matches either the task key or
            // the view name. Without a ship-type filter the first row wins, so
            // GetViewByTask("LoadsModule", "LDCS") returns BCLoadCaseControlView whatever the ship
            // type.
            CsrsViewInfo _viewInfo = m_ViewInfolst.Find(X => X.ModuleName == moduleName && (X.TaskName == taskName || X.Name == taskName));
            return _viewInfo == null ? null : _viewInfo.Name;
        }
        #endregion
        #region Workflow ViewName related

        /// <summary>
        /// Get Module from the workflow id
        /// </summary>
        /// <param name="iWorkFlowID">Workflow id</param>
        /// <returns>Module name</returns>
        public static string GetModulebyWorkFlow(int iWorkFlowID){
            // Compares the row's nullable Workflow with an int. Under C# lifted equality a null
            // Workflow never equals any int, so rows without a workflow cannot be found this way.
            // When two rows share an id, the earlier row's module is returned.
            CsrsViewInfo _viewInfo = m_ViewInfolst.Find(X => X.Workflow == iWorkFlowID);
            if (_viewInfo != null) {
                return _viewInfo.ModuleName;
            }
            return null;
        }

        /// <summary>
        /// Get View from the workflow id
        /// </summary>
        /// <param name="iWorkFlowID">Workflow id</param>
        /// <returns>View name</returns>
        public static string GetViewbyWorkFlow(int iWorkFlowID){
            // Uses the same first-match search as GetModulebyWorkFlow. For an id shared by two
            // rows split by ship type, it returns the earlier row's view without looking at the
            // current ship type.
            CsrsViewInfo _viewInfo = m_ViewInfolst.Find(X => X.Workflow == iWorkFlowID);
            if (_viewInfo != null) {
                return _viewInfo.Name;
            }
            return null;
        }
        #endregion
        #region Dirty methods

        /// <summary>
        /// Dirty views of a module; always null
        /// </summary>
        /// <param name="moduleName">Module name</param>
        public static IEnumerable<String> GetDirtyViews(string moduleName) {
            return null;
        }

        /// <summary>
        /// Remove dirty state of the model which certain view invokes
        /// </summary>
        /// <param name="viewName">View name</param>
        /// <param name="modelName">Model name, used when no view name is given</param>
        public static void RemoveDirty(string viewName, string modelName = null) {
            // When a view name is given, the model name is ignored. Every row with that view name
            // (case-insensitive) has its model cleared. Its subscribers are told false only when
            // the model was found and its LastTouchedAt differs from DateTime.MinValue.
            if (!String.IsNullOrEmpty(viewName)) {
                var _item = from V in m_ViewInfolst
                            where String.Compare(V.Name, viewName, true) == 0
                            select V;
                if (_item.Count() > 0) {
                    foreach (var x in _item) {
                        var _model = GetModel(x.ModelName);
                        if (_model != null && _model.LastTouchedAt != DateTime.MinValue){
                            _model.IsDirty = false;
                            if (x.OnNotify != null) {
                                x.OnNotify(x.Name, false);
                            }
                        }
                    }
                }
            }
            else if (!String.IsNullOrEmpty(modelName)) {
                // In the model-name branch, the model is cleared once if it was found and touched.
                // Then every row carrying that model name is notified false, whether or not the
                // model was found or touched, unlike the view branch.
                var _model = GetModel(modelName);
                if (_model != null && _model.LastTouchedAt != DateTime.MinValue){
                    _model.IsDirty = false;
                }

                var _item = from V in m_ViewInfolst
                            where String.Compare(V.ModelName, modelName, true) == 0
                            select V;
                if (_item.Count() > 0){
                    foreach (var x in _item) {
                        if (x.OnNotify != null) {
                            x.OnNotify(x.Name, false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Associate input action to view to accept notifications
        /// </summary>
        /// <param name="viewName">Target view</param>
        /// <param name="notify">Action to be taken</param>
        public static void SubscribeView(string[] viewName, Action<String, Boolean> notify, string moduleName = null) {
            // Without a module name, rows are chosen by exact, case-sensitive membership in
            // viewName, and a null array makes Contains throw ArgumentNullException. With a module
            // name, viewName is not read, and every row of that module (case-insensitive) gets the
            // delegate.
            if (string.IsNullOrEmpty(moduleName)){
                var _items = from X in m_ViewInfolst
                             where viewName.Contains(X.Name)
                             select X;
                foreach (var x in _items){
                    // Delegates combine, so subscribing the same action twice makes it fire twice
                    // per notification. Each registration therefore needs its own matching
                    // UnsubscribeView.
                    x.OnNotify += notify;
                }
            }
            else{
                var _items = from X in m_ViewInfolst
                             where String.Compare(X.ModuleName, moduleName, true) == 0
                             select X;
                foreach (var x in _items){
                    x.OnNotify += notify;
                }
            }
        }

        /// <summary>
        /// Remove associate of input action to view
        /// </summary>
        /// <param name="viewName">Target view</param>
        /// <param name="notify">Action configured before</param>
        public static void UnsubscribeView(string[] viewName, Action<String, Boolean> notify, string moduleName = null) {
            // Row selection mirrors SubscribeView, so an unsubscribe must pass the same view names
            // or module name as the subscribe to reach the same rows.
            if (string.IsNullOrEmpty(moduleName)){
                var _items = from X in m_ViewInfolst
                             where viewName.Contains(X.Name)
                             select X;
                foreach (var x in _items){
                    if (x.OnNotify != null) {
                        // Removing a delegate takes off only its last registered copy. An action
                        // added twice still fires once afterwards.
                        x.OnNotify -= notify;
                    }
                }
            }
            else{
                var _items = from X in m_ViewInfolst
                             where String.Compare(X.ModuleName, moduleName, true) == 0
                             select X;
                foreach (var x in _items){
                    if (x.OnNotify != null) {
                        x.OnNotify -= notify;
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Get Model from the root
        /// </summary>
        /// <param name="_modelName">Model name</param>
        /// <returns>Model, or null</returns>
        public static BaseItem GetModel(string _modelName) {
            // A null or empty name, such as the missing model of a row that has none, returns null
            // before the root is resolved.
            if (String.IsNullOrEmpty(_modelName)){
                return null;
            }
            // The root is resolved once, by assembly-qualified type name and the registration name
            // Root, and is cached in m_root until Reset.
            m_root = m_root ?? CSRSServiceLocator.Current.Resolve(Type.GetType("Csrs.DataModel.Entities.Root,Csrs.DataModelEntities"), "Root");

            var _rootType = m_root.GetType();
            var _rootProperty = _rootType.GetProperty(_modelName);

            // The model is the root's public property with exactly this name, and the reflection
            // lookup is case-sensitive, so model strings in the table must match property names
            // character for character. A value that is not a BaseItem gives null through the
            // as-cast.
            var _model = GetPropertyValue(_modelName, _rootType, m_root) as BaseItem;

            return _model;
        }

        /// <summary>
        /// Get property from the parent type and parent type value
        /// </summary>
        /// <param name="propertyName">Property name</param>
        /// <param name="parent">Parent type</param>
        /// <param name="parentValue">Parent type value</param>
        /// <returns>Property's value</returns>
        private static object GetPropertyValue(string propertyName, Type parent, object parentValue) {
            // GetProperty returns null when no public property has this name, and the GetValue
            // call then throws NullReferenceException. An unknown model name therefore ends in an
            // exception rather than a null result.
            PropertyInfo propertyInfo = parent.GetProperty(propertyName);
            object value = propertyInfo.GetValue(parentValue, null);
            return value;
        }


        /// <summary>
        /// Drops the cached root so the next GetModel resolves a fresh one from the service
        /// locator. The view table, the resource providers and the view subscriptions are kept.
        /// </summary>
        public static void Reset(ShipModeTypes arg){
            m_root = null;
        }
    }
}
