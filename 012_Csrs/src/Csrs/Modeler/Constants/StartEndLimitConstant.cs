/*
 * Const string keys whose values match their field names exactly.
 */
namespace Csrs.Modeler.Constants
{
    /// <summary>
    /// Seam, TrippingBracket and HorizontalStringer repeat texts in the layer-name and command
    /// classes, so a bare value does not tell which class it came from.
    /// </summary>
    public class StartEndLimitConstant
    {
        public const string CenterLine = "CenterLine";
        public const string Opening = "Opening";
        public const string Seam = "Seam";
        public const string HorizontalStringer = "HorizontalStringer";
        public const string TransverseStiffener = "TransverseStiffener";
        public const string FacePlate = "FacePlate";
        public const string TrippingBracket = "TrippingBracket";
        public const string StiffenerGroup = "StiffenerGroup";
        public const string Ring = "Ring";
        public const string SpaceBoundaryCenterLine = "SpaceBoundaryCenterLine";
        public const string CrossDeck = "CrossDeck";
        public const string UpperStoolBottomPlate = "UpperStoolBottomPlate";
    }
}
