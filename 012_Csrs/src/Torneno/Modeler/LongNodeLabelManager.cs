/*
 * Places node-ID text labels in the section's viewport, each pushed off its node to a spot clear
 * of the section's curves. One cached instance is kept per section: GetNodeLabelManager reuses it
 * for the same section and otherwise removes the old labels from the viewport before building a
 * new manager. Construction flattens all geometry curves and computes a Y–Z bounding box whose
 * middle serves as the reference centre. AddNodeLabel asks GetNodePosition for an offset point and
 * alignment, and GetTransformedPosition refines the offset direction to split the curves meeting
 * at the node. Labels start hidden and appear only through ShowLabels or SetVisibility.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Enum;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Point = devDept.Geometry.Point3D;
using Vector = devDept.Geometry.Vector3D;
using Line = devDept.Eyeshot.Entities.Line;


namespace Csrs.Modeler
{
    partial class LongNodeLabelManager : INodeLabelManager
    {
        #region data member
        /// <summary>
        /// One instance shared by every GetNodeLabelManager call, replaced whenever a different
        /// section is requested.
        /// </summary>
        private static LongNodeLabelManager m_LongNodeLabelManager;
        private SectionGeometry m_SectionGeometry;
        /// <summary>
        /// Maps node ID to its label; the same label objects are also held in the viewport's Labels
        /// collection, so both must be changed together.
        /// </summary>
        private Dictionary<int, TextOnly> m_LabelList;
        /// <summary>
        /// Middle of the Y–Z bounding box with X fixed at 0; every label direction is measured from
        /// this point.
        /// </summary>
        Point m_BoxMid;
        Point m_BoxMax;
        Point m_BoxMin;
        /// <summary>
        /// Flattened curves of all section geometries, which the label offsets are steered around.
        /// </summary>
        List<ICurve> m_AllGeometryCurves;
        #endregion

        #region constructor
        public LongNodeLabelManager(SectionGeometry section)
        {
            m_SectionGeometry = section;
            m_LabelList = new Dictionary<int, TextOnly>();
            m_AllGeometryCurves = new List<ICurve>();
            // Curves must be gathered before the bounding box is set, because the box prefers
            // curve points over node positions.
            GetAllCurves();
            SetBoundingBox();
        }
        #endregion

        #region method
        internal static INodeLabelManager GetNodeLabelManager(SectionGeometry section)
        {
            // A null section never matches, so it always yields a fresh manager.
            if (section != null && m_LongNodeLabelManager != null && section == m_LongNodeLabelManager.m_SectionGeometry)
            {
                return m_LongNodeLabelManager;
            }
            if (m_LongNodeLabelManager != null)
            {
                // Old labels are taken out of the old section's viewport so they do not linger
                // after the manager switches sections.
                m_LongNodeLabelManager.ClearLabels();
            }
            m_LongNodeLabelManager = new LongNodeLabelManager(section);
            return m_LongNodeLabelManager;
        }
        void ClearLabels()
        {
            if (m_LabelList != null && m_LabelList.Count > 0)
            {
                List<TextOnly> labels = m_LabelList.Values.ToList();
                if (m_SectionGeometry != null)
                {
                    foreach (var item in labels)
                    {
                        m_SectionGeometry.m_viewPort.Labels.Remove(item);
                    }
                }
                m_LabelList.Clear();
            }
        }
        void GetAllCurves()
        {
            if (m_SectionGeometry == null ||
                m_SectionGeometry.m_geomList == null ||
                m_SectionGeometry.m_geomList.Count == 0)
            {
                return;
            }
            List<ModelGeometry> geometryList = m_SectionGeometry.m_geomList.Values.ToList();
            foreach (ModelGeometry item in geometryList)
            {
                if (item != null && item.CurveList != null && item.CurveList.Count > 0)
                {
                    // Curves are split into individual pieces so each segment can be intersected
                    // on its own; no duplicate check is made here, unlike in UpdateGeometry.
                    m_AllGeometryCurves.AddRange(item.GetIndividualCurves().ToList());
                }
            }
        }

        public override void UpdateGeometry(ModelGeometry geom)
        {
            if (geom != null && geom.CurveList != null)
            {
                foreach (ICurve item in geom.GetIndividualCurves().ToList())
                {
                    bool isStored = false;
                    foreach (ICurve curve in m_AllGeometryCurves)
                    {
                        // A stored curve with the same endpoints, in either direction, counts as
                        // the same curve, and the item is added only when none matches.
                        if ((curve.StartPoint == item.StartPoint && curve.EndPoint == item.EndPoint) || (curve.StartPoint == item.EndPoint && curve.EndPoint == item.StartPoint))
                        {
                            isStored = true;
                            break;
                        }
                    }
                    if (!isStored)
                    {
                        m_AllGeometryCurves.Add(item);
                    }
                }
            }
            if (geom?.NodeList?.Values != null)
            {
                List<int> NodeIds = new List<int>();
                // Each entry holds a list of node IDs, and the lists are flattened so every node
                // of the changed geometry gets its label rebuilt.
                foreach (List<int> nodeids in geom.NodeList.Values.ToList())
                {
                    NodeIds.AddRange(nodeids.ToList());
                }
                if (NodeIds != null && NodeIds.Count > 0)
                {
                    foreach (int item in NodeIds)
                    {
                        // Removing first is required because AddNodeLabel skips IDs already
                        // present, so the label would otherwise keep its old position.
                        RemoveNodeLabel(item);
                        AddNodeLabel(item);
                    }
                }
            }
        }
        void SetBoundingBox()
        {
            List<Point> points = null;
            if (m_AllGeometryCurves != null && m_AllGeometryCurves.Count > 0)
            {
                points = CommonMethods.GetPointList(m_AllGeometryCurves);
            }
            else if(m_SectionGeometry != null &&
                m_SectionGeometry.NodeList != null && 
                m_SectionGeometry.NodeList.Count > 0)
            {
                // With no curves, node positions alone define the box.
                List<CsrsPoint> nodelist = m_SectionGeometry.NodeList.Values.ToList();
                points = new List<Point>();
                foreach (CsrsPoint item in nodelist)
                {
                    if (item != null && item.Position != null)
                    {
                        points.Add(item.Position);
                    }
                }
            }
          
            // With neither curves nor nodes, points stays null; the box middle is set only when
            // both corners come back non-null.
            Utility.BoundingBox(points, out m_BoxMin, out m_BoxMax);
            if (m_BoxMin != null && m_BoxMax != null)
            {
                // Example: Y from -5 to 15 and Z from 0 to 40 give a middle of (0, 5, 20).
                m_BoxMid = new Point(0, (m_BoxMin.Y + m_BoxMax.Y) / 2, (m_BoxMin.Z + m_BoxMax.Z) / 2);
            }
        }
        public override void ReCreateLabels()
        {
            //recreate all labels
            ClearLabels();
            // Fresh collections are needed because CreateLabels returns early while any label
            // exists, and the curves would otherwise be gathered twice.
            m_LabelList = new Dictionary<int, TextOnly>();
            m_AllGeometryCurves = new List<ICurve>();
            GetAllCurves();
            SetBoundingBox();

            CreateLabels();
        }
        public override void CreateLabels()
        {
            if (m_SectionGeometry == null || m_SectionGeometry.NodeList == null || m_SectionGeometry.NodeList.Count == 0)
            {
                return;
            }
            // Existing labels block a full rebuild; ReCreateLabels clears them first.
            if(m_LabelList != null && m_LabelList.Count > 0)
            {
                return;
            }
            foreach (var item in m_SectionGeometry.NodeList)
            {
                AddNodeLabel(item.Key);
            }
        }
        public override void AddNodeLabel(int ID)
        {
            CsrsPoint node;
            // An unknown ID leaves node null, and nothing is added.
            m_SectionGeometry.NodeList.TryGetValue(ID, out node);
            if(node != null && node.Position != null)
            {
                // The box is grown first so the node lies inside it when the ray from the middle
                // is cast.
                UpdateBoundingBox(node.Position);
                ContentAlignment alignment = ContentAlignment.BottomLeft;
                Point labelPoint = node.Position;
                try
                {
                    labelPoint = GetNodePosition(ID, node.Position, out alignment);
                }
                catch (Exception ex)
                {
                    if (labelPoint == null)
                    {
                        labelPoint = node.Position;
                    }
                    Csrs.Common.Logger.Instance.Log(ex.Message, EnumCategory.Debug, EnumPriority.High);
                }
                TextOnly label = new TextOnly(labelPoint, ID.ToString(), new Font("Tahoma", 8), Color.Black);
                // A label built for an ID that already exists is discarded, keeping one label per
                // node.
                if (m_LabelList != null && !m_LabelList.Keys.Contains(ID))
                {
                    m_LabelList.Add(ID, label);
                    // New labels start hidden and cannot be picked.
                    label.Visible = false;
                    label.Selectable = false;
                    label.Alignment = alignment;
                    m_SectionGeometry.m_viewPort.Labels.Add(label);
                }
            }
           
        }
        public override void RemoveNodeLabel(int ID)
        {
            if(m_LabelList != null && m_LabelList.Count > 0)
            {
                TextOnly label;
                m_LabelList.TryGetValue(ID, out label);
                // A missing ID is ignored.
                if(label != null)
                {
                    m_SectionGeometry.m_viewPort.Labels.Remove(label);
                    m_LabelList.Remove(ID);
                }
            }
        }
        public override void SetVisibility(int ID, bool IsVisible)
        {
            if (m_LabelList == null || m_LabelList.Count == 0)
            {
                return;
            }
            TextOnly label;
            m_LabelList.TryGetValue(ID, out label);
            if(label != null)
            {
                label.Visible = IsVisible;
            }
        }
        public override void ShowLabels(bool show)
        {
            if (m_LabelList == null || m_LabelList.Count == 0)
            {
                return;
            }
            List<TextOnly> labelList = m_LabelList.Values.ToList();
            foreach (var item in labelList)
            {
                item.Visible = show;
            }
        }
        public override int GetLabelsCount()
        {
            if (m_LabelList != null)
            {
                return m_LabelList.Count;
            }
            return 0;
        }
        void UpdateBoundingBox(Point point)
        {
            if (m_BoxMax == null || m_BoxMin == null)
            {
                return;
            }
            bool IsUpdateBox = false;
            // Only Y and Z are tracked, matching the YZ-plane angles used for placement, and the
            // box corners are changed in place. Example: a box with Y from 0 to 10 and a node at Y
            // = 14 raises the maximum to 14 and moves the middle Y from 5 to 7.
            if (point.Y > m_BoxMax.Y)
            {
                m_BoxMax.Y = point.Y;
                IsUpdateBox = true;
            }
            else if (point.Y < m_BoxMin.Y)
            {
                m_BoxMin.Y = point.Y;
                IsUpdateBox = true;
            }
            if (point.Z > m_BoxMax.Z)
            {
                m_BoxMax.Z = point.Z;
                IsUpdateBox = true;
            }
            else if (point.Z < m_BoxMin.Z)
            {
                m_BoxMin.Z = point.Z;
                IsUpdateBox = true;
            }
            if (IsUpdateBox)
            {
                // The middle is recomputed only when a bound moved; its X stays as SetBoundingBox
                // set it.
                m_BoxMid.Y = (m_BoxMin.Y + m_BoxMax.Y) / 2;
                m_BoxMid.Z = (m_BoxMin.Z + m_BoxMax.Z) / 2;
            }
           
        }
        Point GetNodePosition(int ID,
           Point point,
           out ContentAlignment _alignment)
        {
            _alignment = ContentAlignment.BottomLeft;
            if (point == null)
            {
                return null;
            }
            bool IsBelowPointExist = false;
            bool IsUpperPointExist = false;
            // A copy is moved so that the node's own Position is left untouched.
            Point nodePoint = new Point(point.X, point.Y, point.Z);
            Vector vec1 = new Vector(m_BoxMid, nodePoint);
            // The line follows the ray from the box middle through the node, and the curves it
            // crosses show which sides of the node are blocked.
            Line line = CommonMethods.GetLineAlongVector(m_BoxMid, vec1, true);
            List<Point> intersectPoints;
            List<ICurve> intersectedCurves = GetIntersectedCurves(line, m_AllGeometryCurves, out intersectPoints);
            // farPoint is whichever end of that line is not the box middle, giving the outward
            // direction.
            Point farPoint = m_BoxMid == line.StartPoint ? line.EndPoint : line.StartPoint;

            // vec2 points from the node toward the middle, and vec3 points from the node outward.
            Vector vec2 = new Vector(nodePoint, m_BoxMid);
            vec2.Normalize();
            Vector vec3 = new Vector(nodePoint, farPoint);
            vec3.Normalize();
            foreach (var item in intersectPoints)
            {
                if (item == nodePoint)
                {
                    continue;
                }
                Vector vecTemp = new Vector(nodePoint, item);
                vecTemp.Normalize();
                // A crossing opposite to vec2 lies beyond the node, away from the middle, and sets
                // IsBelowPointExist; a crossing opposite to vec3 lies between the node and the
                // middle and sets IsUpperPointExist.
                if (Vector.AreOpposite(vecTemp, vec2))
                {
                    IsBelowPointExist = true;
                }
                else if (Vector.AreOpposite(vecTemp, vec3))
                {
                    IsUpperPointExist = true;
                }
                if (IsBelowPointExist & IsUpperPointExist)
                {
                    break;
                }
            }

            // GetTransformedPosition is told which side is used: outward when nothing lies beyond
            // the node, inward otherwise.
            Vector vec4 = GetTransformedPosition(nodePoint, intersectedCurves, IsBelowPointExist);
            
            double labelAngle = 0;
            // With nothing beyond the node, the label moves 50 units outward; otherwise, if the
            // side toward the middle is free, it moves 50 units inward. If both sides are crossed,
            // it stays on the node with angle 0 and MiddleLeft alignment.
            if (!IsBelowPointExist)
            {
                if (vec4 != null)
                {
                    vec3 = vec4;
                }
                vec3 *= 50;
                nodePoint.TransformBy(new Translation(vec3));
                // The angle is measured in the YZ plane from the downward direction (0, -1, 0) to
                // the offset.
                labelAngle = GetAngleBetVectors(new Vector(0, -1, 0), vec3, EPlaneType.YZ);
            }
            else if (!IsUpperPointExist)
            {
                if (vec4 != null)
                {
                    vec2 = vec4;
                }
                vec2 *= 50;
                nodePoint.TransformBy(new Translation(vec2));
                labelAngle = GetAngleBetVectors(new Vector(0, -1, 0), vec2, EPlaneType.YZ);
            }
            // Exact quarter angles get centred alignments, and the remaining ranges, in degrees
            // from 0 to 360, pick a corner or side. Example: 100° falls in (90, 135] and gives
            // BottomRight, while exactly 45° gives MiddleLeft.
            if (NumberCheckingHelper.IsEqual(labelAngle, 0) || NumberCheckingHelper.IsEqual(labelAngle, 360))
            {
                _alignment = ContentAlignment.MiddleLeft;
            }
            else if (NumberCheckingHelper.IsEqual(labelAngle, 270))
            {
                _alignment = ContentAlignment.TopCenter;
            }
            else if (NumberCheckingHelper.IsEqual(labelAngle, 90))
            {
                _alignment = ContentAlignment.BottomCenter;
            }
            else if (NumberCheckingHelper.IsEqual(labelAngle, 180))
            {
                _alignment = ContentAlignment.MiddleRight;
            }
            else if (labelAngle > 315 || labelAngle <= 45)
            {
                _alignment = ContentAlignment.MiddleLeft;
            }
            else if (labelAngle > 45 && labelAngle < 90)
            {
                _alignment = ContentAlignment.BottomLeft;
            }
            else if (labelAngle > 90 && labelAngle <= 135)
            {
                _alignment = ContentAlignment.BottomRight;
            }
            else if (labelAngle > 135 && labelAngle <= 225)
            {
                _alignment = ContentAlignment.MiddleRight;
            }
            else if (labelAngle > 225 && labelAngle < 270)
            {
                _alignment = ContentAlignment.TopRight;
            }
            else if (labelAngle > 270 && labelAngle <= 315)
            {
                _alignment = ContentAlignment.TopLeft;
            }
            return nodePoint;
        }
        Vector GetTransformedPosition( Point nodePoint,
            List<ICurve> intersectedCurves,
            bool IsInward
            )
        {
            Vector crossVec = null;
            Vector transformOutput = null;
            Vector transformInward = null;
            // The loop walks a copy because the list itself is edited: curves that do not pass
            // through the node are dropped.
            foreach (var item in intersectedCurves.ToList())
            {
                if (!IsPointAlongCurve(item, nodePoint))
                {
                    intersectedCurves.Remove(item);
                    continue;
                }
                // A curve with the node inside it is replaced by two lines from the node, along
                // its tangent and the reverse tangent, so afterwards the node is an end of every
                // kept curve.
                if (nodePoint != item.StartPoint && nodePoint != item.EndPoint)
                {
                    double paramPosition = 0;
                    if (item.ClosestPointTo(nodePoint, out paramPosition))
                    {
                        Vector tangent = item.TangentAt(paramPosition);
                        Line lineNew = CommonMethods.GetLineAlongVector(nodePoint, tangent, false);
                        intersectedCurves.Add(lineNew);
                        tangent *= -1;
                        lineNew = CommonMethods.GetLineAlongVector(nodePoint, tangent, false);
                        intersectedCurves.Add(lineNew);
                        intersectedCurves.Remove(item);
                    }
                }
            }
            // With fewer than two curves at the node there is no gap to split, and the caller
            // keeps the plain ray direction.
            if (intersectedCurves.Count < 2)
            {
                return null;
            }
            //find vector along the direction between nodePoint and m_mid;
            if (IsInward)
            {
                crossVec = new Vector(nodePoint, m_BoxMid);
            }
            else
            {
                crossVec = new Vector(m_BoxMid, nodePoint);
            }
            //find input vector in the direction towards the centre of span
            //find transform output vector in  the direction towards the centre of span
            double inputMin = 360;
            double outputMin = 360;
            foreach (var item in intersectedCurves)
            {
                Point startP = item.StartPoint;
                Point endP = item.EndPoint;
                // Each curve becomes a direction leaving the node, with its ends swapped when the
                // node is its end point.
                if (nodePoint == item.EndPoint)
                {
                    startP = item.EndPoint;
                    endP = item.StartPoint;
                }
                Vector vec = new Vector(startP, endP);
                double angle = GetAngleBetVectors(vec, crossVec, EPlaneType.YZ);
                // transformInward ends up as the curve with the smallest angle from it round to
                // crossVec, and transformOutput as the one with the smallest angle from crossVec
                // round to it, so the two bound the gap holding crossVec.
                if(angle < inputMin)
                {
                    inputMin = angle;
                    transformInward = vec;
                }
                angle = GetAngleBetVectors(crossVec, vec, EPlaneType.YZ);
                if(angle < outputMin)
                {
                    outputMin = angle;
                    transformOutput = vec;
                }
            }
            if(transformOutput != null && transformInward != null)
            {
                double totalAngle = outputMin + inputMin;
                Line line = CommonMethods.GetLineAlongVector(nodePoint, transformInward,false);
                // Turning the inward curve by half the total gap, converted to radians, about the
                // -X axis through the node gives the gap's bisector. Example: gaps of 60° and 40°
                // make a 100° opening and a 50° turn.
                line.Rotate(totalAngle / 2 * Math.PI / 180, new Vector(-1,0,0), nodePoint);
                Point startP = line.StartPoint;
                Point endP = line.EndPoint;
                // The direction is again taken away from the node and normalized, so the caller's
                // factor of 50 is the offset length.
                if(nodePoint == line.EndPoint)
                {
                    startP = line.EndPoint;
                    endP = line.StartPoint;
                }
                Vector vec = new Vector(startP, endP);
                vec.Normalize();
                return vec;
            }
            return null;
        }
        #endregion
    }
}
