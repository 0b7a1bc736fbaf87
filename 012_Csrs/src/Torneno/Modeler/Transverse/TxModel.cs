using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler.Transverse
{
    /// <summary>
    /// The transverse model's CAD classes that its files use and no file defines (written from
    /// their callers and the ITx* interfaces): the node, line and arc segments, the base of the
    /// structure's CAD models, and the steps that turn Eyeshot geometry into them.
    /// </summary>
    class TxNode : Point3D, ITxNode
    {
        public TxNode()
        {
        }

        public TxNode(double x, double y, double z) : base(x, y, z)
        {
        }

        /// <summary>The node at the coordinates (x, y and, when given, z).</summary>
        public TxNode(double[] coord) : base(coord[0], coord[1], coord.Length > 2 ? coord[2] : 0)
        {
        }

        /// <summary>A node at the point.</summary>
        public TxNode(Point3D point) : base(point.X, point.Y, point.Z)
        {
        }

        /// <summary>A node at the two coordinates (the third is zero).</summary>
        public TxNode(double x, double y) : base(x, y, 0)
        {
        }

        internal static TxNode Create(Point3D point) => new TxNode(point);
        internal static TxNode Create(double[] coord) => new TxNode(coord);

        /// <summary>Moves the node to the coordinates; false when it is already there.</summary>
        internal static bool Update(ITxNode node, double[] coord) => node.UpdateNode(coord[0], coord[1], coord.Length > 2 ? coord[2] : 0);

        public int ID { get; set; }

        /// <summary>Moves the node; false when it is already there.</summary>
        public bool UpdateNode(double x, double y, double z)
        {
            if (X == x && Y == y && Z == z)
                return false;
            X = x;
            Y = y;
            Z = z;
            return true;
        }

        /// <summary>The distance to the other node.</summary>
        public double GetClosestPoint(ITxNode node) =>
            Math.Sqrt((X - node.X) * (X - node.X) + (Y - node.Y) * (Y - node.Y) + (Z - node.Z) * (Z - node.Z));
    }

    /// <summary>A straight segment of the transverse model.</summary>
    class TxLine : Line, ITxLine
    {
        public TxLine(Point3D start, Point3D end) : base(start, end)
        {
            StartPt = start.GetInstance<TxNode>();
            EndPt = end.GetInstance<TxNode>();
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public int SegmentID { get; set; }
        public string SegmentName { get; set; }
        public int RefSegmentID { get; set; }
        /// <summary>The segment's end nodes, kept in step with its end points on each regen.</summary>
        public ITxNode StartPt { get; private set; }
        public ITxNode EndPt { get; private set; }
        public List<ITxNode> RenderPoints => new List<ITxNode> { StartPt, EndPt };

        public override void Regen(double chordalError)
        {
            base.Regen(chordalError);
            StartPt.UpdateNode(StartPoint.X, StartPoint.Y, StartPoint.Z);
            EndPt.UpdateNode(EndPoint.X, EndPoint.Y, EndPoint.Z);
        }
        public ITxNode GetPointAt(double dist) => this.PointAtLength(dist);
        public bool GetClosestPointTo(ITxNode point, out double t) => ClosestPointTo(new Point3D(point.X, point.Y, point.Z), out t);

        internal static TxLine Create(Point3D start, Point3D end) => new TxLine(start, end);

        /// <summary>The segment the amount along the direction.</summary>
        internal static ITxSegment CreateOffsetLine(ITxSegment segment, double amount, double xDir, double yDir, double zDir) => segment.GetOffset(amount, xDir, yDir, zDir);

        /// <summary>Whether the node lies on one of the first count lines of the wire (the wire is handed back when it does).</summary>
        internal static bool IsPointOnEntity(ITxWire wire, int count, ITxNode node, out ITxWire line)
        {
            line = null;
            var point = new Point3D(node.X, node.Y, node.Z);
            var lines = ((CompositeCurve)wire).CurveList.OfType<Line>().Take(count);
            if (lines.Any(l => l.PointOnCurve(point, 0.01)))
                line = wire;
            return line != null;
        }

        public ITxSegment GetOffset(double amount, double xDir, double yDir, double zDir)
        {
            var shift = new Vector3D(xDir, yDir, zDir);
            shift.Normalize();
            return new TxLine(StartPoint + shift * amount, EndPoint + shift * amount) { SegmentName = SegmentName, RefSegmentID = SegmentID };
        }
    }

    /// <summary>A circular segment of the transverse model (a fillet, a rounded corner).</summary>
    class TxArc : Arc, ITxArc
    {
        public TxArc(Arc arc) : base(arc)
        {
            StartPt = StartPoint.GetInstance<TxNode>();
            EndPt = EndPoint.GetInstance<TxNode>();
        }

        internal static TxArc Create(Arc arc) => new TxArc(arc);
        internal static TxArc Create(Point3D center, Point3D start, Point3D end) => new TxArc(new Arc(center, start, end));

        /// <summary>The centre of the circle of the radius through the two points (in the section's Y-Z plane), on the side the arc turns to.</summary>
        internal static Point3D getCirclePoint3D(Point3D start, Point3D end, double radius, bool clockwise)
        {
            var centre = TxModelAlgorithm.GetCenterOfArc(new Point2D(start.Y, start.Z), new Point2D(end.Y, end.Z), radius, clockwise);
            return new Point3D(start.X, centre.X, centre.Y);
        }

        /// <summary>The arc of the radius that rounds the corner between the two curves (both trimmed to it); false when none fits.</summary>
        internal static bool CreateFillet(ICurve first, ICurve second, double radius, out ITxArc filletArc)
        {
            filletArc = null;
            if (!Curve.Fillet(first, second, radius, false, false, true, true, out Arc fillet) || fillet == null)
                return false;
            filletArc = new TxArc(fillet);
            return true;
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public int SegmentID { get; set; }
        public string SegmentName { get; set; }
        public int RefSegmentID { get; set; }
        public ITxNode CentrePt => Center.GetInstance<TxNode>();

        /// <summary>The segment's end nodes, kept in step with its end points on each regen.</summary>
        public ITxNode StartPt { get; private set; }
        public ITxNode EndPt { get; private set; }

        public override void Regen(double chordalError)
        {
            base.Regen(chordalError);
            StartPt.UpdateNode(StartPoint.X, StartPoint.Y, StartPoint.Z);
            EndPt.UpdateNode(EndPoint.X, EndPoint.Y, EndPoint.Z);
        }
        public List<ITxNode> RenderPoints => Vertices?.Select(p => (ITxNode)p.GetInstance<TxNode>()).ToList() ?? new List<ITxNode>();
        public ITxNode GetPointAt(double dist) => this.PointAtLength(dist);
        public bool GetClosestPointTo(ITxNode point, out double t) => ClosestPointTo(new Point3D(point.X, point.Y, point.Z), out t);

        /// <summary>The arc about the same centre, the amount further out (or in, when negative).</summary>
        public ITxSegment GetOffset(double amount, double xDir, double yDir, double zDir)
        {
            var offset = new TxArc(this) { SegmentName = SegmentName, RefSegmentID = SegmentID };
            offset.Radius = Radius + amount;
            return offset;
        }
    }

    /// <summary>The base of the transverse structure's CAD models: the structure they belong to.</summary>
    abstract class TxStructureProperties : ITxStructureProperties
    {
        public int StructureID => ParentStructure?.StructureID ?? 0;
        public ITxStructure ParentStructure { get; set; }
    }

    /// <summary>A stiffener of the transverse model: a straight segment between two boundary segments.</summary>
    class TxStiffener : TxLine, ITxStiffenerProperty
    {
        public TxStiffener(Point3D start, Point3D end) : base(start, end)
        {
        }

        public int StructureID { get; set; }
        public int StiffenerID { get; set; }
        public int StiffenerGroupID { get; set; }
        public string StiffenerName { get; set; }
        public double Angle { get; set; }
        public int StartSegmentID { get; set; }
        public int EndSegmentID { get; set; }
        public IEntity StartSegment { get; set; }
        public IEntity EndSegment { get; set; }
    }

    /// <summary>A seam line of the transverse model: a straight cut between two boundary segments.</summary>
    class TxSeamLine : TxLine, ITxSeamLine
    {
        public TxSeamLine(Point3D start, Point3D end) : base(start, end)
        {
        }

        public int StartSegmentID { get; set; }
        public int EndSegmentID { get; set; }
        public double Angle { get; set; }
        Csrs.Common.CommonEntities.Enumeration.OffsetMethodsEnum ITxSeamLine.Offset { get; set; }
        public IEntity StartSegment { get; set; }
        public IEntity EndSegment { get; set; }
    }

    /// <summary>A free-form segment of the transverse model, through its spline points.</summary>
    class TxSpline : CompositeCurve, ISpline
    {
        public TxSpline(Curve curve) : base(curve)
        {
            SplinePoints = (curve.Vertices ?? new List<Point3D> { curve.StartPoint, curve.EndPoint }).Select(p => (ITxNode)p.GetInstance<TxNode>()).ToList();
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public int SegmentID { get; set; }
        public string SegmentName { get; set; }
        public int RefSegmentID { get; set; }
        internal static TxSpline Create(Curve curve) => new TxSpline(curve);

        public List<ITxNode> SplinePoints { get; set; }
        /// <summary>The nodes the spline is joined through: its spline points.</summary>
        internal List<ITxNode> ConnectivityInfo { get => SplinePoints; set => SplinePoints = value; }
        public ITxNode StartPt => SplinePoints.FirstOrDefault();
        public ITxNode EndPt => SplinePoints.LastOrDefault();
        public List<ITxNode> RenderPoints => SplinePoints;
        public ITxNode GetPointAt(double dist) => this.PointAtLength(dist);
        public bool GetClosestPointTo(ITxNode point, out double t) => ClosestPointTo(new Point3D(point.X, point.Y, point.Z), out t);
        public ITxSegment GetOffset(double amount, double xDir, double yDir, double zDir) =>
            new TxSpline((Curve)Offset(amount, new Vector3D(xDir, yDir, zDir), 1e-3, true)) { SegmentName = SegmentName, RefSegmentID = SegmentID };
    }

    /// <summary>The face plate along a transverse web's free edge.</summary>
    class TxFacePlate : TxWire, ITxFacePlate
    {
        public TxFacePlate(CompositeCurve other) : base(other) { }
        public TxFacePlate() { }

        /// <summary>The plate's width (a defined face plate has one).</summary>
        public double Width { get; set; }

        public double Thickness { get; set; }
        public string Material { get; set; }
    }

    /// <summary>A bracket of the transverse model (tripping brackets at a stiffener).</summary>
    class TxBracket : TxWire, ITxTrippingBracket
    {
        public TxBracket(CompositeCurve other) : base(other) { }
        public TxBracket() { }

        public int AttachedStiffenerID { get; set; }
    }

    /// <summary>The longitudinal section's outline as seen in the transverse view.</summary>
    class LongGeometry : TxWire, Csrs.Modeler.Interfaces.ILongitudinal.ILongGeometry
    {
        public LongGeometry(CompositeCurve other) : base(other) { }
        public LongGeometry() { }
    }

    /// <summary>The longitudinal strakes as seen in the transverse view.</summary>
    class LongStrakes : TxWire, Csrs.Modeler.Interfaces.ILongitudinal.ILongStrake
    {
        public LongStrakes(CompositeCurve other) : base(other) { }
        public LongStrakes() { }

        public int GeometryID { get; set; }
        public string MemberType { get; set; }
        public string StrakeName { get; set; }
    }

    /// <summary>The level of a transverse modeler message.</summary>
    enum LogLevel
    {
        Info
    }

    /// <summary>A message of the transverse modeler.</summary>
    class TxMessage
    {
        internal string Text { get; private set; }

        internal static TxMessage Create(string text) => new TxMessage { Text = text };
    }

    /// <summary>Writes the transverse modeler's messages to the program's log.</summary>
    static class TxMessageManager
    {
        internal static void Log(LogLevel level, TxMessage message) =>
            Csrs.Common.CsrsFrameworkHelper.Log(message.Text, Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Low);
    }

    partial class TxWire
    {
        /// <summary>The wire's segments (UpdateWire rebuilds its curves from them).</summary>
        internal IEnumerable<ITxSegment> GetChildren() => SegmentsList;

        internal void SetStartPointNode(ITxNode node) => StartPt = node;

        internal void SetEndPointNode(ITxNode node) => EndPt = node;
    }

    /// <summary>Eyeshot geometry as the transverse model's nodes and segments.</summary>
    static class TxGeometryExtensions
    {
        /// <summary>The point as a transverse node (TxNode).</summary>
        internal static T GetInstance<T>(this Point3D point) where T : Point3D, ITxNode =>
            (T)Activator.CreateInstance(typeof(T), point.X, point.Y, point.Z);

        /// <summary>The arc as a transverse arc segment (TxArc).</summary>
        internal static T GetInstance<T>(this Arc arc) where T : Arc, ITxArc =>
            (T)Activator.CreateInstance(typeof(T), arc);

        /// <summary>The segment's start node (the one its start point moves with).</summary>
        internal static ITxNode GetStartPt(this ITxSegment segment) => segment.StartPt;

        internal static ITxNode GetEndPt(this ITxSegment segment) => segment.EndPt;

        internal static bool UpdateCoordinates(this ITxNode node, double x, double y, double z) => node.UpdateNode(x, y, z);

        /// <summary>The id an entity is selected under.</summary>
        internal static double GetRootId(this IEntity entity) => entity.ID;

        /// <summary>The node the given length along the curve from its start.</summary>
        internal static ITxNode PointAtLength(this ICurve curve, double length) =>
            curve.GetParamFromLength(length, out double t) ? curve.PointAt(t).GetInstance<TxNode>() : null;
    }
}
