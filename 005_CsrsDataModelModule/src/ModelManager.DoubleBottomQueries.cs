/*
 * Answers double-bottom geometry queries for a hull cross-section: height, breadth, girder
 * spacing, length between bulkheads and the nearest web frame position. Height, breadth and
 * spacing filter the section's strake list by member type and reduce Y or Z coordinates with Min
 * and Max. Breadth and spacing build a millimetre DataAttribute and return its value converted to
 * metres. Length finds the nearest bulkhead frames aft and forward of a frame number and measures
 * between them through GetSectionFrameNumber, picking the bulkhead collection by ship type. Web
 * frame lookup walks the web frame table for one frame type in frame order.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;


namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// To get the double bottom height.
        /// </summary>
        double IDataQueryAPI.GetDoubleBottomHeight(int sectionId)
        {
            // Stays 0 when the section is missing, has no strakes, or has no DBGirder strakes.
            double result = 0;
            double lowerpoint = 0;
            double higherpoint = 0;
            var section = GetSection(sectionId);
            List<StrakeModel> list = new List<StrakeModel>();
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                list = section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.DBGirder);
                if (list != null && list.Count > 0)
                {
                    // Both use Max, so the height is the greatest Z over all girder endpoints.
                    // Example: starts 1200 and 1500, ends 1400 and 1300 give lowerpoint 1500 and
                    // higherpoint 1400, so the result is 1500.
                    lowerpoint = list.Max(p => p.StartZ.Value);
                    higherpoint = list.Max(p => p.EndZ.Value);
                    if (lowerpoint > higherpoint)
                    {
                        result = lowerpoint;
                    }
                    else
                    {
                        result = higherpoint;
                    }
                }
            }
            // Returned in the strakes' own unit, without the metre conversion that breadth and
            // spacing apply.
            return result;
        }
        /// <summary>
        /// To get double bottom length.
        /// </summary>
        double IDataQueryAPI.GetDoubleBottomLength(int sectionFrameNo)
        {
            double length = 0;
            List<BulkheadInformation> bhdList = new List<BulkheadInformation>();
            var BHDinformation = GetBulkheadInformation();
            bhdList.AddRange(BHDinformation.BHDInfoColl);
            // The section needs at least one bulkhead at or aft of its frame. Otherwise
            // FirstOrDefault yields null and reading FrameNumber throws.
            var AftBHDFrameNumber = bhdList.OrderByDescending(item => item.FrameNumber.Value)
           .FirstOrDefault(p => p.FrameNumber.Value <= sectionFrameNo)
           .FrameNumber.Value;

            // A bulkhead exactly at sectionFrameNo is both the aft and the forward bracket.
            // Example: bulkheads at frames 20, 45 and 70 with section 50 give aft 45 and forward
            // 70; section 45 gives 45 and 45, so the length is 0.
            var FwdBHDFrameNumber = bhdList.OrderBy(item => item.FrameNumber.Value)
           .FirstOrDefault(p => p.FrameNumber.Value >= sectionFrameNo)
           .FrameNumber.Value;

            // For RORO ships the DHOT collection is searched for exact matches on the two
            // bracketing frame numbers; if either frame has no entry there, the length stays 0.
            if (Csrs.Common.AppContext.Current.ShipType == Common.CommonEntities.Enumeration.ShipType.RORO)
            {
                var BHDinformationAPT = BHDinformation.BhdDHOTInfoColl.FirstOrDefault(p => p.FrameNumber.Value == AftBHDFrameNumber);
                var BHDinformationFPT = BHDinformation.BhdDHOTInfoColl.FirstOrDefault(p => p.FrameNumber.Value == FwdBHDFrameNumber);

                if (BHDinformationAPT != null && BHDinformationFPT != null)
                {
                    // Math.Abs makes the order of the two frames irrelevant.
                    length = Math.Abs(GetSectionFrameNumber(BHDinformationAPT.FrameNumber) - GetSectionFrameNumber(BHDinformationFPT.FrameNumber));
                }
            }
            else
            {
                // These take the first matching entry in collection order. The bracketing entries
                // themselves pass both tests, so once the brackets above are found these are never
                // null.
                var BulkheadInformationAPT = BHDinformation.BHDInfoColl.FirstOrDefault(p => p.FrameNumber.Value <= AftBHDFrameNumber);
                var BulkheadInformationFPT = BHDinformation.BHDInfoColl.FirstOrDefault(p => p.FrameNumber.Value >= FwdBHDFrameNumber);
                if (BulkheadInformationAPT != null && BulkheadInformationFPT != null)
                {
                    // If either bulkhead is corrugated, the aft bulkhead's AfterFN and the forward
                    // bulkhead's ForwardFN replace their FrameNumber values.
                    if (BulkheadInformationFPT.IsCorrugatedBHD.Value || BulkheadInformationAPT.IsCorrugatedBHD.Value)
                    {
                        length = Math.Abs(GetSectionFrameNumber(BulkheadInformationAPT.AfterFN.Value) - GetSectionFrameNumber(BulkheadInformationFPT.ForwardFN.Value));
                    }
                    else
                    {
                        length = Math.Abs(GetSectionFrameNumber(BulkheadInformationAPT.FrameNumber) - GetSectionFrameNumber(BulkheadInformationFPT.FrameNumber));
                    }
                }
            }
            return length;
        }
        /// <summary>
        /// To get double bottom breadth.
        /// </summary>
        double IDataQueryAPI.GetDoubleBottomBreadth(int sectionId)
        {
            double value = 0.0;
            double lowerpoint = 0;
            double higherpoint = 0;
            DataAttribute<double> result = null;
            var section = GetSection(sectionId);
            List<StrakeModel> list = new List<StrakeModel>();
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                list = section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.DBGirder);
                if (list != null && list.Count > 0)
                {
                    lowerpoint = list.Min(p => p.StartY.Value);
                    higherpoint = list.Max(p => p.EndY.Value);
                    value = Math.Abs(higherpoint - lowerpoint);
                }
            }
            result = new DataAttribute<double>(value * 2);
            result.Unit = "mm";
            // TryGetValueAs overwrites value with the converted figure, so the returned number is
            // in metres.
            result.TryGetValueAs("m", out value);
            return value;
        }
        /// <summary>
        /// To get griderspacing.
        /// </summary>
        double IDataQueryAPI.GetGriderSpacing(int sectionId, double griderStartY)
        {
            StrakeModel PstrakeMeasuredPoint = null;
            StrakeModel CstrakeMeasuredPoint = null;
            StrakeModel NstrakeMeasuredPoint = null;
            DataAttribute<double> result = null;
            double higherX = 0;
            double lowerX = 0;
            double value = 0;
            var section = GetSection(sectionId);
            if (section != null && section.StrakeList.Count > 0)
            {

                // Centre and side girders are ordered by transverse position so FirstOrDefault
                // picks the lowest StartY among equal matches.
                List<StrakeModel> lstDBGirder = section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.DBCenterGirder || p.MemberType.Value == StrakeTypes.DBSideGirder).
                    OrderBy(strakelist => strakelist.StartY.Value).ToList();

                // The reference girder is chosen by exact double equality of its StartZ with
                // griderStartY. It is removed so the centre and neighbour lookups below cannot
                // return it again.
                PstrakeMeasuredPoint = lstDBGirder.FirstOrDefault(p => p.StartZ.Value == griderStartY);
                lstDBGirder.Remove(PstrakeMeasuredPoint);

                // The centre girder is recognised by a StartY of exactly 0.
                CstrakeMeasuredPoint = lstDBGirder.FirstOrDefault(p => p.StartY.Value == 0);
                if (CstrakeMeasuredPoint == null)
                {
                    // With no centre girder, the lowest inner bottom or bottom strake is used, and
                    // half its Y extent becomes the higher half-spacing.
                    StrakeModel CstrakeMeasuredPointPositive = section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.InnerBottom ||
                    p.MemberType.Value == StrakeTypes.Bottom
                    ).OrderBy(strakelist => strakelist.StartZ.Value).FirstOrDefault();
                    if (CstrakeMeasuredPointPositive == null)
                    {
                        higherX = 0;
                        var CstrakeMeasuredPointInner = section.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.InnerBottom);

                        if (CstrakeMeasuredPointInner != null)
                        {

                            var CstrakeMax = CstrakeMeasuredPointInner.OrderByDescending(p => p.StartY.Value).FirstOrDefault();
                            var CstrakeMaxInner = CstrakeMeasuredPointInner.OrderByDescending(p => p.EndY.Value).FirstOrDefault();

                            if (CstrakeMax != null && CstrakeMaxInner != null)
                            {
                                higherX = Math.Max(CstrakeMax.StartY.Value, CstrakeMaxInner.EndZ.Value) / griderStartY / 2;
                            }

                        }

                    }
                    else
                    {
                        higherX = Math.Abs(CstrakeMeasuredPointPositive.StartY.Value - CstrakeMeasuredPointPositive.EndY.Value) / 2;

                    }

                }
                else
                {
                    // Half the transverse distance from the centre girder to the reference girder.
                    // Example: a reference at Y 3200 gives 1600.
                    higherX = Math.Abs(CstrakeMeasuredPoint.StartY.Value - PstrakeMeasuredPoint.StartY.Value) / 2;

                }

                // The neighbour girder is the one whose EndZ equals griderStartY. Without one, the
                // spacing is taken as symmetric and lowerX copies higherX.
                NstrakeMeasuredPoint = lstDBGirder.FirstOrDefault(p => p.EndZ.Value == griderStartY);
                if (NstrakeMeasuredPoint == null)
                {
                    lowerX = higherX;
                }
                else
                {
                    lowerX = Math.Abs(NstrakeMeasuredPoint.StartY.Value - PstrakeMeasuredPoint.StartY.Value) / 2;
                }
            }

            // The spacing is the sum of the two half-distances. Example: 1600 + 1500 = 3100 mm,
            // returned as 3.1 m.
            result = new DataAttribute<double>(higherX + lowerX);
            result.Unit = "mm";
            result.TryGetValueAs("m", out value);
            return value;
        }
        /// <summary>
        /// To get the nearest Web frame structure location.
        /// </summary>
        double IDataQueryAPI.GetNearestWebFrameStructureLocation(int sectionID, FrameType frameType, bool fromaft)
        {
            double result = 0;
            SectionModel section = GetSection(sectionID);
            WebFrameTableModel webFrameData = GetWebFrameTableModel();

            List<WebFrameLocation> webframeLocations = new List<WebFrameLocation>();
            // An absent frame type leaves the list empty, so the method returns 0.
            if (webFrameData.WebFLCollection.ContainsKey(frameType))
            {
                webframeLocations.AddRange(webFrameData.WebFLCollection[frameType]);
            }
            if (!fromaft)
            {
                // The candidates are walked in frame order. The first location strictly forward of
                // the section is returned.
                foreach (var currentWebFrameStructure in webframeLocations.OrderBy(item => item.FrameNumber.Value))
                {
                    if (currentWebFrameStructure.XDistanceFromAE.Value > section.XL.Value)
                    {
                        result = currentWebFrameStructure.XDistanceFromAE.Value;
                        break;
                    }
                }
            }
            // Example: web frames at X 10, 14 and 18 with section XL 14 return 18 when looking
            // forward and 14 when looking aft.
            if (fromaft)
            {
                foreach (var currentWebFrameStructure in webframeLocations.OrderByDescending(item => item.FrameNumber.Value))
                {
                    // Uses <=, so a web frame exactly at the section counts as aft. The walk goes
                    // in descending frame order.
                    if (currentWebFrameStructure.XDistanceFromAE.Value <= section.XL.Value)
                    {
                        result = currentWebFrameStructure.XDistanceFromAE.Value;
                        break;
                    }
                }
            }
            // Stays 0 when no web frame lies on the requested side of the section.
            return result;
        }
    }
}
