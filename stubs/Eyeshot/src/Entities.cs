// Stand-in for devDept Eyeshot's entities (devDept.Eyeshot.Entities): lines, arcs, polylines and
// composite curves with the plain geometry the program calls (lengths, parameters, offsets, splits,
// trims, intersections, fillets, tessellation and bounding boxes). Curve parameters are lengths
// along the curve; offsets are taken in the curve's own plane (the YZ section plane when the curve
// lies in it).
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum regenType
    {
        RegenAndCompile,
        RegenAndCalculateBoxAndArea,
        RegenAndComputeBoxUsingVertices,
        OnlyWhenInvalid,
        SelectableOnly,
        RegenOnly,
        CompileOnly
    }

    public abstract class Entity : ICloneable, IDisposable, System.Runtime.Serialization.ISerializable
    {
        protected Entity() { }

        /// <summary>Restores what GetObjectData wrote: the entity data and the vertices.</summary>
        protected Entity(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            EntityData = info.GetValue("EntityData", typeof(object));
            var xyz = (double[])info.GetValue("Vertices", typeof(double[]));
            Vertices = xyz == null ? null : Utility.DoublesToPointArray3D(xyz).ToList();
        }

        public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("EntityData", EntityData);
            info.AddValue("Vertices", Vertices?.SelectMany(p => new[] { p.X, p.Y, p.Z }).ToArray());
        }

        public object EntityData { get; set; }
        /// <summary>Any object the caller keeps with the entity.</summary>
        public object Tag { get; set; }
        public regenType RegenMode { get; set; }

        /// <summary>The shortest distance from the point to the entity (its vertices for a non-curve).</summary>
        public virtual double DistanceTo(Point3D point) =>
            Vertices == null || Vertices.Count == 0 ? double.MaxValue : Vertices.Min(v => v.DistanceTo(point));
        /// <summary>Points of a polyline entity, or the tessellation made by Regen.</summary>
        public List<Point3D> Vertices { get; set; }
        public Point3D BoxMin { get; set; }
        /// <summary>The distance within which a point counts as lying on the entity.</summary>
        public double Precision { get; set; } = 1e-3;
        public Point3D BoxMax { get; set; }

        /// <summary>Rebuilds the vertices from the geometry and updates the bounding box.</summary>
        public virtual void Regen(double chordalError)
        {
            var pts = Tessellate(chordalError);
            if (pts != null)
                Vertices = pts.Select(p => new Point3D(p.X, p.Y, p.Z)).ToList();
            UpdateBoundingBox();
        }

        protected virtual IList<Point3D> Tessellate(double chordalError) => null;

        /// <summary>Refreshes the bounding box from the vertices (the layers and transformation are not needed headless).</summary>
        public void UpdateBoundingBox(LayerList layers, Transformation transformation) => UpdateBoundingBox();

        protected void UpdateBoundingBox()
        {
            if (Vertices == null || Vertices.Count == 0)
                return;
            BoxMin = new Point3D(Vertices.Min(p => p.X), Vertices.Min(p => p.Y), Vertices.Min(p => p.Z));
            BoxMax = new Point3D(Vertices.Max(p => p.X), Vertices.Max(p => p.Y), Vertices.Max(p => p.Z));
        }

        public virtual void TransformBy(Transformation transformation)
        {
            if (Vertices != null)
                foreach (var p in Vertices.Distinct(ReferenceComparer.Instance))
                    p.TransformBy(transformation);
        }

        public virtual void Rotate(double angleInRadians, Vector3D axis, Point3D center) =>
            TransformBy(new Rotation(angleInRadians, axis, center));

        public virtual void Rotate(double angleInRadians, Vector3D axis) => Rotate(angleInRadians, axis, Point3D.Origin);

        /// <summary>Rotation about the axis through two points.</summary>
        public virtual void Rotate(double angleInRadians, Point3D axisStart, Point3D axisEnd) =>
            Rotate(angleInRadians, new Vector3D(axisStart, axisEnd), axisStart);

        public void Scale(Point3D center, double factor) => TransformBy(new Scaling(center, factor));
        public void Scale(Point3D center, double factorX, double factorY, double factorZ) => TransformBy(new Scaling(center, factorX, factorY, factorZ));

        public void Translate(double dx, double dy, double dz) => TransformBy(new Translation(dx, dy, dz));
        public void Translate(Vector3D delta) => Translate(delta.X, delta.Y, delta.Z);

        public abstract object Clone();

        // Display state: kept for the program to read back; the stand-in draws nothing.
        public virtual bool Selected { get; set; }
        public bool Selectable { get; set; } = true;
        public bool Highlighted { get; set; }
        public bool Hoverable { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string LayerName { get; set; }
        /// <summary>Index of the entity's layer in the layout's layer list.</summary>
        public int LayerIndex { get; set; }
        public System.Drawing.Color Color { get; set; }
        public colorMethodType ColorMethod { get; set; }
        public colorMethodType LineWeightMethod { get; set; }
        public float LineWeight { get; set; } = 1;
        public colorMethodType LineTypeMethod { get; set; }
        public float[] LineTypePattern { get; set; }
        public Vector3D BoxSize => BoxMin == null ? new Vector3D() : new Vector3D(BoxMin, BoxMax);
        protected entityNatureType nature;

        public virtual void Regen(double chordalErr, IntPtr hDC, System.Drawing.Font font, Dictionary<char, CharData> charDefs,
            Dictionary<string, Block> blocks, LayerList layers) => Regen(chordalErr);
        public virtual void Compile(float[] pattern, float patternLen, LayerList layers, Dictionary<string, Block> blocks) { }
        protected virtual void Draw(float screenToWorld, float patternLen, Dictionary<char, CharData> charDefs) { }
        protected virtual void DrawSelected(float screenToWorld, float patternLength, float[] pattern, Dictionary<char, CharData> charDefs) { }
        protected virtual void DrawEdges() { }
        protected virtual void DrawSilhouettes(projectionType projectionMode, double[] modelViewProj, int[] viewFrame,
            float screenToWorld, Dictionary<char, CharData> charDefs, Transformation transformation, Dictionary<string, Block> blocks) { }
        public virtual void Dispose() { }

        protected void CopyBaseTo(Entity e)
        {
            e.EntityData = EntityData;
            e.RegenMode = RegenMode;
            e.Vertices = Vertices?.Select(p => (Point3D)p.Clone()).ToList();
            e.BoxMin = (Point3D)BoxMin?.Clone();
            e.BoxMax = (Point3D)BoxMax?.Clone();
        }

        private sealed class ReferenceComparer : IEqualityComparer<Point3D>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Point3D a, Point3D b) => ReferenceEquals(a, b);
            public int GetHashCode(Point3D p) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(p);
        }
    }

    /// <summary>Base of the curve entities, with the operations common to all of them.</summary>
    public abstract partial class Curve : Entity, ICurve
    {
        internal const double Tol = 1e-3;

        protected Curve() { }

        protected Curve(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }

        public abstract Point3D StartPoint { get; set; }
        public abstract Point3D EndPoint { get; set; }
        public abstract double Length();
        public abstract Point3D PointAt(double t);
        public abstract Vector3D TangentAt(double t);
        public abstract void Reverse();
        public abstract IList<Point3D> GetPointsByLengthTolerance(double tolerance);
        /// <summary>The piece between the parameters t0 &lt; t1.</summary>
        internal abstract Curve Sub(double t0, double t1);
        internal abstract Curve OffsetAlong(double amount, Vector3D normal);
        /// <summary>Takes over the geometry of another curve of the same kind.</summary>
        internal abstract void Assign(Curve other);

        public Interval Domain => new Interval(0, Length());

        public Point3D[] GetPointsByLength(double length)
        {
            var pts = new List<Point3D>();
            double total = Length();
            for (double t = 0; t < total - 1e-9 && length > 0; t += length)
                pts.Add(PointAt(t));
            pts.Add(PointAt(total));
            return pts.ToArray();
        }

        public virtual ICurve[] GetIndividualCurves() => new ICurve[] { this };

        /// <summary>The curve itself (the stand-in keeps every curve in its own exact form).</summary>
        public Curve GetNurbsForm() => this;

        /// <summary>A smooth curve through the points (natural cubic spline), or the polyline for two points.</summary>
        public static Curve LocalInterpolation(IList<Point3D> points, bool tangentsByLength) =>
            points.Count > 2 ? CubicSplineInterpolation(points) : new LinearPath(points);
        public Vector3D StartTangent => TangentAt(0);
        public Vector3D EndTangent => TangentAt(Length());
        public virtual bool IsClosed => StartPoint.DistanceTo(EndPoint) <= Tol;

        protected override IList<Point3D> Tessellate(double chordalError) => GetPointsByLengthTolerance(chordalError);

        public override double DistanceTo(Point3D point) => ClosestPointTo(point, out double t) ? PointAt(t).DistanceTo(point) : double.MaxValue;

        public bool ClosestPointTo(Point3D point, out double t)
        {
            var pts = GetPointsByLengthTolerance(1e-5);
            double best = double.MaxValue, run = 0;
            t = 0;
            for (int i = 0; i + 1 < pts.Count; i++)
            {
                var seg = pts[i + 1] - pts[i];
                double len = seg.Length;
                double s = len > 0 ? Math.Max(0, Math.Min(1, Vector3D.Dot(point - pts[i], seg) / (len * len))) : 0;
                var q = pts[i] + seg * s;
                double d = q.DistanceTo(point);
                if (d < best)
                {
                    best = d;
                    t = run + s * len;
                }
                run += len;
            }
            // The polyline runs a little short of an arc; scale its length back to the curve's.
            if (run > 0)
                t *= Length() / run;
            return pts.Count > 1;
        }

        public bool GetParamFromLength(double length, out double t)
        {
            t = length;
            return length >= -Tol && length <= Length() + Tol;
        }

        public bool SubCurve(Point3D p1, Point3D p2, out ICurve subCurve)
        {
            subCurve = null;
            ClosestPointTo(p1, out double t1);
            ClosestPointTo(p2, out double t2);
            if (t2 - t1 <= 1e-9)
                return false;
            subCurve = Sub(t1, t2);
            return true;
        }

        public bool SubCurve(double t1, double t2, out ICurve subCurve) => SubCurve(PointAt(t1), PointAt(t2), out subCurve);

        public bool SplitBy(Point3D point, out ICurve lowerCurve, out ICurve upperCurve)
        {
            lowerCurve = upperCurve = null;
            ClosestPointTo(point, out double t);
            double len = Length();
            if (t <= 1e-9 || t >= len - 1e-9)
                return false;
            lowerCurve = Sub(0, t);
            upperCurve = Sub(t, len);
            return true;
        }

        /// <summary>The surfaces the curve sweeps when moved by the vector: one plane strip per straight piece of it.</summary>
        public Surface[] Extrude(double dx, double dy, double dz)
        {
            var pts = GetPointsByLengthTolerance(0.01).ToList();
            var shift = new Vector3D(dx, dy, dz);
            return Enumerable.Range(0, Math.Max(0, pts.Count - 1)).Where(i => pts[i].DistanceTo(pts[i + 1]) > 1e-9)
                .Select(i => (Surface)new PlanarSurface(new LinearPath(new[] { pts[i], pts[i + 1], pts[i + 1] + shift, pts[i] + shift, pts[i] })))
                .ToArray();
        }

        /// <summary>Cuts the curve at the point, dropping the part before it (trimStart) or after it; false when the point is not on the curve.</summary>
        public bool TrimBy(Point3D point, bool trimStart)
        {
            if (!ClosestPointTo(point, out double t))
                return false;
            Assign(trimStart ? Sub(t, Length()) : Sub(0, t));
            return true;
        }

        public ICurve Offset(double amount) => OffsetAlong(amount, SectionNormal(GetPointsByLengthTolerance(0.01)));

        /// <summary>The curve the amount to the side in the plane of the given normal (the tolerance and corner style are not used).</summary>
        public ICurve Offset(double amount, Vector3D planeNormal, double tolerance, bool sharp) => OffsetAlong(amount, planeNormal);

        /// <summary>
        /// Normal of the plane the curve lies in: the X axis for curves in a YZ section plane,
        /// else the plane through its points, else Z.
        /// </summary>
        internal static Vector3D SectionNormal(IList<Point3D> pts)
        {
            if (pts.All(p => Math.Abs(p.X - pts[0].X) < 1e-6))
                return Vector3D.AxisX;
            var n = new Vector3D();
            for (int i = 0; i < pts.Count; i++)
            {
                Point3D a = pts[i], b = pts[(i + 1) % pts.Count];
                n.X += (a.Y - b.Y) * (a.Z + b.Z);
                n.Y += (a.Z - b.Z) * (a.X + b.X);
                n.Z += (a.X - b.X) * (a.Y + b.Y);
            }
            if (n.Length < 1e-9)
                return Vector3D.AxisZ;
            n.Normalize();
            return n;
        }

        /// <summary>Side direction of an offset: normal × tangent.</summary>
        internal static Vector3D Side(Vector3D normal, Vector3D tangent)
        {
            var d = Vector3D.Cross(normal, tangent);
            d.Normalize();
            return d;
        }

        /// <summary>Crossing points of two curves, within the tolerance.</summary>
        public static Point3D[] Intersection(ICurve first, ICurve second, double tolerance = Tol)
        {
            var a = first.GetPointsByLengthTolerance(Math.Min(tolerance, Tol));
            var b = second.GetPointsByLengthTolerance(Math.Min(tolerance, Tol));
            var result = new List<Point3D>();
            for (int i = 0; i + 1 < a.Count; i++)
                for (int j = 0; j + 1 < b.Count; j++)
                {
                    if (!SegmentsClosest(a[i], a[i + 1], b[j], b[j + 1], out Point3D pa, out Point3D pb))
                        continue;
                    if (pa.DistanceTo(pb) > tolerance)
                        continue;
                    var p = new Point3D((pa.X + pb.X) / 2, (pa.Y + pb.Y) / 2, (pa.Z + pb.Z) / 2);
                    if (!result.Any(q => q.DistanceTo(p) <= Math.Max(tolerance, Tol)))
                        result.Add(p);
                }
            return result.ToArray();
        }

        /// <summary>Closest points of two segments.</summary>
        private static bool SegmentsClosest(Point3D p0, Point3D p1, Point3D q0, Point3D q1, out Point3D pa, out Point3D pb)
        {
            Vector3D d1 = p1 - p0, d2 = q1 - q0, r = p0 - q0;
            double a = Vector3D.Dot(d1, d1), e = Vector3D.Dot(d2, d2), f = Vector3D.Dot(d2, r);
            double s, t;
            pa = pb = null;
            if (a <= 1e-18 && e <= 1e-18)
            {
                pa = p0; pb = q0;
                return true;
            }
            if (a <= 1e-18)
            {
                s = 0;
                t = Clamp(f / e);
            }
            else
            {
                double c = Vector3D.Dot(d1, r);
                if (e <= 1e-18)
                {
                    t = 0;
                    s = Clamp(-c / a);
                }
                else
                {
                    double b = Vector3D.Dot(d1, d2), denom = a * e - b * b;
                    s = denom > 1e-12 * a * e ? Clamp((b * f - c * e) / denom) : 0;
                    t = (b * s + f) / e;
                    if (t < 0) { t = 0; s = Clamp(-c / a); }
                    else if (t > 1) { t = 1; s = Clamp((b - c) / a); }
                }
            }
            pa = p0 + d1 * s;
            pb = q0 + d2 * t;
            return true;
        }

        private static double Clamp(double x) => x < 0 ? 0 : x > 1 ? 1 : x;

        /// <summary>
        /// Rounds the corner where the end of the first curve meets the start of the second (both
        /// straight there) with an arc of the given radius, trimming the curves back to the arc.
        /// </summary>
        public static bool Fillet(ICurve first, ICurve second, double radius, bool flip1, bool flip2, bool trim1, bool trim2, out Arc fillet)
        {
            fillet = null;
            var a = first.GetPointsByLengthTolerance(Tol);
            var b = second.GetPointsByLengthTolerance(Tol);
            if (a.Count < 2 || b.Count < 2 || radius <= 0)
                return false;
            Point3D a0 = a[a.Count - 2], a1 = a[a.Count - 1], b0 = b[0], b1 = b[1];
            Vector3D u = a1 - a0, v = b1 - b0;
            u.Normalize(); v.Normalize();
            // Corner: the meeting point of the two straight ends.
            if (!LineLineMeet(a0, u, b0, v, out Point3D corner))
                return false;
            Vector3D d1 = -u, d2 = v;
            double theta = Math.Acos(Math.Max(-1, Math.Min(1, Vector3D.Dot(d1, d2))));
            if (theta < 1e-9 || Math.PI - theta < 1e-9)
                return false;
            double dist = radius / Math.Tan(theta / 2);
            if (dist > corner.DistanceTo(a0) + Tol || dist > corner.DistanceTo(b1) + Tol)
                return false;
            Point3D t1 = corner + d1 * dist, t2 = corner + d2 * dist;
            var bis = d1 + d2;
            var bisV = new Vector3D(bis.X, bis.Y, bis.Z);
            bisV.Normalize();
            var center = corner + bisV * (radius / Math.Sin(theta / 2));
            fillet = Arc.Through(center, t1, t2);
            if (trim1)
                ((Curve)first).TrimBy(t1, false);
            if (trim2)
                ((Curve)second).TrimBy(t2, true);
            return true;
        }

        private static bool LineLineMeet(Point3D p, Vector3D u, Point3D q, Vector3D v, out Point3D meet)
        {
            meet = null;
            double b = Vector3D.Dot(u, v), denom = 1 - b * b;
            if (denom < 1e-12)
                return false;
            var r = p - q;
            double c = Vector3D.Dot(u, r), f = Vector3D.Dot(v, r);
            double s = (b * f - c) / denom;
            meet = p + u * s;
            return true;
        }
    }

    public class Line : Curve
    {
        private Point3D m_start, m_end;

        /// <summary>A line through the point along the direction (a unit length of it; callers scale it out).</summary>
        public static Line CreateUnbounded(Point3D point, Vector3D direction, bool bothWays)
        {
            var d = (Vector3D)direction.Clone();
            d.Normalize();
            var start = bothWays ? new Point3D(point.X - d.X, point.Y - d.Y, point.Z - d.Z) : point;
            return new Line(start, new Point3D(point.X + d.X, point.Y + d.Y, point.Z + d.Z));
        }

        /// <summary>Unit vector from the start to the end.</summary>
        public Vector3D Direction
        {
            get
            {
                var d = new Vector3D(m_start, m_end);
                return d.Length == 0 ? d : d * (1 / d.Length);
            }
        }

        public Line(Point3D start, Point3D end)
        {
            m_start = (Point3D)start.Clone();
            m_end = (Point3D)end.Clone();
            // A line is a first-degree curve through its two ends.
            ControlPoints = new[] { m_start, m_end };
        }

        public Line(double x1, double y1, double z1, double x2, double y2, double z2)
            : this(new Point3D(x1, y1, z1), new Point3D(x2, y2, z2)) { }

        /// <summary>A line in the XY plane.</summary>
        public Line(double x1, double y1, double x2, double y2)
            : this(new Point3D(x1, y1, 0), new Point3D(x2, y2, 0)) { }

        /// <summary>A line between two points given in the plane's own coordinates.</summary>
        public Line(Plane plane, Point2D start, Point2D end)
            : this(plane.PointAt(start.X, start.Y), plane.PointAt(end.X, end.Y)) { }

        public override Point3D StartPoint { get => m_start; set => m_start = value; }
        public override Point3D EndPoint { get => m_end; set => m_end = value; }

        public override double Length() => m_start.DistanceTo(m_end);

        public Point3D MidPoint => new Point3D((m_start.X + m_end.X) / 2, (m_start.Y + m_end.Y) / 2, (m_start.Z + m_end.Z) / 2);

        public override Point3D PointAt(double t)
        {
            double l = Length();
            return l > 0 ? m_start + (m_end - m_start) * (t / l) : (Point3D)m_start.Clone();
        }

        public override Vector3D TangentAt(double t)
        {
            var d = m_end - m_start;
            d.Normalize();
            return d;
        }

        public override void Reverse()
        {
            var s = m_start;
            m_start = m_end;
            m_end = s;
        }

        public override IList<Point3D> GetPointsByLengthTolerance(double tolerance) => new[] { m_start, m_end };

        internal override Curve Sub(double t0, double t1) => new Line(PointAt(t0), PointAt(t1)) { EntityData = EntityData };

        internal override Curve OffsetAlong(double amount, Vector3D normal)
        {
            var d = Side(normal, TangentAt(0)) * amount;
            return new Line(m_start + d, m_end + d);
        }

        internal override void Assign(Curve other)
        {
            m_start = (Point3D)other.StartPoint.Clone();
            m_end = (Point3D)other.EndPoint.Clone();
        }

        public override void TransformBy(Transformation transformation)
        {
            base.TransformBy(transformation);
            m_start.TransformBy(transformation);
            if (!ReferenceEquals(m_end, m_start))
                m_end.TransformBy(transformation);
        }

        public override object Clone()
        {
            var c = new Line(m_start, m_end);
            CopyBaseTo(c);
            return c;
        }
    }

    /// <summary>A circular arc: center + r(cos a ex + sin a ey), a running from the start to the end angle.</summary>
    public class Arc : Curve
    {
        private Point3D m_center;
        private Vector3D m_ex, m_ey;
        private double m_a0, m_a1;

        public Arc(Plane plane, Point3D center, double radius, double startAngleInRadians, double endAngleInRadians)
        {
            m_center = (Point3D)center.Clone();
            m_ex = (Vector3D)plane.AxisX.Clone();
            m_ey = (Vector3D)plane.AxisY.Clone();
            Radius = radius;
            m_a0 = startAngleInRadians;
            m_a1 = endAngleInRadians;
        }

        /// <summary>
        /// The arc in the plane about the center from one point to another, counter-clockwise in
        /// the plane (clockwise when flipped).
        /// </summary>
        public Arc(Plane plane, Point3D center, double radius, Point3D start, Point3D end, bool flip)
            : this(plane, center, radius, 0, 0)
        {
            plane.Project(start - center + plane.Origin, out double u0, out double v0);
            plane.Project(end - center + plane.Origin, out double u1, out double v1);
            m_a0 = Math.Atan2(v0, u0);
            m_a1 = Math.Atan2(v1, u1);
            if (!flip && m_a1 <= m_a0) m_a1 += 2 * Math.PI;
            if (flip && m_a1 >= m_a0) m_a1 -= 2 * Math.PI;
        }

        /// <summary>A copy of the arc.</summary>
        public Arc(Arc another)
        {
            m_center = (Point3D)another.m_center.Clone(); m_ex = another.m_ex; m_ey = another.m_ey; Radius = another.Radius; m_a0 = another.m_a0; m_a1 = another.m_a1;
        }

        /// <summary>The arc in the plane about the center from the start point to the end point (points given in plane coordinates).</summary>
        public Arc(Plane plane, Point2D center, Point2D start, Point2D end)
            : this(plane.PointAt(center.X, center.Y), plane.PointAt(start.X, start.Y), plane.PointAt(end.X, end.Y))
        {
        }

        /// <summary>The shorter arc about the center from the start point to the end point.</summary>
        public Arc(Point3D center, Point3D start, Point3D end)
        {
            var a = Through(center, start, end);
            m_center = a.m_center; m_ex = a.m_ex; m_ey = a.m_ey; Radius = a.Radius; m_a0 = a.m_a0; m_a1 = a.m_a1;
        }

        public Point3D MidPoint => At((m_a0 + m_a1) / 2);

        public double AngleInRadians => Math.Abs(m_a1 - m_a0);

        public double AngleInDegrees => AngleInRadians * 180 / Math.PI;

        /// <summary>The shorter arc about the center from one point to another at the same distance.</summary>
        internal static Arc Through(Point3D center, Point3D from, Point3D to)
        {
            Vector3D ex = from - center, w = to - center;
            double r = ex.Length;
            ex.Normalize();
            var ey = w - ex * Vector3D.Dot(w, ex);
            var eyV = new Vector3D(ey.X, ey.Y, ey.Z);
            eyV.Normalize();
            double sweep = Math.Atan2(Vector3D.Dot(w, eyV), Vector3D.Dot(w, ex));
            return new Arc(new Plane(center, ex, eyV), center, r, 0, sweep);
        }

        public Point3D Center => m_center;
        public double Radius { get; set; }
        public double StartAngle => m_a0;
        public double EndAngle => m_a1;

        private Point3D At(double angle) => m_center + m_ex * (Radius * Math.Cos(angle)) + m_ey * (Radius * Math.Sin(angle));

        public override Point3D StartPoint { get => At(m_a0); set { } }
        public override Point3D EndPoint { get => At(m_a1); set { } }

        public override double Length() => Radius * Math.Abs(m_a1 - m_a0);

        private double AngleAt(double t)
        {
            double l = Length();
            return l > 0 ? m_a0 + (m_a1 - m_a0) * (t / l) : m_a0;
        }

        public override Point3D PointAt(double t) => At(AngleAt(t));

        public override Vector3D TangentAt(double t)
        {
            double a = AngleAt(t), s = Math.Sign(m_a1 - m_a0);
            var d = m_ex * (-Math.Sin(a) * s) + m_ey * (Math.Cos(a) * s);
            return new Vector3D(d.X, d.Y, d.Z);
        }

        public override void Reverse()
        {
            var a = m_a0;
            m_a0 = m_a1;
            m_a1 = a;
        }

        public override IList<Point3D> GetPointsByLengthTolerance(double tolerance)
        {
            double sweep = Math.Abs(m_a1 - m_a0);
            double step = tolerance < Radius ? 2 * Math.Acos(1 - tolerance / Radius) : Math.PI / 2;
            int n = Math.Max(2, (int)Math.Ceiling(sweep / Math.Max(step, 1e-6)));
            return Enumerable.Range(0, n + 1).Select(i => At(m_a0 + (m_a1 - m_a0) * i / n)).ToList();
        }

        internal override Curve Sub(double t0, double t1) =>
            new Arc(new Plane(m_center, m_ex, m_ey), m_center, Radius, AngleAt(t0), AngleAt(t1)) { EntityData = EntityData };

        internal override Curve OffsetAlong(double amount, Vector3D normal)
        {
            // The side direction normal × tangent points toward or away from the center.
            double toCenter = Math.Sign(m_a1 - m_a0) * Vector3D.Dot(normal, Vector3D.Cross(m_ex, m_ey));
            return new Arc(new Plane(m_center, m_ex, m_ey), m_center, Radius - toCenter * amount, m_a0, m_a1);
        }

        internal override void Assign(Curve other)
        {
            var a = (Arc)other;
            m_center = (Point3D)a.m_center.Clone();
            m_ex = a.m_ex; m_ey = a.m_ey; Radius = a.Radius; m_a0 = a.m_a0; m_a1 = a.m_a1;
        }

        public override void TransformBy(Transformation transformation)
        {
            base.TransformBy(transformation);
            m_center.TransformBy(transformation);
            m_ex.TransformBy(transformation);
            m_ey.TransformBy(transformation);
            // Scaling changes the radius with the axes; keep the axes unit long.
            double k = m_ex.Length;
            Radius *= k;
            m_ex.Normalize();
            m_ey.Normalize();
        }

        public override object Clone()
        {
            var c = new Arc(new Plane(m_center, m_ex, m_ey), m_center, Radius, m_a0, m_a1);
            CopyBaseTo(c);
            return c;
        }
    }

    /// <summary>A polyline through its vertices.</summary>
    /// <summary>A full circle.</summary>
    public class Circle : Arc
    {
        public Circle(Plane plane, Point3D center, double radius) : base(plane, center, radius, 0, 2 * Math.PI) { }

        public Circle(Point3D center, double radius) : this(Plane.XY, center, radius) { }
    }

    public partial class CompositeCurve
    {
        /// <summary>
        /// Where the infinite line through the segment meets the circle, in the plane: two points
        /// (the same point twice when tangent), or false and nulls when they do not meet.
        /// </summary>
        public static bool IntersectionLineCircle(Line line, Circle circle, Plane plane, out Point3D point1, out Point3D point2)
        {
            point1 = point2 = null;
            plane.Project(line.StartPoint, out double x0, out double y0);
            plane.Project(line.EndPoint, out double x1, out double y1);
            plane.Project(circle.Center, out double cx, out double cy);
            double dx = x1 - x0, dy = y1 - y0, fx = x0 - cx, fy = y0 - cy;
            double a = dx * dx + dy * dy, b = 2 * (fx * dx + fy * dy), c = fx * fx + fy * fy - circle.Radius * circle.Radius;
            double disc = b * b - 4 * a * c;
            if (a == 0 || disc < -Tol)
                return false;
            double root = Math.Sqrt(Math.Max(0, disc));
            double t1 = (-b - root) / (2 * a), t2 = (-b + root) / (2 * a);
            point1 = plane.PointAt(x0 + t1 * dx, y0 + t1 * dy);
            point2 = plane.PointAt(x0 + t2 * dx, y0 + t2 * dy);
            return true;
        }
    }

    public partial class Curve
    {
        /// <summary>The points a spline was interpolated through (a line's two ends; null for other curves).</summary>
        public Point3D[] ControlPoints { get; protected set; }

        /// <summary>
        /// A natural cubic spline through the points (chord-length parameters), kept as a fine
        /// polyline whose control points are the given points.
        /// </summary>
        public static Curve CubicSplineInterpolation(IList<Point3D> points)
        {
            int n = points.Count;
            var t = new double[n];
            for (int i = 1; i < n; i++)
                t[i] = t[i - 1] + Math.Max(points[i].DistanceTo(points[i - 1]), 1e-12);
            Func<Point3D, double>[] axes = { p => p.X, p => p.Y, p => p.Z };
            var second = axes.Select(f => NaturalSecondDerivatives(t, points.Select(f).ToArray())).ToArray();
            var result = new List<Point3D>();
            const int steps = 16;
            for (int i = 0; i < n - 1; i++)
            {
                for (int k = 0; k < steps; k++)
                {
                    double u = t[i] + (t[i + 1] - t[i]) * k / steps;
                    var c = new double[3];
                    for (int a = 0; a < 3; a++)
                        c[a] = SplineAt(t, points.Select(axes[a]).ToArray(), second[a], i, u);
                    result.Add(new Point3D(c[0], c[1], c[2]));
                }
            }
            result.Add((Point3D)points[n - 1].Clone());
            return new LinearPath(result) { ControlPoints = points.Select(p => (Point3D)p.Clone()).ToArray() };
        }

        private static double[] NaturalSecondDerivatives(double[] t, double[] y)
        {
            int n = t.Length;
            var m = new double[n];
            if (n < 3)
                return m;
            var a = new double[n]; var b = new double[n]; var c = new double[n]; var d = new double[n];
            for (int i = 1; i < n - 1; i++)
            {
                a[i] = t[i] - t[i - 1];
                b[i] = 2 * (t[i + 1] - t[i - 1]);
                c[i] = t[i + 1] - t[i];
                d[i] = 6 * ((y[i + 1] - y[i]) / c[i] - (y[i] - y[i - 1]) / a[i]);
            }
            // Thomas algorithm on rows 1..n-2 (natural ends: m[0] = m[n-1] = 0).
            for (int i = 2; i < n - 1; i++)
            {
                double w = a[i] / b[i - 1];
                b[i] -= w * c[i - 1];
                d[i] -= w * d[i - 1];
            }
            for (int i = n - 2; i >= 1; i--)
                m[i] = (d[i] - (i < n - 2 ? c[i] * m[i + 1] : 0)) / b[i];
            return m;
        }

        private static double SplineAt(double[] t, double[] y, double[] m, int i, double u)
        {
            double h = t[i + 1] - t[i], A = (t[i + 1] - u) / h, B = (u - t[i]) / h;
            return A * y[i] + B * y[i + 1] + ((A * A * A - A) * m[i] + (B * B * B - B) * m[i + 1]) * h * h / 6;
        }
    }

    public class LinearPath : Curve
    {
        public LinearPath(IEnumerable<Point3D> points)
        {
            Vertices = points.Select(p => (Point3D)p.Clone()).ToList();
        }

        public LinearPath(params Point3D[] points) : this((IEnumerable<Point3D>)points) { }

        public override Point3D StartPoint { get => Vertices[0]; set => Vertices[0] = value; }
        public override Point3D EndPoint { get => Vertices[Vertices.Count - 1]; set => Vertices[Vertices.Count - 1] = value; }

        public override double Length()
        {
            double l = 0;
            for (int i = 0; i + 1 < Vertices.Count; i++)
                l += Vertices[i].DistanceTo(Vertices[i + 1]);
            return l;
        }

        /// <summary>Segment index and the length run up to its start, for a parameter.</summary>
        private int Locate(double t, out double before)
        {
            before = 0;
            for (int i = 0; i + 1 < Vertices.Count; i++)
            {
                double l = Vertices[i].DistanceTo(Vertices[i + 1]);
                if (t <= before + l || i + 2 == Vertices.Count)
                    return i;
                before += l;
            }
            return 0;
        }

        public override Point3D PointAt(double t)
        {
            if (Vertices.Count < 2)
                return (Point3D)Vertices[0].Clone();
            int i = Locate(t, out double before);
            return new Line(Vertices[i], Vertices[i + 1]).PointAt(t - before);
        }

        public override Vector3D TangentAt(double t)
        {
            int i = Locate(t, out _);
            return new Line(Vertices[i], Vertices[i + 1]).TangentAt(0);
        }

        public override void Reverse() => Vertices.Reverse();

        public override IList<Point3D> GetPointsByLengthTolerance(double tolerance) => Vertices;

        public override ICurve[] GetIndividualCurves()
        {
            var lines = new List<ICurve>();
            for (int i = 0; i + 1 < Vertices.Count; i++)
                lines.Add(new Line(Vertices[i], Vertices[i + 1]));
            return lines.ToArray();
        }

        internal override Curve Sub(double t0, double t1)
        {
            int i0 = Locate(t0, out _), i1 = Locate(t1, out double b1);
            var pts = new List<Point3D> { PointAt(t0) };
            for (int i = i0 + 1; i <= i1; i++)
                pts.Add(Vertices[i]);
            var end = PointAt(t1);
            if (pts[pts.Count - 1].DistanceTo(end) > 1e-12)
                pts.Add(end);
            else if (pts.Count == 1)
                pts.Add(end);
            return new LinearPath(pts) { EntityData = EntityData };
        }

        internal override Curve OffsetAlong(double amount, Vector3D normal)
        {
            // Each segment moves sideways; neighbouring segments meet at the crossing of their lines.
            int n = Vertices.Count;
            var moved = new List<Point3D[]>();
            for (int i = 0; i + 1 < n; i++)
            {
                var d = Side(normal, Vertices[i + 1] - Vertices[i]) * amount;
                moved.Add(new[] { Vertices[i] + d, Vertices[i + 1] + d });
            }
            if (moved.Count == 0)
                return new LinearPath(Vertices);
            var pts = new List<Point3D> { moved[0][0] };
            for (int i = 1; i < moved.Count; i++)
            {
                var hits = Intersect(moved[i - 1][0], moved[i - 1][1], moved[i][0], moved[i][1]);
                pts.Add(hits ?? moved[i][0]);
            }
            pts.Add(moved[moved.Count - 1][1]);
            return new LinearPath(pts);
        }

        private static Point3D Intersect(Point3D p0, Point3D p1, Point3D q0, Point3D q1)
        {
            Vector3D u = p1 - p0, v = q1 - q0;
            double b = Vector3D.Dot(u, v), a = Vector3D.Dot(u, u), e = Vector3D.Dot(v, v), denom = a * e - b * b;
            if (denom <= 1e-12 * a * e)
                return null;
            var r = p0 - q0;
            double s = (b * Vector3D.Dot(v, r) - e * Vector3D.Dot(u, r)) / denom;
            return p0 + u * s;
        }

        internal override void Assign(Curve other) => Vertices = other.GetPointsByLengthTolerance(Tol).Select(p => (Point3D)p.Clone()).ToList();

        public override void Regen(double chordalError) => UpdateBoundingBox();

        public override object Clone()
        {
            var c = new LinearPath(Vertices);
            CopyBaseTo(c);
            return c;
        }
    }

    /// <summary>Curves joined end to end.</summary>
    public partial class CompositeCurve : Curve
    {
        /// <summary>The segments as entities of their own.</summary>
        public Entity[] Explode() => CurveList.OfType<Entity>().ToArray();

        public CompositeCurve()
        {
            CurveList = new List<ICurve>();
        }

        public CompositeCurve(IEnumerable<ICurve> curves)
        {
            CurveList = curves.ToList();
        }

        public CompositeCurve(params ICurve[] curves) : this((IEnumerable<ICurve>)curves) { }

        /// <summary>A restored curve: the polyline through the stored vertices.</summary>
        protected CompositeCurve(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            CurveList = Vertices == null || Vertices.Count < 2 ? new List<ICurve>() : new List<ICurve> { new LinearPath(Vertices) };
        }

        public List<ICurve> CurveList { get; set; }

        public override Point3D StartPoint { get => CurveList[0].StartPoint; set { } }
        public override Point3D EndPoint { get => CurveList[CurveList.Count - 1].EndPoint; set { } }

        public override bool IsClosed
        {
            get
            {
                if (CurveList.Count == 0)
                    return false;
                for (int i = 0; i < CurveList.Count; i++)
                    if (CurveList[i].EndPoint.DistanceTo(CurveList[(i + 1) % CurveList.Count].StartPoint) > Tol)
                        return false;
                return true;
            }
        }

        public override double Length() => CurveList.Sum(c => c.Length());

        private int Locate(double t, out double before)
        {
            before = 0;
            for (int i = 0; i < CurveList.Count; i++)
            {
                double l = CurveList[i].Length();
                if (t <= before + l || i + 1 == CurveList.Count)
                    return i;
                before += l;
            }
            return 0;
        }

        public override Point3D PointAt(double t)
        {
            int i = Locate(t, out double before);
            return CurveList[i].PointAt(t - before);
        }

        public override Vector3D TangentAt(double t)
        {
            int i = Locate(t, out double before);
            return CurveList[i].TangentAt(t - before);
        }

        public override void Reverse()
        {
            CurveList.Reverse();
            foreach (var c in CurveList)
                c.Reverse();
        }

        public void SortAndOrient() => Utility.SortAndOrient(CurveList);

        /// <summary>Whether the closed curve runs clockwise, seen in the plane.</summary>
        public bool IsOrientedClockwise(Plane plane)
        {
            var pts = GetPointsByLengthTolerance(0.01);
            double area = 0;
            for (int i = 0; i < pts.Count; i++)
            {
                plane.Project(pts[i], out double u0, out double v0);
                plane.Project(pts[(i + 1) % pts.Count], out double u1, out double v1);
                area += u0 * v1 - u1 * v0;
            }
            return area < 0;
        }

        public override IList<Point3D> GetPointsByLengthTolerance(double tolerance)
        {
            var pts = new List<Point3D>();
            foreach (var c in CurveList)
                foreach (var p in c.GetPointsByLengthTolerance(tolerance))
                    if (pts.Count == 0 || pts[pts.Count - 1].DistanceTo(p) > 1e-9)
                        pts.Add(p);
            return pts;
        }

        public override ICurve[] GetIndividualCurves()
        {
            var list = new List<ICurve>();
            foreach (var c in CurveList)
            {
                if (c is LinearPath lp)
                    list.AddRange(lp.GetIndividualCurves());
                else if (c is CompositeCurve cc)
                    list.AddRange(cc.GetIndividualCurves());
                else
                    list.Add(c);
            }
            return list.ToArray();
        }

        internal override Curve Sub(double t0, double t1)
        {
            var parts = new List<ICurve>();
            double before = 0;
            foreach (Curve c in CurveList)
            {
                double l = c.Length(), s = Math.Max(t0, before), e = Math.Min(t1, before + l);
                if (e - s > 1e-9)
                    parts.Add(c.Sub(s - before, e - before));
                before += l;
            }
            return new CompositeCurve(parts) { EntityData = EntityData };
        }

        /// <summary>The offset of every piece, in the plane of the whole curve.</summary>
        public ICurve Offset(double amount, bool extendEnds)
        {
            return Offset(amount);
        }

        internal override Curve OffsetAlong(double amount, Vector3D normal) =>
            new CompositeCurve(CurveList.Select(c => (ICurve)((Curve)c).OffsetAlong(amount, normal)));

        internal override void Assign(Curve other) => CurveList = ((CompositeCurve)other).CurveList;

        public override void Regen(double chordalError)
        {
            foreach (var c in CurveList.OfType<Entity>())
                c.Regen(chordalError);
            base.Regen(chordalError);
        }

        public override void TransformBy(Transformation transformation)
        {
            base.TransformBy(transformation);
            foreach (var c in CurveList.OfType<Entity>())
                c.TransformBy(transformation);
        }

        public override object Clone()
        {
            var c = (CompositeCurve)MemberwiseClone();
            c.CurveList = CurveList.Select(x => (ICurve)((Entity)x).Clone()).ToList();
            CopyBaseTo(c);
            return c;
        }
    }

    /// <summary>A plane region bounded by closed contours.</summary>
    public class Region : Entity
    {
        public Region(params ICurve[] contours)
        {
            ContourList = contours.ToList();
        }

        public List<ICurve> ContourList { get; set; }

        /// <summary>
        /// Union of two regions: the outline made of the edges of each region that lie outside the
        /// other. Regions that do not touch stay two.
        /// </summary>
        public static Region[] Union(Region first, Region second)
        {
            var a = Polygon(first);
            var b = Polygon(second);
            var edges = KeptEdges(a, b).Concat(KeptEdges(b, a)).ToList();
            if (!Curve.Intersection(new LinearPath(a), new LinearPath(b)).Any())
            {
                if (Inside(a[0], b))
                    return new[] { second };
                if (Inside(b[0], a))
                    return new[] { first };
                return new[] { first, second };
            }
            // Chain the kept edges into closed loops; the largest loop is the outline.
            var loops = new List<List<Point3D>>();
            while (edges.Count > 0)
            {
                var loop = new List<Point3D> { edges[0][0], edges[0][1] };
                edges.RemoveAt(0);
                while (true)
                {
                    var end = loop[loop.Count - 1];
                    int i = edges.FindIndex(e => e[0].DistanceTo(end) < 1e-6);
                    if (i < 0)
                        break;
                    loop.Add(edges[i][1]);
                    edges.RemoveAt(i);
                }
                loops.Add(loop);
            }
            var outline = loops.OrderByDescending(l => new AreaProperties(Plane.YZ, l).Area).First();
            return new[] { new Region(new LinearPath(outline)) };
        }

        private static List<Point3D> Polygon(Region region)
        {
            var pts = region.ContourList[0].GetPointsByLengthTolerance(0.01).ToList();
            if (pts.Count > 1 && pts[0].DistanceTo(pts[pts.Count - 1]) < 1e-9)
                pts.RemoveAt(pts.Count - 1);
            return pts;
        }

        /// <summary>Edges of the polygon, split where the other crosses them, that lie outside the other.</summary>
        private static IEnumerable<Point3D[]> KeptEdges(List<Point3D> polygon, List<Point3D> other)
        {
            var otherPath = new LinearPath(other.Concat(new[] { other[0] }));
            for (int i = 0; i < polygon.Count; i++)
            {
                var edge = new Line(polygon[i], polygon[(i + 1) % polygon.Count]);
                var cuts = Curve.Intersection(edge, otherPath).Select(p => { edge.ClosestPointTo(p, out double t); return t; })
                    .Concat(new[] { 0.0, edge.Length() }).Distinct().OrderBy(t => t).ToList();
                for (int k = 0; k + 1 < cuts.Count; k++)
                {
                    if (cuts[k + 1] - cuts[k] < 1e-9)
                        continue;
                    if (!Inside(edge.PointAt((cuts[k] + cuts[k + 1]) / 2), other))
                        yield return new[] { edge.PointAt(cuts[k]), edge.PointAt(cuts[k + 1]) };
                }
            }
        }

        private static bool Inside(Point3D p, List<Point3D> polygon) =>
            Utility.PointInPolygon(new Point2D(p.Y, p.Z), polygon.Select(q => new Point2D(q.Y, q.Z)).ToList());

        public override void Regen(double chordalError)
        {
            foreach (var c in ContourList.OfType<Entity>())
                c.Regen(chordalError);
            Vertices = ContourList.SelectMany(c => c.GetPointsByLengthTolerance(chordalError)).Select(p => (Point3D)p.Clone()).ToList();
            UpdateBoundingBox();
        }

        public override void TransformBy(Transformation transformation)
        {
            base.TransformBy(transformation);
            foreach (var c in ContourList.OfType<Entity>())
                c.TransformBy(transformation);
        }

        public override object Clone()
        {
            var r = new Region(ContourList.Select(c => (ICurve)((Entity)c).Clone()).ToArray());
            CopyBaseTo(r);
            return r;
        }
    }
}

