using System;
using System.Collections.Generic;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.StiffenerLibrary.Enumerations;

// Base class of stiffener 
namespace Csrs.StiffenerLibrary
{
    public abstract partial class Stiffener : CompositeCurve
    {
        #region Fields
        /// <summary>
        /// This holds the section outline points in the x-z plane, which Rotate keeps
        /// counter-rotated.
        /// </summary>
        private List<Point3D> m_ptsList;
        private List<Point3D> m_platePtsList;
        private double m_stiffenerArea;
        private double m_totalArea;
        private double m_webArea;
        private double m_Iyy;
        private double m_Izz;
        private double m_Iyz;
        private double m_depth;
        private double m_topSM;
        private double m_bottomSM;
        private double m_smZZ;
        private Point3D m_root;
        private double m_wc;
        private double m_fc;
        private double m_pc;
        private double m_pt;
        private double m_pb;
        private double m_ybar;
        private double m_zbar;
        private double m_lpb;
        private double m_rpb;
        private double m_Ysc;
        private double m_Zsc;
        /// <summary>
        /// The web and flange direction flags are stored here; the abstract WebRotation and
        /// FlangeRotation methods act when the matching flag is false.
        /// </summary>
        private bool m_webRotation;
        private bool m_flangeRotation;
        private double m_stiffAngle;
        private double[] m_webPoint;
        private Point3D m_webEndpoint;
        private string m_SpecificProfileType;
        private StiffenerProfileType m_profileType_enum;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for stiffener 
        /// </summary>
        protected Stiffener() : base()
        {
            m_ptsList = new List<Point3D>();
            m_platePtsList = new List<Point3D>();
        }
        #endregion

        #region Multi Purpose

        public Point3D RootPoint
        {
            get
            {
                return m_root;
            }
            set
            {
                m_root = value;
            }
        }

        /// <summary>
        /// stiffener profile type 
        /// </summary>
        public StiffenerProfileType GetSpecificProfileType
        {
            get
            {
                return m_profileType_enum;
            }
            set
            {
                m_profileType_enum = value;
            }
        }

        /// <summary>
        /// holds a list of points in the x-z plane (sectional view properties)
        /// </summary>
        public List<Point3D> PointList
        {
            get
            {
                return m_ptsList;
            }
            set
            {
                m_ptsList = value;
            }
        }

        /// <summary>
        /// hold a list of plate points 
        /// </summary>
        public List<Point3D> PlatePointList
        {
            get
            {
                return m_platePtsList;
            }
            set
            {
                m_platePtsList = value;
            }
        }

        /// <summary>
        /// Web Corrosion amount 
        /// </summary>
        public double WebCorrosion
        {
            get
            {
                return m_wc;
            }
            set
            {
                m_wc = value;
            }
        }

        /// <summary>
        /// Flange corrosion amount 
        /// </summary>
        public double FlangeCorrosion
        {
            get
            {
                return m_fc;
            }
            set
            {
                m_fc = value;
            }
        }

        /// <summary>
        /// Plate corrosion amount 
        /// </summary>
        public double PlateCorrosion
        {
            get
            {
                return m_pc;
            }
            set
            {
                m_pc = value;
            }
        }

        /// <summary>
        /// Plate thickness
        /// </summary>
        public double Plate_Thickness
        {
            get
            {
                return m_pt;
            }
            set
            {
                m_pt = value;
            }
        }

        /// <summary>
        /// Plate breadth.
        /// </summary>
        public double Plate_Breadth
        {
            get
            {
                return m_pb;
            }
            set
            {
                m_pb = value;
            }
        }

        /// <summary>
        /// Left plate breadth (based on points)
        /// </summary>
        public double Left_Plate_Breadth
        {
            get
            {
                return m_lpb;
            }
            set
            {
                m_lpb = value;
            }
        }

        /// <summary>
        /// Right plate breadth (based on points)
        /// </summary>
        public double Right_Plate_Breadth
        {
            get
            {
                return m_rpb;
            }
            set
            {
                m_rpb = value;
            }
        }

        #endregion

        #region Stiffener Properties

        /// <summary>
        /// Web Area (excluding fillet area)
        /// </summary>
        public double Web_Area
        {
            get
            {
                // The stored web area is divided by 100 on read, so the setter and getter use
                // different units; for example, a stored value of 1500 is read back as 15.
                return (m_webArea / 100d);
            }
            set
            {
                m_webArea = value;
            }
        }

        /// <summary>
        /// Stiffener Area (fillet area included, excluding corrosion)
        /// </summary>
        public double Stiffener_Area
        {
            get
            {
                // Unlike the web and total areas, the stiffener area is returned unscaled.
                return m_stiffenerArea;
            }
            set
            {
                m_stiffenerArea = value;
            }
        }

        /// <summary>
        /// Total Area of stiffener including plate.
        /// </summary>
        public double Total_Area
        {
            get
            {
                // As with the web area, the stored total area is divided by 100 on read, while the
                // setter stores the raw value.
                return m_totalArea / 100d;
            }
            set
            {
                m_totalArea = value;
            }
        }

