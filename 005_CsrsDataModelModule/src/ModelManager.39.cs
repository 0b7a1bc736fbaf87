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
            // Stays 0 when the section is missing, has no strakes or has no DBGirder strakes.
            double result = 0;
            double lowerpoint = 0;
            double higherpoint = 0;
            var section = DataModel.GetSection(sectionId);
            List<StrakeModel> list = new List<StrakeModel>();
            if (section != null && section.Strakes != null && section.Strakes.Count > 0)
            {
                list = section.Strakes.FindAll(p => p.StrakeType.value == StrakeTypes.DBGirder);
                if (list != null && list.Count > 0)
                {
                    // The height is the larger of the highest girder bottom and the highest girder
                    // top. For example, bottoms at 0 and 50 with tops at 1600 and 1650 give 1650.
                    lowerpoint = list.Max(p => p.BottomY.value);
                    higherpoint = list.Max(p => p.TopY.value);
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
            return result;
        }
        /// <summary>
        /// To get double bottom length.
        /// </summary>
        double IDataQueryAPI.GetDoubleBottomLength(int sectionFrameNo)
        {
            double length = 0;
            List<Bulkhead> bhdList = new List<Bulkhead>();
            var BHDinformation = DataModel.GetBulkheadInformation();
            var BhdFrameNos = DataModel.GetBulkHeadFrame();
            bhdList.AddRange(BhdFrameNos.Bhds.value);
            // The section needs at least one bulkhead at or aft of its frame. Otherwise
            // FirstOrDefault yields null and reading FrameNo throws.
            var AftBHDFrameNumber = bhdList.OrderByDescending(item => (int)item.FrameNo)
           .FirstOrDefault(p => p.Frames.Any(q => q.FrameNumber <= sectionFrameNo))
           .FrameNo;

            // In the same way, a bulkhead at or forward of the section frame is required. A
            // bulkhead on the section frame itself satisfies both searches.
            var FwdBHDFrameNumber = bhdList.OrderBy(item => (int)item.FrameNo)
           .FirstOrDefault(p => p.Frames.Any(q => q.FrameNumber >= sectionFrameNo))
           .FrameNo;

            // RORO ships look up the bounding bulkheads in the DHOT table, matched by frame-number
            // key. Other types use the general bulkhead list.
            if (DataModel.ShipType.value == Common.CommonEntities.Enumeration.ShipType.RORO)
            {
                var BHDinformationAPT = BHDinformation.BHDInformationDHOTs.FirstOrDefault(p => p.Frames.ContainsKey(AftBHDFrameNumber));
                var BHDinformationFPT = BHDinformation.BHDInformationDHOTs.FirstOrDefault(p => p.Frames.ContainsKey(FwdBHDFrameNumber));

                if (BHDinformationAPT != null && BHDinformationFPT != null)
                {
                    length = Math.Abs(GetSectionFrameNumber(BHDinformationAPT.FrameNumber) - GetSectionFrameNumber(BHDinformationFPT.FrameNumber));
                }
            }
            else
            {
                var BulkheadInformationAPT = BHDinformation.BulkheadInformations.FirstOrDefault(p => p.Frames.Any(q => q.FrameNumber <= AftBHDFrameNumber));
                var BulkheadInformationFPT = BHDinformation.BulkheadInformations.FirstOrDefault(p => p.Frames.Any(q => q.FrameNumber >= FwdBHDFrameNumber));
                if (BulkheadInformationAPT != null && BulkheadInformationFPT != null)
                {
                    // If either bounding bulkhead is reversed, the length runs from the aft
                    // entry's first frame to the forward entry's last frame, not between their
                    // nominal frames.
                    if (BulkheadInformationFPT.Reverse.value || BulkheadInformationAPT.Reverse.value)
                    {
                        length = Math.Abs(GetSectionFrameNumber(BulkheadInformationAPT.FirstFrameNumber) - GetSectionFrameNumber(BulkheadInformationFPT.LastFrameNumber));
                    }
                    else
                    {
                        length = Math.Abs(GetSectionFrameNumber(BulkheadInformationAPT.FrameNumber) - GetSectionFrameNumber(BulkheadInformationFPT.FrameNumber));
                    }
                }
            }
            // Returns 0 when either bounding bulkhead entry is not found.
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
            var section = DataModel.GetSection(sectionId);
            List<StrakeModel> list = new List<StrakeModel>();
            if (section != null && section.Strakes != null && section.Strakes.Count > 0)
            {
                list = section.Strakes.FindAll(p => p.StrakeType.value == StrakeTypes.DBGirder);
                if (list != null && list.Count > 0)
                {
                    // The span runs from the smallest LPY to the largest RPY over all DBGirder
                    // strakes. For example, LPY -2000 and RPY 3000 give 5000.
                    lowerpoint = list.Min(p => p.LPY.value);
                    higherpoint = list.Max(p => p.RPY.value);
                    value = Math.Abs(higherpoint - lowerpoint);
                }
            }
            result = new DataAttribute<double>(value * 2);
            result.SetUnit("mm");
            result.Convert("m", ref value);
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
            var section = DataModel.GetSection(sectionId);
            if (section != null && section.Strakes.Count > 0)
            {

                // Girders are sorted by LPY, so the FirstOrDefault lookups below take the
                // lowest-LPY match.
                List<StrakeModel> lstDBGirder = section.Strakes.FindAll(p => p.StrakeType.value == StrakeTypes.DBCenterGirder || p.StrakeType.value == StrakeTypes.DBSideGirder).
                    OrderBy(strakelist => strakelist.LPY.value).ToList();

                PstrakeMeasuredPoint = lstDBGirder.FirstOrDefault(p => p.BottomY.value == griderStartY);
                // The measured girder is removed so that it cannot also be picked as the centre or
                // next girder.
                lstDBGirder.Remove(PstrakeMeasuredPoint);

                // A girder with BottomX of 0 is taken as the centre reference.
                CstrakeMeasuredPoint = lstDBGirder.FirstOrDefault(p => p.BottomX.value == 0);
                if (CstrakeMeasuredPoint == null)
                {
                    // With no centre girder, the lowest DB inner or outer bottom strake is used
                    // instead, and its half width becomes the spacing.
                    StrakeModel CstrakeMeasuredPointPositive = section.Strakes.FindAll(p => p.StrakeType.value == StrakeTypes.DBInnerBottom ||
                    p.StrakeType.value == StrakeTypes.DBOuterBottom
                    ).OrderBy(strakelist => strakelist.BottomY.value).FirstOrDefault();
                    if (CstrakeMeasuredPointPositive == null)
                    {
                        higherX = 0;
                        // Falls back to InnerBottom strakes when neither DB bottom type exists.
                        // higherX stays 0 if there are none.
                        var CstrakeMeasuredPointInner = section.Strakes.FindAll(p => p.StrakeType.value == StrakeTypes.InnerBottom);

                        if (CstrakeMeasuredPointInner != null)
                        {

                            var CstrakeMax = CstrakeMeasuredPointInner.OrderByDescending(p => p.LPY.value).FirstOrDefault();
                            var CstrakeMaxInner = CstrakeMeasuredPointInner.OrderByDescending(p => p.RPY.value).FirstOrDefault();

                            if (CstrakeMax != null && CstrakeMaxInner != null)
                            {
                                higherX = Math.Max(CstrakeMax.LPY.value, CstrakeMaxInner.TopY.value) / griderStartY / 2;
                            }

                        }

                    }
                    else
                    {
                        higherX = Math.Abs(CstrakeMeasuredPointPositive.LPY.value - CstrakeMeasuredPointPositive.RPY.value) / 2;

                    }

                }
                else
                {
                    // Takes half the LPY distance to the centre girder. For example, LPY 0 and
                    // 3200 give 1600.
                    higherX = Math.Abs(CstrakeMeasuredPoint.LPY.value - PstrakeMeasuredPoint.LPY.value) / 2;

                }

                NstrakeMeasuredPoint = lstDBGirder.FirstOrDefault(p => p.TopY.value == griderStartY);
                if (NstrakeMeasuredPoint == null)
                {
                    // With no girder whose top meets griderStartY, the spacing is taken as
                    // symmetric, so both halves are equal.
                    lowerX = higherX;
                }
                else
                {
                    lowerX = Math.Abs(NstrakeMeasuredPoint.LPY.value - PstrakeMeasuredPoint.LPY.value) / 2;
                }
            }

            result = new DataAttribute<double>(higherX + lowerX);
            result.SetUnit("mm");
            result.Convert("m", ref value);
            return value;
        }
        /// <summary>
        /// To get the nearest Web frame structure location.
        /// </summary>
        double IDataQueryAPI.GetNearestWebFrameStructureLocation(int sectionID, FrameType frameType, bool fromaft)
        {
            double result = 0;
            SectionModel section = DataModel.GetSection(sectionID);
            WebFrameTableModel webFrameData = DataModel.GetWebFrame();

            List<WebFrameLocation> webframeLocations = new List<WebFrameLocation>();
            if (webFrameData.Frames.ContainsKey(frameType))
            {
                webframeLocations.AddRange(webFrameData.Frames.GetValue(frameType));
            }
            if (!fromaft)
            {
                // The candidates are walked in Type order. The first location strictly forward of
                // the section is returned.
                foreach (var currentWebFrameStructure in webframeLocations.OrderBy(item => (int)item.Type))
                {
                    if (currentWebFrameStructure.FactoryValue.value > section.WebFrameLocation.value)
                    {
                        result = currentWebFrameStructure.FactoryValue.value;
                        break;
                    }
                }
            }
            if (fromaft)
            {
                foreach (var currentWebFrameStructure in webframeLocations.OrderByDescending(item => (int)item.Type))
                {
                    // Uses <=, so a web frame exactly at the section counts as aft. The walk goes
                    // in descending Type order.
                    if (currentWebFrameStructure.FactoryValue.value <= section.WebFrameLocation.value)
                    {
                        result = currentWebFrameStructure.FactoryValue.value;
                        break;
                    }
                }
            }
            // Returns 0 when the frame type has no entries or no location lies on the requested
            // side.
            return result;
        }
    }
}
