using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using System.Data;
using Csrs.Common.CommonEntities;
using System.Windows;
using System.Data.Common;
using Csrs.Common;
using System.Security;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : Common.Base.BaseDataModelManager, IDataQueryAPI
    {
        #region spline and line operation functions


        /// <summary>
        /// Converts a spline to a line in the section model at the specified geometry and node displays.
        /// </summary>
        /// <param name="secID">The section ID of the section model.</param>
        /// <param name="geomID">The ID of the geometry model containing the spline.</param>
        /// <param name="nodeDisplay">The node display that the user selects to convert into a line.</param>
        /// <returns>True if the conversion is successful; otherwise, false.</returns>
        private static bool SplineToLine(int secID, int geomID, NodeDisplay nodeDisplay)
        {
            int selectedGeomID = geomID;
            try
            {
                SectionModel sctModel = GetSectionModel(secID);
                //find the spline that contains the specified node display
                Edge spline = GetEdge(secID, selectedGeomID, nodeDisplay.EdgeId.Value);
                int splineID = spline.EdgeID.Value;
                NodeDisplay prevNode = GetPreviousNodeDisplay(secID, selectedGeomID, nodeDisplay);
                NodeDisplay nextNode = GetSuccessiveNodeDisplay(secID, selectedGeomID, nodeDisplay);
                // This is captured before any splitting because the branches below can relink the
                // selected node; it is restored at the end.
                int selectedDisplayEdgeID = nodeDisplay.EdgeId.Value;
                int lineID = 0;
                //when the node segment to the right of the selected node is a spline
                if (nextNode != null && nextNode.ConnectionType.Value == Csrs.Common.CommonEntities.Enumeration.ConnectionType.Spline)
                {
                    int count = spline.NodeList.Count;
                    // The selected node starts the part that is split off. For example, with count
                    // 5 and index 2, GetRange(2, 3) moves nodes 2 to 4 into the new edge and
                    // RemoveRange(2, 3) leaves nodes 0 and 1 in the spline.
                    int selectedVertexIndex = spline.NodeList.IndexOf(nodeDisplay.NodeID.Value);
                    //if the selected node is not the first vertex in the spline
                    if (count - selectedVertexIndex < count)
                    {
                        //logic for creating spline
                        List<int> restNodes = spline.NodeList.GetRange(selectedVertexIndex, count - selectedVertexIndex).ToList<int>();
                        // An edge needs at least two nodes, so with fewer the spline is left in
                        // place and no line is created.
                        bool validSpline = restNodes.Count >= 2;
                        // These vertices are collected before the split so they can be linked to
                        // the new edge afterwards.
                        List<NodeDisplay> splineVertexNodeDisplays = GetGeometryModel(secID, geomID).GeometryDisplayList.Where(e => restNodes.Contains(e.NodeID.Value)).ToList();
                        if (validSpline)
                        {
                            //remove from spline list
                            sctModel.GlobalEdgeList.Remove(spline);
                            //remove splineID
                            GeometryModel geoModel = sctModel.GeometryList.FirstOrDefault(e => e.GeometryID.Value == geomID);
                            if (geoModel != null)
                            {
                                geoModel.EdgeList.Remove(splineID);
                            }
                            lineID = CreateLine(secID, selectedGeomID, restNodes, 0);
                            // The spline object has already been taken out of the section, so this
                            // gives it the new line's ID; the left-hand branch below then reads
                            // that ID back through spline.ID.
                            spline.EdgeID.Value = lineID;
                        }
                        // lineID stays 0 when no line was created, and then the vertices keep
                        // their old type and edge link.
                        if (lineID > 0)
                        {
                            foreach (var vertex in splineVertexNodeDisplays)
                            {
                                vertex.ConnectionType.Value = Csrs.Common.CommonEntities.Enumeration.ConnectionType.Spline;
                                vertex.EdgeId.Value = lineID;
                            }
                        }

                        //remove rest of the nodes
                        spline.NodeList.RemoveRange(selectedVertexIndex, count - selectedVertexIndex);
                    }
                }//when the node segment to the right of the selected node is not a spline
                else if (nextNode != null)
                {
                    spline.NodeList.Remove(nodeDisplay.NodeID.Value);
                }
                //when the node segment to the left of the selected node is a spline
                if (prevNode != null && prevNode.ConnectionType.Value == Csrs.Common.CommonEntities.Enumeration.ConnectionType.Spline)
                {
                    spline.NodeList.Remove(nodeDisplay.NodeID.Value);
                    lineID = spline.EdgeID.Value;
                }//when the node segment to the left of the selected node is not a spline
                else if (prevNode != null)
                {
                    // remove the selected node drom spline
                    spline.NodeList.Remove(nodeDisplay.NodeID.Value);

                    // A spline left with fewer than two nodes is removed from both the section
                    // edge list and the geometry's edge ID list, so the two lists stay in step.
                    if (spline.NodeList.Count < 2)
                    {
                        sctModel.GlobalEdgeList.Remove(spline);
                        GeometryModel geoModel = sctModel.GeometryList.FirstOrDefault(g => g.GeometryID.Value == geomID);
                        if (geoModel != null)
                        {
                            geoModel.EdgeList.Remove(splineID);
                        }
                    }
                }
                spline = GetEdge(secID, geomID, selectedDisplayEdgeID);
                // The selected node points back to the edge it belonged to before the conversion.
                nodeDisplay.EdgeId.Value = selectedDisplayEdgeID;
            }
            catch (Exception)
            {                
                // Any exception, such as a missing spline or an unset nullable value, is reported
                // as false. Edits already applied to the lists are not undone.
                return false;
            }
            return true;
        }

        #endregion
       
        #region Line and spline operation
        /// <summary>
        /// The edge is removed from the section's edge list and its ID from the geometry's list
        /// together, so neither keeps a dangling reference.
        /// </summary>
        public static void DeleteEdge(int secID, int geomID, int edgeID)
        {
            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            SectionModel sctModel = GetSectionModel(secID);
            Edge edge = GetEdge(secID, geomID, edgeID);
            sctModel.GlobalEdgeList.Remove(edge);
            geomModel.EdgeList.Remove(edgeID);
        }

        /// <summary>
        /// The arc runs from the previous node display to the given one, and the given node is then
        /// linked to the arc.
        /// </summary>
        public static int CreateArc(int secID, int geomID, NodeDisplay geomDisplayModel)
        {
            int arcID = -1;
            SectionModel sctModel = GetSectionModel(secID);
            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            Arc arc = new Arc();
            arc.EdgeID.Value = GetNextEdgeID(secID);
            // A node without a radius gives the arc a radius of 0.
            arc.Radius.Value = (double)geomDisplayModel.Radius.Value.GetValueOrDefault();
            arcID = arc.EdgeID.Value;
            arc.NodeList = new List<int>();
            // AddUniqueItem skips duplicates, so if the previous node ID equals the given node's
            // ID the arc holds only one node.
            arc.NodeList.AddUniqueItem(GetPreviusNodeId(secID, geomID, geomDisplayModel));
            arc.NodeList.AddUniqueItem(geomDisplayModel.NodeID.Value);
            arc.ConnectionType.Value = Csrs.Common.CommonEntities.Enumeration.ConnectionType.Arc;
            arc.GeomID.Value = geomID;
            arc.GroupID.Value = geomDisplayModel.GroupID.Value;
            sctModel.GlobalEdgeList.AddUniqueItem<Edge>(arc);
            geomModel.EdgeList.AddUniqueItem(arc.EdgeID.Value);
            geomDisplayModel.EdgeId.Value = arcID;
            return arcID;
        }

        /// <summary>
        /// A new Line is built only when the node's connection type name is "Line"; the result is
        /// compared as a string.
        /// </summary>
        public static int CreateLine(int secID, int geomID, NodeDisplay geomDisplayModel)
        {
            int lineID = -1;
            string connectionType = geomDisplayModel.ConnectionType.Value.ToString();
            SectionModel sctModel = GetSectionModel(secID);
            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            Edge edge = null;
            if (connectionType == "Line")
            {
                Line line = new Line();
                edge = line;
                edge.EdgeID.Value = GetNextEdgeID(secID);
                edge.NodeList = new List<int>();
                lineID = line.EdgeID.Value;
            }
            // The line spans from the previous node display to the given node, in that order.
            edge.NodeList.AddUniqueItem(GetPreviusNodeId(secID, geomID, geomDisplayModel));
            edge.NodeList.AddUniqueItem(geomDisplayModel.NodeID.Value);
            edge.GeomID.Value = geomID;
            edge.ConnectionType.Value = Csrs.Common.CommonEntities.Enumeration.ConnectionType.Line;
            edge.GroupID.Value = geomDisplayModel.GroupID.Value;
            sctModel.GlobalEdgeList.AddUniqueItem<Edge>(edge);
            geomModel.EdgeList.AddUniqueItem(edge.EdgeID.Value);
            // This links the given node to the new line, the same way CreateArc does.
            geomDisplayModel.EdgeId.Value = lineID;
            return lineID;
        }


        #endregion
    }
}
