/*
 * Draws a shear distribution read from a results model as filled shapes in the 2D modeler view.
 * Each distribution entry is matched to a section segment through m_section.EPPList by its EPPID.
 * It then becomes a planar surface bounded by that segment and by offsets of its start and end
 * points, taken along a perpendicular and scaled by the entry's shear values. When the entry has
 * perforation details, the shape also has an extra corner near neturalAxis. Surfaces go onto the
 * layer named Shear in alternating colors, tagged with the segment id and corner points, and the
 * view is regenerated once at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Geometry;
using devDept.Serialization;
using devDept.Eyeshot.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Threading;
using System.Security.Policy;
using System.Windows.Automation;
using Csrs.Modeler.Enum;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimModelerViewport.xaml
    /// </summary>
    public partial class TwoDimModelerViewport : UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        #region ILongAssessmentGraphics Implementation

        void ISketcher.DrawShearGraphics(HullGirderResultsModel _modellingSectionMode, double zoom_percentage, bool _isShear)
        {
            try
            {
                // Only the PositiveShear distribution is drawn from the results model.
                var _shearDistribution = _modellingSectionMode.ShearForceBendingMomentResult[ShearDistributionType.PositiveShear];
                // Holds null when the view has no layer named Shear.
                Layer _SherLayer = m_modeler2dView.Layers.Any(p => p.Name == "Shear") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Shear") : null;
                double scalFactor = 0;
                double currentSF = 0;
                double zoomFactor = 1000;
                ShearInformation _shear_info = null;
                // The counter is 1-based, so entry i - 1 is read, and i's parity selects the fill
                // color.
                for (int i = 1; i <= _shearDistribution.Count; i++)
                {
                    scalFactor = 0;
                    currentSF = 0;
                    _shear_info = _shearDistribution[i - 1];
                    // Shear values are multiplied by 50 to give offset lengths, and coordinates by
                    // 1000 for drawing units; e.g. StartShear 0.2 gives an offset of 10 from a
                    // start point at Y 0.5, drawn at Y 500.
                    scalFactor = _shear_info.StartShear.Value * 50;
                    currentSF = _shear_info.EndShear.Value * 50;
                    Point3D xOrigin = new Point3D(0, _shear_info.StartY.Value * zoomFactor, _shear_info.StartZ.Value * zoomFactor);
                    Point3D yOrigin = new Point3D(0, _shear_info.EndY.Value * zoomFactor, _shear_info.EndZ.Value * zoomFactor);

                    // Entries whose EPPID is not in EPPList, or maps to null, are skipped and
                    // nothing is drawn for them.
                    if (m_section.EPPList.TryGetValue(_shear_info.EPPID.Value, out EndPointPosition _currentElement))
                    {
                        if (_currentElement != null)
                        {
                            ICurve _section_curve_member = _currentElement;
                            Line _net_line = new Line(xOrigin, yOrigin);

                            double param;
                            Vector3D tangent = null;
                            // The tangent is taken at the start point's parameter on the straight
                            // start-to-end line.
                            if (_net_line.ClosestPointTo(xOrigin, out param))
                            {
                                var tanV = _net_line.TangentAt(param);
                                // Rotating the tangent's (Y, Z) to (Z, -Y) gives a perpendicular
                                // in the YZ plane; e.g. tangent (0, 1, 0) becomes (0, 0, -1).
                                tangent = new Vector3D(0, tanV.Z, -1 * tanV.Y);
                            }
                            if (tangent == null)
                            {
                                // Fallback when ClosestPointTo fails, using the same rotation of
                                // the line's start tangent.
                                tangent = new Vector3D(0, _net_line.StartTangent.Z, -1 * _net_line.StartTangent.Y);
                            }
                            // Check that vector does not invert towards section polyline 
                            if (tangent.AngleTo(new Vector3D(xOrigin, yOrigin), Csrs.Modeler.Enum.EPlaneType.YZ) < 2.5707963267948966)
                            {
                                // The angle test decides which side of the segment the offsets are
                                // drawn on.
                                tangent.Negate();
                            }
                            tangent.Normalize();
                            // A zero value becomes ±1E-06 with the other value's sign, so no
                            // offset point lands on its section point and leaves a zero-length
                            // edge; if both are zero, both become -1E-06.
                            if (scalFactor == 0)
                                scalFactor = currentSF > 0 ? 1E-06 : -1E-06;


                            if (currentSF == 0)
                                currentSF = scalFactor > 0 ? 1E-06 : -1E-06;

                            // Offsets keep the sign of the shear value, so positive and negative
                            // values fall on opposite sides of the segment.
                            Vector3D startShear = tangent * scalFactor;
                            Vector3D endShear = tangent * currentSF;
                            // Clones are shifted so that xOrigin and yOrigin stay on the section
                            // for the edges below.
                            var staartee = xOrigin.Clone() as Point3D;
                            var endee = yOrigin.Clone() as Point3D;

                            staartee.TransformBy(new Translation(startShear));
                            endee.TransformBy(new Translation(endShear));

                            Line sectionLine1 = new Line(xOrigin, yOrigin);
                            Line sectionLine2 = new Line(yOrigin, endee);
                            Line sectionLine3 = new Line(staartee, xOrigin);
                            List<ICurve> curves = new List<ICurve>();
                            // A Line segment supplies its own curves as the base edge; otherwise
                            // the straight start-to-end line is used. Either way curves[0] is the
                            // base edge used in the crossing test below.
                            if (_section_curve_member is Line)
                            {
                                curves.AddRange(_section_curve_member.GetIndividualCurves().ToList());
                            }
                            else
                            {
                                curves.Add(sectionLine1);
                            }
                            curves.Add(sectionLine2);
                            List<Point3D> listPoints = new List<Point3D>();
                            listPoints.Add(xOrigin);
                            listPoints.Add(yOrigin);
                            listPoints.Add(endee);

                            // With a perforation, the closing edge from endee to staartee is
                            // replaced by two edges through a perforation corner.
                            if (_shear_info.PerforationDetail != null)
                            {
                                Point3D perforationPointOrigin = new Point3D(0, _shear_info.EndY.Value * zoomFactor, neturalAxis);
                                Line _nextCheckLint = Line.CreateUnbounded(perforationPointOrigin, new Vector3D(0, 1, 0), false);
                                _nextCheckLint.Scale(_nextCheckLint.MidPoint, 1000);
                                var _pointOnSection = Curve.Intersection(_nextCheckLint, _section_curve_member);
                                if (_pointOnSection != null && _pointOnSection.Length > 0)
                                {
                                    perforationPointOrigin.X = _pointOnSection[0].X;
                                    perforationPointOrigin.Y = _pointOnSection[0].Y;
                                    perforationPointOrigin.Z = _pointOnSection[0].Z;
                                }
                                Vector3D _perforationDepthVector = (startShear.Clone() as Vector3D);
                                _perforationDepthVector.Normalize();
                                // Direction is the start offset's unit vector, flipped when the
                                // end value is negative, and the length is PerforationDepth times
                                // 53; e.g. depth 0.1 gives 5.3.
                                Vector3D _perforationVector = _perforationDepthVector * _shear_info.PerforationDetail.PerforationDepth * 53 * (currentSF > 0 ? 1 : -1);
                                // The perforation corner starts at the end point's Y and at
                                // neturalAxis for Z, then is shifted by the perforation vector.
                                Point3D _perforationEnd = new Point3D(0, _shear_info.EndY.Value * zoomFactor, neturalAxis);
                                _perforationEnd.TransformBy(new Translation(_perforationVector));
                                Line sectionLine6 = new Line(endee, _perforationEnd);
                                Line sectionLine7 = new Line(_perforationEnd, staartee);
                                curves.Add(sectionLine6);
                                curves.Add(sectionLine7);
                                listPoints.Add(_perforationEnd);
                            }
                            else
                            {
                                Line sectionLine5 = new Line(endee, staartee);
                                curves.Add(sectionLine5);
                            }
                            // The boundary runs start, end, endee, optional perforation corner,
                            // staartee, and back to start, matching the order of listPoints.
                            listPoints.Add(staartee);
                            curves.Add(sectionLine3);

                            // Normalizing after the offsets are built lets AreOpposite compare
                            // directions only, and makes the shifts below one unit long.
                            startShear.Normalize();
                            endShear.Normalize();

                            // When the start and end offsets point to opposite sides, the shape is
                            // redrawn as two triangles meeting where the base edge crosses the
                            // closing edge between the end offset and the start offset.
                            if (Vector3D.AreOpposite(startShear, endShear))
                            {
                                // The crossing is searched between the base edge and the straight
                                // closing line endee–staartee, even when a perforation corner was
                                // added.
                                Point3D[] intersPoints = Curve.Intersection(curves[0], new Line(endee, staartee));
                                if (intersPoints != null && intersPoints.Length > 0)
                                {
                                    // add1 and add2 sit one unit from the crossing point, toward
                                    // the end side and the start side; listPoints itself is not
                                    // changed.
                                    var add1 = intersPoints[0].Clone() as Point3D;
                                    add1.TransformBy(new Translation(endShear));

                                    var add2 = intersPoints[0].Clone() as Point3D;
                                    add2.TransformBy(new Translation(startShear));

                                    curves.Clear();
                                    curves.Add(new Line(add1, listPoints[0]));
                                    // The start offset is used directly, whether or not a
                                    // perforation point was added to listPoints.
                                    curves.Add(new Line(listPoints[0], staartee));
                                    curves.Add(new Line(staartee, add2));
                                    curves.Add(new Line(add2, listPoints[1]));
                                    curves.Add(new Line(listPoints[1], listPoints[2]));
                                    curves.Add(new Line(listPoints[2], add1));
                                }
                            }

                            devDept.Eyeshot.Entities.CompositeCurve profileCurve = new devDept.Eyeshot.Entities.CompositeCurve(curves);
                            // SortAndOrient chains the edges into one closed, consistently
                            // oriented loop before the planar surface is built from it.
                            profileCurve.SortAndOrient();
                            var planarSurface = Surface.CreatePlanar(profileCurve);

                            // The surface carries the segment's EppID and the corner points from
                            // listPoints, even if the outline was rebuilt as two triangles.
                            var _keyPair = new KeyValuePair<int, List<Point3D>>(_currentElement.EppID, listPoints);
                            planarSurface.EntityData = _keyPair;
                            // The colors alternate by entry: the first entry (i = 1) is
                            // DarkSlateGray, the second Gray, and so on.
                            if (i % 2 == 0)
                                m_modeler2dView.Entities.Add(planarSurface, m_modeler2dView.Layers.IndexOf(_SherLayer), System.Drawing.Color.Gray);
                            else
                                m_modeler2dView.Entities.Add(planarSurface, m_modeler2dView.Layers.IndexOf(_SherLayer), System.Drawing.Color.DarkSlateGray);
                            // The Shear layer is made visible each time a surface is added to it.
                            _SherLayer.Visible = true;
                        }
                    }
                }
                // One Regen after the loop refreshes every surface added.
                m_modeler2dView.Entities.Regen();
            }                
            catch(Exception ex)
            {
               // Any exception stops the remaining entries and skips the Regen call; only its
               // message is logged.
               Csrs.Common.Logger.LogMessage(ex.Message, EnumCategory.Error, EnumPriority.High);
            }
        }        

        #endregion
    }
}
