using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Modeler.Interfaces.Transverse;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using OpenGL;

namespace Csrs.Modeler.Transverse
{
    /// <summary>
    /// Abstract decorator class for Transverse entities
    /// We can add decorations dynamically over the entities.
    /// </summary>
    abstract class TxDecorator
    {
        /// <summary>
        /// Called with the entity being drawn. Each decorator casts it to the type it supports.
        /// </summary>
        public abstract void Draw(Entity entity);
    }

    /// <summary>
    /// Arrow will be drawn at end point of the left/right stiffener.
    /// Arrow drawn only for approved stiffener.
    /// </summary>
    class TxArrowHeadDecorator : TxDecorator
    {
        TxLine m_striffener;

        /// <summary>
        /// Constructor of this class.
        /// </summary>
        public TxArrowHeadDecorator()
        {

        }

        /// <summary>
        /// To draw this decorator on stiffener.
        /// </summary>
        /// <param name="entity">entity.</param>
        public override void Draw(Entity entity)
        {
            // Any entity that is not a TxLine leaves the field null, so nothing is drawn.
            m_striffener = entity as TxLine;
            DrawArrowHead();
        }

        /// <summary>
        /// Method to draw arrow head on stiffener end point.
        /// </summary>
        private void DrawArrowHead()
        {
            if (m_striffener != null)
            {
                //create vectors to calculate leg lines positions on arrow
                Point3D leg1, leg2;
                // The arrow sits at the line's end point and is oriented by the tangent at the
                // upper end of its domain.
                AddHead(out leg1, out leg2, m_striffener.Length(), m_striffener.EndPoint, m_striffener.TangentAt(m_striffener.Domain.High));

                if (leg1 != null && leg2 != null)
                {
                    //Draw arrowhead using 2 lines with the help of leg1 and leg2 points.
                    gl.Disable(gl.DEPTH_TEST);
                    // Depth testing is turned off so the arrow draws over other geometry. It is
                    // turned back on after gl.End.
                    gl.Color3d(m_striffener.Color.R, m_striffener.Color.G, m_striffener.Color.B);
                    gl.Begin(gl.LINES);

                    // Each GL line pair runs from the end point to one leg point.
                    m_striffener.EndPoint.DrawGL();
                    leg1.DrawGL();

                    m_striffener.EndPoint.DrawGL();
                    leg2.DrawGL();
                    gl.End();
                    gl.Enable(gl.DEPTH_TEST);
                }
            }
        }

        /// <summary>
        /// Function to get leg points of arrow head, which are based on the end point and tangent of the line.
        /// Arrow leg length is 350mm, we can't change it at runtime.
        /// </summary>
        /// <param name="leg1">Leg point on first side of the stiffener.</param>
        /// <param name="leg2">Leg point on second side of the stiffener.</param>
        /// <param name="l">Length of the stiffener.</param>
        /// <param name="pt1">End point used for legs extraction.</param>
        /// <param name="v1">Tangent vector used for angle calculation.</param>
        private void AddHead(out Point3D leg1, out Point3D leg2, double l, Point3D pt1, Vector3D v1)
        {
            //Point under calculation.
            Point3D pt2 = new Point3D();
            Point3D pt3 = new Point3D();
            Point3D pt = new Point3D();
            pt = pt1;
            // Builds two unit-tangent lines from the tip, one pointing backwards and one forwards
            // along the tangent.
            pt2 = pt - v1;
            pt3 = pt + v1;
            Line line1 = new Line(pt, pt2);
            Line line2 = new Line(pt, pt3);
            var xform1 = new Transformation();
            // The rotations are about the X axis through the tip, by 30° and by 150°. The forward
            // line rotated by 150° ends up on the opposite side of the backward line, so the two
            // legs are mirrored.
            xform1.Rotation(System.Math.PI / 6.0, Vector3D.AxisX, pt1);
            line1.TransformBy(xform1);
            var xform2 = new Transformation();
            xform2.Rotation(System.Math.PI - System.Math.PI / 6.0, Vector3D.AxisX, pt1);
            line2.TransformBy(xform2);

            //scaling leg lines to 350mm.
            line1.Scale(pt, 350);
            // Each leg is scaled by 350 about the tip, so a unit tangent gives legs 350 long. The
            // stiffener length is not used.
            line2.Scale(pt, 350);
            leg1 = line1.EndPoint;
            leg2 = line2.EndPoint;
            pt2 = null;
            pt = null;
            pt3 = null;
            line1 = null;
            line2 = null;
        }
    }

