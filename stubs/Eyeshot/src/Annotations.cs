// Stand-in for devDept Eyeshot's annotation entities (points, texts and dimensions): they keep
// their anchor points, text and style so the drawings can be built and read back; the box spans
// the anchor points. Nothing is drawn.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Geometry;

namespace devDept.Eyeshot.Entities
{
    public enum textAlignment { TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BaselineLeft, BaselineCenter, BaselineRight, BottomLeft, BottomCenter, BottomRight }

    /// <summary>Base of the annotations: an entity made of anchor points only.</summary>
    public abstract class Annotation : Entity
    {
        protected Annotation(params Point3D[] anchors)
        {
            Vertices = anchors.Where(p => p != null).ToList();
            UpdateBoundingBox();
        }

        public override void Regen(double chordalError) => UpdateBoundingBox();

        public override object Clone()
        {
            var copy = (Annotation)MemberwiseClone();
            CopyBaseTo(copy);
            return copy;
        }
    }

    public class Point : Annotation
    {
        public Point(Point3D position, float size = 1) : base(position) { Size = size; }
        public Point(double x, double y, double z = 0, float size = 1) : this(new Point3D(x, y, z), size) { }
        public Point3D Position => Vertices[0];
        public Point3D StartPoint => Position;
        public float Size { get; set; }
    }

    public class Text : Annotation
    {
        public Text(Plane plane, Point3D insertionPoint, string textString, double height) : base(insertionPoint)
        {
            Plane = plane; TextString = textString; Height = height;
        }
        public Plane Plane { get; set; }
        public Point3D InsertionPoint => Vertices[0];
        public string TextString { get; set; }
        public double Height { get; set; }
        public textAlignment Alignment { get; set; }
    }

    /// <summary>A face through four points.</summary>
    public class Quad : Annotation
    {
        public Quad(Point3D p1, Point3D p2, Point3D p3, Point3D p4) : base(p1, p2, p3, p4) { }
    }

    public abstract class Dimension : Annotation
    {
        protected Dimension(Plane plane, double textHeight, params Point3D[] anchors) : base(anchors)
        {
            Plane = plane; TextHeight = textHeight;
        }
        public Plane Plane { get; set; }
        public double TextHeight { get; set; }
        /// <summary>The text height (as the program reads it).</summary>
        public double Height { get => TextHeight; set => TextHeight = value; }
        public textAlignment Alignment { get; set; }
        public double TextGap { get; set; }
        public double ExtensionBeyondDimLine { get; set; }
        public string TextPrefix { get; set; }
        public string TextSuffix { get; set; }
        public bool UpsideDown { get; set; }
        /// <summary>The dimension reads from its end point back.</summary>
        public bool Backward { get; set; }
        public double ArrowheadSize { get; set; }
        /// <summary>Text shown instead of the measured value.</summary>
        public string TextOverride { get; set; }
        /// <summary>The dimension text (the override when one is set).</summary>
        public string TextString { get => TextOverride; set => TextOverride = value; }
    }

    /// <summary>The distance between two points, measured in the dimension plane.</summary>
    public class LinearDim : Dimension
    {
        public LinearDim(Plane plane, Point3D extLine1, Point3D extLine2, Point3D dimLinePosition, double textHeight)
            : base(plane, textHeight, extLine1, extLine2, dimLinePosition)
        {
        }
        public Point3D StartPoint => Vertices[0];
        public Point3D EndPoint => Vertices[1];
        public Point3D DimLinePosition { get => Vertices[2]; set => Vertices[2] = value; }
        public int NumberOfDecimals { get; set; } = 2;
        public double Distance => StartPoint.DistanceTo(EndPoint);
    }

    /// <summary>The radius of an arc or circle.</summary>
    public class RadialDim : Dimension
    {
        public RadialDim(Arc arc, Point3D dimLinePosition, double textHeight)
            : base(Plane.YZ, textHeight, arc.Center, dimLinePosition)
        {
            Radius = arc.Radius;
        }
        public double CenterMarkSize { get; set; }
        public Point3D InsertionPoint => Vertices[1];
        public double Radius { get; }
    }
}
