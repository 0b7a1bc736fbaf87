using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
    /// <summary>Members of the geometry its callers use that no piece of it holds (written from those callers).</summary>
    partial class ModelGeometry
    {
        /// <summary>Curve parameter of the point of the geometry nearest to the given point.</summary>
        internal bool GetParamFromPoint(Point3D point, out double param) => ClosestPointTo(point, out param);

        /// <summary>Whether the turn from a through b to c runs clockwise in the section plane (Y right, Z up).</summary>
        private static bool ArcDirection(Point3D a, Point3D b, Point3D c) =>
            (b.Y - a.Y) * (c.Z - a.Z) - (b.Z - a.Z) * (c.Y - a.Y) < 0;

        private bool UpdateAttachedComponents(string title, string message) => OnRaiseNotification(title, message);

        /// <summary>Direction of the geometry in the section plane, in degrees from +Y (0 to 360); null for an empty geometry.</summary>
        internal double? GetNetVentralAngle()
        {
            if (CurveList.Count == 0)
                return null;
            var d = EndPoint - StartPoint;
            double angle = Math.Atan2(d.Z, d.Y) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }

        internal double? ViewAngle => GetNetVentralAngle();

        /// <summary>Whether the geometry is locked against change (a locked geometry is not mirrored to starboard).</summary>
        internal bool Locked { get; set; }
        internal bool IsLocked() => Locked;

        /// <summary>Asks Validate to check the geometry's segments.</summary>
        internal bool ConstraintsValidation { get; set; }
        /// <summary>The geometry was changed and validated after a node move.</summary>
        internal bool IsUpdated { get; set; }
        /// <summary>The entity is to be recompiled at the next redraw.</summary>
        internal bool NeedsRebuild { get; set; }

        /// <summary>True when every segment has a length and each starts where the one before ends.</summary>
        internal bool Validate()
        {
            if (!ConstraintsValidation)
                return true;
            for (int i = 0; i < CurveList.Count; i++)
            {
                if (CurveList[i].Length() <= 0)
                    return false;
                if (i > 0 && CurveList[i].StartPoint.DistanceTo(CurveList[i - 1].EndPoint) > 0.01 && CurveList[i].EndPoint.DistanceTo(CurveList[i - 1].EndPoint) > 0.01)
                    return false;
            }
            return true;
        }

        /// <summary>Refreshes the label of the moved node.</summary>
        internal void HandleLabelUpdate(int nodeId, SectionModel section, Dictionary<int, Entity> segments) =>
            ParentSection?.m_NodeLabelManager?.UpdateNodeLabels(nodeId);

        /// <summary>The geometry's segments are complete (its strakes cover it).</summary>
        internal bool IsComplete { get; set; }

        /// <summary>The group of geometries this one was drawn with (connected geometries of one group continue each other).</summary>
        internal int Group { get; set; }

        /// <summary>Puts the segments in order, end to end (when asked to), so the geometry reads as one curve.</summary>
        internal void GetMasterCurve(bool sortSegments)
        {
            if (sortSegments && CurveList.Count > 1)
                SortAndOrient();
            RefreshCurves();
        }

        /// <summary>True when each segment starts where the one before ends.</summary>
        internal bool AreClosedCurves()
        {
            for (int i = 1; i < CurveList.Count; i++)
                if (CurveList[i].StartPoint.DistanceTo(CurveList[i - 1].EndPoint) > 1e-3)
                    return false;
            return CurveList.Count > 0;
        }

        /// <summary>End points are being modelled on the geometry (its strakes give way to them).</summary>
        internal bool CheckStrakeModeling() => EppDefined;

        /// <summary>Strakes are modelled on the geometry.</summary>
        internal bool CheckStrakeModelingEnabled() => StrakeDefined;

        /// <summary>Number of nodes of the segment that no other segment of the geometry uses.</summary>
        internal int GetNodeConnectionCount(int segmentId)
        {
            if (!NodeList.ContainsKey(segmentId))
                return 0;
            return NodeList[segmentId].Count(n => !NodeList.Where(p => p.Key != segmentId).Any(p => p.Value.Contains(n)));
        }

        /// <summary>Positions along the geometry its reference points sit at: its start and its end.</summary>
        internal void GetReferencePositons(out double startPosition, out double endPosition)
        {
            startPosition = 0;
            endPosition = CurveList.Count > 0 ? Length() : 0;
        }

        /// <summary>Length along the geometry from its start to the point.</summary>
        internal double DistanceAlongCurve(Point3D point) => GetGeometryLengthBetweenCoords(StartPoint, point);

        internal void DistanceAlongCurve(Point3D point, out double length) => length = DistanceAlongCurve(point);

        /// <summary>Sets the handlers of the geometry's modifying and modified events (in place of those it held).</summary>
        internal void AssignModifiedAndModifyingDelegates(ModifiedDelegate modified, ModifyingDelegate modifying)
        {
            RaiseGeometryModifiedEvent = modified;
            RaiseGeometryModifyingEvent = modifying;
        }

        /// <summary>Moves the stiffener to the position and gives it the angle.</summary>
        internal void UpdateStiffener(int stiffId, int geomId, int stiffGrpId, double[] position, OrientationType orientation,
            EnumFlangeDirection flange, EnumWebDirection web, double angle)
        {
            UpdateStiffenerLocation(stiffId, geomId, stiffGrpId, position, orientation, flange, web);
            LongStiffener stiffener = LongStiffList[stiffGrpId].FirstOrDefault(p => p.ID == stiffId);
            if (stiffener != null)
                stiffener.Angle = angle;
        }

        #region Fillet of two lines
        /// <summary>The point the two lines share.</summary>
        private static Point3D GetOriginPoint(ICurve line1, ICurve line2) =>
            new[] { line1.StartPoint, line1.EndPoint }.OrderBy(p => Math.Min(p.DistanceTo(line2.StartPoint), p.DistanceTo(line2.EndPoint))).First();

        /// <summary>The end of the line away from the origin.</summary>
        private static Point3D GetEndPoint(ICurve line, Point3D origin) =>
            line.StartPoint.DistanceTo(origin) < line.EndPoint.DistanceTo(origin) ? line.EndPoint : line.StartPoint;

        /// <summary>Direction from (y0, z0) to (y1, z1) in degrees (0 to 360).</summary>
        private static double GetAngle(double y0, double z0, double y1, double z1)
        {
            double angle = Math.Atan2(z1 - z0, y1 - y0) * 180 / Math.PI;
            return angle < 0 ? angle + 360 : angle;
        }

        /// <summary>Direction (degrees) that halves the smaller angle between the two directions.</summary>
        private static double GetBisectingAngle(double angle1, double angle2, double radius)
        {
            double between = angle2 - angle1;
            if (between > 180) between -= 360;
            if (between < -180) between += 360;
            double bisect = angle1 + between / 2;
            return bisect < 0 ? bisect + 360 : bisect % 360;
        }

        /// <summary>Tangent points on both lines and the centre of the fillet arc of the radius at their common point.</summary>
        private static void GetStartAnEndAndCenter(ICurve line1, double angle1, ICurve line2, double angle2, double bisectingAngle, double radius, Point3D origin,
            out Point3D start, out Point3D end, out Point3D center)
        {
            double half = Math.Abs(angle2 - angle1);
            if (half > 180) half = 360 - half;
            half = half / 2 * Math.PI / 180;
            double along = radius / Math.Tan(half), toCenter = radius / Math.Sin(half);
            Point3D At(double degrees, double distance) =>
                new Point3D(origin.X, origin.Y + distance * Math.Cos(degrees * Math.PI / 180), origin.Z + distance * Math.Sin(degrees * Math.PI / 180));
            start = At(angle1, along);
            end = At(angle2, along);
            center = At(bisectingAngle, toCenter);
        }
        #endregion

        /// <summary>
        /// The ids of the other geometries that meet this one at one of its nodes (the selection
        /// manager asks before it connects or deletes attached geometries).
        /// </summary>
        internal List<int> AttachedGeom =>
            ParentSection == null ? new List<int>() :
            NodeList.Values.SelectMany(p => p).Distinct()
                .SelectMany(node => ParentSection.GetGeometryIdsOfNode(node))
                .Where(id => id != GeometryID).Distinct().ToList();

        /// <summary>Another geometry meets this one at one of its nodes.</summary>
        internal bool GetAttachedGeometries() => AttachedGeom.Count > 0;

        /// <summary>The geometry runs through more than one segment (a segment of it can be deleted on its own).</summary>
        internal bool CheckIfPolyline() => CurveList.Count > 1;

        /// <summary>A geometry is a composite of its segments already, so a single line needs no conversion before it is connected.</summary>
        internal void ConvertFromLineToPolyline()
        {
        }

        /// <summary>For each segment, the segments of the geometry it shares a node with (a fillet joins two of these).</summary>
        internal Dictionary<int, List<int>> m_connectionList =>
            NodeList.ToDictionary(p => p.Key,
                p => NodeList.Where(q => q.Key != p.Key && q.Value.Intersect(p.Value).Any()).Select(q => q.Key).ToList());

        /// <summary>Shows or hides the geometry's nodes in their layer colour.</summary>
        internal void ShowPoint(bool show)
        {
            foreach (var node in OwnNodes())
            {
                node.Visible = show;
                node.ColorMethod = colorMethodType.byLayer;
            }
        }

        /// <summary>Shows the geometry's nodes in red (the operation on them failed) or back in their layer colour.</summary>
        internal void ShowPointInRed(bool red)
        {
            foreach (var node in OwnNodes())
            {
                node.Color = System.Drawing.Color.Red;
                node.ColorMethod = red ? colorMethodType.byEntity : colorMethodType.byLayer;
            }
        }

        private IEnumerable<CsrsPoint> OwnNodes() =>
            ParentSection == null ? Enumerable.Empty<CsrsPoint>() :
            NodeList.Values.SelectMany(p => p).Distinct().Where(id => ParentSection.NodeList.ContainsKey(id)).Select(id => ParentSection.NodeList[id]);

        /// <summary>The node ids of each segment, in the order of the segments.</summary>
        internal List<List<int>> SegmentArrayDimensionPointMap =>
            CurveList.Select(c => NodeList.TryGetValue((int)(((Entity)c).EntityData ?? -1), out var nodes) ? nodes : new List<int>()).ToList();

        /// <summary>The node ids of each segment (the selection manager's name for NodeList).</summary>
        internal Dictionary<int, List<int>> EdgeList => NodeList;

        /// <summary>The long stiffeners on the geometry, by stiffener id (the selection manager's name for LongStiffList).</summary>
        internal Dictionary<int, List<LongStiffener>> LongitudinalStiffeners => LongStiffList;
        /// <summary>Drops the curves that repeat an earlier curve of the geometry (same ends, either way round).</summary>
        internal void RemoveDuplicates()
        {
            var kept = new List<ICurve>();
            foreach (ICurve curve in CurveList)
                if (!kept.Any(k => k.GetType() == curve.GetType() &&
                        ((k.StartPoint.DistanceTo(curve.StartPoint) < 1e-6 && k.EndPoint.DistanceTo(curve.EndPoint) < 1e-6) ||
                         (k.StartPoint.DistanceTo(curve.EndPoint) < 1e-6 && k.EndPoint.DistanceTo(curve.StartPoint) < 1e-6))))
                    kept.Add(curve);
            if (kept.Count != CurveList.Count)
            {
                CurveList.Clear();
                CurveList.AddRange(kept);
            }
        }
        /// <summary>The geometry's lengths are shown in metres (true) or millimetres; the sketcher switches it off while it rebuilds the curves.</summary>
        internal bool IsMetric { get; set; }
        internal bool IsMetricMode { get; set; }

        /// <summary>The geometry is regenerated after its curves were replaced (with the labels when asked).</summary>
        internal void Regenerate(bool withLabels)
        {
            Regen(0.01);
            if (withLabels)
                ParentSection?.RegenerateAndCreateLabelManager(string.Empty);
        }
        /// <summary>The stiffener takes the profile and is drawn again; its root point is returned (the origin when the stiffener is not on the geometry).</summary>
        internal Point3D UpdateStiffenerProfile(int stiffGrpId, int stiffId, StiffenersModel profile)
        {
            LongStiffener stiffener = LongStiffList.TryGetValue(stiffGrpId, out var group) ? group.FirstOrDefault(s => s.StiffenerId == stiffId) : null;
            if (stiffener == null)
                return new Point3D();
            stiffener.StiffenerProfileInfoModel = profile;
            stiffener.UpdateProfileInfo(profile);
            stiffener.Regen(0.01);
            return stiffener.RootPoint;
        }
    }
}
