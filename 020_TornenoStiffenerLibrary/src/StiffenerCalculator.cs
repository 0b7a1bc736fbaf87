/*
 * Computes the sectional properties of a ship stiffener profile together with its attached plate.
 * Eyeshot curves describe the shapes and AreaProperties integrates them. Callers first fill the
 * input fields through the interface setters (profile, plate, corrosion, orientation).
 * CalculateStiffenerProperties then builds either one Stiffener or, when the parent type is PMA or
 * MSTF, a composite PMAStiffener made of child stiffeners. GetStiffenerProperties adds a
 * separately built plate rectangle to that profile with parallel-axis sums. Both the profile and
 * plate curves go into m_icurves, which later steps read for extents and ray hits, so the
 * calculate call has to run before the property call. Further helpers answer hull-geometry
 * questions through per-instance caches and a static point-test polygon.
 */
using Csrs.StiffenerLibrary.Enumerations;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.StiffenerLibrary
{
    /// <summary>
    ///     This class implements the IInternalApplicationInterface and IExternalApplicationInterface inorder to perform the
    ///     properties calculation of any stiffener type.
    /// </summary>
    public class StiffenerCalculator : IInternalApplicationInterface, IExternalApplicationInterface,
        IEyeshotCalculatorKernel
    {
        /// <summary>
        ///     Refer stiffenerCalculation class.
        /// </summary>
        private Stiffener m_stiffener;

        /// <summary>
        ///     Profile type of the stiffener.
        /// </summary>
        private StiffenerProfileType m_profileType;

        /// <summary>
        ///     Parent profile type of the stiffener.
        /// </summary>
        private StiffenerProfileType m_parentType;

        /// <summary>
        ///     Refer PMAStiffener class.
        /// </summary>
        private PMAStiffener m_pmaStiffener;

        /// <summary>
        ///     Web thickness mm.
        /// </summary>
        private double m_webThickness;

        /// <summary>
        ///     Web depth mm.
        /// </summary>
        private double m_webDepth;

        /// <summary>
        ///     Flange breadth mm.
        /// </summary>
        private double m_flangeBreadth;

        /// <summary>
        ///     Flange thickness mm.
        /// </summary>
        private double m_flangeThickness;

        /// <summary>
        ///     Flange overhang fillet radius  mm.
        /// </summary>
        private double m_r1;

        /// <summary>
        ///     Web flange intersect fillet radius   mm.
        /// </summary>
        private double m_r2;

        /// <summary>
        ///     Web top corner fillet radius   mm.
        /// </summary>
        private double m_r3;

        /// <summary>
        ///     Flange right breadth    mm.
        /// </summary>
        private double m_flangeBreadth_Right;

        /// <summary>
        ///     Flange angle   mm.
        /// </summary>
        private double m_flangeAngle;

        /// <summary>
        ///     Plate width    mm.
        /// </summary>
        private double m_plateWidth;

        /// <summary>
        ///     Plate thickness    mm.
        /// </summary>
        private double m_plateThickness;

        /// <summary>
        ///     Flange corrosion  mm.
        /// </summary>
        private double m_flangeCorrosion;

        /// <summary>
        ///     Web corrosion   mm.
        /// </summary>
        private double m_webCorrosion;

        /// <summary>
        ///     Plate corrosion    mm.
        /// </summary>
        private double m_plateCorrosion;

        /// <summary>
        ///     Stiffener angle wrt base plate of midship (90)   mm .
        /// </summary>
        private double m_angle;

        /// <summary>
        ///     Represents whether to fix flange direction towards COA  or flange direction towards shell.
        ///     0   -----> towards COA
        ///     1   -----> towards shell.
        /// </summary>
        private bool m_flangeDirection;

        /// <summary>
        ///     Represents whether the stiffener is Forward or Aft of its root point.
        ///     0   -----> Forward to root point.
        ///     1   -----> Aft to root point.
        /// </summary>
        private bool m_stiffenerDirection;

        /// <summary>
        ///     Base plate points.
        /// </summary>
        private List<Point3D> m_platePoints;

        /// <summary>
        ///     Stiffener root point
        /// </summary>
        private Point3D m_stiffRootPoint;

        /// <summary>
        ///      Melding of curve
        /// </summary>
        private bool m_flag;

        /// <summary>
        ///      Profile entity of the PMA or multi stiffener
        /// </summary>
        private Entity m_entity;

        /// <summary>
        ///      Dimension points of the profile
        /// </summary>
        private Dictionary<string, object> m_dimensionPoints;

        /// <summary>
        ///  Plate composicurve
        /// </summary>
        private List<Line> m_platelines;

        /// <summary>
        /// Get a particular polygon import or not import it
        /// </summary>
        private static readonly List<Point2D> m_polygon = new List<Point2D>();

        /// <summary>
        /// Total member Icurve in this calculator
        /// </summary>
        private List<ICurve> m_icurves;

        /// <summary>
        /// Rule engine calculation element value
        /// </summary>
        private Dictionary<double, double> m_ruleEngineValue;

        /// <summary>
        /// Free board for MLC calculation
        /// </summary>
        private Point3D m_freeBoardheight;

        /// <summary>
        /// Check the kernel is initialized
        /// </summary>
        private static bool m_kernerlInitalized;

        /// <summary>
        ///     Instantiate the list each time when an object is created
        /// </summary>
        public StiffenerCalculator()
        {
            // Capacity three matches one SetPlatePoint call. CheckPlatePoints trims the profile
            // only when the list holds exactly three points.
            m_platePoints = new List<Point3D>(3);
            // Collects the curves of the last calculation plus every plate outline the plate
            // methods build afterwards; the property extents and the LPE_SE rays are taken from
            // this list.
            m_icurves = new List<ICurve>();
            // Cache for GetBreadthAtTlcdraft, keyed by the draft value and holding the breadth
            // found at that draft; ClearDictionary empties it.
            m_ruleEngineValue = new Dictionary<double, double>();
        }

        /// <summary>
        ///     Method to clear the stiffener input parameters.
        /// </summary>
        void IExternalApplicationInterface.ClearInputs()
        {
            // m_parentType, m_pmaStiffener, m_platePoints and m_icurves are not touched here, so a
            // parent type of PMA or MSTF from an earlier setup still steers
            // CalculateStiffenerProperties until SetProfileInput overwrites it.
            m_profileType = StiffenerProfileType.FLAT;
            m_webDepth = 0;
            m_webThickness = 0;
            m_flangeBreadth = 0;
            m_flangeThickness = 0;
            m_r1 = 0;
            m_r2 = 0;
            m_r3 = 0;
            m_flangeBreadth_Right = 0;
            m_flangeAngle = 0;
            m_webCorrosion = 0;
            m_flangeCorrosion = 0;
            m_plateWidth = 0;
            m_plateThickness = 0;
            m_plateCorrosion = 0;
            // 90 is the neutral angle: the calculation rotates by (m_angle - 90) degrees, so this
            // value means no rotation at all.
            m_angle = 90;
            m_flangeDirection = false;
            m_stiffenerDirection = false;
            m_stiffener = null;
            m_flag = false;
            // The root returns to the origin, and that origin is also the pivot of the orientation
            // rotation in the single-stiffener branch.
            m_stiffRootPoint = new Point3D(0, 0, 0);
            m_dimensionPoints = null;
        }

        /// <summary>
        ///     Method to Initialize the base stiffener properties.
        /// </summary>
        /// <param name="m_type">Profile type of the stiffener.<see cref="StiffenerProfileType"/></param>
        /// <param name="webThickness">Web Thickness (in mm) with -ve values as corrosions or (+ve) plate corrosions.</param>
        /// <param name="webDepth">Web Depth (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeBreadth">Flange Breadth forward extremity (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeThickness">Flange Thickness (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeOverhangFilletRadius">Flange Overhang Fillet Radius (in mm).</param>
        /// <param name="webFlangeIntersectFilletRadius">Web Flange Intersect Fillet Radius (in mm) with -ve values as corrosions.</param>
        /// <param name="webTopCornerFilletRadius">Web Top Corner Fillet Radius (in mm).</param>
        /// <param name="angle">Angle (in degrees).</param>
        /// <param name="flangeBreadthRight">Flange Breadth Right (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeAngle">Flange Angle (in mm).</param>
        void IExternalApplicationInterface.SetProfileInput(StiffenerProfileType m_type, double webThickness,
            double webDepth, double flangeBreadth, double flangeThickness, double flangeOverhangFilletRadius,
            double webFlangeIntersectFilletRadius, double webTopCornerFilletRadius, double angle,
            double flangeBreadthRight, double flangeAngle)
        {
            // Profile type and parent type are both set to the same value, so a single type such
            // as FLAT or HOLB sends the next CalculateStiffenerProperties down the
            // single-stiffener branch.
            m_profileType = m_type;
            m_parentType = m_type;
            m_webDepth = webDepth;
            m_angle = angle;
            m_webThickness = webThickness;
            m_flangeBreadth = flangeBreadth;
            m_flangeThickness = flangeThickness;
            m_r1 = flangeOverhangFilletRadius;
            m_r2 = webFlangeIntersectFilletRadius;
            m_r3 = webTopCornerFilletRadius;
            m_flangeBreadth_Right = flangeBreadthRight;
            m_flangeAngle = flangeAngle;
        }

        /// <summary>
        ///     Method to Initialize the Parent PMA stiffener properties.
        /// </summary>
        /// <param name="webThickness">Web Thickness (in mm) with -ve values as corrosions or (+ve) plate corrosions.</param>
        /// <param name="webDepth">Web Depth (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeBreadth">Flange Breadth forward extremity (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeThickness">Flange Thickness (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeBreadthRight">Flange Breadth Right (in mm) with -ve values as corrosions.</param>
        public void InitializePMAStiffener(double webThickness, double webDepth, double flangeBreadth,
            double flangeThickness, double flangeBreadthRight, double angle = 0.0)
        {
            // Both type fields become PMA, which makes CalculateStiffenerProperties and
            // GetStiffenerProperties work on m_pmaStiffener rather than m_stiffener.
            m_profileType = StiffenerProfileType.PMA;
            m_parentType = StiffenerProfileType.PMA;
            m_webDepth = webDepth;
            m_angle = angle;
            m_webThickness = webThickness;
            m_flangeBreadth = flangeBreadth;
            m_flangeThickness = flangeThickness;
            // The stored right breadth is derived from the other inputs, not taken as passed:
            // breadth 200, right breadth 80 and web thickness 10 give 200 - 80 - 10 = 110 mm.
            m_flangeBreadth_Right = flangeBreadth - flangeBreadthRight - webThickness;
            m_stiffRootPoint = new Point3D(0.0, 0.0, 0.0);
            // The parent starts with one child built from the values set just above. Because
            // m_profileType is PMA, CreateStiffener builds a TProfile for it, using whatever plate
            // and corrosion fields are set at this moment.
            m_pmaStiffener = new PMAStiffener();
            m_pmaStiffener.Childs.Add(CreateStiffener());
        }

        /// <summary>
        ///     Method to define the Parent MultiStiffeners  properties.
        /// </summary>
        public void InitializeMultiStiffener()
        {
            // No child is created here; each later AddProfileInputPMAMultiStiffener call appends
            // one. The MultiStiffener is held in the PMAStiffener-typed field, so the PMA branches
            // serve both parent kinds.
            m_profileType = StiffenerProfileType.MSTF;
            m_parentType = StiffenerProfileType.MSTF;
            m_pmaStiffener = new MultiStiffener();
        }

        /// <summary>
        ///     Method to define the Child stiffeners properties.
        /// </summary>
        /// <param name="_type">Profile type of the stiffener.<see cref="StiffenerProfileType"/></param>
        /// <param name="webThickness">Web Thickness (in mm) with -ve values as corrosions or (+ve) plate corrosions.</param>
        /// <param name="webDepth">Web Depth (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeBreadth">Flange Breadth forward extremity (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeThickness">Flange Thickness (in mm) with -ve values as corrosions.</param>
        /// <param name="flangeOverhangFilletRadius">Flange Overhang Fillet Radius (in mm).</param>
        /// <param name="webFlangeIntersectFilletRadius">Web Flange Intersect Fillet Radius (in mm) with -ve values as corrosions.</param>
        /// <param name="webTopCornerFilletRadius">Web Top Corner Fillet Radius (in mm).</param>
        /// <param name="FlangeBreadthRight">Flange Breadth Right (in mm) with -ve values as corrosions.</param>
        /// <param name="FlangeAngle">Angle midship stiffener represents.</param>
        /// <param name="angle">Angle midship stiffener represents.</param>
        /// <param name="flangeDirection">True for away form root point and false for towards root point</param>
        /// <param name="stiffenerDirection">True for towards shell and false for towards centreline</param>
        /// <param name="stiffenerRoot">The stiffener object point</param>
        public void AddProfileInputPMAMultiStiffener(StiffenerProfileType _type, double webThickness,
            double webDepth, double flangeBreadth, double flangeThickness, double flangeOverhangFilletRadius,
            double webFlangeIntersectFilletRadius, double webTopCornerFilletRadius, double FlangeBreadthRight = 0.0,
            double FlangeAngle = 0.0, double angle = 90, bool flangeDirection = false, bool stiffenerDirection = false, double[] stiffenerRoot = null)
        {
            // For a multi-stiffener, the first child after InitializeMultiStiffener still finds
            // m_profileType equal to MSTF. It only sets m_flag and keeps the corrosion set
            // earlier. Every later child, and every PMA child, takes the else branch instead.
            if (m_flag == false && m_parentType == StiffenerProfileType.MSTF)
            {
                if (m_profileType == m_parentType)
                {
                    m_flag = true;
                }
            }
            else
            {
                // These children are built with no plate corrosion and with the flange corroded by
                // the web amount: a web corrosion of 1.5 also becomes the flange corrosion.
                m_plateCorrosion = 0;
                m_flangeCorrosion = m_webCorrosion;
            }
            // Only the profile type changes to the child's type, so CreateStiffener picks the
            // child's class while m_parentType stays PMA or MSTF for the later branches.
            m_profileType = _type;
            m_webDepth = webDepth;
            m_angle = angle;
            m_webThickness = webThickness;
            m_flangeBreadth = flangeBreadth;
            m_flangeThickness = flangeThickness;
            m_r1 = flangeOverhangFilletRadius;
            m_r2 = webFlangeIntersectFilletRadius;
            m_r3 = webTopCornerFilletRadius;
            m_flangeBreadth_Right = FlangeBreadthRight;
            m_flangeAngle = FlangeAngle;
            m_flangeDirection = flangeDirection;
            m_stiffenerDirection = stiffenerDirection;
            // The child root is the first point of the given coordinate array. It also becomes the
            // pivot that the PMA branch of CalculateStiffenerProperties rotates about.
            m_stiffRootPoint = Utility.DoublesToPointArray3D(stiffenerRoot)[0];
            // The child is built immediately from the fields as they stand, so any plate or
            // corrosion setter has to be called before this method to affect this child.
            m_pmaStiffener.Childs.Add(CreateStiffener());
        }

        /// <summary>
        ///     Method to define the base plate properties
        /// </summary>
        /// <param name="plateWidth">Plate Width (in mm) with -ve values as corrosions.</param>
        /// <param name="plateThickness">Plate Thickness (in mm) with -ve values as corrosions.</param>
        void IExternalApplicationInterface.SetPlateInput(double plateWidth, double plateThickness)
        {
            // If both values are zero, GetStiffenerProperties reports the bare profile without
            // building any plate rectangle.
            m_plateWidth = plateWidth;
            m_plateThickness = plateThickness;
        }

        /// <summary>
        ///     This method is used to set the base plate points. The plate points NEEDS to have atleast 3 points to confirm the
        ///     coplanarity in 3D. If needed more points can be set by repeatedly invoking this method.
        /// </summary>
        /// <param name="platePoints">Straight plate points in double array of form {x1,y1,z1, x2,y2,z2, x3,y3,z3 }</param>
        void IInternalApplicationInterface.SetPlatePoint(double[] platePoints)
        {
            try
            {
                // Only the first three points of the array are kept. A second call appends three
                // more, and the list then no longer has the exact count of three that
                // CheckPlatePoints needs for trimming.
                var t_platePoints = Utility.DoublesToPointArray3D(platePoints);
                m_platePoints.Add(t_platePoints[0]);
                m_platePoints.Add(t_platePoints[1]);
                m_platePoints.Add(t_platePoints[2]);
            }
            catch (Exception ex)
            {
                // The inner exception is tagged with this method as its Source and thrown in place
                // of the wrapping exception.
                ex.InnerException.Source = "Stiffener Library Set Plate Point  Method";
                throw ex.InnerException;
            }
        }

        /// <summary>
        ///     Method to define the corrosion values of Web, Flange and Base plate of the stiffener
        /// </summary>
        /// <param name="webCorrosion">Corrosion of the web</param>
        /// <param name="flangeCorrosion">Corrosion of the Flange</param>
        /// <param name="plateCorrosion">Corrosion of the Plate</param>
        void IExternalApplicationInterface.SetCorrosionValues(double webCorrosion, double flangeCorrosion,
            double plateCorrosion)
        {
            // GetStiffenerProperties temporarily negates m_plateCorrosion during its plate step
            // and restores the stored value before it returns.
            m_plateCorrosion = plateCorrosion;
            m_webCorrosion = webCorrosion;
            m_flangeCorrosion = flangeCorrosion;
        }

        /// <summary>
        ///     Method to define the orientation of the stiffener object
        /// </summary>
        /// <param name="angle">
        ///     By default the orientation is zero degree from the centerline of the ship perpendicaular to the
        ///     baseplate. By passing the angle the calculated result will be returned wrt to the supplied angle.
        /// </param>
        /// <param name="flangeDirection">Set the direction of the Flange either towards COA or towards frame shell</param>
        /// <param name="stiffenerDirection">Sets the stiffener direction forward or aft to root point</param>
        void IExternalApplicationInterface.StiffenerOrientation(double angle, bool flangeDirection,
            bool stiffenerDirection)
        {
            // The values only take effect at the next CalculateStiffenerProperties. Profiles
            // created earlier by CreateStiffener keep the angle and directions they were built
            // with.
            m_angle = angle;
            m_flangeDirection = flangeDirection;
            m_stiffenerDirection = stiffenerDirection;
        }

        /// <summary>
        ///     Method to recalculate the properties of the Stiffener after setting with new input properties  of the stiffener
        /// </summary>
        void IExternalApplicationInterface.CalculateStiffenerProperties()
        {
            InitEyeshotKernel();
            // Curves from any earlier calculation, including plate outlines added by the property
            // methods, are dropped so they cannot widen the extents of this profile.
            m_icurves.Clear();
            if (m_parentType != StiffenerProfileType.MSTF && m_parentType != StiffenerProfileType.PMA)
            {
                // A new stiffener is built from the current fields on every calculation, so
                // changes made through the setters are picked up here and only here.
                m_stiffener = CreateStiffener();
                // The pivot is copied before CheckPlatePoints can move the root to the middle
                // plate point, so the rotation below turns about the root as it was first given.
                var t_pt = m_stiffRootPoint.Clone() as Point3D;

                m_stiffener.SetRootPoint(m_stiffRootPoint);
                CheckPlatePoints(); //If input not all curve will be trimed by checking the baseplate points 
                m_stiffener.GetCoordinate(); //Get co-ordinate of object
                m_stiffener.CreateGroup();
                m_stiffener.UpdatePlateToBaseProfile();

                // The angle is converted to radians relative to 90 degrees: an angle of 120 gives
                // 30 degrees, which is about 0.5236 rad about the X axis.
                m_stiffener.Rotate((m_angle - 90) * Math.PI / 180, Vector3D.AxisX, t_pt);
                m_stiffener.SetProfileCenter();
                // Regen and the dimension line run while the profile is in its rotated position,
                // so their geometry reflects the requested angle.
                m_stiffener.RegenMode = regenType.RegenAndCompile;
                m_stiffener.Regen(0.001);
                m_stiffener.CreateDimensionLine();

                // Clones of the rotated curves are stored, so turning m_stiffener back below
                // leaves these copies at the angle that extents and rays must see.
                m_icurves.AddRange(m_stiffener.CurveList.Select(curve => ((Entity) curve).Clone() as ICurve));
                // The profile is turned back by the same angle, so m_stiffener's own property
                // methods and the rendering method work on the unrotated shape.
                m_stiffener.Rotate(-(m_angle - 90) * Math.PI / 180, Vector3D.AxisX, t_pt);
            }
            else
            {
                // The PMA and MSTF path replaces the dimension points on every calculation. The
                // single-stiffener path never sets them, which leaves DimensionPoints returning
                // null for it.
                m_dimensionPoints = new Dictionary<string, object>();

                // Properties are computed and the orientation applied before CreateObject, so the
                // created outline reflects both.
                m_pmaStiffener.PMAProperties();

                m_pmaStiffener.StiffenerOrientation();

                m_entity = m_pmaStiffener.CreateObject();

                // Unlike the single branch, this branch rotates about the current
                // m_stiffRootPoint, which is the root of the last child added.
                m_entity.Rotate(((m_angle - 90) * Math.PI / 180), Vector3D.AxisX, m_stiffRootPoint);

                // The dimension points are read while the outline is rotated.
                m_dimensionPoints = m_pmaStiffener.DefaultPoint();

                m_pmaStiffener.RegenMode = regenType.RegenAndCompile;

                // The group is created and the clone taken while the outline is rotated; the clone
                // keeps that position after m_entity is turned back.
                m_pmaStiffener.CreateGroup(m_entity);
                var t_pt = m_entity.Clone() as Entity;

                m_entity.Rotate(-(m_angle - 90) * Math.PI / 180, Vector3D.AxisX, m_stiffRootPoint);

                // These base lines are kept so the rendering method can strip the plate edges out
                // of the outline it returns.
                m_platelines = m_pmaStiffener.BaseLine();

                CompositeCurve pe;
                // A LinearPath is split into single curves, and any other entity is cast to
                // CompositeCurve; an entity of a third type makes the cast throw
                // InvalidCastException.
                if (t_pt.GetType() == typeof (LinearPath))
                {
                    pe = new CompositeCurve(((LinearPath) t_pt).GetIndividualCurves());
                }
                else
                {
                    pe = (CompositeCurve) t_pt;
                }
                m_icurves.AddRange(pe.CurveList);
            }
        }

        /// <summary>
        /// Check the plate points
        /// </summary>
        private void CheckPlatePoints()
        {
            // The parent check repeats the caller's branch condition, so PMA and MSTF outlines are
            // not trimmed by plate points.
            if (m_parentType != StiffenerProfileType.MSTF && m_parentType != StiffenerProfileType.PMA)
            {
                m_stiffener.SetRootPoint(m_stiffRootPoint);
                if (m_platePoints.Count() == 3)
                {
                    // With three plate points the middle one becomes the root and the outer two
                    // trim the profile, after which the vertices are rebuilt from the trimmed
                    // curves.
                    m_stiffener.SetRootPoint(m_platePoints[1]);
                    m_stiffener.TrimBy(m_platePoints[0], m_platePoints[2]);
                    m_stiffener.UpdateCurvesVertex();
                }
            }
        }

        /// <summary>
        ///     Call the Stiffener objects creation method and get the stiffener object
        /// </summary>
        /// <returns>The stiffener reference</returns>
        private Stiffener CreateStiffener()
        {
            // A profile type with no case below, MSTF among them, leaves the result null.
            Stiffener o_stiffener = null;
            switch (m_profileType)
            {
                case StiffenerProfileType.EANG:
                    o_stiffener = new EANGProfile(m_webThickness, m_webDepth, m_r1, m_r2, m_webCorrosion,
                        m_flangeCorrosion, m_plateThickness, m_plateWidth, m_plateCorrosion, m_flangeDirection,
                        m_stiffenerDirection, m_stiffRootPoint, m_angle);
                    break;
                case StiffenerProfileType.LANG:
                    o_stiffener = new LANGProfile(m_webThickness, m_webDepth, m_flangeBreadth,
                        m_flangeThickness, m_r1, m_r2,
                        m_webCorrosion, m_flangeCorrosion, m_plateThickness, m_plateWidth, m_plateCorrosion,
                        m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle, StiffenerProfileType.LANG);
                    break;
                case StiffenerProfileType.UANG:
                    // UANG shares the LANGProfile class and differs only in the type tag passed to
                    // it.
                    o_stiffener = new LANGProfile(m_webThickness, m_webDepth, m_flangeBreadth,
                        m_flangeThickness, m_r1, m_r2,
                        m_webCorrosion, m_flangeCorrosion, m_plateThickness, m_plateWidth, m_plateCorrosion,
                        m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle, StiffenerProfileType.UANG);
                    break;
                case StiffenerProfileType.BTEE:
                    o_stiffener = new BTEEProfile(m_webThickness, m_webDepth, m_flangeBreadth,
                        m_flangeThickness, m_r1, m_r2,
                        m_webCorrosion, m_flangeCorrosion, m_plateThickness, m_plateWidth, m_plateCorrosion,
                        m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle, StiffenerProfileType.BTEE);
                    break;
                case StiffenerProfileType.UTEE:
                // PMA falls through to the UTEE case, so a PMA parent's own child is a TProfile
                // tagged UTEE that carries the derived right breadth.
                case StiffenerProfileType.PMA:
                    o_stiffener = new TProfile(m_webThickness, m_webDepth, m_flangeBreadth,
                        m_flangeThickness, m_flangeBreadth_Right, m_webCorrosion, m_flangeCorrosion,
                        m_plateThickness, m_plateWidth, m_plateCorrosion, m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle, StiffenerProfileType.UTEE);
                    break;
                case StiffenerProfileType.FLAT:
                    // FLAT takes no flange or fillet values, so any values left in those fields
                    // have no effect on it.
                    o_stiffener = new FLATProfile(m_webThickness, m_webDepth, m_webCorrosion,
                        m_plateThickness, m_plateWidth,
                        m_plateCorrosion, m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle, StiffenerProfileType.FLAT);
                    break;
                case StiffenerProfileType.NTEE:
                    o_stiffener = new NTEEProfile(m_webThickness, m_webDepth, m_flangeBreadth,
                        m_flangeThickness, m_flangeBreadth_Right, m_webCorrosion, m_flangeCorrosion,
                        m_plateThickness, m_plateWidth, m_plateCorrosion, m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle);
                    break;
                case StiffenerProfileType.AOFB:
                    o_stiffener = new AOFBProfile(m_webThickness, m_webDepth, m_flangeBreadth,
                        m_flangeThickness, m_flangeBreadth_Right, m_flangeAngle, m_webCorrosion, m_flangeCorrosion,
                        m_plateThickness, m_plateWidth, m_plateCorrosion, m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle);
                    break;
                case StiffenerProfileType.AOTE:
                    o_stiffener = new AOTEProfile(m_webThickness, m_webDepth, m_flangeBreadth,
                        m_flangeThickness, m_flangeBreadth_Right, m_flangeAngle, m_webCorrosion, m_flangeCorrosion,
                        m_plateThickness, m_plateWidth, m_plateCorrosion, m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle);
                    break;
                case StiffenerProfileType.HOLB:
                    // HOLB is the only profile built with the third fillet radius, and it takes no
                    // flange thickness.
                    o_stiffener = new HOLBProfile(m_webThickness, m_webDepth, m_flangeBreadth, m_r1,
                        m_r2, m_r3, m_webCorrosion,
                        m_flangeCorrosion, m_plateThickness, m_plateWidth, m_plateCorrosion, m_flangeDirection, m_stiffenerDirection, m_stiffRootPoint, m_angle, StiffenerProfileType.HOLB);
                    break;
            }
            return o_stiffener;
        }

        /// <summary>
        /// Invoke the eyeshot kernel to get no graphical processing done in the calculator
        /// </summary>
        private void InitEyeshotKernel()
        {
        }

        void IEyeshotCalculatorKernel.ClearKernelInputs()
        {
        }

        void IEyeshotCalculatorKernel.LoadStiffenerLibraryFile()
        {
            InitEyeshotKernel();
        }

        /// <summary>
        /// No caller gives a stiffener description, so its format is not known: the lookup by
        /// description is not supported.
        /// </summary>
        double[] IExternalApplicationInterface.GetStiffenerPropertiesByDescription(string stiffenerDescription)
        {
            throw new NotSupportedException("Stiffener properties by description are not supported.");
        }

        /// <summary>
        /// Send the dimension points of the stiffener profile created
        /// </summary>
        /// <returns>The dimension points as buffer</returns>
        public Dictionary<string, object> DimensionPoints()
        {
            // Null until a PMA or MSTF calculation has run; ClearInputs sets it back to null.
            return m_dimensionPoints;
        }

        /// <summary>
        ///     Method to get the calculated stiffener properties
        /// </summary>
        /// <param name="outParameters">
        ///     Properties are returned in double array of size 14. The returned properties are in the order
        ///     of {Area, x, y ,z,YBar,ZBar,Iy,Iz,Iyz,Ksy,Ksz,WebPropertyY,WebHeight,FlangeBreadth}
        ///     Area-------------     in cm2
        ///     x----------------     in cm
        ///     y----------------     in cm
        ///     z----------------     in cm
        ///     YBar-------------     in cm
        ///     ZBar-------------     in cm
        ///     Iy---------------     in cm4
        ///     Iz---------------     in cm4
        ///     Iyz--------------     in cm4
        ///     Ksy--------------     in cm3
        ///     Ksz--------------     in cm3
        ///     WebHeight--------     in cm
        /// </param>
        /// <param name="LPE_SE">
        /// Return the LPE-SE, LPE-IE coordinate which is extension till the stiffener height
        /// </param>
        void IExternalApplicationInterface.GetStiffenerProperties(out double[] outParameters, List<double> LPE_SE)
        {
            // The array always has 14 slots. The plate-less PMA/MSTF path leaves slots 12 and 13
            // at zero.
            outParameters = new double[14];
            // The extents stay at zero when m_icurves holds no Entity curves, and the Ksy, Ksz and
            // WebPropertyY formulas then measure from zero.
            double pline_ypos = 0;
            double pline_ypos1 = 0;
            double pline_zpos = 0;
            double pline_zpos1 = 0;
            // The plate branches below negate m_plateCorrosion for the net plate call and for the
            // Y formulas, so the caller's value is saved here and put back at the end.
            double storedPlateCorrosion = m_plateCorrosion;
            if (m_parentType != StiffenerProfileType.MSTF && m_parentType != StiffenerProfileType.PMA)
            {
                //Added to send the plate properties if input plate size is zero
                if (m_plateThickness == 0 && m_plateWidth == 0)
                {
                    // With no plate, the profile's own values are returned. Area, X, Z, Iy and Iz
                    // are made positive, while Y, the centroids, Iyz and the moduli keep their
                    // sign.
                    outParameters[0] = Math.Abs(m_stiffener.Area()); //Area
                    outParameters[1] = Math.Abs(m_stiffener.X()); //X
                    outParameters[2] = m_stiffener.Y(); //Y
                    outParameters[3] = Math.Abs(m_stiffener.Z()); //Z
                    outParameters[4] = m_stiffener.YBar(); //YBar
                    outParameters[5] = m_stiffener.ZBar(); //ZBar
                    outParameters[6] = Math.Abs(m_stiffener.Iy()); //Iy
                    outParameters[7] = Math.Abs(m_stiffener.Iz()); //Iz
                    outParameters[8] = m_stiffener.Iyz(); //Iyz
                    outParameters[9] = m_stiffener.Ksy(); //Ksy
                    outParameters[10] = m_stiffener.Ksz(); //Ksz
                    outParameters[11] = m_stiffener.PropertyY(); //WebPropertyY
                    outParameters[12] = m_stiffener.WebHeight(); //WebHeight
                    outParameters[13] = m_stiffener.GetFlangeBreadth(); //FlangeBreadth
                }
                else
                {
                    var x = new double[14];
                    // The plate base line runs along Y and is centred on the origin: a width of
                    // 600 gives the points (0, 300, 0) and (0, -300, 0).
                    var t_platePoints = new double[]
                    {
                        0, m_plateWidth/2, 0,
                        0, -m_plateWidth/2, 0
                    };


                    // The root comes from the stiffener after CheckPlatePoints may have moved it
                    // to the middle plate point.
                    var stiffrootpoint = new double[]
                    {
                        m_stiffener.RootPoint.X, m_stiffener.RootPoint.Y, m_stiffener.RootPoint.Z
                    };

                    // Without corrosion the gross plate rectangle is used. Otherwise the net
                    // method receives the reduced thickness and the negated corrosion.
                    if (m_plateCorrosion == 0)
                        ((IInternalApplicationInterface) this).GetPlateProfilePropertiesByCurveGross(t_platePoints,
                            m_plateThickness, false, m_angle, out x, stiffrootpoint);
                    else
                    {
                        // Thickness 12 and corrosion 2 give a net thickness of 10.
                        // m_plateCorrosion becomes -2 and stays negated for the Y and centroid
                        // formulas of this call.
                        double plateCorro = (m_plateThickness - m_plateCorrosion);
                        m_plateCorrosion = -m_plateCorrosion;
                        ((IInternalApplicationInterface) this).GetPlateProfilePropertiesByCurveNet(t_platePoints,
                            plateCorro, m_plateCorrosion, false, m_angle, out x, stiffrootpoint);
                    }

                    // m_icurves now also holds the plate outline just built. The names do not
                    // follow the axes: pline_ypos is the minimum Y, pline_ypos1 the minimum Z,
                    // pline_zpos the maximum Y and pline_zpos1 the maximum Z.
                    var tmpEntity = m_icurves.Where(curve => curve is Entity).Select(curve => curve as Entity).ToList();
                    tmpEntity.ForEach(p => p.Regen(0.01));
                    if (tmpEntity.Count > 0)
                    {
                        pline_ypos = tmpEntity.Min(p => p.BoxMin.Y);
                        pline_ypos1 = tmpEntity.Min(p => p.BoxMin.Z);
                        pline_zpos = tmpEntity.Max(p => p.BoxMax.Y);
                        pline_zpos1 = tmpEntity.Max(p => p.BoxMax.Z);
                    }
                    // The plate area is divided by 100 before it is added, turning mm² into cm²: a
                    // plate of 600 x 10 adds 6000 / 100 = 60.
                    outParameters[0] = Math.Abs(m_stiffener.Area()) + x[0] / 100; //Area
                    outParameters[1] = Math.Abs(m_stiffener.X());

                    // m_plateCorrosion is already negated here. With thickness 12 and corrosion 2,
                    // NTEE adds 12 + (-2) = 10, and every other profile adds 12 - (-2) = 14.
                    if (m_profileType == StiffenerProfileType.NTEE)
                        outParameters[2] = m_stiffener.Y() + m_plateThickness + m_plateCorrosion;
                    else
                        outParameters[2] = m_stiffener.Y() + m_plateThickness - m_plateCorrosion;


                    outParameters[3] = Math.Abs(m_stiffener.Z());

                    #region CentroidCalculationEA,LA&UT

                    // The new calculator is only used to hold adjusted dimensions in its fields;
                    // none of its methods are called.
                    var tempStiff = new StiffenerCalculator();
                    double ycentroidWeb = 0, ycentroidFlange = 0, ycentroidPlate = 0;

                    // UTEE, NTEE and LANG get their neutral axis from hand-built rectangles; the
                    // other profiles combine the profile and plate centroids below.
                    if (m_profileType == StiffenerProfileType.UTEE ||
                        m_profileType == StiffenerProfileType.NTEE ||
                        m_profileType == StiffenerProfileType.LANG)
                    {
                        // Web and flange thicknesses are net of corrosion for all three
                        // hand-calculated types.
                        tempStiff.m_webThickness = m_webThickness - m_webCorrosion;
                        tempStiff.m_flangeThickness = m_flangeThickness - m_flangeCorrosion;
                        tempStiff.m_plateWidth = m_plateWidth;

                        if (m_profileType == StiffenerProfileType.LANG)
                        {
                            // For LANG the depth is reduced by a ninth-and-a-bit rule: a depth of
                            // 230 gives 230 - 25 + 2 = 207.
                            tempStiff.m_webDepth = m_webDepth - (m_webDepth/9.2) + 2; //Kept in-par with new code
                            tempStiff.m_flangeBreadth = m_flangeBreadth - m_flangeCorrosion;
                            tempStiff.m_plateThickness = m_plateThickness - m_webCorrosion;
                            ycentroidWeb = tempStiff.m_plateThickness + tempStiff.m_webDepth +
                                           tempStiff.m_flangeThickness/2;
                        }
                        else if (m_profileType == StiffenerProfileType.NTEE)
                        {
                            // With web corrosion 1 and plate corrosion 2 (now -2), cw is 0.5 and
                            // cp is 1, so the depth becomes d - 0.5 + 1. The plate thickness 12 +
                            // (-2) gives 10.
                            double cw = m_webCorrosion/2;
                            double cp = -m_plateCorrosion/2;
                            tempStiff.m_webDepth = m_webDepth - cw + cp;
                            tempStiff.m_flangeBreadth = m_flangeBreadth;

                            tempStiff.m_plateThickness = m_plateThickness + m_plateCorrosion;
                            // For NTEE the flange level is lowered by the right breadth and by
                            // half the flange thickness instead of being raised by half of it.
                            ycentroidWeb = tempStiff.m_plateThickness + tempStiff.m_webDepth - m_flangeBreadth_Right -
                                           tempStiff.m_flangeThickness/2;
                        }
                        else if (m_profileType == StiffenerProfileType.UTEE)
                        {
                            // With web corrosion 1 and the negated plate corrosion -2, the depth
                            // grows by (1 - (-2)) / 2 = 1.5.
                            tempStiff.m_webDepth = m_webDepth + (m_webCorrosion - m_plateCorrosion)/2;
                            tempStiff.m_flangeBreadth = m_flangeBreadth - m_flangeCorrosion;

                            tempStiff.m_plateThickness = m_plateThickness + m_plateCorrosion;
                            ycentroidWeb = tempStiff.m_plateThickness + tempStiff.m_webDepth +
                                           tempStiff.m_flangeThickness/2;
                        }

                        #region Ycentroid calculation

                        // Worked UTEE case with plate 600 x 10, web 200 x 10 and flange 100 x 10:
                        // the area is 6000 + 2000 + 1000 = 9000 mm².
                        double area = tempStiff.m_webDepth*tempStiff.m_webThickness +
                                      tempStiff.m_flangeBreadth*tempStiff.m_flangeThickness +
                                      tempStiff.m_plateWidth*tempStiff.m_plateThickness;

                        // The names are crossed. ycentroidPlate holds the web mid-height,
                        // ycentroidFlange holds the plate mid-thickness, and ycentroidWeb (set
                        // above) holds the flange level. The moments below pair each one with the
                        // right area.
                        ycentroidPlate = tempStiff.m_plateThickness + (tempStiff.m_webDepth/2);
                        ycentroidFlange = tempStiff.m_plateThickness/2;

                        // First moments for the example: flange 1000 x 215 = 215000, web 2000 x
                        // 110 = 220000, plate 6000 x 5 = 30000, which total 465000.
                        var M_Yflange = (tempStiff.m_flangeBreadth*tempStiff.m_flangeThickness)*ycentroidWeb;
                        var M_Yweb = (tempStiff.m_webDepth*tempStiff.m_webThickness)*ycentroidPlate;
                        var M_Yplate = (tempStiff.m_plateWidth*tempStiff.m_plateThickness)*ycentroidFlange;

                        double totalM = M_Yweb + M_Yflange + M_Yplate;

                        #endregion Ycentroid calculation

                        // The neutral axis height is the total first moment over the total area:
                        // 465000 / 9000 is about 51.67 mm above the plate's outer face.
                        outParameters[4] = totalM/area;
                        //yBar 
                    }
                    else
                    {
                        // YBar is the area-weighted mean of the profile's YBar and the plate's Z
                        // centroid x[5]. The plate's axes are swapped, so ZBar below uses its Y
                        // centroid x[4].
                        outParameters[4] = (Math.Abs(m_stiffener.Area())*m_stiffener.YBar() + (x[0]/100)*x[5])/
                                           (Math.Abs(m_stiffener.Area()) + (x[0]/100)); //YBar
                    }
                    outParameters[5] = (Math.Abs(m_stiffener.Area())*m_stiffener.ZBar() + (x[0]/100)*x[4])/
                                       (Math.Abs(m_stiffener.Area()) + (x[0]/100)); //ZBar

                    #region Calculation of Iy,Iz

                    if (m_profileType == StiffenerProfileType.UTEE ||
                        m_profileType == StiffenerProfileType.NTEE ||
                        m_profileType == StiffenerProfileType.LANG)
                    {
                        // Parallel axis theorem per rectangle: b·t³/12 plus area times the squared
                        // distance to the neutral axis. The sum is multiplied by 0.0001 to turn
                        // mm⁴ into cm⁴.
                        double temp_a1 = Math.Pow(tempStiff.m_flangeThickness, 3);
                        double temp_a2 = Math.Pow(tempStiff.m_webDepth, 3);
                        double temp_a3 = Math.Pow(tempStiff.m_plateThickness, 3);

                        double Idash_Yflange = ((tempStiff.m_flangeBreadth*temp_a1)/12);
                        double Idash_Yweb = ((tempStiff.m_webThickness*temp_a2)/12);
                        double Idash_Yplate = ((tempStiff.m_plateWidth*temp_a3)/12);

                        double area1 = (tempStiff.m_flangeBreadth*tempStiff.m_flangeThickness);
                        double area2 = (tempStiff.m_webThickness*tempStiff.m_webDepth);
                        double area3 = (tempStiff.m_plateWidth*tempStiff.m_plateThickness);

                        double ccdash = outParameters[4];

                        var subYflange = ycentroidWeb - ccdash;
                        var subYweb = ycentroidPlate - ccdash;
                        var subYplate = ycentroidFlange - ccdash;

                        var tot1 = Idash_Yflange + (area1*subYflange*subYflange);
                        var tot2 = Idash_Yweb + (area2*subYweb*subYweb);
                        var tot3 = Idash_Yplate + (area3*subYplate*subYplate);

                        outParameters[6] = (tot1 + tot2 + tot3)*0.0001; //Iy
                    }
                    else
                    {
                        // The profile's Iy is turned into mm⁴ (x10000) and its area into mm²
                        // (x100), and both are shifted to the combined axis. The plate's own Iy
                        // x[6], also shifted, is added before the sum is converted back by /10000.
                        outParameters[6] =
                            ((Math.Abs(m_stiffener.Iy())*10000) +
                             (Math.Abs(m_stiffener.Area())*100)*Math.Pow(m_stiffener.YBar() - outParameters[4], 2) +
                             (x[6] + ((x[0])*Math.Pow(x[5] - outParameters[4], 2))))/10000; //Iy
                    }

                    // Iz is combined the same way for every profile type, including the three with
                    // a hand-built Iy.
                    outParameters[7] = ((Math.Abs(m_stiffener.Iz())*10000) +
                                        (Math.Abs(m_stiffener.Area())*100)*Math.Pow(m_stiffener.ZBar() - outParameters[5], 2) +
                                        (x[7] + ((x[0])*Math.Pow(x[4] - outParameters[5], 2))))/10000; //Iz

                    #endregion Calculation of Iy,Iz

                    #region Calculation of Iyz

                    // Only UTEE and NTEE get a hand-built product of inertia. LANG, despite its
                    // hand-built Iy, uses the general combination in the else branch.
                    if (m_profileType == StiffenerProfileType.UTEE ||
                        m_profileType == StiffenerProfileType.NTEE)
                    {
                        double area1 = (tempStiff.m_flangeBreadth*tempStiff.m_flangeThickness);
                        double area2 = (tempStiff.m_webThickness*tempStiff.m_webDepth);
                        double area3 = (tempStiff.m_plateWidth*tempStiff.m_plateThickness);

                        double ccdash = outParameters[4];


                        //Ydash calculation

                        double ydashflange = 0, ydashweb = 0, ydashplate = 0;

                        // Horizontal rectangle centres for NTEE: the flange sits at b/2 + tw, and
                        // the web and plate sit at tw/2.
                        if (m_profileType == StiffenerProfileType.NTEE)
                        {
                            ydashflange = ((tempStiff.m_flangeBreadth/2) + tempStiff.m_webThickness);
                            ydashweb = ((tempStiff.m_webThickness/2));
                            ydashplate = ydashweb;
                        }
                        else
                        {
                            // The UTEE flange centre is mirrored and shifted by the right breadth:
                            // with b 100, tw 10 and a right breadth of 45, it sits at -(50 - 10 -
                            // 45) = 5.
                            ydashflange = -((tempStiff.m_flangeBreadth/2) - tempStiff.m_webThickness - m_flangeBreadth_Right);
                            ydashweb = ((tempStiff.m_webThickness/2));
                            ydashplate = ydashweb;
                        }

                        double totC = (area1*ydashflange) + (area2*ydashweb) + (area3*ydashplate);
                        double totA = area1 + area2 + area3;

                        // The combined horizontal centroid is sum(A·y) / sum(A), the reference for
                        // the horizontal offsets below.
                        double ccdddash = totC/totA;

                        //Area*Y*Z
                        var area1A = tempStiff.m_flangeBreadth*tempStiff.m_flangeThickness;

                        var subYflange = ycentroidWeb - ccdash;
                        var subZflange = ydashflange - ccdddash;
                        var tot1 = area1A*subYflange*subZflange;


                        var area1B = tempStiff.m_webThickness*tempStiff.m_webDepth;
                        var subYWeb = ycentroidPlate - ccdash;
                        var subZWeb = ydashweb - ccdddash;
                        var tot2 = area1B*subYWeb*subZWeb;

                        var area1C = tempStiff.m_plateWidth*tempStiff.m_plateThickness;
                        var subYplate = ycentroidFlange - ccdash;
                        var subZplate = ydashplate - ccdddash;
                        var tot3 = area1C*subYplate*subZplate;

                        // Each rectangle is symmetric about its own centroid, so only the transfer
                        // terms A·dy·dz appear. The sum is then converted from mm⁴ to cm⁴.
                        outParameters[8] = (tot1 + tot2 + tot3)*0.0001; //Iyz
                    }
                    else
                    {
                        // The general product of inertia adds the profile's and the plate's own
                        // values in mm⁴ to the cross transfer terms of each part, and divides the
                        // total by 10000.
                        outParameters[8] = ((m_stiffener.Iyz()*10000) +
                                            x[8] +
                                            (((x[0])*(outParameters[4] - x[5])*
                                              (m_stiffener.ZBar() - outParameters[5]))) +
                                            (Math.Abs(m_stiffener.Area())*100)*
                                            (m_stiffener.YBar() - outParameters[4])*
                                            (outParameters[5] - x[4])
                            )/10000; //Iyz
                    }

                    #endregion Calculation of Iyz


                    // Section moduli from the hand dimensions. The top distance is (web depth +
                    // flange + net plate - YBar) / 10 cm: the example gives (200 + 10 + 10 -
                    // 51.67) / 10 = 16.83, so Ksy = Iy / 16.83 and Ksz = Iy / 5.167.
                    if (m_profileType == StiffenerProfileType.UTEE)
                    {
                        tempStiff.m_webDepth = 0;
                        tempStiff.m_flangeThickness = m_flangeThickness - m_flangeCorrosion;
                        tempStiff.m_webDepth = m_webDepth + (m_webCorrosion - m_plateCorrosion)/2;
                        var ttemp = (((tempStiff.m_webDepth + tempStiff.m_flangeThickness + (m_plateThickness + m_plateCorrosion)) -
                                      outParameters[4])/10);
                        outParameters[9] = Math.Abs(outParameters[6])/ttemp;
                        outParameters[10] = Math.Abs(outParameters[6])/(outParameters[4]/10);
                    }
                    else if (m_profileType == StiffenerProfileType.NTEE)
                    {
                        tempStiff.m_webDepth = 0;
                        // NTEE repeats the half-corrosion depth rule from above, and its top
                        // distance does not include the flange thickness.
                        double wh = m_webCorrosion/2;
                        double ph = -m_plateCorrosion/2;
                        tempStiff.m_webDepth = m_webDepth - wh + ph;
                        var ttemp = (((tempStiff.m_webDepth +
                                       (m_plateThickness + m_plateCorrosion)) -
                                      outParameters[4])/10);
                        outParameters[9] = Math.Abs(outParameters[6])/ttemp;
                        outParameters[10] = Math.Abs(outParameters[6])/(outParameters[4]/10);
                    }
                    else if (m_profileType == StiffenerProfileType.LANG)
                    {
                        tempStiff.m_webDepth = 0;
                        // LANG reuses the same reduced depth as its centroid step, with the net
                        // plate thickness added to the top distance.
                        tempStiff.m_webDepth = m_webDepth - (m_webDepth/9.2) + 2; //Kept in-par with new code

                        var ttemp = (((tempStiff.m_webDepth + tempStiff.m_flangeThickness + (m_plateThickness + m_plateCorrosion)) -
                                      outParameters[4])/10);
                        outParameters[9] = Math.Abs(outParameters[6])/ttemp;
                        outParameters[10] = Math.Abs(outParameters[6])/(outParameters[4]/10);
                    }
                    else
                    {
                        // For the other profiles the moduli use the Z extents of all curves: Iy
                        // over (maximum Z - YBar) and over (YBar - minimum Z), each multiplied by
                        // 10.
                        outParameters[9] = (Math.Abs(outParameters[6])/(pline_zpos1 - outParameters[4])*10); //Ksy
                        outParameters[10] = (Math.Abs(outParameters[6])/(outParameters[4] - pline_ypos1)*10); //Ksz
                    }
                

                    // WebPropertyY divides Iz by the larger horizontal distance from ZBar to
                    // either Y extreme, multiplied by 10.
                    outParameters[11] = (Math.Abs(outParameters[7])/Math.Max(pline_zpos - outParameters[5],
                        outParameters[5] - pline_ypos)*10);

                    outParameters[12] = m_stiffener.WebHeight(); //WebHeight                

                    outParameters[13] = m_stiffener.GetFlangeBreadth(); //GetFlangeBreadth

                    #endregion CentroidCalculationEA,LA&UT
                }
            }

            else
            {
                #region PMA_Multistiffener Properties

                // The plate-less PMA/MSTF result has no web height or flange breadth, so slots 12
                // and 13 stay zero.
                if (m_plateThickness == 0 && m_plateWidth == 0)
                {
                    outParameters[0] = Math.Abs(m_pmaStiffener.Area()); //Area
                    outParameters[1] = Math.Abs(m_pmaStiffener.X()); //X
                    outParameters[2] = m_pmaStiffener.Y(); //Y
                    outParameters[3] = Math.Abs(m_pmaStiffener.Z()); //Z
                    outParameters[4] = m_pmaStiffener.YBar(); //YBar
                    outParameters[5] = m_pmaStiffener.ZBar(); //ZBar
                    outParameters[6] = Math.Abs(m_pmaStiffener.Iy()); //Iy
                    outParameters[7] = Math.Abs(m_pmaStiffener.Iz()); //Iz
                    outParameters[8] = m_pmaStiffener.Iyz(); //Iyz
                    outParameters[9] = m_pmaStiffener.Ksy(); //Ksy
                    outParameters[10] = m_pmaStiffener.Ksz(); //Ksz
                    outParameters[11] = m_pmaStiffener.PropertyY(); //WebPropertyY
                }
                else
                {
                    var x = new double[14];
                    // Here the plate line runs along Z and not along Y as in the single-stiffener
                    // branch; the offset side is chosen inside the plate methods.
                    var t_platePoints = new double[]
                    {
                        0, 0, m_plateWidth/2,
                        0, 0, -m_plateWidth/2
                    };

                    // The root comes from m_stiffRootPoint, which is the last child's root or the
                    // origin set for a PMA parent.
                    var stiffrootpoint = new double[]
                    {
                        m_stiffRootPoint.X, m_stiffRootPoint.Y, m_stiffRootPoint.Z
                    };

                    if (m_plateCorrosion == 0)
                        ((IInternalApplicationInterface) this).GetPlateProfilePropertiesByCurveGross(t_platePoints,
                            m_plateThickness, false, m_angle, out x, stiffrootpoint);
                    else
                    {
                        var plateCorro = (m_plateThickness - m_plateCorrosion);
                        m_plateCorrosion = -m_plateCorrosion;
                        ((IInternalApplicationInterface) this).GetPlateProfilePropertiesByCurveNet(t_platePoints,
                            plateCorro, m_plateCorrosion, false, m_angle, out x, stiffrootpoint);
                    }

                    var tmpEntity = m_icurves.Where(curve => curve is Entity).Select(curve => curve as Entity).ToList();
                    tmpEntity.ForEach(p => p.Regen(0.01));
                    if (tmpEntity.Count > 0)
                    {
                        pline_ypos = tmpEntity.Min(p => p.BoxMin.Y);
                        pline_ypos1 = tmpEntity.Min(p => p.BoxMin.Z);
                        pline_zpos = tmpEntity.Max(p => p.BoxMax.Y);
                        pline_zpos1 = tmpEntity.Max(p => p.BoxMax.Z);
                    }

                    outParameters[0] = Math.Abs(m_pmaStiffener.Area()) + x[0]/100; //Area
                    outParameters[1] = Math.Abs(m_pmaStiffener.X());
                    // Unlike the single branch, there is no NTEE case here: the negated corrosion
                    // is always subtracted, so thickness 12 and corrosion 2 give +14.
                    outParameters[2] = m_pmaStiffener.Y() + m_plateThickness - m_plateCorrosion;
                    outParameters[3] = Math.Abs(m_pmaStiffener.Z());

                    outParameters[4] = (Math.Abs(m_pmaStiffener.Area())*m_pmaStiffener.YBar() + (x[0]/100)*x[5])/
                                       (Math.Abs(m_pmaStiffener.Area()) + (x[0]/100)); //YBar

                    outParameters[5] = (Math.Abs(m_pmaStiffener.Area())*m_pmaStiffener.ZBar() + (x[0]/100)*x[4])/
                                       (Math.Abs(m_pmaStiffener.Area()) + (x[0]/100)); //ZBar

                    outParameters[6] = ((Math.Abs(m_pmaStiffener.Iy())*10000) +
                                        (Math.Abs(m_pmaStiffener.Area())*100)*
                                        Math.Pow(m_pmaStiffener.YBar() - outParameters[4], 2) +
                                        (x[6] + ((x[0])*Math.Pow(x[5] - outParameters[4], 2))))/10000; //Iy

                    outParameters[7] = ((Math.Abs(m_pmaStiffener.Iz())*10000) +
                                        (Math.Abs(m_pmaStiffener.Area())*100)*
                                        Math.Pow(m_pmaStiffener.ZBar() - outParameters[5], 2) +
                                        (x[7] + ((x[0])*Math.Pow(x[4] - outParameters[5], 2))))/10000; //Iz

                    outParameters[8] = ((m_pmaStiffener.Iyz()*10000) +
                                        x[8] +
                                        (((x[0])*(outParameters[4] - x[5])*(m_pmaStiffener.ZBar() - outParameters[5]))) +
                                        (Math.Abs(m_pmaStiffener.Area())*100)*(m_pmaStiffener.YBar() - outParameters[4])*
                                        (outParameters[5] - x[4])
                        )/10000; //Iyz


                    // The moduli follow the same extent-based rule as the non-hand-calculated
                    // single profiles.
                    outParameters[9] = (Math.Abs(outParameters[6])/(pline_zpos1 - outParameters[4])*10); //Ksy
                    outParameters[10] = (Math.Abs(outParameters[6])/(outParameters[4] - pline_ypos1)*10); //Ksz
                    outParameters[11] = (Math.Abs(outParameters[7])/Math.Max(pline_zpos - outParameters[5],
                        outParameters[5] - pline_ypos)*10);
                }

                #endregion PMA_Multistiffener Properties
            }

            // The caller's plate corrosion is restored, so repeated property calls do not keep
            // flipping its sign.
            m_plateCorrosion = storedPlateCorrosion;

            if (LPE_SE != null)
            {
                Point3D t_extSkming;
                ICurve t_extSkmingtCurve;

                // Two rays start at the combined centroid, placed at Y = ZBar and Z = YBar, and
                // run 1e6 along +Z and along -Z. Each keeps its farthest hit among m_icurves,
                // which includes the plate outline.
                bool t_endtop = GetIntersectingCurve(new Point3D(0.0, outParameters[5], outParameters[4]),
                    new Vector3D(0.0, 0.0, 1.0), m_icurves, false, out t_extSkmingtCurve, out t_extSkming);

                Point3D t_extRoll;
                ICurve t_extRolltCurve;

                bool t_tar = GetIntersectingCurve(new Point3D(0.0, outParameters[5], outParameters[4]),
                    new Vector3D(0.0, 0.0, -1.0), m_icurves, false, out t_extRolltCurve, out t_extRoll);

                // The four values are appended only when both rays hit something: first the upper
                // point's Y and Z, then the lower point's Y and Z. Otherwise LPE_SE is left as
                // passed.
                if (t_endtop & t_tar)
                {
                    LPE_SE.Add(t_extSkming.Y);
                    LPE_SE.Add(t_extSkming.Z);

                    LPE_SE.Add(t_extRoll.Y);
                    LPE_SE.Add(t_extRoll.Z);
                }
            }

            InitEyeshotKernel();
        }

        void IExternalApplicationInterface.GetStiffenerShearCenterProperties(out double[] outShearCenterParameters)
        {
            // Only single stiffeners fill these; PMA and MSTF parents get two zeros.
            outShearCenterParameters = new double[2];

            if (m_parentType != StiffenerProfileType.MSTF && m_parentType != StiffenerProfileType.PMA)
            {
                outShearCenterParameters[0] = m_stiffener.WebHeight();
                outShearCenterParameters[1] = m_stiffener.GetFlangeBreadth();
            }
        }

        void IExternalApplicationInterface.StiffenerWebTopPoint(out double[] webpoints)
        {
            // For PMA and MSTF parents the result stays a zero-filled array of three.
            webpoints = new double[3];

            if (m_parentType != StiffenerProfileType.MSTF && m_parentType != StiffenerProfileType.PMA)
            {
                webpoints = m_stiffener.BufferPoint();
            }
        }

        /// <summary>
        ///     To get the profile object for rendering
        /// </summary>
        /// <returns> devDept.Eyeshot.Entities.CompositeCurve </returns>
        object IInternalApplicationInterface.Work_Area_Canvas => ((IInternalApplicationInterface)this).GetStiffenerProfileForRendering();

        /// <summary>
        /// Only the width is kept; the length argument does not affect any calculation here.
        /// </summary>
        void IInternalApplicationInterface.CreatePlateGeometry(double plateLength, double plateWidth) => m_plateWidth = plateWidth;

        /// <summary>
        /// Only the thickness is kept; the reversed and centerline flags are not stored.
        /// </summary>
        void IInternalApplicationInterface.CreateSurfaceGeometry(double plateThickness, bool reversed, bool centerline) => m_plateThickness = plateThickness;

        object IInternalApplicationInterface.GetStiffenerProfileForRendering()
        {
            if (m_parentType != StiffenerProfileType.MSTF && m_parentType != StiffenerProfileType.PMA)
            {
                // Curves tagged pt1 to pt5 through EntityData are removed from the stiffener's own
                // list before it is cloned, so later calls see them gone as well. SingleOrDefault
                // throws if one tag is carried by more than one curve.
                ICurve l_pt1 = (from tmp in m_stiffener.CurveList
                    where ((Entity) tmp).EntityData != null &&
                          (((Entity) tmp).EntityData.ToString() == "pt1")
                    select tmp).SingleOrDefault();
                m_stiffener.CurveList.Remove(l_pt1);

                ICurve l_pt2 = (from tmp in m_stiffener.CurveList
                    where ((Entity) tmp).EntityData != null &&
                          (((Entity) tmp).EntityData.ToString() == "pt2")
                    select tmp).SingleOrDefault();
                m_stiffener.CurveList.Remove(l_pt2);

                ICurve l_pt3 = (from tmp in m_stiffener.CurveList
                    where ((Entity) tmp).EntityData != null &&
                          (((Entity) tmp).EntityData.ToString() == "pt3")
                    select tmp).SingleOrDefault();
                m_stiffener.CurveList.Remove(l_pt3);

                ICurve l_pt4 = (from tmp in m_stiffener.CurveList
                    where ((Entity) tmp).EntityData != null &&
                          (((Entity) tmp).EntityData.ToString() == "pt4")
                    select tmp).SingleOrDefault();
                m_stiffener.CurveList.Remove(l_pt4);

                ICurve l_pt5 = (from tmp in m_stiffener.CurveList
                    where ((Entity) tmp).EntityData != null &&
                          (((Entity) tmp).EntityData.ToString().ToString() == "pt5")
                    select tmp).SingleOrDefault();
                m_stiffener.CurveList.Remove(l_pt5);

                // The clone is returned only when the stiffener has vertices; otherwise the caller
                // gets null.
                return m_stiffener.Vertices != null ? m_stiffener.Clone() : null;
            }
            // For PMA and MSTF parents the outline comes from m_entity, which only exists after
            // CalculateStiffenerProperties has run.
            if (m_entity.Vertices != null)
            {
                CompositeCurve pe;

                if (m_entity.GetType() == typeof (LinearPath))
                {
                    pe = new CompositeCurve(((LinearPath) m_entity).GetIndividualCurves());
                }
                else
                {
                    // A CompositeCurve is used directly, so the plate-line removal below also
                    // changes m_entity itself.
                    pe = (CompositeCurve) m_entity;
                }

                // Each plate line removes at most one outline curve, and only one whose start and
                // end match in the same direction. The break also stops the enumeration right
                // after the list changes.
                if (m_platelines.Count > 0)
                {
                    foreach (var vtmp in m_platelines)
                    {
                        foreach (var ctmp in pe.CurveList)
                        {
                            if (vtmp.StartPoint == ctmp.StartPoint && vtmp.EndPoint == ctmp.EndPoint)
                            {
                                pe.CurveList.Remove(ctmp);
                                break;
                            }
                        }
                    }
                }
                return pe.Clone();
            }
            return null;
        }

        /// <summary>
        ///     Set the plate rectangular part profile properties
        /// </summary>
        /// <param name="platePoints">Plate base line point attached to the stiffener</param>
        /// <param name="thickness">Plate thickness</param>
        /// <param name="centerlineFlag">Base plate refers midthickness of the plate</param>
        /// <param name="stiffnrAngle">Specify in which angle the stiffener position</param>
        /// <param name="properties">Out parameter of the method</param>
        /// <param name="stiffenerRoot">The stiffener root point</param>
        void IInternalApplicationInterface.GetPlateProfilePropertiesByCurveGross(double[] platePoints, double thickness,
            bool centerlineFlag, Double? stiffnrAngle, out double[] properties,
            double[] stiffenerRoot)
        {
            // The 12 slots stay zero when the plate points are null or the outline does not close.
            properties = new double[12];

            if (platePoints == null)
            {
                return;
            }
            var pl = new LinearPath(Utility.DoublesToPointArray3D(platePoints));
            double percentBpoffset;
            if (centerlineFlag)
            {
                // For a centre-line reference the base line is first moved half a thickness, so
                // the rectangle built below spans the plate symmetrically about the given line.
                percentBpoffset = -Math.Abs(thickness);
                pl = (LinearPath) pl.Offset(percentBpoffset/2);
            }
            // The path is turned to run towards +Y, so its offset sides keep the same meaning
            // whatever order the points came in.
            if (pl.StartTangent.Y < 0)
            {
                pl.Reverse();
            }

            double area, x, y, z, left, right, bottom, top, polarI;
            MomentOfInertia inertia, inertia2;

            LinearPath platelineoffset;
            if (centerlineFlag)
            {
                platelineoffset = (LinearPath) pl.Offset(Math.Abs(thickness));
            }
            else
            {
                // The default is the +thickness side. The checks below keep the offset whose end
                // lies farther from a point one unit past the path end, in direction (0,1,0)
                // turned by the stiffener angle.
                platelineoffset = pl.Offset(1*thickness) as LinearPath;
                var plplus = pl.Offset(thickness) as LinearPath;
                var plminus = pl.Offset(-thickness) as LinearPath;
                // At 90 degrees the direction becomes (0,0,1), so the reference point lies above
                // the end and the plate is placed on the side away from the stiffener.
                Vector3D direction = new Vector3D(0, 1, 0);
                var sangle = (stiffnrAngle ?? 0)*(Math.PI/180);
                direction.TransformBy(new Rotation(sangle, Vector3D.AxisX));
                var temppoint = direction + pl.EndPoint;
                var distplus = plplus.EndPoint.DistanceTo(temppoint);
                var distminus = plminus.EndPoint.DistanceTo(temppoint);
                // Differences below 0.001 keep the default +thickness side.
                if ((distplus - distminus >= 0.001))
                    platelineoffset = plplus;
                if (distminus - distplus >= 0.001)
                    platelineoffset = plminus;
            }

            // The offset is reversed so that base line, end connector, reversed offset and start
            // connector chain end to start into one closed loop.
            platelineoffset.Reverse();
            var t_platePoints = new CompositeCurve();
            t_platePoints.CurveList.Add(pl);
            var pline1 = new Line(pl.EndPoint, platelineoffset.StartPoint);
            t_platePoints.CurveList.Add(pline1);
            t_platePoints.CurveList.Add(platelineoffset);
            var pline2 = new Line(platelineoffset.EndPoint, pl.StartPoint);
            t_platePoints.CurveList.Add(pline2);

            t_platePoints.RegenMode = regenType.RegenAndCompile;
            t_platePoints.Regen(0.01);

            if (t_platePoints.CurveList.Count > 0)
                t_platePoints.SortAndOrient();
            // The plate outline joins m_icurves, so the extents and rays in GetStiffenerProperties
            // include the plate edges.
            m_icurves.AddRange(t_platePoints.CurveList);

            // A zero thickness or an open loop leaves every property at zero instead of
            // integrating a degenerate outline.
            if (t_platePoints.IsClosed && Math.Abs(thickness) > 0)
            {
                var ap = new AreaProperties(Plane.YZ, t_platePoints.Vertices);
                ap.GetResults(ap.Area, ap.Centroid, out area, out x, out y, out z, out left, out right, out bottom, out top,
                    out polarI, out inertia2, out inertia);

                properties[0] = Math.Abs(ap.Area);
                properties[1] = 0;
                properties[2] = 0;
                properties[3] = 0;
                // The centroid is rounded to three decimals. The moduli in slots 9 to 11 divide by
                // distances to the outline's box edges: Iy to the bottom and top Z, Iz to the
                // farther Y side.
                properties[4] = Math.Round(ap.Centroid.Y, 3);
                properties[5] = Math.Round(ap.Centroid.Z, 3);
                properties[6] = Math.Abs(inertia.Iy);
                properties[7] = Math.Abs(inertia.Iz);
                properties[8] = polarI - (properties[0]*ap.Centroid.Y*ap.Centroid.Z);
                properties[9] = (properties[6]/(ap.Centroid.Z - t_platePoints.BoxMin.Z));
                properties[10] = (properties[6]/(t_platePoints.BoxMax.Z - ap.Centroid.Z));
                properties[11] = (properties[7]/Math.Max(t_platePoints.BoxMax.Y - ap.Centroid.Y, ap.Centroid.Y - t_platePoints.BoxMin.Y));
            }
            t_platePoints = null;
        }

        void IInternalApplicationInterface.GetPlateProfilePropertiesByCurveNet(double[] platePoints, double thickness,
            double corrosion, bool centerlineFlag, Double? stiffnrAngle, out double[] properties,
            double[] stiffenerRoot)
        {
            properties = new double[12];

            double area, x, y, z, left, right, bottom, top, polarI;
            MomentOfInertia inertia, inertia2;

            CompositeCurve pl2 = null;
            try
            {
                // Any exception while the net outline is built is caught, leaving pl2 null and the
                // properties all zero.
                pl2 = CalcPlateProfilePropertiesByCurveNet(platePoints, thickness, corrosion, centerlineFlag,
                    stiffnrAngle);
            }
            catch (Exception)
            {
            }

            if (pl2 != null && pl2.IsClosed && Math.Abs(thickness) > 0)
            {
                var ap = new AreaProperties(Plane.YZ, pl2.Vertices);

                ap.GetResults(ap.Area, ap.Centroid, out area, out x, out y, out z, out left, out right, out bottom, out top,
                    out polarI, out inertia2, out inertia);

                properties[0] = Math.Abs(ap.Area);
                properties[1] = 0;
                properties[2] = 0;
                properties[3] = 0;
                properties[4] = Math.Round(ap.Centroid.Y, 3);
                properties[5] = Math.Round(ap.Centroid.Z, 3);
                properties[6] = Math.Abs(inertia.Iy);
                properties[7] = Math.Abs(inertia.Iz);
                properties[8] = polarI - (properties[0]*ap.Centroid.Y*ap.Centroid.Z);
                properties[9] = (properties[6]/(ap.Centroid.Z - pl2.BoxMin.Z));
                properties[10] = (properties[6]/(pl2.BoxMax.Z - ap.Centroid.Z));
                properties[11] = (properties[7]/Math.Max(pl2.BoxMax.Y - ap.Centroid.Y, ap.Centroid.Y - pl2.BoxMin.Y));
            }
            pl2 = null;
        }

        /// <summary>
        ///     Calc the plate rectangular part profile properties
        /// </summary>
        /// <param name="platePoints">Plate base line point attached to the stiffener</param>
        /// <param name="thickness">Plate thickness</param>
        /// <param name="corrosion">Plate corrosion</param>
        /// <param name="centerlineFlag">Base plate refers midthickness of the plate</param>
        /// <param name="stiffnrAngle">Specify in which angle the stiffener position</param>
        private CompositeCurve CalcPlateProfilePropertiesByCurveNet(double[] platePoints, double thickness,
            double corrosion, bool centerlineFlag, Double? stiffnrAngle)
        {
            // Null plate points give null, which the callers read as no plate.
            if (platePoints == null)
            {
                return null;
            }

            LinearPath pl2;
            LinearPath pl = new LinearPath(Utility.DoublesToPointArray3D(platePoints));
            // The base line is first moved by half the corrosion. Both signs are tried and the
            // farther one kept, so a negated corrosion moves it to the same side.
            double percentBpoffset = corrosion/2;

            if (pl.StartTangent.Y < 0)
            {
                pl.Reverse();
            }
            // With a centre-line reference the first shift is half the thickness instead of half
            // the corrosion.
            if (centerlineFlag) percentBpoffset = thickness/2;

            Vector3D direction = new Vector3D(0, 1, 0.0);
            Double angle = (stiffnrAngle ?? 0)*(Math.PI/180.0);
            direction.TransformBy(new Rotation(angle, Vector3D.AxisX));

            var overPoint = direction + pl.EndPoint;

            var plplus = (LinearPath) pl.Offset(percentBpoffset);
            var plminus = (LinearPath) pl.Offset(-percentBpoffset);

            var distplus = plplus.EndPoint.DistanceTo(overPoint);
            var distminus = plminus.EndPoint.DistanceTo(overPoint);

            // Here the farther offset wins on any difference, with no 0.001 margin. Choosing the +
            // side also flips the thickness sign for the centre-line offset below.
            if ((distplus > distminus))
            {
                pl = plplus;
                thickness = -thickness;
            }
            else
            {
                pl = plminus;
            }

            if (centerlineFlag)
            {
                pl2 = (LinearPath) pl.Offset(thickness);
            }
            else
            {
                // Without a centre-line reference the side is chosen again by distance to the
                // reference point, so the sign flip above has no effect on this case.
                pl2 = pl.Offset(1*thickness) as LinearPath;

                var plplusthickness = pl.Offset(thickness) as LinearPath;
                var plminusthicknes = pl.Offset(-thickness) as LinearPath;
                var distplus1 = plplusthickness.EndPoint.DistanceTo(overPoint);
                var distminus1 = plminusthicknes.EndPoint.DistanceTo(overPoint);
                if ((distplus1 - distminus1 >= 0.001))
                    pl2 = plplusthickness;
                if ((distminus1 - distplus1 >= 0.001))
                    pl2 = plminusthicknes;
            }
            // The second edge is reversed so the four pieces form a closed loop, as in the gross
            // method.
            pl2.Reverse();

            var tempCompositeCurve = new CompositeCurve();
            tempCompositeCurve.CurveList.Add(pl);
            var line = new Line(pl.EndPoint, pl2.StartPoint);
            tempCompositeCurve.CurveList.Add(line);
            tempCompositeCurve.CurveList.Add(pl2);
            var line2 = new Line(pl2.EndPoint, pl.StartPoint);
            tempCompositeCurve.CurveList.Add(line2);
            tempCompositeCurve.RegenMode = regenType.RegenAndCompile;
            tempCompositeCurve.Regen(0.01);

            if (tempCompositeCurve.CurveList.Count > 0)
                tempCompositeCurve.SortAndOrient();
            // The net outline is added to m_icurves here too, including when it is only built to
            // be returned as an object.
            m_icurves.AddRange(tempCompositeCurve.CurveList);
            return tempCompositeCurve;
        }

        /// <summary>
        ///     Get the net resultant properties
        /// </summary>
        /// <param name="platePoints">Baseplate attached to the stiffener</param>
        /// <param name="thickness">Baseplate thickess</param>
        /// <param name="corrosion">Baseplate corrosion</param>
        /// <param name="centerlineFlag">Midthickness reference present or not</param>
        /// <param name="stiffnrAngle">Angle to refer for base plate</param>
        /// <param name="eyeshotObject">The base plate object generated</param>
        void IInternalApplicationInterface.GetNetSectionalPropertiesEyeshotObject(double[] platePoints, double thickness,
            double corrosion, bool centerlineFlag, Double? stiffnrAngle, out object eyeshotObject)
        {
            eyeshotObject = null;

            // Exceptions from the build reach the caller here, unlike in
            // GetPlateProfilePropertiesByCurveNet.
            var tempCompositeCurve = CalcPlateProfilePropertiesByCurveNet(platePoints, thickness, corrosion,
                centerlineFlag, stiffnrAngle);

            if (tempCompositeCurve != null)
            {
                eyeshotObject = tempCompositeCurve;
            }
        }

        /// <summary>
        ///     Method for calculating the profile of the plate by giving the profile curve as input
        /// </summary>
        /// <param name="eyeshotObject">Plate profile curve</param>
        /// <param name="properties">the out parameter that contains the properties for the plate</param>
        /// <param name="vertices">points of the stiffener object used for shear calculations</param>
        /// <param name="curveVertices">curve vertices</param>
        void IInternalApplicationInterface.CalcNetSectionalProperties(object eyeshotObject, out double[] properties, double[] vertices,
            double[] curveVertices)
        {
            // The first six values of vertices are taken as two points bounding the strip to keep,
            // and curveVertices as the path used to find their perpendiculars.
            var pmin = new Point3D(vertices[0], vertices[1], vertices[2]);
            var pmax = new Point3D(vertices[3], vertices[4], vertices[5]);

            properties = new double[12];
            LinearPath exLp = new LinearPath(Utility.DoublesToPointArray3D(curveVertices));
            double area, x, y, z, left, right, bottom, top, polarI;
            MomentOfInertia inertia, inertia2;
            if (eyeshotObject != null)
            {
                // The object is expected in the layout built by
                // CalcPlateProfilePropertiesByCurveNet: two LinearPath edges at indices 0 and 2
                // joined by connectors.
                var tempCompositeCurve = (CompositeCurve) eyeshotObject;
                var  exclCompositeCurve = DoSegmentation(pmin, pmax, tempCompositeCurve, exLp);
       
                if (exclCompositeCurve != null && exclCompositeCurve.IsClosed)
                {
                    var ap = new AreaProperties(Plane.YZ, exclCompositeCurve.Vertices);
                    ap.GetResults(ap.Area, ap.Centroid, out area, out x, out y, out z, out left, out right, out bottom, out top,
                        out polarI, out inertia2, out inertia);
                   
                    // Results are scaled as if the outline were in metres: the area by 1000², the
                    // centroids by 1000 and the second moments by 1000⁴.
                    properties[0] = Math.Abs(ap.Area)*1000000;
                    properties[1] = 0;
                    properties[2] = 0;
                    properties[3] = 0;
                    properties[4] = Math.Round(ap.Centroid.Y, 3)*1000;
                    properties[5] = Math.Round(ap.Centroid.Z, 3)*1000;
                    properties[6] = Math.Abs(inertia.Iy)*Math.Pow(1000, 4);
                    properties[7] = Math.Abs(inertia.Iz)*Math.Pow(1000, 4);
                    properties[8] = (polarI - (ap.Area*ap.Centroid.Y*ap.Centroid.Z))*Math.Pow(1000, 4);
                    properties[9] = (properties[6]/(ap.Centroid.Z - exclCompositeCurve.BoxMin.Z))*Math.Pow(1000, 3);
                    properties[10] = (properties[6]/(exclCompositeCurve.BoxMax.Z - ap.Centroid.Z))*Math.Pow(1000, 3);
                    properties[11] = (properties[7]/Math.Max(exclCompositeCurve.BoxMax.Y - ap.Centroid.Y, ap.Centroid.Y - exclCompositeCurve.BoxMin.Y))*Math.Pow(1000, 3);
                }
                else
                {
                    // An open or failed cut gives null, whereas a null object leaves the
                    // zero-filled array.
                    properties = null;
                }
            }
          
        }


        private CompositeCurve DoSegmentation(Point3D _p1, Point3D _p2, CompositeCurve _cc, LinearPath _lp)
        {
            double t1;
            double t2;
            ICurve curve1 = null;
            ICurve curve2 = null;
            CompositeCurve cs = null;

            // The curve parameters nearest each bounding point give the path direction there; each
            // tangent is turned 90 degrees about X to give a cutting direction across the plate.
            _lp.ClosestPointTo(_p1, out t1);
            _lp.ClosestPointTo(_p2, out t2);

            var vector1 = _lp.TangentAt(t1);
            vector1.TransformBy(new Rotation(Math.PI/2, Vector3D.AxisX, _p1));
            var vector2 = _lp.TangentAt(t2);
            vector2.TransformBy(new Rotation(Math.PI/2, Vector3D.AxisX, _p2));
            var line1 = new Line(_p1, vector1 + _p1);
            var line2 = line1.Clone() as Line;
            var line3 = new Line(_p2, vector2 + _p2);
            var line4 = line3.Clone() as Line;
            // The connector length is the plate thickness rounded to a whole number. Each cutting
            // line is scaled about its point by twice that, and line2 and line4 by the negative
            // factor, so the pair reaches across both faces in either direction.
            var c2lineLen = Math.Round(_cc.CurveList[1].Length(), 0);
            line2.Scale(_p1, -c2lineLen*2);
            line1.Scale(_p1, c2lineLen*2);
            line4.Scale(_p2, -c2lineLen*2);
            line3.Scale(_p2, c2lineLen*2);

            var linebearing = (LinearPath) _cc.CurveList[0];
            var linetm = (LinearPath) _cc.CurveList[2];


            // When the two points are the path's own ends, in either order, the whole base edge is
            // kept and no cut is needed.
            if (_lp.StartPoint.DistanceTo(_p1) < 0.001 && _lp.EndPoint.DistanceTo(_p2) < 0.001)
            {
                curve1 = linebearing;
            }
            else if (_lp.StartPoint.DistanceTo(_p2) < 0.001 && _lp.EndPoint.DistanceTo(_p1) < 0.001)
            {
                curve1 = linebearing;
            }

            // Each edge is intersected with the forward cutting line first and with the opposite
            // half only when that misses.
            var pt = Curve.Intersection(linebearing, line1);
            if (pt.Count() == 0)
            {
                pt = Curve.Intersection(linebearing, line2);
            }
            var pt3 = Curve.Intersection(linebearing, line3);
            if (pt3.Count() == 0)
            {
                pt3 = Curve.Intersection(linebearing, line4);
            }
            var pt1 = Curve.Intersection(linetm, line1);
            if (pt1.Count() == 0)
            {
                pt1 = Curve.Intersection(linetm, line2);
            }
            var pt2 = Curve.Intersection(linetm, line3);
            if (pt2.Count() == 0)
            {
                pt2 = Curve.Intersection(linetm, line4);
            }

            if (curve1 == null && pt.Count() > 0 && pt3.Count() > 0 && pt1.Count() > 0 && pt2.Count() > 0)
            {
                // SubCurve is tried in both point orders, and GetSubCurve is the fallback when
                // neither order yields a curve.
                if (!linebearing.SubCurve(pt[0], pt3[0], out curve1))
                {
                    linebearing.SubCurve(pt3[0], pt[0], out curve1);
                }
                if (curve1 == null)
                {
                    curve1 = GetSubCurve(linebearing, pt[0], pt3[0]);
                }

                if (!linetm.SubCurve(pt2[0], pt1[0], out curve2))
                {
                    linetm.SubCurve(pt1[0], pt2[0], out curve2);
                }
                if (curve2 == null)
                {
                    curve2 = GetSubCurve(linetm, pt1[0], pt2[0]);
                }
            }
            else
            {
                // Reached when the whole base edge was kept, or when any cut missed; in the latter
                // case curve1 stays null and no outline is built.
                curve2 = linetm;
            }
            cs = new CompositeCurve();
            if (curve1 != null && curve2 != null)
            {
                // The closing lines join curve1's start to curve2's end and its end to curve2's
                // start. This relies on the offset edge running against the base edge, as it does
                // once built reversed.
                line4 = new Line(curve1.StartPoint, curve2.EndPoint);

                line3 = new Line(curve1.EndPoint, curve2.StartPoint);

                cs.CurveList.Add(curve1);
                cs.CurveList.Add(line3);
                cs.CurveList.Add(curve2);
                cs.CurveList.Add(line4);


                cs.SortAndOrient();
                cs.Regen(0.01);
            }

            // Only a closed loop is returned, so a failed cut gives null to the caller.
            if (cs.IsClosed)
            {
                return cs;
            }
            return null;
        }

        private ICurve GetSubCurve(ICurve iCurve, Point3D _p1, Point3D _p2)
        {
            double t1;
            double t2;
            iCurve.ClosestPointTo(_p1, out t1);
            iCurve.ClosestPointTo(_p2, out t2);

            // Points at both ends of the domain, in either order, within 0.001, return the curve
            // itself.
            if ((Math.Abs(iCurve.Domain.Low - t1) <= 0.001 && Math.Abs(iCurve.Domain.High - t2) <= 0.001) ||
                (Math.Abs(iCurve.Domain.Low - t2) <= 0.001 && Math.Abs(iCurve.Domain.High - t1) <= 0.001))
            {
                return iCurve;
            }
            ICurve _c1;
            ICurve _c2;
            // If p1 lies before p2 and is not the start, the curve is split at p1 and the piece
            // ending or starting at p2 is kept, rebuilt as a LinearPath from its regenerated
            // vertices.
            if (t1 < t2)
            {
                if (Math.Abs(iCurve.Domain.Low - t1) > 0.001)
                {
                    iCurve.SplitBy(_p1, out _c1, out _c2);

                    if (_c2.EndPoint.DistanceTo(_p2) < 0.001)
                    {
                        var l_c = _c2 as Entity;
                        l_c.Regen(0.01);
                        return new LinearPath(l_c.Vertices);
                    }
                    else if (_c1.StartPoint.DistanceTo(_p2) < 0.001)
                    {
                        var l_c = _c1 as Entity;
                        l_c.Regen(0.01);
                        return new LinearPath(l_c.Vertices);
                    }
                    return null;
                }
            }
            // Otherwise the curve is split at p2 and the piece reaching back to p1 is kept. Null
            // results when no piece ends within 0.001 of the other point.
            if (Math.Abs(iCurve.Domain.High - t2) > 0.001)
            {
                iCurve.SplitBy(_p2, out _c1, out _c2);

                if (_c2.EndPoint.DistanceTo(_p1) < 0.001)
                {
                    var l_c = _c2 as Entity;
                    l_c.Regen(0.01);
                    return new LinearPath(l_c.Vertices);
                }
                else if (_c1.StartPoint.DistanceTo(_p1) < 0.001)
                {
                    var l_c = _c1 as Entity;
                    l_c.Regen(0.01);
                    return new LinearPath(l_c.Vertices);
                }
            }
            return null;
        }

        private Point3D[] GetCoordinate(Point3D[] _ps, CompositeCurve _c2, Point3D _p1, Point3D _p2)
        {
            // A point at one end of edge 0 maps to the opposite end of edge 2, since edge 2 runs
            // reversed. The passed array is returned unchanged when neither point lies on an end.
            if (_p1.DistanceTo(_c2.CurveList[0].StartPoint) < 0.001)
            {
                _ps = new[] {_c2.CurveList[2].EndPoint};
            }
            else if (_p1.DistanceTo(_c2.CurveList[0].EndPoint) < 0.001)
            {
                _ps = new[] {_c2.CurveList[2].StartPoint};
            }
            else if (_p2.DistanceTo(_c2.CurveList[0].EndPoint) < 0.001)
            {
                _ps = new[] {_c2.CurveList[2].StartPoint};
            }
            else if (_p2.DistanceTo(_c2.CurveList[0].StartPoint) < 0.001)
            {
                _ps = new[] {_c2.CurveList[2].EndPoint};
            }
            return _ps;
        }

        public static double GetThetaIn360(double x1, double y1, double x2, double y2)
        {
            var xx = x2 - x1;
            var yy = y2 - y1;
            double tempTheta = 0;

            // Returns the direction from the first point to the second in the range [0, 2π), with
            // the axis cases handled first so that Atan never divides by zero.
            if (xx == 0 && yy == 0)
            {
                tempTheta = 0;
            }
            else if (xx < 0 && yy == 0)
            {
                tempTheta = Math.PI;
            }
            else if (xx > 0 && yy == 0)
            {
                tempTheta = 0;
            }
            else if (xx == 0 && yy > 0)
            {
                tempTheta = Math.PI/2;
            }
            else if (xx == 0 && yy < 0)
            {
                tempTheta = (3*Math.PI)/2;
            }
            else if (xx > 0 && yy > 0)
            {
                tempTheta = Math.Atan(yy/xx);
            }
            else if (xx < 0 && yy > 0)
            {
                // Atan gives a negative value in the second quadrant: (-1, 1) gives -π/4 + π =
                // 3π/4.
                tempTheta = Math.Atan(yy/xx) + Math.PI;
            }
            else if (xx < 0 && yy < 0)
            {
                // In the third quadrant Atan is positive: (-1, -1) gives π/4 + π = 5π/4.
                tempTheta = Math.Atan(yy/xx) + Math.PI;
            }
            else if (xx > 0 && yy < 0)
            {
                // In the fourth quadrant (1, -1) gives -π/4 + 2π = 7π/4.
                tempTheta = Math.Atan(yy/xx) + 2*Math.PI;
            }
            else
            {
                // NaN coordinates fail every comparison above and end here with 0.
                tempTheta = 0;
            }
            return tempTheta;
        }

        void IInternalApplicationInterface.SetStiffenerRootPoint(double[] stiffRootPoint)
        {
            try
            {
                if (m_stiffRootPoint == null)
                {
                    m_stiffRootPoint = new Point3D();
                }
                // Only the first point of the array is kept, and it replaces the placeholder
                // created above.
                m_stiffRootPoint = Utility.DoublesToPointArray3D(stiffRootPoint)[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public bool GetIntersectingCurve(Point3D inputPoint, Vector3D direction, List<ICurve> curves, bool IsNearest,
            out ICurve intersectingCurve, out Point3D intersectingPoint)
        {
            // The ray is a finite line of length 1e6, and hits within 0.001 count as
            // intersections.
            const double lineLength = 1e6;
            const double tolerance = 0.001;

            intersectingCurve = null;
            intersectingPoint = null;
            if (inputPoint == null || direction == null || curves == null)
            {
                return false;
            }

            var sPoint = new Point3D(inputPoint.X, inputPoint.Y, inputPoint.Z);
            direction.Normalize();
            direction *= lineLength;
            var preRayPoint = new Point3D(sPoint.X, sPoint.Y, sPoint.Z);
            sPoint.TransformBy(new Translation(direction));
            var ssPoint = new Line(preRayPoint, sPoint);

            // The nearest search starts from the ray length, so any hit on the ray can win. The
            // farthest search starts at zero, so a hit exactly at the start point is never taken.
            double minDist = lineLength;
            double maxDist = 0;

            foreach (var curve in curves)
            {
                var intersectPoint = Curve.Intersection(ssPoint, curve, tolerance);
                if (intersectPoint == null || intersectPoint.Length == 0) continue;
                for (var i = 0; i < intersectPoint.Length; i++)
                {
                    var dist = Point3D.Distance(preRayPoint, intersectPoint[i]);
                    if (IsNearest)
                    {
                        if (dist < minDist)
                        {
                            intersectingCurve = curve;
                            minDist = dist;
                            intersectingPoint = new Point3D(intersectPoint[i].X, intersectPoint[i].Y,
                                intersectPoint[i].Z);
                        }
                    }
                    else
                    {
                        if (dist > maxDist)
                        {
                            intersectingCurve = curve;
                            maxDist = dist;
                            intersectingPoint = new Point3D(intersectPoint[i].X, intersectPoint[i].Y,
                                intersectPoint[i].Z);
                        }
                    }
                }
            }
            // True only when some curve was hit; the point is a new copy of the chosen
            // intersection.
            return intersectingCurve != null;
        }

        /// <summary>
        /// Get the flange area
        /// </summary>
        /// <param name="thickneess">Flange thickness</param>
        /// <returns>The flange center point (y,z) and flange area as double array</returns>
        double[] IInternalApplicationInterface.GetwebFlangeArea(double thickneess)
        {
            // The flange area is taken with the net web thickness. The stiffener is then released,
            // so properties or rendering need a new calculation afterwards.
            var totalArea = m_stiffener.GetFlangeArea(m_webThickness - m_webCorrosion);
            m_stiffener = null;

            return totalArea;
        }

        /// <summary>
        /// Unlock the kernel once and reset the cached rule engine values
        /// </summary>
        void IEyeshotCalculatorKernel.ClearDictionary()
        {
          // The Eyeshot unlock call runs once per process, guarded by the static flag; every later
          // call only resets the caches.
          if (!m_kernerlInitalized)
            {
                new SingleViewportLayout().Unlock("EYESHOT-LICENSE-KEY");
                m_kernerlInitalized = true;
             }
             // Clearing the freeboard point makes the next GetFreeBoardHeight compute a fresh
             // value instead of returning the cached one.
             m_freeBoardheight = null;
            m_ruleEngineValue.Clear();
        }

        /// <summary>
        /// Free Board Height port and stbd
        /// </summary>
        /// <param name="_deckStrkPts">Main deck point</param>
        /// <param name="_sideshlStrkPts">side shell point</param>
        /// <param name="height">out free board height</param>
        /// <param name="scaleFactor">scaling </param>
        /// <param name="breadth">Max breadth</param>
        void IEyeshotCalculatorKernel.GetFreeBoardHeight(double[] _deckStrkPts, double[] _sideshlStrkPts, out double height, double scaleFactor, out double breadth)
        {
            height = breadth = 0.0;
            try
            {
                // After the first intersection is found, height and breadth come from the cached
                // point until ClearDictionary resets it.
                if (m_freeBoardheight == null)
                {
                    var tempPt =
                        Utility.DoublesToPointArray3D(_deckStrkPts)
                            .ToList();
                    var _tempplatpoint = new List<Point3D>();

                    // Points are rounded to whole numbers, using Math.Round's round-half-to-even,
                    // before duplicates are dropped: (12.4, 5000.6, 2.5) becomes (12, 5001, 2).
                    tempPt.ForEach(p => _tempplatpoint.Add(RoundOffPoint(p)));

                    var tempPlate1 =
                        new LinearPath(
                            _tempplatpoint.Select(p => p).Distinct().ToList().ToList());
                    double param;
                    // The midpoint by length of each path is the pivot for the scaling below.
                    tempPlate1.GetParamFromLength(tempPlate1.Length()/2, out param);
                    Point3D pt1 = tempPlate1.PointAt(param);

                    var tempPt1 =
                         Utility.DoublesToPointArray3D(_sideshlStrkPts)
                            .ToList();
                    _tempplatpoint.Clear();
                    tempPt1.ForEach(p => _tempplatpoint.Add(RoundOffPoint(p)));
                    var tempPlate2 =
                        new LinearPath(
                            _tempplatpoint.Select(p => p).Distinct().ToList().ToList());
                    tempPlate2.GetParamFromLength(tempPlate2.Length()/2, out param);
                    
                    var pt2 = tempPlate2.PointAt(param);

                    // Scale it
                    tempPlate1.Scale(pt1, scaleFactor);
                    tempPlate2.Scale(pt2, scaleFactor);

                    var intersectPointX =
                        Curve.Intersection(tempPlate1, tempPlate2, 0.1).ToList();
                    if (intersectPointX.Count() > 0)
                    {
                          height = intersectPointX.Max(p => p.Z);
                          breadth = intersectPointX.Max(p => p.Y);
                          // The cache is set only on success, so a miss returns zeros and is
                          // recomputed on the next call.
                          m_freeBoardheight = new Point3D(0, breadth, height);
                    }
                }
                else
                {
                    height = m_freeBoardheight.Z;
                    breadth = m_freeBoardheight.Y;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Get the breadth of the TLC line
        /// </summary>
        /// <param name="strakepts">Ship connective point</param>
        /// <param name="breadth">max breadth</param>
        /// <param name="shipbrdth">ship breadth</param>
        /// <param name="tlc">TLC draft</param>
        void IEyeshotCalculatorKernel.GetBreadthAtTlcdraft(double[] strakepts, out double breadth, double shipbrdth, double tlc)
        {
            breadth = 0.0;
            try
            {
                // Each draft is computed once and then read from the dictionary until
                // ClearDictionary empties it.
                if (!m_ruleEngineValue.ContainsKey(tlc))
                {
                    List<Point3D> templatepts = new List<Point3D>();
                    // Points are read in triplets and a trailing incomplete triplet is ignored:
                    // seven values give the points at indices 0 and 3 only.
                    for (int i = 0; i < strakepts.Count() - 2; i = i + 3)
                    {
                        templatepts.Add(new Point3D(strakepts[i], strakepts[i + 1], strakepts[i + 2]));
                    }
                    var _tempplatpoint = new List<Point3D>();
                    templatepts.ForEach(p => _tempplatpoint.Add(RoundOffPoint(p)));
                    var onePoints =
                        _tempplatpoint.Select(p => p).Distinct().ToList();

                    if (onePoints != null)
                    {
                        var onePoint = new LinearPath(onePoints.ToArray());
                        // The draft is a horizontal line at Z = tlc from the centre line out to
                        // the ship breadth, and the largest Y among hits within 0.01 is the
                        // breadth.
                        var twoPoint = new Line(new Point3D(0, 0, tlc), new Point3D(0, shipbrdth, tlc));

                        var iph = Curve.Intersection(onePoint, twoPoint, 0.01).ToList();
                        if (iph != null && iph.Count() > 0)
                        {
                            breadth = iph.Max(p => p.Y);
                        }
                        twoPoint = null;
                        templatepts.Clear();
                        templatepts = null;
                        // A breadth of zero is cached too when nothing was hit. An exception skips
                        // this Add, and the draft is retried on the next call.
                        m_ruleEngineValue.Add(tlc, breadth);
                    }


                }
                else
                {
                    breadth = m_ruleEngineValue[tlc];
                }
            }
            catch (Exception)
            {
            }
        }

      
        void IEyeshotCalculatorKernel.GetAttachedStrakeHorizontalAngle(double[] rootPoint, List<double[]> strakePoints,
            out double angle)
        {
            angle = 0.0;
            List<ICurve> _strakeCurves = new List<ICurve>();
            try
            {
                // Missing roots or strakes, or a root with fewer than three values, leave the
                // angle at zero.
                if (rootPoint == null || strakePoints == null)
                {
                    return;
                }

                if (rootPoint.Count() < 3)
                {
                    return;
                }
                Point3D[] tempPoints = null;
                LinearPath tempStrCurve = null;

                foreach (double[] pts in strakePoints)
                {
                    tempPoints = Utility.DoublesToPointArray3D(pts);
                    // Any strake with fewer than two points ends the whole method, with angle
                    // zero.
                    if (tempPoints.Count() < 2)
                    {
                        return;
                    }
                    tempStrCurve = new LinearPath(tempPoints);
                    tempStrCurve.Regen(0.01);
                    _strakeCurves.Add(tempStrCurve);
                }

                if (_strakeCurves.Count < 1)
                {
                    return;
                }
                // The strakes are put in order end to end and their vertices joined into one path,
                // so the tangent at the root can be read across strake boundaries.
                Utility.SortAndOrient(_strakeCurves);
                tempPoints = _strakeCurves.SelectMany(curve => (curve as Entity).Vertices, (curve, pts) => pts).ToArray();

                tempStrCurve = new LinearPath(tempPoints);
                Point3D rootpt = Utility.DoublesToPointArray3D(rootPoint)[0];

                // A root at an end of the joined path uses that end's tangent directly. A root
                // inside it is located by the length of the first split piece.
                if (rootpt.DistanceTo(tempPoints.First()) < 0.001)
                {
                    angle = tempStrCurve.StartTangent.AngleFromXY;
                }
                else if (rootpt.DistanceTo(tempPoints.Last()) < 0.001)
                {
                    angle = tempStrCurve.EndTangent.AngleFromXY;
                }
                else
                {
                    ICurve cur1, cur2;
                    if (tempStrCurve.SplitBy(rootpt, out cur1, out cur2))
                    {
                        double para;
                        tempStrCurve.GetParamFromLength(cur1.Length(), out para);
                        Vector3D tang = tempStrCurve.TangentAt(para);
                        angle = tang.AngleFromXY;
                    }
                }
                // Only the magnitude is returned, so the two ways a strake can run give the same
                // angle.
                angle = Math.Abs(angle);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Round off point to a given fomat
        /// </summary>
        /// <param name="point">Point to format</param>
        /// <param name="decimals">No of decimals to format</param>
        /// <returns>formated point</returns>
        private static Point3D RoundOffPoint(Point3D point, int decimals = 0)
        {
            if (point == null)
            {
                // Null passes through, and the callers' Distinct calls then receive the null as an
                // item.
                return null;
            }
            return new Point3D
            {
                X = Math.Round(point.X, decimals),
                Y = Math.Round(point.Y, decimals),
                Z = Math.Round(point.Z, decimals)
            };
        }

        /// <summary>
        /// Get a particular polygon import or not import it
        /// </summary>
        /// <param name="platePoints">Baseplate points</param>
        /// <returns>Polygon has been created or not</returns>
        bool IEyeshotCalculatorKernel.SetVDCalculationPoint(double[] platePoints)
        {
            try
            {
                // The polygon is static, so it is shared by every calculator instance.
                if (m_polygon.Count > 0)
                {
                    // Each call clears the polygon first, so a call with too few points leaves it
                    // empty and IsPointInsidePolygon returns false.
                    m_polygon.Clear();
                }
                // At least six values, two points, are needed to form a path.
                if (platePoints == null || platePoints.Count() < 6)
                {
                    return false;
                }
                // Exclude the port off set line
                var plateEntity = new LinearPath(Utility.DoublesToPointArray3D(platePoints));
                // The path is offset by 2000, and the five corners mix Y and Z of the original and
                // offset path: start, end, end Y at offset height, half the offset start Y at
                // offset height, and the offset start.
                var offsetPlateEntity = (LinearPath) plateEntity.Offset(2000);

                var pt1 = new Point2D(plateEntity.StartPoint.Y, plateEntity.StartPoint.Z);

                var pt2 = new Point2D(plateEntity.EndPoint.Y, plateEntity.EndPoint.Z);

                var pt3 = new Point2D(plateEntity.EndPoint.Y, offsetPlateEntity.EndPoint.Z);

                var pt4 = new Point2D((offsetPlateEntity.StartPoint.Y)/2, offsetPlateEntity.EndPoint.Z);

                var pt5 = new Point2D(offsetPlateEntity.StartPoint.Y, offsetPlateEntity.StartPoint.Z);

                m_polygon.Add(pt1);
                m_polygon.Add(pt2);
                m_polygon.Add(pt3);
                m_polygon.Add(pt4);
                m_polygon.Add(pt5);

                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }

     
        /// <summary>
        /// Check the point is in the polygon created
        /// </summary>
        /// <param name="x">x point</param>
        /// <param name="y">y point </param>
        /// <returns>returns true when the point is inside else false</returns>
        bool IEyeshotCalculatorKernel.IsPointInsidePolygon(double x, double y)
        {
            try
            {
                if (m_polygon.Count > 0)
                {
                    // The test point is read as (Y, Z), matching the polygon built from the
                    // plate's Y and Z coordinates.
                    return Utility.PointInPolygon(new Point2D(x, y), m_polygon);
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        void IEyeshotCalculatorKernel.CalculateLCBSectionModulusBasedOnThickness(double a1, double a2, double b, double d, double e1, double e2,
            double tw, double tf1, double tf2, double radius, double corrosion, out double Zcg_flange1,
            out double Zcg_flange2)
        {
            Zcg_flange1 = Zcg_flange2 = 0.0;

            // Flange Position
            var tempa1 = a1 + 2*e1;
            // The breadths are widened by twice the e values before corrosion: a2 100 with e2 10
            // gives 120.
            var tempa2 = a2 + 2*e2;

            // The e values lose half the corrosion and are clamped at zero: e1 1 with corrosion 3
            // gives max(-0.5, 0) = 0, which can switch the shape to a different branch below.
            e1 = Math.Max(e1 - (corrosion/2), 0);
            e2 = Math.Max(e2 - (corrosion/2), 0);

            // The breadth reduction uses the already-reduced e values, so it follows the branch
            // chosen below.
            tempa1 = BreadthAfterCorrosion(e1, e2, tempa1, corrosion, true);
            tempa2 = BreadthAfterCorrosion(e1, e2, tempa2, corrosion, false);

            // Web and both flange thicknesses lose the full corrosion value.
            tw = tw - corrosion;
            tf1 = tf1 - corrosion;
            tf2 = tf2 - corrosion;

            var hM = new CompositeCurve();

            // Line creation
            var line1 = new LinearPath(new[]
            {
                new Point3D(0, 0, tf1/2),
                new Point3D(0, tempa1/2, tf1/2)
            });
            // The upper flange sits at height d + tf1/2 and spans from -(b - e1) - tempa2/2 to -(b
            // - e1) + e2 in Y.
            var line2 = new LinearPath(new[]
            {
                new Point3D(0, -(b - e1) - (tempa2/2), d + (tf1/2)),
                new Point3D(0, -(b - e1) + (e2), d + (tf1/2))
            });
            // The web centre line runs from the upper flange point at -(b - e1) down to (e1,
            // tf1/2) on the lower flange line.
            var line3 = new LinearPath(new[]
            {
                new Point3D(0, -(b - e1), d + (tf1/2)),
                new Point3D(0, e1, tf1/2)
            });

            // With both e values zero, the web and flange centre lines are filleted into one path.
            // That path is thickened by tw on both sides, so the whole section uses the web
            // thickness.
            if (e1 == 0 && e2 == 0)
            {
                Arc filletArc1;
                var filletAvailable = Curve.Fillet(line3, line1, radius, false, false, true, true, out filletArc1);
                Arc filletArc2;
                var filletAvailable1 = Curve.Fillet(line2, line3, radius, false, false, true, true, out filletArc2);
                CompositeCurve webflange = new CompositeCurve();
                if (filletAvailable && filletAvailable1)
                {
                    webflange.CurveList.AddRange(line2.GetIndividualCurves());
                    webflange.CurveList.Add(filletArc2);
                    webflange.CurveList.AddRange(line3.GetIndividualCurves());
                    webflange.CurveList.Add(filletArc1);
                    webflange.CurveList.AddRange(line1.GetIndividualCurves());
                }

                var offset1 = webflange.Offset(tw/2, false) as CompositeCurve;
                var offset2 = webflange.Offset(-tw/2, false) as CompositeCurve;

                hM.CurveList.AddRange(offset1.GetIndividualCurves());
                hM.CurveList.Add(new Line(offset1.EndPoint, offset2.EndPoint));
                hM.CurveList.AddRange(offset2.GetIndividualCurves());
                hM.CurveList.Add(new Line(offset2.StartPoint, offset1.StartPoint));
                hM.SortAndOrient();
            }
            else if (e1 > 0 && e2 > 0)
            {
                // Flange creation

                var line11 = line1.Offset(tf1/2) as LinearPath;
                // With both e values positive, each member is offset by its own half thickness,
                // and the outline is traced through the web/flange intersection corners without
                // fillets.
                var line22 = line1.Offset(-tf1/2) as LinearPath;

                var line33 = line2.Offset(tf2/2) as LinearPath;
                var line44 = line2.Offset(-tf2/2) as LinearPath;
                var line55 = line3.Offset(tw/2) as LinearPath;
                var line66 = line3.Offset(-tw/2) as LinearPath;

                var plt = Curve.Intersection(line22, line55);
                var plt1 = Curve.Intersection(line22, line66);
                var plt2 = Curve.Intersection(line33, line55);
                var plt3 = Curve.Intersection(line33, line66);

                hM.CurveList.Add(new LinearPath(new[] {plt[0], plt2[0]}));
                hM.CurveList.Add(new LinearPath(new[] {plt2[0], line33.StartPoint}));
                hM.CurveList.Add(new LinearPath(new[] {line33.StartPoint, line44.StartPoint}));

                hM.CurveList.Add(line44);
                hM.CurveList.Add(new LinearPath(new[] {line44.EndPoint, line33.EndPoint}));
                hM.CurveList.Add(new LinearPath(new[] {line33.EndPoint, plt3[0]}));
                hM.CurveList.Add(new LinearPath(new[] {plt3[0], plt1[0]}));
                hM.CurveList.Add(new LinearPath(new[] {plt1[0], line22.EndPoint}));
                hM.CurveList.Add(new LinearPath(new[] {line22.EndPoint, line11.EndPoint}));
                hM.CurveList.Add(new LinearPath(new[] {line11.EndPoint, line11.StartPoint}));
                hM.CurveList.Add(new LinearPath(new[] {line11.StartPoint, line22.StartPoint}));

                hM.CurveList.Add(new LinearPath(new[] {line22.StartPoint, plt[0]}));
                hM.SortAndOrient();
            }

            else if (e1 == 0 && e2 > 0)
            {
                // Flange creation
                var line33 = line2.Offset(tf2/2) as LinearPath;
                // With only e2 positive, the lower junction is filleted and thickened by tw and
                // cut where it meets one face of the upper flange; the upper flange keeps its own
                // thickness.
                var line44 = line2.Offset(-tf2/2) as LinearPath;

                Arc filletArc;
                var filletAvailable = Curve.Fillet(line3, line1, radius, false, false, true, true, out filletArc);

                CompositeCurve webflange = new CompositeCurve();
                if (filletAvailable)
                {
                    webflange.CurveList.AddRange(line3.GetIndividualCurves());
                    webflange.CurveList.Add(filletArc);
                    webflange.CurveList.AddRange(line1.GetIndividualCurves());
                }

                var offset3 = webflange.Offset(tw/2, false) as CompositeCurve;
                var offset4 = webflange.Offset(-tw/2, false) as CompositeCurve;

                var plt2 = Curve.Intersection(line33, offset3);
                var plt3 = Curve.Intersection(line33, offset4);

                offset3.TrimBy(plt2[0], true);
                offset4.TrimBy(plt3[0], true);

                hM.CurveList.AddRange(offset3.GetIndividualCurves());
                hM.CurveList.Add(new Line(offset3.EndPoint, offset4.EndPoint));
                hM.CurveList.AddRange(offset4.GetIndividualCurves());
                hM.CurveList.Add(new Line(plt2[0], line33.StartPoint));
                hM.CurveList.Add(new Line(line33.StartPoint, line44.StartPoint));
                hM.CurveList.Add(line44);
                hM.CurveList.Add(new Line(line44.EndPoint, line33.EndPoint));
                hM.CurveList.Add(new Line(line33.EndPoint, plt3[0]));
                hM.SortAndOrient();
            }

            else
            {
                // Flange creation
                var line11 = line1.Offset(tf1/2) as LinearPath;
                // Both values are clamped at zero, so this last branch is e1 > 0 with e2 == 0: the
                // upper junction is filleted and the lower flange keeps its own thickness.
                var line22 = line1.Offset(-tf1/2) as LinearPath;
                Arc filletArc;
                var filletAvailable = Curve.Fillet(line2, line3, radius, false, false, true, true, out filletArc);
                CompositeCurve webflange = new CompositeCurve();
                if (filletAvailable)
                {
                    webflange.CurveList.AddRange(line2.GetIndividualCurves());
                    webflange.CurveList.Add(filletArc);
                    webflange.CurveList.AddRange(line3.GetIndividualCurves());
                }
                var offset5 = webflange.Offset(tw/2, false) as CompositeCurve;
                var offset6 = webflange.Offset(-tw/2, false) as CompositeCurve;


                var plt1 = Curve.Intersection(line22, offset5);
                var plt = Curve.Intersection(line22, offset6);

                offset5.TrimBy(plt1[0], false);
                offset6.TrimBy(plt[0], false);

                hM.CurveList.AddRange(offset6.GetIndividualCurves());
                hM.CurveList.Add(new Line(plt[0], line22.StartPoint));
                hM.CurveList.Add(new Line(line22.StartPoint, line11.StartPoint));
                hM.CurveList.Add(line11);
                hM.CurveList.Add(new Line(line11.EndPoint, line22.EndPoint));
                hM.CurveList.Add(new Line(line22.EndPoint, offset5.EndPoint));
                hM.CurveList.AddRange(offset5.GetIndividualCurves());
                hM.CurveList.Add(new Line(offset5.StartPoint, offset6.StartPoint));
                hM.SortAndOrient();
            }

            //Close the object
            hM.RegenMode = regenType.RegenAndCompile;
            // The outline is regenerated before its vertices are read, and properties are computed
            // only when it has vertices.
            hM.Regen(0.001);
            if (hM.Vertices != null)
            {
                // Area properties
                var aPro = new AreaProperties(Plane.YZ, hM.Vertices);
                double dLeft, dRight, dBottom, dTop;
                double dPolarI, dMomentIy;
                double dCentroidY, dCentroidZ;
                var dArea = 0.0;
                MomentOfInertia momIyz, momI;
                aPro.GetResults(aPro.Area, aPro.Centroid, out dArea, out dCentroidY, out dCentroidZ, out dMomentIy,
                    out dLeft,
                    out dRight, out dBottom, out dTop, out dPolarI, out momIyz, out momI);

                var t_bfcMin = hM.BoxMin.Z;
                var t_bfcMax = hM.BoxMax.Z;   
                // Section moduli about Y, divided by 1000: Iy 8000000 over a 80 mm distance to the
                // bottom gives 100000 / 1000 = 100.
                Zcg_flange1 = Math.Abs(momI.Iy) / (aPro.Centroid.Z - t_bfcMin) / 1000;
                Zcg_flange2 = Math.Abs(momI.Iy) / (t_bfcMax - aPro.Centroid.Z) / 1000;
                hM = null;
            }
        }

        private double BreadthAfterCorrosion(double e1, double e2, double bf, double corrosion, bool isFlange1)
        {
            // The breadth is reduced only on the flange whose e value is still positive after the
            // clamp; with both positive, both flanges are reduced.
            if (e1 == 0 && e2 == 0)

            {
                return bf;
            }
            if (e1 > 0 && e2 > 0)
            {
                return (bf - corrosion);
            }
      
            if (e1 > 0 && e2 == 0)
            {
                if (isFlange1 == false)
                {
                    // With only e1 positive, flange 1 loses the corrosion and flange 2 keeps its
                    // breadth: 120 with corrosion 3 gives 117 for flange 1.
                    return bf; 
                }
                return (bf - corrosion);  
            }

            // The remaining case, only e2 positive, reduces flange 2 and leaves flange 1
            // unchanged.
            if (isFlange1 == false)
            {
                return (bf - corrosion);
            }
            return bf;       
        }

        #region The forms the net property calculation calls

        /// <summary>
        /// The profile input under the name the net property calculation uses: a new profile, so the
        /// inputs of an earlier calculation (plate, corrosion, root point) are cleared first.
        /// </summary>
        public void SetStiffenerProfileData(StiffenerProfileType type, double webThickness, double webDepth, double flangeBreadth, double flangeThickness,
            double flangeOverhangFilletRadius, double webFlangeIntersectFilletRadius, double webTopCornerFilletRadius, double angle, double flangeBreadthRight, double flangeAngle)
        {
            ((IExternalApplicationInterface)this).ClearInputs();
            ((IExternalApplicationInterface)this).SetProfileInput(type, webThickness, webDepth, flangeBreadth, flangeThickness, flangeOverhangFilletRadius,
                webFlangeIntersectFilletRadius, webTopCornerFilletRadius, angle, flangeBreadthRight, flangeAngle);
        }

        /// <summary>
        /// Has to follow SetStiffenerProfileData, because its ClearInputs zeroes all three
        /// corrosion values.
        /// </summary>
        public void SetCorrosion(double webCorrosion, double flangeCorrosion, double plateCorrosion)
        {
            ((IExternalApplicationInterface)this).SetCorrosionValues(webCorrosion, flangeCorrosion, plateCorrosion);
        }

        /// <summary>Thickness reductions of the web, the flange and the plate (a liner), taken off as corrosion is.</summary>
        public void SetLinerReduction(double[] reductions)
        {
            // The reductions are added to the corrosion already set, so this must follow
            // SetCorrosion: a web corrosion of 1.5 with a reduction of 0.5 gives 2.0. Calling it
            // twice adds the reductions twice.
            m_webCorrosion += reductions[0];
            m_flangeCorrosion += reductions[1];
            m_plateCorrosion += reductions[2];
        }

        /// <summary>The attached plate: its effective breadth and thickness.</summary>
        public void SetBeff(double plateWidth, double plateThickness)
        {
            ((IExternalApplicationInterface)this).SetPlateInput(plateWidth, plateThickness);
        }

        /// <summary>
        /// Everything set through the wrappers above only takes effect from this call on.
        /// </summary>
        public void Calculate()
        {
            ((IExternalApplicationInterface)this).CalculateStiffenerProperties();
        }

        /// <summary>
        /// The calculated properties in the order the net property calculation reads them: 1 web height,
        /// 3 area, 4 Iy, 6 Iz, 7 and 8 the section moduli at the top (deck side) and the bottom (shell
        /// side), 9 and 10 the neutral axis distances from the plate side and the flange side, 11 SMzz,
        /// 12 the polar moment Iy + Iz. The calculator gives no warping constant (13) and nothing for 5.
        /// </summary>
        public void GetStiffenerResults(ref double[] results, List<double> LPE_SE)
        {
            // results is written in place and needs at least 13 slots. Slots 0, 2, 5 and any
            // beyond 12 keep whatever the caller passed in.
            double[] properties;
            ((IExternalApplicationInterface)this).GetStiffenerProperties(out properties, LPE_SE);
            // Slot 12 of the properties is the profile's own web height, with no plate added.
            results[1] = properties[12];
            results[3] = properties[0];
            results[4] = properties[6];
            results[6] = properties[7];
            results[7] = properties[9];
            results[8] = properties[10];
            results[9] = properties[4];
            // The flange-side distance is Y minus YBar: 25.0 - 5.2 gives 19.8.
            results[10] = properties[2] - properties[4];
            results[11] = properties[11];
            // The polar moment is the sum of the two combined second moments: Iy 3000 and Iz 400
            // give 3400.
            results[12] = properties[6] + properties[7];
        }

        #endregion
    }
}
