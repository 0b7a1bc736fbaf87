/*
 * Lists interaction modes; None comes last, so the default value is Draw.
 */
namespace Csrs.Modeler
{
    public enum EMode
    {
        Draw,
        Select,
        Pan,
        Zoom,
        ZoomWindow,
        None
    }
}
