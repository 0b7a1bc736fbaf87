using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Resources;
using Csrs.Modeler.Geometry;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Math = System.Math;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
  /// <summary>
  /// Class represent long stiffener on the plate and contains information required to modify and perform operations on long stiffener including stiffener positional information, cross sectional profile and profile scale factors , orientation and attachment plate information
  /// </summary>
  internal partial class LongStiffener : HybridCompositeCurve
  {
    #region Private Fields

    /// <summary>
    /// factor to convert degrees to radians
    /// </summary>
    private const double DegreesToRadian = 0.017453292519943295;

    /// <summary>
    /// factor to convert radians to degrees
    /// </summary>
    private const double RadianToDegrees = 57.29577951308232;

    /// <summary>
    /// variable to store start point of stiffener
    /// </summary>
    private Point3D m_rootPoint;

    /// <summary>
    /// variable to store tangent vector of stiffener
    /// </summary>
    private Vector3D m_tangentVector;

    /// <summary>
    /// variable to store geometry ICurve
    /// </summary>
    private ICurve m_geometry;

    /// <summary>
    /// variable to store index of selected geometry
    /// </summary>
    private int m_selectedGeometry;

    /// <summary>
    /// variable to store index of selected stiffener group
    /// </summary>
    private int m_selectedStiffenerGroupId;

    /// <summary>
    /// variable to store value of selected stiffener
    /// </summary>
    private int m_selectedStiffenerId;

    /// <summary>
    /// variable to store orintation of stiffener
    /// </summary>
    private OrientationType m_stiffOrient = OrientationType.Forward;

    /// <summary>
    /// variable to store webscale factor
    /// </summary>
    private double m_webScaleFactor;

    /// <summary>
    /// variable to store flange scale factor
    /// </summary>
    private double m_flangeScaleFactor;

    /// <summary>
    /// variable to store Stiffner Profile Model
    /// </summary>
    private StiffenersModel m_stiffenerProfileInfoModel;

    /// <summary>
    /// vriable to store flange orientation
    /// </summary>
    private EnumFlangeDirection m_flangeOrient = EnumFlangeDirection.Port;

    /// <summary>
    /// variable to store web direction
    /// </summary>
    private EnumWebDirection m_webOrient = EnumWebDirection.Up;

    /// <summary>
    /// variable to store the position factor of the flange across the web
    /// </summary>
    private double m_flangeFactor;

    /// <summary>
    /// List to store sub stiffener for pma
    /// </summary>
    private List<LongStiffener> m_subStiffeners = new List<LongStiffener>();

    /// <summary>
    /// List to get pmainformation for specific pma profile
    /// </summary>
    private List<StiffenerModelPMA> m_pmaStiffeners = new List<StiffenerModelPMA>();

    /// <summary>
    /// variable to store the flange position along the web in percent
    /// </summary>
    private double m_webFactor;

    /// <summary>
    /// variable to store attached angle
    /// </summary>
    private double m_alfaAngle;

    /// <summary>
    /// variable  to store PMA Model
    /// </summary>
    private PMA m_pMAModel;

    /// <summary>
    /// variable to store atatched reference
    /// </summary>
    private double m_AttachedRef;
    /// <summary>
    /// variable to check first stiffener
    /// </summary>
    private bool m_isFirstStiffener;

    /// <summary>
    /// variable to check if is pma
    /// </summary>
    private bool m_isPMA;

    /// <summary>
    /// variable b check whether is Pma sub stiffener
    /// </summary>
    private bool m_isSubPMA;

    #endregion

    #region Constructors and Destructor

    /// <summary>
    /// Initializes a new instance of the <see cref="LongStiffener"/> class.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="geomId">The geom identifier.</param>
    /// <param name="stiffgrpId">The stiffgrp identifier.</param>
    /// <param name="orginPoint">The orgin point.</param>
    /// <param name="geometry">The geometry.</param>
    /// <param name="sOrient">The orientation</param>
    /// <param name="flangeOrient">The flange orientation</param>
    /// <param name="webOrient">The web orientation</param>
    /// <param name="isSubStiffener">True if it is sub stiffener</param>
    /// <param name="dAttWidthStiff">Attached plate width minus 50 mm</param>
    internal LongStiffener(int id, int geomId, int stiffgrpId, Point3D orginPoint, ICurve geometry,
        OrientationType sOrient, EnumFlangeDirection flangeOrient, EnumWebDirection webOrient, bool isSubStiffener = false, double dAttWidthStiff = 0d)
    {
      // Stores the placement inputs first, because CreateStiffener reads the geometry, root point
      // and orientations when it builds the web and flange.
      m_geometry = geometry;
      m_selectedGeometry = geomId;
      m_stiffOrient = sOrient;
      m_webOrient = webOrient;
      m_flangeOrient = flangeOrient;
      m_selectedStiffenerGroupId = stiffgrpId;
      m_rootPoint = orginPoint;
      m_isPMA = false;
      m_isSubPMA = isSubStiffener;
      // m_isPMA has just been set to false, so no sub-stiffeners are built here. They appear only
      // after UpdateProfileInfo assigns a PMA profile.
      CreateSubStiffenersForPMA();
      EntityData = id;
      m_selectedStiffenerId = id;

      //Assume default profile dimensions
      FlangeFactor = 0d;
      WebFactor = 0d;
      AlfaAngle = 0d;
      WebScaleFactor = 300d;
      FlangeScaleFactor = 90d;
      // The attached reference is stored before CreateStiffener runs, so the geometry is built
      // with it already set.
      AttachedRef = dAttWidthStiff;
      CreateStiffener();
    }

    #endregion

    /// <summary>
    /// Atach sub stiffener to model for adding info
    /// </summary>
    internal List<LongStiffener> SubStiffeners
    {
      get { return m_subStiffeners; }
      set { m_subStiffeners = value; }
    }
    #region Protected Methods
    /// <summary>
    /// Protects the get tangent
    /// </summary>
    ///
    protected void GetTangent()
    {
      // The curve parameter at the root point gives the tangent that every web and flange line is
      // built from.
      double realLength = 0;
      double param;
      if (m_geometry.GetType() == typeof(ModelGeometry))
      {

        // ModelGeometry curves get their parameter from the plate panel service. Other curves,
        // including a parent LongStiffener used as the host curve, are measured by arc length from
        // their start point.
        (m_geometry as ModelGeometry).GetParamFromPoint(m_rootPoint, out param);
      }
      else
      {
        realLength = GetStiffnerPositionLength();
        m_geometry.GetParamFromLength(realLength, out param);
      }
      m_tangentVector = m_geometry.TangentAt(param);
    }
    #endregion

    /// <summary>
    /// Gets or sets the angle.
    /// </summary>
    /// <value>The angle.</value>
    public double Angle { get; set; }

    /// <summary>
    /// Gets or sets the attached plate angle
    /// </summary>
    /// <value>angle value for attched plate angle</value>
    public double AttachedPlateAngle { get; set; }

    /// <summary>
    /// Gets or sets the signed attached plate angle.
    /// </summary>
    /// <value>The signed attached plate angle.</value>
    public double SignedAttachedPlateAngle { get; set; }

    /// <summary>
    /// Gets the start point of stiffener
    /// </summary>
    /// <value>vector representing start point of stiffener</value>
    internal Point3D RootPoint { get { return m_rootPoint; } }

    /// <summary>
    /// Gets or sets the selected stiffener group identifier.
    /// </summary>
    /// <value>The selected stiffener group identifier.</value>
    public int SelectedStiffenerGroupId { get { return m_selectedStiffenerGroupId; } set { m_selectedStiffenerGroupId = value; } }

    /// <summary>
    /// Gets or sets the selected stiffener identifier.
    /// </summary>
    /// <value>The selected stiffener identifier.</value>
    public int SelectedStiffenerId { get { return m_selectedStiffenerId; } set { m_selectedStiffenerId = value; } }

    /// <summary>
    /// Gets or sets the selected geometry.
    /// </summary>
    /// <value>The selected geometry.</value>
    public int SelectedGeometry { get { return m_selectedGeometry; } set { m_selectedGeometry = value; } }

    /// <summary>
    /// Gets or sets the flange scale factor.
    /// </summary>
    /// <value>The flange scale factor.</value>
    public double FlangeScaleFactor { get { return m_flangeScaleFactor; } set { m_flangeScaleFactor = value; } }

    /// <summary>
    /// Gets or sets the web scale factor
    /// </summary>
    public double WebScaleFactor { get { return m_webScaleFactor; } set { m_webScaleFactor = value; } }

    /// <summary>
    /// Gets or sets the stiffener profile info model.
    /// </summary>
    /// <value>The stiffener profile info model.</value>
    public StiffenersModel StiffenerProfileInfoModel { get { return m_stiffenerProfileInfoModel; } set { m_stiffenerProfileInfoModel = value; } }

    /// <summary>
    /// Gets or sets the flange factor.
    /// </summary>
    /// <value>The flange factor.</value>
    public double FlangeFactor { get { return m_flangeFactor; } set { m_flangeFactor = value; } }

    /// <summary>
    /// Gets or sets the attachedreference of stiffener
    /// </summary>
    /// <value>The attached reference.</value>
    public double AttachedRef { get { return m_AttachedRef; } set { m_AttachedRef = value; } }

    /// <summary>
    /// Gets or sets the web factor.
    /// </summary>
    /// <value>The web factor.</value>
    public double WebFactor { get { return m_webFactor; } set { m_webFactor = value; } }

    /// <summary>
    /// Gets or sets the alfa angle.
    /// </summary>
    /// <value>The alfa angle.</value>
    public double AlfaAngle { get { return m_alfaAngle; } set { m_alfaAngle = value; } }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is first stiffener.
    /// </summary>
    /// <value><c>true</c> if this instance is first stiffener; otherwise, <c>false</c>.</value>
    public bool IsFirstStiffener { get { return m_isFirstStiffener; } set { m_isFirstStiffener = value; } }

    /// <summary>
    /// Gets or sets the pma model.
    /// </summary>
    /// <value>The pma model.</value>
    public PMA PMAModel { get { return m_pMAModel; } set { m_pMAModel = value; } }

    /// <summary>
    /// Gets the orientation vector
    /// </summary>
    /// <value>vector representing Angle of stiffener</value>
    public Vector3D TangentVector { get { return m_tangentVector; } set { m_tangentVector = value; } }

    /// <summary>
    /// This method updates the stiffener location, ogin point and attached geometry
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="geomId">The geom identifier.</param>
    /// <param name="stiffgrpId">The stiffgrp identifier.</param>
    /// <param name="orginPoint">The orgin point.</param>
    /// <param name="geometry">The geometry.</param>
    /// <param name="sOrient">The s orient.</param>
    /// <param name="flangeOrient">The flange orient.</param>
    /// <param name="webOrient">The web orient.</param>
    /// <param name="dAttWidthStiff">The width of the attached plate less 50 mm</param>
    internal void UpdateStiffenerLocation(int id, int geomId, int stiffgrpId, Point3D orginPoint, ICurve geometry,
        OrientationType sOrient, EnumFlangeDirection flangeOrient, EnumWebDirection webOrient, double dAttWidthStiff = 0d)
    {
      // This sets the same state as the constructor does. It then rebuilds the whole profile,
      // because a new host curve or root point changes the tangent.
      m_geometry = geometry;
      m_stiffOrient = sOrient;
      m_selectedGeometry = geomId;
      m_webOrient = webOrient;
      m_flangeOrient = flangeOrient;
      m_selectedStiffenerGroupId = stiffgrpId;
      m_rootPoint = orginPoint;
      CreateSubStiffenersForPMA();
      EntityData = id;
      // The old web and flange lines are cleared so CreateStiffener can append the new ones at
      // indexes 0 to 2 again.
      CurveList.Clear();
      AttachedRef = dAttWidthStiff;
      CreateStiffener();
    }

    /// <summary>
    /// This method Updates stiffener flange direction
    /// </summary>
    /// <param name="flangeDirection">The flange direction either port or starboard</param>
    internal void UpdateFlangeDirection(EnumFlangeDirection flangeDirection)
    {
      // CurveList holds [0] the web, [1] the web-to-flange line and [2] the flange. Only the far
      // ends of [1] and [2] are moved, so the flange is mirrored across the web axis while the web
      // itself stays put.
      m_flangeOrient = flangeDirection;
      var flangeStart = CurveList[1].EndPoint;
      var flangeEnd = CurveList[2].EndPoint;
      if (m_flangeOrient == EnumFlangeDirection.Starboard)
      {
        // A half-turn of π or -π ends at the same position, so either branch mirrors the flange.
        // The sign only makes the two branches match.
        flangeStart.TransformBy(new Rotation(Math.PI, CurveList[0].StartPoint, CurveList[0].EndPoint));
        flangeEnd.TransformBy(new Rotation(Math.PI, CurveList[0].StartPoint, CurveList[0].EndPoint));
      }
      else
      {
        flangeStart.TransformBy(new Rotation(-Math.PI, CurveList[0].StartPoint, CurveList[0].EndPoint));
        flangeEnd.TransformBy(new Rotation(-Math.PI, CurveList[0].StartPoint, CurveList[0].EndPoint));
      }
      RegenMode = regenType.CompileOnly;
      Regen(0.01);
    }

    /// <summary>
    /// This method updates stiffeners orientation either forward or backward
    /// </summary>
    /// <param name="stiffenerOrientation">The stiffener orientation</param>
    internal void UpdateStiffenerDirection(OrientationType stiffenerOrientation)
    {
      // Returns early when the orientation is unchanged. Without this, a second half-turn would
      // flip a stiffener that is already in the requested orientation.
      if (m_stiffOrient == stiffenerOrientation) return;
      m_stiffOrient = stiffenerOrientation;
      var stiffenerStart = CurveList[0].EndPoint;
      var stiffenerEnd = CurveList[1].EndPoint;
      var flangeEnd = CurveList[2].EndPoint;
      if (m_stiffOrient == OrientationType.Reverse)
      {
        // Rotates the web and flange ends a half-turn about the X axis through the root point,
        // which turns the profile to the other side of the plate.
        flangeEnd.TransformBy(new Rotation(-Math.PI, Vector3D.AxisX, m_rootPoint));
        stiffenerStart.TransformBy(new Rotation(-Math.PI, Vector3D.AxisX, m_rootPoint));
        stiffenerEnd.TransformBy(new Rotation(-Math.PI, Vector3D.AxisX, m_rootPoint));
      }
      else
      {
        flangeEnd.TransformBy(new Rotation(Math.PI, Vector3D.AxisX, m_rootPoint));
        stiffenerStart.TransformBy(new Rotation(Math.PI, Vector3D.AxisX, m_rootPoint));
        stiffenerEnd.TransformBy(new Rotation(Math.PI, Vector3D.AxisX, m_rootPoint));
      }
      //Reset flange direction
      UpdateFlangeDirection(m_flangeOrient);
      UpdateAngles(CurveList[0] as Line);
      SetWebDirection();
      RegenMode = regenType.CompileOnly;
      Regen(0.01);
    }

    /// <summary>
    /// This method updates Web direction
    /// </summary>
    /// <param name="webOrientation">Web orientation</param>
    /// <param name="dAngle">The angle.</param>
    /// <param name="dAttachAngle">The attach angle.</param>
    /// <param name="displayAngle">The display angle.</param>
    internal void UpdateWebDirection(EnumWebDirection webOrientation, ref double dAngle, ref double dAttachAngle, ref double displayAngle)
    {
      // The profile is rebuilt from scratch instead of being rotated in place. The resulting
      // angles are passed back through the ref parameters so the caller can show them.
      CreateSubStiffenersForPMA();
      m_webOrient = webOrientation;
      CurveList.Clear();
      CreateStiffener();
      dAngle = Angle;
      dAttachAngle = AttachedPlateAngle;
      displayAngle = SignedAttachedPlateAngle;
    }

    /// <summary>
    /// This method updates the orientation of stiffeners
    /// </summary>
    /// <param name="attachedPlateAngle">Attached plate angle</param>
    internal double UpdateAngle(double attachedPlateAngle)
    {
      // If the angle equals the current one, nothing moves and the current web angle is returned.
      if (attachedPlateAngle == SignedAttachedPlateAngle) return Angle;
      // The rotation is only the difference from the current signed angle, converted to radians.
      // For example, going from 90 to 120 rotates by 30° = 0.5236 rad.
      double webAdjustment = (attachedPlateAngle - SignedAttachedPlateAngle) * DegreesToRadian;
      SignedAttachedPlateAngle = attachedPlateAngle;
      //Adjust web direciton based on the absolute value of attached plate angle
      var attachedStart = CurveList[0].EndPoint;
      var attachedEnd = CurveList[1].EndPoint;
      var flangeEnd = CurveList[2].EndPoint;
      // All three end points are rotated about the X axis through the root point, so the web and
      // flange turn together as one rigid profile.
      attachedStart.TransformBy(new Rotation(webAdjustment, Vector3D.AxisX, m_rootPoint));
      flangeEnd.TransformBy(new Rotation(webAdjustment, Vector3D.AxisX, m_rootPoint));
      attachedEnd.TransformBy(new Rotation(webAdjustment, Vector3D.AxisX, m_rootPoint));
      var attachedPlate = CurveList[0] as Line;

      //Update angles if the attached plate line exists
      if (attachedPlate != null)
      {
        UpdateAngles(attachedPlate);
      }
      SetWebDirection();
      Regen(0.01);
      return Angle;
    }

    #region  CreateStiffener

    /// <summary>
    /// This method sets the web direction
    /// </summary>
    protected void SetWebDirection()
    {
      // Reads the current web angle in the YZ plane. Each branch rotates by (target - angle),
      // which places the web at the absolute target angle whatever its current angle is.
      var attachedPlate = CurveList[0];
      double angle = GeometryHelper.GetAngle(attachedPlate.StartPoint.Y, attachedPlate.StartPoint.Z, attachedPlate.EndPoint.Y, attachedPlate.EndPoint.Z);
      double difference = 0d;
      if (m_webOrient == EnumWebDirection.Down)
      {
        // Rounding to 4 decimals treats tiny numeric noise in the tangent as exactly zero. When
        // the Z component is zero, the Y component decides the target instead.
        if (Math.Round(m_tangentVector.Z, 4) > 0)
          difference = 0;
        else if (Math.Round(m_tangentVector.Z, 4) == 0)
          difference = m_tangentVector.Y >= 0 ? 0 : Math.PI;
        else
          difference = Math.PI;
        // The Forward orientation sits a half-turn away from Reverse, so its target is mirrored as
        // π - difference.
        if (m_stiffOrient == OrientationType.Forward)
          difference = Math.PI - difference;
        CurveList.ForEach(p =>
        {
          // Only indexes 0 to 2 (web, web-to-flange line and flange) are rotated. Sub-stiffeners
          // stored after them in CurveList are not moved here.
          if (CurveList.IndexOf(p) < 3) p.EndPoint.TransformBy(new Rotation(difference - angle, Vector3D.AxisX, m_rootPoint));
        });
      }
      else if (m_webOrient == EnumWebDirection.Horizontal)
      {
        // The Horizontal targets are 90° or 270°, chosen from the sign of the tangent's Y
        // component. When Y is zero, the Z component decides.
        if (Math.Round(m_tangentVector.Y, 4) > 0)
          difference = 3 * Math.PI / 2;
        else if (Math.Round(m_tangentVector.Y, 4) == 0)
          difference = m_tangentVector.Z >= 0 ? 3 * Math.PI / 2 : Math.PI / 2;
        else
          difference = Math.PI / 2;
        if (m_stiffOrient == OrientationType.Forward)
          difference = Math.PI + difference;
        CurveList.ForEach(p =>
        {
          if (CurveList.IndexOf(p) < 3) p.EndPoint.TransformBy(new Rotation(difference - angle, Vector3D.AxisX, m_rootPoint));
        });
      }
      // With EnumWebDirection.Up, neither branch runs and the web is left as built. The angles are
      // refreshed in every case.
      UpdateAngles(CurveList[0] as Line);
      RegenMode = regenType.CompileOnly;
      Regen(0.01);
    }

    /// <summary>
    /// This method returns stiffeners position length along the plate
    /// </summary>
    protected double GetStiffnerPositionLength()
    {
      double length = 0.0;
      ICurve subCurve;
      // When the root point is the curve start, the length is 0 and no sub curve is requested.
      if (m_geometry.StartPoint != m_rootPoint)
      {
        m_geometry.SubCurve(m_geometry.StartPoint, m_rootPoint, out subCurve);
        length = subCurve.Length();
      }
      else
      {
        length = 0.0;
      }
      subCurve = null;
      return length;
    }

    /// <summary>
    /// This method sets the orientation of stiffeners
    /// </summary>
    /// <returns>Orientation returned</returns>
    protected Transformation SetStiffenerOrientation()
    {
      Transformation transformation = new Transformation();
      // Forward turns the tangent line 90° about the X axis through the root point, and Reverse
      // turns it 270°. This puts the web at right angles to the plate, on opposite sides for the
      // two orientations.
      if (m_stiffOrient == OrientationType.Forward)
        transformation.Rotation(Math.PI / 2, Vector3D.AxisX, m_rootPoint);
      else
        transformation.Rotation(3 * (Math.PI / 2), Vector3D.AxisX, m_rootPoint);
      return transformation;
    }

    /// <summary>
    /// This method sets the orientation of flanges
    /// </summary>
    /// <param name="attachement">The attachement.</param>
    /// <returns>flange orientation, arrows</returns>
    //Method to re-position flange based on the web direction
    protected Transformation SetFlangeOrientation(Point3D attachement)
    {
      Transformation transformation = new Transformation();
      // AlfaAngle is in degrees. For example, a Channel with a 10° flange angle gives 0.1745 rad
      // here.
      double myAttachedPlateAngle = AlfaAngle / 180.0 * Math.PI;
      // With no flange angle, Port turns the flange a half-turn about the attachment point and
      // Starboard leaves it unrotated, so the two sides are mirror images.
      if (m_flangeOrient == EnumFlangeDirection.Port)
      {
        if (myAttachedPlateAngle != 0)
        {
          // A non-zero flange angle is added on the Port side and subtracted on the Starboard
          // side, so a sloped flange opens symmetrically on either side.
          if (m_stiffOrient == OrientationType.Forward)
            transformation.Rotation(Math.PI + (Math.PI / 2 + myAttachedPlateAngle),
                Vector3D.AxisX, attachement);
          else
            transformation.Rotation(2 * Math.PI + myAttachedPlateAngle, Vector3D.AxisX, attachement);
        }
        else transformation.Rotation(Math.PI, Vector3D.AxisX, attachement);
      }
      else
      {
        if (myAttachedPlateAngle != 0)
        {
          if (m_stiffOrient == OrientationType.Forward)
            transformation.Rotation(Math.PI + (Math.PI / 2 - myAttachedPlateAngle),
                Vector3D.AxisX, attachement);
          else
            transformation.Rotation(Math.PI - myAttachedPlateAngle,
                Vector3D.AxisX, attachement);
        }
        else transformation.Rotation(0, Vector3D.AxisX, attachement);
      }
      return transformation;
    }

    /// <summary>
    /// This method adds a web along the stiffener axis
    /// </summary>
    protected void AddWeb()
    {
      var prevailer = new Point3D();
      // The web starts as a copy of the tangent from the root point. It is then rotated off the
      // plate and scaled from the root, so its length is the tangent length times WebScaleFactor.
      prevailer = m_rootPoint + m_tangentVector;
      Line web = new Line(m_rootPoint, prevailer);
      web.TransformBy(SetStiffenerOrientation());
      web.Scale(m_rootPoint, WebScaleFactor);
      CurveList.Add(web);
      prevailer = null;
      web = null;
    }

    /// <summary>
    /// This method updates stiffener web angle and attached plate angle
    /// </summary>
    /// <param name="_web">Web.</param>
    private void UpdateAngles(Line _web)
    {
      if (_web == null) return;
      // Angle is the web's direction in the YZ plane, in degrees. AttachedPlateAngle is the
      // unsigned angle between the host tangent and the web.
      Angle = GeometryHelper.GetAngle(_web.StartPoint.Y, _web.StartPoint.Z, _web.EndPoint.Y, _web.EndPoint.Z) * 180 / Math.PI;
      AttachedPlateAngle = Vector3D.AngleBetween(m_tangentVector, _web.StartTangent) * 180 / Math.PI;
      SignedAttachedPlateAngle = GetSignedAngle(m_tangentVector, _web.StartTangent);
      // Normalises the signed angle to the range 0 up to 360. For example, -30 becomes 330.
      SignedAttachedPlateAngle = (SignedAttachedPlateAngle + 360d) % 360d;
    }

    /// <summary>
    /// This method returns Signed angle between two vectors.
    /// </summary>
    /// <param name="vecA">vector A.</param>
    /// <param name="vecB">vector B.</param>
    /// <returns>Signed angle returned</returns>
    private double GetSignedAngle(Vector3D vecA, Vector3D vecB)
    {
      // Both vectors are projected onto the YZ plane, which is the plane all the profile rotations
      // happen in.
      var first = Get2dVector(vecA);
      var second = Get2dVector(vecB);
      if (first != null && second != null)
      {
        // Returns degrees, with the sign following the turn from vecA to vecB.
        return Vector2D.SignedAngleBetween(first, second) * RadianToDegrees;
      }
      return 0;
    }

    /// <summary>
    /// This method Gets the 2dVector
    /// </summary>
    /// <param name="vector">vector.</param>
    /// <param name="plane">Plane.</param>
    /// <returns>The vector2D</returns>
    private Vector2D Get2dVector(Vector3D vector, Plane plane = null)
    {
      if (vector == null)
        return null;
      // YZ is the default plane. If a plane other than XY, YZ or ZX is passed, null is returned
      // and GetSignedAngle gives 0.
      if (plane == null)
        plane = Plane.YZ;
      if (plane == Plane.XY)
      {
        return new Vector2D(vector.X, vector.Y);
      }
      else
      {
        if (plane == Plane.YZ)
        {
          return new Vector2D(vector.Y, vector.Z);
        }
        else if (plane == Plane.ZX)
          return new Vector2D(vector.X, vector.Z);
      }
      return null;
    }

    /// <summary>
    /// This method adds flange to stiffeners
    /// </summary>
    protected void AddFlange()
    {
      Point3D startflange;
      Point3D endflange;
      // The flange is placed at the web tip by default.
      Point3D lineStart = new Point3D(CurveList[0].EndPoint.ToArray());
      Line flange = null;
      Line webToFlange = null;
      // FlangeFactor sets how much of the flange lies behind the web. It starts at (1 - f) along
      // the tangent and ends at -f. For example, f = 0.5 for a Flat profile centres the flange on
      // the web. For a HalfRound with width 50 and thickness 10, f = 0.8.
      if (WebFactor == 0)
      {
        startflange = (Point3D)((1 - FlangeFactor) * m_tangentVector) + lineStart;
        endflange = (Point3D)((-FlangeFactor * m_tangentVector)) + lineStart;
      }
      else
      {
        double webLineParam;
        var distanceFromEnd = CurveList[0].Length();
        // WebFactor is a percentage measured back from the web tip. For example, a TBar with
        // thickness 12 on a 300 web gives 4%, so the flange sits 288 along the web, that is 12
        // below the tip.
        CurveList[0].GetParamFromLength(distanceFromEnd - (distanceFromEnd * WebFactor / 100), out webLineParam);
        lineStart = CurveList[0].PointAt(webLineParam);
        startflange = (Point3D)((1 - FlangeFactor) * m_tangentVector) + lineStart;
        endflange = (Point3D)((-FlangeFactor * m_tangentVector)) + lineStart;
      }
      flange = new Line(endflange, startflange);
      flange.TransformBy(SetFlangeOrientation(lineStart));
      // The flange is scaled about its own attachment point, so FlangeScaleFactor sets the flange
      // width without moving where it joins the web.
      flange.Scale(lineStart, FlangeScaleFactor);
      webToFlange = new Line(CurveList[0].EndPoint, endflange);
      // Adjust triangular bracket to be at 30 degrees
      if (m_stiffenerProfileInfoModel != null)
      {
        if (m_stiffenerProfileInfoModel.ProfileType.Value == StiffenerProfileType.Triangular)
        {
          lineStart = CurveList[0].EndPoint;
          // For a Triangular profile, the slanted line meets the web FlangeScaleFactor × tan 30°
          // below the tip. For example, a flange width of 100 gives 57.7.
          double incr1 = CurveList[0].Length() - FlangeScaleFactor * Math.Tan(30 * Math.PI / 180.0);
          double incr1Param;
          CurveList[0].GetParamFromLength(incr1, out incr1Param);
          Point3D incrPoint = CurveList[0].PointAt(incr1Param);
          flange = new Line(lineStart, startflange);
          webToFlange = new Line(flange.EndPoint, incrPoint);
          // The two lines are swapped so the line added at index 2 is still the one treated as the
          // flange by the later rotations.
          var templine = flange;
          flange = webToFlange;
          webToFlange = templine;
        }
      }
      // The order of these two Add calls fixes indexes 1 and 2, which UpdateFlangeDirection,
      // UpdateStiffenerDirection and UpdateAngle rely on.
      CurveList.Add(webToFlange);
      CurveList.Add(flange);
      startflange = null;
      flange = null;
    }

    /// <summary>
    /// This method creates the actual stiffener
    /// </summary>
    protected void CreateStiffener()
    {
      // The order matters. The tangent is needed for the web, the web must exist at index 0 before
      // the flange is placed against it, and the web direction is applied last to all three lines.
      GetTangent();
      AddWeb();
      AddFlange();
      SetWebDirection();
    }

    #endregion

    #region  Pma Stiffeneres

    /// <summary>
    /// This method creates substiffeners for  specified pma profiles from  database
    /// </summary>
    private void CreateSubStiffenersForPMA()
    {
      if (m_isPMA)
      {
        // Sub-stiffeners left from an earlier build are removed before new ones are added, so they
        // are not duplicated.
        CurveList.RemoveAll(p => p.GetType() == typeof(LongStiffener));

        if (m_pmaStiffeners != null && m_pmaStiffeners.Count > 0)
        {
          foreach (var stiff in m_pmaStiffeners)
          {
            var _substiffener = stiff;
            Point3D rootPoint = new Point3D();
            double param;

            // Height is turned into a percentage of the web height and then back into a length
            // along this stiffener's web. For example, a height of 150 on a 300 web gives 50%,
            // which is the web midpoint.
            double positionRef = _substiffener.Distance.Value;
            var totalAttachedPlateLength = CurveList[0].Length();
            positionRef = positionRef / WebScaleFactor * 100;
            CurveList[0].GetParamFromLength(totalAttachedPlateLength * positionRef / 100, out param);
            rootPoint = CurveList[0].PointAt(param);

            var tangent = CurveList[0].TangentAt(param);

            var stiffenerOrientation = OrientationType.Forward;
            // A Parallel sub-profile is built with the Reverse orientation. All others are built
            // Forward.
            if (_substiffener.Orientation.Value == EnumOrientation.Parallel) stiffenerOrientation = OrientationType.Reverse;


            // This stiffener is passed as the host curve, so GetTangent measures the
            // sub-stiffener's position along this profile.
            LongStiffener subStiff = new LongStiffener(m_selectedStiffenerId, m_selectedGeometry, m_selectedStiffenerGroupId, rootPoint, this, stiffenerOrientation, EnumFlangeDirection.Port, EnumWebDirection.Up, true);
            subStiff.StiffenerProfileInfoModel = Csrs.Common.UnityInitializer.Resolver.Resolve<Root>("Root").ProjectLibrary.StiffenersList.FirstOrDefault(p => p.Description.Value == _substiffener.Description.Value);
            subStiff.UpdateProfileInfo(subStiff.StiffenerProfileInfoModel);
            // A sub-stiffener's profile is looked up by profile name. If no match is found, null
            // is passed to UpdateProfileInfo.
            subStiff.m_isSubPMA = true;
            m_subStiffeners.Add(subStiff);
            CurveList.Add(subStiff);
          }
        }
      }
    }

    #endregion

    #region Set Attributes of Web and Flange

    /// <summary>
    /// This method sets the attributes of web and flange of stiffeners
    /// </summary>
    protected void SetWebAndFlangeParameter()
    {
      // Each case sets the sizes that AddWeb and AddFlange read. Every non-PMA case clears the PMA
      // list so no sub-stiffeners are rebuilt.
      switch (m_stiffenerProfileInfoModel.ProfileType.Value)
      {
        case StiffenerProfileType.MarTerior:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          // The flange width is set equal to the web height for this profile type.
          FlangeScaleFactor = WebScaleFactor;
          FlangeFactor = 0;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.MarLine:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = 0;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.Flat:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = 0.5;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.HalfRound:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = (FlangeScaleFactor - Convert.ToDouble(m_stiffenerProfileInfoModel.TW)) / FlangeScaleFactor;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.Angle:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          // A zero flange scale leaves the flange with no length.
          FlangeScaleFactor = 0;
          FlangeFactor = 0;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.Triangular:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = 0;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.TBar:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = 0;
          WebFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.TW) / WebScaleFactor * 100;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.Channel:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = (FlangeScaleFactor - Convert.ToDouble(m_stiffenerProfileInfoModel.TW)) / FlangeScaleFactor;
          WebFactor = 0;
          AlfaAngle = Convert.ToDouble(m_stiffenerProfileInfoModel.Alpha);
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.Bulb:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = 0;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.Bracket:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = 0;
          WebFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.TW) / WebScaleFactor * 100;
          // The flange angle is offset by 180°, which turns the sloped flange to the opposite side
          // of the attachment point.
          AlfaAngle = 180 + Convert.ToDouble(m_stiffenerProfileInfoModel.Alpha);
          m_pmaStiffeners.Clear();
          SetIsPMA(false);
          m_isPMA = false;
          break;

        case StiffenerProfileType.PMA:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = (FlangeScaleFactor - Convert.ToDouble(m_stiffenerProfileInfoModel.TW)) / FlangeScaleFactor;
          WebFactor = 0;
          AlfaAngle = 0;
          m_pMAModel = (PMA)m_stiffenerProfileInfoModel;
          m_pmaStiffeners.Clear();
          SetIsPMA(true);
          // Entries with no height or named "No Stiffener" are left out, so only sub-profiles that
          // can be placed on the web remain.
          m_pmaStiffeners = m_pMAModel.PMACollection.Where(p => p.Distance.Value > 0 && p.Description.Value != "No Stiffener").ToList();
          m_isPMA = true;
          break;

        default:
          WebScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.DW);
          FlangeScaleFactor = Convert.ToDouble(m_stiffenerProfileInfoModel.BF);
          FlangeFactor = 0;
          WebFactor = 0;
          AlfaAngle = 0;
          SetIsPMA(false);
          m_pmaStiffeners.Clear();
          m_isPMA = false;
          break;
      }
    }

    #endregion

    /// <summary>
    /// This method Update profile information of stiffeners
    /// </summary>
    internal Point3D UpdateProfileInfo(StiffenersModel _prfModel)
    {
      // Added following condition to exit if there is no change to the profile.
      if (m_stiffenerProfileInfoModel == _prfModel) return CurveList.Count > 0 ? CurveList[0].EndPoint : Point3D.Origin;
      // Runs before the new profile is assigned, so it works on the PMA state from the previous
      // profile.
      CreateSubStiffenersForPMA();
      m_stiffenerProfileInfoModel = _prfModel;
      SetWebAndFlangeParameter();
      CurveList.Clear();
      CreateStiffener();
      // Returns the web tip, the same point that the no-change early return gives.
      return CurveList[0].EndPoint;
    }
  }
}
