using System.Collections.Generic;
using devDept.Geometry;
using devDept.Eyeshot.Entities;

namespace EndConnections
{
    /// <summary>
    /// The lug and collar end connection of a stiffener passing through a web, as the resource view
    /// draws it (ResourceViewport.SetEndConnectionData): the profile, the web plate from -Bdimension
    /// to Cdimension and up to Height, the top plate over it and the bottom plate under it, and the
    /// cut-out the profile passes through. Every view is drawn about Centroid; the dimensions go to
    /// the same Dimension list the other drawings use, which GetDimensions hands out.
    /// </summary>
    public partial class EndConnection
    {
        public double TopPlateThickness { get; set; }
        public double BottomPlateThickness { get; set; }
        public double WebPlateThickness { get; set; }
        public double BredValue { get; set; }
        public double BredCalc { get; set; }
        public double BredPreferred { get; set; }
        public double BredPrefMax { get; set; }
        public double B_SmallBredVal { get; set; }
        public double SmallBredValue { get; set; }
        public double C1Value { get; set; }
        public double C2Value { get; set; }
        public double C3Value { get; set; }
        public double C4Value { get; set; }
        public double C5Value { get; set; }
        public double C6Value { get; set; }
        public double C7Value { get; set; }
        public double C8Value { get; set; }
        public double C9CValue { get; set; }
        public double CMValue { get; set; }
        public double BSValue { get; set; }
        public double C5SValue { get; set; }
        public double C8CValue { get; set; }
        public double CValue { get; set; }
        /// <summary>Depth of the profile (the lug and shear rules), and of the profile (the others).</summary>
        public double PROF { get; set; }
        public double ProfileDepth { get; set; }
        public double SHER { get; set; }
        /// <summary>Flange breadth of the profile.</summary>
        public double BW { get; set; }
        public double Height { get; set; }
        public double Bdimension { get; set; }
        public double Cdimension { get; set; }
        public double TopDimension { get; set; }
        public double BottomDimension { get; set; }
        public double TextGap { get; set; }
        public Point3D Centroid { get; set; } = new Point3D();

        private double Depth => ProfileDepth > 0.0 ? ProfileDepth : PROF;

        /// <summary>The dimensions the views add as they are drawn.</summary>
        public List<Dimension> GetDimensions() => this.m_dimension;

        /// <summary>The profile: its web up to its depth and its flange across the top.</summary>
        public List<Entity> Profiles() => new List<Entity>
        {
            Edge(0, 0, 0, Depth), Edge(-BW / 2, Depth, BW / 2, Depth)
        };

        /// <summary>The web plate, with its B, C and height dimensions.</summary>
        public List<Entity> WebPlateView()
        {
            Measure(-Bdimension, 0, 0, 0, -TextGap);
            Measure(0, 0, Cdimension, 0, -TextGap);
            Measure(Cdimension, 0, Cdimension, Height, TextGap);
            return Outline(-Bdimension, 0, Cdimension, Height);
        }

        /// <summary>The top plate seen edge-on: its thickness over the web.</summary>
        public List<Entity> TopPlateFrontView() => Outline(-Bdimension, Height, Cdimension, Height + TopPlateThickness);

        /// <summary>The top plate seen from above: its breadth up to TopDimension.</summary>
        public List<Entity> TopPlateTopView()
        {
            Measure(-Bdimension, Height, -Bdimension, Height + TopDimension, -TextGap);
            return Outline(-Bdimension, Height, Cdimension, Height + TopDimension);
        }

        /// <summary>The bottom plate seen edge-on: its thickness under the web.</summary>
        public List<Entity> FrontViewTop() => Outline(-Bdimension, -BottomPlateThickness, Cdimension, 0);

        /// <summary>The bottom plate seen from above: its breadth down to BottomDimension.</summary>
        public List<Entity> TopViewTop()
        {
            Measure(-Bdimension, -BottomDimension, -Bdimension, 0, -TextGap);
            return Outline(-Bdimension, -BottomDimension, Cdimension, 0);
        }

        /// <summary>The cut-out the profile passes through: its breadth and depth.</summary>
        public List<Entity> CutOutProfile() => Outline(-BW / 2, 0, BW / 2, Depth);

        /// <summary>The pillar's cut-out: the profile's opening closed by a half circle.</summary>
        public List<Entity> PillarCutOutProfile()
        {
            List<Entity> entities = new List<Entity>
            {
                Edge(-BW / 2, 0, -BW / 2, Depth), Edge(BW / 2, 0, BW / 2, Depth), Edge(-BW / 2, 0, BW / 2, 0)
            };
            if (BW > 0.0)
            {
                entities.Add(new Arc(Plane.YZ, At(0, Depth), BW / 2, At(BW / 2, Depth), At(-BW / 2, Depth), true));
            }
            return entities;
        }

        private Point3D At(double y, double z) => new Point3D(0, y, z) + Centroid;

        private Line Edge(double y0, double z0, double y1, double z1) => new Line(At(y0, z0), At(y1, z1));

        private List<Entity> Outline(double y0, double z0, double y1, double z1) => new List<Entity>
        {
            Edge(y0, z0, y1, z0), Edge(y1, z0, y1, z1), Edge(y1, z1, y0, z1), Edge(y0, z1, y0, z0)
        };

        /// <summary>A dimension between two points, its line moved off them by the offset.</summary>
        private void Measure(double y0, double z0, double y1, double z1, double offset)
        {
            Point3D position = At((y0 + y1) / 2 + (z0 == z1 ? 0 : offset), (z0 + z1) / 2 + (z0 == z1 ? offset : 0));
            this.m_dimension.Add(new LinearDim(Plane.YZ, At(y0, z0), At(y1, z1), position, TextGap));
        }
    }
}
