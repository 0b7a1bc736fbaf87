/*
 * Toolbar button captions as const strings.
 */
namespace Csrs.Modeler.Constants
{
    public class ToolBarButtons
    {
        /// <summary>
        /// Offset is shorter than TxCommands.OffsetLineCommand, which is OffsetLine.
        /// </summary>
        public const string OffsetButton = "Offset";
        public const string LineButton = "Line";
        public const string ArcButton = "Arc";
        public const string FilletButton = "Fillet";
        public const string SeamButton = "Seam";
        public const string StiffenerButton = "Stiffener";
        /// <summary>
        /// This caption holds a space, unlike TxCommands.TrippingBracketCommand, so the two texts
        /// are not equal.
        /// </summary>
        public const string TrippingBracketButton = "Tripping Bracket";
        public const string ManualButton = "Manual";
        public const string RadialButton = "Radial"; 
    }
}
