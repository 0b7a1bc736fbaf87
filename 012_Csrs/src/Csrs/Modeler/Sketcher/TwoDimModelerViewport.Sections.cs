using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using Arc = devDept.Eyeshot.Entities.Arc;
using ICurve = devDept.Geometry.ICurve;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// The sketcher and kernel members of the cross-section viewport that none of its pieces
    /// holds (written from the interfaces' comments and the steps beside them): the sections the
    /// view keeps, segments made from the data model's edges, and the kernel's geometry queries.
    /// </summary>
    public partial class TwoDimModelerViewport
    {
        #region Sections
        /// <summary>The view's entities of each section, kept while another section is shown.</summary>
        private readonly Dictionary<int, List<Entity>> m_preSectionEntities = new Dictionary<int, List<Entity>>();

        EConnectionType ISketcher.eConnection { get; set; }

        /// <summary>A new empty section is sketched in the view and becomes the current one (drawing the selected section of the model when it has the id).</summary>
        void ISketcher.CreateSection(int SectionID)
        {
            m_modeler2dView.InitSketcher();
            m_section = m_modeler2dView.LoadSketch();
            if (SelectedSection?.SectionID.Value == SectionID)
                m_section.m_sectionDataModel = SelectedSection;
            m_sectionList[SectionID] = m_section;
            m_selSection = m_section;
            if (m_pickAnalyser != null)
                m_pickAnalyser.Section = m_section;
        }

        /// <summary>The section is dropped from the view (cleared first when it is the one shown).</summary>
        void ISketcher.DeleteSection(int SectionID)
        {
            if (m_sectionList.TryGetValue(SectionID, out SectionGeometry section))
            {
                if (section == m_section)
                {
                    m_section.ClearSectionData();
                    m_modeler2dView.InitSketcher();
                    m_section = null;
                }
                m_sectionList.Remove(SectionID);
            }
            m_preSectionEntities.Remove(SectionID);
        }

        /// <summary>The section sketched before is shown again (with the entities kept for it); false when the view holds no such section.</summary>
        bool ISketcher.LoadSection(int SectionID)
        {
            if (!m_sectionList.TryGetValue(SectionID, out SectionGeometry section))
                return false;
            m_section = section;
            m_selSection = section;
            SectionGeometry.CurrentLayout = section;
            if (m_pickAnalyser != null)
                m_pickAnalyser.Section = section;
            if (m_preSectionEntities.TryGetValue(SectionID, out List<Entity> entities))
            {
                m_modeler2dView.Entities.Clear();
                m_modeler2dView.Entities.AddRange(entities);
            }
            m_modeler2dView.Invalidate();
            return true;
        }

        /// <summary>The section of the data model is drawn in a section of its own (made when the view has none for it).</summary>
        bool ISketcher.LoadSection(SectionModel section, bool isLoads)
        {
            if (section == null)
                return false;
            PrepareSection(section);
            m_section.LoadSection(section, true, isLoads);
            return true;
        }

        /// <summary>The same with the stiffener profiles (the assessment views hand them in).</summary>
        bool ISketcher.LoadSection(SectionModel section, ObservableCollection<StiffenersModel> profmodel, bool isBendingAssessment)
        {
            if (section == null)
                return false;
            PrepareSection(section);
            m_section.LoadSection(section, profmodel, this, true, false);
            return true;
        }

        private void PrepareSection(SectionModel section)
        {
            int id = section.SectionID.Value;
            if (!((ISketcher)this).LoadSection(id))
                ((ISketcher)this).CreateSection(id);
            SelectedSection = section;
            if (m_pickAnalyser != null)
                m_pickAnalyser.m_selectedSection = section;
        }

        /// <summary>Keeps the view's entities for the section (shown again when it is loaded by id).</summary>
        void ISketcher.SetPreSectionEntities(int SectionID) => m_preSectionEntities[SectionID] = m_modeler2dView.Entities.ToList();

        /// <summary>The view's entities, each written as JSON with its type (set: they are read back into the view).</summary>
        Csrs.Common.CommonEntities.EyeShotSerializer ISketcher.GraphicsEntites
        {
            get
            {
                var serializer = new Csrs.Common.CommonEntities.EyeShotSerializer();
                var json = new JsonSerializer { NullValueHandling = NullValueHandling.Ignore, TypeNameHandling = TypeNameHandling.All, ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
                json.Converters.Add(new PlaneJsonConverter());
                foreach (Entity entity in m_modeler2dView.Entities)
                {
                    using (var stream = new MemoryStream())
                    {
                        using (var writer = new StreamWriter(stream))
                        {
                            json.Serialize(writer, entity);
                        }
                        serializer.EntityObjectCollection.Add(stream.ToArray());
                    }
                    serializer.EntityTypeCollection.Add(entity.GetType());
                }
                return serializer;
            }
            set => SetEyeShotEntities(value);
        }

        /// <summary>The command the pick manager carries out.</summary>
        string ISketcher.CommandValue
        {
            get => m_pickAnalyser?.CommandArgs;
            set => m_pickAnalyser.CommandArgs = value;
        }

        /// <summary>Labels are not made while the section loads (suspended) and are again after.</summary>
        void ISketcher.SuspendLabels(bool doSuspend)
        {
            if (m_section != null)
                m_section.SuspendLabels = doSuspend;
        }

        StiffenerModel ISketcher.SelectedNodeDisplayStiffener
        {
            get => m_pickAnalyser?.SelectedNodeDisplayStiffener;
            set => m_pickAnalyser.SelectedNodeDisplayStiffener = value;
        }

        /// <summary>The breadth of the stool at the height: the Y span of the stool strakes' crossings with the level.</summary>
        double ISketcher.GetBreadthOfStool(SectionModel _section, double HeightOfStool)
        {
            var stools = m_section?.LongStrakeList.Values.SelectMany(p => p).Where(p => p.StrakeType == Csrs.Common.CommonEntities.Enumeration.StrakeTypes.Stool).Cast<ICurve>().ToList();
            if (stools == null || stools.Count == 0)
                return 0;
            var origin = new Point3D(0, -1, HeightOfStool);
            bool far = SectionGeometry.CurveIntersectPoint(origin, Vector3D.AxisY, stools, false, out _, out Point3D outer);
            bool near = SectionGeometry.CurveIntersectPoint(origin, Vector3D.AxisY, stools, true, out _, out Point3D inner);
            return far && near ? outer.Y - inner.Y : 0;
        }
        #endregion

        #region Segments from the data model's edges
        /// <summary>The edge's nodes in order (its node list, else its two end nodes).</summary>
        private static List<int> NodesOf(Edge edge) =>
            edge.NodeList != null && edge.NodeList.Count >= 2 ? edge.NodeList : new List<int> { edge.StartNodeID.Value, edge.EndNodeID.Value };

        /// <summary>The edge is made a segment of the geometry, at the index in its chain.</summary>
        void ISketcher.CreateSegment(int geomID, Edge edge, int index)
        {
            ModelGeometry geometry = m_section?.GetGeometry(geomID);
            List<int> nodes = NodesOf(edge);
            int edgeId = edge.EdgeID.Value;
            if (geometry == null || !((ISketcher)this).CreateEdgeInGlobalList(edge.ConnectionType.Value, edgeId, nodes, null))
                return;
            var segment = (ICurve)m_section.SegmentsList[edgeId];
            m_section.UpdateSegment(geomID, edgeId, nodes);
            if (!geometry.CurveList.Contains(segment))
                geometry.CurveList.Insert(Math.Max(0, Math.Min(index, geometry.CurveList.Count)), segment);
            geometry.Regen(0.01);
        }

        /// <summary>The segment is made again from the edge (renumbered first when it replaces the old edge).</summary>
        void ISketcher.UpdateSegment(int geomID, Edge edge, int index, Edge oldEdge)
        {
            ModelGeometry geometry = m_section?.GetGeometry(geomID);
            if (geometry == null)
                return;
            int oldId = oldEdge?.EdgeID.Value ?? edge.EdgeID.Value;
            m_section.SegmentsList.TryGetValue(oldId, out Entity old);
            if (old != null)
                geometry.CurveList.Remove((ICurve)old);
            geometry.NodeList.Remove(oldId);
            m_section.SegmentsList.Remove(oldId);
            ((ISketcher)this).CreateSegment(geomID, edge, index);
        }
        #endregion

        #region Kernel queries
        /// <summary>The geometries found by the last query by coordinate or node.</summary>
        internal List<int> GeometryIdList { get; } = new List<int>();

        /// <summary>Collects the geometries that run through the point.</summary>
        void IKernel.GetGeometryIdListByCoordinate(double[] coord)
        {
            GeometryIdList.Clear();
            if (m_section == null || coord == null)
                return;
            Point3D point = Utility.DoublesToPointArray3D(coord)[0];
            GeometryIdList.AddRange(m_section.m_geomList.Where(g => g.Value.ContainsPoint(point, true)).Select(g => g.Key));
        }

        /// <summary>Collects the geometries that meet at the node.</summary>
        void IKernel.GetGeometryIdListByNodeId(int nodeId)
        {
            GeometryIdList.Clear();
            if (m_section == null)
                return;
            GeometryIdList.AddRange(m_section.m_geomList.Where(g => g.Value.NodeList.Values.Any(nodes => nodes.Contains(nodeId))).Select(g => g.Key));
        }

        double[] IKernel.GetCoordinateByNodeId(int id) => m_section?.GetCoordByNodeId(id);

        /// <summary>The point of the geometry nearest the given one (where a length along it from its start lands).</summary>
        double[] IKernel.GetCoordOfCurveByLength(int geomId, double[] startCoord)
        {
            ModelGeometry geometry = m_section?.GetGeometry(geomId);
            if (geometry == null || startCoord == null)
                return null;
            return geometry.ClosestPointTo(Utility.DoublesToPointArray3D(startCoord)[0], out double t) ? geometry.PointAt(t).ToArray() : null;
        }

        /// <summary>The radius of the geometry's arc (0 for a straight geometry).</summary>
        double IKernel.GetRadiusOfCurvatureOfGeometry(int geomId) =>
            m_section?.GetGeometry(geomId)?.CurveList.OfType<Arc>().Select(a => a.Radius).FirstOrDefault() ?? 0;

        /// <summary>The node of the selected geometry projected onto the reference geometry.</summary>
        double[] IKernel.GetProjectedCoord(int refGeomId, int selGeomId, int selGeomNodeId)
        {
            ModelGeometry reference = m_section?.GetGeometry(refGeomId);
            double[] node = m_section?.GetCoordByNodeId(selGeomNodeId);
            if (reference == null || node == null || m_section.GetGeometry(selGeomId) == null)
                return null;
            return reference.ClosestPointTo(Utility.DoublesToPointArray3D(node)[0], out double t) ? reference.PointAt(t).ToArray() : null;
        }

        double IKernel.GetAreaOf2dSpace(int spaceId) => m_section?.m_spaceLst?.FirstOrDefault(s => s.SpaceID == spaceId)?.Area ?? 0;

        double[] IKernel.GetCentroidOf2dSpace(int spaceId) => m_section?.m_spaceLst?.FirstOrDefault(s => s.SpaceID == spaceId)?.Centroid?.ToArray();

        bool IKernel.CheckStrakeStiffenerPresent(int nodeId) => m_section != null && m_section.CheckStrakeStiffenerPresent(nodeId);

        bool IKernel.CheckForValidSpline(int nodeId, int geomId) => m_section != null && m_section.CheckForValidSpline(nodeId, geomId);
        #endregion

        #region Assessment graphics
        void ILongAssessmentGraphics.ZoomOut(int pixels)
        {
            m_modeler2dView.ZoomOut(pixels);
            m_modeler2dView.Invalidate();
        }

        /// <summary>Shows or hides the colour legends of the ultimate strength results.</summary>
        void ILongAssessmentGraphics.UltimateLegendVisible(bool visible)
        {
            foreach (var legend in m_modeler2dView.Entities.OfType<Legend.CustomColorLegend>())
                legend.Visible = visible;
            m_modeler2dView.Invalidate();
        }

        void ILongAssessmentGraphics.PlotStiffenedPlateElements(ObservableCollectionExtention<StiffPlateElementModel> StiffPlateElementList)
        {
            foreach (StiffPlateElementModel element in StiffPlateElementList)
                PlotUltimateElement(element.StiffId.Value, new Point3D(0, element.StartY.Value, element.StartZ.Value), element.ElementInfo, "StiffenedPlateElement");
            ShowUltimateLayer();
        }

        void ILongAssessmentGraphics.PlotHardCornerElements(ObservableCollectionExtention<HardCornerElement> HardCornerElementList)
        {
            foreach (HardCornerElement element in HardCornerElementList)
                PlotUltimateElement(element.StiffId.Value, new Point3D(0, element.Y.Value, element.Z.Value), element.ElementInfo, "HardCornerElement");
            ShowUltimateLayer();
        }

        /// <summary>Draws an ultimate strength element as the ordinary stiffener elements are: its stiffener's curve and the plating from its point to the far points of its element information.</summary>
        private void PlotUltimateElement(string stiffId, Point3D point, Dictionary<string, List<double>> elementInfo, string tag)
        {
            if (m_selSection == null || !int.TryParse(stiffId, out int id))
                return;
            var stiffener = m_selSection.m_geomList.Values.SelectMany(p => p.LongStiffList).SelectMany(p => p.Value).FirstOrDefault(s => s.StiffenerId == id);
            var curve = new Csrs.Modeler.Geometry.HybridCompositeCurve();
            if (stiffener != null)
                curve.CurveList.Add(stiffener);
            if (elementInfo != null)
                AddCurve(elementInfo, point, curve);
            curve.EntityData = tag;
            curve.ColorMethod = colorMethodType.byEntity;
            curve.Selectable = true;
            if (curve.CurveList.Count > 0)
                m_modeler2dView.Entities.Add(curve, "UltimateResulatLayer1");
        }

        private void ShowUltimateLayer()
        {
            int layer = m_modeler2dView.Layers.IndexOf("UltimateResulatLayer1");
            if (layer >= 0)
                m_modeler2dView.Layers[layer].Visible = true;
            m_modeler2dView.Refresh();
        }
        #endregion
    }
}
