/*
 * Answers the IDataQueryAPI height and size queries for one section of the data model. Each query
 * loads the section through GetSectionInfo and reads either its strake list, filtered by
 * StrakeTypes, or its compartment data. The side shell queries pair strake groups through
 * GetConnectedCorrd and compare the values at index 1 of the arrays it returns. Missing sections,
 * strakes, frames or dictionary keys give a result of 0, StrakeTypes.Unknown or a default Point3D
 * instead of an error. No state is kept between calls; every query reads the section afresh.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region [ComputedData]

        /// <summary>
        /// Returns index 1 of the array that GetConnectedCorrd gives for a strake pairing. Side
        /// shell against hard corner is tried first, and bilge hopper against hard corner is the
        /// fallback. With no section, or a section with no strakes, the result is 0.
        /// </summary>
        double IDataQueryAPI.GetZIntersectSideShellAndBilgeHopperPlating(int sectionId, int strakeId)
        {
            double[] coord = new double[2];
            double result = 0;
            var sideShellList = new List<StrakeModel>();
            var bilgeHopperList = new List<StrakeModel>();
            List<StrakeModel> hardCornerList = null;
            var section = GetSectionInfo(sectionId);
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                try
                {
                    hardCornerList = section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.HardCornerForm);
                    sideShellList = section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.SideShell);
                    bilgeHopperList = section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.BilgeHoppers);
                }
                catch (ArgumentNullException e)
                {
                }
                // The side shell and hard corner pairing is only computed when the section has
                // both bilge hoppers and hard corners. When it is skipped, coord keeps its
                // zero-filled start, so the fallback below runs.
                if (bilgeHopperList != null && bilgeHopperList.Count > 0 && hardCornerList != null && hardCornerList.Count > 0)
                {
                    coord = GetConnectedCorrd(sideShellList, hardCornerList);
                }
                // A value of exactly 0 at index 1 counts as no result from the first pairing, so
                // the bilge hopper and hard corner pairing is tried. This call is made even when
                // one of those lists is empty.
                if (coord[1] == 0)
                {
                    coord = GetConnectedCorrd(bilgeHopperList, hardCornerList);
                }
                result = coord[1];
            }
            return result;

        }
        /// <summary>
        /// Returns true only when the section has side shell, bilge hopper and hard corner strakes,
        /// and the strake with the given id is one of its side shells that meets the test below.
        /// Otherwise it returns false.
        /// </summary>
        bool IDataQueryAPI.IsSingleSideStrake(int sectionId, int strakeId)
        {
            double[] entityAEndsection = new double[2];
            double[] compareAEndsection = new double[2];
            bool isCornerStrake = false;
            var sideShellList = new List<StrakeModel>();
            var bilgeHopperList = new List<StrakeModel>();
            var hardCornerList = new List<StrakeModel>();
            var section = GetSectionInfo(sectionId);
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                try
                {
                    sideShellList = section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.SideShell);
                    bilgeHopperList = section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.BilgeHoppers);
                    hardCornerList = section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.HardCornerForm);
                }
                catch (ArgumentNullException e)
                {
                }
                if (sideShellList != null && sideShellList.Count > 0 && hardCornerList != null && hardCornerList.Count > 0
                    && bilgeHopperList != null && bilgeHopperList.Count > 0)
                {
                    // Two reference values are computed, each at index 1 of a GetConnectedCorrd
                    // result: one for the side shells paired with the bilge hoppers, and one for
                    // the side shells paired with the hard corners.
                    entityAEndsection = GetConnectedCorrd(sideShellList, bilgeHopperList);
                    compareAEndsection = GetConnectedCorrd(sideShellList, hardCornerList);

                    StrakeModel firstSideShell = sideShellList.FirstOrDefault(p => p.StrakeID == strakeId);
                    List<double> taForAEnd = new List<double>();
                    if (firstSideShell != null)
                    {
                        // StrakePts is read as a flat run of triples, and the third value of each
                        // triple is collected. For 9 values the loop runs 3 times and reads
                        // indices 2, 5 and 8. Any values past the last full triple are skipped.
                        int loopCount = firstSideShell.StrakePts.Value.Count();
                        for (int i = 0; i < (loopCount / 3); i++)
                        {
                            taForAEnd.Add(firstSideShell.StrakePts.Value[(i * 3) + 2]);
                        }
                        // The strake qualifies if any collected value equals either reference
                        // exactly (Contains uses exact double equality), or if one end lies at
                        // least 0.001 above the bilge hopper reference while the other end lies at
                        // least 0.001 above the hard corner reference. For example, StartZ 5, EndZ
                        // 8 and references 3 and 4 give 2 and 4, both at least 0.001, so the
                        // result is true.
                        if (taForAEnd.Contains(entityAEndsection[1]) || taForAEnd.Contains(compareAEndsection[1]) ||
                            ((firstSideShell.StartZ.Value - entityAEndsection[1] >= 0.001 && firstSideShell.EndZ.Value - compareAEndsection[1] >= 0.001)
                            || (firstSideShell.EndZ.Value - entityAEndsection[1] >= 0.001 && firstSideShell.StartZ.Value - compareAEndsection[1] >= 0.001)))
                        {
                            isCornerStrake = true;
                        }
                    }
                }
            }
            return isCornerStrake;
        }
        double IDataQueryAPI.GetZCoordinateOfBulkheadDeck(int sectionId, int strakeId)
        {
            double result = 0;
            StrakeModel entity = null;
            var section = GetSectionInfo(sectionId);
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                try
                {
                    entity = section.StrakeList.FirstOrDefault(p => p.StrakeID == strakeId);
                }
                catch (ArgumentNullException e)
                {
                }
            }
            return result;
        }
        /// <summary>
        /// Returns a point at the highest end of the section's hatch coamings, with X set to 0. A
        /// default Point3D is returned when there are no coamings, and the point as filled so far
        /// is returned if a lookup throws.
        /// </summary>
        Point3D IDataQueryAPI.GetHatchCoamingTop(int sectionId)
        {
            Point3D pos = new Point3D();
            double result = 0;
            double xofz1 = 0, zofx1 = 0;
            var hatchCoamings = new List<StrakeModel>();
            var hatchCoamingsZ = new List<StrakeModel>();
            var section = GetSectionInfo(sectionId);
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                try
                {
                    hatchCoamings = section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.HatchCoaming);
                    if (hatchCoamings != null && hatchCoamings.Count > 0)
                    {
                        xofz1 = (double)hatchCoamings.Max(p => p.EndZ.Value);
                        zofx1 = (double)hatchCoamings.Max(p => p.StartZ.Value);
                        // The larger of the highest EndZ and the highest StartZ is taken. For
                        // coamings A (start 20, end 22) and B (start 21, end 19), the maxima are
                        // 22 and 21, so result is 22.
                        if (xofz1 > zofx1)
                        {
                            result = xofz1;
                        }
                        else
                        {
                            result = zofx1;
                        }
                        // The coamings with an end at that largest value are kept, and the first
                        // of them gives the point.
                        hatchCoamingsZ = hatchCoamings.Where(p => p.StartZ.Value == result || p.EndZ.Value == result).ToList();
                        if (hatchCoamingsZ != null && hatchCoamingsZ.Count > 0)
                        {
                            // The start end is checked first, so a coaming whose start and end
                            // both equal the top value yields its start Y. In the example above, A
                            // matches through its EndZ and gives (0, A.EndY, 22).
                            if (hatchCoamingsZ[0].StartZ.Value == result)
                            {
                                pos.X.Value = 0;
                                pos.Y.Value = Convert.ToDouble(hatchCoamingsZ[0].StartY.Value);
                                pos.Z.Value = Convert.ToDouble(hatchCoamingsZ[0].StartZ.Value);
                            }
                            else if (hatchCoamingsZ[0].EndZ.Value == result)
                            {
                                pos.X.Value = 0;
                                pos.Y.Value = Convert.ToDouble(hatchCoamingsZ[0].EndY.Value);
                                pos.Z.Value = Convert.ToDouble(hatchCoamingsZ[0].EndZ.Value);
                            }
                        }
                    }
                }
                catch (ArgumentNullException e)
                {
                }
                catch (InvalidOperationException e)
                {
                }
            }
            return pos;
        }
        /// <summary>
        /// The length is the difference in DistanceFromAP between the frame-table entries for the
        /// compartment's end frame and start frame. Start 10.5 and end 30.5 give 20. If either
        /// frame number is not in the table, the result is 0. An end frame placed before the start
        /// frame gives a negative length.
        /// </summary>
        double IDataQueryAPI.GetCompartmentLengthBasedOnFillingHeight(int sectionId, int compartmentId)
        {
            double result = 0;
            CompartmentInformation compinfo = GetLongMemberInformation(compartmentId);
            FrameTableModel frameinfo = GetFrameTableModel();
            FrameLocation beg = frameinfo.FLCollection.FirstOrDefault(p => p.FrameNumber.Value == compinfo.StartFrame.Value);
            FrameLocation end = frameinfo.FLCollection.FirstOrDefault(p => p.FrameNumber.Value == compinfo.EndFrame.Value);
            if ((beg != null) && (end != null))
                result = end.DistanceFromAP.Value - beg.DistanceFromAP.Value;
            return result;
        }
        /// <summary>
        /// Reads a precomputed breadth keyed by compartment id and then by filling level. The level
        /// must match a stored key exactly: with 2.5 stored, a query for 2.5 finds it, but 2.50001
        /// returns 0.
        /// </summary>
        double IDataQueryAPI.GetCompartmentBreadthBasedOnFillingHeight(int sectionId, int compartmentId, double fillinglevel)
        {
            SectionModel section = GetSectionInfo(sectionId);
            double result = 0;
            if (section != null && section.CompartmentBredthForFillinglevels != null)
            {
                if (section.CompartmentBredthForFillinglevels.ContainsKey(compartmentId))
                {
                    Dictionary<double, double> valuePair = new Dictionary<double, double>();
                    valuePair = section.CompartmentBredthForFillinglevels[compartmentId];
                    if (valuePair != null && valuePair.ContainsKey(fillinglevel))
                    {
                        result = valuePair[fillinglevel];
                    }
                }
            }

            return result;
        }
        double IDataQueryAPI.GetMaximumTankHeight(int sectionId, int compartmentId)
        {
            double result = 0;
            var tanksplitpoint = new List<int>();
            List<int> spaceId = new List<int>();
            try
            {
                var section = GetSectionInfo(sectionId);
                if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
                {
                    // The number of ids returned by GetValue picks the case. One id measures a
                    // single compartment, two ids measure the two compartments together, and any
                    // other count leaves the result at 0.
                    spaceId = GetValue(false, compartmentId, section.CompartmentIDForSpaceID);
                    if (spaceId != null && spaceId.Count == 1)
                    {
                        if (section.CompartmentList != null && section.CompartmentList.Count > 0)
                        {
                            // Height is the spread of Z over the compartment's bounded points.
                            // Points at Z 2, 8 and 15 give 13. If no compartment has the id, the
                            // null access throws and the catch below returns 0.
                            var comp = section.CompartmentList.FirstOrDefault(p => p.CompartmentId.Value == spaceId[0]);
                            var sec = comp.BoundedPointList;
                            var minimumz = sec.Min(p => p.Z.Value);
                            var maximimumz = sec.Max(p => p.Z.Value);
                            result = (double)(maximimumz - minimumz);
                        }
                    }
                    else if (spaceId != null && spaceId.Count == 2)
                    {
                        if (section.CompartmentList != null && section.CompartmentList.Count > 0)
                        {
                            // The bounded points of both matched compartments are pooled, so the
                            // height runs from the lowest Z of either compartment to the highest Z
                            // of either.
                            var filcomps = section.CompartmentList.FindAll(p => spaceId.Contains(p.CompartmentId.Value));
                            var pts = new List<Point3D>();
                            filcomps.ForEach(i => pts.AddRange(i.BoundedPointList));
                            var minz = pts.Min(p => p.Z.Value);
                            var maxz = pts.Max(p => p.Z.Value);
                            result = (double)(maxz - minz);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in the lookup or the Min and Max calls is logged in the data layer
                // category, and the method then returns 0.
                CsrsFrameworkHelper.Log("Exception - GetMaximumTankHeight method: ", e, EnumCategory.DataLayer,
    EnumPriority.Normal);
                return 0;
            }
            return result;
        }
        /// <summary>
        /// Returns StrakeTypes.Unknown when the section, its strakes or the strake with the given
        /// id is missing, or when that strake's member type has no value.
        /// </summary>
        StrakeTypes IDataQueryAPI.GetStrakeTypeByStrakeId(int sectionId, int strakeId)
        {
            SectionModel section = null;
            var result = StrakeTypes.Unknown;
            StrakeModel entity = null;
            section = GetSectionInfo(sectionId);
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                try
                {
                    entity = section.StrakeList.FirstOrDefault(p => p.StrakeID == strakeId);
                }
                catch (ArgumentNullException e)
                {
                }
                if (entity != null)
                {
                    result = entity.MemberType.Value ?? StrakeTypes.Unknown;
                }
            }
            return result;
        }
        #endregion
    }
}
