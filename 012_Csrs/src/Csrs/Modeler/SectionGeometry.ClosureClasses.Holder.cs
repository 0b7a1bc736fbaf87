/*
 * Decides, for nested helpers of the section geometry, whether a node, strake, stiffener or
 * geometry matches the point, range or group that the helper holds in its fields, and makes the
 * few updates that follow from a match. Most tests hand two values to
 * InstanceHolder089.ce42757bca2285bc0c29c348a200e5123 and act on its boolean result.
 * StiffenerCheck shares state between its steps: CheckStrakeStiffener and
 * CheckStrakeModelStiffener write _st and _ed before they run the stored delegates, and
 * IsWithinRange and IsAtStart read those fields. UpdateConnectedGeometry is the one method that
 * removes entries from a shared collection, _connectedgeo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry
    {
        partial class NodeHolder
        {
            /// <summary>
            /// Keeps the node only when InstanceHolder089.ce42757bca2285bc0c29c348a200e5123 accepts
            /// the owner's proximity point and the value
            /// InstanceHolder1032.cfddf9b7903c436f4bb650d62adbc97ed gives for the node; otherwise
            /// _node keeps its earlier value, which may be null if nothing has matched yet.
            /// </summary>
            internal void TrySetNode(CsrsPoint node)
            {
                if (Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(Owner.Proximity.point, Holders.InstanceHolder1032.cfddf9b7903c436f4bb650d62adbc97ed(node)))
                {
                    _node = node;
                }
            }

            /// <summary>
            /// Compares the stiffener's start point with the value derived from _node, so
            /// TrySetNode or another setter must have stored a node first.
            /// </summary>
            internal bool StartsAtNode(LongStiffener stiff)
            {
                return Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(stiff.StartPoint, Holders.InstanceHolder1032.cfddf9b7903c436f4bb650d62adbc97ed(_node));
            }

            internal bool StartsAtNodeDuplicate(LongStiffener stiff)
            {
                return Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(stiff.StartPoint, Holders.InstanceHolder1032.cfddf9b7903c436f4bb650d62adbc97ed(_node));
            }
        }

        partial class StrakeFilter2
        {
            /// <summary>
            /// True only when the strake's id, read through EntityResolver and ConstantHolder005,
            /// equals gomid and one of the strake's two end points matches the proximity point.
            /// Each end point is built with X fixed at 0 and Y and Z from SingletonHolder005
            /// applied to two holder results, so only Y and Z carry the strake's position.
            /// </summary>
            internal bool MatchesStrake(StrakeModel p)
            {
                return Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(p)) == gomid
                    && (Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(new Point3D(0d, Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.SingletonHolder1212.cfddf9b7903c436f4bb650d62adbc97ed(p)), Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.InstanceHolder140.cfddf9b7903c436f4bb650d62adbc97ed(p))), Owner.Proximity.point)
                    || Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(new Point3D(0d, Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.ConstantHolder124.cfddf9b7903c436f4bb650d62adbc97ed(p)), Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.InstanceHolder128.cfddf9b7903c436f4bb650d62adbc97ed(p))), Owner.Proximity.point));
            }
        }

        partial class GeometryGroupSet
        {
            /// <summary>
            /// Accepts a strake whose type value is 12, 14, 15 or 16 and whose id is not yet in
            /// _LCBGeometry. The type expression is evaluated again for each comparison, up to four
            /// times.
            /// </summary>
            internal bool IsAddableStrake(StrakeModel _item)
            {
                return (Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)12
                    || Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)14
                    || Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)15
                    || Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)16)
                    && !_LCBGeometry.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)));
            }

            /// <summary>
            /// Group one takes type values 11 and 10 and skips ids already in group one or in
            /// _LCBGeometry, so a strake already placed is not added twice.
            /// </summary>
            internal bool IsRemovableGroupOneStrake(StrakeModel _item)
            {
                return (Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)11
                    || Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)10)
                    && !_removableGeomtriesgrp1.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)))
                    && !_LCBGeometry.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)));
            }

            /// <summary>
            /// Group two takes type values 20 and 19 but also skips ids already in group one, so an
            /// id is kept out of group two once group one has it.
            /// </summary>
            internal bool IsRemovableGroupTwoStrake(StrakeModel _item)
            {
                return (Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)20
                    || Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)19)
                    && !_removableGeomtriesgrp1.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)))
                    && !_removableGeomtriesgrp2.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)))
                    && !_LCBGeometry.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)));
            }

            /// <summary>
            /// Group three takes type value 18 and skips ids held by any earlier group or by
            /// _LCBGeometry: the exclusions grow by one set per group.
            /// </summary>
            internal bool IsRemovableGroupThreeStrake(StrakeModel _item)
            {
                return Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)18
                    && !_removableGeomtriesgrp1.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)))
                    && !_removableGeomtriesgrp2.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)))
                    && !_removableGeomtriesgrp3.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)))
                    && !_LCBGeometry.Contains(Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)));
            }
        }

        partial class GeometryContext
        {
            /// <summary>
            /// True when any of the four pairings of the two geometries' ends matches, start to
            /// end, end to start, start to start or end to end, so the direction in which either
            /// geometry was drawn does not matter.
            /// </summary>
            internal bool HasEndpointMatch(ModelGeometry p)
            {
                return Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(p.StartPoint, _geom.EndPoint) || Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(p.EndPoint, _geom.StartPoint) || Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(p.StartPoint, _geom.StartPoint) || Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(p.EndPoint, _geom.EndPoint);
            }
        }

        partial class ConnectedGeometryAdjuster
        {
            /// <summary>
            /// Removes geometry geom from _connectedgeo when it meets this section's geometry at a
            /// sharp corner that is not between two curved ends, or when it touches at more than
            /// one end. The geometry whose id is _geomID is never removed.
            /// </summary>
            internal void UpdateConnectedGeometry(int geom)
            {
                double angle;
                int matchCount = 0;
                if (geom != _geomID)
                {
                    // The index geom must be valid for m_geomList; the lookup is done before any
                    // end is compared.
                    ModelGeometry geometry = Section.Section.m_geomList[geom];
                    Point3D geomStart = geometry.StartPoint;
                    Point3D geomEnd = geometry.EndPoint;
                    Vector3D tangent;
                    bool bothCurved = false;
                    // Start meets start: the two tangents both point away from the shared end, so
                    // a smooth join gives an angle near 180 degrees.
                    if (Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(geomStart, startPoint))
                    {
                        Vector3D ownTangent = Section._geom.StartTangent;
                        tangent = geometry.StartTangent;
                        // Curved counts as an Arc or an object of exactly type Curve; other Curve
                        // subclasses do not count.
                        bothCurved = (geometry.CurveList.First() is Arc || geometry.CurveList.First().GetType() == typeof(Curve)) && (Section._geom.CurveList.First() is Arc || Section._geom.CurveList.First().GetType() == typeof(Curve));
                        // AngleBetween gives radians; the modulo by pi and the factor 180/pi give
                        // degrees rounded to 2 places. Example: perpendicular tangents give pi/2,
                        // which stays pi/2 and becomes 90.00; antiparallel tangents give exactly
                        // pi, which the modulo turns to 0.
                        angle = Math.Round(Vector3D.AngleBetween(ownTangent, tangent) % Math.PI * 57.29577951308232, 2);
                        // For ends that meet the same way a corner is any angle below 150 degrees
                        // except 0. Example: 90 sets _bangle; 170 or 0 clears it.
                        _bangle = angle < 150d && angle != 0d;
                        matchCount++;
                    }

                    // End meets end follows the same rule as start meets start, with both end
                    // tangents.
                    if (Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(geomEnd, endPoint))
                    {
                        Vector3D ownTangent = Section._geom.EndTangent;
                        tangent = geometry.EndTangent;
                        bothCurved = (geometry.CurveList.Last() is Arc || geometry.CurveList.Last().GetType() == typeof(Curve)) && (Section._geom.CurveList.Last() is Arc || Section._geom.CurveList.Last().GetType() == typeof(Curve));
                        angle = Math.Round(Vector3D.AngleBetween(ownTangent, tangent) % Math.PI * 57.29577951308232, 2);
                        _bangle = angle < 150d && angle != 0d;
                        matchCount++;
                    }

                    // Start meets end: one tangent leaves the join and the other arrives, so a
                    // smooth join gives an angle near 0 and the corner test is reversed.
                    if (Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(geomStart, endPoint))
                    {
                        Vector3D ownTangent = Section._geom.EndTangent;
                        tangent = geometry.StartTangent;
                        bothCurved = (geometry.CurveList.First() is Arc || geometry.CurveList.First().GetType() == typeof(Curve)) && (Section._geom.CurveList.Last() is Arc || Section._geom.CurveList.Last().GetType() == typeof(Curve));
                        angle = Math.Round(Vector3D.AngleBetween(ownTangent, tangent) % Math.PI * 57.29577951308232, 2);
                        // Here a corner is any angle above 30 degrees except 180. Example: 45 sets
                        // _bangle; 10 clears it; an angle just below pi that rounds to 180.00 also
                        // clears it.
                        _bangle = angle > 30d && angle != 180d;
                        matchCount++;
                    }

                    if (Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(geomEnd, startPoint))
                    {
                        Vector3D ownTangent = Section._geom.StartTangent;
                        tangent = geometry.EndTangent;
                        bothCurved = (Section._geom.CurveList.First() is Arc || Section._geom.CurveList.First().GetType() == typeof(Curve)) && (geometry.CurveList.Last() is Arc || geometry.CurveList.Last().GetType() == typeof(Curve));
                        angle = Math.Round(Vector3D.AngleBetween(ownTangent, tangent) % Math.PI * 57.29577951308232, 2);
                        _bangle = angle > 30d && angle != 180d;
                        matchCount++;
                    }

                    // When more than one of the four tests matches, the last one decides _bangle
                    // and bothCurved, but matchCount above 1 removes the geometry anyway. With no
                    // match _bangle keeps the value left by an earlier call.
                    if ((_bangle && !bothCurved) || matchCount > 1)
                    {
                        _connectedgeo.Remove(geom);
                    }
                }
            }
        }

        partial class KeelGeometryFilter
        {
            /// <summary>
            /// Selects strakes with type value 6 other than the one whose id is
            /// _geomidcontainskeel.
            /// </summary>
            internal bool IsKeelStrake(StrakeModel _item)
            {
                return Holders.ConstantHolder116.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder0382.cfddf9b7903c436f4bb650d62adbc97ed(_item)) == (StrakeTypes)6
                    && Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.EntityResolver.cfddf9b7903c436f4bb650d62adbc97ed(_item)) != _geomidcontainskeel;
            }
        }

        partial class StiffenerPlacementContext
        {
            internal bool MatchesStrakeOfGeometry(StrakeModel p)
            {
                return Holders.ConstantHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.Holder022.cfddf9b7903c436f4bb650d62adbc97ed(p)) == Holders.SharedHolder0163.cfddf9b7903c436f4bb650d62adbc97ed(strake);
            }

            /// <summary>
            /// Tests the strake half of a group and strake pair against the value SharedHolder0163
            /// gives for this context's strake.
            /// </summary>
            internal bool ContainsStrake(StrakeGroupStrakePair<KeyValuePair<int, List<LongStrake>>, LongStrake> pair)
            {
                return Holders.Holder0602.cfddf9b7903c436f4bb650d62adbc97ed(Holders.StrakeItemOf.cfddf9b7903c436f4bb650d62adbc97ed(pair)).Contains(Holders.SharedHolder0163.cfddf9b7903c436f4bb650d62adbc97ed(strake));
            }

            internal bool ContainsEndPoint(StrakeGroupStrakePair<KeyValuePair<int, List<LongStrake>>, LongStrake> pair)
            {
                return Holders.InstanceHolder0032.cfddf9b7903c436f4bb650d62adbc97ed(Holders.StrakeItemOf.cfddf9b7903c436f4bb650d62adbc97ed(pair)).Contains(_end);
            }

            internal bool HasEndPoint(LongStrake p)
            {
                return Holders.InstanceHolder0032.cfddf9b7903c436f4bb650d62adbc97ed(p).Contains(_end);
            }

            internal bool StartsAtEnd(LongStiffener stiff)
            {
                return Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(stiff.StartPoint, _end);
            }

            internal void SetNodeAtEnd(CsrsPoint node)
            {
                if (Holders.InstanceHolder089.ce42757bca2285bc0c29c348a200e5123(Holders.InstanceHolder1032.cfddf9b7903c436f4bb650d62adbc97ed(node), _end))
                {
                    _node = node;
                }
            }

            /// <summary>
            /// The point counts only if InstanceHolder0763 returns true; its out parameter, rounded
            /// to 6 places, must then lie strictly between _st and _ed. Example: with _st 0.2 and
            /// _ed 0.8, 0.8 is rejected.
            /// </summary>
            internal bool IsWithinStrakeRange(Point3D item)
            {
                double param;
                // Rounding both sides to 6 places keeps tiny floating differences from moving a
                // point across a bound.
                return Holders.InstanceHolder0763.cfddf9b7903c436f4bb650d62adbc97ed(_geom, item, out param) ? Math.Round(param, 6) < Math.Round(_ed, 6) && Math.Round(param, 6) > Math.Round(_st, 6) : false;
            }

            internal bool HasStiffenerId(StiffenerGroupStiffenerPair<KeyValuePair<int, List<LongStiffener>>, LongStiffener> pair)
            {
                // The entity's EntityData is unboxed to int, so it must hold a boxed int; another
                // value throws InvalidCastException.
                return _stiffnerId.Contains((int)((Entity)Holders.ConstantHolder077.cfddf9b7903c436f4bb650d62adbc97ed(pair)).EntityData);
            }
        }

        partial class StiffenerCheck
        {
            internal bool IsWithinRange(Point3D item)
            {
                double param;
                // Unlike IsWithinStrakeRange the upper bound is included: with _st 0.2 and _ed
                // 0.8, 0.8 passes and 0.2 still fails.
                return Holders.InstanceHolder0763.cfddf9b7903c436f4bb650d62adbc97ed(_geom, item, out param) ? Math.Round(param, 6) <= Math.Round(_ed, 6) && Math.Round(param, 6) > Math.Round(_st, 6) : false;
            }

            internal bool IsAtStart(Point3D item)
            {
                double param;
                // True only when both _st and the point's parameter lie within 0.001 of 0, so a
                // point at the geometry's start passes only when the strake also starts there.
                return Holders.InstanceHolder0763.cfddf9b7903c436f4bb650d62adbc97ed(_geom, item, out param) ? Math.Abs(_st - 0d) <= 0.001 && Math.Abs(param - 0d) <= 0.001 : false;
            }

            internal void RemoveStiffenerFromGroup(int p)
            {
                // Removes this stiffener's id, its EntityData unboxed to int, from entry p of the
                // collection the holders return for Section.
                Holders.SingletonHolder052.cfddf9b7903c436f4bb650d62adbc97ed(Holders.InstanceHolder0253.ce42757bca2285bc0c29c348a200e5123(Section))[p].Remove((int)stiffener.EntityData);
            }

            /// <summary>
            /// Writes _st and _ed from the strake's two end points before running the delegates, so
            /// any delegate that reads them sees this strake's range. The boolean results of
            /// InstanceHolder0763 are ignored here, so the out values are used whatever it returns.
            /// </summary>
            internal bool CheckStrakeStiffener(LongStrake _strake)
            {
                Point3D start = _strake.StartPoint;
                Point3D end = _strake.EndPoint;
                Holders.InstanceHolder0763.cfddf9b7903c436f4bb650d62adbc97ed(_geom, start, out _st);
                Holders.InstanceHolder0763.cfddf9b7903c436f4bb650d62adbc97ed(_geom, end, out _ed);
                // Both delegates get the stiffener's start point; the second runs only when the
                // first returns false.
                return _compDel.Invoke(stiffener.StartPoint) || _compDel1.Invoke(stiffener.StartPoint);
            }

            internal bool CheckStrakeModelStiffener(StrakeModel _strake)
            {
                // Builds the strake model's end points the same way as MatchesStrake, with X fixed
                // at 0, so the range comes from Y and Z alone.
                Point3D start = new Point3D(0d, Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.SingletonHolder1212.cfddf9b7903c436f4bb650d62adbc97ed(_strake)), Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.InstanceHolder140.cfddf9b7903c436f4bb650d62adbc97ed(_strake)));
                Point3D end = new Point3D(0d, Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.ConstantHolder124.cfddf9b7903c436f4bb650d62adbc97ed(_strake)), Holders.SingletonHolder005.cfddf9b7903c436f4bb650d62adbc97ed(Holders.InstanceHolder128.cfddf9b7903c436f4bb650d62adbc97ed(_strake)));
                Holders.InstanceHolder0763.cfddf9b7903c436f4bb650d62adbc97ed(_geom, start, out _st);
                Holders.InstanceHolder0763.cfddf9b7903c436f4bb650d62adbc97ed(_geom, end, out _ed);
                return _compDel.Invoke(stiffener.StartPoint) || _compDel1.Invoke(stiffener.StartPoint);
            }
        }
    }
}
