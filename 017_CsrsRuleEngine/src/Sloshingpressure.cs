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
    /// <summary>
    /// Accumulates governing sloshing pressures across filling levels; maxima only grow, so
    /// ClearSloshing must be called before evaluating another compartment or bulkhead, or the
    /// previous results carry over.
    /// </summary>
    public class Sloshingpressure
    {
        #region private variable
        private DataAttribute<double> m_pslhLngMax;
        private DataAttribute<double> m_pslhTMax;
        private DataAttribute<double> m_lslhEffective;
        private DataAttribute<double> m_bslhEffective;

        private DataAttribute<double> m_pslhLngMaxPart;
        private DataAttribute<double> m_pslhTMaxPart;
        private DataAttribute<double> m_lslhPart;
        private DataAttribute<double> m_bslhpart;
        private Boolean m_isRhoPartL;
        private Boolean m_isRhoPartT;
        private DataAttribute<double> m_hPart;
        #endregion;


        #region constructor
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
            try
            {
                double lspc = 0;
                IDataQueryAPI m_db = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
                BulkheadFrameTableModel selectedBHD = MsrRulesConfigurationManager.Current.CorBhdCollection();
                // The unity length is divided by 1000, matching the breadth conversion below, so
                // it is compared with FillingLevel in the same units.
                lspc = m_db.GetUnityLength(section.ID.Value) / 1000;

                // The doubled breadth path applies only to tankers with a transverse bulkhead
                // frame at a filling level not above lspc; every other case, including a missing
                // bulkhead selection, falls through to the plain loop below.
                if (compartment.FillingLevel <= lspc && selectedBHD != null
                    && MsrRulesConfigurationManager.Current.ShipType() == ShipType.Tanker)
                {
                    if (selectedBHD.frameType == BHDFrameType.TransverseWithVerticalStiffeners
                        || selectedBHD.frameType == BHDFrameType.TransverseWithStructuralVerticalStiffeners)
                    {
                        foreach (OpenRatio openratio in compartment.OpenRatio)
                        {
                            openratio.LTnk.SetValue(m_db.AcquireAccessOpenLength(section.ID.Value, compartment.ID.Value));
                            // The breadth is doubled here; for example a queried 3000 gives BTnk =
                            // 2 * 3000 / 1000 = 6.
                            openratio.BTnk.SetValue(2 * m_db.AcquireAccessOpenBreadth(section.ID.Value, compartment.ID.Value,
                                Math.Round(openratio.FillingLevel.Value, 2)) / 1000);
                            CCELogger.LogMessage(string.Format("CompartmentName:{0},FillingLevel:{1},LTKH:{2},BTKH:{3}",
                                compartment.CompartmentName, openratio.FillingLevel.Value, openratio.LTnk.Value, openratio.BTnk.Value),
                                EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);
                            CalculateSloshingCoefficentFillLevel(openratio, compartment);
                        }
                        // Returning skips the plain loop so each OpenRatio is filled only once.
                        return;
                    }
                }

                foreach (OpenRatio openratio in compartment.OpenRatio)
                {
                    openratio.LTnk.SetValue(m_db.AcquireAccessOpenLength(section.ID.Value, compartment.ID.Value));
                    openratio.BTnk.SetValue(m_db.AcquireAccessOpenBreadth(section.ID.Value, compartment.ID.Value,
                        Math.Round(openratio.FillingLevel.Value, 2)) / 1000);
                    CCELogger.LogMessage(string.Format("CompartmentName:{0},FillingLevel:{1},LTKH:{2},BTKH:{3}",
                        compartment.CompartmentName, openratio.FillingLevel.Value, openratio.LTnk.Value, openratio.BTnk.Value), EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);

                    CalculateSloshingCoefficentFillLevel(openratio, compartment);
                }
            }
            catch (Exception ex)
            {
                CCELogger.LogMessage("Sloshing Pressure - Exception", ex, EnumCategory.EXCEPTION, EnumPriority.HIGH);

            }
        }

        /// <summary>
        /// This method will calculate Sloshing Parameter value from access opening ratio table and update the property of this rule
        /// </summary>      
        public void CalculateSloshingCoefficentFillLevel(OpenRatio openratio, CompartmentInformation compartment)
        {
            // A zero tank dimension zeroes the matching offset, so CalculateLcp and the sloshing
            // length and breadth see no offset along that axis.
            double x1 = compartment.LTnk.Value == 0 ? 0 : openratio.X1.Value;
            double x2 = compartment.XTnk.Value == 0 ? 0 : openratio.X2.Value;
            double y1 = compartment.BTnk.Value == 0 ? 0 : openratio.Y1.Value;
            double y2 = compartment.YTnk.Value == 0 ? 0 : openratio.Y2.Value;

            openratio.XLcp.SetValue(Calculation.CalculateLcp(compartment.XTnk.Value, compartment.LTnk.Value));
            openratio.YLcp.SetValue(Calculation.CalculateLcp(compartment.YTnk.Value, compartment.BTnk.Value));


            // Lslh and Bslh are always computed as for a transverse bulkhead; the longitudinal
            // values are read from separate LslhLongitudinal and BslhLongitudinal fields.
            openratio.Lslh.SetValue(Calculation.CalculateLslh(BulkheadType.Transverse, compartment.LTnk.Value, x1, x2,
                openratio.LTnk.Value, openratio.XLcp.Value));


            openratio.Bslh.SetValue(Calculation.CalculateBslh(BulkheadType.Transverse, compartment.BTnk.Value, y1, y2,
                openratio.BTnk.Value, openratio.YLcp.Value, ShipParameters.Current.Breadth.Value));

            CCELogger.LogMessage(string.Format("Lslh:{0},Bslh:{1}", openratio.Lslh.Value, openratio.Bslh.Value),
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

            pslhMin = Calculation.CalculatePslhMin(loadCondition,
                                               MsrRulesConfigurationManager.Current.ShipType(),
                                               ShipParameters.Current.Breadth.Value);

            CCELogger.LogMessage("Sloshing pressure filling level for liquid density", EnumCategory.SCREENOUTPUT,
               EnumPriority.MEDIUM);
            foreach (OpenRatio openratio in compartment.OpenRatio)
            {
                openratio.PslhMin.SetValue(pslhMin);
                // Hslh is the filling level fraction scaled by hmax; for example 0.7 with hmax 20
                // gives 14.
                openratio.Hslh.SetValue(openratio.FillingLevel.Value * hmax);
                openratio.Fslh = Calculation.CalculateHslhFillingLevel(openratio.Hslh.Value, hmax);
                if (bulkheadtype == BulkheadType.Transverse)
                {

                    lslh = openratio.Lslh.Value;
                    bslh = openratio.Bslh.Value;

                }
                else if (bulkheadtype == BulkheadType.Longitudinal)
                {
                    lslh = openratio.LslhLongitudinal.Value;
                    bslh = openratio.BslhLongitudinal.Value;
                }
                openratio.LslhEffective.SetValue(lslh);
                openratio.BslhEffective.SetValue(bslh);
                tempPslhlng = Calculation.CalculatePslhLng(compartment.Density.Value,
                                                         lslh,
                                                         openratio.Fslh,
                                                         ShipParameters.Current.Length.Value);

                tempPslht = Calculation.CalculatePslhT(compartment.Density.Value,
                                                     bslh,
                                                     openratio.Fslh,
                                                     ShipParameters.Current.Breadth.Value,
                                                     pslhMin);

                // Per-level pressures are stored on each OpenRatio, while only the maxima over all
                // levels go into this instance's properties.
                openratio.PslhMax.SetValue(tempPslhlng);
                openratio.PslhTMax.SetValue(tempPslht);

                CCELogger.LogMessage(string.Format("Filling Level:{0}, PslhLng:{1}, PslhT:{2}, Lslh:{3}, Bslh:{4}",
                                                  openratio.FillingLevel.Value,
                                                  tempPslhlng,
                                                  tempPslht,
                                                  lslh,
                                                  bslh), EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);

                // Greater-or-equal lets a later filling level with an equal pressure replace the
                // effective length, so on ties the last level in OpenRatio wins.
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
            Double lslh = 0;
            Double bslh = 0;

            Double pslhMin = 0;
            Double tempPslhlng = 0;
            Double tempPslht = 0;

            pslhMin = Calculation.CalculatePslhMin(loadCondition,
                                               MsrRulesConfigurationManager.Current.ShipType(),
                                               ShipParameters.Current.Breadth.Value);

            CCELogger.LogMessage("Sloshing pressure filling level for liquid density", EnumCategory.SCREENOUTPUT,
               EnumPriority.MEDIUM);
            foreach (OpenRatio openratio in compartment.OpenRatio)
            {
                openratio.PslhMin.SetValue(pslhMin);
                openratio.Hslh.SetValue(openratio.FillingLevel.Value * hmax);
                if (openratio.Hslh.Value > hpart)
                {
                    // The first filling level whose sloshing height exceeds hpart ends the whole
                    // pass, so later levels are skipped and keep their earlier part-density
                    // values; this relies on OpenRatio being ordered by rising filling level.
                    return;
                }

                // The part-density filling factor is taken against hpart instead of hmax.
                openratio.FslhPart = Calculation.CalculateHslhFillingLevel(openratio.Hslh.Value, hpart);
                if (bulkheadtype == BulkheadType.Transverse)
                {

                    lslh = openratio.Lslh.Value;
                    bslh = openratio.Bslh.Value;

                }
                else if (bulkheadtype == BulkheadType.Longitudinal)
                {
                    lslh = openratio.LslhLongitudinal.Value;
                    bslh = openratio.BslhLongitudinal.Value;
                }
                openratio.LslhEffective.SetValue(lslh);
                openratio.BslhEffective.SetValue(bslh);
                tempPslhlng = Calculation.CalculatePslhLng(density,
                                        lslh,
                                        openratio.FslhPart,
                                        ShipParameters.Current.Length.Value);

                tempPslht = Calculation.CalculatePslhT(density,
                                        bslh,
                                        openratio.FslhPart,
                                        ShipParameters.Current.Breadth.Value,
                                        pslhMin);

                openratio.PslhMaxPart.SetValue(tempPslhlng);
                openratio.PslhTMaxPart.SetValue(tempPslht);

                CCELogger.LogMessage(string.Format("Filling Level:{0}, PslhLng:{1}, PslhT:{2}, Lslh{3}, Bslh{4}",
                                                  openratio.FillingLevel.Value,
                                                  tempPslhlng,
                                                  tempPslht,
                                                  lslh,
                                                  bslh), EnumCategory.SCREENOUTPUT, EnumPriority.MEDIUM);

                // Unlike the liquid-density pass, ties here keep the first filling level that
                // reached the maximum.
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
            // A density of zero means no partial-filling density is given, so only the compartment
            // liquid density is evaluated and the IsRhoPart flags are left untouched.
            if (density == 0)
            {
                CalculateSloshingPressureRhoL(bulkheadtype, compartment, loadCondition, hmax);
            }
            else
            {
                // HPart is derived from hmax and the ratio of the given density to the compartment
                // density, and it bounds the part-density pass below.
                m_hPart.SetValue(Calculation.CalculateHmaxPart(hmax, density, compartment.Density.Value));

                // The liquid-density pass runs first so its maxima exist before the part-density
                // maxima are compared against them.
                CalculateSloshingPressureRhoL(bulkheadtype, compartment, loadCondition, hmax);
                CalculateSloshingPressureRhoPart(bulkheadtype, compartment, loadCondition, m_hPart.Value, hmax, density);


                // Strict greater-than means the liquid-density result is kept on a tie, and the
                // IsRhoPart flags are set only when the part density strictly governs.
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

            CCELogger.LogMessage(string.Format("\r\nFinal sloshing result for a particular compartment " +
       "\r\n PslhLngmax:{0}, PslhTmax:{1}, LslhEffective:{2}, BslhEffective:{3}", PslhLngMax.Value,
       PslhTMax.Value, LslhEffective.Value, BslhEffective.Value), EnumCategory.SCREENOUTPUT,
       EnumPriority.MEDIUM);
        }


        /// <summary>
        /// Returns the minimum pressure derived from the compartment's maximum secondary stress; it
        /// does not depend on any sloshing state held here.
        /// </summary>
        public double CalculateMinimumpressure(CompartmentInformation compartment)
        {
            return Calculation.CalculateMinimumPressure
                      (compartment.MaximumSecondaryStress);
        }

        /// <summary>
        /// This Method will clear the Instance of this rule 
        /// </summary>     
        public void ClearSloshing()
        {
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
        }

        /// <summary>
        /// This method will calculate the Max. sloshing pressure at coordinate 
        /// </summary>
        public Double CalculateEffectiveSloshingPressure(ContentType contenttype, StrakeTypes straketype,
            Double x1, Double x2, Double x3, Double y1, Double y2, Double y3, Double lslh, Double bslh,
           Double pslhlng, Double pslhmin, Double pslht, Double x_lcp, Double y_lcp)
        {
            double return_value = 0;

            return_value = Calculation.CalculateEffectiveSloshingPressure(contenttype, straketype, x1, x2, x3,
                y1, y2, y3, lslh, bslh, pslhlng, pslhmin, pslht, x_lcp, y_lcp);

            return return_value;
        }
        #endregion
    }
}