    internal class TxCurves
    {
        public TxCurves()
        { }

        /// <summary>
        /// Finding Intersections Between Two Curves.
        /// </summary>
        /// <param name="firstSegment">The first segment.</param>
        /// <param name="secondSegment">The second segment.</param>
        /// <returns>The intersection nodes.</returns>
        public static List<ITxNode> GetIntersectingNodes(IEntity firstSegment, IEntity secondSegment)
        {
            var firstCurve = firstSegment as ICurve;
            var secondCurve = secondSegment as ICurve;
            var intersectionNodes = new List<ITxNode>();
            var pts = new List<Point3D>();
            // The curves are cast without checks. A non-curve argument passes null to the
            // intersection call.
            foreach (var item in Curve.Intersection(firstCurve, secondCurve).ToList())
            {
                intersectionNodes.Add(item.GetInstance<TxNode>());
            }
            return intersectionNodes;
        }

        /// <summary>
        /// Fillet arcs between two curves.
        /// </summary>
        /// <param name="C1">The first curve.</param>
        /// <param name="C2">The second curve.</param>
        /// <param name="radius">The fillet radius.</param>
        /// <param name="fillet">The fillet arc.</param>
        /// <returns>True if the fillet was created.</returns>
        public static bool GetFillet(ICurve C1, ICurve C2, double radius, out ITxArc fillet)
        {
            // The fillet arc is wrapped and regenerated whatever the result flag is. If the call
            // leaves the arc null, the fillet is null and false is returned.
            var result = Curve.Fillet(C1, C2, radius, true, true, true, true, out Arc arc);
            if (arc == null)
            {
                fillet = null;
                return false;
            }
            fillet = arc.GetInstance<TxArc>();
            fillet.Regen(0.01);
            return result;
        }
    }

    /// <summary>
    /// Transverse EPP model.
    /// </summary>
    class TxEppModel : TxStructureProperties, ITxEppCADModel
    {
        /// <summary>
        /// Dictionary to hold plate epp information.
        /// </summary>
        System.Collections.Generic.Dictionary<int, ITxEpp> m_epp = new Dictionary<int, Interfaces.Transverse.ITxEpp>();

        /// <summary>
        /// Plate panels are keyed by int in Epps, which callers fill directly.
        /// </summary>
        public TxEppModel()
        { }

        public System.Collections.Generic.Dictionary<int, ITxEpp> Epps
        {
            get { return m_epp; }
        }
    }

    /// <summary>
    /// TX epp representation.
    /// </summary>
    class TxEpp : PlanarSurface, ITxEpp
    {
        /// <summary>
        /// The Unique epp ID.
        /// </summary>
        int m_eppID;

        /// <summary>
        /// The epp name.
        /// </summary>
        string m_eppName;

        /// <summary>
        /// The sub epps within parent epp.
        /// </summary>
        List<ITxEpp> m_subEpps = new List<ITxEpp>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TxEpp"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxEpp(TxEpp other) : base(other)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxEpp"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxEpp(PlanarSurface other) : base(other)
        { }

        /// <summary>
        /// Gets or sets the epp identifier.
        /// </summary>
        /// <value>
        /// The epp identifier.
        /// </value>
        public int ID
        {
            // ID and EppID share one field, and Name and EppName share another, so setting either
            // one changes both.
            get { return m_eppID; }
            set { m_eppID = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get { return m_eppName; }
            set { m_eppName = value; }
        }

        /// <summary>
        /// Gets or sets the epp identifier.
        /// </summary>
        /// <value>
        /// The epp identifier.
        /// </value>
        public int EppID
        {
            get { return m_eppID; }
            set { m_eppID = value; }
        }

        /// <summary>
        /// Gets or sets the name of the epp.
        /// </summary>
        /// <value>
        /// The name of the epp.
        /// </value>
        public string EppName
        {
            get { return m_eppName; }
            set { m_eppName = value; }
        }

        /// <summary>
        /// Gets the sub epps.
        /// </summary>
        /// <value>
        /// The sub epps.
        /// </value>
        public List<ITxEpp> SubEpps
        {
            get { return m_subEpps; }
        }

        /// <summary>
        /// Explicit IEntity.Regen forwards to the surface's own regen.
        /// </summary>
        void IEntity.Regen(double accuracy)
        {
            base.Regen(accuracy);
        }
    }

