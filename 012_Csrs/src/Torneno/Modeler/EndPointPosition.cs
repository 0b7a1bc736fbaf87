/*
 * A modeler curve entity that marks an end point position on a section geometry, lying between a
 * start and an end location. When its identifier is positive it also draws a seam symbol at the
 * curve's end. Draw takes the curve's end point and its tangent there and hands them to
 * DrawEppStrakeBoundary. That method asks CalcStrakeEnd for the symbol's leg tips. CalcStrakeEnd
 * picks a rotation from the identifier and the originating geometry's net ventral angle, and sizes
 * the legs from the section length. Serialization writes and reads back the geometry id and the
 * start and end locations, alongside the base curve data.
 */
using System;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using System.Runtime.Serialization;
using System.Drawing;
using System.Windows;
using System.Linq.Expressions;



namespace Csrs.Modeler
{
    partial class EndPointPosition : CompositeCurve
    {
        private int m_eppID;
        private Point3D m_startLocaion;
        private Point3D m_endLocation;
        private double m_eppbreadth;
        private string m_eppLabel;
        /// <summary>
        /// Zero or less means Draw adds no seam symbol; values above 10 pick the ventral
        /// orientation in CalcStrakeEnd, which the net ventral angle can still override.
        /// </summary>
        private int m_identifier;
        private int m_geoId;
        private Point3D m_arcStartPoint;
        private bool m_isLCBEPP;

        /// <summary>
        /// All fields are assigned before Regen(0.01) runs last; the position id is kept both in
        /// m_eppID and in EntityData.
        /// </summary>
        public EndPointPosition(int geomId, Point3D _startLocation, Point3D _endLocation, int _eppID,double _breadth, string _epplabel, int identifier = 0,bool islcb = false) :
            base()
        {
            m_geoId = geomId;
            this.StartLocation = _startLocation;
            this.EndLocation = _endLocation;
            this.EntityData = _eppID;
            m_eppID = _eppID;
            m_eppbreadth = _breadth;
            m_eppLabel = _epplabel;
            m_identifier = identifier;
            IsLCBEPP = islcb;
            this.Regen(0.01);
        }

        /// <summary>
        /// Only geometry id, start and end location are read here, so the identifier stays 0 and
        /// Draw adds no seam symbol for a deserialized instance.
        /// </summary>
        public EndPointPosition(SerializationInfo oInfo, StreamingContext oContext)
            : base(oInfo, oContext)
        {
            this.GeomID = (int)oInfo.GetValue("SelectedGeometry", typeof(int));
            this.StartLocation = (Point3D)oInfo.GetValue("StartLocation", typeof(Point3D));
            this.EndLocation = (Point3D)oInfo.GetValue("EndLocation", typeof(Point3D));
        }

        public int EppID
        {
            get
            {
                return m_eppID;
            }
            set
            {
                m_eppID = value;
            }
        }
        internal Point3D StartLocation
        {
            get
            {
                return m_startLocaion;
            }
            set
            {
                m_startLocaion = value;
            }
        }
        public double Eppbreadth
        {
            get { return m_eppbreadth ; }
            set { m_eppbreadth = value; }
        }
        public string EppLabel
        {
            get { return m_eppLabel; }
            set { m_eppLabel = value; }
        }
        internal int GeomID
        {
            get { return m_geoId; }
            set { m_geoId = value; }
        }
        internal Point3D EndLocation
        {
            get
            {
                return m_endLocation;
            }
            set
            {
                m_endLocation = value;
            }
        }
        public Point3D ArcStartPoint
        {
            get { return m_arcStartPoint; }
            set { m_arcStartPoint = value; }
        }

        public bool IsLCBEPP
        {
            get { return m_isLCBEPP; }
            set { m_isLCBEPP = value; }
        }

        internal bool SeamSymbolVisible { get; set; }
        internal int Identifier
        {
            get { return m_identifier; }
            set { m_identifier = value; }
        }

        protected override void Draw(float screenToWorld, float patternLen, Dictionary<char, CharData> charDefs)
        {
            base.Draw(screenToWorld, patternLen, charDefs);

            //draw the seam symbol
            if (m_identifier > 0)
            {
                // GetParamFromLength with the full Length() yields the parameter at the curve's
                // end, so the tangent passed on is the one at EndPoint.
                double param = 0;
                GetParamFromLength(Length(), out param);

                //draw the seam symbol
                DrawEppStrakeBoundary(Length(), EndPoint, TangentAt(param));
                Color = Color;
                // Switches to layer colouring after the symbol is drawn, so it governs later draws
                // of this entity.
                ColorMethod = colorMethodType.byLayer;
            }
        }

