/*
 * Builds the two-dimensional boundary outlines that SectionGeometry uses for stiffener span
 * regions, mapping each section point's Y to the outline's X and its Z to the outline's Y.
 * DeckRegion picks a point layout by ship type from strake intersections and stores the resulting
 * weather-deck outline in the shared m_stiffenerSpanRegion. AddIntermediateCoorForHopperRegion
 * walks connected long strakes joint by joint, appending points to a caller-owned hopper outline.
 * GetKnuckleUnderEntity returns the first sharp joint found between consecutive pieces of a
 * composite curve.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Common.CommonEntities.Enumeration;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        private void AddIntermediateCoorForHopperRegion(List<StrakeModel> _hopperStrakes, List<Point2D> _boundaryPointsHopper, Point3D _hopperOuterShellIntersection, Point3D _hopperLastGirderIntersection)
        {
            // Flattens every LongStrakeList group and keeps only the long strakes that belong to
            // the given hopper strakes; this local copy is consumed as the walk proceeds.
            List<LongStrake> _hopperLStakes = LongStrakeList.Values.SelectMany(p => p).ToList().Where(p => _hopperStrakes.Any(q => q.StrakeID == p.StrakeId)).ToList();
            // The chain starts at a strake with an end exactly at the outer shell intersection's
            // Y; if none matches, nothing is added.
            LongStrake _StrkConnecToOuter = _hopperLStakes.Where(p => ((p.StartPoint.Y == _hopperOuterShellIntersection.Y) || (p.EndPoint.Y == _hopperOuterShellIntersection.Y))).FirstOrDefault();
            double controlYcoor = _hopperOuterShellIntersection.Y;
            Point3D _connectedcoor = null;
            if (_StrkConnecToOuter != null)
            {
                do
                {
                    _connectedcoor = null;
                    Point3D _StrkIntersection = GetStrakeInstersection(_StrkConnecToOuter);
                    // Only intersections above the last girder intersection's Y belong in the
                    // hopper outline.
                    if (_StrkIntersection != null && _StrkIntersection.Y > _hopperLastGirderIntersection.Y)
                    {
                        _boundaryPointsHopper.Add(new Point2D() { X = _StrkIntersection.Y, Y = _StrkIntersection.Z });
                    }
                    // The end that matches the previous joint (within 1e-3) is where the walk came
                    // in, so it continues from the other end. For example, with the outer
                    // intersection at Y 12000 and the girder at Y 4000, a strake running from
                    // 12000 to 9000 adds (9000, Z) and moves on from 9000.
                    if (Math.Abs(_StrkConnecToOuter.StartPoint.Y - controlYcoor) <= 1e-3)
                    {
                        // Walking stops once the next joint passes the last girder intersection;
                        // the end test uses ">" as the start test below does.
                        if (_StrkConnecToOuter.EndPoint.Y > _hopperLastGirderIntersection.Y)
                        {
                            _boundaryPointsHopper.Add(new Point2D() { X = _StrkConnecToOuter.EndPoint.Y, Y = _StrkConnecToOuter.EndPoint.Z });
                            _connectedcoor = new Point3D(0, _StrkConnecToOuter.EndPoint.Y, _StrkConnecToOuter.EndPoint.Z);
                        }
                        else
                        {
                            break;
                        }
                    }
                    else
                    {
                        // The strake was entered at its end, so its start is the next joint; a
                        // start at or below the girder Y ends the walk.
                        if (_StrkConnecToOuter.StartPoint.Y > _hopperLastGirderIntersection.Y)
                        {
                            _boundaryPointsHopper.Add(new Point2D() { X = _StrkConnecToOuter.StartPoint.Y, Y = _StrkConnecToOuter.StartPoint.Z });
                            _connectedcoor = new Point3D(0, _StrkConnecToOuter.StartPoint.Y, _StrkConnecToOuter.StartPoint.Z);
                        }
                        else
                        {
                            break;
                        }
                    }
                    // The current strake also touches the new joint, so it must be removed or the
                    // lookup below would pick it again and the loop would never end.
                    _hopperLStakes.RemoveAll(p => p.StrakeId == _StrkConnecToOuter.StrakeId);
                    // The next strake must share the joint Y exactly, unlike the 1e-3 tolerance
                    // used for choosing the direction.
                    _StrkConnecToOuter = _hopperLStakes.Where(p => p.StartPoint.Y == _connectedcoor.Y || p.EndPoint.Y == _connectedcoor.Y).FirstOrDefault();
                    controlYcoor = _connectedcoor.Y;
                }
                while (_StrkConnecToOuter != null);
            }
        }

        private Point3D GetKnuckleUnderEntity(ICurve curve)
        {
            Point3D result = null;
            // Returns null when the curve has fewer than two pieces or no joint bends by more than
            // one degree.
            List<ICurve> curves = curve.GetIndividualCurves().ToList();
            for (int i = 0; i < curves.Count() - 1; i++)
            {
                ICurve c1 = curves[i];
                ICurve c2 = curves[i + 1];
                // Joints are only tested where one piece ends at the same point where the next
                // begins.
                if (c1.EndPoint == c2.StartPoint)
                {
                    Vector3D v1 = c1.EndTangent;
                    Vector3D v2 = c2.StartTangent;
                    // The angle between the outgoing and incoming tangents is converted to degrees
                    // and rounded to two places; 90 degrees gives 90.00 and counts as a knuckle,
                    // while an angle of exactly pi becomes 0 after the modulo and does not.
                    double angles = Math.Round((Vector3D.AngleBetween(v1, v2) % System.Math.PI) * (180 / System.Math.PI), 2);
                    if (angles > 1)
                    {
                        result = c1.EndPoint;
                        break;
                    }
                }
            }
            return result;
        }

        private void DeckRegion(ShipType shiptype, List<StrakeModel> allStakes, double maxYOfSection, double maxZOfSection,
              List<StrakeModel> outershellStrakes, List<StrakeModel> stringerStrakes)
        {
            List<StrakeModel> sheerStrakes = new List<StrakeModel>();
            List<StrakeModel> deckStrakes = new List<StrakeModel>();
            List<StrakeModel> lowerDeckStrakes = new List<StrakeModel>();
            List<StrakeModel> outerStrakes = new List<StrakeModel>();
            List<Point2D> boundaryPoints = new List<Point2D>();
            StrakeModel longtudinalStringer = null;

            // Sheer-strake-type strakes seed the deck list that the General case intersects below.
            List<StrakeModel> topstrakes = allStakes.FindAll(p => p.MemberType.Value == StrakeTypes.SheerStrake);
            deckStrakes = topstrakes.ToList();

            //shiptype selection
            if (shiptype == ShipType.BulkCarrier)
            {
                outerStrakes = allStakes.FindAll(p => p.MemberType.Value == StrakeTypes.BulkCarrierOuterShellBottomStrake).ToList();
                if (stringerStrakes != null && stringerStrakes.Count > 0)
                {
                    // Only the stringer that reaches highest is used, ranked by the larger of its
                    // two end Z values; the Count check above keeps First from failing on an empty
                    // list.
                    longtudinalStringer = stringerStrakes.OrderByDescending(stringer => Math.Max(stringer.EndZ.Value, stringer.StartZ.Value)).ToList().First();
                    StrakeModel outerStrake = null;
                    if (longtudinalStringer != null)
                    {
                        var intersectStrake = GetStakeIntersectionPoint(longtudinalStringer, outerStrakes, out outerStrake);

                        if (intersectStrake != null)
                        {
                            boundaryPoints.Add(new Point2D() { X = intersectStrake.Y, Y = intersectStrake.Z });
                            // If the outer shell is met at the stringer's end, the outline
                            // continues from its start, and otherwise from its end, so the second
                            // point is always the stringer's far end.
                            if (intersectStrake.Y == longtudinalStringer.EndY.Value && intersectStrake.Z == longtudinalStringer.EndZ.Value)
                            {
                                boundaryPoints.Add(new Point2D() { X = longtudinalStringer.StartY.Value, Y = longtudinalStringer.StartZ.Value });
                                boundaryPoints.Add(new Point2D() { X = m_maxYOfSection, Y = longtudinalStringer.StartZ.Value });
                            }
                            else
                            {
                                boundaryPoints.Add(new Point2D() { X = longtudinalStringer.EndY.Value, Y = longtudinalStringer.EndZ.Value });
                                boundaryPoints.Add(new Point2D() { X = m_maxYOfSection, Y = longtudinalStringer.EndZ.Value });
                            }
                            // The outline then rises to the section top at maxYOfSection and
                            // crosses to the centreline at Y 0 before dropping to the stringer's
                            // end Z.
                            boundaryPoints.Add(new Point2D() { X = maxYOfSection, Y = maxZOfSection });
                            boundaryPoints.Add(new Point2D() { X = 0, Y = maxZOfSection });
                            boundaryPoints.Add(new Point2D() { X = 0, Y = longtudinalStringer.EndZ.Value });
                        }
                    }
                }
                else
                {
                    // With no stringers, the region is a band from the outer shell and bottom
                    // strake intersection up to the section top. For example, an intersection at
                    // (15000, 18000) with maxZ 20000 gives (15000,18000), (0,18000), (0,20000),
                    // (m_maxYOfSection,20000), (m_maxYOfSection,18000).
                    var intersection = GetStrakeInstersection(outershellStrakes, outerStrakes);

                    if (intersection != null)
                    {
                        boundaryPoints.Add(new Point2D() { X = intersection.Y, Y = intersection.Z });
                        boundaryPoints.Add(new Point2D() { X = 0, Y = intersection.Z });
                        boundaryPoints.Add(new Point2D() { X = 0, Y = maxZOfSection });
                        boundaryPoints.Add(new Point2D() { X = m_maxYOfSection, Y = maxZOfSection });
                        boundaryPoints.Add(new Point2D() { X = m_maxYOfSection, Y = intersection.Z });
                    }
                }
            }
            else if (shiptype == ShipType.General)
            {
                sheerStrakes = allStakes.FindAll(p => p.MemberType.Value == StrakeTypes.SheerStrake);

                var sheertIntersection = GetStrakeInstersection(deckStrakes, sheerStrakes);
                // Lower deck strakes come from the whole section model rather than from the
                // allStakes argument.
                lowerDeckStrakes = m_sectionDataModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.LowerDeckStrake);
                var deckIntersection = GetStrakeInstersection(lowerDeckStrakes, sheerStrakes);

                if (sheertIntersection != null)
                {
                    boundaryPoints.Add(new Point2D() { X = sheertIntersection.Y, Y = sheertIntersection.Z });
                    // When a lower deck meets the sheer strake, the outline drops to that deck's
                    // height at the centreline; otherwise it goes straight from the sheer
                    // intersection to the section top.
                    if (deckIntersection != null)
                    {
                        boundaryPoints.Add(new Point2D() { X = deckIntersection.Y, Y = deckIntersection.Z });
                        boundaryPoints.Add(new Point2D() { X = 0, Y = deckIntersection.Z });
                    }
                    boundaryPoints.Add(new Point2D() { X = 0, Y = maxZOfSection });
                    // The outline is closed 1000 above maxZOfSection, at the centreline and at the
                    // sheer intersection's Y.
                    boundaryPoints.Add(new Point2D() { X = 0d, Y = maxZOfSection + 1000d });
                    boundaryPoints.Add(new Point2D() { X = sheertIntersection.Y, Y = maxZOfSection + 1000d });
                }
            }

            if (boundaryPoints != null && m_stiffenerSpanRegion != null)
            {
                // The list is stored even when no branch added points, so other ship types and
                // missing intersections leave an empty weather-deck outline.
                m_stiffenerSpanRegion.Add(FrameType.WeatherDeck, boundaryPoints);
            }
        }
    }
}
