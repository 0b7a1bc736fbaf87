/*
 * Holds a 2D cross-section model: nodes keyed by id, geometries keyed by geometry id, and several
 * lookup tables, and draws the nodes into an Eyeshot viewport. The viewport constructor calls
 * InitSection to allocate every collection and resolve the logger and dialog service. The
 * serialization constructor restores only the node and geometry dictionaries. Nodes must be
 * created with CreatNode before CreateLine, CreateArc or CreateSpline can build curves from their
 * positions. UpdateNode moves a node, then revalidates and flags for rebuild the other geometries
 * that share it, found through the section data model.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Forms;
using Label = devDept.Eyeshot.Labels.Label;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler
{
    [Serializable]
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Resolved in InitSection only when still null; CreatNode, CreateLine, CreateArc and
        /// UpdateNode log through it.
        /// </summary>
        ILoggerFacade m_loggerFacade;
        /// <summary>
        /// Maps node id to point; CreatNode keeps both the ids and the point values unique.
        /// </summary>
        Dictionary<int, CsrsPoint> m_nodeList;
        /// <summary>
        /// Maps geometry id to geometry; CreateGeometry replaces any entry that has the same id.
        /// </summary>
        internal Dictionary<int, ModelGeometry> m_geomList;        
        internal List<LongSpace> m_spaceLst;
        Dictionary<ICurve, List<Point3D>> m_strakeIntersecList;
        Dictionary<int, Dictionary<Point3D, int>> m_eppPositionList;
        Dictionary<int, Dictionary<Point3D, int>> m_globaleppPositionList;
        Dictionary<int, EndPointPosition> m_eppList;
        internal Modeler2DView m_viewPort;       
        Dictionary<int, Entity> m_segmentsList;
        internal Dictionary<string, StrakeNode> m_gloablStrakeNodeList;
        internal SectionModel m_sectionDataModel;
        private IDialogService m_dialogservice = null; ///<summary> IDialogService object </summary>
        int m_SecID;
        Dictionary<string, LongStrake> m_InterSecDictionaryForStrake;
        private System.Drawing.Font m_labelFont = new System.Drawing.Font("Tahoma", 9);
        private System.Drawing.Font m_eppLabelFont = new System.Drawing.Font("Tahoma", 7);
        private System.Drawing.Font m_spaceLabelFont = new System.Drawing.Font("Tahoma", 8);
        /// <summary>
        /// Static, so it is shared by every instance; UpdateNode validates this geometry first, and
        /// GetGeometryListByNode leaves it out of its result.
        /// </summary>
        public static int SelectedGeometryID { get; set; }

        public ICompartmentLabelManager m_CompartmentLabelManager;
        public IEPPLabelManager m_EPPLabelManager;
        public INodeLabelManager m_NodeLabelManager;
        public IStiffenerLabelManager m_StiffenerLabelManager;
        public IStrakeLabelManager m_StrakeLabelManager;

        public List<Label> m_NodeLabels;
        public List<Label> m_EppLabels;
        public List<Label> m_CompartmentLabels;
        private static DisplayModes sm_displayMode;
        public Csrs.Modeler.Geometry.StarBoardSide starBoardSide;

        bool m_isSectionLoading = false;
        /// <summary>
        /// Exposes the same flag that both constructors and InitSection reset to false.
        /// </summary>
        internal bool SuspendLabels { get => m_isSectionLoading; set => m_isSectionLoading = value; }
        bool _selectedModuleIsNotAssessment = true;
        bool _selectedModuleIsNotLoads = true;

        public static bool IsHideSeamActive;
        public int m_selectedEPPGeometryId;
        double m_minZOfSection;
        double m_maxZOfSection;
        double m_maxYOfSection;
        CompositeCurve m_3mPolgon;
        CompositeCurve m_1_3Polgon;
        Dictionary<int, int> m_geomIDMapForEdgeID = new Dictionary<int, int>();
        internal Dictionary<int, List<int>> NodeConnectionsList = new Dictionary<int, List<int>>();

        /// <summary>
        /// InitSection runs first so the collections exist before anything else uses them; the
        /// label managers start null, so CreatNode skips label updates until a manager is assigned.
        /// </summary>
        internal SectionGeometry(Modeler2DView viewport)
        {
            m_viewPort = viewport;
            InitSection();

            m_ppModel = ServiceLocator.Current.Resolve<Root>("Root").PrincipleParticularsModel; 
            m_projectModel = ServiceLocator.Current.Resolve<Root>("Root").ProjectModel;
            m_NodeLabelManager = null;
            m_EPPLabelManager = null;
            m_StiffenerLabelManager = null;
            m_CompartmentLabelManager = null;
            m_StrakeLabelManager = null;
            m_isSectionLoading = false;
        }

        #region SERIALIZATION
        /// <summary>
        /// Restores only the node and geometry dictionaries; the other collections, the logger and
        /// the viewport are not assigned here.
        /// </summary>
        public SectionGeometry(SerializationInfo oInfo, StreamingContext oContext)
        {
            SetValues(oInfo);
            m_dialogservice = ServiceLocator.Current.Resolve<IDialogService>();

            m_CompartmentLabelManager = null;
            m_StiffenerLabelManager = null;
            m_NodeLabelManager = null;
            m_EPPLabelManager = null;
            m_isSectionLoading = false;
        }
        /// <summary>
        /// Nodes are loaded before geometries.
        /// </summary>
        private void SetValues(SerializationInfo oInfo)
        {
            LoadNodeDetails(oInfo);
            LoadGeometryDetails(oInfo);
        }
        internal Dictionary<int, CsrsPoint> NodeList
        {
            get
            { return m_nodeList; }
        }

        internal Dictionary<ICurve, List<Point3D>> StrakeIntersecList
        {
            get
            { return m_strakeIntersecList; }
        }

        internal Dictionary<int, Dictionary<Point3D, int>> EppPositionList
        {
            get
            { return m_eppPositionList; }
        }

        internal Dictionary<int, Dictionary<Point3D, int>> GlobalEppPositionList
        {
            get
            { return m_globaleppPositionList; }
        }

        internal Dictionary<int, EndPointPosition> EPPList
        {
            get
            { return m_eppList; }
        }
        internal Dictionary<int, List<LongStrake>> LongStrakeList { get; set; }
        internal Dictionary<int, List<LongStiffener>> LongStiffList { get; set; }

        internal List<LongSpace> SpaceLst { get => m_spaceLst; set => m_spaceLst = value; }
        internal List<Point3D> StiffenerPoints { get; set; }
        internal Dictionary<int, Entity> SegmentsList { get => m_segmentsList; }

        internal int SectionID { get => m_SecID; set => m_SecID = value; }
        internal StrakeTypes eStrakeType { get; set; }

        ProjectModel m_projectModel;
        PrincipleParticularsModel m_ppModel;
        internal Dictionary<FrameType, List<Point2D>> m_stiffenerSpanRegion;

        internal SectionModel SelectedSection
        { get { return m_sectionDataModel; } set { m_sectionDataModel = value; } }
        #region Initial Section
        /// <summary>
        /// Replaces every collection with an empty one, so calling it again discards all nodes,
        /// geometries and labels already held; the logger and dialog service are resolved only when
        /// still null.
        /// </summary>
        internal void InitSection()
        {
            m_nodeList = new Dictionary<int, CsrsPoint>();
            m_geomList = new Dictionary<int, ModelGeometry>();
            LongStrakeList = new Dictionary<int, List<LongStrake>>();
            LongStiffList = new Dictionary<int, List<LongStiffener>>();
            m_strakeIntersecList = new Dictionary<ICurve, List<Point3D>>();
            m_eppPositionList = new Dictionary<int, Dictionary<Point3D, int>>();
            m_globaleppPositionList = new Dictionary<int, Dictionary<Point3D, int>>();
            m_gloablStrakeNodeList = new Dictionary<string, StrakeNode>();
            m_segmentsList = new Dictionary<int, Entity>();
            m_eppList = new Dictionary<int, EndPointPosition>();
            m_spaceLst = new List<LongSpace>();

            m_NodeLabels = new List<Label>();
            m_EppLabels = new List<Label>();
            m_CompartmentLabels = new List<Label>();

            if (m_loggerFacade == null)
            {
                m_loggerFacade = ServiceLocator.Current.Resolve<ILoggerFacade>();
            }
            if (m_dialogservice == null)
            {
                m_dialogservice = ServiceLocator.Current.Resolve<IDialogService>();
            }

            starBoardSide = new Geometry.StarBoardSide(m_viewPort);
            m_isSectionLoading = false;
        }
        #endregion
        private void LoadGeometryDetails(SerializationInfo oInfo)
        {
            // The key name must match the one the dictionary was written under, or GetValue
            // throws.
            m_geomList = (Dictionary<int, ModelGeometry>)oInfo.GetValue("m_geomList", typeof(Dictionary<int, ModelGeometry>));
        }

        private void LoadNodeDetails(SerializationInfo oInfo)
        {
            // Read under the key "NodeList", which differs from the field name.
            m_nodeList = (Dictionary<int, CsrsPoint>)oInfo.GetValue("NodeList", typeof(Dictionary<int, CsrsPoint>));            
        }
        #endregion

        #region NODE

        /// <summary>
        /// Adds the node only when neither the id nor an equal point (default equality) is already
        /// present; duplicates are ignored without a log entry. RefernceId is taken as Count - 1
        /// right after the add, the index of the appended entity: with 5 entities before the add,
        /// it becomes 5. EntityData keeps the id on the entity for lookups back from the viewport.
        /// </summary>
        internal void CreatNode(int id, CsrsPoint pt, bool longitudinalModeling = true)
        {
            if (!m_nodeList.ContainsValue(pt) && !(m_nodeList.Keys.Contains(id)))
            {
                m_nodeList.Add(id, pt);
                m_viewPort.Entities.Add(pt, "GeometryNodes");
                pt.RefernceId = m_viewPort.Entities.Count - 1;
                pt.EntityData = id;
                if (m_NodeLabelManager != null)
                {
                    m_NodeLabelManager.UpdateNodeLabels(id);
                }
                string msg = string.Format("Node created {0}:Y({1}),Z({2})", id, pt.Position.Y, pt.Position.Z);
                m_loggerFacade.Log(msg, Category.Debug, Priority.Low);
            }
        }

        /// <summary>
        /// Returns the node id (the dictionary key) of the point, or -1 when it is not in the list.
        /// </summary>
        internal int GetSelectedNodeId(CsrsPoint pt)
        {
            // ContainsValue and First use the same default equality, so First always finds the
            // match that ContainsValue reported; each call scans the values linearly.
            if (m_nodeList.ContainsValue(pt))
            {
                return m_nodeList.First(kv => EqualityComparer<CsrsPoint>.Default.Equals(kv.Value, pt)).Key;
            }
            return -1;
        }

        /// <summary>
        /// Throws KeyNotFoundException when the id is not in the node list.
        /// </summary>
        internal Point3D GetPointById(int index)
        {
            return m_nodeList[index].Position;
        }
        #endregion

        #region GEOMETRY
        /// <summary>
        /// Removing the old entry before adding lets an existing id be overwritten without a
        /// duplicate-key exception.
        /// </summary>
        internal void CreateGeometry(ModelGeometry geom)
        {
            int key = geom.GeometryID;
            if (m_geomList.ContainsKey(key))
            {
                m_geomList.Remove(key);
            }
            m_geomList.Add(key, geom);
        }

        /// <summary>
        /// Returns null when either node id is missing, so callers must check the result.
        /// </summary>
        internal Line CreateLine(int snode, int enode)
        {
            if (m_nodeList.ContainsKey(snode) && m_nodeList.ContainsKey(enode))
            {
                return new Line(m_nodeList[snode].Position, m_nodeList[enode].Position);
            }
            else
            {
                m_loggerFacade.Log("CreateLine: Node IDs are not avaiable in the list ", Category.Debug, Priority.Low);
                return null;
            }
        }

        /// <summary>
        /// When bFlipped is given, it is used directly as the clockwise flag. Otherwise the
        /// direction is derived from a triangle made of a reference point, the start node and the
        /// end node. Unlike CreateLine, a missing node id throws here instead of returning null.
        /// </summary>
        internal Arc CreateArc(int snode, int enode, double radius, bool? bFlipped = null)
        {
            Point3D start = m_nodeList[snode].Position;
            Point3D end = m_nodeList[enode].Position;
            bool clockWise = bFlipped ?? false;

            if (!bFlipped.HasValue)
            {
                Point3D p3;
                try
                {
                    // The reference point is the start of the first Line or Arc in the segment
                    // list, or the origin when there is none.
                    var firstEntity = m_segmentsList.Where(item => item.Value is Arc || item.Value is Line).Select(item => item.Value).FirstOrDefault();
                    if (firstEntity != null)
                    {
                        p3 = (firstEntity as ICurve).StartPoint;
                    }
                    else
                    {
                        p3 = new Point3D() { X = 0, Y = 0, Z = 0 };
                    }
                    var arctri = new Triangle(p3, start, end);
                    // A degenerate triangle (the reference point in line with the two nodes) has
                    // no orientation, so a fixed off-axis point is used instead.
                    if (!arctri.IsValid())
                    {
                        p3 = new Point3D(0, -1.618, -0.314159);
                    }

                }
                catch (Exception)
                {
                    // On any exception the origin is used, shifted to a fixed offset if it
                    // coincides with either end node.
                    p3 = new Point3D() { X = 0, Y = 0, Z = 0 };
                    if (p3.Equals(start) || p3.Equals(end))
                    {
                        p3 = new Point3D(0, -1.618, 0.314159);
                    }
                }
                clockWise = false;
                CompositeCurve cc = new CompositeCurve(new Line(p3, start), new Line(start, end), new Line(end, p3));
                // The closed three-line curve is regenerated before its winding in the YZ plane is
                // read as the clockwise flag.
                cc.Regen(0.1);
                clockWise = cc.IsOrientedClockwise(Plane.YZ);
            }

            // A null point means no arc fits the given radius between the two nodes; a warning is
            // logged and null is returned.
            Point3D p = EShotUtilities.BoxBoundaryCriteria(start, end, radius, clockWise);
            if (p != null)
            {
                Arc _arc;
                Point3D ptstart = m_nodeList[snode].Position;
                Point3D ptend = m_nodeList[enode].Position;
                Plane _pln = Plane.YZ;
                Triangle tri = new Triangle(ptstart, p, ptend);
                // A valid triangle through start, p and end uses the point-based constructor; a
                // degenerate one falls back to the plane, radius and direction form.
                if (tri.IsValid())
                {
                    _arc = new Arc(p, ptstart, ptend);
                }
                else
                {
                    _arc = new Arc(_pln, p, radius, ptstart, ptend, clockWise);
                    // Reversed so the returned arc always starts at the start node.
                    if (_arc != null && _arc.StartPoint != ptstart)
                    {
                        _arc.Reverse();
                    }
                }                
                    return _arc;
            }
            else
            {
                m_loggerFacade.Log(CsrsFrameworkHelper.GetErrorMessage("G00071"), Category.Warn, Priority.Medium);
            }

            return null;
        }

        /// <summary>
        /// Interpolates a cubic spline through the node positions in list order; an unknown id
        /// throws KeyNotFoundException.
        /// </summary>
        internal Curve CreateSpline(List<int> nodeList)
        {
            List<Point3D> _pntLst = new List<Point3D>();
            for (int count = 0; count < nodeList.Count; count++)
            {
                _pntLst.Add(m_nodeList[nodeList[count]].Position);
            }           
            return Curve.CubicSplineInterpolation(_pntLst); ;
        }

        /// <summary>
        /// Stores the new node list for the segment and does nothing when the geometry id is
        /// unknown. A new segment always marks the section NodeModified. An existing one is marked
        /// only when the distinct overlap is smaller than the old list: old {1,2,3} with new
        /// {3,2,1} gives 3 = 3, so it is not marked; new {1,2,4} gives 2 ≠ 3, so it is marked. An
        /// old list with repeats, such as {1,1,2}, is always marked, because Intersect counts
        /// distinct values.
        /// </summary>
        internal void UpdateSegment(int geomid, int segmentid, List<int> nodeIds)
        {
            if (!m_geomList.ContainsKey(geomid))
            {
                return;
            }
            ModelGeometry _geom = m_geomList[geomid];
            if (_geom.NodeList.ContainsKey(segmentid))
            {
                List<int> _geomnodes = _geom.NodeList[segmentid];
                _geom.NodeList[segmentid] = nodeIds;
                if (_geomnodes.Intersect(nodeIds).Count() != _geomnodes.Count)
                {
                    SetSectionModified(Csrs.Common.CommonEntities.Enumeration.SectionModification.NodeModified);
                }
            }
            else
            {
                _geom.NodeList.Add(segmentid, nodeIds);
                SetSectionModified(Csrs.Common.CommonEntities.Enumeration.SectionModification.NodeModified);
            }
        }

        internal void UpdateSegment(int geomID, int segmentiD)
        {
            if (!(m_geomList.ContainsKey(geomID)))
            {
                return;
            }
        }

        /// <summary>
        /// Returns null when the id is absent.
        /// </summary>
        internal ModelGeometry GetGeometry(int id)
        {
            if (m_geomList.ContainsKey(id))
            {
                return m_geomList[id];
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the node exists, moves in Y or Z (X is ignored), and the selected
        /// geometry exists and validates. The selected geometry is validated before the node moves.
        /// </summary>
        internal bool UpdateNode(Point3D pt, int index)
        {
            if (m_nodeList.Keys.Contains(index))
            {
                Transformation trans = new Transformation();
                Vector3D _transVector = Vector3D.Subtract(pt, m_nodeList[index].Position);
                if (_transVector.Y != 0 || _transVector.Z != 0)
                {
                    ModelGeometry geom = GetGeometry(SelectedGeometryID); 
                    if (geom == null)
                    {
                        return false;
                    }

                    geom.ConstraintsValidation = true;
                    if (geom.Validate())
                    {
                        // Collected before the move; the selected geometry is excluded from this
                        // list.
                        List<int> geomlist = GetGeometryListByNode(index);
                        trans.Translation(_transVector);

                        // Translating by the difference moves the existing point object instead of
                        // replacing it, so the viewport entity and every reference to the node
                        // stay the same. For example, a node at (0,2,3) moved to (0,5,3) is
                        // translated by (0,3,0).
                        m_nodeList[index].Position.TransformBy(trans);
                        m_nodeList[index].UpdateBoundingBox(m_viewPort.Layers, null);

                        DimensionUpdate(index);
                        foreach (int item in geomlist)
                        {
                            ModelGeometry _geom = GetGeometry(item);
                            _geom.IsUpdated = false;
                            _geom.ConstraintsValidation = true;
                            // A geometry that fails validation keeps IsUpdated false and is not
                            // marked for rebuild.
                            if (_geom.Validate())
                            {
                                _geom.HandleLabelUpdate(index, m_sectionDataModel, m_segmentsList);
                                _geom.RegenMode = regenType.CompileOnly;      
                                _geom.NeedsRebuild = true;
                                _geom.IsUpdated = true;
                            }
                        }
                        return true;
                    }
                    return false;
                }
                return false;
            }
            return false;
        }


        #endregion GEOMETRY

        /// <summary>
        ///  Get list of geometries based on given node id
        /// </summary>
        internal List<int> GetGeometryListByNode(int nodeId)
        {
            List<int> _geomIdLst = (from m in (from _geometry in m_sectionDataModel.GeometryList
                                               from _nodeList in _geometry.GeomNodeList
                                               select new { _geometry, _nodeList })
                                    where m._nodeList == nodeId
                                    select m._geometry.GeometryID.Value).ToList().Distinct().ToList();
            _geomIdLst.RemoveAll(x => x == GetGeometry(SelectedGeometryID).GeometryID);

            return _geomIdLst.ToList(); ;
        }
    }

}
