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
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public int SegmentID { get; set; }
        public string SegmentName { get; set; }
        public int RefSegmentID { get; set; }
        public ITxNode StartPt => StartPoint.GetInstance<TxNode>();
        public ITxNode EndPt => EndPoint.GetInstance<TxNode>();
        public List<ITxNode> RenderPoints => new List<ITxNode> { StartPt, EndPt };
        public ITxNode GetPointAt(double dist) => this.PointAtLength(dist);
        public bool GetClosestPointTo(ITxNode point, out double t) => ClosestPointTo(new Point3D(point.X, point.Y, point.Z), out t);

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
        }

        public int ID { get; set; }
        public string Name { get; set; }
        public int SegmentID { get; set; }
        public string SegmentName { get; set; }
        public int RefSegmentID { get; set; }
        public ITxNode CentrePt => Center.GetInstance<TxNode>();
        public ITxNode StartPt => StartPoint.GetInstance<TxNode>();
        public ITxNode EndPt => EndPoint.GetInstance<TxNode>();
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

        /// <summary>The node the given length along the curve from its start.</summary>
        internal static ITxNode PointAtLength(this ICurve curve, double length) =>
            curve.GetParamFromLength(length, out double t) ? curve.PointAt(t).GetInstance<TxNode>() : null;
    }
}
