/*
 * Reference systems 1 to 4, none at 0; ByElementLocalAxes and Element alias ByElementLocalAxis.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum RefCood
    {
        ByElementLocalAxis = 1,

        ByPanelDirection,

        ByGlobalAxis,

        ByNode,
        ByElementLocalAxes = ByElementLocalAxis, Element = ByElementLocalAxis
    }
}
