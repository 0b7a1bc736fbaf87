/*
 * String constants, one per view name, that code can use instead of typing a literal; no two
 * constants share a value. Most values equal their field name, but several do not: some drop or
 * add a word, some gain a Csrs prefix, and one is abbreviated, so anything matching a literal must
 * use the value and not the field name. Being const, each value is built into whatever assembly
 * refers to it.
 */
namespace Csrs.Common.Constants
{
    public class ViewName
    {
        /// <summary>
        /// Every name from here down to StatusBarView has a value identical to its field name.
        /// </summary>
        public const string LeftAndRightRegionView = "LeftAndRightRegionView";
        public const string WelcomeView = "WelcomeView";
        public const string AppLayoutView = "AppLayoutView";
        public const string RibbonMenuView = "RibbonMenuView";
        public const string MiddleContentView = "MiddleContentView";
        public const string OutlookNavigationView = "OutlookNavigationView";
        public const string StatusBarView = "StatusBarView";
        public const string ProjectView = "ProjectView";
        public const string ProjectNavigationView = "ProjectNavigationView";
        /// <summary>
        /// The value is "PatranHost", without the View suffix the field name carries, so a
        /// comparison against "PatranHostView" would not match.
        /// </summary>
        public const string PatranHostView = "PatranHost";
        public const string EmptyGridView = "EmptyGridView";
        /// <summary>
        /// From here through GraphicsRegionView the values equal the field names, except
        /// BulkheadInformationView below.
        /// </summary>
        public const string BasicDataNavigationView = "BasicDataNavigationView";
        public const string PrincipleParticularsView = "PrincipleParticularsView";
        public const string PrincipleParticularsDHOTBHDView = "PrincipleParticularsDHOTBHDView";
        public const string FrameTableView = "FrameTableView";
        public const string BulkHeadFrameTableView = "BulkHeadFrameTableView";
        public const string WebFrameTableView = "WebFrameTableView";
        /// <summary>
        /// The value is "BulkheadInformation", with no View suffix, and spells Bulkhead with a
        /// lowercase h, unlike BulkHeadFrameTableView above.
        /// </summary>
        public const string BulkheadInformationView = "BulkheadInformation";
        public const string CompartmentInformationView = "CompartmentInformationView";
        public const string BasicDataGraphicsView = "BasicDataGraphicsView";
        public const string GraphicsRegionView = "GraphicsRegionView";
        /// <summary>
        /// CompartmentsView (plural) and CompartmentView further down are separate entries with
        /// separate values.
        /// </summary>
        public const string CompartmentsView = "CompartmentsView";
        /// <summary>
        /// Names from here through RelativeDisplacementView keep values equal to their field names.
        /// </summary>
        public const string LoadsNavigationView = "LoadsNavigationView";
        public const string BendingMomentView = "BendingMomentView";
        public const string DeckLoadingView = "DeckLoadingView";
        public const string DraughtView = "DraughtView";
        public const string CargoTankView = "CargoTankView";
        public const string CargoHoldView = "CargoHoldView";
        public const string ShearForceView = "ShearForceView";
        public const string BowImpactView = "BowImpactView";
        public const string SteelCoilView = "SteelCoilView";
        public const string LoadsGraphicsView = "LoadsGraphicsView";
        public const string LoadsEyeshotView = "LoadsEyeshotView";
        public const string RelativeDisplacementView = "RelativeDisplacementView";
        /// <summary>
        /// SectionView through InputValidationView keep values equal to their names; several
        /// reappear later as Tx fields with Csrs-prefixed values, such as SectionView and
        /// TxSectionView.
        /// </summary>
        public const string SectionView = "SectionView";
        public const string GeometryView = "GeometryView";
        public const string StrakeView = "StrakeView";
        public const string StiffenerView = "StiffenerView";
        public const string EPPView = "EPPView";
        public const string CompartmentView = "CompartmentView";
        public const string InputValidationView = "InputValidationView";

