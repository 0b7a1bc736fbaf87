using System;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// Dimension measured along the line between the two clicked points.
    /// </summary>
    class MxAlignedDimension : MxBaseDimension
    {
        public MxAlignedDimension(Modeler2DView viewPort) : base(viewPort) { }

        protected override Point3D DimesionTextPosition()
        {
            return TextPosition;
        }

        /// <summary>
        /// Builds a YZ-based plane rotated about X to the direction of the clicked segment.
        /// </summary>
        protected override Plane DimensionPlane()
        {
            Point3D myPoint = new Point3D(this.TextPosition.X, this.TextPosition.Y, this.TextPosition.Z);
            double parameter; m_dimLine.ClosestPointTo(myPoint, out parameter);
            Vector3D derivative = m_dimLine.TangentAt(parameter);
            // Angle measured in the Y/Z plane with Z as the reference axis.
            double angle = Math.Atan2(this.EndPoint.Y - this.StartPoint.Y, this.EndPoint.Z - this.StartPoint.Z);
            // Atan2 returns values in (-π, π].
            // Angles above π/2 or below -π/2 are recomputed with the points swapped, e.g. 135° becomes -45°, so
            // the text is not drawn upside down.
            if (angle > Math.PI / 2 || angle < -Math.PI / 2)
            {
                angle = Math.Atan2(this.StartPoint.Y - this.EndPoint.Y, this.StartPoint.Z - this.EndPoint.Z);
            }
            Plane plane = Plane.YZ;
            plane.Rotate(angle, Vector3D.AxisX);
            return plane;
        }
    }
}