namespace devDept.Eyeshot.Entities
{
    /// <summary>Outcome of a surface-curve operation.</summary>
    public enum ssiFailureType { Success, Failed, None = Success }

    /// <summary>A plane surface bounded by closed contours; only its outline vertices are used.</summary>
    public class Surface : Region
    {
        public Surface(params ICurve[] contours) : base(contours) { }

        /// <summary>The plane surface bounded by the closed curve.</summary>
        public static PlanarSurface CreatePlanar(ICurve boundary) => new PlanarSurface(boundary);

        /// <summary>The curves of the surface's outline.</summary>
        public ICurve[] ExtractEdges() => ContourList.SelectMany(c => c.GetIndividualCurves()).ToArray();

        /// <summary>
        /// Splits the surface where the splitting surface crosses it (in the Y-Z plane of the
        /// section): the splitter's trace is the line through its two farthest outline points
        /// there. Each side comes back as a copy of this surface (same type and data) holding that
        /// side's outline; fails when the line leaves the whole surface on one side (the first
        /// side then holds the surface itself, the second nothing).
        /// </summary>
        public ssiFailureType SplitBy(Surface splitter, double tolerance, ref Surface[] side1, ref Surface[] side2)
        {
            side1 = new Surface[] { this };
            side2 = new Surface[0];
            var trace = splitter.ContourList.SelectMany(c => c.GetPointsByLengthTolerance(0.01)).ToList();
            Point3D a = null, b = null;
            double longest = -1;
            foreach (var p in trace)
                foreach (var q in trace)
                {
                    double d = (p.Y - q.Y) * (p.Y - q.Y) + (p.Z - q.Z) * (p.Z - q.Z);
                    if (d > longest) { longest = d; a = p; b = q; }
                }
            if (a == null || longest <= 0)
                return ssiFailureType.Failed;
            var polygon = ContourList[0].GetPointsByLengthTolerance(0.01).ToList();
            if (polygon.Count > 1 && polygon[0].DistanceTo(polygon[polygon.Count - 1]) < 1e-9)
                polygon.RemoveAt(polygon.Count - 1);
            var left = Side(polygon, a, b, 1);
            var right = Side(polygon, a, b, -1);
            if (left == null || right == null)
                return ssiFailureType.Failed;
            side1 = new Surface[] { Piece(left) };
            side2 = new Surface[] { Piece(right) };
            return ssiFailureType.Success;
        }

