/*
 * Answers coordinate and length queries on the section geometries in m_geomList, keyed by geometry
 * id, and builds, removes and repositions the longitudinal strakes laid along them. The
 * intersection methods first screen each geometry's curve vertices, using a rule that depends on
 * whether the viewport is in strake mode. They then ask the geometry for crossing points and, when
 * there are several, pick one by largest coordinate or by distance along the curve. Strakes for a
 * geometry are kept in order in LongStrakeList. Removing one from the middle drops it and every
 * later strake, then UpdateStrakePosition rebuilds the later ones in turn from the removed
 * strake's start point, each starting where the previous one ends. Several helpers index
 * m_geomList directly, so callers must pass a present id unless the method checks ContainsKey
 * first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.Common.CommonEntities.Enumeration;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Returns the Z value where the geometry crosses the line Y == yCoord, or null when the id
        /// is unknown or the vertex screen rejects the geometry. With several crossings,
        /// bMaxCoordOnly picks the highest Z. Otherwise a given prevLength picks the first
        /// crossing, in the order returned, whose curve length from the geometry's start point is
        /// at least prevLength.
        /// </summary>
        internal double? YIntersection(int geomId, double yCoord, bool bMaxCoordOnly = false,
            Point3D closestPoint = null, double? prevLength = null)
        {
            if (!m_geomList.ContainsKey(geomId))
            {
                return null;
            }

            var modelGeometry = m_geomList[geomId];

            var isNullGeom = false;
            if (m_viewPort.getSelectedModeType() != SelectionModeType.StrakeMode)
            {
                // Outside strake mode the geometry is rejected if any single curve lies wholly on
                // Y == yCoord. A curve with no vertices is rejected as well, since FirstOrDefault
                // then yields null.
                if (modelGeometry.CurveList.Any(p => ((Entity)p).Vertices.FirstOrDefault(o => o.Y != yCoord) == null))
                {
                    isNullGeom = true;
                }
            }
            else
            {
                // In strake mode the test is reversed: the geometry is kept if at least one curve
                // has a vertex off the line. It is rejected otherwise, including when there are no
                // curves at all.
                isNullGeom = true;

                if (modelGeometry.CurveList.Any(p => ((Entity)p).Vertices.FirstOrDefault(o => o.Y != yCoord) != null))
                {
                    isNullGeom = false;
                }
            }

            if (isNullGeom == true)
            {
                return null;
            }

            var freeSectionGeom = m_geomList[geomId];
            Point3D[] secPTs;

            // The geometry reports its crossing points through secPTs. The returned value stands
            // unless the multi-point rules below replace it, and it is returned unchanged when
            // there are zero or one points.
            double? zCoord = freeSectionGeom.GetIntesectionCoord(IntersectionType.Y, yCoord, out secPTs, closestPoint);

            if (secPTs != null && secPTs.Count() > 1)
            {
                if (bMaxCoordOnly)
                {
                    zCoord = secPTs.Max(p => p.Z);
                }
                else if (prevLength != null)
                {
                    // Each length is measured from the geometry start, not from the previous
                    // crossing. Example: prevLength 5 and crossings at lengths 2 and 7 give the Z
                    // of the second. If no crossing reaches prevLength, the value from
                    // GetIntesectionCoord is kept.
                    var prevCoord = m_geomList[geomId].StartPoint.ToArray();
                    for (int i = 0; i < secPTs.Count(); i++)
                    {
                        var curveLength = GetGeometryLengthBetweenCoords(geomId, prevCoord, secPTs[i].ToArray());
                        if (curveLength >= (double)prevLength)
                        {
                            zCoord = secPTs[i].Z;
                            break;
                        }
                    }
                }
            }

            return zCoord;
        }

        /// <summary>
        /// Same as YIntersection except for the screen. Outside strake mode the geometry is
        /// rejected if any curve has no vertex at or above yCoord, and in strake mode no screen is
        /// applied at all.
        /// </summary>
        internal double? YIntersectionForLoads(int geomId, double yCoord, bool bMaxCoordOnly = false,
            Point3D closestPoint = null, double? prevLength = null)
        {
            if (!m_geomList.ContainsKey(geomId))
            {
                return null;
            }

            var modelGeometry = m_geomList[geomId];

            var isNullGeom = false;
            if (m_viewPort.getSelectedModeType() != SelectionModeType.StrakeMode)
            {
                if (modelGeometry.CurveList.Any(p => ((Entity)p).Vertices.FirstOrDefault(o => o.Y >= yCoord) == null))
                {
                    isNullGeom = true;
                }
            }

            if (isNullGeom == true)
            {
                return null;
            }

            var freeSectionGeom = m_geomList[geomId];
            Point3D[] secPTs;

            double? zCoord = freeSectionGeom.GetIntesectionCoord(IntersectionType.Y, yCoord, out secPTs, closestPoint);
            if (secPTs != null && secPTs.Count() > 1)
            {
                if (bMaxCoordOnly)
                {
                    zCoord = secPTs.Max(p => p.Z);
                }
                else if (prevLength != null)
                {
                    var prevCoord = m_geomList[geomId].StartPoint.ToArray();
                    for (int i = 0; i < secPTs.Count(); i++)
                    {
                        var curveLength = GetGeometryLengthBetweenCoords(geomId, prevCoord, secPTs[i].ToArray());
                        if (curveLength >= (double)prevLength)
                        {
                            zCoord = secPTs[i].Z;
                            break;
                        }
                    }
                }
            }

            return zCoord;
        }

        /// <summary>
        /// Mirror of YIntersection with the axes swapped: finds where the geometry crosses Z ==
        /// zCoord and returns a Y value, choosing the largest Y when bMaxCoordOnly is set.
        /// </summary>
        internal double? ZIntersection(int geomId, double zCoord, bool bMaxCoordOnly = false,
            Point3D closestPoint = null, double? prevLength = null)
        {
            if (!m_geomList.ContainsKey(geomId))
            {
                return null;
            }

            var modelGeometry = m_geomList[geomId];

            var isNullGeom = false;
            if (m_viewPort.getSelectedModeType() != SelectionModeType.StrakeMode)
            {
                if (modelGeometry.CurveList.Any(p => ((Entity)p).Vertices.FirstOrDefault(o => o.Z != zCoord) == null))
                {
                    isNullGeom = true;
                }
            }
            else
            {
                isNullGeom = true;

                if (modelGeometry.CurveList.Any(p => ((Entity)p).Vertices.FirstOrDefault(o => o.Z != zCoord) != null))
                {
                    isNullGeom = false;
                }
            }

            if (isNullGeom == true)
            {
                return null;
            }

            var freeSectionGeom = m_geomList[geomId];
            Point3D[] secPTs;

            //  added closestpoint to intersection property for avoiding returning wrong value when
            //  youpoint is more than one value 
            double? yCoord = freeSectionGeom.GetIntesectionCoord(IntersectionType.Z, zCoord, out secPTs, closestPoint);

            if (secPTs != null && secPTs.Count() > 1)
            {
                if (bMaxCoordOnly)
                {
                    yCoord = secPTs.Max(p => p.Y);
                }
                else if (prevLength != null)
                {
                    // Same length walk as in YIntersection, returning the Y of the first crossing
                    // whose length from the geometry start reaches prevLength.
                    var prevCoord = m_geomList[geomId].StartPoint.ToArray();
                    for (int i = 0; i < secPTs.Count(); i++)
                    {
                        var curveLength = GetGeometryLengthBetweenCoords(geomId, prevCoord, secPTs[i].ToArray());
                        if (curveLength >= (double)prevLength)
                        {
                            yCoord = secPTs[i].Y;
                            break;
                        }
                    }
                }
            }

            return yCoord;
        }


        internal void GetGeometryLengthAndEndPoint(int geomId, out double width, out double[] coord)
        {
            m_geomList[geomId].GetGeometryLengthAndEndPoint(out width, out coord);
        }

        /// <summary>
        /// startCoord is read as one point of three doubles. The point the geometry reaches after
        /// width of curve length is passed back as an array.
        /// </summary>
        internal double[] GetEndPointByCurveLengthFromGivenPoint(int geomId, double[] startCoord, double width)
        {
            return m_geomList[geomId].GetEndPointByCurveLengthFromGivenPoint(Utility.DoublesToPointArray3D(startCoord)[0], width);
        }

        /// <summary>
        /// A null startCoord is passed to the geometry as a null start point; the computed
        /// positions come back in posList.
        /// </summary>
        internal void GetStiffPoints(int geomId, double[] startCoord, double offset, int stiffCount, double stiffSpacing,
            out List<double[]> posList, EnumInputMethod InputType, bool longitudinalModeling = true)
        {
            Point3D start = null;
            if (startCoord != null)
            {
                start = Utility.DoublesToPointArray3D(startCoord)[0];
            }

            m_geomList[geomId].GetStiffPoints(start, offset, stiffCount, stiffSpacing, out posList,
                InputType);
        }

        internal double GetGeometryLengthBetweenCoords(int geomId, double[] startCoord, double[] endCoord)
        {
            return m_geomList[geomId].GetGeometryLengthBetweenCoords(Utility.DoublesToPointArray3D(startCoord)[0],
                Utility.DoublesToPointArray3D(endCoord)[0]);

        }

        /// <summary>
        /// Returns null for a geometry whose length is not positive, unlike GetGeometryEndPoint,
        /// which reads EndPoint without this check.
        /// </summary>
        internal double[] GetGeometryStartPoint(int geomId)
        {
            if (m_geomList[geomId].Length() > 0)
            {
                return m_geomList[geomId].StartPoint.ToArray();
            }
            
            return null;
        }


        internal double[] GetGeometryEndPoint(int geomId)
        {
            return m_geomList[geomId].EndPoint.ToArray();
        }

        /// <summary>
        /// Rounded to two decimals, so 12.3456 gives 12.35. An unknown id gives 0 rather than
        /// throwing.
        /// </summary>
        internal double GetGeometryLength(int geomId)
        {
            if (m_geomList.ContainsKey(geomId))
            {
                return Math.Round(m_geomList[geomId].Length(), 2);
            }

            return 0;
        }

        internal void AddLongStrake(int geomId, int strakeId, ICurve strake, EnumInputMethod InputType, StrakeTypes? eStrakeType,
            bool longitudinalModeling = true)
        {
            // The strake object is built even when strake is null. In that case only the
            // hullSectionModel check below runs for it.
            var longStrake = new LongStrake(geomId, strakeId, InputType, eStrakeType);
            longStrake.RegenMode = regenType.CompileOnly;
            
            if (strake != null)
            {
                longStrake.Regen(.01);
                longStrake.EntityData = strakeId;

                // Orientation depends on whether the geometry's end point lies within a distance
                // of 1 of the given curve's end point. If it does not, the strake is marked
                // reversed.
                if (m_geomList[geomId].EndPoint.DistanceTo(strake.EndPoint) < 1)
                    longStrake.IsReversed = false;
                else
                    longStrake.IsReversed = true;
                
                UpdateStrakeAttributesCollections(geomId);
                AssignDefaultAttributesToGeometry(longStrake, strake);
                UpdateStrakeCutOutsForAllStrakes(geomId, strakeId);
                FindStartAndEndPts(geomId, longStrake, longitudinalModeling);
                // The geometry is marked complete and moved to the DefinedGeometry layer.
                // RemoveStrakes undoes both by clearing IsComplete and returning it to the
                // Geometry layer.
                m_geomList[geomId].IsComplete = true;
                m_geomList[geomId].LayerIndex = m_viewPort.Layers.IndexOf("DefinedGeometry");
                // IsValid is set last, after the attribute, cut-out and start/end point calls. It
                // holds only when the strake's end point equals the geometry's end point exactly.
                longStrake.IsValid = (longStrake.EndPoint.Equals(m_geomList[geomId].EndPoint));
            }

            if (hullSectionModel(longStrake))
            {
                AddEntityEdgeAttributes();
            }
        }

        /// <summary>
        /// Adds pt only when it is not null and no equal point is already in the list.
        /// </summary>
        private void AddUniquePoints(List<Point3D> curvePts, Point3D pt)
        {
            if (!curvePts.Contains(pt) && pt != null)
            {
                curvePts.Add(pt);
            }
        }

        /// <summary>
        /// Does nothing when geomId has no strake list. Each strake is detached from the
        /// collections before DeleteSelected, which removes whatever entities the viewport has
        /// selected at that moment.
        /// </summary>
        internal void RemoveStrakes(int geomId)
        {
            if (LongStrakeList.ContainsKey(geomId))
            {
                for (int i = 0; i < LongStrakeList[geomId].Count; i++)
                {
                    RemoveStrakeFromCollections(LongStrakeList[geomId][i]);
                }

                m_viewPort.Entities.DeleteSelected();

                LongStrakeList[geomId].Clear();

                if (m_geomList.ContainsKey(geomId))
                {
                    m_geomList[geomId].IsComplete = false;
                    RemoveSuppressVertices();
                    m_geomList[geomId].LayerIndex = m_viewPort.Layers.IndexOf("Geometry");
                }
            }
        }

        /// <summary>
        /// Removes the strake with StrakeID and rebuilds the strakes after it. When no strake
        /// matches, iIndex stays 0 and StrakeList stays null. When the match is the last strake,
        /// iIndex is set but nothing is removed and StrakeList stays null.
        /// </summary>
        public void RemoveStrakeByStrakeId(int geomId, int StrakeID,
            out List<LongStrake> StrakeList, out int iIndex)
        {
            iIndex = 0;
            StrakeList = null;
            LongStrake RemoveStrake = null;
            RemoveStrake = (from strake in LongStrakeList[geomId]
                where strake.StrakeId == StrakeID
                select strake).FirstOrDefault();

            if (RemoveStrake != null)
            {
                iIndex = LongStrakeList[geomId].IndexOf(RemoveStrake);
                if (iIndex == LongStrakeList[geomId].Count - 1)
                {
                    return;
                }

                m_viewPort.Entities.Remove(RemoveStrake);
                // Everything from iIndex to the end is cut from the live list. For example, with
                // strakes A, B, C, D and B at index 1, three strakes are cut and the live list
                // keeps only A.
                int iRemoveCount = LongStrakeList[geomId].Count - (iIndex);

                StrakeList = new List<LongStrake>(iRemoveCount);
                // The copy holds all strakes, including those before iIndex, so positions in it
                // line up with the live list. The capacity given above is only a starting size.
                StrakeList.AddRange(LongStrakeList[geomId]);

                LongStrakeList[geomId].RemoveRange(iIndex, iRemoveCount);

                for (int i = iIndex; i < StrakeList.Count; i++)
                {
                    RemoveStrakeFromCollections(StrakeList[i]);   
                }

                // Dropping the removed strake shifts the later ones down. In the example the copy
                // becomes A, C, D, and C is rebuilt at index 1 starting from B's start point.
                StrakeList.Remove(RemoveStrake);
                var startPoint = RemoveStrake.StartPoint;
                UpdateStrakePosition(geomId, StrakeList, startPoint, iIndex);
                // On return StrakeList refers to the live, rebuilt list, not the copy.
                StrakeList = LongStrakeList[geomId];
            }
        }

        /// <summary>
        /// Recursively lays strakeList[iIndex] and every later strake along the geometry. Each
        /// starts at startPoint and runs for the strake's existing length, then the method recurses
        /// with the computed end as the next start.
        /// </summary>
        public void UpdateStrakePosition(int GeomID, List<LongStrake> strakeList, Point3D startPoint, int iIndex)
        {
            if (iIndex >= strakeList.Count)
            {
                return;
            }

            // Only Y and Z of startPoint are used; X is set to 0 before the end point is looked
            // up.
            double[] _startCoord = new double[3];
            double[] _startCoordTemp = new double[3];
            _startCoordTemp[0] = 0.0;
            _startCoordTemp[1] = startPoint.Y;
            _startCoordTemp[2] = startPoint.Z;

            _startCoord = GetEndPointByCurveLengthFromGivenPoint(GeomID, _startCoordTemp, strakeList.ElementAt(iIndex).Length());

            // The last strake ends at its own recorded end point instead of the computed one.
            Point3D pt2D = iIndex == strakeList.Count - 1
                ? strakeList.ElementAt(iIndex).EndPoint
                : Utility.DoublesToPointArray3D(_startCoord)[0];

            m_geomList[GeomID].GetStrakePortion(startPoint, pt2D, out ICurve curveIntersection);

            // Re-adds the strake with its original id, input method and type, so AddLongStrake
            // redoes orientation, attributes and layer for it.
            AddLongStrake(GeomID, strakeList.ElementAt(iIndex).StrakeId, curveIntersection, strakeList.ElementAt(iIndex).InputMethod, strakeList.ElementAt(iIndex).StrakeType, true);

            // ElementAt throws if LongStrakeList[GeomID] has no entry at iIndex by this point.
            LongStrakeList[GeomID].ElementAt(iIndex).RegenMode = regenType.CompileOnly;

            UpdateStrakePosition(GeomID, strakeList, Utility.DoublesToPointArray3D(_startCoord)[0], ++iIndex);

            // These two calls run after the deeper recursion returns, so they run once per rebuilt
            // strake, innermost first. The early return above skips them for the call past the
            // last strake.
            updateConnectingStrake(GeomID);

            SetSectionModified(SectionModification.StrakePositionUpdated);
        }
    }
}
