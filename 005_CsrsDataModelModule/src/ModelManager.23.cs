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
	/// <summary>
	/// Static helpers that look up sections, geometries, edges and strakes by id and edit them in
	/// place; most lookups assume the section exists.
	/// </summary>
	public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
		public static int CreateSpline(int secID, int geomID, NodeDisplay geomDisplayModel)
		{
			int _retValue = -1;
			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometry(secID, geomID);
			if (_secCrtSection == null || _geomCrtGeom == null || geomDisplayModel == null)
			{
				return _retValue;
			}

			NodeDisplay _geomNodesPrevious = FindPrevNode(secID, geomID, geomDisplayModel);
			NodeDisplay _geomNodesNext = FindNextNode(secID, geomID, geomDisplayModel);

			Edge _crtSplineEdge = null;

			int _crtNodeIndex_end = -1;
			List<int> _intAllNodes = new List<int>();
			List<NodeDisplay> _nodeAllNodeDisplay = new List<NodeDisplay>();

			_crtNodeIndex_end = _geomCrtGeom.NodeDisplays.IndexOf(geomDisplayModel);
			// A node not in this geometry returns -1, the same failure value as a missing section
			// or geometry.
			if (_crtNodeIndex_end == -1)
				return _crtNodeIndex_end;

			// Walk backwards from the selected node, prepending ids, and stop after including the
			// first node whose connection is neither continuous nor none, so that start node
			// belongs to the run.
			for (int i = _crtNodeIndex_end; i >= 0; i--)
			{
				NodeDisplay _ndCrtNode = _geomCrtGeom.NodeDisplays[i];
				_intAllNodes.Insert(0, _ndCrtNode.NodeID.Value);
				_nodeAllNodeDisplay.AddUniqueItem(_ndCrtNode);

				if (_ndCrtNode.ConnectionInformation.Type != ConnectionType.CONNECTION_CONTINUOUS && _ndCrtNode.ConnectionInformation.Type != ConnectionType.CONNECTION_NONE)
					break;
			}

			// Walk forwards and stop before the first node that is neither continuous nor none;
			// unlike the backward walk, that node is not added to the run.
			for (int i = _crtNodeIndex_end + 1; i < _geomCrtGeom.NodeDisplays.Count; i++)
			{
				NodeDisplay _ndCrtNode = _geomCrtGeom.NodeDisplays[i];
				if (_ndCrtNode.ConnectionInformation.Type != ConnectionType.CONNECTION_CONTINUOUS && _ndCrtNode.ConnectionInformation.Type != ConnectionType.CONNECTION_NONE)
					break;
				_intAllNodes.Add(_ndCrtNode.NodeID.Value);
				_nodeAllNodeDisplay.AddUniqueItem(_ndCrtNode);
			}

			// Re-read the position within the collected run so the selected node is inserted back
			// at the same place after the edge's node list is rebuilt.
			_crtNodeIndex_end = _intAllNodes.IndexOf(geomDisplayModel.NodeID.Value);
			var _intSelectedNodes = _nodeAllNodeDisplay.Where(nd => nd != geomDisplayModel).Select(nodes => nodes.EdgeID.Value).ToList();

			// Reuse the first continuous edge already referenced by another node of the run; only
			// when none exists is a new spline made.
			_crtSplineEdge = _intSelectedNodes.Select(nid => new { nid, edge = GetEdge(secID, geomID, nid) }).Where(a => a.edge != null && a.edge.ConnectionInformation.Type == ConnectionType.CONNECTION_CONTINUOUS).Select(a => a.edge).FirstOrDefault();
			if (_crtSplineEdge != null)
			{
				_crtSplineEdge.NodeModelIDs.Clear();
				_crtSplineEdge.NodeModelIDs.AddRange(_intAllNodes.Distinct());
			}
			else
			{
				if (geomDisplayModel.ConnectionInformation.Type == ConnectionType.CONNECTION_CONTINUOUS)
				{
					_crtSplineEdge = BaseModelManager.CreateSpline();
					_crtSplineEdge.NodeModelIDs = new List<int>();
					_crtSplineEdge.ID.Value = GetNextEdgeID(secID);
					_crtSplineEdge.NodeModelIDs.AddUniqueItem(GetPrevNodeID(secID, geomID, geomDisplayModel));
					// A new spline holds only the previous node id, so the selected node is
					// appended after it, at index 1 when that id was added.
					_crtNodeIndex_end = _crtSplineEdge.NodeModelIDs.Count;
				}
				else
				{
					return -1;
				}
			}

			if (_crtSplineEdge != null)
			{
				// Remove the selected node before reinserting it, so it appears exactly once and
				// at the computed position.
				if (_crtSplineEdge.NodeModelIDs.Contains(geomDisplayModel.NodeID.Value))
				{
					_crtSplineEdge.NodeModelIDs.Remove(geomDisplayModel.NodeID.Value);
				}

				_retValue = _crtSplineEdge.ID.Value;

				_crtSplineEdge.ConnectionInformation.Type = ConnectionType.CONNECTION_CONTINUOUS;
				_crtSplineEdge.GeometryID.Value = geomID;

				_crtSplineEdge.NodeModelIDs.Insert(_crtNodeIndex_end, geomDisplayModel.NodeID.Value);
				_crtSplineEdge.ParentID.Value = geomDisplayModel.ParentID.Value;
				_secCrtSection.EdgeModels.AddUniqueItem(_crtSplineEdge);
				_geomCrtGeom.Edges.AddUniqueItem(_crtSplineEdge.ID.Value);
				_secCrtSection.StrakeModels.FindAll(a => a.ParentID.Value == geomID).ToList().Clear();

				geomDisplayModel.EdgeID.Value = _retValue;
			}

				return _retValue;
		}

		/// <summary>
		/// Builds a continuous spline over at least two nodes; when edgeID names an existing edge
		/// of this geometry, that edge is replaced under the same id, otherwise a fresh id is
		/// assigned.
		/// </summary>
		public static int CreateSpline(int secID, int geomID, List<int> nodeIDs, int edgeID=0)
        {
            if (nodeIDs == null)
                return -1;
            if (nodeIDs.Count < 2)
                return -1;

			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometry(secID, geomID);
			Spline _splSpline = BaseModelManager.CreateSpline();
            _splSpline.NodeModelIDs = new List<int>();
			_splSpline.NodeModelIDs.AddRange(nodeIDs);
			_splSpline.ConnectionInformation.Type = ConnectionType.CONNECTION_CONTINUOUS;
			_splSpline.GeometryID.Value = geomID;
			Edge check = GetEdge(secID, geomID, edgeID);
			if (check != null)
            {
                _splSpline.ID.Value = edgeID;
				int index = _secCrtSection.EdgeModels.IndexOf(check);
                // Replacing in place keeps the edge's position in the section list; the following
                // AddUniqueItem then only adds when the edge was new.
                _secCrtSection.EdgeModels[index] = _splSpline;
            }
            else
            {
                _splSpline.ID.Value = GetNextEdgeID(secID);

            }
			_secCrtSection.EdgeModels.AddUniqueItem(_splSpline);
			_geomCrtGeom.Edges.AddUniqueItem(_splSpline.ID.Value);
            return _splSpline.ID.Value;  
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
			if (node == null)
				return -1;
			if (node.X.Value == null ||
				node.Y.Value == null ||
				(node.ConnectionInformation.Type == ConnectionType.CONNECTION_END
				&& (node.Direction.Value == null))
				)
			{
				return -1;
			}

			// Connection none creates no edge and returns 0, which is not an edge id, since
			// GetNextEdgeID starts at 1.
			switch (node.ConnectionInformation.Type)
			{
				case ConnectionType.CONNECTION_END:
					return CreateEndConnection(secID, geomID, node);
				case ConnectionType.CONNECTION_START:
					return CreateStartConnection(secID, geomID, node);
				case ConnectionType.CONNECTION_CONTINUOUS:
					return CreateContinuousConnection(secID, geomID, node);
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
			GeometryModel _geomCrtGeom = GetGeometry(secID, geomID);
			Edge cSpline = _secCrtSection.EdgeModels.FirstOrDefault(a => a.ID.Value == edgeID && a.GeometryID.Value == geomID);
			if (cSpline != null)
				return cSpline.NodeModelIDs;
			return null;
		}

		public static Edge GetEdge(int secID, int geomID, int edgeID)
		{
			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometry(secID, geomID);
			Edge cSpline = _secCrtSection.EdgeModels.FirstOrDefault(a => a.ID.Value == edgeID && a.GeometryID.Value == geomID);
			return cSpline;
		}

		/// <summary>
		/// Returns one past the highest edge id in the section, or 1 when it has no edges or does
		/// not exist; ids 2, 5 and 9 give 10, so freed ids are not reused.
		/// </summary>
		public static int GetNextEdgeID(int secID)
		{
			int nextID = 0;

			SectionModel _secCrtSection = GetSection(secID);
			if (_secCrtSection != null)
			{
				nextID = (_secCrtSection.EdgeModels.Count > 0) ? _secCrtSection.EdgeModels.Max(p => p.ID.Value) : 0;
			}
			return nextID + 1;
		}

		public static List<Edge> GetGeometryEdgeList(int secID, int geomID)
		{
			SectionModel _secCrtSection = GetSection(secID);
			
			return _secCrtSection.EdgeModels.FindAll(a => a.GeometryID.Value == geomID);
		}

		public static StrakeModel CreateStrake(int secID, int geomID)
		{
			SectionModel _secCrtSection = GetSection(secID);
			GeometryModel _geomCrtGeom = GetGeometry(secID, geomID);
			StrakeModel _strakeCrt = new StrakeModel();
			_strakeCrt.InitSection(_secCrtSection);
			_strakeCrt.InitRegion();
			_strakeCrt.ID.Value = CreateStrakeID(_secCrtSection);
			_strakeCrt.TreeParentID = _strakeCrt.ID.Value;
			_strakeCrt.ParentID.Value = geomID;
			// Running index within the geometry: with three strakes already under this geometry
			// the new one gets 4.
			_strakeCrt.StrakeIndex.Value = _secCrtSection.StrakeModels.Count(a => a.ParentID.Value == geomID) + 1;
			_strakeCrt.PlateID = Meta.CreatePlateID();
			_secCrtSection.StrakeModels.AddUniqueItem(_strakeCrt);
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
			if (_section.StrakeModels.Count > 0)
			{
				#region New Version for Strake Group
				// Get All Strakes
				List<StrakeModel> _geoms = _section.StrakeModels
					.Where(x => x.SubStrakes != null && x.SubStrakes.Count > 0)
					.SelectMany(x => x.SubStrakes)
					.ToList();

				IEnumerable<StrakeModel> _all = _section.StrakeModels
					.Concat(_geoms);

				// Strakes 1, 2 and a sub-strake 7 give the id 8.
				return _nn = _all.Max(p => p.ID.Value) + 1;
				#endregion
			}
			else
			{
				// Only reached for an empty list, so this always yields 1.
				_nn = _section.StrakeModels.Count + 1;
			}
			return _nn;
		}
	}
}
