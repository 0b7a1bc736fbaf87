using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>Members of the stiffener its callers use that its file lacks (written from those callers).</summary>
    internal partial class LongStiffener
    {
        internal int ID => SelectedStiffenerId;
        internal int StiffenerId => SelectedStiffenerId;

        /// <summary>Forward or reverse; setting it turns the stiffener over.</summary>
        internal OrientationType StiffenerOrientation
        {
            get => m_stiffOrient;
            set => UpdateStiffenerDirection(value);
        }

        /// <summary>The stiffener root, as the offsets the profile records.</summary>
        internal double OffSetX => RootPoint.X;
        internal double OffSetY => RootPoint.Y;
        internal double OffSetZ => RootPoint.Z;

        private void SetIsPMA(bool isPMA) => m_isPMA = isPMA;

        /// <summary>A stiffener placed on the geometry at a position given as coordinates, with its angle.</summary>
        internal LongStiffener(ICurve geometry, int id, int geomId, int stiffgrpId, double[] origin, OrientationType sOrient,
            EnumFlangeDirection flangeOrient, EnumWebDirection webOrient, double angle)
            : this(id, geomId, stiffgrpId, Utility.DoublesToPointArray3D(origin)[0], geometry, sOrient, flangeOrient, webOrient)
        {
            Angle = angle;
        }

        /// <summary>The ids of the geometries the stiffener is joined to.</summary>
        internal List<int> ConnectStiffeners { get; } = new List<int>();

        /// <summary>The outline of the box the stiffener's profile takes up in the section plane.</summary>
        internal ICurve m_rectangle
        {
            get
            {
                Regen(0.01);
                return new LinearPath(new Point3D(0, BoxMin.Y, BoxMin.Z), new Point3D(0, BoxMax.Y, BoxMin.Z),
                    new Point3D(0, BoxMax.Y, BoxMax.Z), new Point3D(0, BoxMin.Y, BoxMax.Z), new Point3D(0, BoxMin.Y, BoxMin.Z));
            }
        }

        /// <summary>The web is user-defined (such stiffeners are not marked as the first one).</summary>
        internal bool IsCustomWeb { get; set; }

        internal void SetFirstStiffenerType(bool isFirst) => IsFirstStiffener = isFirst;

        /// <summary>
        /// Turns the attached plate to the given angle and gives back the resulting web angle,
        /// attached-plate angle and display angle.
        /// </summary>
        internal void CalculateAngleAndDisplayAngle(double attachedPlateAngle, out double angle, out double plateAngle, out double displayAngle)
        {
            angle = UpdateAngle(attachedPlateAngle);
            plateAngle = AttachedPlateAngle;
            displayAngle = SignedAttachedPlateAngle;
        }

        /// <summary>The stiffener is the one drawn for the stiffener property.</summary>
        internal bool IsDefinedBy(Csrs.DataModel.Entities.StiffenerProperty property) =>
            property != null && property.StiffenerID.Value == StiffenerId;
        // Members the modeler reads.
        /// <summary>The id the curve the stiffener stands on carries (its geometry edge).</summary>
        internal object CurveData => (m_geometry as Entity)?.EntityData;
    }

    /// <summary>Plane-geometry helpers of the stiffener drawing (written from their callers).</summary>
    internal static class GeometryHelper
    {
        /// <summary>Direction from (y0, z0) to (y1, z1) in the section plane, in radians.</summary>
        internal static double GetAngle(double y0, double z0, double y1, double z1) => Math.Atan2(z1 - z0, y1 - y0);

    }
}
