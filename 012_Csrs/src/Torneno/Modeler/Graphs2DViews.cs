/*
 * A back-facing 2D view that hides its origin symbol and coordinate-system icon.
 */
namespace Csrs.Modeler
{
    internal class Graphs2DViews : TwoDimView
    {
        internal Graphs2DViews()
        {
            SetView(devDept.Eyeshot.viewType.Back);
            this.OriginSymbol.Visible = false;
            this.CoordinateSystemIcon.Visible = false;
        }
    }
}