        /// <summary>
        /// Total Depth of Stiffener
        /// </summary>
        public double Stiffener_Depth
        {
            get
            {
                // The depth is returned in the same units in which it was stored.
                return (m_depth);
            }
            set
            {
                m_depth = value;
            }
        }

        /// <summary>
        /// Geometric centroid of stiffener (obtained without meshing)
        /// </summary>
        public double Y_Centroid
        {
            get
            {
                return m_ybar;
            }
            set
            {
                m_ybar = value;
            }
        }

        /// <summary>
        /// Geometric centroid of stiffener (obtained without meshing).
        /// </summary>
        public double Z_Centroid
        {
            get
            {
                return m_zbar;
            }
            set
            {
                m_zbar = value;
            }
        }

        /// <summary>
        /// Moment of Inertia (Local Iyy in the module)
        /// </summary>
        public double MomentOfInertia_Iyy
        {
            get
            {
                // Moments of inertia are divided by 10000 on read. For example, a stored value of
                // 2.5e6 is read back as 250.
                return m_Iyy / 10000d;
            }
            set
            {
                m_Iyy = value;
            }
        }

        /// <summary>
        /// Moment of Inertia (Local Izz in the module)
        /// </summary>
        public double MomentOfInertia_Izz
        {
            get
            {
                return m_Izz / 10000d;
            }
            set
            {
                m_Izz = value;
            }
        }

        /// <summary>
        /// Section modulus at top of the stiffener, from y axis.
        /// </summary>
        public double SectionModulus_Top
        {
            get
            {
                // Section moduli are divided by 1000 on read, so a stored value of 120000 is read
                // back as 120.
                return m_topSM / 1000d;
            }
            set
            {
                m_topSM = value;
            }
        }

        /// <summary>
        /// Section modulus at bottom of stiffener, from y axis.
        /// </summary>
        public double SectionModulus_Bottom
        {
            get
            {
                return m_bottomSM / 1000d;
            }
            set
            {
                m_bottomSM = value;
            }
        }

        /// <summary>
        /// Section modulus for section at z axis.
        /// </summary>
        public double SectionModulus_SMzz
        {
            get
            {
                return m_smZZ / 1000d;
            }
            set
            {
                m_smZZ = value;
            }
        }

        /// <summary>
        /// Product of inertia for stiffener
        /// </summary>
        public double MomentOfInertia_Iyz
        {
            get
            {
                // The product of inertia uses the same divide-by-10000 scaling as Iyy and Izz.
                return m_Iyz / 10000d;
            }
            set
            {
                m_Iyz = value;
            }
        }

        public double YShearCenter
        {
            get
            {
                return m_Ysc;
            }
            set
            {
                m_Ysc = value;
            }
        }

        public double ZShearCenter
        {
            get
            {
                return m_Zsc;
            }
            set
            {
                m_Zsc = value;
            }
        }


        #endregion

        #region Stiffener common points

        public bool WebDirection
        {
            get
            {
                return m_webRotation;
            }
            set
            {
                m_webRotation = value;
            }
        }

        public bool FlangeDirection
        {
            get
            {
                return m_flangeRotation;
            }
            set
            {
                m_flangeRotation = value;
            }
        }

        /// <summary>
        /// The orientation angle of the stiffener
        /// </summary>
        public double StiffenerAngle
        {
            get
            {
                return m_stiffAngle;
            }
            set
            {
                m_stiffAngle = value;
            }
        }

        /// <summary>
        /// Info on Web Top Point for every stiffener
        /// </summary>
        public double[] WebTopPoint
        {
            get
            {
                return m_webPoint;
            }
            set
            {
                m_webPoint = value;
            }
        }


        /// <summary>
        /// Info of webEndpoint;
        /// </summary>
        public Point3D WebPoint
        {
            get
            {
                return m_webEndpoint;
            }
            set
            {
                m_webEndpoint = value;
            }
        }
        #endregion

        #region Rotation related
        public override void Rotate(double angleInRadians, Vector3D axis, Point3D center)
        {
            base.Rotate(angleInRadians, axis, center);

            // The point lists are counter-rotated only when the stiffener angle lies between 0 and
            // pi/2 inclusive. For other angles the lists rotate together with the curve geometry.
            if (m_stiffAngle >= 0 && m_stiffAngle <= Math.PI / 2)
            {
                // Applying the opposite rotation to the point lists keeps them in the unrotated
                // section frame while the drawn curve rotates.
                DeTranformationOnPointList(angleInRadians, axis, center);
            }
        }

        protected void DeTranformationOnPointList(double angle, Vector3D axis, Point3D center)
        {
            // Each point is transformed in place. Both lists must be non-null before Rotate is
            // called, or a NullReferenceException is thrown.
            for (int ii = 0; ii < m_ptsList.Count; ii++)
            {
                m_ptsList[ii].TransformBy(new Rotation(-angle, axis, center));
            }

            for (int ii = 0; ii < m_platePtsList.Count; ii++)
            {
                m_platePtsList[ii].TransformBy(new Rotation(-angle, axis, center));
            }
        }

        #endregion


        #region Abstract Methods

