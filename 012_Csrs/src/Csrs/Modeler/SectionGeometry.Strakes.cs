using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    /// <summary>
    /// The strake collection steps of the section (written from their callers in the strake
    /// pieces of SectionGeometry): a drawn strake takes its curve, replaces the strake of the same
    /// id and joins its geometry's list and the view.
    /// </summary>
    internal partial class SectionGeometry
    {
        /// <summary>Makes sure the geometry has a strake list.</summary>
        private void UpdateStrakeAttributesCollections(int geomId)
        {
            if (!LongStrakeList.ContainsKey(geomId))
                LongStrakeList.Add(geomId, new List<LongStrake>());
        }

        /// <summary>Gives the drawn strake the curve it covers.</summary>
        private static void AssignDefaultAttributesToGeometry(LongStrake longStrake, ICurve strake)
        {
            longStrake.CurveList.Clear();
            longStrake.CurveList.AddRange(strake is CompositeCurve ? ((CompositeCurve)strake).CurveList : new List<ICurve> { strake });
            longStrake.Regen(0.01);
        }

        /// <summary>Takes off the geometry the strake the new one replaces (the one with its id).</summary>
        private void UpdateStrakeCutOutsForAllStrakes(int geomId, int strakeId) => RemoveExistingStrakeByStrakeId(geomId, strakeId);

        /// <summary>Records the strake's ends and puts it on its geometry and in the view.</summary>
        private void FindStartAndEndPts(int geomId, LongStrake longStrake, bool longitudinalModeling)
        {
            longStrake.GeometryId = geomId;
            longStrake.StartPt = longStrake.StartPoint;
            longStrake.EndPt = longStrake.EndPoint;
            AddStrakeInfo(geomId, longStrake, longitudinalModeling);
        }

        /// <summary>The strake is part of the hull envelope (keel, bottom, bilge, side shell or sheer strake).</summary>
        private static bool hullSectionModel(LongStrake longStrake) =>
            longStrake.StrakeType == StrakeTypes.Keel || longStrake.StrakeType == StrakeTypes.Bottom || longStrake.StrakeType == StrakeTypes.Bilge
            || longStrake.StrakeType == StrakeTypes.SideShell || longStrake.StrakeType == StrakeTypes.SheerStrake;

        /// <summary>Marks the geometries that carry strakes.</summary>
        private void AddEntityEdgeAttributes()
        {
            foreach (var item in LongStrakeList)
                if (m_geomList.ContainsKey(item.Key))
                    m_geomList[item.Key].StrakeDefined = item.Value.Count > 0;
        }

        /// <summary>Takes a strake and its label off the view.</summary>
        private void RemoveStrakeFromCollections(LongStrake strake)
        {
            m_StrakeLabelManager?.RemoveStrakeLabel(strake);
            m_viewPort.Entities.Remove(strake);
        }

        /// <summary>Ids of the drawn strakes the point lies on (none for no point).</summary>
        private List<int> GetLongitudinalPosition(Point3D point)
        {
            var ids = new List<int>();
            if (point == null)
                return ids;
            foreach (LongStrake strake in LongStrakeList.Values.SelectMany(p => p))
            {
                double t;
                if (strake.CurveList.Count > 0 && strake.ClosestPointTo(point, out t) && strake.PointAt(t).DistanceTo(point) < 1)
                    ids.Add(strake.StrakeId);
            }
            return ids;
        }

        /// <summary>Redraws the strakes of the geometry after the ones before them moved.</summary>
        private void updateConnectingStrake(int geomId)
        {
            if (LongStrakeList.ContainsKey(geomId))
                LongStrakeList[geomId].ForEach(p => p.Regen(0.01));
        }

        /// <summary>Shows again the node markers of the section.</summary>
        private void RemoveSuppressVertices()
        {
            foreach (CsrsPoint node in m_nodeList.Values)
                node.Visible = true;
        }
    }
}
