/*
 * Computes tank sloshing pressures for one compartment, row by row over its OpenRatio
 * filling-level table. CalculateSloshingCoefficent first sets each row's tank length and breadth
 * from the model database, then calls CalculateSloshingCoefficentFillLevel to derive the effective
 * sloshing length and breadth. CalculateSloshingPressure turns these into longitudinal and
 * transverse pressures and records the largest of each, with the length or breadth that produced
 * it. When a separate density is given, a second pass with that density is merged in. The
 * calculations only raise the stored maxima, so ClearSloshing or Reset must run before the next
 * compartment.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using System.Linq;

namespace Csrs.RuleEngine
{
    public class Sloshingpressure
    {
        #region private variable
        /// <summary>
        /// Running maxima over all rows of the compartment-density pass, and the effective length
        /// and breadth that gave them; after merging they may hold results from the part-density
        /// pass instead.
        /// </summary>
        private DataAttribute<double> m_pslhLngMax;
        private DataAttribute<double> m_pslhTMax;
        private DataAttribute<double> m_lslhEffective;
        private DataAttribute<double> m_bslhEffective;

        /// <summary>
        /// Maxima of the part-density pass, held apart so CalculateSloshingPressure can compare
        /// them with the main maxima. Only ClearSloshing resets them, so they carry over between
        /// calls until it runs.
        /// </summary>
        private DataAttribute<double> m_pslhLngMaxPart;
        private DataAttribute<double> m_pslhTMaxPart;
        private DataAttribute<double> m_lslhPart;
        private DataAttribute<double> m_bslhpart;
        /// <summary>
        /// Set to true when a part-density maximum strictly exceeds the compartment-density one and
        /// replaces it; only ClearSloshing sets them back to false.
        /// </summary>
        private Boolean m_isRhoPartL;
        private Boolean m_isRhoPartT;
        /// <summary>
        /// Height passed to the part-density pass as its limit; it is set only when
        /// CalculateSloshingPressure gets a nonzero density.
        /// </summary>
        private DataAttribute<double> m_hPart;
        #endregion;


        #region constructor
        /// <summary>
        /// Every attribute starts at zero and both flags at false, so the first row compared
        /// against a maximum is compared with zero.
        /// </summary>
        public Sloshingpressure()
        {
            m_pslhLngMax = new DataAttribute<double>(0);
            m_pslhTMax = new DataAttribute<double>(0);
            m_lslhEffective = new DataAttribute<double>(0);
            m_bslhEffective = new DataAttribute<double>(0);

            m_pslhLngMaxPart = new DataAttribute<double>(0);
            m_pslhTMaxPart = new DataAttribute<double>(0);
            m_bslhpart = new DataAttribute<double>(0);
            m_lslhPart = new DataAttribute<double>(0);
            PslhLngMax.SetValue(0);
            PslhTMax.SetValue(0);
            LslhEffective.SetValue(0);
            BslhEffective.SetValue(0);

            m_isRhoPartL = false;
            m_isRhoPartT = false;
            m_hPart = new DataAttribute<double>(0);


        }
        #endregion

        #region properties

        /// <summary>
        /// Exposed again as FillingHeight; when density is zero it keeps whatever value it had
        /// before, zero after a clear.
        /// </summary>
        public DataAttribute<double> HPart
        {
            get { return m_hPart; }
            set { m_hPart = value; }
        }

        public Boolean IsRhoPartT
        {
            get { return m_isRhoPartT; }
            set { m_isRhoPartT = value; }
        }

        public Boolean IsRhoPartL
        {
            get { return m_isRhoPartL; }
            set { m_isRhoPartL = value; }
        }
        /// <summary>
        /// Maximum sloshing pressure -longitudinal bulkhead
        /// </summary>
        public DataAttribute<double> PslhLngMax
        {
            get { return m_pslhLngMax; }
            set { m_pslhLngMax = value; }
        }

        /// <summary>
        /// Maximum sloshing pressure -transverse bulkhead
        /// </summary>
        public DataAttribute<double> PslhTMax
        {
            get { return m_pslhTMax; }
            set { m_pslhTMax = value; }
        }

        /// <summary>
        /// Effective breadth or length of access opening related to P slh max
        /// </summary>
        public DataAttribute<double> LslhEffective
        {
            get { return m_lslhEffective; }
            set { m_lslhEffective = value; }
        }

        /// <summary>
        /// Effective breadth or length of access opening related to P slh max
        /// </summary>
        public DataAttribute<double> BslhEffective
        {
            get { return m_bslhEffective; }
            set { m_bslhEffective = value; }
        }
        #endregion

        #region users members

        /// <summary>
        /// This method will calculate Sloshing pressure value from access opening ratio table and update the property of this rule
        /// </summary>      
        public void CalculateSloshingCoefficent(CompartmentInformation compartment, Csrs.DataModel.Entities.SectionModel section)
        {
            // Any exception from the database lookups or the logging is logged and swallowed. Rows
            // processed before the failure keep their new Ltkh and Btkh values, and later rows
            // keep their old ones.
            try
            {
                double lspc = 0;
                IDataQueryAPI m_db = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
                BulkheadFrameTableModel selectedBHD = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel;
                // Maximum tank height for this section and compartment, divided by 1000 so it can
                // be compared with the compartment's FillingLevel.
                lspc = m_db.GetMaximumTankHeight(section.SectionID.Value, compartment.CompartmentID.Value) / 1000;

                // The special breadth rule needs three things: the filling level is no higher than
                // the tank height, a bulkhead frame table exists, and the ship type is Tanker. A
                // null ship type value makes the null-conditional call yield null, which is not
                // equal to Tanker, so the general loop below runs.
                if (compartment.FillingLevel <= lspc && selectedBHD != null
                    && CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value?.ToShipType() == ShipType.Tanker)
                {
                    // Only the two transverse bulkhead frame types with vertical stiffeners take
                    // the doubled breadth; any other frame type falls through to the general loop.
                    if (selectedBHD.BHDFrameType.Value == BHDFrameType.TransverseWithVerticalStiffeners
                        || selectedBHD.BHDFrameType.Value == BHDFrameType.TransverseWithStructuralVerticalStiffeners)
                    {
                        foreach (OpenRatio openratio in compartment.OpenRatio)
                        {
                            openratio.Ltkh.SetValue(m_db.GetCompartmentLength(section.SectionID.Value, compartment.CompartmentID.Value));
                            // Breadth is looked up at the row's filling level rounded to two
                            // decimals and then doubled. For example, a lookup result of 12000
                            // gives Btkh = 2 * 12000 / 1000 = 24, where the general loop would
                            // give 12.
                            openratio.Btkh.SetValue(2 * m_db.GetCompartmentBreadthBasedOnFillingHeight(section.SectionID.Value, compartment.CompartmentID.Value,
                                Math.Round(openratio.FillingLevel.Value, 2)) / 1000);
                            CsrsFrameworkHelper.Log(string.Format("CompartmentName:{0},FillingLevel:{1},LTKH:{2},BTKH:{3}",
                                compartment.CompartmentName, openratio.FillingLevel.Value, openratio.Ltkh.Value, openratio.Btkh.Value),
                                EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);
                            // Ltkh and Btkh must be set before this call, because the effective
                            // length and breadth are derived from them.
                            CalculateSloshingCoefficentFillLevel(openratio, compartment);
                        }
                        // Returning here stops the general loop below from overwriting the doubled
                        // breadths with single ones.
                        return;
                    }
                }

                // General case: the same length lookup is used, but the breadth is not doubled.
                foreach (OpenRatio openratio in compartment.OpenRatio)
                {
                    openratio.Ltkh.SetValue(m_db.GetCompartmentLength(section.SectionID.Value, compartment.CompartmentID.Value));
                    // Filling level 0.456 is rounded to 0.46 before the lookup; a returned 9500
                    // becomes Btkh 9.5.
                    openratio.Btkh.SetValue(m_db.GetCompartmentBreadthBasedOnFillingHeight(section.SectionID.Value, compartment.CompartmentID.Value,
                        Math.Round(openratio.FillingLevel.Value, 2)) / 1000);
                    CsrsFrameworkHelper.Log(string.Format("CompartmentName:{0},FillingLevel:{1},LTKH:{2},BTKH:{3}",
                        compartment.CompartmentName, openratio.FillingLevel.Value, openratio.Ltkh.Value, openratio.Btkh.Value), EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);

                    CalculateSloshingCoefficentFillLevel(openratio, compartment);
                }
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log("Sloshing Pressure - Exception", ex, EnumCategory.EXCEPTION, EnumPriority.HIGH);

            }
        }

        /// <summary>
        /// This method will calculate Sloshing Parameter value from access opening ratio table and update the property of this rule
        /// </summary>      
        public void CalculateSloshingCoefficentFillLevel(OpenRatio openratio, CompartmentInformation compartment)
        {
            // The effective sloshing length and breadth of the filling level, from the wash
            // bulkheads and girders of the compartment and the openings of the level.
            openratio.Lslh.SetValue(SloshingPressureFormula_July2012.EffectiveSloshingLengthFormula(BulkheadType.Transverse, compartment.NoOfTransWashBHD.Value,
                openratio.Alpha_wt.Value, openratio.Alpha_wf.Value, openratio.Ltkh.Value, openratio.Fwf.Value));
            // Bslh also takes the moulded breadth of the principal particulars, which the length
            // formula does not use. Both formulas are given BulkheadType.Transverse whatever
            // bulkhead is being checked.
            openratio.Bslh.SetValue(SloshingPressureFormula_July2012.EffectiveSloshingBreadthFormula(BulkheadType.Transverse, compartment.NoOfLongWashBHD.Value,
                openratio.Alpha_wl.Value, openratio.Alpha_grd.Value, openratio.Btkh.Value, openratio.Fgrd.Value, CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.MouldedBreadth.Value));

            // Reads back the values just stored, so the log shows what later pressure passes will
            // use.
            CsrsFrameworkHelper.Log(string.Format("Lslh:{0},Bslh:{1}", openratio.Lslh.Value, openratio.Bslh.Value),
              EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);
        }

        /// <summary>
        /// This method will calculate Sloshing Parameter value from access opening ratio table and update the property of this rule
        /// </summary>      
        public void CalculateSloshingPressureRhoL(BulkheadType bulkheadtype, CompartmentInformation compartment,
                   EnumLoadingCondition loadCondition, Double hmax)
        {
            Double lslh = 0;
            Double bslh = 0;

            Double pslhMin = 0;
            Double tempPslhlng = 0;
            Double tempPslht = 0;

            // The minimum pressure depends only on whether the tank is cellular, so it is computed
            // once and copied to every row.
            pslhMin = SloshingPressureFormula_July2012.MinimumSloshingPressure(compartment.CellularTank.Value);

            CsrsFrameworkHelper.Log("Sloshing pressure filling level for liquid density", EnumCategory.SCREENOUTPUT,
               EnumPriority.MEDIUM);
            // Each row gets its own pressures, and the class maxima are updated as the loop goes,
            // so one call covers the whole table.
            foreach (OpenRatio openratio in compartment.OpenRatio)
            {
                openratio.PslhMin.SetValue(pslhMin);
                // Absolute filling height of this row: for example, a filling level of 0.5 with
                // hmax 20 gives HFill 10, and Fslh is then derived from 10 and 20.
                openratio.HFill.SetValue(openratio.FillingLevel.Value * hmax);
                openratio.Fslh = SloshingPressureFormula_July2012.FslhFormula(openratio.HFill.Value, hmax);
                // Transverse bulkheads use the row's Lslh and Bslh from
                // CalculateSloshingCoefficentFillLevel. Longitudinal bulkheads use the row's wash
                // values, which are not computed anywhere in this class.
                if (bulkheadtype == BulkheadType.Transverse)
                {

                    lslh = openratio.Lslh.Value;
                    bslh = openratio.Bslh.Value;

                }
                else if (bulkheadtype == BulkheadType.Longitudinal)
                {
                    lslh = openratio.LslhWash.Value;
                    bslh = openratio.BslhWash.Value;
                }
                openratio.LslhEffective.SetValue(lslh);
                openratio.BslhEffective.SetValue(bslh);
                // Longitudinal pressure uses the compartment's own density and the rule length,
                // while the transverse pressure below uses the moulded breadth and the row's Gm.
                tempPslhlng = SloshingPressureFormula_July2012.CalcPslh_lng(compartment.Density.Value,
                                                         lslh,
                                                         openratio.Fslh,
                                                         CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value);

                tempPslht = SloshingPressureFormula_July2012.CalcPslh_t(compartment.Density.Value,
                                                     bslh,
                                                     openratio.Fslh,
                                                     CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.MouldedBreadth.Value,
                                                     openratio.Gm.Value);

                openratio.PslhLng.SetValue(tempPslhlng);
                openratio.PslhT.SetValue(tempPslht);

                CsrsFrameworkHelper.Log(string.Format("Filling Level:{0}, PslhLng:{1}, PslhT:{2}, Lslh:{3}, Bslh:{4}",
                                                  openratio.FillingLevel.Value,
                                                  tempPslhlng,
                                                  tempPslht,
                                                  lslh,
                                                  bslh), EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);

                // The >= means a later row with an equal pressure replaces the effective length.
                // For rows at 5 and 5, LslhEffective comes from the second row, and a zero
                // pressure still sets it while the maximum is zero.
                if (tempPslhlng >= PslhLngMax.Value)
                {
                    PslhLngMax.SetValue(tempPslhlng);
                    LslhEffective.SetValue(lslh);
                }

                if (tempPslht >= PslhTMax.Value)
                {
                    PslhTMax.SetValue(tempPslht);
                    BslhEffective.SetValue(bslh);
                }
            }
        }



        /// <summary>
        /// This method will calculate Sloshing Parameter value from access opening ratio table and update the property of this rule
        /// </summary>      
        public void CalculateSloshingPressureRhoPart(BulkheadType bulkheadtype, CompartmentInformation compartment,
           EnumLoadingCondition loadCondition, Double hpart, Double hmax, Double density)
        {
            // Same steps as CalculateSloshingPressureRhoL, but driven by the given density and
            // capped at hpart. Results go to the rows' Part attributes and the part maxima, so the
            // compartment-density results stay intact.
            Double lslh = 0;
            Double bslh = 0;

            Double pslhMin = 0;
            Double tempPslhlng = 0;
            Double tempPslht = 0;

            pslhMin = SloshingPressureFormula_July2012.MinimumSloshingPressure(compartment.CellularTank.Value);

            CsrsFrameworkHelper.Log("Sloshing pressure filling level for liquid density", EnumCategory.SCREENOUTPUT,
               EnumPriority.MEDIUM);
            foreach (OpenRatio openratio in compartment.OpenRatio)
            {
                openratio.PslhMin.SetValue(pslhMin);
                // This writes the same HFill as the compartment-density pass, because both use
                // FillingLevel times hmax.
                openratio.HFill.SetValue(openratio.FillingLevel.Value * hmax);
                // The return ends the whole loop, not just this row. Rows after the first one
                // above hpart are skipped even if they are lower, and that row keeps the PslhMin
                // and HFill just written.
                if (openratio.HFill.Value > hpart)
                {
                    return;
                }

                // Height ratio is taken against hpart instead of hmax. For example, HFill 6 with
                // hpart 8 is used where the compartment-density pass uses 6 against hmax.
                openratio.FslhPart = SloshingPressureFormula_July2012.FslhFormula(openratio.HFill.Value, hpart);
                if (bulkheadtype == BulkheadType.Transverse)
                {

                    lslh = openratio.Lslh.Value;
                    bslh = openratio.Bslh.Value;

                }
                else if (bulkheadtype == BulkheadType.Longitudinal)
                {
                    lslh = openratio.LslhWash.Value;
                    bslh = openratio.BslhWash.Value;
                }
                openratio.LslhEffective.SetValue(lslh);
                openratio.BslhEffective.SetValue(bslh);
                tempPslhlng = SloshingPressureFormula_July2012.CalcPslh_lng(density,
                                        lslh,
                                        openratio.FslhPart,
                                        CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.RuleLength.Value);

                tempPslht = SloshingPressureFormula_July2012.CalcPslh_t(density,
                                        bslh,
                                        openratio.FslhPart,
                                        CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.MouldedBreadth.Value,
                                                     openratio.Gm.Value);

                openratio.PslhLngPart.SetValue(tempPslhlng);
                openratio.PslhTPart.SetValue(tempPslht);

                CsrsFrameworkHelper.Log(string.Format("Filling Level:{0}, PslhLng:{1}, PslhT:{2}, Lslh{3}, Bslh{4}",
                                                  openratio.FillingLevel.Value,
                                                  tempPslhlng,
                                                  tempPslht,
                                                  lslh,
                                                  bslh), EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);

                // A strict > is used here, unlike the >= in the compartment-density pass, so with
                // equal pressures the earlier row's length is kept.
                if (tempPslhlng > m_pslhLngMaxPart.Value)
                {
                    m_pslhLngMaxPart.SetValue(tempPslhlng);
                    m_lslhPart.SetValue(lslh);
                }

                if (tempPslht > m_pslhTMaxPart.Value)
                {
                    m_pslhTMaxPart.SetValue(tempPslht);
                    m_bslhpart.SetValue(bslh);
                }
            }

        }

        /// <summary>
        /// This method will calculate Sloshing Parameter value from access opening ratio table and update the property of this rule
        /// </summary>      
        public void CalculateSloshingPressure(BulkheadType bulkheadtype, CompartmentInformation compartment,
            EnumLoadingCondition loadCondition, Double hmax, Double density)
        {
            // A density of zero means only the compartment's own density is used, and the
            // part-density fields are left unchanged.
            if (density == 0)
            {
                CalculateSloshingPressureRhoL(bulkheadtype, compartment, loadCondition, hmax);
            }
            else
            {
                // hPart is derived from hmax and the ratio of the given density to the compartment
                // density, and it caps the part-density pass.
                m_hPart.SetValue(SloshingPressureFormula_July2012.HPartCalculation(hmax, density, compartment.Density.Value));

                // The compartment-density pass must run first: the part-density maxima are merged
                // against the maxima it leaves.
                CalculateSloshingPressureRhoL(bulkheadtype, compartment, loadCondition, hmax);
                CalculateSloshingPressureRhoPart(bulkheadtype, compartment, loadCondition, m_hPart.Value, hmax, density);


                // Part results win only when strictly larger. For example, PslhLngMax 30 from the
                // first pass and part maximum 35 give PslhLngMax 35, the part length, and
                // IsRhoPartL true; with 30 against 30 the first-pass values stay.
                if (m_pslhLngMaxPart.Value > PslhLngMax.Value)
                {
                    PslhLngMax.SetValue(m_pslhLngMaxPart.Value);
                    LslhEffective.SetValue(m_lslhPart.Value);
                    m_isRhoPartL = true;
                }

                if (m_pslhTMaxPart.Value > PslhTMax.Value)
                {
                    PslhTMax.SetValue(m_pslhTMaxPart.Value);
                    BslhEffective.SetValue(m_bslhpart.Value);
                    m_isRhoPartT = true;
                }

            }

            // Logged in both branches, after any merge, so it shows the values callers will read.
            CsrsFrameworkHelper.Log(string.Format("\r\nFinal sloshing result for a particular compartment " +
       "\r\n PslhLngmax:{0}, PslhTmax:{1}, LslhEffective:{2}, BslhEffective:{3}", PslhLngMax.Value,
       PslhTMax.Value, LslhEffective.Value, BslhEffective.Value), EnumCategory.SCREENOUTPUT,
       EnumPriority.MEDIUM);
        }


        /// <summary>
        /// Same value that CalculateSloshingPressureRhoL copies into each row's PslhMin.
        /// </summary>
        public double CalculateMinimumpressure(CompartmentInformation compartment)
        {
            return SloshingPressureFormula_July2012.MinimumSloshingPressure(compartment.CellularTank.Value);
        }

        /// <summary>
        /// This Method will clear the Instance of this rule 
        /// </summary>     
        public void ClearSloshing()
        {
            // Also clears the part maxima, hPart and both flags, which CalculateSloshingPressure
            // never resets itself. Skipping this between compartments would let one compartment's
            // maxima carry into the next.
            m_pslhLngMax.SetValue(0);
            m_pslhTMax.SetValue(0);
            m_lslhEffective.SetValue(0);
            m_bslhEffective.SetValue(0);

            m_pslhLngMaxPart.SetValue(0);
            m_pslhTMaxPart.SetValue(0);
            m_bslhpart.SetValue(0);
            m_lslhPart.SetValue(0);
            PslhLngMax.SetValue(0);
            PslhTMax.SetValue(0);
            BslhEffective.SetValue(0);
            LslhEffective.SetValue(0);
            m_hPart.SetValue(0);
            m_isRhoPartL = false;
            m_isRhoPartT = false;
        }

        /// <summary>
        /// This method will calculate the Max. sloshing pressure at coordinate 
        /// </summary>
        public Double CalculateEffectiveSloshingPressure(ContentType contenttype, StrakeTypes straketype,
            Double x1, Double x2, Double x3, Double y1, Double y2, Double y3, Double lslh, Double bslh,
           Double pslhlng, Double pslhmin, Double pslht, Double x_lcp, Double y_lcp)
        {
            // Pure pass-through: no class state is read or written, so the caller supplies the
            // pressures and lengths, typically the maxima computed above.
            double return_value = 0;

            return_value = SloshingPressureFormula_July2012.CalculateEffectiveSloshing(contenttype, straketype, x1, x2, x3,
                y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);

            return return_value;
        }
        #endregion

        #region Names the stiffener local scantling calls
        /// <summary>
        /// Alternate names for the members above, each forwarding directly with no extra logic.
        /// </summary>
        public void Reset() => ClearSloshing();
        public double minimumSloshingPressure(CompartmentInformation compartment) => CalculateMinimumpressure(compartment);
        public void GetSloshingPressureCoefficientFromLookUpTable(BulkheadType bulkheadtype, CompartmentInformation compartment, EnumLoadingCondition loadCondition, double hmax, double density) => CalculateSloshingPressure(bulkheadtype, compartment, loadCondition, hmax, density);
        /// <summary>
        /// Despite its name, this returns the effective sloshing pressure from
        /// CalculateEffectiveSloshingPressure with the same arguments.
        /// </summary>
        public double CalculateSectionModulus_sloshing(ContentType contenttype, StrakeTypes straketype, double x1, double x2, double x3, double y1, double y2, double y3, double lslh, double bslh, double pslhlng, double pslhmin, double pslht, double x_lcp, double y_lcp) =>
            CalculateEffectiveSloshingPressure(contenttype, straketype, x1, x2, x3, y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);
        public DataAttribute<double> PshLgnMax => PslhLngMax;
        public DataAttribute<double> PshTmax => PslhTMax;
        public DataAttribute<double> EffectiveSloshingLength => LslhEffective;
        public DataAttribute<double> EffectiveSloshingBreadth => BslhEffective;
        /// <summary>
        /// Returns the same attribute object as HPart, the part-density height limit.
        /// </summary>
        public DataAttribute<double> FillingHeight => HPart;
        #endregion
    }
}
