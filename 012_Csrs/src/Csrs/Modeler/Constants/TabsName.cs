/*
 * Holds tab titles; their values are the same strings as the GeometryLayer, StrakeLayer and
 * StiffenerLayer layer names.
 */
namespace Csrs.Modeler.Constants
{
    internal class TabsName
    {
        public const string GeometryTab = "Geometry";
        public const string StrakeTab = "Strake";
        public const string StiffenerTab = "Stiffener";
    }
}
