using System;
using Csrs.Common.CommonEntities.Enumeration;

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
    }

    /// <summary>Plane-geometry helpers of the stiffener drawing (written from their callers).</summary>
    internal static class GeometryHelper
    {
        /// <summary>Direction from (y0, z0) to (y1, z1) in the section plane, in radians.</summary>
        internal static double GetAngle(double y0, double z0, double y1, double z1) => Math.Atan2(z1 - z0, y1 - y0);
    }
}
