using System;
using System.Collections.Generic;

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
    }
}