        /// <summary>
        /// Builds two lines from pt1, one towards pt1 - v1 and one towards pt1 + v1, rotates both
        /// about the X axis through pt1, scales them and returns their ends; the parameter l is not
        /// read.
        /// </summary>
        private void CalcStrakeEnd(out Point3D leg1, out Point3D leg2, double l, Point3D pt1, Vector3D v1)
        {
            Point3D lineEnd1 = new Point3D(), lineEnd2 = new Point3D(), ptOrigin = new Point3D();
            Line l1 = null, l2 = null;

            ptOrigin = pt1;
            double? dNetVentralAngle = null;

            // The null-conditional call leaves dNetVentralAngle null when there is no section
            // geometry, so the identifier-based angle stands.
            ModelGeometry originatingGeometry = SectionGeometry.GetSectionGeometry()?.GetGeometry(this.GeomID);

            if (originatingGeometry != null)
            {
                dNetVentralAngle = originatingGeometry.GetNetVentralAngle();
            }

            double angle = 0;

            // Identifiers 11 to 20 give 3π/2 (ventral), all others π/2 (dorsal), before the net
            // ventral angle is consulted.
            if (m_identifier > 10) //if symbol 11-20 use ventral symbol
            {
                angle = (3 * Math.PI) / 2;
            }
            else //use dorsal symbol
            {
                angle = Math.PI / 2;
            }
            // A known net ventral angle overrides the choice: 0 or 180 gives 3π/2, strictly
            // between 0 and 180 gives π/2 (e.g. 90), strictly between 180 and 360 gives 3π/2; null
            // or values outside these ranges, such as 360 or negatives, keep the earlier angle
            // because lifted comparisons with null are false.
            if (dNetVentralAngle.HasValue && (dNetVentralAngle == 0 || dNetVentralAngle == 180))
            {
                angle = (3 * Math.PI) / 2; //3pi/2
            }
            else if (dNetVentralAngle > 0 && dNetVentralAngle < 180)
            {
                angle = Math.PI / 2; //pi/2
            }
            else if (dNetVentralAngle > 180 && dNetVentralAngle < 360)
            {
                angle = (3 * Math.PI) / 2; //3pi/2
            }

            lineEnd1 = ptOrigin - v1;
            lineEnd2 = ptOrigin + v1;

            l1 = new Line(ptOrigin, lineEnd1);
            l2 = new Line(ptOrigin, lineEnd2);
            Transformation t = new Transformation();
            // Rotating about an axis through pt1 keeps ptOrigin fixed; l2 turns by π - angle, so
            // for π/2 both lines turn by π/2, and for 3π/2 l2 turns by -π/2.
            t.Rotation(angle, Vector3D.AxisX, pt1);
            l1.TransformBy(t);
            Transformation t1 = new Transformation();
            t1.Rotation(-angle + Math.PI, Vector3D.AxisX, pt1);

            l2.TransformBy(t1);



            if (l1 != null && l2 != null)
            {
                // Scaling about ptOrigin multiplies each line's length, |v1|, by the section
                // length over 50; a section length of 1000 gives legs 20 times |v1| long.
                l1.Scale(ptOrigin, SectionGeometry.GetLength() / 50);
                l2.Scale(ptOrigin, SectionGeometry.GetLength() / 50);
            }
            leg1 = l1.EndPoint;
            // l2 starts at ptOrigin, which rotation and scaling about pt1 leave in place, so leg2
            // equals pt1 and the segment runs from pt1 to l1's rotated tip.
            leg2 = l2.StartPoint;

            lineEnd1 = null;
            ptOrigin = null;
            lineEnd2 = null;
            l1 = null;
            l2 = null;
        }

        /// <summary>
        /// Regeneration is skipped for an empty or zero-length curve, and the passed chordalErr is
        /// replaced by a fixed 0.01.
        /// </summary>
        public override void Regen(double chordalErr, IntPtr hDC, System.Drawing.Font font, Dictionary<char, CharData> charDefs, Dictionary<string, Block> blocks, LayerList layers)
        {
            if (CurveList.Count > 0 && Length() > 0)
            {
                base.Regen(0.01, hDC, font, charDefs, blocks, layers);
            }
        }

