/*
 * Viewport action names as const strings, internal to this assembly, mostly in Hide and Show
 * pairs.
 */
namespace Csrs.Modeler.Constants
{
    internal class ViewPortActions
    {
        public const string HideAxes = "HideAxes";
        public const string ShowAxes = "ShowAxes";
        public const string HideGrid = "HideGrid";
        public const string ShowGrid = "ShowGrid";
        public const string HideOrigin = "HideOrigin";
        public const string ShowOrigin = "ShowOrigin";
        public const string HideRuler = "HideRuler";
        public const string ShowRuler = "ShowRuler";
        /// <summary>
        /// The starboard entry pairs ShowStarBoardSide with HideShowStarBoardSide instead of a
        /// HideStarBoardSide value.
        /// </summary>
        public const string HideShowStarBoardSide = "HideShowStarBoardSide";
        public const string ShowStarBoardSide = "ShowStarBoardSide";
    }
}