    /// <summary>
    /// Transverse model.
    /// </summary>
    class TxGeometryModel : TxStructureProperties, ITxGeometryCADModel
    {
        /// <summary>
        /// TxGeometry Outer boundary.
        /// </summary>
        ITxWire m_boundary;

        /// <summary>
        /// TxGeometry opennings(excludes doors).
        /// </summary>
        Dictionary<int, ITxWire> m_openings = new Dictionary<int, ITxWire>();

        /// <summary>
        /// TxGeometry facePlates.
        /// </summary>
        Dictionary<int, ITxWire> m_facePlates = new Dictionary<int, ITxWire>();

        /// <summary>
        /// TxGeometry trippingBrackets.
        /// </summary>
        Dictionary<int, ITxWire> m_trippingBrackets = new Dictionary<int, ITxWire>();

        /// <summary>
        /// TxGeometry brackets.
        /// </summary>
        Dictionary<int, ITxWire> m_brackets = new Dictionary<int, ITxWire>();

        /// <summary>
        /// TxGeometry TransWeb.
        /// </summary>
        Dictionary<int, ITxWire> m_transWeb = new Dictionary<int, ITxWire>();

        /// <summary>
        /// TxGeometry horizontal stringer collection.
        /// </summary>
        Dictionary<int, ITxHorizontalStringer> m_horizontalstringer = new Dictionary<int, ITxHorizontalStringer>();

        #region Constructor

        /// <summary>
        /// Every collection starts empty and only the boundary can be replaced. The dictionaries
        /// are returned live for callers to fill.
        /// </summary>
        public TxGeometryModel() { }
        #endregion.

        #region Public Properties

        /// <summary>
        /// Get or sets the boundary.
        /// </summary>
        /// <value>
        /// The boundary.
        /// </value>
        public ITxWire Boundary
        {
            get { return m_boundary; }
            set { m_boundary = value; }
        }

        /// <summary>
        /// Gets the openings.
        /// </summary>
        /// <value>
        /// The openings.
        /// </value>
        public Dictionary<int, ITxWire> Openings
        {
            get { return m_openings; }
        }

        /// <summary>
        /// Gets the face plates.
        /// </summary>
        /// <value>
        /// The face plates.
        /// </value>
        public Dictionary<int, ITxWire> FacePlates
        {
            get { return m_facePlates; }
        }

        /// <summary>
        /// Gets the tripping brackets.
        /// </summary>
        /// <value>
        /// The tripping brackets.
        /// </value>
        public Dictionary<int, ITxWire> TrippingBrackets
        {
            get { return m_trippingBrackets; }
        }

        /// <summary>
        /// Gets the brackets.
        /// </summary>
        /// <value>
        /// The brackets.
        /// </value>
        public Dictionary<int, ITxWire> Brackets
        {
            get { return m_brackets; }
        }

        /// <summary>
        /// Gets the trans web.
        /// </summary>
        /// <value>
        /// The trans web.
        /// </value>
        public Dictionary<int, ITxWire> TransWeb
        {
            get { return m_transWeb; }
        }

        /// <summary>
        /// Gets the horizontal stringer.
        /// </summary>
        /// <value>
        /// The horizontal stringer.
        /// </value>
        public Dictionary<int, ITxHorizontalStringer> HorizontalStringer
        {
            get { return m_horizontalstringer; }
        }
        #endregion.
    }

    /// <summary>
    /// Class holds the basic transverse wire functionality.
    /// </summary>
    partial class TxWire : CompositeCurve, ITxWire
    {
        /// <summary>
        /// The wire Id
        /// </summary>
        int m_id;

        /// <summary>
        /// The wire name.
        /// </summary>
        string m_segName;

        /// <summary>
        /// The Collection of childs in wire.
        /// </summary>
        private List<ITxSegment> m_segmentsList = new List<ITxSegment>();

