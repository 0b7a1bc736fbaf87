using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using OpenGL;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace Csrs.Modeler
{
    /// <summary>
    /// Class for a long strake
    /// </summary>
    internal partial class LongStrake : CompositeCurve
    {
        [JsonIgnore] 
        private List<StrakeNode> m_strkPoints;

        bool m_hasError;

        #region user defined property

        /// <summary>
        /// Long Strake / UserCurve GeometryID
        /// </summary>
        internal int GeometryId { get; set; }

        /// <summary>
        /// GIbim G-Grillage Data Input
        /// StrakeId corresponding to data_input.csv
        /// Geometry Id of IGES
        /// Used to Add Curve from IGES
        /// </summary>
        internal int StrakeId { get; set; }

        /// <summary>
        /// Defines whether the longstrake 
        /// is added by direct Drawing
        /// or IGES input method
        /// </summary>
        internal EnumInputMethod InputMethod { get; set; }

        /// <summary>
        /// used to specify strake type, based on stiffener Type
        /// </summary>
        internal StrakeTypes? StrakeType { get; set; }

        /// <summary>
        /// Start Point of the long strake
        /// </summary>
        [JsonIgnore]
        internal Point3D StartPt
        {
            get
            {
                return StartPoint;
            }
            set
            {
                StartPoint = value;
            }
        }

        /// <summary>
        /// End point of the long strake
        /// </summary>
        [JsonIgnore]
        internal Point3D EndPt
        {
            get
            {
                return EndPoint;
            }
            set
            {
                EndPoint = value;
            }
        }

        /// <summary>
        /// Width of the strake
        /// </summary>
        [JsonIgnore]
        internal double Width
        {
            get
            {
                return GirthLength();
            }
        }

        /// <summary>
        /// Stores the EyeShot entry RefrenceId
        /// for replacing Long strake
        /// </summary>
        internal int EyeShotRefernceId { get; set; }

        /// <summary>
        /// List of Points on the Longstrake from a Stiffener CSV / WI file
        /// </summary>
        [JsonIgnore]
        internal List<StrakeNode> StrakePoints
        {
            get { return m_strkPoints; }
            set { m_strkPoints = value; }
        }

        /// <summary>
        /// Specifies whether the strake is a watertight member
        /// </summary>
        internal bool IsWaterTightMember { get; set; }

        /// <summary>
        /// Seam List generated from intersection of longitudinals to longitudinals
        /// </summary>
        internal List<LongStrake> SubStrakes { get; set; }

        /// <summary>
        /// Stores the Region to which longitudinal belongs to
        /// </summary>
        internal StrakeRegions StrakeRegion { get; set; }

        /// <summary>
        /// Bool to specify if the strake is Generated from the Intersection points
        /// Seams etc
        /// </summary>
        internal bool IsGeneratedStrake { get; set; }

        /// <summary>
        /// Checks whether longitudinals have error or not.
        /// if error the line color is changed to Red.
        /// </summary>
        public bool HasError
        {
            get
            {
                return m_hasError;
            }
            set
            {
                m_hasError = value;
                SetError(value);
            }
        }

        /// <summary>
        /// List of StrakeIds of Intersection points of Passthru Strake
        /// </summary>
        internal List<int> AttachedStrakeIds
        {
            get
            {
                return m_attachedStrakeIds;
            }
            set
            {
                m_attachedStrakeIds = value;
            }
        }

        /// <summary>
        /// Stores the seam symbol visibility status.
        /// </summary>
        internal bool SeamSymbolVisible { get; set; }
        #endregion

        private List<int> m_attachedStrakeIds;


        /// <summary>
        /// Initializes a new instance of LongStrake Class
        /// </summary>
        /// <param name="geomId"></param>
        /// <param name="strakeId"></param>
        internal LongStrake(int geomId, int strakeId, EnumInputMethod InputType, StrakeTypes? eStrakeType = StrakeTypes.CLS) : base()
        {
            this.LineTypeMethod = colorMethodType.byEntity;
            this.LineWeightMethod = colorMethodType.byEntity;
            this.ColorMethod = colorMethodType.byEntity;

            GeometryId = geomId;
            StrakeId = strakeId;
            // EntityData carries the strake id so an Eyeshot entity picked in a view can be traced
            // back to its strake.
            this.EntityData = (object)strakeId;
            InputMethod = InputType;
            // A null strake type passed in explicitly still falls back to CLS.
            StrakeType = eStrakeType ?? StrakeTypes.CLS;
            StrakePoints = new List<StrakeNode>();
            SubStrakes = new List<LongStrake>();
            // The strake starts as the first entry of its own seam list, so SubStrakes is never
            // empty after construction.
            SubStrakes.Add(this);
            StrakeRegion = StrakeRegions.Master;
            // Dash pattern for this entity: 100 units drawn, 110 units skipped.
            LineTypePattern = new float[] { 100, -110 };
            m_attachedStrakeIds = new List<int>();
        }

        /// <summary>
        /// The current Selection Mode to be Used.
        /// </summary>
        public static SelectionModeType SelectionMode { get; set; }

        /// <summary>
        /// Method to add passthru point to the current strake member
        /// </summary>
        /// <param name="pt"></param>
        /// <param name="refstrakeid"></param>
        /// <param name="isSpaceModeling"></param>
        internal void AddPassthruPoint(StrakeNode pt, int refstrakeid = 0, bool isSpaceModeling = true)
        {
            // Duplicate nodes are ignored; Contains uses the node's equality, not its reference.
            if (StrakePoints.Contains(pt) == false)
            {
                StrakePoints.Add(pt);
                // Adding a node re-sorts the whole list, and points that lie off the curve or
                // share a parameter are dropped from StrakePoints.
                bool isCurIntersecPt = SortPointsInYAscAndZAsc(isSpaceModeling);
                // An attached strake id is recorded only outside space modeling and only when
                // every node, the new one included, lay on the curve.
                if (!isSpaceModeling && m_attachedStrakeIds != null && m_attachedStrakeIds.Contains(refstrakeid) == false && isCurIntersecPt == true)
                {
                    m_attachedStrakeIds.Add(refstrakeid);
                }
            }
        }

        /// <summary>
        /// Returns the girth length of the current strake
        /// </summary>
        /// <returns></returns>
        internal double GirthLength()
        {
            // Length is rounded to the nearest whole unit, for example 1234.6 becomes 1235.
            return Math.Round(Length());
        }

        /// <summary>
        /// Sorts the StrakeNode algortimically in Y then Z ASC
        /// </summary>
        internal bool SortPointsInYAscAndZAsc(bool isSpaceModeling = true)
        {

            // Keyed by curve parameter, so the sorted keys give the nodes in order along the
            // curve, not by their Y or Z values.
            Dictionary<double, StrakeNode> keyValuePairs = new Dictionary<double, StrakeNode>();
            double param;
            bool onCurvePtFound = true;
            GetNurbsForm();
            StrakeNode pt;
            // Space modeling accepts nodes up to 1 unit off the curve; otherwise the limit is
            // 0.001.
            var tolDis = isSpaceModeling ? 1 : 0.001;
            for (var i = 0; i < StrakePoints.Count(); i++)
            {
                pt = StrakePoints[i];
                GetNurbsForm().ClosestPointTo(pt, out param);
                // A second node that projects to exactly the same parameter is treated as
                // off-curve and dropped, and the method returns false.
                if (!keyValuePairs.ContainsKey(param) && Point3D.Distance(PointAt(param), pt) <= tolDis)
                {
                    keyValuePairs.Add(param, pt);
                }
                else
                {
                    onCurvePtFound = false;
                }

            }
            var singleKeyList = keyValuePairs.Keys.ToList<double>();
            singleKeyList.Sort();
            // The list is rebuilt from the dictionary, so rejected nodes are removed for good.
            StrakePoints.Clear();
            foreach (var key in singleKeyList)
            {
                StrakePoints.Add(keyValuePairs[key]);
            }

            return onCurvePtFound;
        }

        /// <summary>
        /// Overriden Regen of the Entity Strake
        /// </summary>
        /// <param name="chordalErr"></param>
        /// <param name="hDC"></param>
        /// <param name="font"></param>
        /// <param name="charDefs"></param>
        /// <param name="blocks"></param>
        /// <param name="layers"></param>
        public override void Regen(double chordalErr, IntPtr hDC, Font font, Dictionary<char, CharData> charDefs, Dictionary<string, Block> blocks, LayerList layers)
        {
            // Empty or zero-length curves are not regenerated, which keeps Regen from working on
            // degenerate geometry.
            if (CurveList.Count > 0 && Length() > 0)
            {
                // The passed chordal error is replaced by a fixed 0.01 for every strake.
                base.Regen(0.01, hDC, font, charDefs, blocks, layers);
            }
        }

        /// <summary>
        /// Overriden Method of Composite curve to add the Arrowhead to it
        /// </summary>
        /// <param name="screenToWorld"></param>
        /// <param name="patternLen"></param>
        /// <param name="charDefs"></param>
        protected override void Draw(float screenToWorld, float patternLen, Dictionary<char, CharData> charDefs)
        {
            double param = 0;
            Point3D endPt = null;
            try
            {
                // If the end parameter cannot be found, param stays 0 and the seam mark uses the
                // tangent at the curve start with a null end point.
                ClosestPointTo(EndPoint, out param);
                endPt = EndPoint;
            }
            catch (Exception e)
            {
                Csrs.Common.Logger.LogMessage(e.Message);
            }
            finally
            {
                // Seam marks are drawn before the curve itself, and in finally so the curve is
                // still drawn when the lookup above fails.
                if (!IsGeneratedStrake && SeamSymbolVisible)
                {
                    DrawStrakeBoundary(Length(), endPt, TangentAt(param));
                }
                base.Draw(screenToWorld, patternLen, charDefs);
            }

            try
            {
                // The direction arrow is drawn only for generated strakes in the active region and
                // never in input validation mode.
                if (IsGeneratedStrake && StrakeRegion == SectionGeometry.ActiveRegion && SelectionMode != SelectionModeType.InputValidationMode)
                {
                    DrawArrowHead();
                }
            }
            catch (Exception e)
            {
                Csrs.Common.Logger.LogMessage(e.Message);
            }
        }

        /// <summary>
        /// method to draw strake boundary in modeler2d view
        /// </summary>
        /// <param name="l"></param>
        /// <param name="pt"></param>
        /// <param name="v1"></param>
        public void DrawStrakeBoundary(double l, Point3D pt, Vector3D v1)
        {
              // Seam marks are shown unless seam hiding is on, and input validation mode overrides
              // hiding.
              if (!SectionGeometry.IsHideSeamActive
                  || ((SectionGeometry.CurrentLayout) as SectionGeometry).m_viewPort.GetSelectionMode() == SelectionModeType.InputValidationMode)
            {
                    StrakeEnd(out Point3D or1, out Point3D or2, l, pt, v1);
                    List<Point3D> hLineSegmentsLeft = null, hLineSegmentsRight = null; // the seam marks: Seam is not built
                try
                {
                    if (or1 != null && or2 != null)
                    {
                        // Depth test is turned off so the marks are not hidden behind other
                        // geometry, and turned back on after.
                        gl.Disable(gl.GL_DEPTH_TEST);
                        gl.Begin(gl.GL_LINES);
                        or2.DrawGL();
                        or1.DrawGL();
                        gl.End();

                        if (hLineSegmentsLeft != null && hLineSegmentsLeft.Count > 0)
                        {
                            gl.Begin(gl.GL_LINES);
                            // Points are drawn in consecutive pairs, so n points give n minus 1
                            // segments.
                            for (int i = 1; i < hLineSegmentsLeft.Count; i++)
                            {
                                hLineSegmentsLeft[i - 1].DrawGL();
                                hLineSegmentsLeft[i].DrawGL();
                            }
                            gl.End();
                        }
                        gl.Enable(gl.GL_DEPTH_TEST);
                    }
                }
                catch (Exception E)
                {
                    Csrs.Common.Logger.Instance.Log(E.Message, EnumCategory.Modeling, EnumPriority.Critical);
                }
            }
            else
            {
                gl.ClearColor(0.0f, 0.0f, 0.0f, 0.0f);
            }
        }

        public void DrawSeamStarBDSide(double l, Point3D pt, Vector3D v1)
        {
            if (!SectionGeometry.IsHideSeamActive
                    || ((SectionGeometry.CurrentLayout) as SectionGeometry).m_viewPort.GetSelectionMode() == SelectionModeType.InputValidationMode)
            {
                StrakeEnd(out Point3D or1, out Point3D or2, l, pt, v1);

                                // The mirror across the centreline: Y is negated and X is set to
                                // 0.
                                Point3D or1BD = new Point3D(0, -or1.Y, or1.Z);
                                Point3D or2BD = new Point3D(0, -or2.Y, or2.Z);
                List<Point3D> hLineSegmentsLeft = null, hLineSegmentsRight = null; // the seam marks: Seam is not built
                // The current colour is saved and put back at the end so the grey used here does
                // not leak into later drawing.
                double[] storBgColor = OpenGL.gl.GetDoublev(OpenGL.gl.GL_CURRENT_COLOR, 4);
                gl.Color3f(0.8f, 0.8f, 0.8f);
                if (Modeler2DView.StBDVisibility && hLineSegmentsRight != null && hLineSegmentsLeft != null)
                {
                    if (or1BD != null && or2BD != null)
                    {
                        gl.Begin(gl.GL_LINES);
                        // Right-hand segments are drawn only when no left-hand segments exist.
                        if (hLineSegmentsRight.Count > 0 && hLineSegmentsLeft.Count == 0)
                        {
                            or1BD.DrawGL();
                            or2BD.DrawGL();
                            for (int i = 1; i < hLineSegmentsRight.Count; i++)
                            {
                                hLineSegmentsRight[i - 1].DrawGL();
                                hLineSegmentsRight[i].DrawGL();
                            }
                        }
                        gl.End();
                    }
                    gl.Color3f(0, 0, 0);
                }
                gl.Color4d(storBgColor[0], storBgColor[1], storBgColor[2], storBgColor[3]);
            }
            else
            {
                gl.ClearColor(0.0f, 0.0f, 0.0f, 0.0f);
            }
        }

        /// <summary>
        /// Method to create the end of the strakes for all Start and Endpoints
        /// </summary>
        /// <param name="leg1"></param>
        /// <param name="leg2"></param>
        /// <param name="l"></param>
        /// <param name="pt1"></param>
        /// <param name="v1"></param>
        private void StrakeEnd(out Point3D leg1, out Point3D leg2, double l, Point3D pt1, Vector3D v1)
        {
            Point3D a = new Point3D(), b = new Point3D(), c = new Point3D();
            Line l1 = null;
            Line l2 = null;
            c = pt1;
            double? viewAngle = null;
            ModelGeometry geometry = null;
            double angle;

            // Deck, bulkhead and similar types open the mark at 270 degrees and other types at 90
            // degrees, but a known view angle below replaces that choice.
            if (StrakeType == StrakeTypes.Deck || StrakeType == StrakeTypes.LongitudinalBulkhead
                || StrakeType == StrakeTypes.InnerBottom || StrakeType == StrakeTypes.Hopper)
            {
                angle = Math.PI * 1.5;
            }
            else
            {
                angle = Math.PI / 2;
            }

            geometry = SectionGeometry.GetSectionGeometry()?.GetGeometry(GeometryId);
            if (geometry != null)
            {
                viewAngle = geometry.ViewAngle;
            }

            if (viewAngle.HasValue)
            {
                // View angles of 0 and 180 use 270 degrees; angles from 0 to 180 use 90; from 180
                // to 360 use 270; other values keep the type-based angle.
                if (viewAngle == 0 || viewAngle == 180)
                {
                    angle = Math.PI * 1.5;
                }
                else if (viewAngle > 0 && viewAngle < 180)
                {
                    angle = Math.PI / 2;
                }
                else if (viewAngle > 180 && viewAngle < 360)
                {
                    angle = Math.PI * 1.5;
                }
            }

            a = c - v1;
            b = c + v1;
            l1 = new Line(c, a);
            l2 = new Line(c, b);

            Transformation tl1 = new Transformation();
            tl1.Rotation(angle, Vector3D.AxisX, pt1);
            l1.TransformBy(tl1);

            Transformation tl2 = new Transformation();
            // The second leg is rotated by 180 minus the first angle, so the two legs are mirrored
            // about the tangent.
            tl2.Rotation(-angle + Math.PI, Vector3D.AxisX, pt1);
            l2.TransformBy(tl2);

            if (l1 != null && l2 != null)
            {
                // Leg length follows SymbolScale; for example, a SymbolScale of 100 doubles the
                // unit tangent legs.
                l1.Scale(c, SectionGeometry.SymbolScale / 50d);
                l2.Scale(c, SectionGeometry.SymbolScale / 50d);
            }

            // leg1 is the far end of the first line, while leg2 is the start point of the second.
            leg1 = l1.EndPoint;
            leg2 = l2.StartPoint;

            a = null;
            c = null;
            b = null;
            l1 = null;
            l2 = null;
        }

        /// <summary>
        /// Method to generate the Singal Vecticle Line at the specified point
        /// </summary>
        /// <param name="orPt"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        private void VertcalPoint(Point3D orPt, out Point3D p2, out Point3D p3)
        {
            var v1 = new Vector3D(0, 0, 1);
            p2 = orPt - v1;
            p3 = orPt + v1;
        }

        /// <summary>
        /// Method to generate the Horizontal lines at the specfied point
        /// </summary>
        /// <param name="orPt"></param>
        /// <param name="p2"></param>
        /// <param name="p3"></param>
        private void HorizontalPoint(Point3D orPt, out Point3D p2, out Point3D p3)
        {
            var v1 = new Vector3D(0, 1, 0);
            p2 = orPt - v1;
            p3 = orPt + v1;
        }

        /// <summary>
        /// Draw the Arrow at the end
        /// </summary>
        private void DrawArrowHead()
        {
            if (CurveList.Count > 0)
            {
                // The arrow points along the tangent at the curve's full length, which is its end.
                GetParamFromLength(Length(), out double endParam);
                AddHead(out Point3D p1, out Point3D p2, Length(), EndPoint, TangentAt(endParam));

                if ((p1 != null && p2 != null))
                {
                    gl.Disable(gl.GL_DEPTH_TEST);
                    gl.LineWidth(1f);
                    // The current colour is saved before the arrow is drawn in red; it is restored
                    // only when the strake is not selected.
                    double[] dcolor1 = OpenGL.gl.GetDoublev(OpenGL.gl.GL_CURRENT_COLOR, 4);
                    gl.Color3d(1.0f, 0, 0);
                    gl.Begin(gl.GL_LINES);
                    EndPoint.DrawGL();
                    p1.DrawGL();
                    EndPoint.DrawGL();
                    p2.DrawGL();
                    gl.End();
                    // Line width goes back to 2 when selected, matching the selected look.
                    gl.LineWidth(Selected ? 2f : 1f);
                    gl.Enable(gl.GL_DEPTH_TEST);

                    if (!Selected && dcolor1 != null && dcolor1.Count() == 4)
                    {
                        gl.Color4d(dcolor1[0], dcolor1[1], dcolor1[2], dcolor1[3]);
                    }
                }
            }
        }

        /// <summary>
        /// Method to generate the arrow head legs at the specified point
        /// </summary>
        /// <param name="leg1"></param>
        /// <param name="leg2"></param>
        /// <param name="l"></param>
        /// <param name="pt1"></param>
        /// <param name="v1"></param>
        private void AddHead(out Point3D leg1, out Point3D leg2, double l, Point3D pt1, Vector3D v1)
        {
            Point3D a = new Point3D(), b = new Point3D(), c = new Point3D();
            c = pt1;
            a = c - v1;
            b = c + v1;
            Line l1 = new Line(c, a);
            Line l2 = new Line(c, b);

            // Rotate one line 30 degree along x axis
            Transformation tl1 = new Transformation();
            // The 30 and 150 degree turns about X set the two arrow legs 120 degrees apart around
            // the end point.
            tl1.Rotation(Math.PI / 6, Vector3D.AxisX, pt1);
            l1.TransformBy(tl1);

            // rotate other line 150 degree along x axis
            Transformation tl2 = new Transformation();
            tl2.Rotation(Math.PI * (5d / 6), Vector3D.AxisX, pt1);
            l2.TransformBy(tl2);

            // Legs are scaled by a fixed 750, so arrow size does not follow SymbolScale.
            l1.Scale(c, 750d);
            l2.Scale(c, 750d);

            leg1 = l1.EndPoint;
            leg2 = l2.EndPoint;

            a = null;
            c = null;
            b = null;
            l1 = null;
            l2 = null;
        }

        /// <summary>
        /// Changes the Current Longstrake to Red if it is bad line.
        /// </summary>
        /// <param name="value"></param>
        private void SetError(bool value)
        {
            if (value)
            {
                // On error the line style comes from the layer rather than the entity.
                LineTypeMethod = colorMethodType.byLayer;
            }
            else
            {
                LineTypeMethod = colorMethodType.byEntity;
            }
        }
    }
}
