/*
 * Derives dry bulk cargo area values and a height from the Z limits and vertex coordinates of a
 * section's side tank and conventional hold strakes. CalculateArea picks side tank strakes by
 * their Z extents, writes five area fields on the load set, then passes them to a formula that
 * fills AreaTwdWbtFwd. GethHPU loads the section by id, compares the hold geometry's top with the
 * lowest side tank strake, and measures that strake's bottom from the maximum wind line. Both
 * methods log and swallow exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Csrs.Interfaces;
using Csrs.DataModelModule;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// Internal pressure calculation
    /// </summary>
    public partial class InternalPressure
    {
        #region Private methods

        /// <summary>
        /// Calculates area.
        /// </summary>
        /// <param name="section">Selected Section.</param>
        /// <param name="loadSet">Selected Loadset.</param>
        private void CalculateArea(SectionModel section, LoadSet loadSet)
        {

            try
            {
                var strakes = section.Strakes.Where(a => (StrakeTypes?)a.StrakeType == StrakeTypes.SideTank).ToList();
                if (strakes != null && strakes.Count > 0)
                {
                    double intersectPt1 = 0.0;
                    // The second OrderByDescending becomes the primary key, so GeometryZMax
                    // decides and ZMax only breaks ties because LINQ ordering is stable; the same
                    // holds for strakeC, strakeB and strkMin.
                    var strakesZMax = strakes.OrderByDescending(a => a.ZMax.Value).OrderByDescending(a => a.GeometryZMax.Value).FirstOrDefault();
                    var strakeC = strakes.OrderByDescending(a => a.ZMin.Value).OrderByDescending(a => a.GeometryZMin.Value).FirstOrDefault();
                    // The lowest side tank strake other than strakeC; with a single side tank strake
                    // that strake is the lowest one too, so strakeB falls back to it.
                    var strakeB = strakes.Where(a => a != strakeC).OrderBy(a => a.ZMin.Value).OrderBy(a => a.GeometryZMin.Value).FirstOrDefault() ?? strakeC;
                    loadSet.DryBulkCargo.AreaBhdFwd.Value = (Math.Max(strakesZMax.ZMax.Value, strakesZMax.GeometryZMax.Value) / 1000);
                    

                    // The strake's minimum is taken from whichever source has the larger maximum:
                    // ZMin when ZMax exceeds GeometryZMax, otherwise GeometryZMin.
                    intersectPt1 = strakesZMax.ZMax.Value > strakesZMax.GeometryZMax.Value ?
                        strakesZMax.ZMin.Value : strakesZMax.GeometryZMin.Value;
                    List<double[]> pnts = new List<double[]>();
                    // The flat vertex array is grouped into consecutive triples; a trailing group
                    // with fewer than three values is dropped by the loop bound.
                    double[] vertices = Utility.GetVertices(strakesZMax.Nodes);
                    if (vertices.Count() > 0)
                    {
                        for (int i = 2; i < vertices.Count(); i = i + 3)
                        {
                            pnts.Add(new double[] { vertices[i - 2], vertices[i - 1], vertices[i] });
                        }
                        // Keeps points whose first coordinate equals intersectPt1 and takes their
                        // smallest second coordinate; if none match, Min throws and the catch
                        // below logs it, skipping every later assignment.
                        loadSet.DryBulkCargo.AreaBhdFwd.Value = (pnts.Where(p => p[0] == intersectPt1).ToList().Min(p => p[1]) / 1000);  
                    }
                    else
                    {
                        loadSet.DryBulkCargo.AreaBhdFwd.Value = (Math.Max(strakesZMax.ZMax.Value, strakesZMax.GeometryZMax.Value) / 1000);    
                    }
                    // Values are divided by 1000, so a minimum of 15000 gives 15.0.
                    loadSet.DryBulkCargo.AreaUpperAft.Value = (Math.Min(strakesZMax.ZMin.Value, strakesZMax.GeometryZMin.Value) / 1000);
                    loadSet.DryBulkCargo.AreaTwdFwd.Value = (Math.Min(strakeC.ZMax.Value, strakeC.GeometryZMax.Value) / 1000);
                    // AreaTwdFwd takes the lower of strakeC's two maxima, while AreaWtdAft takes
                    // the higher of its two minima.
                    loadSet.DryBulkCargo.AreaWtdAft.Value = (Math.Max(strakeC.ZMin.Value, strakeC.GeometryZMin.Value) / 1000);



                    pnts = new List<double[]>();
                    vertices = Utility.GetVertices(strakeB.Nodes);
                    if (vertices.Count() > 0)
                    {
                        for (int i = 2; i < vertices.Count(); i = i + 3)
                        {
                            pnts.Add(new double[] { vertices[i - 2], vertices[i - 1], vertices[i] });
                        }
                        // The match is against the largest ZMax among strakeB's geometries, and
                        // the smallest third coordinate of the matching points is kept.
                        loadSet.DryBulkCargo.AreaRdwAft.Value = (pnts.Where(p => p[0] == strakeB.Geometries.Max(b => b.ZMax)).ToList().Min(p => p[2]) / 1000);
                    }
                    else
                    {
                        loadSet.DryBulkCargo.AreaRdwAft.Value = (Math.Min(strakeB.ZMin.Value, strakeB.GeometryZMin.Value) / 1000);    
                    }                   
                }
                // Runs even when the section has no side tank strakes, in which case it uses
                // whatever area values the load set already holds.
                loadSet.DryBulkCargo.AreaTwdWbtFwd.Value = InternalLoadsFormula_July2012.CalcAreaBasedOnMidShipCargoHold_s0(loadSet.DryBulkCargo.AreaBhdFwd.Value, loadSet.DryBulkCargo.AreaTwdFwd.Value,
                    loadSet.DryBulkCargo.AreaUpperAft.Value, loadSet.DryBulkCargo.AreaRdwAft.Value, loadSet.DryBulkCargo.AreaWtdAft.Value);
            }
            catch (Exception ex)
            {
                // Fields assigned before the failure keep their new values; the rest keep their
                // old ones.
                LogHelper.SaveErrorLog("Dry bulk cargo pressure - area calculation error", ex, EnumCategory.Common, EnumPriority.Medium);
            }
        }

        /// <summary>
        /// Gets the h h p u.
        /// </summary>
        /// <param name="sectionId">The section identifier.</param>
        /// <returns></returns>
        private double GethHPU(int sectionId)
        {
            double heightDB = 0.0;
            double line1Value = 0.0;
            SectionModel selectedSecion = null;
            List<StrakeModel> strakes = null;
            List<StrakeModel> dbStrakes = null;
            try
            {
                selectedSecion = m_dataQueryAPI.GetSection(sectionId);
                if (selectedSecion != null)
                {
                    strakes = selectedSecion.Strakes.Where(a => (StrakeTypes?)a.StrakeType == StrakeTypes.ConventionalHold).ToList();
                    dbStrakes = selectedSecion.Strakes.Where(a => (StrakeTypes?)a.StrakeType == StrakeTypes.SideTank).ToList();
                    line1Value = m_dataQueryAPI.GetMaxWindLine(sectionId) / 1000;
                    //If strake exists calulate height value else return 0
                    if (strakes != null && dbStrakes != null)
                    {
                        // If the section has no conventional hold strake, FirstOrDefault yields
                        // null, the property access throws, and the method returns 0 through the
                        // catch.
                        var geoId = selectedSecion.Strakes.FirstOrDefault(a => (StrakeTypes?)a.StrakeType == StrakeTypes.ConventionalHold).Geometry.GeoId;
                        GeometryModel geo = selectedSecion.Geometries.SingleOrDefault(a => a.GeoId == geoId);
                        if (geo == null)
                        {
                            // A missing hold geometry is reported as -1, unlike the 0 returned on
                            // other failures.
                            return -1;
                        }
                        double line2Value = (Convert.ToDouble((geo.Nodes.Max(a => a.ZCoord.Value))) / 1000);
                        // With no side tank strakes strkMin is null, so the next line throws and 0
                        // is returned.
                        StrakeModel strkMin = dbStrakes.OrderBy(a => a.ZMin.Value).OrderBy(a => a.GeometryZMin.Value).FirstOrDefault();
                        var valueW = Math.Min(strkMin.ZMin.Value, strkMin.GeometryZMin.Value) / 1000;
                        
                        // Height is set only when the hold top reaches the side tank bottom; for
                        // example a top of 22.0, valueW of 20.0 and line1Value of 12.5 give 7.5.
                        if (line2Value >= valueW)
                        {
                            heightDB = valueW - line1Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.SaveErrorLog("Dry bulk cargo pressure - HHpu calculation error", ex, EnumCategory.Common, EnumPriority.Medium);
            }
            // Stays 0 when the section is not found, the hold top is below valueW, or an exception
            // was logged.
            return heightDB;
        }
        #endregion

    }
}
