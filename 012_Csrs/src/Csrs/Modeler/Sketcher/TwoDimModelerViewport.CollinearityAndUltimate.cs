/*
 * Handles two jobs for the 2D sketch viewport: deciding whether a longitudinal stiffener lines up
 * with section edges or with other stiffeners, and drawing and highlighting ultimate-strength
 * results on three dedicated layers. The collinearity checks read the stiffeners and edges in
 * m_section, regenerate the stiffener and compare the end points of its first curve through
 * AreCollinear. The result methods work on m_selSection, which SetSelectedSection must set before
 * PlotOrdStiffElements runs. InitUltimateGraphics creates the layers, PlotOrdStiffElements adds
 * entities tagged "mode:id", and HighLightSelectedUltimateElement and ClearSelection find those
 * entities again by layer and tag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Modeler.Geometry;
using Csrs.Modeler.Interfaces;
using devDept.Graphics;
using Csrs.Resources;
using System.Drawing;
using System.Linq;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimModelerViewport.xaml
    /// </summary>
    public partial class TwoDimModelerViewport : UserControl, ISketcher, IKernel, ILongAssessmentGraphics, IRulerHost
    {
        #region SketcherBase class overrides

        /// <summary>
        /// Returns true if the stiffener's first curve is collinear with any straight edge of a
        /// closed geometry. Failing that, it also returns true if its start node is a corner: more
        /// than two closed geometries meet there, or exactly two meet at an angle other than a
        /// near-straight one. An unknown id returns false.
        /// </summary>
        bool IKernel.IsStiffenerCollinearWithOtherEdges(int stiffenerId)
        {
            var stiffid = stiffenerId;
            bool IsCollinear = false;
            // Only Line curves of non-open-profile geometries are candidates, so arcs and the
            // stiffeners themselves are never compared.
            var otherLineList = m_section.m_geomList.Values
                .Where(x => !IsOpenProfile(x))
                .SelectMany(p => p.CurveList)
                .Where(q => q.GetType() == typeof(Line)).ToList();

            var currentStiff = m_section.m_geomList.Values.SelectMany(geom => geom.LongStiffList.Values.SelectMany(p => p)).Where(a => a.StiffenerId == stiffid).FirstOrDefault() as LongStiffener;
            if (currentStiff != null)
            {
                // Regenerates with a 0.01 tolerance so CurveList[0] holds current end points
                // before they are read.
                currentStiff.Regen(0.01);
                var point1 = currentStiff.CurveList[0].StartPoint;
                var point2 = currentStiff.CurveList[0].EndPoint;
                // Stops at the first collinear edge; later edges cannot turn the result back to
                // false.
                foreach (var line in otherLineList)
                {
                    IsCollinear = AreCollinear(point1, point2, line.StartPoint, line.EndPoint);
                    if (IsCollinear)
                        break;
                }
            }
            if (!IsCollinear)
            {
                // Falls back to a corner test at the stiffener's start node; with no stiffener
                // found the node is null and the method returns false.
                var node = currentStiff?.StartPoint;
                if (m_section != null && node != null)
                {
                    List<ModelGeometry> _geometrycontainsNode = null;
                    _geometrycontainsNode = new List<ModelGeometry>();
                    // Collects every geometry that starts or ends at the node, open profiles
                    // included at this stage.
                    m_section.m_geomList.Values.ToList().ForEach(x =>
                    {
                        if (x.StartPoint == node || x.EndPoint == node)
                        {
                            _geometrycontainsNode.Add(x);
                        }
                    });
                    //remove if longitudinal stiffner
                    if (_geometrycontainsNode.Count() > 0)
                    {
                        // Stiffeners (open profiles) are dropped so that only plate edges meeting
                        // at the node are counted.
                        _geometrycontainsNode.RemoveAll(p => IsOpenProfile(p));
                    }
                    // With exactly two edges, the angle between their tangents at the node decides
                    // the result.
                    if (_geometrycontainsNode.Count() == 2)
                    {
                        Vector3D _vector1 = default(Vector3D);
                        double param_1 = 0;
                        double param_2 = 0;
                        // Picks the curve parameter at whichever end touches the node, so the
                        // tangent is taken where the edges meet.
                        if (_geometrycontainsNode[0].StartPoint == node)
                        {
                            _geometrycontainsNode[0].GetParamFromPoint(_geometrycontainsNode[0].StartPoint, out param_1);
                        }
                        else if (_geometrycontainsNode[0].EndPoint == node)
                        {
                            _geometrycontainsNode[0].GetParamFromPoint(_geometrycontainsNode[0].EndPoint, out param_1);
                        }
                        else
                        {
                            _geometrycontainsNode[0].GetParamFromPoint(node, out param_1);
                        }
                        Vector3D _tang = _geometrycontainsNode[0].TangentAt(param_1);
                        if (_geometrycontainsNode[1].StartPoint == node)
                        {
                            _geometrycontainsNode[1].GetParamFromPoint(_geometrycontainsNode[1].StartPoint, out param_2);
                        }
                        else if (_geometrycontainsNode[1].EndPoint == node)
                        {
                            _geometrycontainsNode[1].GetParamFromPoint(_geometrycontainsNode[1].EndPoint, out param_2);
                        }
                        else
                        {
                            _geometrycontainsNode[1].GetParamFromPoint(node, out param_2);
                        }
                        _vector1 = _geometrycontainsNode[1].TangentAt(param_2);
                        // Converts the angle from radians to degrees and rounds it to two
                        // decimals. For example, tangents at pi/2 give 90.00, which is flagged; a
                        // 3.00 degree kink is not.
                        double analogAngle = System.Math.Round((Vector3D.AngleBetween(_tang, _vector1) * 180 / System.Math.PI), 2);
                        // 0 to 5 degrees, or exactly 180 (same line, opposite direction), counts
                        // as a straight continuation, so no corner is reported.
                        if (analogAngle > 5 && analogAngle != 180)
                        {
                            IsCollinear = true;
                        }
                    }
                    else if (_geometrycontainsNode.Count() > 2)
                    {
                        IsCollinear = true;
                    }
                }
            }
            return IsCollinear;
        }

        /// <summary>
        /// Returns true if the stiffener lines up with any other stiffener whose id is in
        /// dependantStiffeners, or if any of those stiffeners has more than one curve. An unknown
        /// id returns false.
        /// </summary>
        bool IKernel.IsStiffenerCollinearWithOtherStiffener(int stiffenerId, List<int> dependantStiffeners)
        {
            var stiffid = stiffenerId;
            bool IsCollinear = false;
            var currentStiff = m_section.m_geomList.Values.SelectMany(geom => geom.LongStiffList.Values.SelectMany(p => p)).Where(a => a.StiffenerId == stiffenerId).FirstOrDefault() as LongStiffener;
            if (currentStiff != null)
            {
                // Gathers the dependent stiffeners and leaves out the stiffener itself by id.
                var otherLine = m_section.m_geomList.Values.SelectMany(geom => geom.LongStiffList.Values.SelectMany(p => p)).Where(a => a.StiffenerId != stiffid && dependantStiffeners.Contains(a.StiffenerId)).ToList() as List<LongStiffener>;
                var _lineList = new List<ICurve>();
                // A dependent stiffener made of several curves is treated as a match without any
                // geometric check.
                if (otherLine.Any(x => x.CurveList.Count > 1))
                {
                    IsCollinear = true;
                }
                if (!IsCollinear)
                {
                    // Only positive ids fill the comparison list, so for an id of zero or below
                    // the loop below has nothing to test and the result is false.
                    if (stiffenerId > 0)
                    {
                        _lineList.AddRange(otherLine.Select(i => i.CurveList.FirstOrDefault()));
                        // Also removes the stiffener's own first curve from the list if it was
                        // picked up.
                        _lineList.Remove(currentStiff.CurveList[0]);
                    }
                    currentStiff.Regen(0.01);
                    var point1 = currentStiff.CurveList[0].StartPoint;
                    var point2 = currentStiff.CurveList[0].EndPoint;

                    // As in the edge check, the first collinear stiffener ends the search.
                    foreach (var line in _lineList)
                    {
                        IsCollinear = AreCollinear(point1, point2, line.StartPoint, line.EndPoint);
                        if (IsCollinear)
                            break;
                    }
                }
            }
            return IsCollinear;
        }

        void IKernel.ClearCollinearStiffeners(List<int> stiffenersId)
        {

        }

        /// <summary>
        /// Wraps four XYZ arrays as points and runs the shared AreCollinear test; each array must
        /// hold at least three values.
        /// </summary>
        bool IKernel.IsCollinearLines(double[] startPointLine1, double[] endPointLine1, double[] startPointLine2, double[] endPointLine2)
        {
            var line1StartPoint = new Point3D(startPointLine1[0], startPointLine1[1], startPointLine1[2]);
            var line1EndPoint = new Point3D(endPointLine1[0], endPointLine1[1], endPointLine1[2]);
            var line2StartPoint = new Point3D(startPointLine2[0], startPointLine2[1], startPointLine2[2]);
            var line2EndPoint = new Point3D(endPointLine2[0], endPointLine2[1], endPointLine2[2]);
            return AreCollinear(line1StartPoint, line1EndPoint, line2StartPoint, line2EndPoint);
        }
        #endregion
        #region Private methods Calling Two-Dim Functions
        #region ILongAssessmentGraphics Implementation		

        /// <summary>
        /// Creates the three result layers only if "UltimateResulatLayer1" is missing, so repeated
        /// calls add no duplicate layers. Creating them also resets m_ordStiffElements.
        /// </summary>
        void ILongAssessmentGraphics.InitUltimateGraphics()
        {
            if (m_modeler2dView.Layers.IndexOf("UltimateResulatLayer1").Equals(-1))
            {
                m_ordStiffElements = new Dictionary<int, List<double>>();
                var layer1 = new Layer("UltimateResulatLayer1");
                m_modeler2dView.Layers.Add(layer1);
                // Layer1 (green) holds the entities tagged with mode 0. Layer2 (orange) and Layer3
                // (magenta) are searched by modes 1 and 2 when highlighting.
                layer1.Color = Color.Green;
                layer1.LineWeight = 2.0f;
                var layer2 = new Layer("UltimateResulatLayer2");
                m_modeler2dView.Layers.Add(layer2);
                layer2.Color = Color.Orange;
                layer2.LineWeight = 2.0f;
                var layer3 = new Layer("UltimateResulatLayer3");
                m_modeler2dView.Layers.Add(layer3);
                layer3.Color = Color.Magenta;
                layer3.LineWeight = 2.0f;
            }
        }

        /// <summary>
        /// An id that is not in m_sectionList leaves the current m_selSection unchanged.
        /// </summary>
        void ILongAssessmentGraphics.SetSelectedSection(int id)
        {
            if (m_sectionList.ContainsKey(id))
                m_selSection = m_sectionList[id];
        }

        /// <summary>
        /// Clears all ultimate elements from graphics display
        /// </summary>
        void ILongAssessmentGraphics.ClearSelection()
        {
            m_modeler2dView.Entities.Where(p => p.Selected == true).ToList().ForEach(p => p.Selected = false);
            // Every entity in the view, not only the result entities, is made unselectable.
            m_modeler2dView.Entities.ToList().ForEach(p => { p.Selectable = false; });

            // The matches are copied with ToList before removal, because removing items from
            // Entities while enumerating it would throw.
            foreach (var item in m_modeler2dView.Entities.Where(p => (p.LayerIndex == m_modeler2dView.Layers.IndexOf("UltimateResulatLayer1")) || (p.LayerIndex == m_modeler2dView.Layers.IndexOf("UltimateResulatLayer2")) || (p.LayerIndex == m_modeler2dView.Layers.IndexOf("UltimateResulatLayer3"))).ToList())
                m_modeler2dView.Entities.Remove(item);
            m_modeler2dView.Refresh();
        }

        /// <summary>
        /// For each element, draws the stiffener together with sub-curves from the element's (0, Y,
        /// Z) point to each point in its ElementInfo, as one composite entity on Layer1.
        /// </summary>
        void ILongAssessmentGraphics.PlotOrdStiffElements(ObservableCollectionExtention<OrdStiffElementModel> OrdStiffElementList)
        {
            int stiffId;
            // The same Point3D is overwritten for each element before it is passed to AddCurve.
            Point3D p2 = new Point3D();

            var LineList = m_selSection.m_geomList.Values.SelectMany(p => p.LongStiffList).SelectMany(p => p.Value).ToList();
            try
            {
                foreach (OrdStiffElementModel ordElem in OrdStiffElementList)
                {
                    stiffId = Convert.ToInt32(ordElem.StiffId.Value);
                    p2.X = 0;
                    p2.Y = Convert.ToDouble(ordElem.Y.Value);
                    p2.Z = Convert.ToDouble(ordElem.Z.Value);
                    // Looks the stiffener up by id in m_selSection, so the selected section must
                    // be set first.
                    var line1 = LineList.Where(i => i.StiffenerId == stiffId).FirstOrDefault();
                    HybridCompositeCurve ordStiffCurve = new HybridCompositeCurve();
                    ordStiffCurve.CurveList.Add(line1);
                    AddCurve(ordElem.ElementInfo, p2, ordStiffCurve);
                    // Tags the entity "0:<stiffId>", the key that HighLightSelectedUltimateElement
                    // builds for mode 0.
                    ordStiffCurve.EntityData = 0.ToString() + ":" + stiffId;
                    ordStiffCurve.ColorMethod = colorMethodType.byEntity;
                    ordStiffCurve.LineWeightMethod = colorMethodType.byEntity;
                    ordStiffCurve.Selectable = true;
                    if (ordStiffCurve.CurveList.Count > 0)
                        m_modeler2dView.Entities.Add(ordStiffCurve, "UltimateResulatLayer1");
                }

                // Any exception ends the loop early, and the layer is then neither shown nor
                // refreshed.
                m_modeler2dView.Layers[m_modeler2dView.Layers.IndexOf("UltimateResulatLayer1")].Visible = true;
                m_modeler2dView.Refresh();
            }
            catch (Exception)
            {

            }
        }

        void ILongAssessmentGraphics.PlotOrdStiffElements(Dictionary<int, List<double>> OrdStiffElements)
        {
        }

        /// <summary>
        /// Appends to ordStiffCurve one sub-curve per elementInfo entry, each running along a
        /// section geometry between p1 and that entry's point.
        /// </summary>
        private void AddCurve(Dictionary<string, List<double>> elementInfo, Point3D p1, HybridCompositeCurve ordStiffCurve)
        {
            Point3D p3 = new Point3D();
            int id1;
            ICurve tempCurve = null;
            foreach (string msg in elementInfo.Keys)
            {
                // The text before the first '-' in the key is the geometry id, so "12-3" reads
                // geometry 12. A missing id throws KeyNotFoundException, which reaches the
                // caller's catch.
                id1 = Convert.ToInt32(msg.Split('-')[0]);
                p3.X = 0;
                // Each value list holds Y at index 0 and Z at index 1; X is fixed at 0 for the 2D
                // section plane.
                p3.Y = elementInfo[msg][0];
                p3.Z = elementInfo[msg][1];
                ModelGeometry geom = m_selSection.m_geomList[id1];
                // Tries p1 to p3 first and, if SubCurve fails, the reverse direction, so either
                // ordering along the geometry is accepted.
                if (!geom.SubCurve(p1, p3, out tempCurve))
                    geom.SubCurve(p3, p1, out tempCurve);
                if (tempCurve != null)
                    ordStiffCurve.CurveList.Add(tempCurve);
            }
        }

        /// <summary>
        /// Highlights the ultimate elements in graphics display
        /// </summary>
        /// <param name="mode">The mode.</param>
        /// <param name="highlightListIds">The ids of the elements to highlight.</param>
        /// <param name="bSelect">Whether the elements are selected.</param>
        void ILongAssessmentGraphics.HighLightSelectedUltimateElement(int mode, List<string> highlightListIds, bool bSelect = true)
        {
            // Deselects everything on all three result layers first, so only the requested ids
            // stay highlighted.
            var ordStiffUltimateEntities = m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf("UltimateResulatLayer1")).ToList();
            ordStiffUltimateEntities.ForEach(p => p.Selected = false);

            var hybStiffUltimateEntities = m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf("UltimateResulatLayer3")).ToList();
            hybStiffUltimateEntities.ForEach(p => p.Selected = false);

            var longStiffUltimateEntities = m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf("UltimateResulatLayer2")).ToList();
            longStiffUltimateEntities.ForEach(p => p.Selected = false);

            // With bSelect false, the call only clears highlights. A mode other than 0, 1 or 2
            // also only clears.
            if (bSelect)
            {
                if (mode == 0)
                {
                    foreach (var id in highlightListIds)
                    {
                        // The key "mode:id" must match the entity's EntityData, for example mode 0
                        // and id "7" give "0:7".
                        var selectedId = mode + ":" + id;

                        if (ordStiffUltimateEntities.FirstOrDefault(p => p.EntityData != null && p.EntityData.ToString() == selectedId) != null)
                        {
                            ordStiffUltimateEntities.FirstOrDefault(p => p.EntityData != null && p.EntityData.ToString() == selectedId).Selected = true;
                        }

                    }
                }
                else if (mode == 2)
                {
                    foreach (var id in highlightListIds)
                    {
                        var selectedId = mode + ":" + id;

                        if (hybStiffUltimateEntities.FirstOrDefault(p => p.EntityData != null && p.EntityData.ToString() == selectedId) != null)
                        {
                            // SingleOrDefault here requires the key to be unique on Layer3,
                            // otherwise it throws.
                            hybStiffUltimateEntities.SingleOrDefault(p => p.EntityData != null && p.EntityData.ToString() == selectedId).Selected = true;
                        }
                    }
                }
                else if (mode == 1)
                {
                    foreach (var id in highlightListIds)
                    {
                        var selectedId = mode + ":" + id;

                        if (longStiffUltimateEntities.FirstOrDefault(p => p.EntityData != null && p.EntityData.ToString() == selectedId) != null)
                        {
                            longStiffUltimateEntities.FirstOrDefault(p => p.EntityData != null && p.EntityData.ToString() == selectedId).Selected = true;
                        }
                    }
                }
            }
            // One refresh at the end redraws every selection change made above.
            m_modeler2dView.Refresh();
        }
        #endregion
        #endregion

    }
}
