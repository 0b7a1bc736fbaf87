/*
 * Loads a section model into the viewport as 2D graphics, with LoadSection driving the steps in
 * order. It stores the section, renumbers unmatched geometry edge references, loads nodes as
 * points and edges as segments, then builds geometries and cuts their strakes and stiffeners. It
 * finishes with compartment marking, frame dimension text and a regeneration of curved entities.
 * The steps share m_sectionDataModel, m_geomIDMapForEdgeID, m_segmentsList and m_geomList, and
 * CreateStrakes does nothing for a geometry that CreateGeometry has not yet put into m_geomList.
 */
using Csrs.Common;
using Csrs.DataModel.Entities;

using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    /// <summary>
    /// Holds the section geometry.
    /// </summary>
    internal partial class SectionGeometry : ISerializable
    {
        internal void LoadEppandCompartmentGraphics()
        {
            // Marking runs only outside a load or unload, and only when the stored section has at
            // least one stiffener and one strake.
            if (m_viewPort.CheckModelerNotInLoadUnloadState())
            {
                if (m_sectionDataModel.StiffenersList.Count() > 0 && m_sectionDataModel.StrakeList.Count() > 0)
                {
                    m_viewPort.ClearEPPAndMarkEPP_CompartmentInto2Dmodel();
                }
            }
        }

        internal void LoadSection(SectionModel section, ObservableCollection<StiffenersModel> profmodel, ISketcher sketcher, bool longitudinalModeling = true, bool isShear = false)
        {
            int geomID;
            // This flag is set before the null and empty checks, so it changes even when nothing
            // is loaded.
            _selectedModuleIsNotAssessment = longitudinalModeling;

            if (section == null)
                return;

            if (section.GeometryList.Count == 0)
                return;

            m_viewPort.BeginUpdate();

            // Edge ownership is cleared here, so CreateGeometry only sees ownership recorded
            // during this load.
            m_geomIDMapForEdgeID.Clear();

            try
            {
                m_sectionDataModel = section;

                ValidateSectionModel(section);

                foreach (Node node in section.GlobalNodeList)
                {
                    // The node's Y and Z become the point's X and Y, and the node's X becomes the
                    // point's Z.
                    Point3D pt = new Point3D(Convert.ToDouble(node.Y.Value), Convert.ToDouble(node.Z.Value), Convert.ToDouble(node.X.Value));
                    LoadPoint(Convert.ToInt32(node.NodeID), ModelGeometry.RoundOffPoint(pt, 4), longitudinalModeling: longitudinalModeling);
                }

                foreach (Edge edge in section.GlobalEdgeList)
                {
                    LoadEdge(edge, longitudinalModeling);
                }

                // Edge IDs must be unique here, because ToDictionary throws on a repeated key and
                // the catch below then ends the whole load.
                Dictionary<int, List<int>> globalEdgeList = section.GlobalEdgeList.Select(items => new
                {
                    Key = Convert.ToInt32(items.EdgeID),
                    Value = items.NodeList
                }).ToDictionary(p => p.Key, q => q.Value);

                foreach (GeometryModel geom in section.GeometryList)
                {
                    // Geometries are built only when longitudinalModeling is false and the
                    // geometry is not flagged as a transverse bulkhead; with the default true, no
                    // geometry, strake or stiffener is created.
                    if (!longitudinalModeling && !geom.IsTransverseBhdFlag)
                    {
                        CreateGeometry(geom, globalEdgeList, longitudinalModeling: longitudinalModeling);
                        geomID = Convert.ToInt32(geom.GeometryID);
                        CreateStrakes(geomID, section, longitudinalModeling);
                        CreateStiffeners(geomID, section, longitudinalModeling);
                    }
                }

                m_viewPort.ClearEPPAndMarkEPP_CompartmentInto2Dmodel();

                // Frame dimension text is added for every geometry's stiffener groups, whether or
                // not the filter above built that geometry.
                foreach (GeometryModel geom in section.GeometryList)
                {
                    geomID = Convert.ToInt32(geom.GeometryID);

                    foreach (StiffenerModel item in section.StiffenerGroupList.Where(x => x.GeometryID == geomID).ToList())
                    {
                        section.StiffenersList.FindAll(ip => ip.StiffGroupID.Value == item.StiffenerGroupID.Value).ForEach(ip => DisplayFrameDimensionText(item, ip));
                    }
                }

                m_viewPort.Entities.RegenAllCurved(0.01);
            }
            catch (Exception ex)
            {
                // Only the message is logged, so a failure leaves whatever was loaded before it in
                // place.
                Logger.Error(ex.Message);
            }
        }

        private static void ValidateSectionModel(SectionModel section)
        {
            int Count_nodes, Count_edges, Count_Geoms = 0;

            if (section == null || section.GlobalEdgeList.Count() <= 0)
                return;

            Count_nodes = section.GlobalNodeList.Select(node => Convert.ToInt32(node.NodeID)).Distinct().ToList().Count;
            int total_nodes = section.GlobalNodeList.Count;

            Count_Geoms = section.GeometryList.Select(geom => Convert.ToInt32(geom.GeometryID)).Distinct().ToList().Count;
            int total_geoms = section.GeometryList.Count;

            List<int> _edgeList = section.GlobalEdgeList.Select(edge => Convert.ToInt32(edge.EdgeID)).Distinct().ToList();

            Count_edges = _edgeList.Count;

            // Renumbering runs only when the global edge list has a repeated ID.
            if (Count_edges != section.GlobalEdgeList.Count)
            {
                List<GeometryModel> geomList;
                geomList = section.GeometryList.ToList();

                // For example, global IDs 1, 2, 2 and 3 give the distinct IDs 1, 2 and 3, so
                // nextEdgeID starts at 4.
                int nextEdgeID = _edgeList.Max() + 1;

                geomList.ForEach(geom =>
                {
                    List<int> oldEdgeList = geom.EdgeList.Select(id => Convert.ToInt32(id)).Distinct().ToList();
                    oldEdgeList.ForEach(currID =>
                    {
                        // Continuing the example, a geometry edge list of 1, 5, 5 has ID 5 missing
                        // from the global IDs, so only the first 5 becomes 4, giving 1, 4, 5. The
                        // new ID is added only to the local list.
                        if (!_edgeList.Contains(currID))
                        {
                            _edgeList.Add(nextEdgeID);
                            geom.EdgeList[geom.EdgeList.IndexOf(currID)] = nextEdgeID;
                            nextEdgeID++;
                        }
                    });
                });
            }
        }

        /// <summary>
        /// Rebuilds geometry.
        /// </summary>
        /// <param name="geometry">Item to be built.</param>
        /// <param name="globalEdgeList">edge List</param>
        internal void CreateGeometry(GeometryModel geometry, Dictionary<int, List<int>> globalEdgeList, bool longitudinalModeling = true)
        {
            if (geometry == null || m_viewPort == null)
                return;

            int geomID = Convert.ToInt32(geometry.GeometryID);
            ModelGeometry mg = new ModelGeometry(geomID, m_viewPort, this);

            mg.EntityData = geomID;

            // Each entry is an edge ID, despite the loop variable's name.
            List<int> nodeIDList = geometry.EdgeList.Distinct().ToList();

            foreach (int nodeID in nodeIDList)
            {
                int geoID;
                // A missed lookup leaves geoID at 0, so an unowned edge is used only for a
                // geometry whose ID is 0.
                m_geomIDMapForEdgeID.TryGetValue(nodeID, out geoID);
                if (m_segmentsList.ContainsKey(nodeID))
                {
                    // An edge is used only if a segment was loaded for it and it belongs to this
                    // geometry. Its node list is copied into the geometry's NodeList.
                    if (geoID != geomID)
                        continue;
                    mg.CurveList.Add(m_segmentsList[nodeID] as ICurve);
                    if (!mg.NodeList.ContainsKey(nodeID))
                    {
                        if (globalEdgeList.ContainsKey(nodeID))
                        {
                            mg.NodeList.Add(nodeID, globalEdgeList[nodeID].ToList());
                        }
                    }
                }
            }

            // Rebuilding a geometry replaces its earlier entry, so CreateStrakes works on the
            // latest curves.
            if(m_geomList.ContainsKey(geomID))
                m_geomList[geomID] = mg;
            else m_geomList.Add(geomID, mg);

            // The geometry is drawn only when the "Geometry" layer exists and at least one curve
            // was collected.
            if (m_viewPort.Layers.IndexOf("Geometry") >= 0 && mg.CurveList.Count > 0)
                m_viewPort.Entities.Add(mg, "Geometry");
        }

        /// <summary>
        /// Builds strakes on provided geometry.
        /// </summary>
        /// <param name="geometryID">Geometry ID</param>
        /// <param name="section">Section model</param>
        internal void CreateStrakes(int geometryID, SectionModel section, bool assessmentflag = false)
        {
            if (section == null)
                return;

            double[] YZ = new double[3];

            if (!m_geomList.ContainsKey(geometryID))
                return;

            // Strakes are ordered by EndY rounded to an integer, so EndY values of 10.4 and 10.6
            // sort as 10 and 11. The stable sort keeps input order for values that round alike.
            List<StrakeModel> strakeList = section.StrakeList.Where(tmpStrake => Convert.ToInt32(tmpStrake.GeometryID) == geometryID).OrderBy(tmpStrake => Convert.ToInt32(tmpStrake.EndY.Value)).ToList();
            if (strakeList.Count < 1)
                return;

            ModelGeometry geom = m_geomList[geometryID];

            // Cutting starts at the geometry's start point, or at the origin when it has no
            // curves.
            if (geom.CurveList.Count > 0)
            {
                YZ[1] = geom.StartPoint.Y;
                YZ[2] = geom.StartPoint.Z;
            }
            else
                YZ = new double[3];

            List<LongStrake> longStrakeList = new List<LongStrake>();

            Point3D startPoint = new Point3D(0, YZ[1], YZ[2]);
            Point3D endPoint = new Point3D();

            for (int i = 0; i < strakeList.Count; i++)
            {
                ICurve newCurve;
                StrakeModel strake = strakeList[i];

                // The last strake runs from the current start to its own EndY and EndZ. Every
                // other strake is cut to its StrakeWidth from the current start.
                if (i == strakeList.Count - 1)
                {
                    double[] NewYZ = new[] { 0, strakeList[i].EndY.Value, strakeList[i].EndZ.Value };
                    endPoint = new Point3D(0, NewYZ[1], NewYZ[2]);

                    geom.GetStrakePortion(startPoint, endPoint, out newCurve);
                }
                else geom.GetStrakePortion(startPoint, Convert.ToDouble(strake.StrakeWidth.Value), out newCurve);

                // AddLongStrake is called even when no curve was produced.
                AddLongStrake(geometryID, strake.StrakeID.Value, newCurve, strake.InputMethod.Value, strake.MemberType.Value, assessmentflag);

                // Each strake starts where the previous curve ended; a null curve leaves the start
                // point unchanged for the next strake.
                if (newCurve != null)
                    startPoint = new Point3D(0, newCurve.EndPoint.Y, newCurve.EndPoint.Z);
            }
        }
    }
}
