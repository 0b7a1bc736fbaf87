/*
 * Lists drawing tools; None comes last, so the default value is DrawLine.
 */
namespace Csrs.Modeler
{
    public enum EDrawMode
    {
        DrawLine,
        DrawArc,
        DrawSpline,
        None
    }
}
