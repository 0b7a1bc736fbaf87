namespace Csrs.Common.Constants
{
    /// <summary>
    /// RegionName
    /// </summary>
    public class RegionName
    {
        /// <summary>
        /// The model patran region
        /// </summary>
        public const string ModelPatranRegion = "ModelPatranRegion";
        /// <summary>
        /// The shell content region
        /// </summary>
        public const string ShellContentRegion = "ShellContentRegion";
        /// <summary>
        /// The ribbon bar region
        /// </summary>
        public const string RibbonBarRegion = "RibbonBarRegion";
        /// <summary>
        /// The middle content region
        /// </summary>
        public const string MiddleContentRegion = "MiddleContentRegion";
        /// <summary>
        /// The status bar region
        /// </summary>
        public const string StatusBarRegion = "StatusBarRegion";
        /// <summary>
        /// The outlook content region
        /// </summary>
        public const string OutlookContentRegion = "OutlookContentRegion";
        /// <summary>
        /// The main content region
        /// </summary>
        public const string MainContentRegion = "MainContentRegion";
        /// <summary>
        /// The ribbon tab region
        /// </summary>
        public const string RibbonTabRegion = "RibbonTabRegion";

        /// <summary>
        /// The outlook bar task items
        /// </summary>
        public const string OutlookBarTaskItems = "OutlookBarTaskItems";

        /// <summary>
        /// Regions for the transverse modelling screens: grid, section and sketcher.
        /// </summary>
        public const string TxGridRegion = "TxGridRegion";

        public const string TxSectionRegion = "TxSectionRegion";

        public const string TxSketcherRegion = "TxSketcherRegion";

        /// <summary>
        /// Regions for the basic data, loads and reports screens.
        /// </summary>
        public const string BasicDataViewRegion = "BasicDataViewRegion";
        public const string LoadsViewRegion = "LoadsViewRegion";
        public const string ReportsRegion = "ReportsRegion";
        public const string ReportSelectionViewRegion = "ReportSelectionViewRegion";
        public const string ReportProgressViewRegion = "ReportProgressViewRegion";
        public const string ReportImageCaptureRegion = "ReportImageCaptureRegion";

        /// <summary>
        /// Regions for the hull girder result views, the model grid, the solution and batch re-run.
        /// </summary>
        public const string HullGirderSectionalPropertiesRegion = "HullGirderSectionalPropertiesRegion";
        public const string HullGirderDeterminateRegion = "HullGirderDeterminateRegion";
        public const string HullGirderShearStressRegion = "HullGirderShearStressRegion";
        public const string ModelGridRegion = "ModelGridRegion";
        public const string SolutionRegion = "SolutionRegion";
        public const string ReRunViewRegion = "ReRunViewRegion";
    }
}
