using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler
{
    /// <summary>
    /// The steps LoadSection runs to turn a section model into the view's entities (written from
    /// that caller): the nodes, the edges between them, each geometry as the chain of its edges,
    /// and on each geometry its strakes, stiffeners, end-point positions and closed spaces.
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>The section sketched last (the one the drawing code and the strakes refer to).</summary>
        internal static SectionGeometry CurrentLayout { get; set; }
        internal static SectionGeometry GetSectionGeometry() => CurrentLayout;

        private void LoadPoint(int nodeId, Point3D point, bool longitudinalModeling) =>
            CreatNode(nodeId, new CsrsPoint(point, 4), longitudinalModeling);

        /// <summary>The edge as a segment between its nodes: a line, an arc through its middle node, or a spline.</summary>
        private void LoadEdge(Edge edge, bool longitudinalModeling)
        {
            int start = edge.StartNodeID.Value, end = edge.EndNodeID.Value;
            List<int> nodes = edge.NodeList != null && edge.NodeList.Count > 1 ? edge.NodeList : new List<int> { start, end };
            Entity segment;
            switch (edge.ConnectionType.Value)
            {
                case ConnectionType.Arc:
                case ConnectionType.ClockwiseArc:
                    segment = nodes.Count > 2
                        ? new Arc(m_nodeList[nodes[0]].Position, m_nodeList[nodes[1]].Position, m_nodeList[nodes[nodes.Count - 1]].Position)
                        : (Entity)CreateLine(start, end);
                    break;
                case ConnectionType.Spline:
                case ConnectionType.Splined:
                    segment = CreateSpline(nodes);
                    break;
                default:
                    segment = CreateLine(start, end);
                    break;
            }
            if (segment == null)
                return;
            segment.EntityData = edge.EdgeID.Value;
            m_segmentsList[edge.EdgeID.Value] = segment;
        }

        /// <summary>The geometry as the chain of its edges, shown on the Geometry layer.</summary>
        private void LoadGeometry(GeometryModel geometry, Dictionary<int, List<int>> edgesOfGeometry, bool longitudinalModeling)
        {
            int geomId = geometry.GeometryID.Value;
            var geom = new ModelGeometry(geomId, m_viewPort, this) { EntityData = geomId };
            foreach (int edgeId in geometry.EdgeList ?? new List<int>())
            {
                if (m_segmentsList.TryGetValue(edgeId, out Entity segment))
                {
                    geom.CurveList.Add((ICurve)segment);
                    geom.NodeList[edgeId] = new List<int>(edgesOfGeometry.TryGetValue(edgeId, out List<int> nodes) ? nodes : new List<int>());
                }
            }
            if (geom.CurveList.Count > 1)
                geom.SortAndOrient();
            geom.Regen(0.01);
            m_geomList[geomId] = geom;
            if (geom.CurveList.Count > 0)
                m_viewPort.Entities.Add(geom, "Geometry");
        }

        /// <summary>A geometry that closes on itself bounds a space of its own.</summary>
        private void AddSpacesToList(int geomId, SectionModel section, bool longitudinalModeling)
        {
            if (!m_geomList.TryGetValue(geomId, out ModelGeometry geom) || geom.CurveList.Count < 2 || !geom.IsClosed)
                return;
            var area = new AreaProperties(Plane.YZ, geom.Vertices);
            var space = new LongSpace(Surface.CreatePlanar(geom), m_spaceLst.Count + 1, area.Area / 1000000, geom.Vertices, geom);
            m_spaceLst.Add(space);
            m_viewPort.Entities.Add(space, "Space");
        }

        /// <summary>The geometry's strakes, stiffeners and end-point positions, each on the portion of the geometry it covers.</summary>
        private void AddStrakesAndStifferToList(int geomId, SectionModel section, bool longitudinalModeling)
        {
            if (!m_geomList.TryGetValue(geomId, out ModelGeometry geom) || geom.CurveList.Count == 0)
                return;
            foreach (StrakeModel model in section.StrakeList.Where(s => s.GeometryID.Value == geomId))
            {
                geom.GetStrakePortion(new Point3D(0, model.StartY.Value, model.StartZ.Value), new Point3D(0, model.EndY.Value, model.EndZ.Value), out ICurve portion);
                if (portion == null)
                    continue;
                var strake = new LongStrake(geomId, model.StrakeID.Value, model.InputMethod.Value, model.MemberType.Value);
                strake.CurveList.AddRange(portion is CompositeCurve chain ? chain.CurveList.Select(c => (ICurve)((Entity)c).Clone()) : new[] { (ICurve)((Entity)portion).Clone() });
                strake.Regen(0.01);
                if (!LongStrakeList.ContainsKey(geomId))
                    LongStrakeList[geomId] = new List<LongStrake>();
                LongStrakeList[geomId].Add(strake);
                m_viewPort.Entities.Add(strake, "Strake");
            }
            foreach (StiffenerProperty model in section.StiffenersList.Where(s => s.GeometryID.Value == geomId))
            {
                var stiffener = geom.CreateStiffener(model.ID?.Value ?? model.StiffenerID.Value, geomId, model.StiffGroupID.Value, new[] { 0, model.StiffenerY.Value, model.StiffenerZ.Value },
                    model.StiffenerOrientation.Value, model.StiffenerFlangeDir.Value, EnumWebDirection.Perpendicular);
                if (!LongStiffList.ContainsKey(model.StiffGroupID.Value))
                    LongStiffList[model.StiffGroupID.Value] = new List<LongStiffener>();
                LongStiffList[model.StiffGroupID.Value].Add(stiffener);
                m_viewPort.Entities.Add(stiffener, "Stiffener");
            }
            foreach (EPPModel model in section.EppList.Where(e => e.RefGeomID.Value == geomId))
            {
                Point3D start = new Point3D(0, model.StartY.Value, model.StartZ.Value), end = new Point3D(0, model.EndY.Value, model.EndZ.Value);
                geom.GetStrakePortion(start, end, out ICurve portion);
                var epp = new EndPointPosition(geomId, start, end, model.EPPId.Value, model.EPPBreadth.Value ?? 0, model.EPPLabel.Value);
                if (portion != null)
                    epp.CurveList.AddRange(portion is CompositeCurve chain ? chain.CurveList.Select(c => (ICurve)((Entity)c).Clone()) : new[] { (ICurve)((Entity)portion).Clone() });
                epp.Regen(0.01);
                m_eppList[model.EPPId.Value] = epp;
                m_viewPort.Entities.Add(epp, "Epp");
            }
        }

        /// <summary>Puts every entity of the section on the layer of its kind.</summary>
        internal void SectionTopologyLayersAllocation()
        {
            foreach (Entity entity in m_viewPort.Entities)
            {
                string layer = entity is LongStrake ? "Strake" : entity is LongStiffener ? "Stiffener" : entity is EndPointPosition ? "Epp"
                    : entity is LongSpace ? "Space" : entity is ModelGeometry ? "Geometry" : entity is CsrsPoint ? "GeometryNodes" : null;
                if (layer != null && m_viewPort.Layers.IndexOf(layer) >= 0)
                {
                    entity.LayerName = layer;
                    entity.LayerIndex = m_viewPort.Layers.IndexOf(layer);
                }
            }
        }

        /// <summary>
        /// The layer allocation for the given section model (which becomes the section's model), and
        /// the strake topology the space detection walks: a junction at each strake end (ends within
        /// a unit share one), each strake running through its two junctions, and at each junction the
        /// bearing (radians, 0 to 2π from +Y towards +Z) to every junction a strake leads to.
        /// </summary>
        internal void AllocateSectionTopologyLayers(SectionModel section)
        {
            m_sectionDataModel = section;
            SectionTopologyLayersAllocation();
            m_gloablStrakeNodeList.Clear();
            StrakeNode Junction(Point3D p)
            {
                string key = Math.Round(p.X) + "=" + Math.Round(p.Y) + "=" + Math.Round(p.Z);
                if (!m_gloablStrakeNodeList.TryGetValue(key, out StrakeNode node))
                {
                    m_gloablStrakeNodeList[key] = node = new StrakeNode(p.X, p.Y, p.Z) { NodeId = key };
                    node.InitAngleList();
                }
                return node;
            }
            foreach (LongStrake strake in LongStrakeList.Values.SelectMany(s => s))
            {
                StrakeNode start = Junction(strake.StartPoint), end = Junction(strake.EndPoint);
                strake.StrakePoints.Clear();
                strake.StrakePoints.Add(start);
                strake.StrakePoints.Add(end);
                double bearing = Math.Atan2(end.Z - start.Z, end.Y - start.Y);
                start.NodeConnectivityListAngle[end.NodeId] = bearing < 0 ? bearing + 2 * Math.PI : bearing;
                end.NodeConnectivityListAngle[start.NodeId] = bearing + Math.PI < 2 * Math.PI ? bearing + Math.PI : bearing - Math.PI;
            }
        }
    }
}
