using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler.Transverse
{
    /// <summary>
    /// The parts of the transverse CAD model the transverse sketcher makes and reads that no file
    /// holds (written from the sketcher's callers): strakes, stiffener groups and the steps on
    /// segments.
    /// </summary>
    class TxStrake : PlanarSurface, ITxStrakes
    {
        public TxStrake(PlanarSurface surface) : base(surface) { }

        /// <summary>A strake over the planar surface.</summary>
        internal static TxStrake CreateStrake(PlanarSurface surface) => new TxStrake(surface);

        public int ID { get; set; }
        public string Name { get; set; }
        public int StrakeID { get; set; }
        public string StrakeName { get; set; }
        public ITxWire OuterContour { get; set; }
        public List<ITxWire> InnerContour { get; } = new List<ITxWire>();
        public int GeometryID { get; set; }
        public bool IsDefined { get; set; }

        internal void SetOuterContour(ITxWire contour) => OuterContour = contour;
        /// <summary>The outline the strake covers (once a seam has cut it, its own piece's).</summary>
        internal ITxWire GetOuterContour() => new TxWire((ICurve)ContourList[0]);
        internal List<ITxWire> GetInnerContourList() => InnerContour;
    }

    /// <summary>A transverse section: its structures (web frames, bulkheads ...) and the longitudinal section it is cut from.</summary>
    class TxSection : ITxSection
    {
        public int SectionID { get; set; }
        public Dictionary<int, ITxStructure> StructuresList { get; } = new Dictionary<int, ITxStructure>();
        public Csrs.Modeler.Interfaces.ILongitudinal.ILongSection RefLongSection { get; set; }
        public Dictionary<int, ITxSegment> LongSegments { get; } = new Dictionary<int, ITxSegment>();
        public Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener> LongStiffeners { get; } = new Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener>();
    }

    /// <summary>One transverse structure: its nodes and segments and its geometry, strake, stiffener and EPP models.</summary>
    class TxStructure : ITxStructure
    {
        public TxStructure()
        {
            Geometry = new TxGeometryCADModel { ParentStructure = this };
            Strakes = new TxStrakeCADModel { ParentStructure = this };
            Stiffeners = new TxStiffenerCADModel { ParentStructure = this };
            Epps = new TxEppCADModel { ParentStructure = this };
        }

        public int StructureID { get; set; }
        public Dictionary<int, ITxNode> NodeList { get; } = new Dictionary<int, ITxNode>();
        public Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener> RefLongStiffeners { get; } = new Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener>();
        public Dictionary<int, ITxSegment> SegmentsList { get; } = new Dictionary<int, ITxSegment>();
        public ITxGeometryCADModel Geometry { get; set; }
        public ITxStrakeCADModel Strakes { get; set; }
        public ITxStiffenerCADModel Stiffeners { get; set; }
        public ITxEppCADModel Epps { get; set; }
    }

    /// <summary>The structure's outline and what lies on it: openings, face plates, brackets, webs and stringers.</summary>
    class TxGeometryCADModel : TxStructureProperties, ITxGeometryCADModel
    {
        public ITxWire Boundary { get; set; }
        public Dictionary<int, ITxWire> Openings { get; } = new Dictionary<int, ITxWire>();
        public Dictionary<int, ITxWire> FacePlates { get; } = new Dictionary<int, ITxWire>();
        public Dictionary<int, ITxWire> TrippingBrackets { get; } = new Dictionary<int, ITxWire>();
        public Dictionary<int, ITxWire> Brackets { get; } = new Dictionary<int, ITxWire>();
        public Dictionary<int, ITxWire> TransWeb { get; } = new Dictionary<int, ITxWire>();
        public Dictionary<int, ITxHorizontalStringer> HorizontalStringer { get; } = new Dictionary<int, ITxHorizontalStringer>();
    }

    /// <summary>The structure's seam lines and the strakes they cut it into.</summary>
    class TxStrakeCADModel : TxStructureProperties, ITxStrakeCADModel
    {
        public Dictionary<int, ITxSeamLine> SeamLines { get; } = new Dictionary<int, ITxSeamLine>();
        public Dictionary<int, ITxStrakes> Strakes { get; } = new Dictionary<int, ITxStrakes>();
    }

    /// <summary>The structure's stiffener groups and stiffeners.</summary>
    class TxStiffenerCADModel : TxStructureProperties, ITxStiffenerCADModel
    {
        public Dictionary<int, ITxStiffenerGroup> StiffenerGroups { get; } = new Dictionary<int, ITxStiffenerGroup>();
        public Dictionary<int, ITxStiffenerProperty> Stiffeners { get; } = new Dictionary<int, ITxStiffenerProperty>();
    }

    /// <summary>The structure's end plate portions (EPPs).</summary>
    class TxEppCADModel : TxStructureProperties, ITxEppCADModel
    {
        public Dictionary<int, ITxEpp> Epps { get; } = new Dictionary<int, ITxEpp>();
    }

    /// <summary>The segments a horizontal stringer shows in the top (shipside) view.</summary>
    class TxHorizontalStringerShape
    {
        public Dictionary<int, ITxSegment> Segments { get; } = new Dictionary<int, ITxSegment>();
    }

    /// <summary>A horizontal stringer: a straight segment of the structure that the transverse stiffeners end on.</summary>
    class TxHorizontalStringer : TxLine, ITxHorizontalStringer
    {
        public TxHorizontalStringer(Point3D start, Point3D end) : base(start, end) { }

        /// <summary>A stringer drawn among the sketch's entities: its shape in the top view holds the stringer line.</summary>
        public TxHorizontalStringer(devDept.Eyeshot.EntityList entities, TxNode start, TxNode end) : this(start, end)
        {
            Shape = new TxHorizontalStringerShape();
            Shape.Segments.Add(0, new TxLine(start, end));
        }

        public ITxStructure Structure { get; set; }
        public Dictionary<int, ITxStiffenerProperty> TransverseStiffeners { get; } = new Dictionary<int, ITxStiffenerProperty>();
        public TxHorizontalStringerShape Shape { get; set; }
    }

    /// <summary>The longitudinal section as the transverse sketcher shows it: its transverse segments, geometries, strakes and stiffeners.</summary>
    class TxLongSection : Csrs.Modeler.Interfaces.ILongitudinal.ILongSection
    {
        public int SectionID { get; set; }
        public Dictionary<int, ITxSegment> Segments { get; } = new Dictionary<int, ITxSegment>();
        public Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongGeometry> Geometries { get; } = new Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongGeometry>();
        public Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStrake> Strakes { get; } = new Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStrake>();
        public Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffenerGroup> StiffenerGroups { get; } = new Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffenerGroup>();
        public Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener> Stiffeners { get; } = new Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener>();
    }

    /// <summary>Longitudinal stiffeners laid out along one geometry.</summary>
    class TxLongStiffenerGroup : Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffenerGroup
    {
        public int GeometryID { get; set; }
        public int GroupID { get; set; }
        public Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener> Stiffeners { get; } = new Dictionary<int, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener>();
        public double StiffenerSpacing { get; set; }
        public int StiffenerCount => Stiffeners.Count;
    }

    /// <summary>
    /// A longitudinal stiffener in the transverse section: its web from the root point at its
    /// angle (in the Y-Z plane), the web height long, and its flange across the web's end.
    /// </summary>
    class TxLongStiffener : TxWire, Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener
    {
        public int StiffenerID { get; set; }
        public int GeometryID { get; set; }
        public int AttachedStrakeID { get; set; }
        public int GroupID { get; set; }
        public double Angle { get; set; }
        public ITxNode RootPoint { get; set; }
        public Csrs.Modeler.Enum.EPlaneType Plane { get; set; } = Csrs.Modeler.Enum.EPlaneType.YZ;
        /// <summary>The web height and thickness and the flange width.</summary>
        public double StiffenerHeight { get; set; } = 100;
        public double StiffenerThickness { get; set; } = 10;
        public double FlangeWidth { get; set; }

        /// <summary>Where the web ends (the flange sits there).</summary>
        public ITxNode WebEnd => RootPoint == null ? null : new TxNode(RootPoint.X, RootPoint.Y + StiffenerHeight * Math.Cos(Radians), RootPoint.Z + StiffenerHeight * Math.Sin(Radians));

        private double Radians => Angle * Math.PI / 180;

        public void Initialize(ITxNode rootPoint, double angle)
        {
            RootPoint = rootPoint;
            Angle = angle;
            UpdateStiffener();
        }

        /// <summary>Scales the flange width and the web height by the factors given, then redraws the web and flange.</summary>
        public void UpdateStiffener(double? flangeFactor = null, double? webFactor = null)
        {
            if (flangeFactor.HasValue)
                FlangeWidth *= flangeFactor.Value;
            if (webFactor.HasValue)
                StiffenerHeight *= webFactor.Value;
            if (RootPoint == null)
                return;
            var root = new Point3D(RootPoint.X, RootPoint.Y, RootPoint.Z);
            var end = new Point3D(WebEnd.X, WebEnd.Y, WebEnd.Z);
            CurveList.Clear();
            CurveList.Add(new Line(root, end));
            if (FlangeWidth > 0)
            {
                double half = FlangeWidth / 2;
                CurveList.Add(new Line(new Point3D(end.X, end.Y + half * Math.Sin(Radians), end.Z - half * Math.Cos(Radians)),
                                       new Point3D(end.X, end.Y - half * Math.Sin(Radians), end.Z + half * Math.Cos(Radians))));
            }
            Regen(0.01);
        }

        /// <summary>The outline of the plate the web stands on at its heel: the web's length along it, the thickness wide.</summary>
        public void GetHeelPlateBoundary(double height, double thickness, out ITxWire heel)
        {
            heel = null;
            if (RootPoint == null)
                return;
            double c = Math.Cos(Radians), s = Math.Sin(Radians), t = thickness / 2;
            var corners = new[]
            {
                new Point3D(RootPoint.X, RootPoint.Y + t * s, RootPoint.Z - t * c),
                new Point3D(RootPoint.X, RootPoint.Y + height * c + t * s, RootPoint.Z + height * s - t * c),
                new Point3D(RootPoint.X, RootPoint.Y + height * c - t * s, RootPoint.Z + height * s + t * c),
                new Point3D(RootPoint.X, RootPoint.Y - t * s, RootPoint.Z + t * c),
            };
            heel = new TxWire(Enumerable.Range(0, 4).Select(i => (ICurve)new Line(corners[i], corners[(i + 1) % 4])).ToArray());
        }

        /// <summary>The stiffener's cross sections: its web (the beam) with its end grinds (none are defined on the transverse model).</summary>
        public List<TxStiffenerSection> Sections => new List<TxStiffenerSection> { new TxStiffenerSection { Height = StiffenerHeight } };

        /// <summary>From the stiffener's own section plane to the model: to the root point.</summary>
        public Transformation SegmentAlignFactor => RootPoint == null ? new Transformation() : new Translation(RootPoint.X, RootPoint.Y, RootPoint.Z);
    }

    /// <summary>One cross section of a stiffener: its height and the grinds at its ends.</summary>
    class TxStiffenerSection
    {
        public double Height { get; set; }
        public List<ITxGrind> EndGrinds { get; } = new List<ITxGrind>();
    }

    /// <summary>The kinds of a stiffener's cross sections (indices into its sections).</summary>
    static class CustomTypes
    {
        internal const int EBeam = 0;
    }

    /// <summary>The end a grind is cut at.</summary>
    enum ECuttingPoint
    {
        A,
        B
    }

    /// <summary>Geometric steps of the transverse model.</summary>
    static class TxModelAlgorithm
    {
        /// <summary>
        /// The centre of the circle of the radius through the two points: right of the chord from
        /// the first to the second when the arc turns clockwise, else left.
        /// </summary>
        internal static Point2D GetCenterOfArc(Point2D start, Point2D end, double radius, bool clockwise)
        {
            double dx = end.X - start.X, dy = end.Y - start.Y;
            double chord = Math.Sqrt(dx * dx + dy * dy);
            if (chord == 0 || chord > 2 * radius)
                throw new ArgumentException("No circle of the radius passes through the two points.");
            double h = Math.Sqrt(radius * radius - chord * chord / 4);
            double side = clockwise ? 1 : -1;
            return new Point2D((start.X + end.X) / 2 + side * h * dy / chord, (start.Y + end.Y) / 2 - side * h * dx / chord);
        }
    }

    /// <summary>Point comparisons of the transverse model.</summary>
    static class Helper
    {
        /// <summary>Points equal within the tolerance.</summary>
        internal static PointComparer GetPointEqualityComparer(double tolerance) => new PointComparer(tolerance);
    }

    /// <summary>Plane tests of the transverse model.</summary>
    static class MiscellaneousOperationsMaths
    {
        internal static bool IsPointInsidePolygon(List<Point2D> polygon, Point2D point) => Utility.PointInPolygon(point, polygon);
    }

    /// <summary>A group of stiffeners laid out together (its sub-groups are the pieces split at stringers).</summary>
    class TxStiffenerGroup : ITxStiffenerGroup
    {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int GeometryID { get; set; }
        public List<ITxStiffenerProperty> Stiffeners { get; } = new List<ITxStiffenerProperty>();
        public int StiffenerCount => Stiffeners.Count;
        public double StiffenerSpacing { get; set; }
        public double Angle { get; set; }
        public List<ITxStiffenerProperty> TransverseStiffeners { get; } = new List<ITxStiffenerProperty>();
    }

    /// <summary>Points equal within a tolerance (one hash bucket, so the tolerance decides).</summary>
    class TxWireEqualityComparer : IEqualityComparer<Point3D>
    {
        private readonly double m_tolerance;
        public TxWireEqualityComparer(double tolerance) { m_tolerance = tolerance; }
        public bool Equals(Point3D a, Point3D b) => ReferenceEquals(a, b) || (a != null && b != null && a.DistanceTo(b) <= m_tolerance);
        public int GetHashCode(Point3D point) => 0;
    }

    /// <summary>The layers the transverse sketcher draws its stiffeners on.</summary>
    enum LayerTypes
    {
        StiffenerLocationLayer,
        StiffenerPropertiesLayer
    }

    /// <summary>Coordinates turned into nodes of the transverse model.</summary>
    static class Conversions
    {
        internal static TxNode ConvertToTxNode(double[] coord) => new TxNode(coord);
    }

    /// <summary>Steps on the segments of the transverse model (written from the sketcher's callers).</summary>
    static class SegmentHelper
    {
        /// <summary>The piece of the line between the two points (a stiffener piece of a stiffener); null when the points do not lie on it.</summary>
        internal static void Trim3DLine(ITxSegment line, ITxNode start, ITxNode end, out ITxSegment piece)
        {
            piece = null;
            var curve = line as ICurve;
            if (curve == null || !curve.ClosestPointTo((Point3D)start, out _) || !curve.ClosestPointTo((Point3D)end, out _))
                return;
            var p1 = new Point3D(start.X, start.Y, start.Z);
            var p2 = new Point3D(end.X, end.Y, end.Z);
            if (line is TxStiffener stiffener)
                piece = new TxStiffener(p1, p2) { StructureID = stiffener.StructureID, StiffenerID = stiffener.StiffenerID, StiffenerGroupID = stiffener.StiffenerGroupID, StiffenerName = stiffener.StiffenerName, Angle = stiffener.Angle };
            else
                piece = new TxLine(p1, p2);
        }

        /// <summary>The value stiffener pieces are filed under stringers by: the X of the node.</summary>
        internal static double GetXOrYValueForStiff(ITxNode node) => node.X;
    }

    /// <summary>The pieces a stiffener is split into carry its entity data.</summary>
    static class SplittedStiffeners
    {
        internal static void AddStiffenerEntityating(ITxStiffenerProperty piece, object entityData)
        {
            if (piece is Entity entity)
                entity.EntityData = entityData;
        }
    }
}

namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>A grind cut at a stiffener's end: where it lies and how it is drawn.</summary>
    interface ITxGrind
    {
        ITxNode Value { get; }
        Csrs.Modeler.Transverse.ECuttingPoint Position { get; }
        Point2D DeltaOffset { get; }
        int DrawingOrder { get; }
        Point2D GetPositionAsSegmentPlanePoint(ITxSketcher sketcher);
    }

    /// <summary>Steps on the transverse segments the sketcher calls (written from its callers).</summary>
    static class TxSegmentSteps
    {
        /// <summary>Where the two segments cross.</summary>
        internal static List<ITxNode> GetIntersectionPoints(this IEntity segment, IEntity other) =>
            (Curve.Intersection((ICurve)segment, (ICurve)other) ?? new Point3D[0]).Select(p => (ITxNode)new Csrs.Modeler.Transverse.TxNode(p.X, p.Y, p.Z)).ToList();

        /// <summary>The stiffeners of the group, and its pieces split at the stringers.</summary>
        internal static List<ITxStiffenerProperty> GetStiffeners(this ITxStiffenerGroup group) => group.Stiffeners;
        internal static List<ITxStiffenerProperty> GetSubStiffenerGroups(this ITxStiffenerGroup group) => group.TransverseStiffeners;

        /// <summary>The point at the distance along the segment from its start.</summary>
        internal static ITxNode GetPointAtDistance(this ITxSegment segment, double distance) => segment.GetPointAt(distance);
    }
}
