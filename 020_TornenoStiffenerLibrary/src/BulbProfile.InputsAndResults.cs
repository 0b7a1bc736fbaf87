using System;
using System.Collections.Generic;
using devDept.Geometry;
using Csrs.StiffenerLibrary.Enumerations;

// The names the bulb profiles (BulbProfile, HOLB, JBLB) use for their inputs, points and results.
namespace Csrs.StiffenerLibrary
{
    public partial class BulbProfile
    {
        // The eight outline points, then the arc centres (R1, R2, R3 in that order); the plate points.
        private List<Point3D> m_loadPoints;
        private List<Point3D> m_extraLoadPoints;
        private Point3D m_P0, m_P2, m_Arc1Point, m_Arc2Point;
        // Corroded bulb breadth and radii.
        private double m_y0, m_l4, m_l7, m_l10;
        private double m_z3, m_S0, m_S1, m_S2, m_centroid, m_centroidZ, m_inertiaY, m_inertiaZ, m_productOfInertia,
            m_sectionModulus, m_sectionModulus2, m_sectionModulusY, m_torsionConstant;

        // The outline's names for web thickness, web depth, bulb breadth and the three radii.
        private double m_h0 { get => m_tw; set => m_tw = value; }
        private double m_z0 { get => m_dw; set => m_dw = value; }
        private double m_tf { get => m_bf; set => m_bf = value; }
        private double m_l3 => m_r1;
        private double m_l6 => m_r2;
        private double m_l9 => m_r3;
        private double m_webCorrosion => WebCorrosion;
        private double m_flangeCorrosion => FlangeCorrosion;
        private double m_pt => Plate_Thickness;
        private bool m_bMirror => FlangeDirection;
        private bool m_bSlot => WebDirection;
        private double m_distCentroid { get => WebHeightValue; set => WebHeightValue = value; }
        private double[] m_endPointCoordinates { get => WebTopPoint; set => WebTopPoint = value; }

        public double DW { get => Web_Depth; set => Web_Depth = value; }
        public double TW { get => Web_Thickness; set => Web_Thickness = value; }
        public double BF { get => Flange_Breadth; set => Flange_Breadth = value; }
        public double Flange_Width { get => Flange_Breadth; set => Flange_Breadth = value; }
        public double Web_Radius1 { get => R1; set => R1 = value; }
        public double Web_Radius2 { get => R2; set => R2 = value; }
        public double Web_Radius3 { get => R3; set => R3 = value; }
        public double Web_Centre_Offset { get => WebCorrosion; set => WebCorrosion = value; }
        public double Flange_Centre_Offset { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        public double Web_Centre_Offset_nominal => Web_Centre_Offset;
        public double Flange_Centre_Offset_nominal => Flange_Centre_Offset;
        public double Plate_Top { get => Plate_Thickness; set => Plate_Thickness = value; }
        public double Plate_Centre { get => PlateCorrosion; set => PlateCorrosion = value; }
        public double Plate_Bottom { get => plate_Bottom; set => plate_Bottom = value; }
        protected double plate_Bottom;
        public bool Web_Dump { get => WebDirection; set => WebDirection = value; }
        public bool Flange_Dump { get => FlangeDirection; set => FlangeDirection = value; }
        protected double FlangeProfileCorrosion { get => FlangeCorrosion; set => FlangeCorrosion = value; }
        protected double m_webProfileCorrosion { get => WebCorrosion; set => WebCorrosion = value; }
        public double StartAngle { get => Angle; set => Angle = value; }
        protected List<Point3D> DataPointsList => m_loadPoints;
        protected List<Point3D> PlatePointsList => m_extraLoadPoints;

        // Results of Calculate, in mm units.
        public new double Area { get; set; }
        public double Height { get => Stiffener_Area; set => Stiffener_Area = value; }
        public double Flange_Eccentricity { get; set; }
        public double Web_Eccentricity { get; set; }
        public double CentroidY { get; set; }
        public double CentroidZ { get; set; }
        public new double Iy { get; set; }
        public new double Iz { get; set; }
        public double Ixy { get; set; }
        public double Sy_min { get; set; }
        public double Sy_max { get; set; }
        public double SZ_min { get; set; }
        public double PartOfheight { get; set; }

        /// <summary>
        /// Applies the corrosion to the inputs once they are all set.
        /// </summary>
        protected void InitializeProfile()
        {
            ApplyCorrosion();
        }

        protected void AssignDefaultValues()
        {
            ApplyCorrosion();
        }

        // The arc centres are appended after the eight outline points in the order R1, R2, R3;
        // the fourth step records the two fillet centres counted back from the end of the list.
        private void InsertArcAt1stPoint() => CheckR1();
        private void InsertArcAt2ndPoint() => CheckR2();
        private void InsertArcAt3rdPoint() => CheckR3();

        private void InsertArcAt4thPoint()
        {
            m_Arc1Point = GetArc1Point();
            m_Arc2Point = GetArc2Point();
        }

        /// <summary>
        /// The web centre line runs from the root to the top point 5; its top is the web end point.
        /// </summary>
        private void InsertCenterLine()
        {
            WebPoint = m_loadPoints[5];
        }

        /// <summary>
        /// The web top midway between points 5 and 6 is the web end point.
        /// </summary>
        protected void GetEndPointofWeb()
        {
            WebPoint = new Point3D(m_loadPoints[5].X, (m_loadPoints[5].Y + m_loadPoints[6].Y) / 2, m_loadPoints[5].Z);
        }

        /// <summary>
        /// The section points become the stiffener's point list (a copy, which Rotate keeps in the
        /// section frame).
        /// </summary>
        protected void ReplacePointDependingOntheOptions()
        {
            PointList = new List<Point3D>(m_loadPoints);
        }

        // The same turns the outline takes later (CreateGroup, the calculator's angle), one behaviour.
        protected void RotateWebDump() => WebRotation();
        protected void RotateFlangeDump() => FlangeRotation();
        protected void RotateByAngle() => Rotate((Angle - 90) * Math.PI / 180, Vector3D.AxisX, RootPoint);

        public override double GetFlangeBreadth() => Flange_Breadth;
    }
}