        /// <summary>
        /// The collection of rendered points in wire.
        /// </summary>
        private List<ITxNode> m_renderPts = new List<ITxNode>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TxWire"/> class.
        /// </summary>
        /// <param name="curveList">The curve list.</param>
        public TxWire(params ICurve[] curveList)
            : base(curveList)
        {
            // Each constructor regenerates at once so that render points and the start and end
            // nodes exist straight after construction.
            base.Regen(0.01);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxWire"/> class.
        /// </summary>
        /// <param name="curveList">The curve list.</param>
        public TxWire(IEnumerable<ICurve> curveList)
            : base(curveList)
        {
            base.Regen(0.01);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxWire"/> class.
        /// </summary>
        /// <param name="curve">The composite curve.</param>
        public TxWire(CompositeCurve curve)
            : base(curve)
        {
            base.Regen(0.01);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxWire"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxWire(TxWire other) : base(other)
        {
            base.Regen(0.01);
        }

        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            get
            {
                return m_segName;
            }
            set
            {
                m_segName = value;
            }
        }


        /// <summary>
        /// The segment <see cref="ITxNode"/> in wire.
        /// </summary>
        public List<ITxNode> RenderPoints
        {
            get { return m_renderPts; }
        }

        /// <summary>
        /// The segment EntityList in wire.
        /// </summary>
        public virtual List<ITxSegment> SegmentsList
        {
            get { return m_segmentsList; }
        }


        public bool IsClosedWire
        {
            get
            {
                // Reflects the composite curve's own closed state.
                return base.IsClosed;
            }
        }

        public void UpdateWire()
        {
            // Rebuilds the curve list from the child entities. With no children the existing
            // curves are kept and only regenerated.
            var segmentList = this.GetChildren();
            if (segmentList.Count() != 0)
            {
                base.CurveList.Clear();
                base.CurveList.AddRange(segmentList.Cast<ICurve>());
            }
            if (base.CurveList.Count > 0)
            {
                base.Regen(0.01);
            }
        }

        /// <summary>
        /// For Start ITxNode in wire.
        /// </summary>
        public ITxNode StartPt { get; protected set; }

        /// <summary>
        /// For End ITxNode in wire.
        /// </summary>
        public ITxNode EndPt { get; protected set; }

        /// <summary>
        /// Overriding the composite curve regen.
        /// This regen will call only when wire points are modified.
        /// On each Regen, we have to update m_renderPts collection and Start, End points.
        /// </summary>
        /// <param name="chordalErr">The chordal error.</param>
        /// <param name="hDC">The h dc.</param>
        /// <param name="font">The font.</param>
        /// <param name="charDefs">The char defs.</param>
        /// <param name="blocks">The blocks.</param>
        /// <param name="layers">The layers.</param>
        public override void Regen(double chordalErr, IntPtr hDC, System.Drawing.Font font, Dictionary<char, CharData> charDefs, Dictionary<string, Block> blocks, LayerList layers)
        {
            // An empty wire skips regen, so render points and end nodes keep their earlier values.
            if (base.CurveList.Count > 0)
            {
                base.Regen(chordalErr, hDC, font, charDefs, blocks, layers);
                // Render points are rebuilt as new TxNode instances from the regenerated vertices,
                // after the base regen has refreshed them.
                m_renderPts.Clear();
                //Fill our m_renderPts collection with curve vertex collection.
                m_renderPts.AddRange(Vertices.Select(vtx => vtx.GetInstance<TxNode>()));
                // The start and end nodes are refreshed on every regen, so edits to a node object
                // without a regen are overwritten.
                this.SetStartPointNode(base.StartPoint.GetInstance<TxNode>());
                this.SetEndPointNode(base.EndPoint.GetInstance<TxNode>());
            }
        }

        /// <summary>
        /// The explicit IEntity.Regen goes through the base accuracy overload.
        /// </summary>
        void IEntity.Regen(double accuracy)
        {
            base.Regen(accuracy);
        }
    }

    /// <summary>
    /// Transverse Boundary class.
    /// </summary>
    class TxBoundary : TxWire
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TxBoundary"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxBoundary(TxBoundary other) : base(other) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxBoundary"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxBoundary(CompositeCurve other) : base(other) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxBoundary"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxBoundary(TxWire other) : base(other) { }


        /// <summary>
        /// Initializes a new instance of the <see cref="TxBoundary"/> class.
        /// </summary>
        /// <param name="curvelist">The curvelist.</param>
        public TxBoundary(params ICurve[] curvelist) : base(curvelist) { }
    }

    /// <summary>
    /// Transverse Geometry class.
    /// </summary>
    class TxGeometry : TxWire
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TxGeometry"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxGeometry(TxGeometry other) : base(other) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxGeometry"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxGeometry(CompositeCurve other) : base(other) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxGeometry"/> class.
        /// </summary>
        /// <param name="other">The other.</param>
        public TxGeometry(TxWire other) : base(other) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="TxGeometry"/> class.
        /// </summary>
        /// <param name="curvelist">The curvelist.</param>
        public TxGeometry(params ICurve[] curvelist) : base(curvelist) { }

    }
}