        /// <summary>
        /// This method is to create the shape of the stiffener, as well as the points needed togenerate the stiffener
        /// </summary>
        public abstract void ExtractDataPoint();

        /// <summary>
        /// This method is to create the shape of the stiffener, along with the stiffener point used to generate the stiffener.
        /// </summary>
        public abstract void BuildShapeUsingPoints();


        /// <summary>
        /// This is the main method that calculates the stiffener property. This is to be called after all the inputs have been given. 
        /// </summary>
        public abstract void Calculate();


        /// <summary>
        /// Apply corrosion to the stiffener profiles. 
        /// </summary>
        public abstract void ApplyCorrosion();


        /// <summary>
        /// This method rotates the flange if the flange direction is set to false
        /// </summary>
        public abstract void FlangeRotation();


        /// <summary>
        /// This method rotates the web if the webdirection is set to false
        /// </summary>
        public abstract void WebRotation();
        #endregion


        #region Backup file of CheckPlate

        /// <summary>
        /// This method is to calculate the minimum of the plate of the relative stiffener. 
        /// </summary>
        public virtual void CheckPlate()
        {
        }

        private void CheckPlateBreadthInputNonStiffenerLibraryCalc()
        {
            // Half of the plate breadth is given to each side only when neither side has been set.
            // A breadth of 600 then gives 300 left and 300 right; if either side is non-zero, both
            // are kept.
            if (Right_Plate_Breadth == 0 && Left_Plate_Breadth == 0)
            {
                Right_Plate_Breadth = Plate_Breadth / 2;
                Left_Plate_Breadth = Plate_Breadth / 2;
            }
        }


        public void SetPlateBraeadthBasedOnPoints(Point3D leftCorner, Point3D rightCorner)
        {
            // The right breadth is the distance from the root point to the right corner, so
            // RootPoint must be set before this call.
            Right_Plate_Breadth = Vector3D.Subtract(RootPoint, rightCorner).Length;
            Left_Plate_Breadth = Vector3D.Subtract(leftCorner, RootPoint).Length;
            // The total breadth is measured corner to corner rather than summed, so it equals left
            // plus right only when the root lies on the line between the corners.
            Plate_Breadth = Vector3D.Subtract(leftCorner, rightCorner).Length;
        }

        internal void UpdatePlateInputs()
        {

            // The plate points are cleared first so that CheckPlate rebuilds them from the current
            // plate inputs instead of appending to stale points.
            PlatePointList.Clear();
            CheckPlate();
        }

        public void CheckPlate1()
        {
        }

        #endregion


        #region Area Calculation through mesh

        /// <summary>
        /// Calculate areas using regenerated curves.
        /// </summary>
        public virtual double[] GetwebFlangeArea(double m_tw)
        {
            //Output no.1 = web area
            //Output no.2 = flange Area

            double[] midareas = new double[2];


            // The end point sits on the web centreline offset by half the web thickness in Y, at
            // the X and Z of the regenerated plate start point, so the sub-curve from the web end
            // point to it traces one side of the outline.
            var mmwebFlangeEndPt = new Point3D(m_plateRegenStartPt.X, -m_tw / 2, m_plateRegenStartPt.Z);

            ICurve vv; // Curve represent area needed to be calculated.
            // SubCurve is tried in both directions because the two points may lie in either order
            // along the composite curve; when both calls fail, vv stays unset and the outline
            // below will not close.
            if (!SubCurve(m_webEndpoint, mmwebFlangeEndPt, out vv))
            {
                SubCurve(mmwebFlangeEndPt, m_webEndpoint, out vv);
            }

            // This straight segment closes the sub-curve back to its start so that an enclosed
            // region exists for the area calculation.
            var l5 = new Line(m_webEndpoint, mmwebFlangeEndPt);

            var vs1 = new CompositeCurve();
            vs1.CurveList.Add(vv);
            vs1.CurveList.Add(l5);
            // The sub-curve and the closing line must be sorted and oriented end to end, otherwise
            // IsClosed reports false and both outputs stay zero.
            vs1.SortAndOrient();

            // generate a plane if the curve is closed. 
            if (vs1.IsClosed)
            {
                // The curve is regenerated with a 0.01 tolerance so that Vertices holds a polyline
                // approximation of the outline; a coarser tolerance changes the computed area.
                vs1.Regen(0.01);

                // The area is taken in the YZ plane, so the outline is assumed to lie in that
                // plane; points off it are projected.
                var areaProp = new AreaProperties(Plane.YZ, vs1.Vertices);

                // AreaProperties may return a signed area depending on the winding direction,
                // which is why the next line uses its absolute value.
                midareas[0] = Math.Abs(areaProp.Area);
                // The flange area is the remainder of plate thickness times 100 after the web
                // area. For example, a thickness of 12 gives 1200, and a web area of 450 leaves a
                // flange area of 750.
                midareas[1] = Plate_Thickness * 100 - Math.Abs(midareas[0]); // in mm^2
            }

            // Index 0 is the web area and index 1 the flange area; both stay 0 when the outline
            // did not close.
            return midareas;
        }
        #endregion

    }
}
