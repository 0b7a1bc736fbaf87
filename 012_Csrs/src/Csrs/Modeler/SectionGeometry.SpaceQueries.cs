/*
 * Holds geometry queries and loading for a cross-section model kept in SectionGeometry.
 * LoadSection fills the instance from a SectionModel. It loads nodes, then edges, then each
 * geometry with its spaces, strakes and stiffeners, and keeps the model in m_sectionDataModel.
 * GetAttachedSpaceForEpp then matches each end point position to the spaces that enclose both of
 * its ends, using the IsPointInCurve probes, and writes the result back into that data model.
 * Other members read the loaded strake and geometry dictionaries to find the breadth at a draught,
 * return strake vertices, check strake coverage, ask or tell the user through the dialog service,
 * and serialize the collections.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler
{
    /// <summary>
    /// Section geometry arrangement which is available in model
    /// </summary>
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Get the bredth value at scantling draft
        /// </summary>
        /// <param name="_section">current section model</param>
        /// <param name="shipbreadth">ship breadth</param>
        /// <param name="draught">draught value</param>
        internal void GetBredthAtScantlingDraft(SectionModel _section, double shipbreadth, double draught)
        {
            double bredth = 0;

            // Joins the section's deck, inner bottom and bottom strakes to the loaded LongStrake
            // curves by strake id, across every geometry's list, so only curves of those three
            // types are searched; order follows StrakeList first, then LongStrakeList.
            List<LongStrake> _allstrakes = _section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.Deck || p.MemberType.Value == StrakeTypes.InnerBottom || p.MemberType.Value == StrakeTypes.Bottom).SelectMany(item => LongStrakeList.Values.SelectMany(p => p), (item, _item) => new { item, _item }).Where(a => a.item.StrakeID.Value == a._item.StrakeId)
                                         .Select(a => a._item).ToList();  // strake + deck + inner bottom strakes strakes are taken

            // The probe line lies at the draught height in the Y-Z plane at X = 0, running from Y
            // = 0 out to the given breadth.
            Line sfpoint = new Line(new Point3D(0.0, 0.0, draught), new Point3D(0.0, shipbreadth, draught));

            foreach (LongStrake strake in _allstrakes)
            {
                // 0.01 is the tolerance passed to the curve intersection.
                Point3D[] sfpnts = Curve.Intersection(strake, sfpoint, 0.01);

                // The first strake that crosses the line decides the result, and the first
                // crossing point is used; if no strake crosses, ScantilingDraughtBreadth keeps its
                // previous value. Example: a hit at Y = 16250 stores 16.25.
                if (sfpnts != null && sfpnts.Count() > 0)
                {
                    bredth = sfpnts[0].Y;
                    _section.ScantilingDraughtBreadth = bredth / 1000;
                    return;
                }
            }

        }


        internal void GetAttachedSpaceForEpp()
        {
            if (m_sectionDataModel.SpaceIdListForEppId == null)
            {
                m_sectionDataModel.SpaceIdListForEppId = new Dictionary<int, List<int>>();
            }

            // The map is emptied on each call so it is rebuilt from the current EPPList rather
            // than merged with old entries.
            m_sectionDataModel.SpaceIdListForEppId.Clear();
            foreach (EndPointPosition _epp in EPPList.Values)
            {
                List<int> spaceidlist = new List<int>();

                // Takes the strake whose EPP id list holds this EPP's EntityData id; when none
                // does, FirstOrDefault gives 0.
                int _strakeid = m_sectionDataModel.EppIDlistForStrakeID.Where(item => item.Value.Contains((int)_epp.EntityData)).Select(item => item.Key).ToList().FirstOrDefault();
                //If more than one strake is overlaped, then only the first overlaped strake is considered.
                foreach (int _spaceid in m_sectionDataModel.SpaceAndEPPObjects.Where(item => item.Value.Contains((int)_epp.EntityData)).Select(item => item.Key).ToList())
                {
                    LongSpace _spcce = m_spaceLst.FirstOrDefault(item => item.SpaceID == _spaceid);
                    if (_spcce != null)
                    {
                        // A space is kept only when both ends of the EPP pass the probe test, so
                        // an EPP that runs out of a space is not attached to it.
                        if (IsPointInCurve(_spcce, _epp.StartPoint) && IsPointInCurve(_spcce, _epp.EndPoint))
                        {
                            spaceidlist.Add(_spaceid);
                        }

                    }
                }
                // When several EPPs share one EntityData id, only the first one processed decides
                // the entry.
                if (!m_sectionDataModel.SpaceIdListForEppId.ContainsKey((int)_epp.EntityData))
                {
                    // EPPs needing weld colours copy their strake's EPP id list into LineColors
                    // and get no entry in SpaceIdListForEppId; with a strake id of 0 this only
                    // happens if some strake is keyed 0.
                    if (_epp.IsWeldColorRequired && SelectedSection != null)
                    {
                        if (m_sectionDataModel.EppIDlistForStrakeID.ContainsKey(_strakeid))
                        {
                            m_sectionDataModel.EppIDlistForStrakeID[_strakeid].ForEach(item => _epp.LineColors.Add(item));
                        }
                    }
                    else
                    {
                        m_sectionDataModel.SpaceIdListForEppId.Add((int)_epp.EntityData, spaceidlist);//First value always addded for first space in curve induplicates
                    }
                }
            }
        }

        internal bool IsPointInCurve(LongSpace _space, Point3D _point)
        {
            bool isin = false;
            // Four probes sit 0.5 away diagonally in Y and Z, and X is ignored. Example: Y = 100,
            // Z = 200 gives probes (100.5, 200.5), (99.5, 199.5), (99.5, 200.5) and (100.5,
            // 199.5).
            Point3D pointtest1 = new Point3D(0.0, _point.Y + .5, _point.Z + .5);
            Point3D pointtest2 = new Point3D(0.0, _point.Y - .5, _point.Z - .5);
            Point3D pointtest3 = new Point3D(0.0, _point.Y - .5, _point.Z + .5);
            Point3D pointtest4 = new Point3D(0.0, _point.Y + .5, _point.Z - .5);

            // The point counts as in when Utility.PointInPolygon reports any probe inside the
            // space outline, or when its Y and Z exactly equal an outline vertex.
            if (Utility.PointInPolygon(new Point2D(pointtest1.Y, pointtest1.Z), _space.SpacePtList)
                || Utility.PointInPolygon(new Point2D(pointtest2.Y, pointtest2.Z), _space.SpacePtList)
                || Utility.PointInPolygon(new Point2D(pointtest3.Y, pointtest3.Z), _space.SpacePtList)
                || Utility.PointInPolygon(new Point2D(pointtest4.Y, pointtest4.Z), _space.SpacePtList)
                || _space.SpacePtList.Exists(p => p.X == _point.Y && p.Y == _point.Z))
            {
                isin = true;
            }

            return isin;
        }

        /// <summary>
        /// This overload runs the same four-probe test against a bare point list but has no
        /// exact-vertex match, so only the probes decide.
        /// </summary>
        internal bool IsPointInCurve(List<Point2D> boundedpointlist, Point3D _point)
        {
            bool isin = false;
            Point3D pointtest1 = new Point3D(0.0, _point.Y + .5, _point.Z + .5);
            Point3D pointtest2 = new Point3D(0.0, _point.Y - .5, _point.Z - .5);
            Point3D pointtest3 = new Point3D(0.0, _point.Y - .5, _point.Z + .5);
            Point3D pointtest4 = new Point3D(0.0, _point.Y + .5, _point.Z - .5);

            if (Utility.PointInPolygon(new Point2D(pointtest1.Y, pointtest1.Z), boundedpointlist)
                || Utility.PointInPolygon(new Point2D(pointtest2.Y, pointtest2.Z), boundedpointlist)
                || Utility.PointInPolygon(new Point2D(pointtest3.Y, pointtest3.Z), boundedpointlist)
                || Utility.PointInPolygon(new Point2D(pointtest4.Y, pointtest4.Z), boundedpointlist))
            {
                isin = true;
            }

            return isin;
        }

        /// <summary>
        /// Gets CSRS serializable information
        /// </summary>
        /// <param name="info">serialization class</param>
        /// <param name="ctxt">streaming context</param>
        public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
        {
            // These keys are the names under which the four collections are stored; reading them
            // back needs the same strings.
            info.AddValue("LongStrakeList", LongStrakeList);
            info.AddValue("LongStiffList", LongStiffList);
            info.AddValue("StiffenerPoints", StiffenerPoints);
            info.AddValue("m_geomList", m_geomList);

        }


        /// <summary>
        /// Returns true only when the dialog service reports the Yes/No prompt as confirmed; any
        /// other result gives false.
        /// </summary>
        private bool OnRaiseConfirmation(string _sTitle, string _sContent)
        {
            bool bReturn = false;
            if (m_dialogservice.IsConfirmed(_sTitle, _sContent, MessageBoxButton.YesNo) == true)
            {
                return !bReturn;
            }
            return bReturn;
        }
        /// <summary>
        /// Shows an information message and returns false in every case.
        /// </summary>
        private bool OnRaiseNotification(string _sTitle, string _sContent)
        {
            bool bReturn = false;
            m_dialogservice.ShowMessage(_sTitle, _sContent, MessageBoxButton.OK, MessageBoxImage.Information);
            return bReturn;
        }

        /// <summary>
        /// Returns the vertices of the first strake with the given id in that geometry's list, or
        /// null when the geometry has no strake list or none matches.
        /// </summary>
        internal Point3D[] GetStrakeRenderPoints(int geomId, int strakeId)
        {
            if (LongStrakeList.ContainsKey(geomId))
            {
                var _strake = LongStrakeList[geomId].Where(item => item.StrakeId == strakeId).FirstOrDefault();
                if (_strake != null)
                {
                    return _strake.Vertices.ToArray();
                }
                else
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// method for is strake defined for all geometry
        /// </summary>
        internal bool IsStrakeDefinedForAllGeometry()
        {
            // Example: geometries 1, 2 and 3 have length and LongStrakeList holds keys 1 and 2, so
            // the intersection has 2 members against 3 and the result is false; when no geometry
            // has positive length, the result is true.
            bool bReturn = false;
            // Only geometries with a positive length take part in the check.
            List<int> geomIds = m_geomList.Where(_geom => _geom.Value.Length() > 0).Select(_geom => _geom.Key).ToList();
            // The intersection count is compared with those geometries alone.
            if (LongStrakeList.Keys.Intersect(geomIds).ToList().Count() != geomIds.Count())
            {
                bReturn = false;
            }
            else
            {
                bReturn = true;
            }
            return bReturn;
        }
        /// <summary>
        /// With longitudinalModeling, every geometry loads with its spaces, strakes and stiffeners;
        /// without it, only geometries that have edges load, and strakes and stiffeners are skipped
        /// when loads is true.
        /// </summary>
        internal void LoadSection(SectionModel section, bool longitudinalModeling = true, bool loads = false)
        {
            // This flag is set before the null and empty checks, so it changes even when nothing
            // is loaded.
            this._selectedModuleIsNotLoads = longitudinalModeling;
            if (null == section)
                return;
            if (section.GeometryList.Count == 0)
                return; // No geometry to present here!

            // Initialize.
            InitSection();
            // The edge-to-geometry map is cleared here so this section's mapping starts empty.
            m_geomIDMapForEdgeID.Clear();
            try
            {
                m_sectionDataModel = section;
                 
                DataModel.Entities.SectionEntity.LoadSectionDataFromCSRS(section);
                foreach (Node kp in section.GlobalNodeList)
                {
                    Point3D _point3d = new Point3D(kp.X.Value, kp.Y.Value, kp.Z.Value);
                    // Node coordinates pass through RoundOffPoint with 4 before they are loaded.
                    LoadPoint(kp.NodeID.Value, ModelGeometry.RoundOffPoint(_point3d, 4), longitudinalModeling);
                }
                foreach (Edge edge in section.GlobalEdgeList)
                {
                    LoadEdge(edge, longitudinalModeling);
                }

                // Maps each edge id to its start and end node ids for LoadGeometry; a repeated
                // edge id makes ToDictionary throw, which ends up in the catch below.
                Dictionary<int, List<int>> _mapGeomForEdge = section.GlobalEdgeList.Select(items => new { id = items.EdgeID.Value, members = new List<int> { items.StartNodeID.Value, items.EndNodeID.Value } })
                                                              .ToDictionary(p => p.id, q => q.members);
                foreach (GeometryModel geom in section.GeometryList)
                {

                    if (!longitudinalModeling)
                    {
                        if (geom.EdgeList != null && geom.EdgeList.Count > 0)
                        {
                            LoadGeometry(geom, _mapGeomForEdge, longitudinalModeling);
                            var primitiveId = geom.GeometryID.Value;
                            AddSpacesToList(primitiveId, section, longitudinalModeling);//Space adding to object places here
                            if (!loads)
                            {
                                AddStrakesAndStifferToList(primitiveId, section, longitudinalModeling);
                            }

                        }
                    }
                    else
                    {
                        LoadGeometry(geom, _mapGeomForEdge, longitudinalModeling);
                        var primitiveId = geom.GeometryID.Value;
                        AddSpacesToList(primitiveId, section, longitudinalModeling);//Space adding to object places here
                        AddStrakesAndStifferToList(primitiveId, section, longitudinalModeling);

                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged, so whatever loaded before the failure stays in place
                // and the caller gets no signal.
                m_loggerFacade.Log(ex.Message, Category.Exception, Priority.High);
            }
        }
        /// <summary>
        /// Returns true when every geometry with more than one edge has a strake; otherwise it
        /// takes the first geometry without a strake and returns true only if its id is 0. Example:
        /// geometries 5 and 6, each with two edges and strakes only on 5, give id 6 and false.
        /// </summary>
        private bool EnableEPPCompartment(string EppOrCompartment = "")
        {
            // These are the geometry ids that carry at least one strake; geometries in this set
            // count as covered.
            List<int> _allstrakegeoms = SelectedSection.StrakeList.Select(_strake => _strake.GeometryID.Value).ToList();
            IEnumerable<GeometryModel> _commonOverlappedgeoms = SelectedSection.GeometryList.Where(_geom => _allstrakegeoms.Contains(_geom.GeometryID.Value)).Distinct();
            return (SelectedSection.GeometryList.Where(p => p.EdgeList.Count > 1).Except(_commonOverlappedgeoms).Count() > 0 ? SelectedSection.GeometryList.Except(_commonOverlappedgeoms).FirstOrDefault().GeometryID.Value : 0) == 0;
        }
    }
}
