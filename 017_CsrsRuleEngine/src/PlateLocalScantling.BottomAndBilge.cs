/*
 * Computes bottom slamming thickness for plate panels, registers a shared per-strake-type table of
 * special-requirement calculators, writes bilge thickness into strake results, and runs the
 * per-EPP local scantling calculation. BottomSlammingThickness loops over the given compartments
 * and picks full and ballast draughts for each. It compares them with a fraction of the rule
 * length, then passes the pressure from tSBCalc to tSBPcalc to get a thickness.
 * Bilge_EppThickness_Bottom_SideShell decides whether the bottom and side shell sides of the bilge
 * apply, and calls Bilge_Save_EPPResult, which overwrites the required thickness of one EPP
 * intermediate in the matching strake result. Calculate runs pressure setup, steel item setup and
 * net/gross thickness in that order.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;

using static Csrs.Common.CsrsLogger;

using EnumCategory = Csrs.Common.CommonEntities.Enumeration.EnumCategory;
using EnumPriority = Csrs.Common.CommonEntities.Enumeration.EnumPriority;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Used to identify and calculate epp scantling using the simple rule based approach.
    /// </summary>
    public partial class PlateLocalScantling : LocalScantling
    {
        /// <summary>
        /// Returns the bottom slamming net thickness, taken over all qualifying compartments, with
        /// its intermediates; the same value is also copied into tSbt_1.
        /// </summary>
        public DataAttribute<double> BottomSlammingThickness(
            double x,
            List<int> compartmentId,
            double b,
            double reh,
            StrakeTypes strakeType,
            int sectionId,
            double lepp,
            double lcpz
            )
        {
            Debug(
                $"\r\n\r\nBottomSlamming Thickness Calculation started" +
                $"\r\nStrakeType:{strakeType}"
                );
            // Running maximum of slamming pressure across compartments, so a later compartment can
            // only raise the thickness.
            double presYWc = 0;
            double dbfp_ef = 0;
            double dbfp_ft = 0;

            // Replaced through the out parameter of CalculatePressure; only its intermediates are
            // used.
            DataAttribute<double> tsc = new DataAttribute<double>(0.0);
            // Stays at 0.0 when no compartment qualifies: all compartments are non-ballast, info
            // or draught is null, or both draughts are above the threshold.
            var tSBDS = BaseRuleSetFactory.DefaultInstance.CreateDataAttr(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");


            DraughtModel draught = ProjectRepository.GetDraught();
            CompartmentInformation compInfo = new CompartmentInformation();
            foreach (int compid in compartmentId)
            {
                compInfo = ProjectRepository.GetCompartmentInfo(compid);

                // A compartment with no information, or a missing draught model, is skipped
                // without error.
                if ((compInfo != null) && (draught != null))
                {
                    // Only content types B and E are checked for slamming; other compartments
                    // contribute nothing.
                    if (compInfo.Compartment.ContentType == ContentType.B ||
                        compInfo.Compartment.ContentType == ContentType.E)
                    {
                        dbfp_ef = draught.FullDraught.Value;
                        dbfp_ft = draught.BallastDraught.Value;
                        Debug(
                            $"\r\nOptimization for Slamming :{Csrs.Common.InMemoryMode.IsEnabled(draught.OptimiseSlamming)}"
                            );

                        // With slamming optimisation on, the first situation load whose IFlag
                        // equals the compartment Flag replaces both default draughts; with no
                        // match the full and ballast draughts stay.
                        if (Csrs.Common.InMemoryMode.IsEnabled(draught.OptimiseSlamming) && draught.SitLoad?.Count > 0)
                        {
                            SlammingLoad sl = draught.SitLoad.FirstOrDefault(s => s.IFlag == compInfo.Flag);
                            if (sl != null)
                            {
                                dbfp_ef = sl.TbfpSlammingEt.Value;
                                dbfp_ft = sl.TbfpSlammingFt.Value;
                            }
                        }

                        Debug(
                            $"\r\nSlammingLoad Tbfp_et:{dbfp_ef}," +
                            $"\r\nSlammingLoad Tbfp_ft:{dbfp_ft}"
                            );

                        #region bottom slamming 

                        // Calculation is needed if either draught is below 4.5% of rule length;
                        // for example with m_ruleLength 200 the threshold is 9, so a ballast
                        // draught of 6 triggers it even when the full draught is 12.
                        bool IsReqCalc = dbfp_ef < 0.045 * m_ruleLength || dbfp_ft < 0.045 * m_ruleLength;
                        // Runs for every ballast or empty compartment, even when the threshold
                        // test fails.
                        initialisePressureCalc(b, lepp);
                        if (IsReqCalc)
                        {
                            // Ballast draught is passed before full draught, matching the
                            // parameter order of CalculatePressure.
                            double dbp = tSBCalc.CalculatePressure(x, compInfo, dbfp_ft, dbfp_ef, strakeType, sectionId, lcpz, out tsc);
                            // Intermediates are attached only once, for the first compartment that
                            // gets here with intermediate output enabled, so later compartments do
                            // not duplicate them.
                            if (Composite.IntermediateCalc && tSBDS.GetIntermediates() == null)
                            {
                                if (tsc.GetIntermediates() != null)
                                {
                                    tSBDS.SetIntermediates(tsc.GetIntermediates());
                                }
                                // Fixed coefficients Cd 1.3 and Ca 1.0 are recorded with their
                                // rule reference for reporting.
                                tSBDS.AddIntermediate(BaseRuleSetFactory.DefaultInstance.CreateDataAttr(
                                    1.3, "Plate capacity correction coefficient,Cd", "-")
                                , "1-10-1/3.2.4", "");
                                tSBDS.AddIntermediate(BaseRuleSetFactory.DefaultInstance.CreateDataAttr(
                                    1.0, "Permissible bending stress coefficient,Ca", "-")
                                , "1-10-1/3.2.4", "");
                                tSBDS.AddIntermediate(BaseRuleSetFactory.DefaultInstance.CreateDataAttr(
                                    reh, "Specified minimum yield stress, R_eH", "N/mm2")
                                , "1-1-4/2.2.1", "");
                                // Builds a new attribute from the value, description and unit of
                                // m_Epp, so breadth and panel length can be nested under it.
                                var dbattr = BaseRuleSetFactory.DefaultInstance.CreateDataAttr(
                                    this.m_Epp.Value,
                                    this.m_Epp.Description,
                                    this.m_Epp.Unit
                                );
                                if (dbattr.GetIntermediates() == null)
                                {
                                    dbattr.AddIntermediate(BaseRuleSetFactory.DefaultInstance.CreateDataAttr(
                                    b, "Breadth of EPP, b", "mm")
                                    , "1-6-4/Symbols", "");
                                    dbattr.AddIntermediate(BaseRuleSetFactory.DefaultInstance.CreateDataAttr(
                                    lepp, "Length of plate panel, Lepp", "m")
                                    , "1-1-4/2.2.1", "");
                                }
                                tSBDS.AddIntermediate(dbattr
                                , "1-1-4/2.2.1", "");

                                // Breadth is also listed at the top level, next to the nested EPP
                                // entry.
                                tSBDS.AddIntermediate(BaseRuleSetFactory.DefaultInstance.CreateDataAttr(
                                    b, "Breadth of EPP, b", "mm")
                                , "1-6-4/Symbols", "");

                            }
                            // Example: pressures 150 then 120 from two compartments leave presYWc
                            // at 150.
                            presYWc = Math.Max(dbp, presYWc);
                            Debug(
                                $"\r\nBottomSlamming Pressure:{presYWc}"
                                );
                            // Thickness is recomputed from the running maximum each time, so the
                            // final value matches the largest pressure seen.
                            tSBDS.setValue(tSBPcalc.Calculate(this.m_Epp.Value, b, presYWc, reh));
                            tSbt_1.setValue(tSBDS.Value);
                            Debug(
                                $"\r\nBottomSlamming Thickness:{tSbt_1.Value}"
                                );


                            Debug(
                                $"\r\nBottomSlamming Calculation ended"
                                );
                        }
                        #endregion
                    }
                }
            }
            return tSBDS;
        }
        /// <summary>
        /// Builds the static table only on the first call; later calls create a calculator that is
        /// never registered.
        /// </summary>
        public void initSpecialRequirementsTable()
        {
            var calculator = new StrakeThicknessCalculator();
            // Delegates in the table stay bound to the calculator from the first call, whose Owner
            // is the instance that made that call.
            calculator.Owner = this;
            if (sm_SpecialReqDecisionTable == null)
            {
                sm_SpecialReqDecisionTable = new ConcurrentDecisionTable<StrakeTypes?, SpecialRequirementDelegate>();
                // Cleared before the calculator's methods are registered.
                calculator._Splthickness = null;
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.Keel, calculator.CalculateKeelThickness);
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.SheerStrake, calculator.CalculateSheerStrakeThickness);
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.Weatherdeck, calculator.CalculateSplThickness);
                // Bottom strakes map to the bilge calculation, and side shell strakes map to the
                // fender zone calculation.
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.Bottom, calculator.CalculateBilgeThickness);
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.StringerDeck, calculator.CalculateStringerDeckThickness);
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.SideShell, calculator.CalculateFenderZoneThickness);
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.HatchCoaming, calculator.CalculateHatchCoamingThickness);
                sm_SpecialReqDecisionTable.TryAdd(StrakeTypes.Others, calculator.CalculateDefaultThickness);
            }
        }

        /// <summary>
        /// Used for calculate Bilge EPP Thickness for Bottom and sideshell(bilge EPPs are not save to strake)
        /// </summary>
        private void Bilge_EppThickness_Bottom_SideShell(SectionModel section,
            ICollection<LSStrake> strakeResults,
            double stiffBottom, double stiffBottom1,
            double stiffSide, double stiffSide1,
            double _deltas1_bottom, double _deltas2_sideshell,
            double pex, double r0, double sb)
        {
            double deltas1_bottom = 0;
            double deltas2_sideshell = 0;

            //Option for method to be applied for calculating bilge thickness
            deltas1_bottom = Math.Abs(stiffBottom - stiffBottom1);           // Distance between Stiffner bottom
            // Absolute differences make the spacing independent of the order of the two stiffener
            // positions.
            deltas2_sideshell = Math.Abs(stiffSide - stiffSide1);            // Distance between Stiffner Sideshell 
            Debug($"\n Bilge Thickness EPP : Stiffner space - Bottom = {deltas1_bottom}, SideShell = {deltas2_sideshell}  ");
            //Bilge thickness from bottom
            var isBilgeLimited = false;
            // Bilge thickness applies on the bottom side when the offset is strictly greater than
            // a quarter of the spacing; for example stiffeners at 1200 and 2000 give 800, a
            // quarter is 200, so an offset of 250 applies and an offset of exactly 200 does not.
            if (_deltas1_bottom > deltas1_bottom / 4)
            {
                isBilgeLimited = true;
            }
            if (isBilgeLimited)
            {
                Bilge_Save_EPPResult(section, StrakeTypes.Bilge, strakeResults, pex, r0, sb, isBilgeLimited);
            }
            //Bilge thickness from sideshell
            isBilgeLimited = false;
            // Side shell is tested independently of the bottom test, so both, one or neither may
            // be saved.
            if (_deltas2_sideshell > deltas2_sideshell / 4)
            {
                isBilgeLimited = true;
            }
            if (isBilgeLimited)
            {
                Bilge_Save_EPPResult(section, StrakeTypes.SideShell, strakeResults, pex, r0, sb, isBilgeLimited);
            }
        }


        /// <summary>
        /// Save bilge area thickness (EPP located near bilge) 
        /// </summary>
        protected void Bilge_Save_EPPResult(SectionModel section,
            StrakeTypes strakeType, ICollection<LSStrake> strakeResults, double pex, double r0, double sb,
            bool IsEPPNearBilgeTreq)
        {
            StrakeModel sm = null;
            if (strakeType == StrakeTypes.SideShell)
            {
                // For side shell, the strake with the smallest MidLengthToBuilt is chosen; for
                // bilge, the largest; any other strake type leaves sm null and nothing is saved.
                sm = section.Strakes.FindAll(k => k.Strakes.StrakeTypes == strakeType).OrderBy(k => k.MidLengthToBuilt.Value).FirstOrDefault();
            }
            if (strakeType == StrakeTypes.Bilge)
            {
                sm = section.Strakes.FindAll(k => k.Strakes.StrakeTypes == strakeType).OrderByDescending(k => k.MidLengthToBuilt.Value).FirstOrDefault();
            }

            if (sm != null && sm.Epps != null && sm.Epps.Count > 0)
            {
                EPPModel epp = null;
                if (strakeType == StrakeTypes.SideShell)
                {
                    // Picks the thinnest side shell EPP, or the thickest bilge EPP, judged by
                    // thickness at mid length.
                    epp = sm.Epps.OrderBy(p => p.ThicknessAtMidLength.Value).FirstOrDefault();
                }
                if (strakeType == StrakeTypes.Bilge)
                {
                    epp = sm.Epps.OrderByDescending(p => p.ThicknessAtMidLength.Value).FirstOrDefault();
                }

                // The strake result is matched by strake Id and the intermediate by EPP Id; if
                // either is missing nothing is written.
                var decks = strakeResults.FirstOrDefault(k => k.StrakeId == sm.Id);
                if (epp != null && decks != null && decks?.Intermediates != null)
                {
                    var intermediate = decks?.Intermediates?.FirstOrDefault(z => z.IntermediateId == epp.Id);
                    if (intermediate != null)
                    {
                        // Overwrites the EPP's required thickness with the bilge formula, with
                        // arguments passed as pex, sb, r0.
                        intermediate.ReqT.setValue(PlateLocalScantlingHelper.CalculateBilgeThickness(pex, sb, r0));
                        // Marks the whole strake result as including bilge thickness in its
                        // required thickness.
                        decks.IsEppNearBilgeTreq = IsEPPNearBilgeTreq;
                        Debug(
                            $"\n Strake Member = {strakeType}, Strake ID = {sm.Id} , Epp ID ={epp.Id} "
                            );
                        Debug(
                            $"\n pex = {pex} \t sb = {sb} \t r0= {r0} "
                            );
                        Debug(
                            $"\n Is Bilge Thickness included in Treq of the EPP= {IsEPPNearBilgeTreq}, Thickness: " +
                            $"{intermediate.ReqT.Value}"
                            );
                    }

                }
            }
        }
        public override void Calculate(IStructureType structureType)
        {
            // Only EPP models are accepted; any other structure type fails the cast with an
            // exception.
            var eppModel = (EPPModel)structureType;
            initialisePressureCalc(eppModel.Breadth,
                Convert.ToDouble(eppModel.Length.Value));

            //get plate layer steel item
            initSteelItemCalculation(getItemForLocalScantling(ProjectRepository
                .GetMaterialItem(structureType.Materials.Id)),
                structureType.ThicknessAtMidLength.Value,
                ProjectRepository.GetMaterialItem(structureType.Materials.Id).LocalCorrosionAdditionInMillimetres.Value);

            // Runs after the steel item setup, using the same material item and the thickness at
            // mid length.
            calcNetAndGrossThicknesses(getItemForLocalScantling(ProjectRepository
                .GetMaterialItem(structureType.Materials.Id)),
                structureType.ThicknessAtMidLength.Value);
        }
    }
}