        private Surface Piece(List<Point3D> outline)
        {
            var piece = (Surface)MemberwiseClone();
            outline.Add(outline[0]);
            piece.ContourList = new List<ICurve> { new LinearPath(outline) };
            piece.Regen(0.01);
            return piece;
        }

        /// <summary>The polygon's part on one side of the line a-b (sign 1 left, -1 right); null when that side holds no area.</summary>
        private static List<Point3D> Side(List<Point3D> polygon, Point3D a, Point3D b, int sign)
        {
            double At(Point3D p) => ((b.Y - a.Y) * (p.Z - a.Z) - (b.Z - a.Z) * (p.Y - a.Y)) * sign;
            var kept = new List<Point3D>();
            bool strictlyInside = false;
            for (int i = 0; i < polygon.Count; i++)
            {
                Point3D p = polygon[i], q = polygon[(i + 1) % polygon.Count];
                double sp = At(p), sq = At(q);
                if (sp >= 0)
                    kept.Add(p);
                if (sp > 1e-9)
                    strictlyInside = true;
                if ((sp > 0 && sq < 0) || (sp < 0 && sq > 0))
                {
                    double t = sp / (sp - sq);
                    kept.Add(new Point3D(p.X + (q.X - p.X) * t, p.Y + (q.Y - p.Y) * t, p.Z + (q.Z - p.Z) * t));
                }
            }
            return strictlyInside && kept.Count >= 3 ? kept : null;
        }
    }

