/*
 * Builds and looks up the edges (lines and splines) and strakes of a section. Each section keeps
 * every edge in GlobalEdgeList, and each geometry keeps an ordered GeometryDisplayList of node
 * displays plus an EdgeList of edge IDs. CreateSegment sends a node to CreateLine or CreateSpline
 * according to its connection type. The node-based CreateSpline collects the run of neighbouring
 * continuous nodes and either reuses a continuous edge already attached to one of them or starts a
 * new spline. New edge IDs and strake IDs are the section's current maximum plus one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel;
using ConnectionType = Csrs.Common.CommonEntities.Enumeration.ConnectionType;


namespace Csrs.DataModelModule
{
	public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
		/// <summary>
		/// Returns the ID of the spline that now holds the node, or -1 when the section, geometry
		/// or node is missing, or when no continuous edge is found and the node itself is not
		/// continuous.
		/// </summary>
		public static int CreateSpline(int secID, int geomID, NodeDisplay geomDisplayModel)
		{
			int _retValue = -1;
			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometryModel(secID, geomID);
			if (_secCrtSection == null || _geomCrtGeom == null || geomDisplayModel == null)
			{
				return _retValue;
			}

			NodeDisplay _geomNodesPrevious = GetPreviousNodeDisplay(secID, geomID, geomDisplayModel);
			NodeDisplay _geomNodesNext = GetSuccessiveNodeDisplay(secID, geomID, geomDisplayModel);

			Edge _crtSplineEdge = null;

			int _crtNodeIndex_end = -1;
			List<int> _intAllNodes = new List<int>();
			List<NodeDisplay> _nodeAllNodeDisplay = new List<NodeDisplay>();

			_crtNodeIndex_end = _geomCrtGeom.GeometryDisplayList.IndexOf(geomDisplayModel);
			if (_crtNodeIndex_end == -1)
				return _crtNodeIndex_end;

			// Walks backward from the node, prepending IDs. The first node that is neither
			// continuous nor none is still included before the loop stops. Example: types [START,
			// CONT, CONT] with the node at index 2 give [n0, n1, n2].
			for (int i = _crtNodeIndex_end; i >= 0; i--)
			{
				NodeDisplay _ndCrtNode = _geomCrtGeom.GeometryDisplayList[i];
				_intAllNodes.Insert(0, _ndCrtNode.NodeID.Value);
				_nodeAllNodeDisplay.AddUniqueItem(_ndCrtNode);

				if (_ndCrtNode.ConnectionType.Value != ConnectionType.CONNECTION_CONTINUOUS && _ndCrtNode.ConnectionType.Value != ConnectionType.CONNECTION_NONE)
					break;
			}

			// Walks forward, but a boundary node here stops the walk before it is added.
			for (int i = _crtNodeIndex_end + 1; i < _geomCrtGeom.GeometryDisplayList.Count; i++)
			{
				NodeDisplay _ndCrtNode = _geomCrtGeom.GeometryDisplayList[i];
				if (_ndCrtNode.ConnectionType.Value != ConnectionType.CONNECTION_CONTINUOUS && _ndCrtNode.ConnectionType.Value != ConnectionType.CONNECTION_NONE)
					break;
				_intAllNodes.Add(_ndCrtNode.NodeID.Value);
				_nodeAllNodeDisplay.AddUniqueItem(_ndCrtNode);
			}

			// The index is reused as the node's position inside the collected run, which becomes
			// the insertion point further down.
			_crtNodeIndex_end = _intAllNodes.IndexOf(geomDisplayModel.NodeID.Value);
			var _intSelectedNodes = _nodeAllNodeDisplay.Where(nd => nd != geomDisplayModel).Select(nodes => nodes.EdgeId.Value).ToList();

			// Takes the first edge referenced by the other run members that exists for this
			// geometry and is continuous, so a node joins the spline its neighbours already use.
			_crtSplineEdge = _intSelectedNodes.Select(nid => new { nid, edge = GetEdge(secID, geomID, nid) }).Where(a => a.edge != null && a.edge.ConnectionType.Value == ConnectionType.CONNECTION_CONTINUOUS).Select(a => a.edge).FirstOrDefault();
			if (_crtSplineEdge != null)
			{
				// The reused edge's node list is rebuilt from the whole run, dropping duplicate
				// IDs.
				_crtSplineEdge.NodeList.Clear();
				_crtSplineEdge.NodeList.AddRange(_intAllNodes.Distinct());
			}
			else
			{
				// A new spline is seeded with the previous node, and the insertion index is set to
				// its list count so the node goes after that seed.
				if (geomDisplayModel.ConnectionType.Value == ConnectionType.CONNECTION_CONTINUOUS)
				{
					_crtSplineEdge = new Spline();
					_crtSplineEdge.NodeList = new List<int>();
					_crtSplineEdge.EdgeID.Value = GetNextEdgeID(secID);
					_crtSplineEdge.NodeList.AddUniqueItem(GetPreviusNodeId(secID, geomID, geomDisplayModel));
					_crtNodeIndex_end = _crtSplineEdge.NodeList.Count;
				}
				else
				{
					return -1;
				}
			}

			if (_crtSplineEdge != null)
			{
				// The node is removed first so that the insert below leaves it once, at the run
				// position.
				if (_crtSplineEdge.NodeList.Contains(geomDisplayModel.NodeID.Value))
				{
					_crtSplineEdge.NodeList.Remove(geomDisplayModel.NodeID.Value);
				}

				_retValue = _crtSplineEdge.EdgeID.Value;

				_crtSplineEdge.ConnectionType.Value = ConnectionType.CONNECTION_CONTINUOUS;
				_crtSplineEdge.GeomID.Value = geomID;

				_crtSplineEdge.NodeList.Insert(_crtNodeIndex_end, geomDisplayModel.NodeID.Value);
				// The geometry ID set above is replaced by the node's parent ID, and GetEdge
				// matches on this stored value.
				_crtSplineEdge.GeomID.Value = geomDisplayModel.ParentID.Value;
				_secCrtSection.GlobalEdgeList.AddUniqueItem(_crtSplineEdge);
				_geomCrtGeom.EdgeList.AddUniqueItem(_crtSplineEdge.EdgeID.Value);
				_secCrtSection.StrakeList.FindAll(a => a.GeometryID.Value == geomID).ToList().Clear();

				// Storing the edge ID on the display lets later calls find this spline through
				// their neighbours' EdgeId values.
				geomDisplayModel.EdgeId.Value = _retValue;
			}

				return _retValue;
		}

		/// <summary>
		/// Needs at least two nodes. If edgeID names an edge of this geometry, the new spline takes
		/// its place in GlobalEdgeList and keeps its ID. Otherwise it gets a fresh ID, which is at
		/// least 1 from GetNextEdgeID.
		/// </summary>
		public static int CreateSpline(int secID, int geomID, List<int> nodeIDs, int edgeID=0)
        {
            if (nodeIDs == null)
                return -1;
            if (nodeIDs.Count < 2)
                return -1;

			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometryModel(secID, geomID);
			Spline _splSpline = new Spline();
            _splSpline.NodeList = new List<int>();
			_splSpline.NodeList.AddRange(nodeIDs);
			_splSpline.ConnectionType.Value = ConnectionType.CONNECTION_CONTINUOUS;
			_splSpline.GeomID.Value = geomID;
			Edge check = GetEdge(secID, geomID, edgeID);
			if (check != null)
            {
                _splSpline.EdgeID.Value = edgeID;
				int index = _secCrtSection.GlobalEdgeList.IndexOf(check);
                _secCrtSection.GlobalEdgeList[index] = _splSpline;
            }
            else
            {
                _splSpline.EdgeID.Value = GetNextEdgeID(secID);

            }
			_secCrtSection.GlobalEdgeList.AddUniqueItem(_splSpline);
			_geomCrtGeom.EdgeList.AddUniqueItem(_splSpline.EdgeID.Value);
            return _splSpline.EdgeID.Value;  
        }

		/// <summary>
		/// Creates a segment connecting to the specified node.
		/// </summary>
		/// <param name="secID"></param>
		/// <param name="geomID"></param>
		/// <param name="node"></param>
		/// <returns></returns>
		public static int CreateSegment(int secID, int geomID, NodeDisplay node)
		{
			// Rejects nodes with no coordinates, and end nodes with no direction. Start and end
			// nodes become lines, continuous nodes become splines, a none node returns 0 with no
			// edge, and any other type returns -1.
			if (node == null)
				return -1;
			if (node.X.Value == null ||
				node.Y.Value == null ||
				(node.ConnectionType.Value == ConnectionType.CONNECTION_END
				&& (node.Direction.Value == null))
				)
			{
				return -1;
			}

			switch (node.ConnectionType.Value)
			{
				case ConnectionType.CONNECTION_END:
					return CreateLine(secID, geomID, node);
				case ConnectionType.CONNECTION_START:
					return CreateLine(secID, geomID, node);
				case ConnectionType.CONNECTION_CONTINUOUS:
					return CreateSpline(secID, geomID, node);
				case ConnectionType.CONNECTION_NONE:
					return 0;
				default:
					break;
			}
			return -1;

		}

		public static List<int> GetEdgeNodeList(int secID, int geomID, int edgeID)
		{
			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometryModel(secID, geomID);
			// Returns the edge's own list, not a copy, so callers that change it change the model.
			// Returns null when no edge matches.
			Edge cSpline = _secCrtSection.GlobalEdgeList.FirstOrDefault(a => a.EdgeID.Value == edgeID && a.GeomID.Value == geomID);
			if (cSpline != null)
				return cSpline.NodeList;
			return null;
		}

		public static Edge GetEdge(int secID, int geomID, int edgeID)
		{
			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometryModel(secID, geomID);
			return _secCrtSection.GlobalEdgeList.FirstOrDefault(a => a.EdgeID.Value == edgeID && a.GeomID.Value == geomID);
		}

		/// <summary>
		/// The maximum edge ID in the section plus one. Example: IDs 1, 4 and 2 give 5. An empty
		/// list or a missing section gives 1.
		/// </summary>
		public static int GetNextEdgeID(int secID)
		{
			int nextID = 0;

			SectionModel _secCrtSection = GetSection(secID);
			if (_secCrtSection != null)
			{
				nextID = (_secCrtSection.GlobalEdgeList.Count > 0) ? _secCrtSection.GlobalEdgeList.Max(p => p.EdgeID.Value) : 0;
			}
			return nextID + 1;
		}

		public static List<Edge> GetGeometryEdgeList(int secID, int geomID)
		{
			SectionModel _secCrtSection = GetSection(secID);
			
			// Filters the section-wide list by the geometry ID stored on each edge.
			return _secCrtSection.GlobalEdgeList.FindAll(a => a.GeomID.Value == geomID);
		}

		public static StrakeModel CreateStrake(int secID, int geomID)
		{
			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometryModel(secID, geomID);
			StrakeModel _strakeCrt = new StrakeModel();
			_strakeCrt.SectionID.Value = _secCrtSection.SectionID.Value;
			_strakeCrt.StrakeID.Value = CreateStrakeID(_secCrtSection);
			_strakeCrt.GeometryID.Value = geomID;
			// Internal IDs count per geometry. Example: a geometry that already has two strakes
			// gets 3.
			_strakeCrt.InternalStrakeID.Value = _secCrtSection.StrakeList.Count(a => a.GeometryID.Value == geomID) + 1;
			_secCrtSection.StrakeList.AddUniqueItem(_strakeCrt);
			return _strakeCrt;
		}

		/// <summary>
		/// Returns the next free strake ID of the section.
		/// </summary>
		/// <param name="_section"></param>
		/// <returns></returns>
		private static int CreateStrakeID(SectionModel _section)
		{
			int _nn = 0;
			if (_section.StrakeList.Count > 0)
			{
				#region New Version for Strake Group
				// Get All Strakes
				List<StrakeModel> _geoms = _section.StrakeList
					.Where(x => x.SubStrake != null && x.SubStrake.Count > 0)
					.SelectMany(x => x.SubStrake)
					.ToList();

				IEnumerable<StrakeModel> _all = _section.StrakeList
					.Concat(_geoms);

				return _nn = _all.Max(p => p.StrakeID.Value) + 1;
				#endregion
			}
			else
			{
				// With no strakes this evaluates to 1.
				_nn = _section.StrakeList.Count + 1;
			}
			return _nn;
		}
	}
}
