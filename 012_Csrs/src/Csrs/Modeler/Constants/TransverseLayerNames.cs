/*
 * Layer names as const strings, grouped by element and often in plain, selected, hover or defined
 * variants, such as Seam, HoverSeam and SelectedSeam. The class is public and the fields are
 * const, so their values are copied into any assembly that uses them, and changing a value means
 * rebuilding those callers too.
 */
namespace Csrs.Modeler.Constants
{
    public class TransverseLayerNames
    {
        public const string DefaultLayer = "Default";
        public const string SegmentLayer = "Segment";
        public const string LongitudinalSectionLayer = "LongitudinalSection";
        public const string LongitudinalStrakesLayer = "LongitudinalStrakes";
        public const string LongitudinalStiffenersLayer = "LongitudinalStiffener";
        public const string SelectedEdgeLayer = "SelectedEdge";
        /// <summary>
        /// This field has no Layer suffix, yet its value is the same HorizontalStringer text as
        /// StartEndLimitConstant.HorizontalStringer.
        /// </summary>
        public const string HorizontalStringer = "HorizontalStringer";

        public const string GeometryLayer = "Geometry";
        public const string BoundaryLayer = "Boundary";
        public const string SelectedBoundaryLayer = "SelectedBoundary";
        public const string OpeningLayer = "Opening";
        public const string DefineOpeningLayer = "DefineOpening";
        public const string FacePlateLayer = "FacePlate";
        public const string DefinedFacePlateLayer = "DefinedFacePlate";
        public const string BracketLayer = "Bracket";
        public const string TrippingBracketLayer = "TrippingBracket";
        public const string TransWebLayer = "TransWeb";
        public const string DeckGeometryLayer = "DeckGeometry";
        public const string DeckGirderLayer = "DeckGirder";
        public const string SpaceBoundaryLayer = "SpaceBoundary";
        public const string KnuckleRegionLayer = "KnuckleRegion";
        public const string ProfileAtCentreLineLayer = "ProfileAtCentreLine";
        public const string SeamLayer = "Seam";
        public const string HoverSeamLayer = "HoverSeam";
        public const string SelectedSeamLayer = "SelectedSeam";
        public const string StrakeLayer = "Strake";
        public const string DisplayStrakeLayer = "DisplayStrake";
        /// <summary>
        /// The value is spelled Selectedstrake with a lowercase s, so an exact, case-sensitive
        /// match must use that spelling.
        /// </summary>
        public const string SelectedStrakeLayer = "Selectedstrake";
        public const string StiffenerLayer = "Stiffener";
        public const string SelectedStiffenerLayer = "SelectedStiffener";
        /// <summary>
        /// These two values carry a Stiffener prefix and a Layer suffix that the field names lack.
        /// </summary>
        public const string LocationLayer = "StiffenerLocationLayer";
        public const string PropertiesLayer = "StiffenerPropertiesLayer";
        public const string EPPLayer = "EPP";
        public const string SelectedEPPLayer = "SelectedEPP";
    }
}
