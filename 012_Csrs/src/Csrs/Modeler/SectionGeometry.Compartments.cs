/*
 * Builds the enclosed spaces of a section from its strakes, places text labels for them in the
 * viewport, and refreshes the data derived from them. CreateSpace discards the previous space
 * entities and runs a SpaceDetector over the global strake nodes and the flattened strake list. It
 * then trims the new spaces against non-vertical and overhanging strakes, calls
 * UpdateDerivedDataInCompartment, and reloads labels through the label manager when one is set.
 * Both label methods work in the YZ plane: they look for a point inside the space's outline and
 * add a TextOnly there. The EPP update follows the same pattern as the compartment update, but
 * applies to hull sections.
 */
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Enum;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using devDept.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

using Label = devDept.Eyeshot.Labels.Label;
namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// METHOD to add labels
        /// </summary>
        /// <param name="_lng"></param>
        internal void AddLabelsforCompartment(LongSpace _lng)
        {
            // The label text is the space tag, and a null EntityData becomes 0. The unboxing cast
            // needs EntityData to hold a boxed int.
            int _lngDataTag = (int)(_lng.EntityData ?? 0);
            double stZ = _lng.Vertices.Select(p => p.MaximumCoordinate).Max();
            double _topZ = 0;
            double _topY = 0;
            // The candidate Y is the mean Y of the two highest vertices, so the space needs at
            // least two vertices. Example: top vertices at (Y 4, Z 9) and (Y 8, Z 9) give _topY 6.
            var temppts = _lng.Vertices.OrderByDescending(_pts => _pts.Z).ToList();
            var tempptY = _lng.Vertices.OrderBy(_pts => _pts.Y).ToList();
            _topY = (temppts[0].Y + temppts[1].Y) / 2;

            // The candidate Z is the mean Z of the two vertices with the lowest Y.
            _topZ = (tempptY[0].Z + tempptY[1].Z) / 2;
            List<Point2D> uppershape = new List<Point2D>();
            Label item = null;
            // The outline is projected to YZ, with X dropped, for the point-in-polygon tests.
            foreach (Point3D pt in _lng.Vertices)
            {
                uppershape.Add(new Point2D(pt.Y, pt.Z));
            }
            // This clamps the candidate into the bounding box. The Y clamp applies only when
            // BoxMax.Y is positive.
            if (_lng.BoxMax.Y < _topY && _lng.BoxMax.Y > 0)
            {
                _topY = _lng.BoxMax.Y;
            }
            if (_lng.BoxMax.Z < _topZ)
            {
                _topZ = _lng.BoxMax.Z;
            }
            // The fallback order is: the averaged point, then the same Y at the box top, then a
            // test at the box's Y maximum, and finally the top corner of the box, which is used
            // without a test.
            if (Utility.PointInPolygon(new Point2D(_topY, _topZ), uppershape))
            {
                // Space to be tagged in space itself
                item = new TextOnly(new Point3D(0, _topY, _topZ), _lngDataTag.ToString(), new Font("Arial", 10f), Color.Black);
            }
            else if (Utility.PointInPolygon(new Point2D(_topY, _lng.BoxMax.Z), uppershape))
            {
                item = new TextOnly(new Point3D(0, _topY, _lng.BoxMax.Z), _lngDataTag.ToString(), new Font("Arial", 10f), Color.Black);
            }
            else if (Utility.PointInPolygon(new Point2D(_lng.BoxMax.Y, _topZ), uppershape))
            {
                item = new TextOnly(new Point3D(0, _topY, _lng.BoxMax.Z), _lngDataTag.ToString(), new Font("Arial", 10f), Color.Black);
            }
            else
            {
                item = new TextOnly(new Point3D(0, _lng.BoxMax.Y, _lng.BoxMax.Z), _lngDataTag.ToString(), new Font("Arial", 10f), Color.Black);
            }
            if (item != null)
                RemoveLabel(item.AnchorPoint);
            m_viewPort.Labels.Add(item);
        }

        /// <summary>
        /// Under C# overload resolution, a call with only a space binds to the single-parameter
        /// overload above. This one is reached only when a mode is passed.
        /// </summary>
        internal void AddLabelsforCompartment(LongSpace space, DisplayModes mode = DisplayModes.Wireframe)
        {
            // A space with no outline curves gets no label.
            if (space != null && space.SpaceCurve != null && space.SpaceCurve.CurveList.Count > 0)
            {
                var count = space.SpaceCurve.CurveList.Count;
                // The search starts at the top corner of the bounding box. MinLabelPoint keeps a
                // copy of that corner for the fallback probe below.
                Point3D LabelPoint = new Point3D(space.BoxMax.ToArray());
                Point3D MinLabelPoint = new Point3D(LabelPoint.X, LabelPoint.Y, LabelPoint.Z);
                // Because LabelPoint equals BoxMax, this is the box size in Y (BoxMax.Y -
                // BoxMin.Y). The Z value below is the box size in Z in the same way.
                var maxY = Math.Max(Math.Abs(space.BoxMax.Y - LabelPoint.Y), Math.Abs(space.BoxMin.Y - LabelPoint.Y));

                //for the Z Direction
                var maxZ = Math.Max(Math.Abs(space.BoxMax.Z - LabelPoint.Z), Math.Abs(space.BoxMin.Z - LabelPoint.Z));

                // Each probe runs one unit either way from the corner and is then scaled about it
                // by the box size. With BoxMin.Y 2 and BoxMax.Y 10, the Y probe spans Y 2 to 18
                // and so crosses the whole box.
                Line CheckLineY =
                    new Line((LabelPoint + Vector3D.AxisY), (LabelPoint - Vector3D.AxisY));
                Line CheckLineZ =
                    new Line((LabelPoint + Vector3D.AxisZ), (LabelPoint - Vector3D.AxisZ));
                CheckLineY.Scale(LabelPoint, maxY);
                CheckLineZ.Scale(LabelPoint, maxZ);

                List<Point3D> labelPoints = new List<Point3D>();

                for (int i = 0; i < space.SpaceCurve.CurveList.Count; i++)
                {
                    var pts = Curve.Intersection(CheckLineY as ICurve, space.SpaceCurve.CurveList[i] as ICurve);
                    labelPoints.AddRange(pts.ToList());
                }

                // The point moves only on exactly two crossings, and the label Y becomes the
                // middle of that chord. Any other hit count keeps the corner Y.
                if (labelPoints.Count == 2) LabelPoint.Y = labelPoints.Average(point => point.Y);

                labelPoints.Clear();

                // The Z probe was built from the original corner, so it still runs at BoxMax.Y
                // even if Y was moved above.
                for (int i = 0; i < space.SpaceCurve.CurveList.Count; i++)
                {
                    var pts = Curve.Intersection(CheckLineZ as ICurve, space.SpaceCurve.CurveList[i] as ICurve);

                    labelPoints.AddRange(pts);
                }

                if (labelPoints.Count == 2) LabelPoint.Z = labelPoints.Average(point => point.Z);

                var IsPointInPolygon =
                    HelperMethods.IsPointInsidePolygon(LabelPoint, space.SpaceCurve.CurveList, EPlaneType.YZ);

                // If the centred point lies outside the outline, the code probes along the line
                // through the original corner and the current point, extended 50000 units beyond
                // each end.
                if (!IsPointInPolygon)
                {
                    var Direction = new Vector3D(MinLabelPoint, LabelPoint);
                    Direction.Normalize();
                    Direction = Direction * 50000;
                    Point3D LabelPoint_1 = new Point3D(LabelPoint.X, LabelPoint.Y, LabelPoint.Z);
                    LabelPoint_1.TransformBy(new Translation(Direction));
                    Direction = Direction * -1;
                    MinLabelPoint.TransformBy(new Translation(Direction));

                    Line StraightLine = new Line(MinLabelPoint, LabelPoint_1);
                    // Hits are keyed by their distance from the forward end, rounded to a whole
                    // number, so the dictionary orders them nearest first. Only the first hit of
                    // each curve is kept, and Add throws if two hits round to the same distance.
                    var pts = new SortedDictionary<int, Point3D>();
                    for (int i = 0; i < space.SpaceCurve.CurveList.Count; i++)
                    {
                        var hits = Curve.Intersection(StraightLine as ICurve, space.SpaceCurve.CurveList[i] as ICurve);
                        if (hits != null && hits.Length > 0)
                            pts.Add(Convert.ToInt32(Point3D.Distance(LabelPoint_1, hits[0])), hits[0]);
                    }

                    // The midpoint of the two hits nearest the forward end becomes the label
                    // point. With fewer than two hits, the point stays as it was.
                    if (pts.Count >= 2)
                    {
                        var nearestHits = pts.Values.ToList();
                        if (nearestHits != null && nearestHits.Count >= 2)
                        {
                            {
                                LabelPoint.X = (nearestHits[0].X + nearestHits[1].X) / 2;
                                LabelPoint.Y = (nearestHits[0].Y + nearestHits[1].Y) / 2;
                                LabelPoint.Z = (nearestHits[0].Z + nearestHits[1].Z) / 2;
                            }
                        }
                    }
                }
                // The label text is the space's EntityData, and null gives an empty label.
                var spaceName = (space.EntityData ?? "").ToString();
                TextOnly spaceNameLabel =
                    new TextOnly(LabelPoint, spaceName, m_spaceLabelFont, Color.Black);
                spaceNameLabel.Fill = false;
                spaceNameLabel.Alignment = ContentAlignment.MiddleCenter;

                m_CompartmentLabels.Add(spaceNameLabel);
                m_viewPort.Labels.Add(spaceNameLabel);
            }
        }

        internal void RemoveLabel(string text)
        {
        }

        internal void RemoveLabel(Point3D anchorPoint)
        {
        }

        internal void RemoveLabelsforEPP()
        {
        }

        /// <summary>
        /// Please refer document "Spaces"
        /// Method which build all the long space In a section.
        /// START :
        /// Get the masters and strakes for each IPs which needs to be intersected.
        /// 1.Strake is the vertical line segment which is intersected to IP.
        /// 2.Masters are the lines other the IP's extent inside a section.
        /// 3.Build a CompleteStrake which is basically 0 - comma separated value of master and strakes.
        /// 4.Trim the CompleteStrake - with all surrounding CompleteStrakes
        /// END:
        /// </summary>
        /// <param name="_spaces">Generated space index</param>
        /// <remarks>As per UK rule Material freebord & sheer strake are not allowed to be intersected</remarks>
        internal bool CreateSpace(out List<int> _spaces, SectionModel _sectionDataModel)
        {
            // Stored because UpdateDerivedDataInCompartment reads the section model from this
            // field.
            m_sectionDataModel = _sectionDataModel;
            _spaces = m_spaceLst.Select(temp => (int)temp.EntityData).ToList();
            // Every previous space entity is removed from the viewport and forgotten. The ids
            // returned through _spaces are rebuilt from the new spaces further down.
            foreach (var temp in m_spaceLst)
            {
                m_viewPort.Entities.Remove(temp);
            }
            m_spaceLst.Clear();
            _spaces = new List<int>();
            // All strake groups are flattened into one list, which is used for detection, trimming
            // and the strake update.
            var strakeList = LongStrakeList.SelectMany(x => x.Value).ToList();
            m_viewPort.ZoomIn(1000);
            m_viewPort.Refresh();
            AddRigidPipes(true);
            m_viewPort.Layers[m_viewPort.Layers.IndexOf("Space")].Visible = false;
            m_viewPort.Refresh();
            m_viewPort.ZoomFit();
            // The detector fills SpaceList from the global strake nodes and the strakes. These
            // become the new spaces on the Space layer.
            var _spaceDetector = new SpaceDetector();
            _spaceDetector.CreateSpace(m_gloablStrakeNodeList, strakeList, this);
            m_spaceLst = _spaceDetector.SpaceList;
            m_viewPort.Entities.AddRange(_spaceDetector.SpaceList, "Space");
            var nonVerticalStrakes = strakeList.Where(p => !p.isVertical);
            // Spaces are trimmed first against the non-vertical strakes, then against the strakes
            // the detector reported as overhanging.
            RemoveSpaceIntersections(m_spaceLst, nonVerticalStrakes.ToList());

            RemoveSpaceIntersections(m_spaceLst, _spaceDetector.OverHangingStrakes);
            m_viewPort.Refresh();
            // The returned space ids are the integer EntityData tags of the final, trimmed spaces.
            _spaces = m_spaceLst.Select(temp => (int)temp.EntityData).ToList();
            UpdateStrakesForSpaces(strakeList);
            // The result is true only for a non-hull section with spaces. The label reload runs
            // either way.
            var success = UpdateDerivedDataInCompartment();
            if (m_CompartmentLabelManager != null)
            {
                m_CompartmentLabelManager.ReloadLoadLabel();
            }
            return success;
        }

        private void RemoveInternalCurvesStartPoint(List<LongStrake> strakeList)
        {
            foreach (var _strk in strakeList)
            {
                // Only strakes made of several curves have internal joints. The first curve's
                // start is an end of the strake and is never touched.
                if (_strk.CurveList.Count() > 1)
                {
                    for (int i = 0; i < _strk.CurveList.Count; i++)
                    {
                        if (i > 0)
                        {
                            // Both branches remove the point when its DimValue has exactly two
                            // entries, so the intersection-name check does not change the outcome.
                            var _node = _strk.StrakePoints.Find(p => p.Equals(_strk.CurveList[i].StartPoint));
                            if (m_InterSecDictionaryForStrake.Values.Where(x => x.Name == _node.DimName).Count() == 0 && _node.DimValue.Count() == 2)
                            {
                                _strk.StrakePoints.Remove(_node);
                            }
                            else if (_node.DimValue.Count() == 2)
                            {
                                _strk.StrakePoints.Remove(_node);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method update all real strakes to its derived attributes
        /// </summary>
        internal bool UpdateDerivedDataInCompartment()
        {
            bool iface = false;

            // The hull flag is read before the updates and handed back to the IsSectionHull
            // overload afterwards.
            bool _lcg = m_sectionDataModel.IsSectionHull();
            // A non-hull section with spaces gets the full update, including load items, and
            // returns true. A hull section with spaces gets the same updates without load items
            // and returns false. A section without spaces updates nothing.
            if (m_sectionDataModel.HasSpaces && !m_sectionDataModel.IsSectionHull())
            {
                UpdateSpaceParent();
                UpdateSpaceFuelStatus();
                UpdateLoadItemsForSpaces();
                UpdateStrakesToggledStatus();
                iface = true;
            }
            else if (m_sectionDataModel.HasSpaces)
            {
                UpdateSpaceParent();
                UpdateSpaceFuelStatus();
                UpdateStrakesToggledStatus();
            }

            m_sectionDataModel.IsSectionHull(_lcg);
            return iface;
        }

        /// <summary>
        /// Method update all real strakes to its derived attributes
        /// </summary>
        internal bool UpdateDerivedDataInEPP()
        {
            bool iface = false;
            // A hull section without spaces but with strake intersections gets the full EPP update
            // and returns true. Other hull sections get only the parent and toggle updates, and
            // non-hull sections get none.
            if (!m_sectionDataModel.HasSpaces && m_sectionDataModel.IsSectionHull() && m_sectionDataModel.StrakeIntersections != null && m_sectionDataModel.StrakeIntersections.Count > 0)
            {
                UpdateEPPParent();
                UpdateEPPStrakesToggledStatus();
                UpdateSpaceFuelStatus();
                UpdateLoadItemsForSpaces();
                iface = true;
            }
            else if (m_sectionDataModel.IsSectionHull())
            {
                UpdateEPPParent();
                UpdateEPPStrakesToggledStatus();
            }
            return iface;
        }
    }
}
