/*
 * Names the mouse interaction modes; ZoomWindow is the one whose value, "ZoomByArea", differs from
 * its constant name.
 */
namespace Csrs.Modeler.Constants
{
    internal class MouseModeName
    {
        public const string Draw = "Draw";
        public const string FitAll = "FitAll";
        public const string Pan = "Pan";
        public const string Select = "Select";
        public const string Zoom = "Zoom";
        public const string ZoomWindow = "ZoomByArea";
    }
}