        /// <summary>
        /// The value uses the shortened form "LngtdnlModelingNavigationView", while
        /// LongitudinalModelingView on the next line spells the word out, so a lookup must use the
        /// shortened string.
        /// </summary>
        public const string LongitudinalModelingNavigationView = "LngtdnlModelingNavigationView";
        public const string LongitudinalModelingView = "LongitudinalModelingView";
        public const string UserPreferenceView = "UserPreferenceView";

        /// <summary>
        /// Each of these values equals its field name, including LongitudinalModelingRibbonView,
        /// which lacks the Tab word the others carry.
        /// </summary>
        public const string BasicDataRibbonTabView = "BasicDataRibbonTabView";
        public const string ResourcesRibbonTabView = "ResourcesRibbonTabView";
        public const string LongitudinalModelingRibbonView = "LongitudinalModelingRibbonView";
        public const string LoadsRibbonTabView = "LoadsRibbonTabView";
        public const string LongitudinalAssessmentRibbonTabView = "LongitudinalAssessmentRibbonTabView";
        /// <summary>
        /// These names keep value equal to field name, apart from the two Ultimate grid constants
        /// that follow.
        /// </summary>
        public const string LongitudinalAssessmentNavigationView = "LongitudinalAssessmentNavigationView";
        public const string SectionAssessmentView = "SectionAssessmentView";
        public const string HullGirderAssessmentView = "HullGirderAssessmentView";
        public const string LocalScantlingAssessmentView = "LocalScantlingAssessmentView";
        public const string UltimateAssessmentView = "UltimateAssessmentView";
        public const string ResidualAssessmentView = "ResidualAssessmentView";
        /// <summary>
        /// UltimateSummaryView and UltimateElementView map to values with an extra Grid word, the
        /// same form as the two Residual grid constants below, whose values do equal their names.
        /// </summary>
        public const string UltimateSummaryView = "UltimateSummaryGridView";
        public const string UltimateElementView = "UltimateElementGridView";
        public const string ResidualSummaryGridView = "ResidualSummaryGridView";
        public const string ResidualElementGridView = "ResidualElementGridView";
        public const string AssessmentGraphicsView = "AssessmentGraphicsView";
        public const string SectionGraphicsView = "SectionGraphicsView";
        public const string AllSectionsAssessmentView = "AllSectionsAssessmentView";
        public const string TransverseAssessmentEmptyView = "TransverseAssessmentEmptyView";
        public const string EmptyPageView = "EmptyPageView";
        public const string UltimateChartView = "UltimateChartView";
        public const string MaterialsView = "MaterialsView";
        public const string EndConnectionsView = "EndConnectionsView";
        public const string CutoutsView = "CutoutsView";
        public const string BracketsView = "BracketsView";
        /// <summary>
        /// StiffenersView is distinct from StiffenerView and TxStiffenerView; all three values
        /// differ.
        /// </summary>
        public const string StiffenersView = "StiffenersView";


        /// <summary>
        /// In this block only ReportsEmptyView keeps its own name as its value: ReportsConfigView
        /// maps to "ReportConfigView" without the s, and SummaryReport and IntermediateReport gain
        /// a View suffix.
        /// </summary>
        public const string ReportsEmptyView = "ReportsEmptyView";
        public const string ReportsConfigView = "ReportConfigView";
        public const string SummaryReport = "SummaryReportView";
        public const string IntermediateReport = "IntermediateReportView";


        public const string HelpAndTutorialEmptyView = "HelpAndTutorialEmptyView";
        public const string ChartView = "ChartView";
        public const string ChartSFView = "ChartSFView";
        public const string ChartHGLView = "ChartHGLView";
        /// <summary>
        /// GraphicsView has the bare value "Graphics", the same kind of shortened value as
        /// PatranHostView.
        /// </summary>
        public const string GraphicsView = "Graphics";

