/*
 * Computes two shear areas for the current section and stores them in A2AtN50 and A3AtN50. Each
 * method selects strakes of chosen types from m_currentSection and reduces each strake's average
 * thickness by half its corrosion addition. It passes a height and that thickness to
 * m_hullGirderShearAsses.GetAreaofWebPlates, adds up the results and logs each one.
 * AreaOfCentrelineBulkHead also gathers z points in a ZPointCollector. When any are gathered, it
 * passes their span to SectionHelper.SetDistanceFromNeutralAxisToDeck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
namespace Csrs.RuleEngine
{
    public partial class HullGirderShearAssessment
    {
        #region Methods
        /// <summary>
        /// Adds four groups into A2AtN50: the single highest inner hull strake, sloped topside,
        /// hopper and side shell strakes, flat hopper strakes, and sheer strakes.
        /// </summary>
        public void AreaOfInnerHull()
        {
            //get all the values.
            double maxAreaInnerHullStrake = 0;
            // Running total for the sloped group only; each group keeps its own total until they
            // are added together at the end.
            double sum = 0;
            double sumInnerHullStrakeAndPunchings = 0;
            double sumTopSideStrakeAndPunchings = 0;
            double sumInnerHullStrakeAndPunchingsHalf = 0;

            List<StrakeModel> strakeList = new List<StrakeModel>();

            strakeList = m_currentSection.GetAllTheStrakes().FindAll(p => p.GetStrakeType() == StrakeTypes.InnerHull);


            StrakeModel selectedStrake = null;
            //Find the highest strake.
            foreach (StrakeModel strk in strakeList)
            {
                // The comparison is strict and starts from zero, so a strake whose ZMax is zero or
                // below is never picked, and on a tie the first strake in the list wins.
                if (strk.GetZMax() > maxAreaInnerHullStrake)
                {
                    maxAreaInnerHullStrake = strk.GetZMax();
                    selectedStrake = strk;
                }
            }

            // With no qualifying inner hull strake, that group adds zero to A2AtN50.
            if (selectedStrake != null)
            {
                // Assign the press and values corresponding to the selected value.
                EventLogger.LogEvent("Area of Girder", EnumCategory.Information, EnumPriority.High);
                EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);

                // Net thickness example: an average thickness of 12 with a corrosion addition of 3
                // gives 12 - 1.5 = 10.5.
                sumInnerHullStrakeAndPunchings = m_hullGirderShearAsses.GetAreaofWebPlates(selectedStrake.GetAvgZValue(), selectedStrake.GetAvgThickness().Value - (selectedStrake.GetCorrosionAddition() / 2));

                EventLogger.LogEvent(selectedStrake.GetStrakeName() + " \t\t\t\t " + sumInnerHullStrakeAndPunchings.ToString(), EnumCategory.Information, EnumPriority.High);
            }


            EventLogger.LogEvent("Area of Hopper Strake", EnumCategory.Information, EnumPriority.High);
            EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);

            // Takes every TopSide strake, plus Hopper and SideShell strakes whose vertical extent
            // is more than 0.001. Flat hoppers are left out here and summed separately below.
            strakeList = m_currentSection.GetAllTheStrakes().FindAll(p => p.GetStrakeType() == StrakeTypes.TopSide || (p.GetStrakeType() == StrakeTypes.Hopper && !(Math.Abs(p.GetZMax() - p.GetZMin()) <= .001)) || (p.GetStrakeType() == StrakeTypes.SideShell && !(Math.Abs(p.GetMaxZValue() - p.GetMinZValue()) <= .001)));



            //Innerhall Below Innerhall to sheerstrake.
            foreach (StrakeModel strk in strakeList)
            {
                // Here the height argument is the strake's vertical extent, not its average z. For
                // example, z from 4000 to 9000 gives 5000.
                double DistanceBelowUpper = Math.Abs(strk.GetMaxZValue() - strk.GetMinZValue());
                double result = m_hullGirderShearAsses.GetAreaofWebPlates(DistanceBelowUpper, strk.GetAvgThickness().Value - (strk.GetCorrosionAddition() / 2));
                sum += result;

                EventLogger.LogEvent(strk.GetStrakeName() + " \t\t\t\t " + result.ToString(), EnumCategory.Information, EnumPriority.High);
            }


            EventLogger.LogEvent("Area of InnerHull Strake", EnumCategory.Information, EnumPriority.High);
            EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);

            //Innerhall strake.
            strakeList = m_currentSection.GetAllTheStrakes().FindAll(p => p.GetStrakeType() == StrakeTypes.Hopper && Math.Abs(p.GetZMax() - p.GetZMin()) <= .001);
            foreach (StrakeModel strk in strakeList)
            {
                // Flat hoppers have almost no vertical extent, so their average z is passed as the
                // height instead.
                double result = m_hullGirderShearAsses.GetAreaofWebPlates(strk.GetAvgZValue(), strk.GetAvgThickness().Value - (strk.GetCorrosionAddition() / 2));

                sumInnerHullStrakeAndPunchingsHalf += result;

                EventLogger.LogEvent(strk.GetStrakeName() + " \t\t\t\t " + result.ToString(), EnumCategory.Information, EnumPriority.High);
            }

            EventLogger.LogEvent("Area of TopSide Strake", EnumCategory.Information, EnumPriority.High);
            EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);


            //Sheerstrake strake.
            strakeList = m_currentSection.GetAllTheStrakes().FindAll(p => p.GetStrakeType() == StrakeTypes.SheerStrake);


            foreach (StrakeModel strk in strakeList)
            {
                // Sheer strakes are summed with the same average-z and net-thickness inputs as the
                // flat hoppers.
                double result = m_hullGirderShearAsses.GetAreaofWebPlates(strk.GetAvgZValue(), strk.GetAvgThickness().Value - (strk.GetCorrosionAddition() / 2));
                sumTopSideStrakeAndPunchings += result;

                EventLogger.LogEvent(strk.GetStrakeName() + " \t\t\t\t " + result.ToString(), EnumCategory.Information, EnumPriority.High);
            }

            // Example: group totals of 1.2, 3.0, 0.5 and 0.8 give A2AtN50 = 5.5.
            A2AtN50 = (sumInnerHullStrakeAndPunchings + sum + sumInnerHullStrakeAndPunchingsHalf + sumTopSideStrakeAndPunchings);
            EventLogger.LogEvent(string.Format("A2N50 : {0}", A2AtN50), EnumCategory.Information, EnumPriority.Low);

        }

        /// <summary>
        /// Builds A3AtN50 along one of two paths, picked by ship type, and records the z extent of
        /// the strakes collected on that path.
        /// </summary>
        public void AreaOfCentrelineBulkHead()
        {
            ZPointCollector objCallforPunchings = new ZPointCollector();
            double sum = 0;
            // Both lists start empty so the collector's helpers have lists to fill. If neither
            // path adds z points, the later Count check sees zero.
            objCallforPunchings._inputStrakeList = new List<StrakeModel>();
            objCallforPunchings._zpoint = new List<double>();



            // Bulk carriers use stool, longitudinal bulkhead and centreline girder strakes; every
            // other ship type uses inner bottom strakes plus the strakes matched to them.
            if (ParticularsEOM.GetShipType() == ShipType.BulkCarrier)
            {
                var stoolStrk = new StoolStrakeChecker();

                EventLogger.LogEvent("Area of Stool Strake", EnumCategory.Information, EnumPriority.High);
                EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);
                stoolStrk._stoolStrakeList = m_currentSection.GetAllTheStrakes().FindAll(p => p.GetStrakeType() == StrakeTypes.Stool);
                foreach (StrakeModel strk in stoolStrk._stoolStrakeList)
                {
                    double areaDiff = Math.Abs(strk.GetMaxZValue() - strk.GetMinZValue());
                    // The net thickness is doubled, so a net 10.5 becomes 21 and is paired with
                    // the strake's vertical extent.
                    double dudarea = 2 * (strk.GetAvgThickness().Value - (strk.GetCorrosionAddition() / 2));


                    var walArea = m_hullGirderShearAsses.GetAreaofWebPlates(areaDiff, dudarea);
                    sum += walArea;

                    EventLogger.LogEvent(strk.GetStrakeName() + " \t\t\t\t " + walArea.ToString(), EnumCategory.Information, EnumPriority.High);
                    

                }
                EventLogger.LogEvent("Area of LBD Strake", EnumCategory.Information, EnumPriority.High);
                EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);
                objCallforPunchings._inputStrakeList = m_currentSection.GetAllTheStrakes().FindAll(p => p.GetStrakeType() == StrakeTypes.LongitudinalBulkhead);

                foreach (StrakeModel strk in objCallforPunchings._inputStrakeList)
                {

                    // Longitudinal bulkhead strakes use average z and a single net thickness.
                    double originalArea =  m_hullGirderShearAsses.GetAreaofWebPlates(strk.GetAvgZValue(), strk.GetAvgThickness().Value - (strk.GetCorrosionAddition() / 2));
                    sum += originalArea;

                    EventLogger.LogEvent(strk.GetStrakeName() + " \t\t\t\t " + originalArea.ToString(), EnumCategory.Information, EnumPriority.High);


                }

                EventLogger.LogEvent("Area of CenterLine Girder Strake", EnumCategory.Information, EnumPriority.High);
                EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);

                // The stool list filled above must already be set on stoolStrk, because
                // HasMatchingStoolStrake is the filter for the girder strakes.
                var strkCenterGirderStrake = m_currentSection.GetAllTheStrakes().FindAll(stoolStrk.HasMatchingStoolStrake);
                // Only these girder strakes supply z points on the bulk carrier path.
                strkCenterGirderStrake.ForEach(objCallforPunchings.AddStrakeZPoints);

                foreach (StrakeModel strk in strkCenterGirderStrake)
                {
                    // Girder strakes use average z with a doubled net thickness.
                    double origArea = m_hullGirderShearAsses.GetAreaofWebPlates(strk.GetAvgZValue(), 2 * (strk.GetAvgThickness().Value - (strk.GetCorrosionAddition() / 2)));
                    sum += origArea;
                    EventLogger.LogEvent(strk.GetStrakeName() + " \t\t\t\t " + origArea.ToString(), EnumCategory.Information, EnumPriority.High);
                }
            }
            else
            {
                EventLogger.LogEvent("Area of CenterLine Strake", EnumCategory.Information, EnumPriority.High);
                EventLogger.LogEvent("StrakeName\t\t\t\tArea", EnumCategory.Information, EnumPriority.High);
                objCallforPunchings._inputStrakeList = m_currentSection.GetAllTheStrakes().FindAll(p => p.GetStrakeType() == StrakeTypes.InnerBottom);

                // This filter runs while _inputStrakeList holds only inner bottom strakes. The
                // matched strakes are added to that list afterwards, so the loop below sums both
                // sets.
                var strkCenterStrake = m_currentSection.GetAllTheStrakes().FindAll(objCallforPunchings.IsNearFirstInputStrake);
                strkCenterStrake.ForEach(objCallforPunchings.AppendStrakeZPoints);
                objCallforPunchings._inputStrakeList.AddRange(strkCenterStrake);

                foreach (StrakeModel strk in objCallforPunchings._inputStrakeList)
                {
                    double originalArea = m_hullGirderShearAsses.GetAreaofWebPlates(strk.GetAvgZValue(), strk.GetAvgThickness().Value - (strk.GetCorrosionAddition() / 2));
                    sum += originalArea;
                    EventLogger.LogEvent(strk.GetStrakeName() + " \t\t\t\t " + originalArea.ToString(), EnumCategory.Information, EnumPriority.High);

                }

            }
            // A3AtN50 is stored before the z-point step, so that step does not change it.
            A3AtN50 = sum;
            // Max and Min on an empty sequence throw, hence the guard. Example: z points 2000 and
            // 14500 give (14500 - 2000) / 1000 = 12.5.
            if (objCallforPunchings._zpoint.Count > 0)
                SectionHelper.SetDistanceFromNeutralAxisToDeck(m_currentSection.GetAllTheStrakes(), ((objCallforPunchings._zpoint.Max() - objCallforPunchings._zpoint.Min()) / 1000));


            EventLogger.LogEvent(string.Format("A3N50 : {0}", A3AtN50), EnumCategory.Information, EnumPriority.Low);
        }
        #endregion Methods
    }
}