    /// <summary>A plane surface bounded by one closed curve.</summary>
    public class PlanarSurface : Surface
    {
        public PlanarSurface(ICurve boundary) : base(boundary) { Regen(0.01); }

        /// <summary>A copy of another surface (its outline and display state).</summary>
        public PlanarSurface(PlanarSurface other) : this((ICurve)((Entity)other.ContourList[0]).Clone())
        {
            CopyBaseTo(this, other);
        }

        /// <summary>
        /// Keeps the part of the surface on one side of the cutting curve's chord (in the Y-Z
        /// plane of the section): the left side, looking from its start to its end, when asked
        /// to keep that side, else the right. Fails when nothing or everything would be kept.
        /// </summary>
        public ssiFailureType TrimBy(ICurve cuttingCurve, bool keepLeft)
        {
            var polygon = ContourList[0].GetPointsByLengthTolerance(0.01).ToList();
            Point3D a = cuttingCurve.StartPoint, b = cuttingCurve.EndPoint;
            double Side(Point3D p) => ((b.Y - a.Y) * (p.Z - a.Z) - (b.Z - a.Z) * (p.Y - a.Y)) * (keepLeft ? 1 : -1);
            var kept = new List<Point3D>();
            for (int i = 0; i < polygon.Count; i++)
            {
                Point3D p = polygon[i], q = polygon[(i + 1) % polygon.Count];
                double sp = Side(p), sq = Side(q);
                if (sp >= 0)
                    kept.Add(p);
                if ((sp > 0 && sq < 0) || (sp < 0 && sq > 0))
                {
                    double t = sp / (sp - sq);
                    kept.Add(new Point3D(p.X + (q.X - p.X) * t, p.Y + (q.Y - p.Y) * t, p.Z + (q.Z - p.Z) * t));
                }
            }
            if (kept.Count < 3 || kept.Count == polygon.Count && polygon.All(p => Side(p) >= 0))
                return ssiFailureType.Failed;
            kept.Add(kept[0]);
            ContourList = new List<ICurve> { new LinearPath(kept) };
            Regen(0.01);
            return ssiFailureType.Success;
        }

        private static void CopyBaseTo(Entity target, Entity source)
        {
            target.EntityData = source.EntityData;
            target.Color = source.Color;
            target.ColorMethod = source.ColorMethod;
            target.LayerName = source.LayerName;
        }
    }
}

namespace devDept.Serialization
{
    // Serialization namespace: imported by the callers, no type of it is used.
    internal static class NamespaceMarker { }
}

namespace devDept.Graphics
{
    // Rendering namespace: imported by the callers, no type of it is used.
    internal static class NamespaceMarker { }
}

namespace devDept.Eyeshot.Entities
{
    /// <summary>Tests on curves that the program calls as curve members.</summary>
    public static class CurvePointExtensions
    {
        /// <summary>The point lies within the tolerance of the curve.</summary>
        public static bool PointOnCurve(this devDept.Geometry.ICurve curve, devDept.Geometry.Point3D point, double tolerance)
        {
            if (curve == null || point == null || !curve.ClosestPointTo(point, out double t))
                return false;
            var onCurve = curve.PointAt(t);
            return onCurve != null && onCurve.DistanceTo(point) <= tolerance;
        }
    }
}