        /// <summary>
        /// TxModelingEmptyView gets the Csrs prefix in its value, while TxAssessmentEmptyView on
        /// the next line does not.
        /// </summary>
        public const string TxModelingEmptyView = "CsrsTxModelingEmptyView";
        public const string TxAssessmentEmptyView = "TxAssessmentEmptyView";

        /// <summary>
        /// Every value in this Tx group starts with "Csrs"; most then repeat the field name, with
        /// three exceptions noted below.
        /// </summary>
        public const string TxGeometryView = "CsrsTxGeometryView";
        public const string TxStrakeView = "CsrsTxStrakeView";
        public const string TxStiffenerView = "CsrsTxStiffenerView";
        /// <summary>
        /// The value "CsrsStructureDetailView" omits the Tx part of the field name.
        /// </summary>
        public const string TxStructureDetailView = "CsrsStructureDetailView";
        /// <summary>
        /// The value writes Epp in mixed case where the field name uses EPP, so a case-sensitive
        /// comparison treats the two spellings as different.
        /// </summary>
        public const string TxEPPView = "CsrsTxEppView";
        public const string TxCompartmentView = "CsrsTxCompartmentView";
        public const string TxModelingView = "CsrsTxModelingView";
        /// <summary>
        /// The value reverses the word order to ModelingTask, while the field name reads
        /// TaskModeling.
        /// </summary>
        public const string TxTaskModelingView = "CsrsTxModelingTaskView";
        public const string TxSectionView = "CsrsTxSectionView";


        #region Assessment
        //Assessment
        public const string FEModelView = "FEModelView";
        /// <summary>
        /// Every value in this region equals its field name; FEModelView, FEMView and
        /// FineMeshFEModelView are three separate entries.
        /// </summary>
        public const string OTLoadCaseControlView = "OTLoadCaseControlView";
        public const string BCLoadCaseControlView = "BCLoadCaseControlView";
        public const string LocalLoadsView = "LocalLoadsView";
        public const string FEMView = "FEMView";
        public const string AddModelView = "AddModelView";
        public const string ImportModelView = "ImportModelView";
        public const string TankDetectionView = "TankDetectionView";
        public const string TankVolumeView = "TankVolumeView";
        public const string ElementAttributesView = "ElementAttributesView";
        public const string LDCSView = "LDCSView";
        public const string FEMLocalView = "FEMLocalView";
        public const string FineMeshFEModelView = "FineMeshFEModelView";
        public const string FrameDetectionLocalView = "FrameDetectionLocalView";
        public const string BoundaryConditionLocalView = "BoundaryConditionLocalView";
        public const string FELocalModelLoadsView = "FELocalModelLoadsView";
        public const string TankDetectionLocalView= "TankDetectionLocalView";
        public const string ElementsMappingView = "ElementsMappingView";
        public const string HatchCoverLoadsView = "HatchCoverLoadsView";
        #endregion

        #region  Reports

        /// <summary>
        /// ReportMainContentView maps to "ReportMainView", dropping Content; the other Report names
        /// in this region match their fields, except the two screening constants.
        /// </summary>
        public const string ReportMainContentView = "ReportMainView";
        public const string ReportBasicDataSelectionView = "ReportBasicDataSelectionView";
        public const string ReportFEModelOptionsView = "ReportFEModelOptionsView";
        public const string ReportElemAttributesOptionsView = "ReportElemAttributesOptionsView";
        public const string ReportTankInfoOptionsView = "ReportTankInfoOptionsView";
        public const string ReportFrameInfoOptionsView = "ReportFrameInfoOptionsView";
        public const string ReportBoundaryConditionsOptionsView = "ReportBoundaryConditionsOptionsView";
        public const string ReportLoadsView = "ReportLoadsView";
        public const string ReportLDCsOptionsView = "ReportLDCsOptionsView";
        public const string ReportLocalLoadsOptionsView = "ReportLocalLoadsOptionsView";
        public const string ReportHullGirderTargetsView = "ReportHullGirderTargetsView";
        public const string ReportHullGirderLoadsView = "ReportHullGirderLoadsView";
        public const string ReportStrengthAssessView = "ReportStrengthAssessView";
        public const string ReportPanelAttributesView = "ReportPanelAttributesView";
        public const string ReportYieldingOptionsView = "ReportYieldingOptionsView";
        public const string ReportPanelBucklingView = "ReportPanelBucklingView";
        public const string ReportColumnBucklingView = "ReportColumnBucklingView";
        /// <summary>
        /// Both screening constants gain an Options word in their values, and this one also
        /// shortens FineMesh to FM.
        /// </summary>
        public const string ReportFineMeshScreeningView = "ReportFMScreeningOptionsView";
        public const string ReportFatigueScreeningView = "ReportFatigueScreeningOptionsView";
        public const string ReportFatigueAssessView = "ReportFatigueAssessView";
        public const string ReportFatigueAssessEvaluationView = "ReportFatigueAssessEvaluationView";
        public const string ReportProgressView = "ReportProgressView";

