/*
 * Handles the sketch viewport's resizing, stops Ctrl+A on the grid, and implements several kernel
 * and sketcher members that query section geometry or recolour and reshape entities on the "Shear"
 * layer. A resize forces the hosted WinForms view to relayout by briefly pinning its minimum
 * height. Shear-layer row selection recolours the layer's tagged entities, marks the entity for
 * the chosen row red and stores it in the static selectedEntity field. ZoomSelectedEntity then
 * rebuilds that entity's surface from the outline points kept in its EntityData. It puts the new
 * surface back at the same position in the view, so the row-to-entity mapping that GetGridRowIndex
 * depends on stays intact.
 */
using Csrs.Common.Constants;
using Csrs.DataModelEntities;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using ModifierKeys = System.Windows.Input.ModifierKeys;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Point3D = devDept.Geometry.Point3D;
using UserControl = System.Windows.Controls.UserControl;
using Csrs.Modeler.Interfaces;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimModelerViewport : UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        #region METHODS

        /// <summary>
        /// Forces the WinForms host to re-measure by setting its MinHeight one unit above its
        /// height, then one unit below, with a layout pass after each, and finally releasing the
        /// constraint.
        /// </summary>
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A layout pass first makes the host's ActualHeight reflect the new grid size before
            // it is read.
            this.UpdateLayout();
            var isHeightChanged = e.NewSize.Height != e.PreviousSize.Height;
            var isWidthChanged = e.NewSize.Width != e.PreviousSize.Width;

            ///only fire refreshing update code when the height or the width has changed
            if (winFormHost.ActualHeight > 1 && (isHeightChanged || isWidthChanged))
            {
              
                // The ActualHeight > 1 guard keeps the later ActualHeight - 1 positive. For
                // example, a 300-unit host is pinned to 301, relaid out, then pinned to about 300
                // before being released.
                winFormHost.MinHeight = winFormHost.ActualHeight + 1;

                this.UpdateLayout();
                winFormHost.MinHeight = winFormHost.ActualHeight - 1;

                this.UpdateLayout();
                // Setting MinHeight back to 0 removes the minimum so that later shrinking of the
                // grid is not blocked.
                winFormHost.MinHeight = 0;
                ///this code is to adjust the slider to the new height of the host
                if (m_pickAnalyser.m_selectedModule == EnumModules.LongitudinalAssessment)
                {

                    // Only in the longitudinal assessment module is the trackbar resized, to half
                    // the host height: a 600-unit host gets a 300-unit trackbar.
                    winForm_trackbar.Height = winFormHost.ActualHeight / 2;
                    winForm_trackbar.UpdateLayout();

                }
                this.UpdateLayout();
            }
        }

        #region Preivewkey even triggered
        //CtrlA

        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Marking Ctrl+A handled in the tunnelling phase stops ordinary KeyDown handlers below
            // the grid from running. The exact Modifiers comparison means Ctrl+Shift+A is not
            // swallowed.
            if (e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control)
            {
                e.Handled = true;
            }
        }
        #endregion

        #region Keydown Even Triggered
        private void Grid_KeyDown(object sender, KeyEventArgs e)
        {
            // The bubbling KeyDown applies the same exact-modifier check to Ctrl+A that reaches
            // the grid.
            if (e.Key == Key.A && Keyboard.Modifiers == ModifierKeys.Control)
            {
                    e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// Returns true when the summed length of the geometry's strakes, minus the length of the
        /// strake tagged with strakeId, matches the selected geometry's length within 0.01. For
        /// example, strakes of 3, 4 and 5 with strake 4 removed leave 8; a selected geometry of
        /// length 8 gives |12-4-8| = 0, so the result is true.
        /// </summary>
        bool IKernel.CheckStrakeWidthAdjustedWithStrakeGeometry(int geomId, int strakeId)
        {
            var localStrakeId = strakeId;
            var localGeomId = geomId;

            bool isValid = false;
            var selectedEntity =
                 m_modeler2dView.Entities.FirstOrDefault(p => p.EntityData != null && ((int)p.EntityData) == localStrakeId);

            // LongStrakeList is indexed with geomId before m_geomList is checked, so geomId must
            // already be valid there.
            var sumOfLengthOfAllStreaks = (m_section.LongStrakeList[localGeomId]).Sum(p => p.Length());

            if (m_section.m_geomList.ContainsKey(localGeomId) && selectedEntity != null)
            {
                // The compared length comes from m_selectedGeometry, not from the geometry for
                // geomId. geomId only gates the check through m_geomList.
                var selectedGeomLength = m_selectedGeometry.Length();
                if (Math.Abs(sumOfLengthOfAllStreaks - (((LongStrake)selectedEntity).Length()) - selectedGeomLength) < 0.01)
                {
                    isValid = true;
                }
            }
            return isValid;
        }

        void ISketcher.HighlightScantlingStiffeners(StiffenerProperty stiffenerProperty, bool _isScantling)
        {
            m_pickAnalyser.UpdateScantlingStiffenerLayer(stiffenerProperty, _isScantling);
        }

        /// <summary>
        /// Counts the geometry's vertices whose Y (or Z) equals the coordinate exactly, and returns
        /// true at two or more. With vertices (0,1,5) and (0,4,5), a Z of 5 matches twice and gives
        /// true. Because the comparison is exact, 5.0000001 would not match.
        /// </summary>
        bool ISketcher.DoesSegmentHaveSameYorZStartAndEndCoordinate(int geomId, double yorzCoord, bool IsYCoordinate)
        {
            var localyorzCoord = yorzCoord;
            if (IsYCoordinate)
            {
                //Get the geometry and its vertices and then find if there are same yorz values at the start and end
                var noOfYorZLocationMatches = m_section.m_geomList[geomId].Vertices.Where(p => p.Y == localyorzCoord).Count();
                if (noOfYorZLocationMatches >= 2)
                    return true;
            }
            else
            {
                var noOfYorZLocationMatches = m_section.m_geomList[geomId].Vertices.Where(p => p.Z == localyorzCoord).Count();
                if (noOfYorZLocationMatches >= 2)
                    return true;
            }
            return false;
        }

        void ISketcher.HighlightSegments(List<int> segmentIds, DisplayModeType displayModeType, List<int> defSegmentIds)
        {
            m_pickAnalyser.HighlightSegments(segmentIds, displayModeType, defSegmentIds);
            ResetSelection(false);
        }
        void ISketcher.SetSelectedModule(EnumModules selectedModule)
        {
            m_pickAnalyser.SetSelectedModule(selectedModule);
        }

        void ISketcher.SetNoneSelectable()
        {
            m_pickAnalyser.SetNoneSelectable();
        }

        /// <summary>
        /// Clears every label in the view whatever the value of bflag.
        /// </summary>
        void ISketcher.HideNodeID(bool bflag)
        {
            m_modeler2dView.Labels.Clear();

        }

        void ISketcher.Refresh_2DView()
        {
            m_modeler2dView.Refresh();
        }

        /// <summary>
        /// Paints the entities alternately by their position in the list: DarkSlateGray at even
        /// indexes and Gray at odd ones. It deselects each one, then regenerates the view. Four
        /// entities come out DarkSlateGray, Gray, DarkSlateGray, Gray.
        /// </summary>
        private void ResetSelection(List<Entity> entityList)
        {
            for (int i = 0; i < entityList.Count; i++)
            {
                Entity ent = entityList[i];
                if (i % 2 == 0)
                {
                    ent.Color = System.Drawing.Color.DarkSlateGray;
                    ent.ColorMethod = colorMethodType.byEntity;
                }
                else
                {
                    ent.Color = System.Drawing.Color.Gray;
                    ent.ColorMethod = colorMethodType.byEntity;
                }
                ent.Selected = false;
            }
            m_modeler2dView.Entities.Regen();
        }

        /// <summary>
        /// Get EPPLIST and clear EPP LIST and change epp color;
        /// </summary>
        /// <param name="_EppIdList"></param>
        /// <param name="_rowIndex"></param>
        void ISketcher.GetGridRowIndex(List<int> _EppIdList, int _rowIndex)
        {
            // Resolves the layer named "Shear", or null when no such layer exists.
            Layer _SherLayer = m_modeler2dView.Layers.Any(p => p.Name == "Shear") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Shear") : null;

            // Only entities that carry EntityData are collected, so grid rows map onto this
            // filtered order.
            List<Entity> groupedEpps = m_modeler2dView.Entities.Where(p => p.LayerIndex ==
                         m_modeler2dView.Layers.IndexOf(_SherLayer) && p.EntityData != null).ToList();

            ResetSelection(groupedEpps);

            // Rows are 1-based: row i selects groupedEpps[i - 1], so a _rowIndex of 3 turns the
            // third tagged shear entity red. Nothing is selected while Ctrl is held, or when
            // _rowIndex lies outside 1 to the count of _EppIdList. Only that count is used, not
            // the ids themselves.
            for (int i = 1; i <= _EppIdList.Count(); i++)
            {
                if (_rowIndex == i && !m_ControlKeyPressed)
                {
                    Entity selectedEntity = groupedEpps[i - 1];
                    selectedEntity.Color = System.Drawing.Color.Red;
                    selectedEntity.ColorMethod = colorMethodType.byEntity;
                    selectedEntity.Selected = true;
                    // The static field keeps the pick so that ZoomSelectedEntity has a target.
                    TwoDimModelerViewport.selectedEntity = selectedEntity;
                }
            }
            // Clearing only empties the local list; the entities stay in the view.
            groupedEpps.Clear();
            m_modeler2dView.Invalidate();
        }

        /// <summary>
        /// Applies the same alternating recolour as ResetSelection, but over every Shear-layer
        /// entity, including those without EntityData, and leaves their Selected flags unchanged.
        /// </summary>
        void ISketcher.ClearShearSelection()
        {
            Layer _SherLayer = m_modeler2dView.Layers.Any(p => p.Name == "Shear") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Shear") : null;

            List<Entity> groupedEpps = m_modeler2dView.Entities.Where(p => p.LayerIndex ==
                         m_modeler2dView.Layers.IndexOf(_SherLayer)).ToList();

            for (int i = 0; i < groupedEpps.Count; i++)
            {
                Entity ent = groupedEpps[i];
                if (i % 2 == 0)
                {
                    ent.Color = System.Drawing.Color.DarkSlateGray;
                    ent.ColorMethod = colorMethodType.byEntity;
                }
                else
                {
                    ent.Color = System.Drawing.Color.Gray;
                    ent.ColorMethod = colorMethodType.byEntity;
                }
            }
            m_modeler2dView.Entities.Regen();

            m_modeler2dView.Invalidate();

        }

        /// <summary>
        /// Returns point + vec * factor. For example, vec (1,0,0), point (2,3,0) and factor 4 give
        /// (6,3,0). vec is not normalised, so its own length scales the step.
        /// </summary>
        private Point3D GetPointInDirection(Vector3D vec, Point3D point, double factor)
        {
            Vector3D resultVec = vec * factor;

            point = point + resultVec;

            return point;
        }

        private void ZoomSelectedEntity(double zoomFactor)
        {
            if (selectedEntity == null) return;

            Surface entity = (Surface)selectedEntity;
            if (entity.EntityData == null) return;

            // EntityData must be a KeyValuePair whose value is the ordered outline. At least three
            // points are read, and four in the opposite-direction branch.
            KeyValuePair<int, List<Point3D>> entityData = (KeyValuePair<int, List<Point3D>>)entity.EntityData;
            List<Point3D> entityPoints = entityData.Value;

            List<ICurve> newCurves = new List<ICurve>();

            Point3D p1 = entityPoints[1];
            Point3D p2 = entityPoints[2];
            Vector3D vec1 = new Vector3D(p1, p2);
            vec1.Normalize();

            // Points from index 2 up to the second-to-last move along the unit direction from
            // point 1 to point 2 by zoomFactor * 200, so a zoomFactor of 0.5 moves each one 100
            // units. The list is edited in place, and the pair shares the list reference, so the
            // offsets carry over into the stored EntityData.
            for (int i = 2; i < entityPoints.Count - 1; i++)
            {
                entityPoints[i] = entityPoints[i] + (vec1 * zoomFactor) * 200;
            }

            // The last point moves the same distance along the unit direction from the first point
            // to the last.
            Vector3D vec2 = new Vector3D(entityPoints[0], entityPoints[entityPoints.Count - 1]);
            vec2.Normalize();
            entityPoints[entityPoints.Count - 1] = entityPoints[entityPoints.Count - 1] + (vec2 * zoomFactor) * 200;

            // Rebuilds a closed outline from consecutive edges plus a closing edge from the last
            // point to the first.
            for (int i = 1; i < entityPoints.Count; i++)
            {
                ICurve line = new Line(entityPoints[i - 1], entityPoints[i]);
                newCurves.Add(line);
            }
            newCurves.Add(new Line(entityPoints[entityPoints.Count - 1], entityPoints[0]));

            // When the two directions are opposite, the outline becomes a six-edge loop built
            // around where the first and third edges intersect. Its two extra corners are that
            // intersection moved one unit along vec1 and one unit along vec2.
            if (Vector3D.AreOpposite(vec2, vec1))
            {
                var intersections = Curve.Intersection(newCurves[0], newCurves[2]);
                if (intersections != null && intersections.Length > 0)
                {
                    Point3D oppositePoint1 = intersections[0].Clone() as Point3D;
                    oppositePoint1.TransformBy(new Translation(vec1));
                    Point3D oppositePoint2 = intersections[0].Clone() as Point3D;
                    oppositePoint2.TransformBy(new Translation(vec2));

                    newCurves.Clear();
                    newCurves.Add(new Line(oppositePoint1, entityPoints[0]));

                    newCurves.Add(new Line(entityPoints[0], entityPoints[3]));
                    newCurves.Add(new Line(entityPoints[3], oppositePoint2));

                    newCurves.Add(new Line(oppositePoint2, entityPoints[1]));

                    newCurves.Add(new Line(entityPoints[1], entityPoints[2]));
                    newCurves.Add(new Line(entityPoints[2], oppositePoint1));
                }
            }

            CompositeCurve compositeCurve = new CompositeCurve(newCurves);
            // SortAndOrient chains the edges into one connected, consistently oriented loop before
            // CreatePlanar builds the surface.
            compositeCurve.SortAndOrient();

            Surface surface = Surface.CreatePlanar(compositeCurve);
            surface.ColorMethod = colorMethodType.byLayer;
            surface.LayerIndex = entity.LayerIndex;
            surface.Color = entity.Color;

            // Keeping the same EntityData pair means its key still identifies the surface on the
            // next zoom.
            surface.EntityData = entityData;
            surface.Selected = entity.Selected;

            Layer _ShearlLayer = m_modeler2dView.Layers.Any(p => p.Name == "Shear") ? m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Shear") : null;


            // The old surface is found by matching key and replaced at the same index, so the
            // entity order used by GetGridRowIndex is preserved.
            for (int i = 0; i < m_modeler2dView.Entities.Count; i++)
            {
                if (m_modeler2dView.Entities[i].LayerIndex == m_modeler2dView.Layers.IndexOf(_ShearlLayer) &&
                           m_modeler2dView.Entities[i] is Surface && m_modeler2dView.Entities[i].EntityData != null)
                {
                    KeyValuePair<int, List<Point3D>> entityD = (KeyValuePair<int, List<Point3D>>)m_modeler2dView.Entities[i].EntityData;
                    if (entityData.Key == entityD.Key)
                    {
                        m_modeler2dView.Entities.RemoveAt(i);
                        m_modeler2dView.Entities.Insert(i, surface);
                        break;
                    }
                }
            }

            double value = 0;
            // The zoom map is keyed by entity, so the old surface's entry is dropped and the new
            // surface is recorded with the current trackbar value.
            if (m_SlectedZoomList.TryGetValue(entity, out value))
            {
                m_SlectedZoomList.Remove(entity);
            }

            m_SlectedZoomList.Add(surface, trackbar_ZoomAllEpp.Value);

            // Regen rebuilds the entity graphics, then Invalidate and Refresh redraw the view.
            m_modeler2dView.Entities.Regen();

            m_modeler2dView.Invalidate();

            m_modeler2dView.Refresh();
        }

        #endregion
    }
}