        internal void DrawEppStrakeBoundary(double l, Point3D pt, Vector3D v1)
        {
            if (SectionGeometry.IsHideSeamActive && ((SectionGeometry.GetSectionGeometry() as SectionGeometry).m_viewPort.GetSelectionMode()) != SelectionModeType.InputValidationMode)
            {//if preamble input mode is active, only EPPs strake boundary are drawn onto the screen
                OpenGL.gl.ClearColor(0, 0, 0, 0);
                return;
            }
            // Saves the current GL colour so the restore at the end leaves following entities
            // unaffected by the black and entity colours set here.
            double[] colorVal = OpenGL.gl.GetDoublev(OpenGL.gl.GL_CURRENT_COLOR, 4);

            Point3D eppStrakePoint1, eppStrakePoint2;
            CalcStrakeEnd(out eppStrakePoint1, out eppStrakePoint2, l, pt, v1);

            List<Point3D> leftLines = null, rightLines = null;
            Point3D centerLeg1 = null, centerLeg2 = null, leftLeg1 = null, leftLeg2 = null, rightLeg1 = null, rightLeg2 = null;
            //draw the seam symbol on the screen
            if (eppStrakePoint1 != null && eppStrakePoint2 != null)
            {
                // Depth testing is off while the symbol is drawn so it shows over surfaces, and is
                // switched back on after the lines.
                OpenGL.gl.Disable(OpenGL.gl.GL_DEPTH_TEST);
                OpenGL.gl.Color3d(0, 0, 0);
                OpenGL.gl.Begin(OpenGL.gl.GL_LINES);
                eppStrakePoint2.DrawGL();
                eppStrakePoint1.DrawGL();
                OpenGL.gl.End();
                if (leftLines != null && leftLines.Count > 0)
                {
                    OpenGL.gl.Begin(OpenGL.gl.GL_LINES);
                    for (int i = 1; i < leftLines.Count; i += 1)
                    {
                        leftLines[i - 1].DrawGL();
                        leftLines[i].DrawGL();
                    }
                    OpenGL.gl.End();
                }
                OpenGL.gl.Enable(OpenGL.gl.GL_DEPTH_TEST);
                var selColor = this.Color;
                // Converts the entity's 0–255 colour channels to GL's 0–1 range, e.g. R 255
                // becomes 1.0 and 128 about 0.502.
                OpenGL.gl.Color3d(selColor.R / 255.0, selColor.G / 255.0, selColor.B / 255.0);

            }
            //restore back the color
            OpenGL.gl.Color4d(colorVal[0], colorVal[1], colorVal[2], colorVal[3]);
        }
        /// <summary>
        /// Starboard counterpart of DrawEppStrakeBoundary: it computes the same leg tips, mirrors
        /// them and draws them in light grey when starboard visibility is on.
        /// </summary>
        internal void DrawEppStrakeBoundarySBSide(double l, Point3D pt, Vector3D v1)
        {
            // Returns before any GL state is read or changed when the position carries no seam
            // identifier.
            if (m_identifier <= 0) return;

            if (SectionGeometry.IsHideSeamActive && ((SectionGeometry.GetSectionGeometry() as SectionGeometry).m_viewPort.GetSelectionMode()) != SelectionModeType.InputValidationMode)
            {//if preamble input mode is active, only EPPs strake boundary are drawn onto the screen
                OpenGL.gl.ClearColor(0, 0, 0, 0);
                return;
            }


            Point3D eppStrakePoint1, eppStrakePoint2;
            CalcStrakeEnd(out eppStrakePoint1, out eppStrakePoint2, l, pt, v1);

            List<Point3D> leftLines = null, rightLines = null;
            Point3D centerLeg1 = null, centerLeg2 = null, leftLeg1 = null, leftLeg2 = null, rightLeg1 = null, rightLeg2 = null;

            // Negating Y mirrors the tip across the XZ plane, and X is set to 0 so the mirrored
            // leg lies in the YZ plane.
            Point3D eppStrake1yInverted = new Point3D(0, -eppStrakePoint1.Y, eppStrakePoint1.Z);
            Point3D eppStrake2yInverted = new Point3D(0, -eppStrakePoint2.Y, eppStrakePoint2.Z);



            double[] colorVal = OpenGL.gl.GetDoublev(OpenGL.gl.GL_CURRENT_COLOR, 4);
            OpenGL.gl.Color3f(0.8f, 0.8f, 0.8f);
            if (Modeler2DView.StBDVisibility && rightLines != null && leftLines != null)
            {
                if (eppStrake1yInverted != null && eppStrake2yInverted != null)
                {
                    OpenGL.gl.Disable(OpenGL.gl.GL_DEPTH_TEST);
                    OpenGL.gl.Begin(OpenGL.gl.GL_LINES);
                    eppStrake1yInverted.DrawGL();
                    eppStrake2yInverted.DrawGL();
                    OpenGL.gl.End();
                    if (rightLines.Count > 0)
                    {
                        OpenGL.gl.Begin(OpenGL.gl.GL_LINES);
                        for (int i = 1; i < rightLines.Count; i += 1)
                        {
                            rightLines[i - 1].DrawGL();
                            rightLines[i].DrawGL();
                        }
                        OpenGL.gl.End();
                    }
                    OpenGL.gl.Enable(OpenGL.gl.GL_DEPTH_TEST);
                }
                OpenGL.gl.Color3f(0f, 0f, 0f);
            }
            //restore back the color
            OpenGL.gl.Color4d(colorVal[0], colorVal[1], colorVal[2], colorVal[3]);
        }

        /// <summary>
        /// The keys must match the names the deserialization constructor reads; base curve data is
        /// written after them.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            info.AddValue("SelectedGeometry", GeomID);
            info.AddValue("StartLocation", StartLocation);
            info.AddValue("EndLocation", EndLocation);
            base.GetObjectData(info, ctxt);
        }

        // Members the modeler reads.
        /// <summary>The strake the position lies on, where its boundary path starts, its frame reference and a pillar's foot (written back to the data model).</summary>
        internal int strakeIndex { get; set; }
        internal int boundaryPathIndexStart { get; set; }
        /// <summary>
        /// Defaults to an empty string, so readers get a non-null value until it is set.
        /// </summary>
        internal string FrameRefName { get; set; } = string.Empty;
        internal Point3D PillarPos { get; set; }
    }
}
