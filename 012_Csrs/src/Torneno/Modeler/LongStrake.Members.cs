using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>Members of the strake its callers use that its file lacks (written from those callers).</summary>
    internal partial class LongStrake
    {
        /// <summary>The junctions the strake runs through.</summary>
        internal List<StrakeNode> GetVertices() => StrakePoints;

        /// <summary>The id of the geometry the strake lies on (the key of the section's geometries).</summary>
        internal int GetFullName() => GeometryId;

        /// <summary>A frame (transverse) strake; only the other strakes get the starboard end marks.</summary>
        internal bool Frame { get; set; }

        /// <summary>True unless the strake lies on the centreline.</summary>
        internal bool IsOutboard() => !(StartPoint.Y == 0 && EndPoint.Y == 0);

        /// <summary>The ids of the geometries the strake is joined to.</summary>
        internal List<int> ConnectStrakes { get; } = new List<int>();

        /// <summary>Rebuilds the strake as straight lines through its junctions, in order.</summary>
        internal void CreateLine(bool regen)
        {
            CurveList.Clear();
            for (int i = 1; i < StrakePoints.Count; i++)
                CurveList.Add(new devDept.Eyeshot.Entities.Line(StrakePoints[i - 1], StrakePoints[i]));
            if (regen && CurveList.Count > 0)
                Regen(0.01);
        }

        /// <summary>The strake runs straight up (its ends share their Y).</summary>
        internal bool isVertical => CurveList.Count > 0 && Math.Abs(StartPoint.Y - EndPoint.Y) < 1e-3;

        /// <summary>The strake's name on its junctions' dimensions: its id.</summary>
        internal string Name => StrakeId.ToString();

        /// <summary>The strake takes part in the drawing of spaces (not a strake the section leaves out of them).</summary>
        internal bool AbleToDraw { get; set; } = true;

        /// <summary>The strake runs against the direction of its geometry.</summary>
        internal bool IsReversed { get; set; }

        /// <summary>The strake ends where its geometry ends (the strakes cover the whole geometry).</summary>
        internal bool IsValid { get; set; }

        /// <summary>The corrosion split's forms of StrakeRegion (read, set, and a region given to a piece).</summary>
        internal StrakeRegions GetStrakeRegion() => StrakeRegion;
        internal void SetStrakeRegion(StrakeRegions region) => StrakeRegion = region;
        internal void AddSubStrakeRegion(StrakeRegions region) => StrakeRegion = region;
        internal StrakeRegions xStrakeRegion => StrakeRegion;

        /// <summary>The corrosion split's forms of SubStrakes (the pieces the strake is split into).</summary>
        internal List<LongStrake> GetPreviouseStrakes() => SubStrakes;
        internal List<LongStrake> GetSubStrakes() => SubStrakes;

        /// <summary>
        /// The points along the strake where the compartments it bounds meet, in order; a strake
        /// with more than two is shared by compartments and split into one piece per pair.
        /// </summary>
        internal List<Point3D> CombinedCompartments { get; } = new List<Point3D>();

        /// <summary>The ids of the compartments the strake bounds.</summary>
        internal List<int> CombinedCompartmentsIDs { get; } = new List<int>();

        /// <summary>The compartment the strake belongs to.</summary>
        internal int CompartmentID { get; set; }

        /// <summary>The corners of the box around the strake (regenerated first when it has none).</summary>
        internal double MinX => Box(true).X;
        internal double MinY => Box(true).Y;
        internal double MinZ => Box(true).Z;
        internal double MaxX => Box(false).X;
        internal double MaxY => Box(false).Y;
        internal double MaxZ => Box(false).Z;

        private Point3D Box(bool min)
        {
            if (BoxMin == null)
                Regen(0.01);
            return (min ? BoxMin : BoxMax) ?? StartPoint;
        }
        // Members the modeler reads.
        /// <summary>The strake is the one picked in the strake table (drawn highlighted).</summary>
        internal bool IsSelectedStrake { get; set; }
    }
}
