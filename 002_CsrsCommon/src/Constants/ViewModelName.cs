/*
 * Declares string constants whose values, with one exception, repeat the member name exactly, e.g.
 * SolutionViewModel holds "SolutionViewModel". As const fields, the strings are embedded in
 * referencing assemblies at compile time, so a changed value needs those assemblies rebuilt.
 */
namespace Csrs.Common.Constants
{
    /// <summary>
    /// ViewModelName
    /// </summary>
    public class ViewModelName
    {
        /// <summary>
        /// The transverse model modelling view model
        /// </summary>
        public const string TxModelingViewModel = "TxModelingViewModel";
        /// <summary>
        /// The Tx-prefixed members, down to TxIntermediateReportViewModel, keep the Tx prefix in
        /// their values as well.
        /// </summary>
        public const string TxGeometryViewModel = "TxGeometryViewModel";
        public const string TxStrakeViewModel = "TxStrakeViewModel";
        public const string TxStiffenerViewModel = "TxStiffenerViewModel";
        public const string TxStructureDetailViewModel = "TxStructureDetailViewModel";
        public const string TxEPPViewModel = "TxEPPViewModel";
        public const string TxCompartmentViewModel = "TxCompartmentViewModel";
        public const string TxModelingTaskViewModel = "TxModelingTaskViewModel";
        public const string TxSummaryReportViewModel = "TxSummaryReportViewModel";
        public const string TxIntermediateReportViewModel = "TxIntermediateReportViewModel";
        public const string ChartViewModel = "ChartViewModel";
        /// <summary>
        /// ReportsGraphicsViewModel is the exception: its value is "GraphicsViewModel", without the
        /// Reports prefix, so matching on the member name text would miss it.
        /// </summary>
        public const string ReportsGraphicsViewModel = "GraphicsViewModel";
        public const string UltimateandResidualViewModel = "UltimateandResidualViewModel";
        public const string CompartmentViewModel = "CompartmentViewModel";
        public const string ElementAttributesViewModel = "ElementAttributesViewModel";
        public const string BoundaryConditionsViewModel = "BoundaryConditionsViewModel";
        public const string PanelOpeningViewModel = "PanelOpeningViewModel";
        public const string YieldingEvaluationViewModel = "YieldingEvaluationViewModel";
        public const string SolutionViewModel = "SolutionViewModel";
        public const string PanelBucklingViewModel = "PanelBucklingViewModel";
        public const string FineMeshScreeningViewModel = "FineMeshScreeningViewModel";
        public const string FatigueFMScreeningViewModel = "FatigueFMScreeningViewModel";
        public const string ColumnBucklingViewModel = "ColumnBucklingViewModel";
        public const string FatigueAssessmentViewModel = "FatigueAssessmentViewModel";
        /// <summary>
        /// RelativeDisplacementViewModel is a single value here, unlike TaskName where two
        /// constants share "RelativeDisplacement".
        /// </summary>
        public const string RelativeDisplacementViewModel = "RelativeDisplacementViewModel";
        public const string EnforceBoundaryConditionsViewModel = "EnforceBoundaryConditionsViewModel";
        public const string QuickBucklingViewModel = "QuickBucklingViewModel";
        public const string BatchReRunViewModel = "BatchReRunViewModel";

    }
}
