/*
 * Applies an edited node display to a section's cached model, and replaces the node's edge when
 * the requested connection type differs from the edge's current one. UpdateNodeDisplay copies the
 * node's Z and Y into the section's global node, then looks up a converter in m_convertConenction
 * by the pair (current edge type, requested type). The private converters below fetch the section
 * and geometry models by id. They drop or trim the old edge, create the new one from the same
 * display, and return false if any step throws. An arc that stays an arc only has its radius
 * refreshed.
 */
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
        /// Returns true only when a converter ran and succeeded; a coordinate-only edit or an arc
        /// radius edit leaves it false. Null Z, Y or Radius values fall back to 0.
        /// </summary>
        public static bool UpdateNodeDisplay(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            var result = false;
            var secmdl = GetSectionModel(secID);
            var geommdl = GetGeometryModel(secID, geomID);

            var targetNd = geommdl.GeometryDisplayList.FirstOrDefault(x => x.NodeID.Value.Equals(nodeDisplay.NodeID.Value));


            targetNd = nodeDisplay;
            // If no global node has this NodeID, coordinates are not written, but the edge
            // handling below still runs.
            var sectionNode = secmdl.GlobalNodeList.FirstOrDefault(x => x.NodeID.Value.Equals(targetNd.NodeID.Value));
            if (sectionNode != null)
            {
                (sectionNode).Z.Value = (targetNd.Z.Value ?? 0);
                (sectionNode).Y.Value = (targetNd.Y.Value ?? 0);
            }

            // The edge is found through the display's EdgeId; if none matches, nothing is
            // converted and false is returned.
            var edg = secmdl.GlobalEdgeList.FirstOrDefault(x => x.EdgeID.Value.Equals(targetNd.EdgeId.Value));
            if (edg != null)
            {
                // For example, an existing Line edge whose display now asks for Arc gives the key
                // (Line, Arc), which selects the line-to-arc entry.
                var tpl = Tuple.Create(edg.ConnectionType.Value, targetNd.ConnectionType.Value);
                if (m_convertConenction.ContainsKey(tpl))
                {
                    // The converter receives the caller's display object, so changes it makes to
                    // EdgeId, Radius or IsClockwise are seen by the caller.
                    result = m_convertConenction[tpl](secID, geomID, targetNd);
                }
                else if (edg.ConnectionType == ConnectionType.Arc && targetNd.ConnectionType == ConnectionType.Arc)
                {
                    //no change just update the data in cache
                    ((Arc)edg).Radius.Value = targetNd.Radius.Value ?? 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Removes the line, builds an arc from the display, points the display at the new edge id
        /// and registers that id on the geometry; AddUniqueItem keeps the id from being listed
        /// twice.
        /// </summary>
        private static bool LineToArc(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = GetSectionModel(secID);
                var geommdl = GetGeometryModel(secID, geomID);
                var edg = GetEdge(secID, geomID, nodeDisplay.EdgeId.Value);
                RemoveEdge(secID, geomID, edg.EdgeID);
                int id = CreateArc(secID, geomID, nodeDisplay);
                var arc = GetEdge(secID, geomID, id);
                nodeDisplay.EdgeId.Value = id;
                geommdl.EdgeList.AddUniqueItem(id);
                edg = arc;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Swaps the line for a spline built from the display; unlike LineToArc, it changes neither
        /// the display's EdgeId nor the geometry's edge list here.
        /// </summary>
        private static bool LineToSpline(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = GetSectionModel(secID);
                var geommdl = GetGeometryModel(secID, geomID);
                var edg = GetEdge(secID, geomID, nodeDisplay.EdgeId.Value);
                RemoveEdge(secID, geomID, edg.EdgeID);
                int id = CreateSpline(secID, geomID, nodeDisplay);
                edg = GetEdge(secID, geomID, id);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// After creating the line, this clears Radius and IsClockwise so the display carries no
        /// arc data for an edge that has none.
        /// </summary>
        private static bool ArcToLine(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = GetSectionModel(secID);
                var geommdl = GetGeometryModel(secID, geomID);
                var edg = GetEdge(secID, geomID, nodeDisplay.EdgeId.Value);
                RemoveEdge(secID, geomID, edg.EdgeID);
                int id = CreateLine(secID, geomID, nodeDisplay);
                var line = GetEdge(secID, geomID, id);
                nodeDisplay.EdgeId.Value = id;
                nodeDisplay.Radius = null;
                nodeDisplay.IsClockwise = false;
                geommdl.EdgeList.AddUniqueItem(id);
                edg = line;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Replaces the arc with a spline and, as in ArcToLine, clears the arc-only fields on the
        /// display.
        /// </summary>
        private static bool ArcToSpline(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = GetSectionModel(secID);
                var geommdl = GetGeometryModel(secID, geomID);
                var edg = GetEdge(secID, geomID, nodeDisplay.EdgeId.Value);
                RemoveEdge(secID, geomID, edg.EdgeID);
                int id = CreateSpline(secID, geomID, nodeDisplay);
                nodeDisplay.Radius = null;
                nodeDisplay.IsClockwise = false;
                edg = GetEdge(secID, geomID, id);
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Turns the part of a spline at this node into an arc without deleting the whole spline.
        /// The neighbouring displays decide whether the spline is split, shortened at one end, or
        /// dropped.
        /// </summary>
        private static bool SplineToArc(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            try
            {
                var secmdl = GetSectionModel(secID);
                var edg = GetEdge(secID, geomID, nodeDisplay.EdgeId.Value);
                int edgeId = edg.EdgeID;
                NodeDisplay nxtNd = GetSuccessiveNodeDisplay(secID, geomID, nodeDisplay);
                NodeDisplay prvNd = GetPreviousNodeDisplay(secID, geomID, nodeDisplay);
                int arcId = CreateArc(secID, geomID, nodeDisplay);

                int nodemergeid = 0;
                // A spline neighbour on the previous side means the node lies inside the spline,
                // so the spline is split at this node.
                if (prvNd != null && prvNd.ConnectionType == ConnectionType.Spline)
                {
                    var ndlen = edg.NodeList.Count;
                    var ndindex = edg.NodeList.IndexOf(nodeDisplay.NodeID.Value);
                    // This holds only when ndindex > 0. For nodes [10,11,12,13] with node 12 at
                    // index 2, 4-2=2<4, so the tail [12,13] is taken. A missing node gives IndexOf
                    // -1, and 5<4 fails.
                    if ((ndlen - ndindex) < ndlen)
                    {
                        var nxtNodes = edg.NodeList.GetRange(ndindex, ndlen - ndindex).ToList();
                        // A tail of fewer than two nodes cannot form a spline; nodemergeid then
                        // stays 0 and the tail displays keep their old labels.
                        var ready = nxtNodes.Count >= 2;

                        // The displays of the tail nodes other than the edited node, which now
                        // belongs to the arc.
                        var lst = GetGeometryModel(secID, geomID).GeometryDisplayList.Where(fl =>
                                fl.NodeID.Value != nodeDisplay.NodeID.Value
                                && nxtNodes.Any(id => id == fl.NodeID.Value))
                            .ToList();
                        if (ready)
                        {
                            // The tail becomes a separate edge; the old spline keeps its id and
                            // is cut back to the head below.
                            nodemergeid = CreateSpline(secID, geomID,
                                nxtNodes, 0);
                        }

                        if (nodemergeid > 0)
                        {
                            foreach (NodeDisplay n1 in lst)
                            {
                                n1.ConnectionType.Value = ConnectionType.Spline;
                                n1.EdgeId.Value = nodemergeid;
                            }
                        }

                        // Cuts the original spline back to the nodes before the edited one,
                        // [10,11] in the example above.
                        edg.NodeList.RemoveRange(ndindex, ndlen - ndindex);
                    }
                }
                else if (prvNd != null)
                {
                    // If the previous neighbour is not a spline, the node is at the spline's start
                    // and is simply dropped from it.
                    edg.NodeList.Remove(nodeDisplay.NodeID.Value);
                }
                if (nxtNd != null && nxtNd.ConnectionType == ConnectionType.Spline)
                {
                    // List.Remove returns false if the node was already cut off above.
                    edg.NodeList.Remove(nodeDisplay.NodeID.Value);
                    nodemergeid = (edg.EdgeID);
                }
                else if (nxtNd != null)
                {
                    edg.NodeList.Remove(nodeDisplay.NodeID.Value);
                    // A spline left with fewer than two nodes is removed both from the section and
                    // from the geometry's edge list, using the id captured before any changes.
                    if (edg.NodeList.Count < 2)
                    {
                        secmdl.GlobalEdgeList.Remove(edg);
                        var pn = secmdl.GeometryList.FirstOrDefault(x => x.GeometryID.Value == geomID);
                        if (pn != null)
                        {
                            pn.EdgeList.Remove(edgeId);
                        }
                    }
                }
                edg = GetEdge(secID, geomID, arcId);
                // The display now refers to the new arc instead of the spline.
                nodeDisplay.EdgeId.Value = arcId;
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
    }
}
