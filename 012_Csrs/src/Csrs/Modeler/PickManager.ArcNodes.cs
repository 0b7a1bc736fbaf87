/*
 * Keeps the node display rows in step with arc geometry picked in the modeler, and wraps the
 * dialog service for yes/no and OK prompts. An arc update moves a neighbouring segment's last
 * point to the arc start, writes the arc end, radius and Arc connection type into a row, and sets
 * coordinates on the last row. Arc coordinates are rounded to two decimals.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Point3D = devDept.Geometry.Point3D;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler
{ 
    internal partial class PickManager
    {
        private int UpdatePreceedingEdgeNode(Point3D pt, Arc arc, int edgeId1, int edgeId2)
        {
            List<int> preeceedingSegPts;
            // The picked point chooses the edge: if it equals the end point of the first edge's
            // curve, that segment index is kept, otherwise the second edge's index is used. Either
            // way the map is read at segIndex + 1, so an entry must exist past that segment.
            int segIndex = m_selGeometry.GetSegmentIndex(edgeId1);
            // updating preeceeding node from first
            if (pt.Equals(m_selGeometry.CurveList[segIndex].EndPoint))
            {
                preeceedingSegPts = m_selGeometry.SegmentArrayDimensionPointMap[segIndex + 1];
            }
            else //if second
            {
                segIndex = m_selGeometry.GetSegmentIndex(edgeId2);
                preeceedingSegPts = m_selGeometry.SegmentArrayDimensionPointMap[segIndex + 1];
            }
            // Takes the last point id of that entry, so the list must not be empty.
            int ptId = preeceedingSegPts[preeceedingSegPts.Count - 1];
            NodeDisplay pNode;
            int index;
            GetNodeDisplayIndex(ptId, out pNode, out index);
            pNode.Y.Value =  Math.Round(((Point2D)arc.StartPoint).Y, 2);
            pNode.Z.Value = Math.Round(arc.StartPoint.Z, 2);
            // Returns the position after the matching row, e.g. a row found at index 3 gives 4.
            return ++index;
        }

        private void UpdateNodeAsArc(int nodeId, Arc arc)
        {
            // Here nodeId is used as a position in the collection, not matched against NodeID.
            NodeDisplay node = this.NodeDisplayCollection[nodeId];
            node.Y.Value = Math.Round(((Point2D)arc.EndPoint).Y, 2);
            node.Z.Value = Math.Round(arc.EndPoint.Z, 2);
            node.ConnectionType.Value = ConnectionType.Arc;
            node.Radius.Value = Math.Round(((Circle)arc).Radius, 2);
        }

        private void CreateSucceedingLine(double y, double z)
        {
            // Assumes the collection is not empty.
            NodeDisplay node = NodeDisplayCollection[NodeDisplayCollection.Count - 1]; //last point is the new point
            node.Y.Value = y;
            node.Z.Value = z;
        }

        private void GetNodeDisplayIndex(int nodeId, out NodeDisplay _nodeDisplay, out int _index)
        {
            // With no match the out node is a new NodeDisplay outside the collection and the index
            // ends at Count - 1, or -1 when the collection is empty.
            _index = -1;
            _nodeDisplay = new NodeDisplay();
            foreach (NodeDisplay tmp in NodeDisplayCollection)
            {
                _index++;
                if (tmp.NodeID.Value == nodeId)
                {
                    _nodeDisplay = tmp;
                    break;
                }
            }
        }

        /// <summary>
        /// Raising confirmation with respective message title and message content
        /// </summary>
        /// <param name="_sTitle"></param>
        /// <param name="_sContent"></param>
        /// <returns></returns>
        internal bool OnRaiseConfirmation(string _sTitle, string _sContent)
        {
            bool bResult = false;
            // Only an explicit true from the dialog yields true; false or null gives false.
            if (m_dialogService.IsConfirmed(_sTitle, _sContent, MessageBoxButton.YesNo) == true)
            {
                return !bResult;
            }

            return bResult;
        }

        /// <summary>
        /// Raising notification with respective notification title and content.
        /// </summary>
        /// <param name="_sTitle"></param>
        /// <param name="_sContent"></param>
        /// <returns></returns>
        internal bool OnRaiseNotification(string _sTitle, string _sContent)
        {
            bool bResult = false;
            m_dialogService.ShowMessage(_sTitle, _sContent, MessageBoxButton.OK, MessageBoxImage.Asterisk, null);

            // Always returns false once the message has been shown.
            return bResult;
        }
    }
}
