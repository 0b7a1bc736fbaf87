using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler.ResourcesModule
{
    /// <summary>
    /// The bracket as the resource view draws it from its plates and flanges
    /// (ResourceViewport.SetBracketData): DrawBracket gives the shared outline (DrawCommon) with its
    /// bottom arm along the bottom plate, its height the web height, its top flange and its toe,
    /// and a straight free edge; one profile view then draws the section of the free edge's
    /// stiffening beside it (T or L face plate, straight or cranked bent flange).
    /// </summary>
    public partial class Brackets
    {
        public double WebHeight { get; set; }
        public double TopFlangeLength { get; set; }
        public double BottomFlangeLength { get; set; }
        public double TopFlangeHeight { get; set; }
        public double TopFlangeTaper { get; set; }
        public double BottomFlangeTaper { get; set; }
        public double TopPlateType { get; set; }
        public double TopPlateLength { get; set; }
        public double BottomPlateLength { get; set; }
        public double TopPlateThickness { get; set; }
        public double BottomPlateThickness { get; set; }
        public double TextGap { get; set; }
        public Point3D Centroid { get => Rootpoint; set => Rootpoint = value; }

        public List<Entity> Profiles() => EntityList;

        public List<Dimension> GetDimensions() => Dimension;

        public void DrawBracket()
        {
            Offset3 = BottomPlateLength;
            Offset4 = WebHeight;
            Flange1 = TopFlangeLength;
            Flange2 = BottomFlangeLength;
            DimensionFont = TextGap;
            DrawCommon();
            BracketTypeA();
        }

        /// <summary>Face plate across the free edge, the bracket's web under its middle.</summary>
        public void DrawTProfileView() => DrawSection(-TopFlangeLength / 2, TopFlangeLength / 2, false);

        /// <summary>Face plate on one side of the free edge.</summary>
        public void DrawLProfileView() => DrawSection(0, TopFlangeLength, false);

        /// <summary>The bracket's own plate bent over straight along the free edge.</summary>
        public void DrawBSProfileView() => DrawSection(0, TopFlangeLength, true);

        /// <summary>The bent flange cranked: it rises at 45 degrees from the bend.</summary>
        public void DrawBCProfileView()
        {
            DrawSection(0, 0, true);
            double run = TopFlangeLength / System.Math.Sqrt(2.0);
            EntityList.Add(new Line(SectionPoint(0, 0), SectionPoint(run, run)));
        }

        /// <summary>
        /// The section beside the bracket: the web (its thickness TopFlangeHeight) down from the
        /// free edge, and the flange from y0 to y1 over it, a face plate of the top plate's
        /// thickness or the bent web plate itself.
        /// </summary>
        private void DrawSection(double y0, double y1, bool bent)
        {
            double web = TopFlangeHeight / 2;
            double flange = bent ? TopFlangeHeight : TopPlateThickness;
            double depth = TopFlangeLength;
            EntityList.Add(new Line(SectionPoint(-web, -depth), SectionPoint(-web, 0)));
            EntityList.Add(new Line(SectionPoint(web, -depth), SectionPoint(web, 0)));
            if (y1 > y0)
            {
                EntityList.Add(new Line(SectionPoint(y0, 0), SectionPoint(y1, 0)));
                EntityList.Add(new Line(SectionPoint(y0, flange), SectionPoint(y1, flange)));
                Dimension.Add(new LinearDim(Plane.YZ, SectionPoint(y0, flange), SectionPoint(y1, flange),
                    SectionPoint((y0 + y1) / 2, flange + TextGap), TextGap));
            }
        }

        /// <summary>A point of the section, which stands to the right of the bracket at half its height.</summary>
        private Point3D SectionPoint(double y, double z) =>
            new Point3D(0, Offset3 + TopFlangeLength + 4 * TextGap + y, Offset4 / 2 + z) + (Rootpoint ?? new Point3D());
    }
}
