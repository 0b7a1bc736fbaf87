using System;
using System.Linq;
using devDept.Eyeshot;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Hooks the cross-section viewport calls when a dimension is placed (written from its callers):
    /// the hosting view sets ShowDataTableHelper to show or hide its data table.
    /// </summary>
    public static class EventHelper
    {
        public static Action<bool> ShowDataTableHelper = show => { };
    }

    /// <summary>Keyboard handling of the viewport (written from its callers).</summary>
    public static class KeyHelper
    {
        /// <summary>The view takes the keyboard again (after a shear-flow pick), so its keys reach it.</summary>
        public static void KeyMode(ViewportLayout view) => view.Focus();
    }

    /// <summary>Vector steps of the viewport's shear-flow plot (written from its caller).</summary>
    internal static class VectorExtensions
    {
        /// <summary>The angle from the vector to the other measured in the plane (counter-clockwise, 0 to 2π).</summary>
        internal static double AngleTo(this devDept.Geometry.Vector3D from, devDept.Geometry.Vector3D to, Csrs.Modeler.Enum.EPlaneType plane)
        {
            double a1, a2;
            switch (plane)
            {
                case Csrs.Modeler.Enum.EPlaneType.YZ: a1 = Math.Atan2(from.Z, from.Y); a2 = Math.Atan2(to.Z, to.Y); break;
                case Csrs.Modeler.Enum.EPlaneType.XY: a1 = Math.Atan2(from.Y, from.X); a2 = Math.Atan2(to.Y, to.X); break;
                default: a1 = Math.Atan2(from.X, from.Z); a2 = Math.Atan2(to.X, to.Z); break;
            }
            double angle = a2 - a1;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }
    }

    /// <summary>Material names as the bending view's grade legend shows them (written from its caller).</summary>
    public static class MaterialSelector
    {
        /// <summary>The higher strength designation of the grade: HT and its yield figure (AH36 gives HT36); a mild steel keeps its name.</summary>
        public static string DesignationWithFOS(string material)
        {
            string figure = new string((material ?? string.Empty).Where(char.IsDigit).ToArray());
            return figure.Length > 0 ? "HT" + figure : material;
        }
    }
}
