/*
 * Supplies MxBaseDimension with a fixed plane through the origin whose axes are world -Y and +Z,
 * and gives TextPosition unchanged as its text position.
 */
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    class MxHorizantalDimension : MxBaseDimension
    {
        public MxHorizantalDimension(Modeler2DView viewPort) : base(viewPort) { }
        protected override Point3D DimesionTextPosition()
        {
            return TextPosition;
        }

        protected override Plane DimensionPlane()
        {
            return new Plane(new Point3D(0, 0, 0), new Vector3D(0, -1, 0), new Vector3D(0, 0, 1));
        }
    }
}
