/*
 * Works out the static dry bulk cargo pressure pbs at a stiffener's load point in a hold.
 * StaticDryBulkCargoPressure_pbs chooses a path from the load set's index. Index 0 reads the
 * hold's rule definition. Any other index first calls DryBulkCargoPressureForAdditionInfo, which
 * writes relative density, angle of repose, hc, Zc and Kc into loadSet.Values. Both paths then
 * pass RBC, Kc, Zc and the load point's Z to the same support service, so loadSet.Values is the
 * shared state the pressure is read from. With IntermediateCalc on, the inputs are also attached
 * as report attributes.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;
using Csrs.StiffenerLibrary;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        #region Protected Methods
        /// <summary>
        /// Fills the load set's cargo values (relative density RBC, angle of repose, hc, Zc, Kc)
        /// for one load set of a hold; the pbs calculation reads them back from loadSet. Any
        /// exception is logged and passed on to the caller, since the load set may keep values
        /// set before the failure.
        /// </summary>
        protected void DryBulkCargoPressureForAdditionInfo(IntermediatePressure intermediatePressure, CompartmentInformation compartment, LoadSet loadSet)
        {
            // These start at zero so the closing debug log prints 0 for any distance the chosen
            // path never sets.
            double dblAlpha = 0.0;
            double dblBh = 0.0;
            double dblBc = 0.0;
            double dblBib = 0.0;
            double dblHhpl = 0.0;
            double dblLoadFactor = 0.0;
            double dblInnerBottomHeight = 0.0;

            try
            {
                CHRuleDefine rule;
                AdditionalHold additionalHold;
                EnumLoadingCondition eLoadingCondition = EnumLoadingCondition.ALL_FULL;
                CHLoadCondition chLoadCondition = null;

                dblInnerBottomHeight = GetHoldInformation(intermediatePressure.Compartment.Stiffener).InnerBottomHeight.Val;
                // Angles above 90 degrees are reduced by 90, so 120 degrees becomes 30 before Kc
                // is computed.
                dblAlpha = U_Math.ConvertFromRadianToDegree(intermediatePressure.Angle);
                if (dblAlpha > 90.0)
                {
                    dblAlpha -= 90.0;
                }
                additionalHold = GetAdditionalHoldInfo(intermediatePressure.Compartment.Stiffener);
                // With no load-change entries, no cargo value is written and the load set keeps
                // its earlier values; only the debug log runs.
                if (additionalHold != null && additionalHold.CHLoadChanes != null && additionalHold.CHLoadChanes.Count > 0)
                {
                    // Load set indices are 1-based here, so load set 1 reads entry 0. An index
                    // past the list's end throws, and that exception is logged and rethrown.
                    // StaticDryBulkCargoPressure_pbs never sends index 0 here.
                    chLoadCondition = additionalHold.CHLoadChanes[loadSet.LoadSetIndex - 1];
                    eLoadingCondition = loadSet.LoadCondition.Value;
                    loadSet.Values.RBC.Val = chLoadCondition.RelativeDensity.Val;
                    // A relative density of 0 skips everything below, leaving Kc, Zc and hc as
                    // they were, so the pbs calculation sees RBC = 0.
                    if (loadSet.Values.RBC.Val != 0.0)
                    {
                        dblLoadFactor = chLoadCondition.LoadFactor.Val;
                        //Table E
                        if (sm_angleOfReposeDecTable.ContainsKey(chLoadCondition.BulkCargo.CargoName))
                        {
                            // A cargo name missing from the table leaves the previous angle of
                            // repose in place.
                            loadSet.Values.AngleOfRepose.Val = sm_angleOfReposeDecTable[chLoadCondition.BulkCargo.CargoName];
                        }
                        // For these two conditions only Bh is filled. Bc, Bib and Hhpl stay 0, and
                        // DryBulkCargoPressureCalculation is not called, so hc stays whatever the
                        // load set already holds.
                        if (eLoadingCondition == EnumLoadingCondition.ALL_FULL || eLoadingCondition == EnumLoadingCondition.HIGH_DENSITY_CARGO)
                        {
                            GetBh_BIb(loadSet, out dblBh);
                        }
                        if (eLoadingCondition == EnumLoadingCondition.HALF_LOAD || eLoadingCondition == EnumLoadingCondition.ANY_ONE_TANK)
                        {
                            // If no rule is found, all four distances stay 0 but the cargo
                            // calculation still runs with them.
                            rule = (CHRuleDefine)m_nonRuleMgr.AdditionalHoldManager.GetAdditionalHoldInfo(intermediatePressure.Compartment.Stiffener, true);
                            loadSet.Values.HeightOfBulkCargUppe.Val = GetUpperCargoHeight(intermediatePressure.Compartment.Stiffener);
                            if (rule != null)
                            {
                                dblHhpl = rule.Dhhpl.Val;
                                dblBh = rule.DBb.Val;
                                dblBc = rule.DBc.Val;
                                dblBib = rule.DBib.Val;
                                if (!string.IsNullOrEmpty(rule.Note))
                                {
                                    // A non-empty note replaces the rule's Bh, Bib and Bc with
                                    // values from GetDistances; Hhpl keeps the rule value.
                                    GetDistances(intermediatePressure.Compartment.Stiffener, eLoadingCondition, out dblBh, out dblBib, out dblBc);
                                }
                            }
                            // This sets hc (HeightOfBulkCargLoad) for the load set, which the Zc
                            // step below reads.
                            DryBulkCargoPressureCalculation(dblLoadFactor, dblBh, dblBc, dblBib, dblHhpl, intermediatePressure.StiffenerLocation.Y.Val, loadSet);
                        }

                        // Zc comes from the inner bottom height and hc, so it relies on hc having
                        // been set by this or an earlier call.
                        loadSet.Values.Zc.Val = GetCargoSurfaceHeight(dblInnerBottomHeight, loadSet.Values.HeightOfBulkCargLoad.Val);
                        if (Composite.IntermediateCalc)
                        {
                            loadSet.Values.Zc._attribute(GetHoldInformation(intermediatePressure.Compartment.Stiffener).InnerBottomHeight, "", "");
                            loadSet.Values.Zc._attribute(loadSet.Values.HeightOfBulkCargLoad, "", "");
                        }

                        if (intermediatePressure.Stiffener.StrakeType == StrakeTypes.StrakeType_VerticalWBColumn || intermediatePressure.Stiffener.StrakeType == StrakeTypes.StrakeType_BottomGirderSide)
                        {
                            // Vertical water ballast columns and bottom girder sides get Kc = 0,
                            // so their pbs from the support service uses a zero coefficient.
                            loadSet.Values.Kc.Val = 0.0;
                        }
                        else
                        {
                            loadSet.Values.Kc.Val = CalculateKc(dblAlpha, loadSet.Values.AngleOfRepose.Val);
                            if (Composite.IntermediateCalc)
                            {
                                DataAttribute<double> alphaAttribute = new DataAttribute<double>(dblAlpha, "Angle between panel considered and the horizontal plane, alpha", "deg");
                                loadSet.Values.Kc._attribute(loadSet.Values.AngleOfRepose, "1-4-6/Symbols", "");
                                loadSet.Values.Kc._attribute(alphaAttribute, "1-4-6/Symbols", "");
                            }
                        }
                    }
                }
                LoggingService.Instance.Log(string.Format("\r\n Alpha : {0}, Bh : {1}, BIb : {2}, Hhpl : {3} \r\n", dblAlpha, dblBh, dblBib, dblHhpl), EnumCategory.Debug, EnumPriority.Low);
            }
            catch (Exception exception)
            {
                LoggingService.Instance.Log("Dry bulk cargo pressure for additional hold calculation error", exception, EnumCategory.Error, EnumPriority.High);
                // The bare throw keeps the original stack trace after the error is logged.
                throw;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns pbs for one load set, never negative, and 0 when nothing could be computed. It
        /// first makes sure RBC, Kc and Zc are filled, then hands them to the support service.
        /// </summary>
        public double StaticDryBulkCargoPressure_pbs(IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment)
        {
            double head_bulk = 0.0;

            try
            {
                if (loadSet.LoadSetIndex == 0)
                {
                    // Load set 0 takes its values from the hold rule definition instead of the
                    // load-change list.
                    CHRuleDefine rule = (CHRuleDefine)m_nonRuleMgr.AdditionalHoldManager.GetAdditionalHoldInfo(intermediatePressure.Compartment.Stiffener, true);
                    // Without a rule definition, head_bulk stays 0.
                    if (rule != null)
                    {
                        GetBh_BIb(rule, intermediatePressure, loadSet, compartment);
                        head_bulk = PbsDryBulkCargoPressureCalculationSupportService(loadSet.Values.RBC.Val, loadSet.Values.Kc.Val, loadSet.Values.Zc.Val, intermediatePressure.StiffenerLocation.Z.Val);
                    }
                }
                else
                {
                    DryBulkCargoPressureForAdditionInfo(intermediatePressure, compartment, loadSet);
                    head_bulk = PbsDryBulkCargoPressureCalculationSupportService(loadSet.Values.RBC.Val, loadSet.Values.Kc.Val, loadSet.Values.Zc.Val, intermediatePressure.StiffenerLocation.Z.Val);
                }

                //hc:Height of bulk cargo from the inner bottom to the upper surface of bulk cargo
                LoggingService.Instance.Log(string.Format("\r\nHeight of bulk cargo from the inner bottom to the upper surface of bulk cargo,hc: x:{0}", loadSet.Values.HeightOfBulkCargLoad.Val), EnumCategory.Debug, EnumPriority.Low);

                // Any negative value from the support service becomes 0.
                head_bulk = Math.Max(head_bulk, 0.0);
                if (Composite.IntermediateCalc)
                {
                    // These attributes record what the pressure was built from. They are only
                    // added when intermediate output is enabled and do not change the result.
                    loadSet.PressureAttribute._attribute(loadSet.Values.RBC, "1-4-6/2.3.3", "");
                    loadSet.PressureAttribute._attribute(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                    loadSet.PressureAttribute._attribute(loadSet.Values.Kc, "1-4-6/Symbols", "");
                    loadSet.PressureAttribute._attribute(loadSet.Values.Zc, "1-4-6/Symbols", "");
                    loadSet.PressureAttribute._attribute(new DataAttribute<double>(intermediatePressure.StiffenerLocation.Z.Val, " Z co-ordinate of the load  point , z", "m"), "1-4-6/Symbols", "");
                }
            }
            catch (Exception exception)
            {
                // Unlike the fill method, errors here are logged and not rethrown. The caller gets
                // head_bulk as it stood, which is 0 if the failure came before the support service
                // returned.
                LoggingService.Instance.Log("Pbs calculation error", exception, EnumCategory.Error, EnumPriority.High);
            }

            return head_bulk;
        }
        #endregion
    }
}
