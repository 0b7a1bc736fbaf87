/*
 * Draws and clears report annotations for a cross-section shown in a Modeler2DView: EPP labels,
 * stiffener profile and material texts, and strake dimensions with thickness or material texts.
 * DispalyReportLabel first stores the section geometry in m_section and then dispatches by display
 * mode to the drawing routines. RemoveReportLabel deletes every entity on the layer that a mode
 * draws to, which is "Epp", "ScantlingStiffenerLayer" or "ShearStrake". All geometry lies in the
 * Y-Z plane, so text planes start with a -X normal and are rotated about the X axis to follow each
 * segment. The EPP and strake routines catch exceptions and write them to debug output, so one bad
 * record stops the rest of that batch without reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Csrs.DataModel.Entities;
using Point3D = devDept.Geometry.Point3D;
using TornenoLabel = devDept.Eyeshot.Entities.Text;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Report

{
    partial class ReportView
    {
        /// <summary>
        /// Set on every DispalyReportLabel call and read by DrawtextForStakeReport to find the
        /// stiffeners attached to a strake, so it must be assigned before strake labels are drawn.
        /// </summary>
        public SectionGeometry m_section;
        private Modeler2DView m_modeler2dView;
        /// <summary>
        /// Holds only the most recently created strake dimension and is overwritten for each
        /// strake.
        /// </summary>
        private LinearDim m_strakelinearDim;
        /// <summary>
        /// Holds only the most recently placed strake thickness or material text.
        /// </summary>
        TornenoLabel m_strakeThikness_MatTxt;

       /// <summary>
       /// Keeps the viewport whose Entities and Layers collections every method here adds to and
       /// removes from.
       /// </summary>
       internal ReportView(Modeler2DView viewport)
        {
            m_modeler2dView = viewport;

        }   

        /// <summary>
        /// Shifts _midPoint in place, orients a text plane along the segment and adds the EPP id as
        /// a blue-violet, unselectable label on _SherLayer.
        /// </summary>
        public void EppLabel(Point3D _startPoint, Point3D _endPoint, Point3D _midPoint, string _EppId, string dimension, Layer _SherLayer)
        {

            // Text height passed to PlaceText; EPP labels use 200 while stiffener and strake texts
            // use 150.
            int txtFont = 200;
            //check for line segment
            if (_startPoint.Y.Equals(_endPoint.Y))
            {
                //Up the Text Position
                _midPoint.Y = _midPoint.Y + 500;
            }
            else if (_startPoint.Z == 0 || _endPoint.Z == 0)
            {
                // When either end lies on Z = 0 the label drops 1000 units instead of rising 500.
                _midPoint.Z = _midPoint.Z - 1000;
            }
            else
            {
                _midPoint.Z = _midPoint.Z + 500;
            }
            //Flip Points
            if (Math.Round(_startPoint.Y) < Math.Round(_endPoint.Y))
            {
                // After the swap the start has the larger rounded Y, so the second Atan2 argument
                // is not negative and the angle stays within about -90° to +90°. Example: start (Y
                // 1000, Z 2000) and end (Y 3000, Z 2000) are swapped, which gives Atan2(0, 2000) =
                // 0 and no rotation.
                Point3D _sp = _startPoint;
                _startPoint = _endPoint;
                _endPoint = _sp;
            }
            // The plane sits at the shifted midpoint, and the rotation about the X axis through
            // the origin turns its text direction to match the segment's slope in Y-Z.
            Plane pln = new Plane(_midPoint, new Vector3D(-1, 0, 0));
            pln.Rotate(Math.Atan2(_startPoint.Z - _endPoint.Z, _startPoint.Y - _endPoint.Y), Vector3D.AxisX, Point3D.Origin);

            TornenoLabel lbl = PlaceText(pln, _midPoint, _EppId, txtFont);
            lbl.Color = Color.BlueViolet;
            lbl.ColorMethod = colorMethodType.byEntity;
            lbl.Selectable = false;
            lbl.ColorMethod = colorMethodType.byEntity;
            lbl.Alignment = textAlignment.TopLeft;
            // The layer index comes from the viewport's layer list, so the label is removed later
            // by RemoveEppReportLabel.
            m_modeler2dView.Entities.Add(lbl, m_modeler2dView.Layers.IndexOf(_SherLayer), Color.BlueViolet);
            _SherLayer.Visible = true;
        }

        /// <summary>
        /// Labels each EPP of the section model on the "Epp" layer, using the midpoint of its start
        /// and end as the text anchor.
        /// </summary>
        private void EppLabelForReport(SectionModel _modellingSectionMode)
        {
            // These two point objects are reused for every EPP; EppLabel only shifts the midpoint
            // it receives, so their X stays 0 and only Y and Z are overwritten.
            Point3D _EppstartPoint = new Point3D();
            Point3D _EppendPoint = new Point3D();
            // Resolves to null when the viewport has no layer named "Epp".
            Layer _EppLayer = m_modeler2dView.Layers.Any(p => p.Name == "Epp") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Epp") : null;
            try
            {
                EPPModel epp = null;
                // EPPs[i - 1] is read for i from 1 to Count, so every entry gets a label.
                for (int i = 1; i <= _modellingSectionMode.EppList.Count; i++)
                {
                    epp = _modellingSectionMode.EppList[i - 1];
                    // The id is converted to an integer before it becomes text, so the label has
                    // no decimal part.
                    string _EppId = Convert.ToInt32(epp.EPPId.Value).ToString();
                    _EppstartPoint.Y = epp.StartY.Value;
                    _EppstartPoint.Z = epp.StartZ.Value;
                    _EppendPoint.Y = epp.EndY.Value;
                    _EppendPoint.Z = epp.EndZ.Value;
                    // The segment is rebuilt at X = 0 and its midpoint is cloned, because EppLabel
                    // moves the point it is given.
                    Point3D _textPointEpp = (new Line(new Point3D(0, epp.StartY.Value, epp.StartZ.Value), new Point3D(0, epp.EndY.Value, epp.EndZ.Value)).MidPoint as Point3D).Clone() as Point3D;
                    EppLabel(_EppstartPoint, _EppendPoint, _textPointEpp, _EppId, "", _EppLayer);
                }
            }
            catch (Exception ex)
            {
                // An exception from any EPP ends the loop, so later entries in the list are left
                // unlabelled.
                Debug.WriteLine(string.Format("_EppLabelForReport issue: {0}, due to {1}", ex.Message, ex.Source));
            }
        }

        /// <summary>
        /// Removes all entities on the "Epp" layer and redraws the viewport.
        /// </summary>
        void RemoveEppReportLabel()
        {
            Layer _EppLayer = m_modeler2dView.Layers.Any(p => p.Name == "Epp") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Epp") : null;
            // ToList takes a snapshot first, so entities can be removed from the collection while
            // the snapshot is iterated.
            m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf(_EppLayer)).ToList().ForEach(p => m_modeler2dView.Entities.Remove(p));
            m_modeler2dView.Invalidate();
        }

        /// <summary>
        /// Removes all entities on "ScantlingStiffenerLayer" and redraws; both stiffener modes
        /// clear through this method.
        /// </summary>
        void RemoveStiffenerReportLabel()
        {
            Layer _StiffenerReportLayer = m_modeler2dView.Layers.Any(p => p.Name == "ScantlingStiffenerLayer") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "ScantlingStiffenerLayer") : null;

            m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf(_StiffenerReportLayer)).ToList().ForEach(p => m_modeler2dView.Entities.Remove(p));
            m_modeler2dView.Invalidate();
        }

        /// <summary>
        /// Places stiffener texts just beyond the end point. With assment false, it draws the
        /// profile text plus the material and id text; with assment true, it draws only the
        /// material and id text at the main position.
        /// </summary>
        public void DrawtextForReportStiffner(Point3D _StiffnerstartPt, Point3D _StiffnerendPt, string Profile, string Matrial_StiffnerId, bool assment)
        {
            int font = 150;
            Layer _StiffenerReportLayer = m_modeler2dView.Layers.Any(p => p.Name == "ScantlingStiffenerLayer") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "ScantlingStiffenerLayer") : null;
            Point3D _stiffnerstartPt = _StiffnerstartPt;
            Point3D _stiffnerendPt = _StiffnerendPt;
            Point3D _textQuatesPointBottom = new Point3D(_stiffnerendPt.X, _stiffnerendPt.Y, _stiffnerendPt.Z);

            // The vector runs from the end point to the start point. After it is normalised, h -=
            // h * 200 leaves -199 times that unit vector, which points 199 units past the end and
            // away from the start.
            Vector3D h = new Vector3D(_stiffnerendPt, _stiffnerstartPt);
            h.Normalize();
            h -= h * 200;
            _textQuatesPointBottom.TransformBy(new Translation(h));
            // A copy of the offset is kept so the flip point can be moved separately in the Y = 0
            // branch below.
            Vector3D moveAlongZtxt = h.Clone() as Vector3D;

            Plane pln =new Plane(_stiffnerstartPt, new Vector3D(-1, 0, 0));

            textAlignment _alignment = textAlignment.BaselineRight;

            Point3D _textPointBottompointBottomFinal = _textQuatesPointBottom.Clone() as Point3D;
            Point3D _textPointBottompointBottomFinalflip = _textQuatesPointBottom.Clone() as Point3D;

            // Mostly vertical stiffeners (smaller Y change than Z change) put the second text 200
            // units along Y and turn the plane 90° or 270° depending on which way Z runs.
            if (Math.Abs(_stiffnerstartPt.Y - _stiffnerendPt.Y) < Math.Abs(_stiffnerstartPt.Z - _stiffnerendPt.Z))
            {
                _textPointBottompointBottomFinalflip.Y = _textPointBottompointBottomFinalflip.Y + 200;
                if (_stiffnerstartPt.Z < _stiffnerendPt.Z)
                {
                    _alignment = textAlignment.BaselineLeft;
                    pln.Rotate(Math.PI * 3 / 2, Vector3D.AxisX, Point3D.Origin);
                }
                else
                {
                    _alignment = textAlignment.BaselineLeft;
                    pln.Rotate(Math.PI / 2, Vector3D.AxisX, Point3D.Origin);
                }
            }
            else
            {
                // Mostly horizontal stiffeners put the second text 200 units along Z instead.
                _textPointBottompointBottomFinalflip.Z = _textPointBottompointBottomFinalflip.Z + 200;

                if (_stiffnerstartPt.Y > _stiffnerendPt.Y)
                {
                    _alignment = textAlignment.BaselineLeft;
                    Vector3D v = new Line(_stiffnerstartPt, _stiffnerendPt).Direction;
                    double _angle = v.AngleFromXY;
                    // The rotation is derived from the direction's AngleFromXY, and this case
                    // applies only when the start has the larger Y.
                    pln.Rotate(-((_angle * Math.PI) / 180) * 90, Vector3D.AxisX, Point3D.Origin);
                }
                    
                else if (_stiffnerstartPt.Y == 0 || _stiffnerendPt.Y == 0)
                {
                    // h is now the 199-unit offset pointing away from the start, so normalising
                    // and subtracting 1000 times gives 999 units back toward the start. Example:
                    // start (Y 0, Z 500) and end (Y 1000, Z 500) give a first text point of (1199,
                    // 500), which moves back to (200, 500), and a flip point of (1199, 700), which
                    // moves back to (200, 700).
                    h.Normalize();
                    h -= h * 1000;
                    _textPointBottompointBottomFinal.TransformBy(new Translation(h));
                    moveAlongZtxt.Normalize();
                    moveAlongZtxt -= moveAlongZtxt * 1000;
                    _textPointBottompointBottomFinalflip.TransformBy(new Translation(moveAlongZtxt));

                    _alignment = textAlignment.BottomLeft;
                }
                else
                {
                    _alignment = textAlignment.BaselineRight;
                }
                
            }

            // Each label gets its own clone of the plane, so the profile text and the material
            // text do not share one Plane object.
            if (!assment)
            {
                TornenoLabel lbl = PlaceText(pln.Clone() as Plane, _textPointBottompointBottomFinal, Profile, font);
                lbl.Selectable = false;
                lbl.ColorMethod = colorMethodType.byEntity;
                lbl.Alignment = _alignment;
                m_modeler2dView.Entities.Add(lbl, m_modeler2dView.Layers.IndexOf(_StiffenerReportLayer), Color.BlueViolet);

                Plane txtplaneQuatesBottom = pln.Clone() as Plane;
                AssementStiffenerText(txtplaneQuatesBottom, _textPointBottompointBottomFinalflip, Matrial_StiffnerId, font, _alignment, _StiffenerReportLayer);
            }

            if (assment)
            {
                Plane txtplaneQuatesBottom = pln.Clone() as Plane;
                AssementStiffenerText(txtplaneQuatesBottom, _textPointBottompointBottomFinal, Matrial_StiffnerId, font, _alignment, _StiffenerReportLayer);
            }
            _StiffenerReportLayer.Visible = true;
        }

        /// <summary>
        /// Adds one unselectable text with the given plane, point and alignment to the stiffener
        /// layer and makes that layer visible.
        /// </summary>
        private void AssementStiffenerText(Plane txtplaneAssemnt, Point3D _textPointP, string Matrial_StiffnerId, int font, textAlignment _alignment, Layer _StiffenerReportLayer)
        {
            TornenoLabel _textPointP5m_ThikAdd = PlaceText(txtplaneAssemnt, _textPointP, Matrial_StiffnerId, font);
            _textPointP5m_ThikAdd.Selectable = false;
            _textPointP5m_ThikAdd.ColorMethod = colorMethodType.byEntity;
            _textPointP5m_ThikAdd.Alignment = _alignment;
            m_modeler2dView.Entities.Add(_textPointP5m_ThikAdd, m_modeler2dView.Layers.IndexOf(_StiffenerReportLayer), Color.BlueViolet);
            _StiffenerReportLayer.Visible = true;
        }

        // Strake lable

        void RemoveStrakeReportLabel()
        {
            // Removes all entities on the "ShearStrake" layer and redraws; both strake modes clear
            // through this method.
            Layer _StakeReportLayer = m_modeler2dView.Layers.Any(p => p.Name == "ShearStrake") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "ShearStrake") : null;

            m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf(_StakeReportLayer)).ToList().ForEach(p => m_modeler2dView.Entities.Remove(p));
            m_modeler2dView.Invalidate();

        }

        /// <summary>
        /// Draws a strake's linear dimension with Text and a second label with Thikness_Mat, or
        /// only the second label when assement is true. The texts go on the side of the strake away
        /// from its attached stiffener web.
        /// </summary>
        private void DrawtextForStakeReport(StrakeModel strake, Point3D _strakestartPt, Point3D _strakeendPt, string Text, string Thikness_Mat, int font, bool assement)
        {
            int _dimDistance = 150;
            Layer _StakeReportLayer = m_modeler2dView.Layers.Any(p => p.Name == "ShearStrake") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "ShearStrake") : null;
            bool SecondTxtpos = false;
            try
            {
                Point3D _textPoint;
                Point3D _textPoint17 = new Point3D();
                int id = strake.StrakeID.Value;
                int section = strake.GeometryID.Value;
                // Flip Points
                if (Math.Round(_strakestartPt.Y) < Math.Round(_strakeendPt.Y))
                {
                    Point3D _sp = _strakestartPt;
                    _strakestartPt = _strakeendPt;
                    _strakeendPt = _sp;
                }
                Plane pln = new Plane(_strakestartPt, new Vector3D(-1, 0, 0));
                pln.Rotate(Math.Atan2(_strakestartPt.Z - _strakeendPt.Z, _strakestartPt.Y - _strakeendPt.Y), Vector3D.AxisX, Point3D.Origin);
                //Vector Perpendicular to the Straight Line
                Vector3D perpendicular = Vector3D.Cross(new Vector3D(1, 0, 0), new Vector3D(_strakestartPt, _strakeendPt));
                // With no section, no stiffener map, or no entry for this strake id, the default
                // side of the perpendicular is used and SecondTxtpos stays false.
                if (m_section?.SectionDataModel?.StiffenerIDListForStrakeID != null && m_section.SectionDataModel.StiffenerIDListForStrakeID.ContainsKey(id))
                {
                    List<int>_stiffids = m_section.SectionDataModel.StiffenerIDListForStrakeID[id].ToList();
                    // Gathers the long stiffeners of the strake's geometry whose IDs are listed
                    // for this strake; a missing geometry key throws and is caught below.
                    List<LongStiffener> stfrs = m_section.m_geomList[ section].LongStiffList.Values.SelectMany(x => x).ToList().FindAll(p => _stiffids.Contains(p.ID));
                    if (stfrs.Count>0)
                    {
                        Vector3D web = new Vector3D(stfrs[0].CurveList[0].StartPoint, stfrs[0].CurveList[0].EndPoint);
                        // An angle under 90° means the first stiffener's web leans toward the
                        // perpendicular's side, so the perpendicular is reversed to put the text
                        // on the other side, and SecondTxtpos records the reversal.
                        double angle = Vector3D.AngleBetween(web, perpendicular);
                        if (angle < Math.PI / 2.0)
                        {
                            SecondTxtpos = true;
                            perpendicular.Y = -perpendicular.Y;
                            perpendicular.Z = -perpendicular.Z;
                        }
                        else
                        {
                            SecondTxtpos = false;
                        }
                    }
                }
                perpendicular.Normalize();
                // The dimension text sits 500 units off the strake's midpoint along the chosen
                // side.
                perpendicular *= 500;
                _textPoint = (_strakestartPt + _strakeendPt) / 2;
                _textPoint.TransformBy(new Translation(perpendicular));
                m_strakelinearDim = new LinearDim(pln, _strakeendPt, _strakestartPt, _textPoint, _dimDistance);
                m_strakelinearDim.TextString = Text;
                m_strakelinearDim.ExtensionBeyondDimLine = 0;
                m_strakelinearDim.ColorMethod = colorMethodType.byLayer;
                m_strakelinearDim.Alignment = textAlignment.BaselineCenter;
                m_strakelinearDim.TextGap = 150;               
                // A copy of the dimension line position becomes the anchor for the thickness or
                // material text, and AssementStrakeMode then moves that copy.
                _textPoint17 = new Point3D(m_strakelinearDim.DimLinePosition.X, m_strakelinearDim.DimLinePosition.Y, m_strakelinearDim.DimLinePosition.Z).Clone() as Point3D;

                    if (!assement)
                    {
                        m_modeler2dView.Entities.Add(m_strakelinearDim, m_modeler2dView.Layers.IndexOf(_StakeReportLayer), Color.Green);
                        // _dimDistance (150) goes into AssementStrakeMode's _font parameter, so
                        // this label's text height is 150.
                        AssementStrakeMode(pln, _textPoint17, perpendicular, Thikness_Mat, _StakeReportLayer, _dimDistance, SecondTxtpos, false);
                    }
                    if (assement)
                    {
                        AssementStrakeMode(pln, _textPoint17, perpendicular, Thikness_Mat, _StakeReportLayer, _dimDistance, SecondTxtpos, true);
                    }
                _StakeReportLayer.Visible = true;
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("_DrawtextForReport issue: {0}, due to {1}", ex.Message, ex.Source));
            }
        }

        /// <summary>
        /// Moves _textPoint off the dimension line and adds a green text on the strake layer. It
        /// mutates both the point and the perpendicular vector passed in.
        /// </summary>
        void AssementStrakeMode(Plane pln, Point3D _textPoint, Vector3D perpendicular, string txt, Layer _StakeReportLayer, int _font, bool SecondTxtpos, bool assment)
        {
            if (!SecondTxtpos)
            {
                // Without a reversal, the point moves 300 units along the perpendicular in strake
                // mode but only 1 unit (the normalised length) in assessment mode.
                perpendicular.Normalize();
                if (!assment)
                {
                    perpendicular *= 300;
                }
                
                _textPoint.TransformBy(new Translation(perpendicular));
            }
            else
            {
                // With a reversal, the flip made in DrawtextForStakeReport is undone and the point
                // moves 100 units back, opposite the dimension text's offset.
                perpendicular.Y = -perpendicular.Y;
                perpendicular.Z = -perpendicular.Z;
                perpendicular.Normalize();
                perpendicular *= 100;
                _textPoint.TransformBy(new Translation(perpendicular));
            }

            Plane txtplaneAssemnt = pln.Clone() as Plane;
            m_strakeThikness_MatTxt = PlaceText(_textPoint, txtplaneAssemnt, perpendicular, txt, _font);
            // These settings come after PlaceText, so they override its byLayer colour method with
            // a green by-entity colour.
            m_strakeThikness_MatTxt.Color = Color.Green;
            m_strakeThikness_MatTxt.ColorMethod = colorMethodType.byEntity;
            m_modeler2dView.Entities.Add(m_strakeThikness_MatTxt, m_modeler2dView.Layers.IndexOf(_StakeReportLayer), Color.Green);
            _StakeReportLayer.Visible = true;
        }

        #region PlaceText

        /// <summary>
        /// Moves the point 50 units against the plane's Y axis and then builds the text through the
        /// four-argument PlaceText overload. Because _textPoint refers to the same object as
        /// _textPoint1, the shifted point is the one passed on.
        /// </summary>
        TornenoLabel PlaceText(Point3D _textPoint1, Plane pln, Vector3D perpendicular, string text,  int font)
        {
            Point3D _textPoint = _textPoint1;
            perpendicular = pln.AxisY; ;
            perpendicular *= -50;
            _textPoint.TransformBy(new Translation(perpendicular));
            TornenoLabel lbl = PlaceText(pln, _textPoint1, text, font);
           lbl.Selectable = false;
           lbl.ColorMethod = colorMethodType.byLayer;
            lbl.Alignment = textAlignment.BaselineCenter;

            return lbl;
        }  

        #endregion PlaceText
        #region DrawStakeLabel
       

        /// <summary>
        /// Walks every strake and draws its labels for either strake mode. In strake mode the
        /// dimension shows "material,id" and the second label shows "width,thickness"; for example,
        /// material M, id 7, width 800 and thickness 12 give "M,7" and "800,12".
        /// </summary>
        private  void DrawStakeLabel(SectionModel _modellingSectionMode, DisplayModeType displayMode, List<int> defStrakes, List<int> ErrorStrakes )
        {
            string _strakId = "";
            string _strakeThicknessMaterial = "";
            string _material = "";
            string _thickness = "";
            string _strakeLength = "";
            string _TankId = "";
            // These points are reused for every strake, and only their Y and Z are overwritten.
            Point3D _strakepoint1 = new Point3D();
            Point3D _strakepoint2 = new Point3D();
            try
            {
                foreach (StrakeModel strake in _modellingSectionMode.StrakeList)
                {
                    _strakepoint1.Y = strake.StartY.Value;
                    _strakepoint1.Z = strake.StartZ.Value;
                    _strakepoint2.Y = strake.EndY.Value;
                    _strakepoint2.Z = strake.EndZ.Value;
                    _TankId = strake.StrakeID.Value.ToString();

                    if (strake.Material != null)
                    {
                        _material = strake.Material.ToString();
                    }
                    if (strake.Thickness != null)
                    {
                        _thickness = strake.Thickness.ToString();
                    }
                    if (strake.StrakeWidth.HasValue)
                    {
                        _strakeLength = strake.StrakeWidth.Value.ToString();
                    }
                    if (displayMode == DisplayModeType.AssementStrakeMode)
                    {
                        // In assessment mode only strakes listed in defStrakes or ErrorStrakes are
                        // labelled, with an empty dimension text and the material as the only
                        // label.
                        if (defStrakes.Contains(strake.StrakeID.Value))
                        {
                            DrawtextForStakeReport(strake, _strakepoint1, _strakepoint2, "", _material, 150, true);
                        }
                        if (ErrorStrakes.Contains(strake.StrakeID.Value))
                        {
                            DrawtextForStakeReport(strake, _strakepoint1, _strakepoint2, "", _material, 150, true);
                        }
                    }

                    if (displayMode == DisplayModeType.StrakeMode)
                    {
                        _strakId = _material + ","  + _TankId;
                        _strakeThicknessMaterial = _strakeLength + "," +  _thickness;
                        DrawtextForStakeReport(strake, _strakepoint1, _strakepoint2, _strakId, _strakeThicknessMaterial, 150, false);
                    }                    
                }
            }
            catch (Exception ex)
            {
                Debug.WriteLine(string.Format("_strakLabelling issue: {0}, due to {1}", ex.Message, ex.Source));
            }
        } 
        #endregion DrawStakeLabel

        /// <summary>
        /// Modes without a case here, including both stiffener modes, draw nothing through this
        /// method.
        /// </summary>
        public void DispalyReportLabel(SectionGeometry section, SectionModel _modellingSectionModel, DisplayModeType displayMode, List<int> defStrakes, List<int> ErrorStrakes)
        {
            m_section = section;
            switch (displayMode)
            {
                case DisplayModeType.StrakeMode:
                    DrawStakeLabel(_modellingSectionModel, DisplayModeType.StrakeMode, defStrakes, ErrorStrakes);
                    break;
                case DisplayModeType.EppMode:
                    EppLabelForReport(_modellingSectionModel);
                    break;
                case DisplayModeType.AssementStrakeMode:
                    DrawStakeLabel(_modellingSectionModel, DisplayModeType.AssementStrakeMode, defStrakes, ErrorStrakes);
                    break;                  
                default:
                    break;
            }
        }

        /// <summary>
        /// Both strake modes share the "ShearStrake" layer, and both stiffener modes share
        /// "ScantlingStiffenerLayer", so either mode of a pair clears all labels of that pair.
        /// </summary>
        public void RemoveReportLabel(DisplayModeType displayMode)
        {
            switch (displayMode)
            {
                case DisplayModeType.StrakeMode:
                    RemoveStrakeReportLabel();
                    break;
                case DisplayModeType.StiffenerMode:
                    RemoveStiffenerReportLabel();
                    break;
                case DisplayModeType.EppMode:
                    RemoveEppReportLabel();
                    break;
                case DisplayModeType.AssementStrakeMode:
                    RemoveStrakeReportLabel();
                    break;
                case DisplayModeType.AssementStiffenerMode:
                    RemoveStiffenerReportLabel();
                    break;
                default:
                    break;
            }
        }
    }
}
