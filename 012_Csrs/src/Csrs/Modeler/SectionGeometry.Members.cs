using System;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>Members of the section its pieces and entities use that no piece holds (written from those callers).</summary>
    internal partial class SectionGeometry
    {
        /// <summary>The strake region the sketcher works in (generated strakes of it show their direction).</summary>
        internal static StrakeRegions ActiveRegion { get; set; } = StrakeRegions.Master;

        /// <summary>Size of the seam and strake-end marks; 50 draws them one tangent length long.</summary>
        internal static double SymbolScale { get; set; } = 50;
        internal static double GetLength() => SymbolScale;

        /// <summary>
        /// Marks the section model changed: its end-point positions and compartments are to be
        /// generated again. (Interim: SectionGeometry.16 holds the full form and is not built yet.)
        /// </summary>
        internal void SetSectionModified(SectionModification modificationFlag = SectionModification.None)
        {
            if (m_sectionDataModel != null && modificationFlag != SectionModification.None)
                m_sectionDataModel.EppRegen = m_sectionDataModel.CompartmentRegen = true;
        }

        /// <summary>Refreshes what is shown at a moved node (its label).</summary>
        private void DimensionUpdate(int nodeId) => m_NodeLabelManager?.UpdateNodeLabels(nodeId);
    }

    /// <summary>Arc construction of the sketcher (written from its caller, SectionGeometry.CreateArc).</summary>
    internal static class EShotUtilities
    {
        /// <summary>
        /// Centre of the arc of the radius from start to end that turns clockwise (or not) in the
        /// section plane; null when the radius is shorter than half the chord.
        /// </summary>
        internal static Point3D BoxBoundaryCriteria(Point3D start, Point3D end, double radius, bool clockWise)
        {
            double dy = end.Y - start.Y, dz = end.Z - start.Z, chord = Math.Sqrt(dy * dy + dz * dz);
            if (chord == 0 || radius < chord / 2)
                return null;
            double h = Math.Sqrt(radius * radius - chord * chord / 4);
            // Normal to the chord, on the left of start->end; a clockwise arc has its centre there.
            double ny = -dz / chord, nz = dy / chord, side = clockWise ? 1 : -1;
            return new Point3D(start.X, (start.Y + end.Y) / 2 + side * h * ny, (start.Z + end.Z) / 2 + side * h * nz);
        }
    }
}
