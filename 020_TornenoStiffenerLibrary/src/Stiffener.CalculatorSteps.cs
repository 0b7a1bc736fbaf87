using System;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.StiffenerLibrary.Enumerations;

// Steps and results of the stiffener that StiffenerCalculator and PMAStiffener call.
namespace Csrs.StiffenerLibrary
{
    public abstract partial class Stiffener
    {
        /// <summary>
        /// Web foot point at the base of the section, the start of the plate side of the outline.
        /// </summary>
        private Point3D m_plateRegenStartPt;
        private double m_webHeight;

        /// <summary>
        /// Stiffener angle in degrees (90 is upright on the plate).
        /// </summary>
        public double Angle { get; set; }

        // The short names the profiles set their plate, corrosion and direction inputs under.
        public StiffenerProfileType ProfileType { get => GetSpecificProfileType; set => GetSpecificProfileType = value; }
        public double WC { get => WebCorrosion; set => WebCorrosion = value; }
        public double FC { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        public double PT { get => Plate_Thickness; set => Plate_Thickness = value; }
        public double PB { get => Plate_Breadth; set => Plate_Breadth = value; }
        public double PC { get => PlateCorrosion; set => PlateCorrosion = value; }
        public bool WD { get => WebDirection; set => WebDirection = value; }
        public bool FD { get => FlangeDirection; set => FlangeDirection = value; }
        public double Wc { get => WebCorrosion; set => WebCorrosion = value; }
        public double Fc { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        public double Pt { get => Plate_Thickness; set => Plate_Thickness = value; }
        public double Pb { get => Plate_Breadth; set => Plate_Breadth = value; }
        public double Pc { get => PlateCorrosion; set => PlateCorrosion = value; }
        public bool Wd { get => WebDirection; set => WebDirection = value; }
        public bool Fd { get => FlangeDirection; set => FlangeDirection = value; }

        /// <summary>
        /// Section outline points of the profile, in the order its outline joins them.
        /// </summary>
        public System.Collections.Generic.List<Point3D> DataPoints { get; set; } = new System.Collections.Generic.List<Point3D>();

        public Point3D Rootpoint { get => RootPoint; set => RootPoint = value; }

        /// <summary>
        /// Angle used by the PMA and multi stiffener rotation.
        /// </summary>
        public double Attitude => Angle;

        /// <summary>
        /// Point the PMA and multi stiffener rotation turns about.
        /// </summary>
        public Point3D PivotPoint => RootPoint;

        /// <summary>
        /// Height from the base of the web to the flange centre, used for the shear centre.
        /// </summary>
        protected double WebHeightValue
        {
            get { return m_webHeight; }
            set { m_webHeight = value; }
        }

        /// <summary>
        /// Moves the built outline so that its root point lies on the given point.
        /// </summary>
        public void SetRootPoint(Point3D point)
        {
            if (point == null)
            {
                return;
            }
            if (RootPoint != null && !ReferenceEquals(RootPoint, point) && CurveList.Count > 0)
            {
                TransformBy(new Translation(point - RootPoint));
            }
            RootPoint = point;
        }

        /// <summary>
        /// Sets the plate breadths from the plate corner points on either side of the root.
        /// </summary>
        public void TrimBy(Point3D leftCorner, Point3D rightCorner)
        {
            SetPlateBraeadthBasedOnPoints(leftCorner, rightCorner);
        }

        public void UpdateCurvesVertex()
        {
            if (PlatePointList == null)
            {
                PlatePointList = new System.Collections.Generic.List<devDept.Geometry.Point3D>();
            }
            UpdatePlateInputs();
        }

        /// <summary>
        /// Extracts the section points of the profile.
        /// </summary>
        public void GetCoordinate()
        {
            ExtractDataPoint();
        }

        /// <summary>
        /// Joins the points into the closed outline and turns web and flange to their directions.
        /// </summary>
        public void CreateGroup()
        {
            CurveList.Clear();
            BuildShapeUsingPoints();
            FlangeRotation();
            WebRotation();
            SortAndOrient();
            m_plateRegenStartPt = RootPoint ?? new Point3D(0, 0, 0);
        }

        /// <summary>
        /// Section properties of the outline in the section (YZ) plane: area, centroid, moments of
        /// inertia and section moduli, stored in mm units (the properties read them in cm units).
        /// </summary>
        public void UpdatePlateToBaseProfile()
        {
            Regen(0.001);
            if (Vertices == null || Vertices.Count < 3)
            {
                return;
            }
            var ap = new AreaProperties(Plane.YZ, Vertices);
            ap.GetResults(ap.Area, ap.Centroid, out _, out _, out _, out _, out _, out _, out _, out _,
                out double iyz, out _, out MomentOfInertia mi);
            Total_Area = ap.Area;
            Y_Centroid = ap.Centroid.Z;
            Z_Centroid = ap.Centroid.Y;
            MomentOfInertia_Iyy = mi.Iy;
            MomentOfInertia_Izz = mi.Iz;
            MomentOfInertia_Iyz = iyz - ap.Area * ap.Centroid.Y * ap.Centroid.Z;
            SectionModulus_Top = Math.Abs(mi.Iy) / (BoxMax.Z - ap.Centroid.Z);
            SectionModulus_Bottom = Math.Abs(mi.Iy) / (ap.Centroid.Z - BoxMin.Z);
            SectionModulus_SMzz = Math.Abs(mi.Iz) / Math.Max(BoxMax.Y - ap.Centroid.Y, ap.Centroid.Y - BoxMin.Y);
            Stiffener_Depth = BoxMax.Z - BoxMin.Z;
        }

        /// <summary>
        /// Runs the profile's own calculation on the built outline.
        /// </summary>
        public void SetProfileCenter()
        {
            var box = new[] { BoxMin, BoxMax };
            Calculate();
            // The profile's calculation may use the box as its origin; the outline's box stays.
            BoxMin = box[0];
            BoxMax = box[1];
        }

        /// <summary>
        /// Records the web top point used for dimensions and brackets.
        /// </summary>
        public void CreateDimensionLine()
        {
            if (WebTopPoint == null && Vertices != null && Vertices.Count > 0)
            {
                var top = Vertices.OrderByDescending(p => p.Z).First();
                WebTopPoint = new[] { RootPoint?.X ?? 0, RootPoint?.Y ?? 0, top.Z };
            }
        }

        public void CreateStiffenerContour()
        {
            GetCoordinate();
            CreateGroup();
        }

        public void CreateStiffenerPlateLine()
        {
            UpdatePlateToBaseProfile();
        }

        public void CreateAreaForDimension()
        {
            SetProfileCenter();
        }

        /// <summary>Area in cm2.</summary>
        public double Area() => Total_Area;

        /// <summary>Web area in cm2.</summary>
        public double X() => Web_Area;

        /// <summary>Depth of the section in mm.</summary>
        public double Y() => Stiffener_Depth;

        public double Z() => Stiffener_Area;

        /// <summary>Vertical centroid in mm.</summary>
        public double YBar() => Y_Centroid;

        /// <summary>Horizontal centroid in mm.</summary>
        public double ZBar() => Z_Centroid;

        public double Iy() => MomentOfInertia_Iyy;

        public double Iz() => MomentOfInertia_Izz;

        public double Iyz() => MomentOfInertia_Iyz;

        public double Ksy() => SectionModulus_Top;

        public double Ksz() => SectionModulus_Bottom;

        public double PropertyY() => SectionModulus_SMzz;

        public double WebHeight() => WebHeightValue;

        public virtual double GetFlangeBreadth() => 0;

        public double[] BufferPoint() => WebTopPoint ?? new double[3];

        public double[] GetFlangeArea(double webThickness) => GetwebFlangeArea(webThickness);
    }
}
