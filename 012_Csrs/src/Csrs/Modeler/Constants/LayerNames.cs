/*
 * Names the viewport layers that entities are placed on; StiffenerCreationOperation, for instance,
 * adds its guide lines to DefaultLayer. Many kinds come in plain, Selected, Highlighted or Defined
 * forms, and each form is a separate layer with its own name. The string value, not the constant
 * name, is what reaches the viewport. Most values are the constant name without its Layer suffix,
 * so changing a value changes which layer is addressed even though the constant keeps its name.
 */
namespace Csrs.Modeler.Constants
{
    internal class LayerNames
    {
        public const string DefaultLayer = "Default";
        public const string GeometryNodesLayer = "GeometryNodes";
        public const string GeometryLabelsLayer = "GeometryLabels";
        public const string StrakeLabelsLayer = "StrakeLabels";
        /// <summary>
        /// The value puts the words in a different order: "StrakeAdditionalLabels", not
        /// "StrakeLabelsAdditional".
        /// </summary>
        public const string StrakeLabelsAdditionalLayer = "StrakeAdditionalLabels";
        public const string StiffenerLabelsLayer = "StiffenerLabels";
        public const string StiffenerIDLabelsLayer = "StiffenerIDLabels";
        public const string EPPLabelsLayer = "EPPLabels";
        public const string GeometryLayer = "Geometry";
        public const string SelectedGeometryLayer = "SelectedGeometry";
        public const string DefinedGeometryLayer = "DefinedGeometry";
        public const string SelectedDefinedGeometryLayer = "SelectedDefinedGeometry";
        public const string EdgeLayer = "Edge";
        public const string SelectedEdgeLayer = "SelectedEdge";
        public const string DefinedEdgeLayer = "DefinedEdge";
        public const string SelectedDefinedEdgeLayer = "SelectedDefinedEdge";
        public const string StrakeLayer = "Strake";
        public const string SelectedStrakeLayer = "SelectedStrake";
        public const string HighlightedStrakeLayer = "HighlightedStrake";
        public const string StiffenerLayer = "Stiffener";
        public const string SelectedStiffenerLayer = "SelectedStiffener";
        public const string EppLayer = "Epp";
        public const string SelectedEppLayer = "SelectedEpp";
        public const string SpaceLayer = "Space";
        public const string SelectedSpaceLayer = "SelectedSpace";
        public const string HighlightedStiffenerLayer = "HighlightedStiffener"; 
        public const string HighlightedDefStrakeLayer = "HighlightedDefStrake";
        /// <summary>
        /// Unlike most entries, this value and InvisibleLayer's value keep the Layer suffix.
        /// </summary>
        public const string ScantlingStiffenerLayer = "ScantlingStiffenerLayer";
        public const string InvisibleLayer = "InvisibleLayer";
        public const string ShearLayer = "Shear";
        public const string ShearGeometryLayer = "ShearGeometry";
        public const string ShearStrakeLayer = "ShearStrake";
        public const string ShearEPPLayer = "ShearEPP";
        /// <summary>
        /// These three are internal rather than public, and their values repeat the full constant
        /// name, including the Layer part and the trailing digit.
        /// </summary>
        internal const string UltimateResulatLayer1 = "UltimateResulatLayer1";
        internal const string UltimateResulatLayer2 = "UltimateResulatLayer2";
        internal const string UltimateResulatLayer3 = "UltimateResulatLayer3";
        public const string BendingLayer = "Bending";
        public const string BendingStiffScantlingLayer = "BendingStiffScantling";
    }
}
