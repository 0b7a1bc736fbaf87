/*
 * Holds fixed labels for context-menu commands, one string for each command; every value is
 * spelled exactly as its constant name, including SplineSplit with no space.
 */
namespace Csrs.Modeler.Constants
{

    internal class ContextmenuItems
    {
        public const string Connect = "Connect";
        public const string Split = "Split";
        public const string Fillet = "Fillet";
        public const string Direction = "Direction";
        public const string Spline = "Spline";
        public const string Delete = "Delete";
        public const string Longitudinal = "Longitudinal";
        public const string Transverse = "Transverse";
        public const string SplineSplit = "SplineSplit";
    }
}
