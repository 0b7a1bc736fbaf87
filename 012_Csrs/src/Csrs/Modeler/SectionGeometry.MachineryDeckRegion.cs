/*
 * Builds a closed 2D polygon for the deck region above a section's outermost frame or bulkhead,
 * and stores it in the shared m_stiffenerSpanRegion under a FrameType key. The deck method prefers
 * the outermost frame when a stringer also exists; otherwise it uses the outermost bulkhead that
 * meets the outer shell. It then runs a line from Y = -500 along that strake to a point beyond the
 * section's maximum Y, and closes the shape 1000 units above the section's top. A separate helper
 * extends one strake's endpoints with strakes whose ends touch them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows;
using devDept.Geometry;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler
{
    partial class SectionGeometry : ISerializable
    {
        #region DeckData

        /// <summary>
        /// creates the deck region polygon above the bulkhead or frame strakes
        /// </summary>
        private void DeckRegionForMachineryOrAftFore(ShipType shiptype, List<StrakeModel> allStakes, double maxYOfSection, double maxZOfSection, List<StrakeModel> outershellStrakes, List<StrakeModel> stringerStrakes, EnumCompartmentRegion currentRegion = EnumCompartmentRegion.Undefined)
        {
            // Only monohull parallel regions are skipped; another ship type in MHParallel goes on
            // and is stored under ParallelMHDeckRegion.
            if (shiptype == ShipType.Monohull && currentRegion == EnumCompartmentRegion.MHParallel)
                return;

            var machineryStrakes = new List<StrakeModel>();
            var deckRegionLine = new List<Point2D>();
            var stringerStrake = new List<StrakeModel>();
            StrakeModel outboardFrame = null;
            StrakeModel outboardBulkhead = null;
            StrakeModel tempStrake = null;

            // Keeps bulkheads only; this ascending order does not decide the choice, since the
            // outermost one is picked later with a descending sort.
            machineryStrakes = allStakes.OrderBy(strake => Math.Max(strake.StartY.GetValueOrDefault(),
          strake.EndY.GetValueOrDefault())).Where(strake => strake.MemberType.Value == StrakeTypes.Bulkhead).ToList();

            stringerStrake = allStakes.FindAll(p => p.MemberType.Value == StrakeTypes.Frame || p.MemberType.Value == StrakeTypes.Stringer);

            // Outermost means the frame whose farther endpoint has the greatest Y; FirstOrDefault
            // yields null when there are no frames.
            outboardFrame = allStakes.OrderByDescending(strake => Math.Max(strake.StartY.GetValueOrDefault(),
                   strake.EndY.GetValueOrDefault())).Where(strake =>
                    (strake.MemberType.Value == StrakeTypes.Frame)).ToList().FirstOrDefault();
            var outboardStringer = allStakes.OrderByDescending(strake => Math.Max(strake.StartY.GetValueOrDefault(),
                   strake.EndY.GetValueOrDefault())).Where(strake =>
                    (strake.MemberType.Value == StrakeTypes.Stringer)).ToList().FirstOrDefault();
            outboardFrame = stringerStrake.GetClosestStakeforCoordinates(outboardFrame);
            // The frame path needs a stringer as well as a frame; without either, control falls to
            // the bulkhead path.
            if (outboardStringer != null && outboardFrame != null)
            {
                // Endpoints are written in ascending Y so the line runs inboard to outboard.
                // Example: Start (Y 2000, Z 8000), End (Y 500, Z 9000) gives (-500,9000),
                // (500,9000), (2000,8000), (maxY+1000,8000).
                if (outboardFrame.EndY.GetValueOrDefault() < outboardFrame.StartY.GetValueOrDefault())
                {
                    deckRegionLine.Add(new Point2D { X = -500, Y = outboardFrame.EndZ.GetValueOrDefault() });
                    deckRegionLine.Add(new Point2D { X = outboardFrame.EndY.GetValueOrDefault(), Y = outboardFrame.EndZ.GetValueOrDefault() });
                    deckRegionLine.Add(new Point2D { X = outboardFrame.StartY.GetValueOrDefault(), Y = outboardFrame.StartZ.GetValueOrDefault() });
                    // This branch reads the field m_maxYOfSection, while the bulkhead branch uses
                    // the maxYOfSection parameter.
                    deckRegionLine.Add(new Point2D { X = m_maxYOfSection + 1000, Y = outboardFrame.StartZ.GetValueOrDefault() });

                }
                else
                {
                    deckRegionLine.Add(new Point2D { X = -500, Y = outboardFrame.StartZ.GetValueOrDefault() });
                    deckRegionLine.Add(new Point2D { X = outboardFrame.StartY.GetValueOrDefault(), Y = outboardFrame.StartZ.GetValueOrDefault() });
                    deckRegionLine.Add(new Point2D { X = outboardFrame.EndY.GetValueOrDefault(), Y = outboardFrame.EndZ.GetValueOrDefault() });
                    deckRegionLine.Add(new Point2D { X = m_maxYOfSection + 1000, Y = outboardFrame.EndZ.GetValueOrDefault() });
                }
            }
            else if (machineryStrakes != null && machineryStrakes.Count > 0)
            {
                var filteredMachinerystrakes = new List<StrakeModel>();

                // A bulkhead is kept only when GetStakeIntersectionPoint finds a point against the
                // outer shell strakes; the strake it returns through tempStrake is not used.
                foreach (var strake in machineryStrakes)
                {
                    Point3D strakeEndpoints = GetStakeIntersectionPoint(strake, outershellStrakes, out tempStrake);

                    if (strakeEndpoints != null)
                    {
                        filteredMachinerystrakes.Add(strake);
                    }
                }

                if (filteredMachinerystrakes.Count > 0)
                {
                    outboardBulkhead = filteredMachinerystrakes.OrderByDescending(strake => Math.Max(strake.StartY.GetValueOrDefault(),
              strake.EndY.GetValueOrDefault())).ToList().First();
                }

                // Stays null when no bulkhead meets the shell, so deckRegionLine stays empty.
                if (outboardBulkhead != null)
                {
                    outboardBulkhead = machineryStrakes.GetClosestStakeforCoordinates(outboardBulkhead);

                    // Same ascending-Y ordering as the frame branch, so both branches give the
                    // same polygon layout.
                    if (outboardBulkhead.EndY.GetValueOrDefault() < outboardBulkhead.StartY.GetValueOrDefault())
                    {
                        deckRegionLine.Add(new Point2D { X = -500, Y = outboardBulkhead.EndZ.GetValueOrDefault() });
                        deckRegionLine.Add(new Point2D { X = outboardBulkhead.EndY.GetValueOrDefault(), Y = outboardBulkhead.EndZ.GetValueOrDefault() });
                        deckRegionLine.Add(new Point2D { X = outboardBulkhead.StartY.GetValueOrDefault(), Y = outboardBulkhead.StartZ.GetValueOrDefault() });
                        deckRegionLine.Add(new Point2D { X = maxYOfSection + 1000, Y = outboardBulkhead.StartZ.GetValueOrDefault() });
                    }
                    else
                    {
                        deckRegionLine.Add(new Point2D { X = -500, Y = outboardBulkhead.StartZ.GetValueOrDefault() });
                        deckRegionLine.Add(new Point2D { X = outboardBulkhead.StartY.GetValueOrDefault(), Y = outboardBulkhead.StartZ.GetValueOrDefault() });
                        deckRegionLine.Add(new Point2D { X = outboardBulkhead.EndY.GetValueOrDefault(), Y = outboardBulkhead.EndZ.GetValueOrDefault() });
                        deckRegionLine.Add(new Point2D { X = maxYOfSection + 1000, Y = outboardBulkhead.EndZ.GetValueOrDefault() });
                    }
                }

            }

            // close the region above the section
            if (deckRegionLine.Count > 0)
            {
                // Two corners 1000 above the section's top close the shape. Continuing the
                // example, it ends with (maxY+1000, maxZ+1000) and (-500, maxZ+1000), six points
                // in all.
                deckRegionLine.Add(new Point2D { X = maxYOfSection + 1000, Y = maxZOfSection + 1000 });
                deckRegionLine.Add(new Point2D { X = -500, Y = maxZOfSection + 1000 });
            }

            // deckRegionLine is never null here, so an empty list is still stored when neither
            // branch added points.
            if (deckRegionLine != null && m_stiffenerSpanRegion != null)
            {
                if (currentRegion == EnumCompartmentRegion.MHParallel)
                    m_stiffenerSpanRegion.Add(FrameType.ParallelMHDeckRegion, deckRegionLine);
                else
                    m_stiffenerSpanRegion.Add(FrameType.AlongBulkHead, deckRegionLine);
            }
        }
        #endregion

        #region FramePathRegion


        /// <summary>
        /// Mutates and returns the same strakeModel instance. Any strake whose start equals its end
        /// moves its end forward, and any strake whose end equals its start moves its start back.
        /// The list is walked once in order, so a touching strake that comes earlier than the one
        /// that created the match is not rechecked.
        /// </summary>
        private static StrakeModel GetGeomtryEndPoints(List<StrakeModel> strakeModelList, StrakeModel strakeModel)
        {

            foreach (StrakeModel tempStrake in strakeModelList)
            {
                // IsInline is set true before each comparison and reset to false after it, so each
                // iteration is bracketed.
                strakeModel.IsInline(true);
                // X is fixed at 0 on both points, so only the Y and Z coordinates decide the
                // match.
                if (new Point3D(0, tempStrake.StartY.GetValueOrDefault(), tempStrake.StartZ.GetValueOrDefault())
                    == new Point3D(0, strakeModel.EndY.GetValueOrDefault(), strakeModel.EndZ.GetValueOrDefault()))
                {
                    strakeModel.EndY.Value = tempStrake.EndY.GetValueOrDefault();
                    strakeModel.EndZ.Value = tempStrake.EndZ.GetValueOrDefault();
                }
                else if (new Point3D(0, tempStrake.EndY.GetValueOrDefault(), tempStrake.EndZ.GetValueOrDefault())
                        == new Point3D(0, strakeModel.StartY.GetValueOrDefault(), strakeModel.StartZ.GetValueOrDefault()))
                {
                    strakeModel.StartY.Value = tempStrake.StartY.GetValueOrDefault();
                    strakeModel.StartZ.Value = tempStrake.StartZ.GetValueOrDefault();
                }
                strakeModel.IsInline(false);
            }
            // The caller gets back the argument itself, already changed.
            return strakeModel;
        }
        #endregion
    }
}