        #endregion

        /// <summary>
        /// From here to the end of the class, every value equals its field name.
        /// </summary>
        public const string FramePropertiesView = "FramePropertiesView";
        public const string BoundaryConditionsView = "BoundaryConditionsView";
        public const string PanelOpeningView = "PanelOpeningView";
        public const string HullGirderTargetsView = "HullGirderTargetsView";
        public const string HullGirderLoadsView = "HullGirderLoadsView";
        public const string StrengthAssessmentTaskView = "StrengthAssessmentTaskView";
        public const string StrengthAssessmentNavigationView = "StrengthAssessmentNavigationView";
        public const string YieldingEvaluationView = "YieldingEvaluationView";
        public const string PanelBucklingView = "PanelBucklingView";
        public const string ColumnBucklingView = "ColumnBucklingView";
        /// <summary>
        /// EvaluationRangeDialog ends in Dialog rather than View, and its value keeps that ending.
        /// </summary>
        public const string EvaluationRangeDialog = "EvaluationRangeDialog";
        public const string LoadCaseDetailsView = "LoadCaseDetailsView";
        public const string AddGroupTreeNodeView = "AddGroupTreeNodeView";
        public const string SolutionView = "SolutionView";
        public const string FineMeshScreeningView = "FineMeshScreeningView";
        public const string FatigueFMScreeningView = "FatigueFMScreeningView";
        public const string FatigueAssessmentNavigationView = "FatigueAssessmentNavigationView";
        public const string FatigueAssessmentTaskView = "FatigueAssessmentTaskView";
        public const string FatigueAssessmentView = "FatigueAssessmentView";

        public const string MiscellaneousNavigationView = "MiscellaneousNavigationView";
        public const string MiscellaneousTaskView = "MiscellaneousTaskView";
        public const string EnforceBoundaryConditionsNavigationView = "EnforceBoundaryConditionsNavigationView";
        public const string EnforceBoundaryConditionsTaskView = "EnforceBoundaryConditionsTaskView";
        public const string EnforceBoundaryConditionsView = "EnforceBoundaryConditionsView";

        /// <summary>
        /// These local entries share a stem with YieldingEvaluationView, BCLoadCaseControlView and
        /// OTLoadCaseControlView above, but each has its own distinct value.
        /// </summary>
        public const string HullGirderLocalLoadsView = "HullGirderLocalLoadsView";
        public const string YieldingEvaluationLocalView = "YieldingEvaluationLocalView";

        public const string BCLoadCaseLocalView = "BCLoadCaseLocalView";
        public const string OTLoadCaseLocalView = "OTLoadCaseLocalView";

        /// <summary>
        /// The last entries, like the rest of this final block, are written exactly as their field
        /// names.
        /// </summary>
        public const string TextBucklingView = "TextBucklingView";
        public const string QuickBucklingView = "QuickBucklingView";
        public const string BatchReRunView = "BatchReRunView";
        public const string ReRunMainView = "ReRunMainView";
    }
}
