using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Copies the edited node's coordinates into the section's node, then converts its edge
        /// according to the pair of old and requested connection types. It returns true only when a
        /// conversion ran. Arc to arc only updates the radius and returns false.
        /// </summary>
        public static bool UpdateNodeDisplay(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            var result = false;
            var secmdl = secModelAccess.GetSecModelById(secID);
            var geommdl = geometryAccess.GetAllGeometryOfElement(secID, geomID);

            var targetNd = geommdl.nodeDisplays.FirstOrDefault(x => x.NodeID.Equals(nodeDisplay.NodeID));


            targetNd = nodeDisplay;
            var val = secmdl.Nodes.FirstOrDefault(x => x.ID.Equals(targetNd.NodeStateID));
            if (val != null)
            {
                (val).Northing = (targetNd.Northing.Value);
                (val).Easting = (targetNd.Easting.Value);
            }

            var edg = secmdl.Edges.FirstOrDefault(x => x.ID.Equals(targetNd.EdgeStateID));
            if (edg != null)
            {
                var tpl = Tuple.Create(edg.ConnectionType, targetNd.ConnectionType);
                if (m_convertConenction.ContainsKey(tpl))
                {
                    result = m_convertConenction[tpl](secID, geomID, targetNd);
                }
                else if (edg.ConnectionType == ConnectionType.Arc && targetNd.ConnectionType == ConnectionType.Arc)
                {
                    //no change just update the data in cache
                    ((Arc)edg).Radius = targetNd.Radius.Value;
                }
            }
            return result;
        }

        private static bool LineToArc(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            // Any exception makes the conversion report false.
            try
            {
                var secmdl = secModelAccess.GetSecModelById(secID);
                var geommdl = geometryAccess.GetAllGeometryOfElement(secID, geomID);
                var edg = edgeAccess.GetEdgeById(secID, geomID, nodeDisplay.EdgeStateID.Value);
                // The old edge is removed first, and the replacement is built from the node
                // display.
                edgeAccess.RemoveEdgeById(secID, geomID, edg.ID);
                int id = AddArc(secID, geomID, nodeDisplay);
                var arc = edgeAccess.GetEdgeById(secID, geomID, id);
                nodeDisplay.EdgeStateID = id;
                // AddUniqueItem keeps the geometry's edge list free of a repeated id.
                geommdl.Edges.AddUniqueItem(id);
                edg = arc;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        private static bool LineToSpline(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = secModelAccess.GetSecModelById(secID);
                var geommdl = geometryAccess.GetAllGeometryOfElement(secID, geomID);
                var edg = edgeAccess.GetEdgeById(secID, geomID, nodeDisplay.EdgeStateID.Value);
                edgeAccess.RemoveEdgeById(secID, geomID, edg.ID);
                int id = AddSpline(secID, geomID, nodeDisplay);
                edg = edgeAccess.GetEdgeById(secID, geomID, id);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        private static bool ArcToLine(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = secModelAccess.GetSecModelById(secID);
                var geommdl = geometryAccess.GetAllGeometryOfElement(secID, geomID);
                var edg = edgeAccess.GetEdgeById(secID, geomID, nodeDisplay.EdgeStateID.Value);
                edgeAccess.RemoveEdgeById(secID, geomID, edg.ID);
                int id = AddLineSegment(secID, geomID, nodeDisplay);
                var line = edgeAccess.GetEdgeById(secID, geomID, id);
                nodeDisplay.EdgeStateID = id;
                // A line has no radius or direction, so the arc-only values are cleared.
                nodeDisplay.Radius = null;
                nodeDisplay.IsClockwise = false;
                geommdl.Edges.AddUniqueItem(id);
                edg = line;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        private static bool ArcToSpline(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = secModelAccess.GetSecModelById(secID);
                var geommdl = geometryAccess.GetAllGeometryOfElement(secID, geomID);
                var edg = edgeAccess.GetEdgeById(secID, geomID, nodeDisplay.EdgeStateID.Value);
                edgeAccess.RemoveEdgeById(secID, geomID, edg.ID);
                int id = AddSpline(secID, geomID, nodeDisplay);
                // A spline has no radius or direction, so the arc-only values are cleared.
                nodeDisplay.Radius = null;
                nodeDisplay.IsClockwise = false;
                edg = edgeAccess.GetEdgeById(secID, geomID, id);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        private static bool SplineToArc(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = secModelAccess.GetSecModelById(secID);
                var edg = edgeAccess.GetEdgeById(secID, geomID, nodeDisplay.EdgeStateID.Value);
                int edgeId = edg.ID;
                NodeDisplay nxtNd = nodeDisplayAccess.GetNextNodeDisplay(secID, geomID, nodeDisplay);
                NodeDisplay prvNd = nodeDisplayAccess.GetPreviousNodeDisplay(secID, geomID, nodeDisplay);
                // The arc is added before the spline is split, so its id is known for the final
                // assignment.
                int arcId = AddArc(secID, geomID, nodeDisplay);

                int nodemergeid = 0;
                if (prvNd != null && prvNd.ConnectionType == ConnectionType.Spline)
                {
                    var ndlen = edg.nodeIds.Count;
                    var ndindex = edg.nodeIds.IndexOf(nodeDisplay.NodeStateID.Value);
                    // This holds only when the node is past the start of the spline (index above
                    // 0). A node not found gives -1, so the check fails and the split is skipped.
                    if ((ndlen - ndindex) < ndlen)
                    {
                        // Takes the tail of the spline, starting with the edited node. With 5
                        // nodes and the node at index 2, this is 3 nodes.
                        var nxtNodes = edg.nodeIds.GetRange(ndindex, ndlen - ndindex).ToList();
                        // The tail needs at least two nodes to form its own edge.
                        var ready = nxtNodes.Count >= 2;

                        // Collects the displays of the tail nodes, not counting the edited node,
                        // so they can be pointed at the new edge.
                        var lst = geometryAccess.GetAllGeometryOfElement(secID, geomID).nodeDisplays.Where(fl =>
                                fl.NodeStateID != nodeDisplay.NodeStateID
                                && nxtNodes.Any(id => id == fl.NodeStateID))
                            .ToList();
                        if (ready)
                        {
                            secmdl.Edges.Remove(edg);
                            var geom = secmdl.Geometries.FirstOrDefault(x => x.Id == geomID);
                            if (geom != null) geom.Edges.Remove(edgeId);
                            // The tail becomes a separate edge, and the old spline is taken out of
                            // both the section and the geometry before it.
                            nodemergeid = edgeAccess.AddArcWOCenter(secID, geomID,
                                nxtNodes, 0);
                            // The shared edge object takes the new id, so the later branch for a
                            // following spline node picks up this id.
                            edg.ID = nodemergeid;
                        }

                        if (nodemergeid > 0)
                        {
                            foreach (NodeDisplay n1 in lst)
                            {
                                n1.ConnectionType = ConnectionType.Spline;
                                n1.EdgeStateID = nodemergeid;
                            }
                        }

                        // Cuts the original node list back to the nodes before the edited one.
                        // With 5 nodes and index 2, 2 nodes are left.
                        edg.nodeIds.RemoveRange(ndindex, ndlen - ndindex);
                    }
                }
                else if (prvNd != null)
                {
                    edg.nodeIds.Remove(nodeDisplay.NodeStateID.Value);
                }
                if (nxtNd != null && nxtNd.ConnectionType == ConnectionType.Spline)
                {
                    edg.nodeIds.Remove(nodeDisplay.NodeStateID.Value);
                    nodemergeid = (edg.ID);
                }
                else if (nxtNd != null)
                {
                    edg.nodeIds.Remove(nodeDisplay.NodeStateID.Value);
                    // A spline with fewer than two nodes can't stay, so it is dropped from the
                    // section and from the geometry's edge list.
                    if (edg.nodeIds.Count < 2)
                    {
                        secmdl.Edges.Remove(edg);
                        var pn = secmdl.Geometries.FirstOrDefault(x => x.Id == geomID);
                        if (pn != null)
                        {
                            pn.Edges.Remove(edgeId);
                        }
                    }
                }
                edg = edgeAccess.GetEdgeById(secID, geomID, arcId);
                // The edited node now belongs to the new arc.
                nodeDisplay.EdgeStateID = arcId;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
